using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// The choice of the smart dimension configuration a setup dimensions with: the configurations
    /// offered (the first is "none") and the one chosen, kept with the setup.
    /// </summary>
    public class SmartDimensionsComboboxVm : BindableBase
    {
        private DisplayModel<ConfigurationNameAndGuid> _currentItem;

        /// <summary>
        /// Called with this choice whenever another configuration is chosen.
        /// </summary>
        [XmlIgnore]
        public Action<SmartDimensionsComboboxVm> _currentItemChangedCallback;

        /// <summary>
        /// The configuration chosen; null for none.
        /// </summary>
        public ConfigurationNameAndGuid SelectedConfiguration { get; set; }

        [XmlIgnore]
        public List<DisplayModel<ConfigurationNameAndGuid>> AllConfigurations { get; private set; } = new List<DisplayModel<ConfigurationNameAndGuid>>();

        [XmlIgnore]
        public DisplayModel<ConfigurationNameAndGuid> CurrentItem
        {
            get => _currentItem;
            set
            {
                if (SetProperty(ref _currentItem, value))
                {
                    SelectedConfiguration = value?.Value;
                    _currentItemChangedCallback?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// True when a configuration (not none) is chosen.
        /// </summary>
        [XmlIgnore]
        public bool UsesConfiguration => CurrentItem?.Value != null;

        /// <summary>
        /// Offers the configurations; the saved choice is found again by GUID, else by name, else
        /// none is chosen.
        /// </summary>
        public void SetAllTemplates(List<DisplayModel<ConfigurationNameAndGuid>> templates)
        {
            AllConfigurations = templates;
            CurrentItem = templates.FirstOrDefault(x => x.Value != null && x.Value.Guid == SelectedConfiguration?.Guid)
                ?? templates.FirstOrDefault(x => x.Value != null && x.Value.Name == SelectedConfiguration?.Name)
                ?? templates.FirstOrDefault(x => x.Value == null);
        }

        /// <summary>
        /// Switching the smart dimensions priority item off chooses none; switching it on while
        /// none is chosen chooses the first configuration offered, and with none offered the
        /// callback hears that none is still chosen.
        /// </summary>
        public void PriorityItemSmartDimensionsOnOffChanged(bool isOn)
        {
            if (!isOn)
            {
                CurrentItem = AllConfigurations.FirstOrDefault(x => x.Value == null);
            }
            else if (!UsesConfiguration)
            {
                var first = AllConfigurations.FirstOrDefault(x => x.Value != null);
                if (first != null)
                    CurrentItem = first;
                else
                    _currentItemChangedCallback?.Invoke(this);
            }
        }
    }
}
