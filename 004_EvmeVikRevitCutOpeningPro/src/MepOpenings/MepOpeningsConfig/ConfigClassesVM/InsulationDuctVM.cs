/*
 * Holds one duct insulation thickness with three separate settings objects, one each for
 * rectangular, round and oval ducts, stored in XML under the type name InsulationDuct. ElementCat
 * is not serialized. It decides which of the three objects OffsetJoinInterferenceSettings reads
 * and writes, so it must be set before that property is used. GetOffsetJoinInterferenceSettingsVM
 * makes the same choice from an explicit category instead. CorrectSettingsIfNeeded applies the one
 * Insulation value to all three settings objects.
 */
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using EvmeVik.Global;
using System;
using System.Xml.Serialization;

using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    [XmlType("InsulationDuct")]
    public class InsulationDuctVM : BindableBase, IInsulation
    {
        private bool _showNotificationCircle = false;
        private bool _isSelected;
        private bool _isSelectedEdited;
        private double _insulation;
        private string _insulationDisplay = "0";
        /// <summary>
        /// Each duct shape starts with its own default settings instance, so a new row never shares
        /// settings between shapes.
        /// </summary>
        private OffsetJoinInterferenceSettingsVM _rectDuctSettings = new OffsetJoinInterferenceSettingsVM();
        private OffsetJoinInterferenceSettingsVM _roundDuctSettings = new OffsetJoinInterferenceSettingsVM();
        private OffsetJoinInterferenceSettingsVM _ovalDuctSettings = new OffsetJoinInterferenceSettingsVM();

        /// <summary>
        /// Bare setters on this and the next flags: changes raise no property-changed notification.
        /// </summary>
        [XmlIgnore]
        public bool ShowNotificationCircle
        {
            get { return _showNotificationCircle; }
            set { _showNotificationCircle = value; }
        }

        [XmlIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        [XmlIgnore]
        public bool IsSelectedCellEdited
        {
            get { return _isSelectedEdited; }
            set { _isSelectedEdited = value; }
        }

        public double Insulation
        {
            get { return _insulation; }
            set
            {
                SetProperty(ref _insulation, value, nameof(Insulation));
            }
        }

        [XmlIgnore]
        public string InsulationDisplay
        {
            get { return _insulationDisplay; }
            set { _insulationDisplay = value; }
        }

        /// <summary>
        /// Runtime-only selector for OffsetJoinInterferenceSettings. Because it is not serialized,
        /// it must be assigned again after loading.
        /// </summary>
        [XmlIgnore]
        public ElementCategory ElementCat { get; set; }

        [XmlIgnore]
        public OffsetJoinInterferenceSettingsVM OffsetJoinInterferenceSettings
        {
            // RectangularDuct maps to RectDuctSettings and OvalDuct maps to OvalDuctSettings.
            // Every other category, including any non-duct value, falls through to
            // RoundDuctSettings.
            get
            {
                if (this.ElementCat == ElementCategory.RectangularDuct)
                    return RectDuctSettings;
                else if (this.ElementCat == ElementCategory.OvalDuct)
                    return OvalDuctSettings;
                else
                    return RoundDuctSettings;
            }
            // Writes follow the same mapping as the getter, so with an unrelated ElementCat an
            // assignment replaces RoundDuctSettings.
            set
            {
                if (this.ElementCat == ElementCategory.RectangularDuct)
                    RectDuctSettings = value;

                else if (this.ElementCat == ElementCategory.OvalDuct)
                    OvalDuctSettings = value;

                else
                    RoundDuctSettings = value;
            }
        }

        /// <summary>
        /// Each of the three shape settings has a fixed XML element name, so all three are stored
        /// side by side in one InsulationDuct element.
        /// </summary>
        [XmlElement("RectDuctSettings")]
        public OffsetJoinInterferenceSettingsVM RectDuctSettings
        {
            get { return _rectDuctSettings; }
            set
            {
                SetProperty(ref _rectDuctSettings, value, nameof(RectDuctSettings));
            }
        }

        [XmlElement("RoundDuctSettings")]
        public OffsetJoinInterferenceSettingsVM RoundDuctSettings
        {
            get { return _roundDuctSettings; }
            set
            {
                SetProperty(ref _roundDuctSettings, value, nameof(RoundDuctSettings));
            }
        }

        [XmlElement("OvalDuctSettings")]
        public OffsetJoinInterferenceSettingsVM OvalDuctSettings
        {
            get { return _ovalDuctSettings; }
            set
            {
                SetProperty(ref _ovalDuctSettings, value, nameof(OvalDuctSettings));
            }
        }

        #region Constructor(s)
        /// <summary>
        /// Required by XmlSerializer.
        /// </summary>
        public InsulationDuctVM() { }

        /// <summary>
        /// Assigns the field directly, so no change notification fires.
        /// </summary>
        public InsulationDuctVM(double insulation)
        {
            _insulation = insulation;
        }

        public InsulationDuctVM(double insulation, bool markForNotify) : this(insulation)
        {
            _showNotificationCircle = markForNotify;
        }

        #endregion
        #region Public method(s)
        /// <summary>
        /// Uses the same mapping as OffsetJoinInterferenceSettings but ignores ElementCat. For
        /// example, passing OvalDuct returns OvalDuctSettings even when ElementCat is
        /// RectangularDuct, and a non-duct category returns RoundDuctSettings.
        /// </summary>
        public OffsetJoinInterferenceSettingsVM GetOffsetJoinInterferenceSettingsVM(Enums.ElementCategory elementCategory)
        {
            if (elementCategory == Enums.ElementCategory.RectangularDuct)
                return RectDuctSettings;
            else if (elementCategory == Enums.ElementCategory.OvalDuct)
                return OvalDuctSettings;
            else
                return RoundDuctSettings;
        }

        public void CorrectSettingsIfNeeded()
        {
            // All three calls share one try block, so an exception from the round settings skips
            // the rectangular and oval corrections. The exception itself is swallowed.
            try
            {
                RoundDuctSettings?.CorrectSettingsIfNeeded(Insulation);
                RectDuctSettings?.CorrectSettingsIfNeeded(Insulation);
                OvalDuctSettings?.CorrectSettingsIfNeeded(Insulation);
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
