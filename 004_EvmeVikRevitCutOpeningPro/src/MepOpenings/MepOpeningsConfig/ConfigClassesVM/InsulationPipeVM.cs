/*
 * Holds one pipe insulation thickness with five separate settings objects, one per pipe category:
 * fire protection, plumbing, sanitary, hydronic and other. It is stored in XML under the type name
 * InsulationPipe. The non-serialized ElementCat selects which of the five objects
 * OffsetJoinInterferenceSettings exposes, and GetOffsetJoinInterferenceSettingsVM selects one from
 * an explicit category. Unlike the duct row, neither selector has a fallback: a category outside
 * the five pipe values yields null on read and is ignored on write. CorrectSettingsIfNeeded
 * applies the row's Insulation to all five objects in turn.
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
    [XmlType("InsulationPipe")]
    public class InsulationPipeVM : BindableBase, IInsulation
    {
        private bool _showNotificationCircle = false;
        private bool _isSelected;
        private bool _isSelectedEdited;
        private double _insulation;
        private string _insulationDisplay = "0";
        /// <summary>
        /// Each pipe category gets its own default settings instance, so changing one category
        /// never changes another.
        /// </summary>
        private OffsetJoinInterferenceSettingsVM _pipesFireProtectionSettings = new OffsetJoinInterferenceSettingsVM();
        private OffsetJoinInterferenceSettingsVM _pipesPlumbingSettings = new OffsetJoinInterferenceSettingsVM();
        private OffsetJoinInterferenceSettingsVM _pipesSanitarySettings = new OffsetJoinInterferenceSettingsVM();
        private OffsetJoinInterferenceSettingsVM _pipesHydronicSettings = new OffsetJoinInterferenceSettingsVM();
        private OffsetJoinInterferenceSettingsVM _pipesOtherSettings = new OffsetJoinInterferenceSettingsVM();

        /// <summary>
        /// Bare setter on this and the following flags: assigning them does not notify bound views.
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

        /// <summary>
        /// Not serialized and so lost on reload. It must be set to one of the five pipe categories
        /// before OffsetJoinInterferenceSettings returns anything other than null.
        /// </summary>
        [XmlIgnore]
        public ElementCategory ElementCat { get; set; }

        [XmlIgnore]
        public string InsulationDisplay
        {
            get { return _insulationDisplay; }
            set { _insulationDisplay = value; }
        }

        [XmlIgnore]
        public OffsetJoinInterferenceSettingsVM OffsetJoinInterferenceSettings
        {
            get
            {
                // Each pipe category is matched explicitly. Any other ElementCat value, such as a
                // duct category, reaches the final branch and returns null, so callers must handle
                // a null result.
                if (this.ElementCat == ElementCategory.PipesFireProtection)
                    return PipesFireProtectionSettings;
                else if (this.ElementCat == ElementCategory.PipesPlumbing)
                    return PipesPlumbingSettings;
                else if (this.ElementCat == ElementCategory.PipesSanitary)
                    return PipesSanitarySettings;
                else if (this.ElementCat == ElementCategory.PipesHydronic)
                    return PipesHydronicSettings;
                else if (this.ElementCat == ElementCategory.PipesOther)
                    return PipesOtherSettings;
                else
                    return null;
            }
            // With an ElementCat outside the five pipe categories no branch matches, and the
            // assigned value is discarded without error.
            set
            {
                if (this.ElementCat == ElementCategory.PipesFireProtection)
                    PipesFireProtectionSettings = value;

                else if (this.ElementCat == ElementCategory.PipesPlumbing)
                    PipesPlumbingSettings = value;

                else if (this.ElementCat == ElementCategory.PipesSanitary)
                    PipesSanitarySettings = value;

                else if (this.ElementCat == ElementCategory.PipesHydronic)
                    PipesHydronicSettings = value;

                else if (this.ElementCat == ElementCategory.PipesOther)
                    PipesOtherSettings = value;
            }
        }

        /// <summary>
        /// Fixed element names let all five category settings sit side by side in one serialized
        /// InsulationPipe element.
        /// </summary>
        [XmlElement("PipesFireProtectionSettings")]
        public OffsetJoinInterferenceSettingsVM PipesFireProtectionSettings
        {
            get { return _pipesFireProtectionSettings; }
            set
            {
                SetProperty(ref _pipesFireProtectionSettings, value, nameof(PipesFireProtectionSettings));
            }
        }

        [XmlElement("PipesPlumbingSettings")]
        public OffsetJoinInterferenceSettingsVM PipesPlumbingSettings
        {
            get { return _pipesPlumbingSettings; }
            set
            {
                SetProperty(ref _pipesPlumbingSettings, value, nameof(PipesPlumbingSettings));
            }
        }

        [XmlElement("PipesSanitarySettings")]
        public OffsetJoinInterferenceSettingsVM PipesSanitarySettings
        {
            get { return _pipesSanitarySettings; }
            set
            {
                SetProperty(ref _pipesSanitarySettings, value, nameof(PipesSanitarySettings));
            }
        }

        [XmlElement("PipesHydronicSettings")]
        public OffsetJoinInterferenceSettingsVM PipesHydronicSettings
        {
            get { return _pipesHydronicSettings; }
            set
            {
                SetProperty(ref _pipesHydronicSettings, value, nameof(PipesHydronicSettings));
            }
        }

        [XmlElement("PipesOtherSettings")]
        public OffsetJoinInterferenceSettingsVM PipesOtherSettings
        {
            get { return _pipesOtherSettings; }
            set
            {
                SetProperty(ref _pipesOtherSettings, value, nameof(PipesOtherSettings));
            }
        }

        #region Constructor(s)

        /// <summary>
        /// XmlSerializer creates rows through this constructor.
        /// </summary>
        public InsulationPipeVM() { }

        /// <summary>
        /// Direct field assignment, so no property-changed event is raised while constructing.
        /// </summary>
        public InsulationPipeVM(double insulation)
        {
            _insulation = insulation;
        }

        /// <summary>
        /// Chains to the thickness constructor, then sets the notification flag from markForNotify.
        /// </summary>
        public InsulationPipeVM(double insulation, bool markForNotify) : this(insulation)
        {
            _showNotificationCircle = markForNotify;
        }

        #endregion

        #region Public method(s)

        /// <summary>
        /// Internal counterpart of the OffsetJoinInterferenceSettings getter that ignores
        /// ElementCat. It returns null for any category other than the five pipe categories, for
        /// example a cable-tray category.
        /// </summary>
        internal OffsetJoinInterferenceSettingsVM GetOffsetJoinInterferenceSettingsVM(Enums.ElementCategory elementCategory)
        {
            if (elementCategory == Enums.ElementCategory.PipesFireProtection)
                return PipesFireProtectionSettings;
            else if (elementCategory == Enums.ElementCategory.PipesPlumbing)
                return PipesPlumbingSettings;
            else if (elementCategory == Enums.ElementCategory.PipesSanitary)
                return PipesSanitarySettings;
            else if (elementCategory == Enums.ElementCategory.PipesHydronic)
                return PipesHydronicSettings;
            else if (elementCategory == Enums.ElementCategory.PipesOther)
                return PipesOtherSettings;
            else
                return null;
        }

        public void CorrectSettingsIfNeeded()
        {
            // The five corrections run in order inside a single try block. If plumbing throws, the
            // sanitary, hydronic and other settings are not corrected, and the exception is
            // swallowed.
            try
            {
                PipesFireProtectionSettings?.CorrectSettingsIfNeeded(Insulation);
                PipesPlumbingSettings?.CorrectSettingsIfNeeded(Insulation);
                PipesSanitarySettings?.CorrectSettingsIfNeeded(Insulation);
                PipesHydronicSettings?.CorrectSettingsIfNeeded(Insulation);
                PipesOtherSettings?.CorrectSettingsIfNeeded(Insulation);
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
