/*
 * Holds one complete cut-opening configuration: per-category marking and dimension settings,
 * insulation-dependent offset, join and interference settings, and the main settings, all saved to
 * and loaded from XML files in the configurations folder. ProceedCutElements is the execution
 * path, which filters a list of element pairs in place and drops every pair that fails the
 * category's checks. ProceedCutElementsForDetailedReport walks the same checks without dropping
 * pairs, sorts each pair into report lists and raises ShowNotificationCircle flags on the settings
 * that rejected it. ResetNotification clears those flags before a new report run, and the Assign
 * and Collect methods fill marking, elevation and join data on already accepted pairs, recursing
 * into SubElementPairs.
 */
using EvmeVik.Common.ConfigurationManager.OpeningMepConfigurationManager;
using EvmeVik.Global;
using EvmeVik.Repository;
using EvmeVik.Repository.Configuration;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.CutOpeningPro.DTOs;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Log;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.Logging;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.Utilities.SerializationUtils;
using Ac.Mui;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
    /// <summary>
    /// These names come from System.Xml.Serialization and set the element names written to saved
    /// files. Renaming a C# property leaves old files readable, but changing one of these strings
    /// means existing files no longer fill that setting when loaded.
    /// </summary>
    [XmlType("Configuration")]
    public class ConfigurationVM : BindableBase, IXmlConfiguration, IConfiguration
    {
        #region Fields

        /// <summary>
        /// A plain file name with no folder, used only by GetConfig.
        /// </summary>
        private static string _configFileName = "DefaultConfiguration.xml";
        /// <summary>
        /// A new instance gets a fresh identifier. The public GUID setter lets a loaded file
        /// replace it, so a saved configuration keeps the same value across sessions.
        /// </summary>
        private string _guid = Guid.NewGuid().ToString();
        private string _configurationName = "";
        /// <summary>
        /// Plain flag with no change notification. Nothing in this class reads it.
        /// </summary>
        private bool _isPedefinedConfig;

        /// <summary>
        /// Created eagerly because the constructor adds default insulation entries to
        /// _insulationSettings right away and would fail if it were null.
        /// </summary>
        private MainSettingsVM _mainSettings = new MainSettingsVM();
        private InsulationSettingsVM _insulationSettings = new InsulationSettingsVM();

        /// <summary>
        /// One settings object per supported category, each built with its ElementCategory.
        /// ProceedCutElements and GetSettingsForElementPair read these fields directly, while
        /// GetCommonSettings goes through the properties below.
        /// </summary>
        private CommonSettingsVM _rectangularDuctsConfig = new CommonSettingsVM(ElementCategory.RectangularDuct);
        private CommonSettingsVM _roundDuctsConfig = new CommonSettingsVM(ElementCategory.RoundDuct);
        private CommonSettingsVM _ovalDuctsConfig = new CommonSettingsVM(ElementCategory.OvalDuct);
        private CommonSettingsVM _pipesFireProtectionConfig = new CommonSettingsVM(ElementCategory.PipesFireProtection);
        private CommonSettingsVM _pipesPlumbingConfig = new CommonSettingsVM(ElementCategory.PipesPlumbing);
        private CommonSettingsVM _pipesSanitaryConfig = new CommonSettingsVM(ElementCategory.PipesSanitary);
        private CommonSettingsVM _pipesHydronicConfig = new CommonSettingsVM(ElementCategory.PipesHydronic);
        private CommonSettingsVM _pipesOtherConfig = new CommonSettingsVM(ElementCategory.PipesOther);
        private CommonSettingsVM _cableTraysConfig = new CommonSettingsVM(ElementCategory.CableTrays);
        private CommonSettingsVM _conduitsConfig = new CommonSettingsVM(ElementCategory.Conduits);
        private CommonSettingsVM _beamsConfig = new CommonSettingsVM(ElementCategory.Beams);

        #endregion
        #region Props

        /// <summary>
        /// No change notification. It is assigned in bulk by construction or loading rather than
        /// edited in a bound view.
        /// </summary>
        public string GUID
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        /// <summary>
        /// Persist and Get compare this against the literal "Default Configuration" to pick the
        /// file name, and AssignMissingOpeningsData stamps it onto processed pairs.
        /// </summary>
        public string ConfigurationName
        {
            get
            {
                return _configurationName;
            }
            set
            {
                _configurationName = value;
            }
        }

        public bool IsPedefinedConfig
        {
            get
            {
                return _isPedefinedConfig;
            }
            set
            {
                _isPedefinedConfig = value;
            }
        }

        /// <summary>
        /// Unlike the category properties, this getter does not rebuild a null value, so
        /// ResetNotification checks MainSettings for null before using it.
        /// </summary>
        [XmlElement("MainSettings")]
        public MainSettingsVM MainSettings
        {
            get
            {
                return _mainSettings;
            }
            set
            {
                SetProperty(ref _mainSettings, value);
            }
        }

        /// <summary>
        /// Same as MainSettings: a null assigned here stays null. ProceedCutElements calls methods
        /// on it without a check.
        /// </summary>
        [XmlElement("InsulationSettings")]
        public InsulationSettingsVM InsulationSettings
        {
            get
            {
                return _insulationSettings;
            }
            set { SetProperty(ref _insulationSettings, value); }
        }

        [XmlElement("CommonSettingsRectangularDucts")]
        public CommonSettingsVM RectangularDuctsConfig
        {
            // Recreates the object when the field is null, for example after null is assigned
            // through the setter. The getter then never returns null. Code that reads the field
            // directly does not get this replacement.
            get
            {
                if (_rectangularDuctsConfig == null)
                    _rectangularDuctsConfig = new CommonSettingsVM(ElementCategory.RectangularDuct);
                return _rectangularDuctsConfig;
            }
            set { SetProperty(ref _rectangularDuctsConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation as RectangularDuctsConfig, tagged RoundDuct.
        /// </summary>
        [XmlElement("CommonSettingsRoundDucts")]
        public CommonSettingsVM RoundDuctsConfig
        {
            get
            {
                if (_roundDuctsConfig == null)
                    _roundDuctsConfig = new CommonSettingsVM(ElementCategory.RoundDuct);
                return _roundDuctsConfig;
            }
            set { SetProperty(ref _roundDuctsConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged OvalDuct.
        /// </summary>
        [XmlElement("CommonSettingsOvalDucts")]
        public CommonSettingsVM OvalDuctsConfig
        {
            get
            {
                if (_ovalDuctsConfig == null)
                    _ovalDuctsConfig = new CommonSettingsVM(ElementCategory.OvalDuct);
                return _ovalDuctsConfig;
            }
            set { SetProperty(ref _ovalDuctsConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged PipesFireProtection.
        /// </summary>
        [XmlElement("CommonSettingsPipesFireProtection")]
        public CommonSettingsVM PipesFireProtectionConfig
        {
            get
            {
                if (_pipesFireProtectionConfig == null)
                    _pipesFireProtectionConfig = new CommonSettingsVM(ElementCategory.PipesFireProtection);
                return _pipesFireProtectionConfig;
            }
            set { SetProperty(ref _pipesFireProtectionConfig, value); }
        }
        /// <summary>
        /// Same lazy recreation, tagged PipesPlumbing.
        /// </summary>
        [XmlElement("CommonSettingsPipesPlumbing")]
        public CommonSettingsVM PipesPlumbingConfig
        {
            get
            {
                if (_pipesPlumbingConfig == null)
                    _pipesPlumbingConfig = new CommonSettingsVM(ElementCategory.PipesPlumbing);
                return _pipesPlumbingConfig;
            }
            set { SetProperty(ref _pipesPlumbingConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged PipesSanitary.
        /// </summary>
        [XmlElement("CommonSettingsPipesSanitary")]
        public CommonSettingsVM PipesSanitaryConfig
        {
            get
            {
                if (_pipesSanitaryConfig == null)
                    _pipesSanitaryConfig = new CommonSettingsVM(ElementCategory.PipesSanitary);
                return _pipesSanitaryConfig;
            }
            set { SetProperty(ref _pipesSanitaryConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged PipesHydronic.
        /// </summary>
        [XmlElement("CommonSettingsPipesHydronic")]
        public CommonSettingsVM PipesHydronicConfig
        {
            get
            {
                if (_pipesHydronicConfig == null)
                    _pipesHydronicConfig = new CommonSettingsVM(ElementCategory.PipesHydronic);
                return _pipesHydronicConfig;
            }
            set { SetProperty(ref _pipesHydronicConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged PipesOther.
        /// </summary>
        [XmlElement("CommonSettingsPipesOther")]
        public CommonSettingsVM PipesOtherConfig
        {
            get
            {
                if (_pipesOtherConfig == null)
                    _pipesOtherConfig = new CommonSettingsVM(ElementCategory.PipesOther);
                return _pipesOtherConfig;
            }
            set { SetProperty(ref _pipesOtherConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged CableTrays.
        /// </summary>
        [XmlElement("CommonSettingsCableTrays")]
        public CommonSettingsVM CableTraysConfig
        {
            get
            {
                if (_cableTraysConfig == null)
                    _cableTraysConfig = new CommonSettingsVM(ElementCategory.CableTrays);
                return _cableTraysConfig;
            }
            set { SetProperty(ref _cableTraysConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged Conduits.
        /// </summary>
        [XmlElement("CommonSettingsConduits")]
        public CommonSettingsVM ConduitsConfig
        {
            get
            {
                if (_conduitsConfig == null)
                    _conduitsConfig = new CommonSettingsVM(ElementCategory.Conduits);
                return _conduitsConfig;
            }
            set { SetProperty(ref _conduitsConfig, value); }
        }

        /// <summary>
        /// Same lazy recreation, tagged Beams.
        /// </summary>
        [XmlElement("CommonSettingsBeams")]
        public CommonSettingsVM BeamsConfig
        {
            get
            {
                if (_beamsConfig == null)
                    _beamsConfig = new CommonSettingsVM(ElementCategory.Beams);
                return _beamsConfig;
            }
            set { SetProperty(ref _beamsConfig, value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Seeds a new configuration with one insulation entry per insulation group and the marking
        /// prefixes for each category. A configuration loaded from a file also runs this
        /// constructor when the serializer creates the instance, so these values are the starting
        /// point that the file's contents then overwrite.
        /// </summary>
        public ConfigurationVM()
        {
            // Every group gets a single entry built with argument 0, so each insulation list
            // starts with exactly one item instead of being empty.
            InsulationDuctVM ductIns = new InsulationDuctVM(0);
            _insulationSettings.DuctsInsulations.Insulations.Add(ductIns);
            InsulationPipeVM pipeIns = new InsulationPipeVM(0);
            _insulationSettings.PipesInsulations.Insulations.Add(pipeIns);
            InsulationCableTrayVM ctrIns = new InsulationCableTrayVM(0);
            _insulationSettings.CableTraysInsulations.Insulations.Add(ctrIns);
            InsulationConduitVM conduitIns = new InsulationConduitVM(0);
            _insulationSettings.ConduitsInsulations.Insulations.Add(conduitIns);
            InsulationConduitVM beamIns = new InsulationConduitVM(0);
            _insulationSettings.BeamsInsulations.Insulations.Add(beamIns);


            // Marking texts come from Localization.GetString, which takes a key and a short text
            // given alongside it. Several categories reuse the same key; conduits use the duct key
            // with "C", for example. Oval ducts get no marking values here.
            _rectangularDuctsConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingDuct", "D");

            _roundDuctsConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingDuct", "D");
            _roundDuctsConfig.MarkRound = Localization.GetString("globalCaptionMarkingRoundDuct", "RD");

            // For fire-protection pipes the rectangle and round marks use the same key and text,
            // so both shapes get the same prefix.
            _pipesFireProtectionConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingRoundPipesFireProtection", "PFP");
            _pipesFireProtectionConfig.MarkRound = Localization.GetString("globalCaptionMarkingRoundPipesFireProtection", "PFP");

            _pipesPlumbingConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingPipesPlumbing", "PP");
            _pipesPlumbingConfig.MarkRound = Localization.GetString("globalCaptionMarkingPipesPlumbingRound", "PP");

            _pipesSanitaryConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingPipesSanitary", "PS");
            _pipesSanitaryConfig.MarkRound = Localization.GetString("globalCaptionMarkingPipesSanitaryRound", "PS");

            _pipesHydronicConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingPipesHydronic", "PH");
            _pipesHydronicConfig.MarkRound = Localization.GetString("globalCaptionMarkingPipesHydronicRound", "PH");

            _pipesOtherConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingPipesOther", "PO");
            _pipesOtherConfig.MarkRound = Localization.GetString("globalCaptionMarkingPipesOtherRound", "PO");

            _cableTraysConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingCableTrays", "CT");

            // Conduits set both marks from the duct key with "C" as the accompanying text.
            _conduitsConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingDuct", "C");
            _conduitsConfig.MarkRound = Localization.GetString("globalCaptionMarkingDuct", "C");

            // Beams get only a rectangle mark.
            _beamsConfig.MarkRectangle = Localization.GetString("globalCaptionMarkingBeam", "SB");
        }
        #endregion

        #region IXmlConfigurationInterface
        /// <summary>
        /// Writes this configuration as XML into the configurations folder, creating the folder
        /// first when it does not exist. Any exception, whether from the folder lookup, the
        /// directory creation or the serialization, is caught and discarded, so a failed save
        /// returns normally with no signal to the caller.
        /// </summary>
        public void Persist(string name = "")
        {
            try
            {
                var directory = ConfigManagerCutOpening.GetCOConfigurationsFolderPath();

                if (!System.IO.Directory.Exists(directory))
                {
                    // Try to create the directory.
                    System.IO.Directory.CreateDirectory(directory);
                }

                // The display name "Default Configuration" is saved as DefaultConfiguration.xml,
                // the file Get reads for that name. Example: ConfigurationName "Default
                // Configuration" with name "" becomes DefaultConfiguration.xml. ConfigurationName
                // "Office" with name "" becomes Office.xml, and with name "Backup" it becomes
                // Backup.xml.
                if (ConfigurationName == "Default Configuration" && (name == "Default Configuration" || string.IsNullOrWhiteSpace(name)))
                    name = "DefaultConfiguration";

                // With no explicit name, the file is named after ConfigurationName. A set other
                // than the default is therefore saved under its display name unless the caller overrides it.
                if (string.IsNullOrWhiteSpace(name))
                    ApplicationData.SerializeXmlWithPath(this, System.IO.Path.Combine(directory, ConfigurationName + ".xml"));
                else
                    ApplicationData.SerializeXmlWithPath(this, System.IO.Path.Combine(directory, name + ".xml"));
            }
            catch
            {
            }

        }

        /// <summary>
        /// Loads a saved configuration by display name using the same naming rule as Persist, so
        /// Get("Default Configuration") reads DefaultConfiguration.xml and Get("Office") reads
        /// Office.xml. Returns null when the file cannot be read, cannot be parsed, or does not
        /// hold a ConfigurationVM, because the exception is swallowed and the "as" cast yields
        /// null.
        /// </summary>
        public static ConfigurationVM Get(string configurationName)
        {
            try
            {
                if (configurationName == "Default Configuration")
                    return ApplicationData.DeserializeXmlFromPath(typeof(ConfigurationVM), System.IO.Path.Combine(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), "DefaultConfiguration.xml")) as ConfigurationVM;
                else
                    return ApplicationData.DeserializeXmlFromPath(typeof(ConfigurationVM), System.IO.Path.Combine(ConfigManagerCutOpening.GetCOConfigurationsFolderPath(), configurationName + ".xml")) as ConfigurationVM;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Loads the configuration stored under _configFileName. It passes only the file name to
        /// ApplicationData.DeserializeXml, unlike Get, which combines the configurations folder
        /// path itself.
        /// </summary>
        public static ConfigurationVM GetConfig()
        {
            ConfigurationVM config = null;
            try
            {
                // A null result, for example when nothing could be read, is replaced by a new
                // default configuration. If DeserializeXml throws instead, the catch leaves config
                // as null and null is returned.
                config = ApplicationData.DeserializeXml(typeof(ConfigurationVM), _configFileName) as ConfigurationVM;
                if (config == null)
                    config = new ConfigurationVM();
            }
            catch
            {
            }
            return config;
        }

        /// <summary>
        /// Makes an independent copy by serializing this instance to XML and deserializing the text
        /// as a new ConfigurationVM. The copy holds exactly what that round trip writes and reads,
        /// and it gets a new GUID only if the saved one is missing. Returns null when the result is
        /// not a ConfigurationVM.
        /// </summary>
        public ConfigurationVM GetCopy()
        {
            return EvmeVik.Utilities.SerializationUtils.Serializer.DeserializeXml(EvmeVik.Revit.Extentions.Utilities.Serializer.SerializeXml(this), typeof(ConfigurationVM)) as ConfigurationVM;
        }

        #endregion

        #region CutOpeningPro methods

        /// <summary>
        /// Execution filter: checks each pair against its category's settings in place. Pairs that
        /// pass get marking and elevation values, and pairs that fail are logged and removed from
        /// htmlPairs. A null or empty list is left untouched.
        /// </summary>
        public void ProceedCutElements(List<ElementPair> htmlPairs)
        {
            if (!CollectionUtils.IsNullOrEmpty(htmlPairs))
            {
                // Pairs are collected here and removed after the loop. Removing from htmlPairs
                // inside its own foreach would make the enumerator throw
                // InvalidOperationException.
                var pairsToRemoveNotFoundSettings = new List<ElementPair>();
                foreach (var elementPair in htmlPairs)
                {


                    // IFC cutting elements and pairs whose model element is missing skip every
                    // check. They stay in the list unchanged.
                    if (!elementPair.CuttingElement.IsIFCElement && elementPair.CuttingElement.oElement != null)
                    {
                        // The category is always recomputed here from the cutting element and the
                        // pair's ElementForm, overwriting any earlier value. The detailed report
                        // only computes it when it is None.
                        elementPair.CuttingElement.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(elementPair.CuttingElement, elementPair.ElementForm);
                        if (elementPair.CuttingElement.ElementCategory != ElementCategory.None)
                        {
                            var reason = ExcludeReason.NotExcluded;
                            CommonSettingsVM currentCommonSettings = null;
                            OffsetJoinInterferenceSettingsVM currentOffsetJoinIntSett = null;
                            // Maps the category to its settings field and asks InsulationSettings
                            // for the offset, join and interference settings that match this pair.
                            // Both are needed for the checks below.
                            switch (elementPair.CuttingElement.ElementCategory)
                            {
                                case ElementCategory.RectangularDuct:
                                    currentCommonSettings = _rectangularDuctsConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.RoundDuct:
                                    currentCommonSettings = _roundDuctsConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.OvalDuct:
                                    currentCommonSettings = _ovalDuctsConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.PipesFireProtection:
                                    currentCommonSettings = _pipesFireProtectionConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.PipesHydronic:
                                    currentCommonSettings = _pipesHydronicConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.PipesPlumbing:
                                    currentCommonSettings = _pipesPlumbingConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.PipesSanitary:
                                    currentCommonSettings = _pipesSanitaryConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.PipesOther:
                                    currentCommonSettings = _pipesOtherConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.Conduits:
                                    currentCommonSettings = _conduitsConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.CableTrays:
                                    currentCommonSettings = _cableTraysConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                case ElementCategory.Beams:
                                    currentCommonSettings = _beamsConfig;
                                    currentOffsetJoinIntSett = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                                    break;
                                default:
                                    // A category not matched above leaves both settings null. Such
                                    // a pair therefore reaches the NotFound branch and is also
                                    // queued for removal there.
                                    pairsToRemoveNotFoundSettings.Add(elementPair);
                                    break;
                            }
                            // Checks run in a fixed order and the first failure decides the
                            // reason: dimensions, then whether any interference rule exists, then
                            // the interference rule itself, then the offsets. Marking and
                            // elevation are assigned only when all four pass.
                            if (currentCommonSettings != null && currentOffsetJoinIntSett != null)
                            {
                                if (!currentCommonSettings.CheckDimensions(elementPair))
                                    reason = ExcludeReason.OpeningIsToSmall;
                                else
                                {
                                    // An empty interference list is treated as a missing
                                    // configuration (NoInterferenceSettings), not as "no
                                    // restriction".
                                    if (currentOffsetJoinIntSett.Interference.Interferences.Count > 0)
                                    {
                                        InterferenceVM defaultUsedInt = null;
                                        // defaultUsedInt is passed by ref so the check can report
                                        // which interference rule it applied. This path only uses
                                        // the pass or fail result.
                                        if (!currentOffsetJoinIntSett.Interference.CheckForFullInterference(elementPair, currentCommonSettings.RectanleDimPriority, PerformAction.Execute, ref defaultUsedInt))
                                            reason = ExcludeReason.DoesNotMeetInterferenceRequirements;
                                        else
                                        {
                                            // The offset step can set reason itself through the
                                            // ref argument, so the value tested on the next line
                                            // can change inside this call.
                                            currentOffsetJoinIntSett.Offsets.ProceedCutElement(elementPair, currentCommonSettings.RectanleDimPriority, ref reason, PerformAction.Execute);
                                            if (reason == ExcludeReason.NotExcluded)
                                            {
                                                currentCommonSettings.AssignMarkingAndElevationParameters(elementPair);
                                            }
                                        }
                                    }
                                    else
                                        reason = ExcludeReason.NoInterferenceSettings;

                                }
                            }
                            else
                                reason = ExcludeReason.OffsetInterferenceJoinOpeningsSettingsNotFound;
                            // Each rejected pair is logged with its reason before being queued for
                            // removal, so the log records why it vanished from the list.
                            if (reason != ExcludeReason.NotExcluded)
                            {
                                CutOpeningLogUtility.WriteLineIfNeeded(reason, elementPair.CuttingElement.oElement);
                                // Removing invalid cuts
                                pairsToRemoveNotFoundSettings.Add(elementPair);
                            }
                        }
                        else
                        {
                            // A category of None means the configuration does not support this
                            // cutting element. It is logged with its own log method and removed.
                            CutOpeningLogUtility.WriteLineIfNeededForNotSupportedElementByConfiguration(ExcludeReason.NotSupportedCuttingElement, elementPair.CuttingElement.oElement);
                            pairsToRemoveNotFoundSettings.Add(elementPair);
                        }
                    }
                }

                // The same pair can appear twice in the removal list; the second Remove then finds
                // nothing and returns false, which is harmless.
                if (!CollectionUtils.IsNullOrEmpty(pairsToRemoveNotFoundSettings))
                {
                    foreach (var elementPair in pairsToRemoveNotFoundSettings)
                    {
                        htmlPairs.Remove(elementPair);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the detailed-report pass in GetRejectedSettings mode for its side effects only. The
        /// pairs' ExcludeCategory and ExcludeReason fields and the settings' notification flags are
        /// updated, and the report lists built here are discarded. This mode skips the offset and
        /// join step.
        /// </summary>
        internal void MarkRejectedSettingByCutElements(List<ElementPair> pairs)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(pairs))
            {
                var missigConfigs = new List<ElementPair>();
                var excludedByConfig = new List<ElementPair>();
                var notFoundElements = new List<ElementPair>();
                var notSupportedElements = new List<ElementPair>();
                var elementsWithError = new List<ElementPair>();

                this.ProceedCutElementsForDetailedReport(pairs, missigConfigs, excludedByConfig,
                    notFoundElements, notSupportedElements, elementsWithError, PerformAction.GetRejectedSettings);
            }
        }

        /// <summary>
        /// Same report pass in AddMissingSettings mode. That action is passed to the insulation,
        /// interference, offset and join lookups, and the offset and join step runs. As with
        /// MarkRejectedSettingByCutElements, only the side effects on pairs and settings remain.
        /// </summary>
        internal void AddMisssingSettingByCutElements(List<ElementPair> pairs)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(pairs))
            {
                var missigConfigs = new List<ElementPair>();
                var excludedByConfig = new List<ElementPair>();
                var notFoundElements = new List<ElementPair>();
                var notSupportedElements = new List<ElementPair>();
                var elementsWithError = new List<ElementPair>();

                this.ProceedCutElementsForDetailedReport(pairs, missigConfigs, excludedByConfig,
                    notFoundElements, notSupportedElements, elementsWithError, PerformAction.AddMissingSettings);
            }
        }

        /// <summary>
        /// Report pass: runs the execution checks on every pair without removing any. It writes an
        /// ExcludeCategory and ExcludeReason onto each failing pair, adds it to the matching output
        /// list, and sets ShowNotificationCircle on each settings object that caused a failure. The
        /// method never clears a pair's ExcludeReason first, so the checks guarded by ExcludeReason
        /// == NotExcluded depend on the state a pair arrives with. Call ResetNotification
        /// beforehand to clear flags from an earlier run.
        /// </summary>
        public void ProceedCutElementsForDetailedReport(List<ElementPair> htmlPairs, List<ElementPair> missigConfigs,
            List<ElementPair> excludedByConfig, List<ElementPair> notFoundElements,
            List<ElementPair> notSupportedElements, List<ElementPair> elementsWithError, PerformAction action)
        {
            if (!CollectionUtils.IsNullOrEmpty(htmlPairs))
            {
                foreach (var elementPair in htmlPairs)
                {

                    // Each pair has its own try block, so an exception affects only that pair; it
                    // is recorded through the catch below and the loop continues.
                    try
                    {
                        if (elementPair.CuttingElement.oElement != null)
                        {
                            // A category set earlier, for example by ProceedCutElements, is kept.
                            // It is only resolved when still None.
                            if (elementPair.CuttingElement.ElementCategory == ElementCategory.None)
                            {
                                elementPair.CuttingElement.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(elementPair.CuttingElement, elementPair.ElementForm);
                            }
                            if (elementPair.CuttingElement.ElementCategory != ElementCategory.None)
                            {
                                // Uses the lazy properties, so a category listed in
                                // GetCommonSettings always yields a non-null settings object here.
                                var currentCommonSettings = GetCommonSettings(elementPair);
                                // A failed dimension check does not stop processing. The pair is
                                // recorded as too small and still goes through the insulation and
                                // interference checks, which can reclassify it later.
                                if (!currentCommonSettings.CheckDimensions(elementPair))
                                {
                                    elementPair.ExcludeCategory = ExcludeCategory.RejectedByConfiguration;
                                    elementPair.ExcludeReason = ExcludeReason.OpeningIsToSmall;
                                    excludedByConfig.Add(elementPair);
                                }
                                // Unlike the execution path, this looks up the insulation settings
                                // and the specific insulation type separately, so each level can
                                // be flagged on its own when it is missing.
                                var currentInsSett = this.InsulationSettings.GetInsulationSettings(elementPair);
                                if (currentInsSett != null)
                                {
                                    // The action is forwarded here, so in AddMissingSettings mode
                                    // the lookup may behave differently from a plain lookup.
                                    var currentTypeSett = currentInsSett.GetApropriateInsulation(elementPair, action);
                                    if (currentTypeSett != null)
                                    {
                                        // A flagged insulation type also flags its parent group,
                                        // so the marker is visible one level up in the settings
                                        // tree.
                                        if (currentTypeSett.ShowNotificationCircle)
                                            currentInsSett.ShowNotificationCircle = true;
                                        // Records on the chosen insulation type the category it
                                        // was last used for.
                                        currentTypeSett.ElementCat = elementPair.CuttingElement.ElementCategory;
                                        if (currentTypeSett.OffsetJoinInterferenceSettings.Interference != null)
                                        {
                                            InterferenceVM defaultUsedInt = null;
                                            // In report mode the action is passed instead of
                                            // PerformAction.Execute, and defaultUsedInt returns
                                            // the interference rule that was applied, which
                                            // decides the classification below.
                                            if (!currentTypeSett.OffsetJoinInterferenceSettings.Interference.CheckForFullInterference
                                                (elementPair, currentCommonSettings.RectanleDimPriority, action, ref defaultUsedInt))
                                            {
                                                currentTypeSett.OffsetJoinInterferenceSettings.Interference.ShowNotificationCircle = true;
                                                // A failure with a rule that is not itself flagged
                                                // counts as a real rejection: any earlier too-small
                                                // entry for this PairGuid is removed first, so the
                                                // pair is listed only once under the interference
                                                // reason. A failure with no rule, or with a flagged
                                                // rule, counts as missing configuration.
                                                if (defaultUsedInt != null && !defaultUsedInt.ShowNotificationCircle)
                                                {
                                                    excludedByConfig.RemoveAll(x => x.PairGuid == elementPair.PairGuid);
                                                    elementPair.ExcludeCategory = ExcludeCategory.RejectedByConfiguration;
                                                    elementPair.ExcludeReason = ExcludeReason.DoesNotMeetInterferenceRequirements;
                                                    excludedByConfig.Add(elementPair);
                                                }
                                                else
                                                {
                                                    // This overwrites ExcludeCategory even when the pair
                                                    // was already marked too small. The final RemoveAll
                                                    // then drops it from excludedByConfig.
                                                    elementPair.ExcludeCategory = ExcludeCategory.MissingConfiguration;
                                                    elementPair.ExcludeReason = ExcludeReason.NoInterferenceSettings;
                                                    missigConfigs.Add(elementPair);
                                                }
                                            }
                                            else if(defaultUsedInt != null && !defaultUsedInt.FullInterference && !elementPair.FullIntersect)
                                            {
                                                elementPair.DepthOffset = defaultUsedInt.DepthOffset;
                                            }
                                            // GetRejectedSettings mode stops after the
                                            // interference check and never reaches the offset or
                                            // join step.
                                            if (action != PerformAction.GetRejectedSettings)
                                            {
                                                var reason = ExcludeReason.NotExcluded;
                                                // reason starts as NotExcluded, and a change made
                                                // through the ref argument means the offset settings
                                                // could not handle the pair.
                                                currentTypeSett.OffsetJoinInterferenceSettings.Offsets.ProceedCutElement(elementPair, currentCommonSettings.RectanleDimPriority, ref reason, action);
                                                if (reason != ExcludeReason.NotExcluded)
                                                {
                                                    currentTypeSett.OffsetJoinInterferenceSettings.Offsets.ShowNotificationCircle = true;
                                                    // Only the first failure is recorded on the pair. An
                                                    // offset problem does not replace an earlier
                                                    // dimension or interference reason, though the
                                                    // offset settings are still flagged.
                                                    if (elementPair.ExcludeReason == ExcludeReason.NotExcluded)
                                                    {
                                                        elementPair.ExcludeCategory = ExcludeCategory.MissingConfiguration;
                                                        elementPair.ExcludeReason = reason;
                                                        missigConfigs.Add(elementPair);
                                                    }
                                                }
                                                else
                                                {
                                                    // Marking and elevation are assigned whenever the
                                                    // offset step passes, even if an earlier check in
                                                    // this pass already excluded the pair.
                                                    currentCommonSettings.AssignMarkingAndElevationParameters(elementPair);
                                                }
                                                // A null result means no join-opening setting
                                                // matches the pair. The join settings are flagged,
                                                // and NoJoinSettings is recorded only if no earlier
                                                // reason is set.
                                                var defaultUsedJoin = currentTypeSett.OffsetJoinInterferenceSettings.JoinOpenings.GetJoinOpeningSettings(elementPair, currentCommonSettings.RectanleDimPriority, action);
                                                if (defaultUsedJoin == null)
                                                {
                                                    currentTypeSett.OffsetJoinInterferenceSettings.JoinOpenings.ShowNotificationCircle = true;
                                                    if (elementPair.ExcludeReason == ExcludeReason.NotExcluded)
                                                    {
                                                        elementPair.ExcludeCategory = ExcludeCategory.MissingConfiguration;
                                                        elementPair.ExcludeReason = ExcludeReason.NoJoinSettings;
                                                        missigConfigs.Add(elementPair);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No interference object at all on the insulation type
                                            // is reported as missing configuration. This also
                                            // overrides a too-small classification made earlier.
                                            elementPair.ExcludeCategory = ExcludeCategory.MissingConfiguration;
                                            elementPair.ExcludeReason = ExcludeReason.NoInterferenceSettings;
                                            missigConfigs.Add(elementPair);
                                        }
                                    }
                                    else
                                    {
                                        // The insulation group exists, but no type in it fits the
                                        // pair; the group is flagged.
                                        currentInsSett.ShowNotificationCircle = true;
                                        elementPair.ExcludeCategory = ExcludeCategory.MissingConfiguration;
                                        elementPair.ExcludeReason = ExcludeReason.InsulationNotFound;
                                        // CutOffset takes the element's own insulation thickness
                                        // so the report can show it. A failure reading it leaves
                                        // CutOffset unchanged.
                                        try { elementPair.CutOffset = elementPair.CuttingElement.InsulationThickness; } catch { }
                                        missigConfigs.Add(elementPair);
                                    }
                                }
                                else
                                {
                                    // No insulation group at all for this pair: same
                                    // classification and CutOffset handling as above, but there is
                                    // no group to flag.
                                    elementPair.ExcludeCategory = ExcludeCategory.MissingConfiguration;
                                    elementPair.ExcludeReason = ExcludeReason.InsulationNotFound;
                                    try { elementPair.CutOffset = elementPair.CuttingElement.InsulationThickness; } catch { }
                                    missigConfigs.Add(elementPair);
                                }
                                // The category settings are flagged for any failure except a
                                // missing insulation, which is shown on the insulation side
                                // instead.
                                if (elementPair.ExcludeReason != ExcludeReason.NotExcluded && elementPair.ExcludeReason != ExcludeReason.InsulationNotFound)
                                    currentCommonSettings.ShowNotificationCircle = true;
                            }
                            else
                            {
                                // Pairs whose category cannot be resolved go to
                                // notSupportedElements and skip all settings checks.
                                elementPair.ExcludeCategory = ExcludeCategory.NotSupportedElement;
                                elementPair.ExcludeReason = ExcludeReason.NotSupportedCuttingElement;
                                notSupportedElements.Add(elementPair);
                            }
                        }
                        else
                        {
                            // Reached only when the cutting element has no model element, so the
                            // pair is reported as not found in the model.
                            if (elementPair.CuttingElement.oElement == null)
                            {
                                elementPair.ExcludeCategory = ExcludeCategory.NotFoundInModel;
                                elementPair.ExcludeReason = ExcludeReason.CuttingElementNotFound;
                                notFoundElements.Add(elementPair);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception during a pair's checks marks it Invalid, keeps the
                        // exception message on the pair, and lists it under elementsWithError.
                        if (elementPair != null)
                        {
                            elementPair.ExcludeCategory = ExcludeCategory.Invalid;
                            elementPair.ExcludeReason = ExcludeReason.UnexpectedErrorOccured;
                            elementPair.ExcludeErrorMessage = ex.Message;
                            elementsWithError.Add(elementPair);
                        }
                    }
                }
            }
            // Keeps only pairs still marked RejectedByConfiguration. For example, a pair first
            // added as too small and later reclassified as missing an interference rule is dropped
            // from this list and appears only in missigConfigs.
            if (!CollectionUtils.IsNullOrEmptyIList(excludedByConfig))
            {
                excludedByConfig.RemoveAll(x => x.ExcludeCategory != ExcludeCategory.RejectedByConfiguration);
            }
        }

        /// <summary>
        /// Maps a pair's category to its settings through the lazy properties. Returns null for
        /// None or any category not listed, and also returns null if reading the pair throws,
        /// because the exception is swallowed.
        /// </summary>
        private CommonSettingsVM GetCommonSettings(ElementPair elementPair)
        {
            CommonSettingsVM currentCommonSettings = null;
            try
            {
                switch (elementPair.CuttingElement.ElementCategory)
                {
                    case ElementCategory.RectangularDuct:
                        currentCommonSettings = this.RectangularDuctsConfig;
                        break;
                    case ElementCategory.RoundDuct:
                        currentCommonSettings = this.RoundDuctsConfig;
                        break;
                    case ElementCategory.OvalDuct:
                        currentCommonSettings = this.OvalDuctsConfig;
                        break;
                    case ElementCategory.PipesFireProtection:
                        currentCommonSettings = this.PipesFireProtectionConfig;
                        break;
                    case ElementCategory.PipesHydronic:
                        currentCommonSettings = this.PipesHydronicConfig;
                        break;
                    case ElementCategory.PipesPlumbing:
                        currentCommonSettings = this.PipesPlumbingConfig;
                        break;
                    case ElementCategory.PipesSanitary:
                        currentCommonSettings = this.PipesSanitaryConfig;
                        break;
                    case ElementCategory.PipesOther:
                        currentCommonSettings = this.PipesOtherConfig;
                        break;
                    case ElementCategory.Conduits:
                        currentCommonSettings = this.ConduitsConfig;
                        break;
                    case ElementCategory.CableTrays:
                        currentCommonSettings = this.CableTraysConfig;
                        break;
                    case ElementCategory.Beams:
                        currentCommonSettings = this.BeamsConfig;
                        break;
                }
            }
            catch
            { }
            return currentCommonSettings;
        }

        /// <summary>
        /// Returns, through the two ref arguments, the category settings field and the matching
        /// insulation offset, join and interference settings for a pair. Both are set to null when
        /// CuttingElement is null or the category is not listed. The fields are read directly, so a
        /// field set to null comes back as null.
        /// </summary>
        public void GetSettingsForElementPair(ElementPair elementPair, ref CommonSettingsVM commonSettings, ref OffsetJoinInterferenceSettingsVM offsetJoinInterferenceSettingsVM)
        {
            if (elementPair.CuttingElement != null)
            {
                switch (elementPair.CuttingElement.ElementCategory)
                {
                    case ElementCategory.RectangularDuct:
                        commonSettings = _rectangularDuctsConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.RoundDuct:
                        commonSettings = _roundDuctsConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.OvalDuct:
                        commonSettings = _ovalDuctsConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.PipesFireProtection:
                        commonSettings = _pipesFireProtectionConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.PipesHydronic:
                        commonSettings = _pipesHydronicConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.PipesPlumbing:
                        commonSettings = _pipesPlumbingConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.PipesSanitary:
                        commonSettings = _pipesSanitaryConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.PipesOther:
                        commonSettings = _pipesOtherConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.Conduits:
                        commonSettings = _conduitsConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.CableTrays:
                        commonSettings = _cableTraysConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                    case ElementCategory.Beams:
                        commonSettings = _beamsConfig;
                        offsetJoinInterferenceSettingsVM = this.InsulationSettings.GetOffsetJoinInterferenceSettings(elementPair);
                        return;
                }
            }
            commonSettings = null;
            offsetJoinInterferenceSettingsVM = null;
        }

        /// <summary>
        /// Fills JoinerySettings for a pair and, recursively, for every sub-pair. A pair with
        /// sub-pairs ends up with a summary built from its children whenever any child auto-joins.
        /// </summary>
        public void CollectJoineryDataForElementPair(ElementPair elementPair)
        {
            if (elementPair != null)
            {
                // ElementPair with JoinOpening and Join Tollerance data
                CommonSettingsVM currentCommonSettings = null;
                OffsetJoinInterferenceSettingsVM currentOffsetJoinIntSett = null;
                GetSettingsForElementPair(elementPair, ref currentCommonSettings, ref currentOffsetJoinIntSett);
                // Join data is taken only when both settings are found and the join-opening list
                // is non-empty. Otherwise the pair's own JoinerySettings stays as it was.
                if (currentCommonSettings != null && currentOffsetJoinIntSett != null && currentOffsetJoinIntSett.JoinOpenings != null &&
                    !CollectionUtils.IsNullOrEmpty(currentOffsetJoinIntSett.JoinOpenings.JoinOpenings))
                {
                    // Unlike the report pass, this uses the overload without an action argument.
                    var joinOpeningSettings = currentOffsetJoinIntSett.JoinOpenings.GetJoinOpeningSettings(elementPair, currentCommonSettings.RectanleDimPriority);
                    if (joinOpeningSettings != null)
                    {
                        elementPair.JoinerySettings = new JoineryData(joinOpeningSettings.Insulation, joinOpeningSettings.IntersectionOffsetFeet, joinOpeningSettings.AutoJoin);
                    }
                }
                // Children are processed before the parent is summarised, because the summary
                // reads the JoinerySettings the recursive calls have just set.
                if (!CollectionUtils.IsNullOrEmpty(elementPair.SubElementPairs))
                {
                    foreach (var subElementPair in elementPair.SubElementPairs)
                    {
                        CollectJoineryDataForElementPair(subElementPair);
                    }
                    // If any child auto-joins, the parent's settings are replaced, not merged.
                    // AutoJoin becomes true and the tolerance becomes the largest tolerance among
                    // children that have settings; other values come from JoineryData's
                    // parameterless constructor. Example: children with tolerances 0.1 (no
                    // auto-join) and 0.25 (auto-join) give the parent AutoJoin true and tolerance
                    // 0.25. Max cannot run on an empty set here, because the Any check guarantees
                    // at least one child with settings.
                    if (elementPair.SubElementPairs.Any(x => x.JoinerySettings != null && x.JoinerySettings.AutoJoin))
                    {
                        elementPair.JoinerySettings = new JoineryData { AutoJoin = true, IntersectionOffsetTollerance = elementPair.SubElementPairs.Where(x => x.JoinerySettings != null).Select(x => x.JoinerySettings.IntersectionOffsetTollerance).Max() };
                    }
                }
            }
        }

        /// <summary>
        /// Runs the parameter pass and then the marking pass over the whole list, including nested
        /// sub-pairs. An empty or null list is ignored.
        /// </summary>
        public void AssignMissingOpeningsData(List<ElementPair> elementPairs)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(elementPairs))
            {
                this.AssignParametersIfNeeded(elementPairs);
                this.AssignDefaultMarkingValueIfNeeded(elementPairs);
            }
        }

        /// <summary>
        /// Single-pair variant: fills a missing marking on the pair itself and then on its
        /// sub-pairs. Only the top pair gets ProcessedByConfigName. Exceptions are swallowed, so a
        /// failure partway leaves the pair partly updated.
        /// </summary>
        public void AssignMissingOpeningsData(ElementPair elementPair)
        {
            try
            {
                if (elementPair != null)
                {
                    this.AssignDefaultMarkingValueIfNeeded(elementPair);
                    if (!CollectionUtils.IsNullOrEmptyIList(elementPair.SubElementPairs))
                    {
                        // The list overload handles the sub-pairs, so it runs both the parameter
                        // and marking passes at every nested level below this pair.
                        this.AssignMissingOpeningsData(elementPair.SubElementPairs);
                    }
                    // An existing name is kept, so a pair already stamped by another configuration
                    // keeps that name.
                    if (string.IsNullOrWhiteSpace(elementPair.ProcessedByConfigName))
                    {
                        elementPair.ProcessedByConfigName = this.ConfigurationName;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Recurses through every level of SubElementPairs.
        /// </summary>
        public void AssignParametersIfNeeded(List<ElementPair> elementPairs)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(elementPairs))
            {
                foreach (var elementPair in elementPairs)
                {
                    if (!CollectionUtils.IsNullOrEmptyIList(elementPair.SubElementPairs))
                    {
                        this.AssignParametersIfNeeded(elementPair.SubElementPairs);
                    }
                }
            }
        }

        /// <summary>
        /// Visits each pair and then its sub-pairs, so every level of nesting is covered. Pairs
        /// that already have a marking are skipped by the single-pair overload.
        /// </summary>
        public void AssignDefaultMarkingValueIfNeeded(List<ElementPair> elementPairs)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(elementPairs))
            {
                foreach (var elementPair in elementPairs)
                {
                    this.AssignDefaultMarkingValueIfNeeded(elementPair);
                    if (!CollectionUtils.IsNullOrEmptyIList(elementPair.SubElementPairs))
                    {
                        this.AssignDefaultMarkingValueIfNeeded(elementPair.SubElementPairs);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the category settings to assign marking and elevation only when the pair has no
        /// marking yet. Pairs whose category has no settings are left alone, and any exception is
        /// swallowed.
        /// </summary>
        private void AssignDefaultMarkingValueIfNeeded(ElementPair elementPair)
        {
            try
            {
                // A pair that already has a MarkingValue is not touched at all, so its elevation
                // values are not refreshed either.
                if (elementPair != null && string.IsNullOrWhiteSpace(elementPair.MarkingValue))
                {
                    CommonSettingsVM commonSettings = null;
                    OffsetJoinInterferenceSettingsVM offsetJoinInterferenceSettingsVM = null;
                    GetSettingsForElementPair(elementPair, ref commonSettings, ref offsetJoinInterferenceSettingsVM);
                    if (commonSettings != null)
                    {
                        commonSettings.AssignMarkingAndElevationParameters(elementPair);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Clears ShowNotificationCircle flags raised by ProceedCutElementsForDetailedReport on the
        /// main settings, the insulation tree and the category settings listed below, so a new
        /// report run starts unflagged. Only the categories named here are cleared.
        /// </summary>
        public void ResetNotification()
        {
            if (this.MainSettings != null)
            {
                this.MainSettings.ShowNotificationCircle = false;
            }
            if (this.InsulationSettings != null)
            {
                // The helper returns the same object it receives, so assigning it back through the
                // setter changes only flags, not the reference.
                this.InsulationSettings = this.ResetInsulationOffsetJoinAndInterferenceSettingsNotification(this.InsulationSettings);
            }
            // These go through the lazy getters, so a null category field is replaced by a fresh
            // settings object before its flag is cleared.
            this.RectangularDuctsConfig = this.ResetNotificationForCommonSettingsObject(this.RectangularDuctsConfig);
            this.RoundDuctsConfig = this.ResetNotificationForCommonSettingsObject(this.RoundDuctsConfig);
            this.PipesFireProtectionConfig = this.ResetNotificationForCommonSettingsObject(this.PipesFireProtectionConfig);
            this.PipesPlumbingConfig = this.ResetNotificationForCommonSettingsObject(this.PipesPlumbingConfig);
            this.PipesSanitaryConfig = this.ResetNotificationForCommonSettingsObject(this.PipesSanitaryConfig);
            this.PipesHydronicConfig = this.ResetNotificationForCommonSettingsObject(this.PipesHydronicConfig);
            this.PipesOtherConfig = this.ResetNotificationForCommonSettingsObject(this.PipesOtherConfig);
            this.CableTraysConfig = this.ResetNotificationForCommonSettingsObject(this.CableTraysConfig);
            this.ConduitsConfig = this.ResetNotificationForCommonSettingsObject(this.ConduitsConfig);
        }

        /// <summary>
        /// Clears the flag on the insulation settings and on the cable tray, conduit, duct and pipe
        /// groups. For each insulation type in those groups it then clears the offset, join and
        /// interference flags through the overload below. Returns its argument so the caller can
        /// assign it back, and any exception ends the reset silently.
        /// </summary>
        public InsulationSettingsVM ResetInsulationOffsetJoinAndInterferenceSettingsNotification(InsulationSettingsVM insulationSettings)
        {
            try
            {
                if (insulationSettings != null)
                {
                    insulationSettings.ShowNotificationCircle = false;

                    if (insulationSettings.CableTraysInsulations != null)
                    {
                        insulationSettings.CableTraysInsulations.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(insulationSettings.CableTraysInsulations.Insulations))
                        {
                            foreach (var insulationType in insulationSettings.CableTraysInsulations.Insulations)
                            {
                                if (insulationType.OffsetJoinInterferenceSettings != null)
                                {
                                    this.ResetInsulationOffsetJoinAndInterferenceSettingsNotification(insulationType.OffsetJoinInterferenceSettings);
                                }
                            }
                        }
                    }

                    if (insulationSettings.ConduitsInsulations != null)
                    {
                        insulationSettings.ConduitsInsulations.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(insulationSettings.ConduitsInsulations.Insulations))
                        {
                            foreach (var insulationType in insulationSettings.ConduitsInsulations.Insulations)
                            {
                                if (insulationType.OffsetJoinInterferenceSettings != null)
                                {
                                    this.ResetInsulationOffsetJoinAndInterferenceSettingsNotification(insulationType.OffsetJoinInterferenceSettings);
                                }
                            }
                        }
                    }

                    if (insulationSettings.DuctsInsulations != null)
                    {
                        insulationSettings.DuctsInsulations.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(insulationSettings.DuctsInsulations.Insulations))
                        {
                            foreach (var insulationType in insulationSettings.DuctsInsulations.Insulations)
                            {
                                if (insulationType.OffsetJoinInterferenceSettings != null)
                                {
                                    this.ResetInsulationOffsetJoinAndInterferenceSettingsNotification(insulationType.OffsetJoinInterferenceSettings);
                                }
                            }
                        }
                    }

                    if (insulationSettings.PipesInsulations != null)
                    {
                        insulationSettings.PipesInsulations.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(insulationSettings.PipesInsulations.Insulations))
                        {
                            foreach (var insulationType in insulationSettings.PipesInsulations.Insulations)
                            {
                                if (insulationType.OffsetJoinInterferenceSettings != null)
                                {
                                    this.ResetInsulationOffsetJoinAndInterferenceSettingsNotification(insulationType.OffsetJoinInterferenceSettings);
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            return insulationSettings;
        }

        /// <summary>
        /// Clears the notification flag on an offset, join and interference settings object, on
        /// each of its three sub-settings, and on every item in their lists. Null sub-settings and
        /// empty lists are skipped, and an exception stops the reset for the remaining parts.
        /// </summary>
        public void ResetInsulationOffsetJoinAndInterferenceSettingsNotification(OffsetJoinInterferenceSettingsVM offsetJoinInterferenceSettingsVM)
        {
            try
            {
                if (offsetJoinInterferenceSettingsVM != null)
                {
                    offsetJoinInterferenceSettingsVM.ShowNotificationCircle = false;
                    if (offsetJoinInterferenceSettingsVM.Offsets != null)
                    {
                        offsetJoinInterferenceSettingsVM.Offsets.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(offsetJoinInterferenceSettingsVM.Offsets.Offsets))
                        {
                            foreach (var offsetItem in offsetJoinInterferenceSettingsVM.Offsets.Offsets)
                            {
                                offsetItem.ShowNotificationCircle = false;
                            }
                        }
                    }
                    if (offsetJoinInterferenceSettingsVM.JoinOpenings != null)
                    {
                        offsetJoinInterferenceSettingsVM.JoinOpenings.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(offsetJoinInterferenceSettingsVM.JoinOpenings.JoinOpenings))
                        {
                            foreach (var joinOpeningItem in offsetJoinInterferenceSettingsVM.JoinOpenings.JoinOpenings)
                            {
                                joinOpeningItem.ShowNotificationCircle = false;
                            }
                        }
                    }
                    if (offsetJoinInterferenceSettingsVM.Interference != null)
                    {
                        offsetJoinInterferenceSettingsVM.Interference.ShowNotificationCircle = false;
                        if (!CollectionUtils.IsNullOrEmptyIList(offsetJoinInterferenceSettingsVM.Interference.Interferences))
                        {
                            foreach (var interferenceItem in offsetJoinInterferenceSettingsVM.Interference.Interferences)
                            {
                                interferenceItem.ShowNotificationCircle = false;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Clears a single category's flag and returns the same object, which lets
        /// ResetNotification assign the result straight back to the property.
        /// </summary>
        public CommonSettingsVM ResetNotificationForCommonSettingsObject(CommonSettingsVM commonSettingsVM)
        {
            try
            {
                if (commonSettingsVM != null)
                {
                    commonSettingsVM.ShowNotificationCircle = false;
                }
            }
            catch
            { }
            return commonSettingsVM;
        }

        /// <summary>
        /// Change settings 
        /// </summary>
        public void CorrectSettingsIfNeeded()
        {
            // Asks each insulation group to correct its own settings. Null groups are skipped by
            // the null-conditional calls. All five calls share one try block, so an exception in
            // one group skips the groups after it and is discarded.
            try
            {
                if (InsulationSettings != null)
                {
                    InsulationSettings.BeamsInsulations?.CorrectSettingsIfNeeded();
                    InsulationSettings.CableTraysInsulations?.CorrectSettingsIfNeeded();
                    InsulationSettings.ConduitsInsulations?.CorrectSettingsIfNeeded();
                    InsulationSettings.DuctsInsulations?.CorrectSettingsIfNeeded();
                    InsulationSettings.PipesInsulations?.CorrectSettingsIfNeeded();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
