/*
 * Holds one conduit insulation thickness and its offset, join and interference settings, stored in
 * XML under the type name InsulationConduit. Insulation and ConduitSettings are the only members
 * that are serialized. The flags, the display text and ElementCat exist only while the grid is
 * being edited. CorrectSettingsIfNeeded lets the settings object correct itself against the
 * current thickness.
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
    [XmlType("InsulationConduit")]
    public class InsulationConduitVM : BindableBase, IInsulation
    {
        private bool _showNotificationCircle = false;
        private bool _isSelected;
        private bool _isSelectedEdited;
        private double _insulation;
        private string _insulationDisplay = "0";
        private OffsetJoinInterferenceSettingsVM _conduitSettings = new OffsetJoinInterferenceSettingsVM();

        /// <summary>
        /// Bare getter and setter: setting this, IsSelected or IsSelectedCellEdited does not notify
        /// bound views.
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

        [XmlIgnore]
        public ElementCategory ElementCat { get; set; }

        /// <summary>
        /// Forwards to ConduitSettings, so both names read and write one object. It is ignored by
        /// XML so the data is stored only once.
        /// </summary>
        [XmlIgnore]
        public OffsetJoinInterferenceSettingsVM OffsetJoinInterferenceSettings
        {
            get { return ConduitSettings; }
            set { ConduitSettings = value; }
        }

        /// <summary>
        /// The XML element name is pinned, so saved files keep loading after a property rename.
        /// </summary>
        [XmlElement("ConduitSettings")]
        public OffsetJoinInterferenceSettingsVM ConduitSettings
        {
            get { return _conduitSettings; }
            set
            {
                SetProperty(ref _conduitSettings, value, nameof(ConduitSettings));
            }
        }

        #region Constructor(s)
        /// <summary>
        /// Used by XmlSerializer when it deserializes a row.
        /// </summary>
        public InsulationConduitVM() { }

        /// <summary>
        /// The value goes straight into the field and bypasses SetProperty, so construction raises
        /// no notification.
        /// </summary>
        public InsulationConduitVM(double insulation)
        {
            _insulation = insulation;
        }

        /// <summary>
        /// markForNotify is copied into the notification flag after the thickness is set by the
        /// chained constructor.
        /// </summary>
        public InsulationConduitVM(double insulation, bool markForNotify) : this(insulation)
        {
            _showNotificationCircle = markForNotify;
        }

        #endregion
        #region Public method(s)
        /// <summary>
        /// Skips a null settings object, and silently drops any exception raised while correcting.
        /// </summary>
        public void CorrectSettingsIfNeeded()
        {
            try
            {
                ConduitSettings?.CorrectSettingsIfNeeded(Insulation);
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
