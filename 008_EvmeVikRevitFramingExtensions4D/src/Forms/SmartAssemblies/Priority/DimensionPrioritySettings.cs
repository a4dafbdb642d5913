using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.VM;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// The order in which the kinds of item are dimensioned (every kind but Unknown, all enabled at
    /// first), the note positioning and the text note type of the notes. The SmartDimensions item
    /// is on exactly when a smart dimension configuration is chosen.
    /// </summary>
    public class DimensionPrioritySettings
    {
        [XmlIgnore]
        public List<DimensionPriorityItem> Priority { get; set; } = Enum.GetValues(typeof(DimensionableItemType))
            .Cast<DimensionableItemType>()
            .Where(x => x != DimensionableItemType.Unknown)
            .Select(x => new DimensionPriorityItem { Item = x })
            .ToList();

        /// <summary>
        /// Priority as stored: read, it replaces the default list (a list property would be added
        /// to, giving every kind twice).
        /// </summary>
        [XmlArray(nameof(Priority))]
        public DimensionPriorityItem[] StoredPriority { get => Priority.ToArray(); set => Priority = value.ToList(); }

        public NotePositioningSettings NotePositioningSettings { get; set; } = new NotePositioningSettings();

        public DimensionTypeConfigItem DimensionTextNoteType { get; set; } = new DimensionTypeConfigItem();

        /// <summary>
        /// Called with the new state when the SmartDimensions item is switched on or off.
        /// </summary>
        [XmlIgnore]
        public Action<bool> SmartDimensionItemOnOffChangeCallback { get; set; }

        private DimensionPriorityItem SmartDimensionItem => Priority.Find(x => x.Item == DimensionableItemType.SmartDimensions);

        /// <summary>
        /// Hands every switch of the SmartDimensions item to SmartDimensionItemOnOffChangeCallback.
        /// </summary>
        public void WireSmartDimensionOnOffChanged()
        {
            var item = SmartDimensionItem;
            if (item == null)
                return;
            item.PropertyChanged -= SmartDimensionItemPropertyChanged;
            item.PropertyChanged += SmartDimensionItemPropertyChanged;
        }

        /// <summary>
        /// The SmartDimensions item follows the choice: on with a configuration, off with none.
        /// </summary>
        public void UseSmartDimensionsConfigurationChanged(SmartDimensionsComboboxVm dimensions)
        {
            var item = SmartDimensionItem;
            if (item != null)
                item.IsEnabled = dimensions.UsesConfiguration;
        }

        private void SmartDimensionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DimensionPriorityItem.IsEnabled))
                SmartDimensionItemOnOffChangeCallback?.Invoke(((DimensionPriorityItem)sender).IsEnabled);
        }
    }
}
