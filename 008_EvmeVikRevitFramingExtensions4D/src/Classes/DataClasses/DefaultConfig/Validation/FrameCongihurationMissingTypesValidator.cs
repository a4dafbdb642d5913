/*
 * Connects a main configuration window to a missing-types report. When a frame, opening or details
 * configuration is flagged invalid, it takes the shared logger's entries for that configuration's
 * GUID. It then tags each entry with the tree tab and parameter where the offending type sits, and
 * shows a report whose two buttons load families or build types. The logger's static LogItems list
 * is swapped for the filtered entries only while the report is fetched and shown, then restored.
 * Each report gets a refresh callback that re-runs type validation and then either closes the
 * report or re-enters the matching change handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvmeVik.ElementUtils.ReflectionUtils;
using EvmeVik.Repository;
using EvmeVik.Repository.Configuration;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Repository.Extensions.ExtensionTypes.CollectionItemConvert;
using EvmeVik.Revit.Extentions.Extensions;
using EvmeVik.Revit.Extentions.GlobalMem.StaticStorages.Memory;
using EvmeVik.Revit.Extentions.GlobalMem.StaticStorages.Settings;
using EvmeVik.Revit.Extentions.GlobalMem.StaticStorages.StaticState;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Revit.Extentions.UtilityDBApp;
using EvmeVik.Revit.Extentions.UtilityDBApp.Config;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingDimensioning.SplitBeamServices.BeamCoverResolving;
using EvmeVik.Revit.FramingDimensioning.SplitBeamServices.SplitJoin4D;
using EvmeVik.Revit.FramingExtensions4D.AppStarter;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.ComponentTitle;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.FrameInfoConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.LayeredConfigs;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Global;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Pipe.ConfigurationPipeOpeningRectangle;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Pipe.ConfigurationPipePlumbing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Library;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes;
using EvmeVik.Revit.FramingExtensions4D.Forms.HelpAndReports;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedOpeningTab.Elendar;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedOpeningTab.Elendar.Joins.Relationshogs;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedOpeningTab.Elendar.Joins.Relationshogs.AllConfigsOpenigTab;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedOpeningTab.Elendar.Joins.Relationshogs.CurrentConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedOpeningTab.Elendar.Joins.Relationshogs.CurrentConfig.OpeningProvider;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedPipeOpeningTab.Elendar;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedPipeOpeningTab.Elendar.Joins.Relationshogs;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedPipeOpeningTab.Elendar.Joins.Relationshogs.CurrentConfig;
using EvmeVik.Revit.FramingExtensions4D.Forms.NestedPipeOpeningTab.Elendar.Joins.Relationshogs.CurrentConfig.OpeningProvider;
using EvmeVik.Revit.FramingExtensions4D.GlobalServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;
using EvmeVik.Revit.WPFStyles.Forms;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation
{
    /// <summary>
    /// Created once per main window. The constructor installs the frame and opening callbacks on
    /// that window, while DetailsConfigurationChanged is public and must be called by whoever owns
    /// a details configuration.
    /// </summary>
    public class FrameCongihurationMissingTypesValidator
    {
        #region Fields
        /// <summary>
        /// Window whose tree tabs are searched for type locations, whose selection handler is
        /// re-run after a configuration becomes valid, and which is closed after loading or
        /// building types.
        /// </summary>
        private readonly MainWindow _form;
        /// <summary>
        /// Lazy, so the loader is only constructed on the first Load Families click. The lambda
        /// reads GlobalTransaction.Transaction at that moment, not at validator construction time.
        /// </summary>
        private readonly Lazy<LoadMissingTypesFromLibraryService> _familyLoader;
        private readonly BuildMissingTypesService _typesBuilder;
        /// <summary>
        /// Optional; when null, the button handlers close only the main window.
        /// </summary>
        private readonly WeakAction _closeParentForm;
        /// <summary>
        /// Entries of the most recently shown report, whether frame, opening or details. Both
        /// button handlers act on whatever list was stored here last.
        /// </summary>
        public List<AssemblyErrorLogItemFraming> _currentConfigurationLogItems = new List<AssemblyErrorLogItemFraming>();
        #endregion

        #region Constructors
        /// <summary>
        /// The callbacks are assigned with "=", so any delegate previously stored in
        /// ConfigurationChanged or OpenningConfigurationChanged on the window is replaced rather
        /// than chained.
        /// </summary>
        public FrameCongihurationMissingTypesValidator(MainWindow form, Document doc, WeakAction closeParentForm = null)
        {
            _closeParentForm = closeParentForm;
            _form = form;
            _form.ConfigurationChanged = FrameConfigurationChanged;
            _form.OpenningConfigurationChanged = OpeningConfigurationChanged;

            _familyLoader = new Lazy<LoadMissingTypesFromLibraryService>(() =>
            {
                return new LoadMissingTypesFromLibraryService(doc, GlobalTransaction.Transaction);
            });
            // Unlike the family loader, the builder is created eagerly with the same document.
            _typesBuilder = new BuildMissingTypesService(doc);
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null or valid configuration falls to the else branch and only closes the report. An
        /// invalid one gets a report built from the logger entries whose FramingUid equals its
        /// GUID.
        /// </summary>
        private void FrameConfigurationChanged(FrameConfigurationInfo config)
        {
            try
            {
                if (config != null && !config.IsValid)
                {
                    List<AssemblyErrorLogItemFraming> logItems =
                        FramingMissingTypesErrorLoger.LogItems.Where(x => x != null)
                            .Where(x => x.FramingUid == config.GUID).ToList();

                    // No logged entries for this GUID means nothing is left to show, so the
                    // configuration is marked valid and the window's selection handler is invoked
                    // directly. The fresh ComboBox stands in as the sender, with null event args,
                    // so the window redraws as if the selection had changed.
                    if (logItems.Count == 0)
                    {
                        FramingMissingTypesErrorLoger.CloseForm();
                        config.IsValid = true;
                        FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x != null && x.FramingUid == config.GUID);
                        this._form.cbConfigs_SelectionChanged(new ComboBox(), null);

                        return;
                    }

                    // Walks every tab node and each of its rule parameter providers, pulling out
                    // the properties of type CommonTypeInfoBase and of type SerializedType so
                    // logged types can be traced back to a visible place on the form.
                    foreach (NameIRuleParameterProviderExtended node in _form.WPF.TreeTabs)
                    {
                        foreach (IRuleParameterExtendedProvider param in node.RuleParamProvider)
                        {
                            var types = param.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>();
                            var reflections = param.FindPropertiesOfTypeFramingMissingTypesReport<SerializedType>();

                            if (types.Count > 0)
                            {
                                foreach (AssemblyErrorLogItemFraming logItem in logItems)
                                {
                                    if (logItem.TypeInfo != null)
                                    {
                                        // A location is written only when both the Equals search
                                        // and the == search find an element. Since later matches
                                        // overwrite earlier ones, the last matching tab and
                                        // parameter in traversal order wins; a type matched under
                                        // "A -> P1" and then "B -> P2" ends up as "B -> P2".
                                        var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo));
                                        var equalObject = types.Find(x => x == logItem.TypeInfo);

                                        if (deepEqObject != null && equalObject != null)
                                        {
                                            logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                        }
                                    }

                                    // Checked after TypeInfo, so when the two type infos of one
                                    // entry match different parameters, TypeInfo2's location is
                                    // the one kept.
                                    if (logItem.TypeInfo2 != null)
                                    {
                                        var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo2));
                                        var equalObject = types.Find(x => x == logItem.TypeInfo2);

                                        if (deepEqObject != null && equalObject != null)
                                        {
                                            logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                        }
                                    }
                                }
                            }

                            // Same matching for SerializedType properties. Because this loop runs
                            // after the CommonTypeInfoBase one for the same parameter, a match
                            // here overwrites a location set above.
                            if (reflections.Count > 0)
                            {
                                foreach (AssemblyErrorLogItemFraming logItem in logItems)
                                {
                                    if (logItem.TypeInfo != null)
                                    {
                                        var deepEqObject = reflections.Find(x => x.Equals(logItem.TypeInfo));
                                        var equalObject = reflections.Find(x => x == logItem.TypeInfo);

                                        if (deepEqObject != null && equalObject != null)
                                        {
                                            logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                        }
                                    }

                                    if (logItem.TypeInfo2 != null)
                                    {
                                        var deepEqObject = reflections.Find(x => x.Equals(logItem.TypeInfo2));
                                        var equalObject = reflections.Find(x => x == logItem.TypeInfo2);

                                        if (deepEqObject != null && equalObject != null)
                                        {
                                            logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // backUp keeps the full shared list. The filtered list is put in its place so
                    // that GetForm and ShowReportFraming see only this configuration's entries,
                    // and the full list is restored right after the report is shown.
                    var backUp = FramingMissingTypesErrorLoger.LogItems;

                    FramingMissingTypesErrorLoger.LogItems = logItems;
                    // Stored so the Load Families and Build Types handlers later act on exactly
                    // the entries of this report.
                    _currentConfigurationLogItems = logItems;
                    // The frame path passes false as the last argument, while the details path
                    // passes true.
                    FramingMissingTypesReport report = FramingMissingTypesErrorLoger.GetForm(config.ConfigurationName, _form, false);

                    report.buttonLoadFamilies.Click += ButtonLoadFamiliesOnClick;
                    report.buttonBuildTypes.Click += ButtonBuildTypesOnClick;
                    // The refresh callback captures this configuration, so re-validation after the
                    // user acts on the report targets the same object.
                    FramingMissingTypesErrorLoger.ShowReportFraming(this._form, config.ConfigurationName, () => Refresh(config), report);
                    FramingMissingTypesErrorLoger.LogItems = backUp;
                }
                else
                {
                    FramingMissingTypesErrorLoger.CloseForm();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Drops every shared log entry for the GUID before re-validating, so the only entries left
        /// afterwards are whatever IsAllTypesValid logs during this call. If it reports invalid but
        /// logs nothing, FrameConfigurationChanged finds zero entries and marks the configuration
        /// valid.
        /// </summary>
        public void Refresh(FrameConfigurationInfo config)
        {
            try
            {
                FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x.FramingUid == config.GUID);
                config.IsValid = config.IsAllTypesValid(GLOBAL_SETTINGS.DocumentStatic, GLOBAL_SETTINGS.GlobalBeamsCache,
                    GLOBAL_SETTINGS.GlobalDetailsStatic);

                // On success the report is closed and the window reselects, mirroring the
                // zero-entries branch of FrameConfigurationChanged. On failure the report is
                // rebuilt from the fresh entries.
                if (config.IsValid)
                {
                    FramingMissingTypesErrorLoger.CloseForm();
                    _form.cbConfigs_SelectionChanged(new ComboBox(), null);
                }
                else
                {
                    FrameConfigurationChanged(config);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Loads families for the last report's entries, then closes the main window and runs the
        /// parent close action. If Load throws, the catch skips both closes and the window stays
        /// open.
        /// </summary>
        private void ButtonLoadFamiliesOnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                _familyLoader.Value.Load(_currentConfigurationLogItems);
                _form.Close();
                _closeParentForm?.Execute();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Same sequence as the load handler, but builds the missing types with the eagerly created
        /// builder.
        /// </summary>
        private void ButtonBuildTypesOnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                _typesBuilder.Build(_currentConfigurationLogItems);
                _form.Close();
                _closeParentForm?.Execute();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Handles only FrameInfoOpeningConfig and JoinedOpeningConfig; any other configuration
        /// type passes through without showing or closing a report. It uses the opening-specific
        /// report getter and closer, and unlike the frame path it also matches TypeInfo3 against
        /// CommonTypeInfoBase properties.
        /// </summary>
        public void OpeningConfigurationChanged(IXmlConfigurationBase configBase, FrameConfigurationData openingConfData)
        {
            try
            {
                IXmlConfigurationBase openingConfig = null;

                if (configBase is FrameInfoOpeningConfig || configBase is JoinedOpeningConfig)
                {
                    openingConfig = configBase;
                }

                if (openingConfig != null)
                {
                    // An invalid configuration with a blank name takes the else branch, so its
                    // report is closed instead of shown.
                    if (!openingConfig.IsValid && !string.IsNullOrWhiteSpace(openingConfig.ConfigurationName))
                    {
                        List<AssemblyErrorLogItemFraming> logItems =
                            FramingMissingTypesErrorLoger.LogItems.Where(x => x != null)
                                .Where(x => x.FramingUid == openingConfig.GUID).ToList();

                        // Mirrors the frame path. With no entries left, the configuration is
                        // marked valid, the opening report is closed and the window selection is
                        // re-run.
                        if (logItems.Count == 0)
                        {
                            FramingMissingTypesErrorLoger.CloseFormOpeningConfigurations();
                            openingConfig.IsValid = true;
                            FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x != null && x.FramingUid == openingConfig.GUID);
                            this._form.cbConfigs_SelectionChanged(new ComboBox(), null);

                            return;
                        }

                        foreach (NameIRuleParameterProviderExtended node in _form.WPF.TreeTabs)
                        {
                            foreach (IRuleParameterExtendedProvider param in node.RuleParamProvider)
                            {
                                var types = param.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>();
                                var reflections = param.FindPropertiesOfTypeFramingMissingTypesReport<SerializedType>();

                                if (types.Count > 0)
                                {
                                    foreach (AssemblyErrorLogItemFraming logItem in logItems)
                                    {
                                        if (logItem.TypeInfo != null)
                                        {
                                            var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo));
                                            var equalObject = types.Find(x => x == logItem.TypeInfo);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }

                                        if (logItem.TypeInfo2 != null)
                                        {
                                            var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo2));
                                            var equalObject = types.Find(x => x == logItem.TypeInfo2);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }

                                        // TypeInfo3 is compared only against CommonTypeInfoBase
                                        // properties; the SerializedType loop below checks just
                                        // TypeInfo and TypeInfo2.
                                        if (logItem.TypeInfo3 != null)
                                        {
                                            var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo3));
                                            // Casting one side to object makes this == a plain
                                            // reference comparison, whatever equality operators
                                            // the types define.
                                            var equalObject = types.Find(x => x == (object)logItem.TypeInfo3);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }
                                    }
                                }

                                if (reflections.Count > 0)
                                {
                                    foreach (AssemblyErrorLogItemFraming logItem in logItems)
                                    {
                                        if (logItem.TypeInfo != null)
                                        {
                                            var deepEqObject = reflections.Find(x => x.Equals(logItem.TypeInfo));
                                            var equalObject = reflections.Find(x => x == logItem.TypeInfo);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }

                                        if (logItem.TypeInfo2 != null)
                                        {
                                            var deepEqObject = reflections.Find(x => x.Equals(logItem.TypeInfo2));
                                            var equalObject = reflections.Find(x => x == logItem.TypeInfo2);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }
                                    }
                                }

                            }
                        }

                        // Same swap-and-restore of the shared list as in the frame path, so the
                        // opening report sees only this configuration's entries.
                        var backUp = FramingMissingTypesErrorLoger.LogItems;
                        FramingMissingTypesErrorLoger.LogItems = logItems;
                        _currentConfigurationLogItems = logItems;
                        FramingMissingTypesReport report = FramingMissingTypesErrorLoger.GetFormOpeningConfigurations(openingConfig.ConfigurationName, _form);

                        report.buttonLoadFamilies.Click += ButtonLoadFamiliesOnClick;
                        report.buttonBuildTypes.Click += ButtonBuildTypesOnClick;
                        // The refresh callback carries the opening data so FrameInfoOpeningConfig
                        // can rebuild its full path when re-validated.
                        FramingMissingTypesErrorLoger.ShowReportFraming(_form, openingConfig.ConfigurationName, () => Refresh(openingConfig, openingConfData), report);
                        FramingMissingTypesErrorLoger.LogItems = backUp;
                    }
                    else
                    {
                        FramingMissingTypesErrorLoger.CloseFormOpeningConfigurations();
                    }
                }

            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Removes the GUID's entries, then re-validates by concrete type. A FrameInfoOpeningConfig
        /// is checked against its full path built from the opening data with an empty suffix, and a
        /// JoinedOpeningConfig against the beams cache's last-seen types filter, which is null when
        /// the cache is null.
        /// </summary>
        public void Refresh(IXmlConfigurationBase config, FrameConfigurationData openingConfData)
        {
            try
            {
                FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x.FramingUid == config.GUID);

                if (config is FrameInfoOpeningConfig frameInfoOpeningConfig)
                {
                    config.IsValid = frameInfoOpeningConfig.IsAllOpeningTypesValid(GLOBAL_STATE.GetCurrentStructuralMaterialType(),
                        GLOBAL_SETTINGS.GlobalBeamsCache, frameInfoOpeningConfig.GetFullPath(openingConfData, "")
                        );
                }

                if (config is JoinedOpeningConfig joinedOpeningConfig)
                {
                    config.IsValid = joinedOpeningConfig.IsAllOpeningTypesValid(GLOBAL_STATE.GetCurrentStructuralMaterialType(),
                        GLOBAL_SETTINGS.GlobalBeamsCache, GLOBAL_SETTINGS.GlobalBeamsCache?.LastSeenTypesFilter
                    );
                }

                // For a configuration of neither opening type, IsValid is not recomputed, so the
                // branch taken depends on the flag's previous value.
                if (config.IsValid)
                {
                    FramingMissingTypesErrorLoger.CloseFormOpeningConfigurations();
                    _form.cbConfigs_SelectionChanged(new ComboBox(), null);
                }
                else
                {
                    OpeningConfigurationChanged(config, openingConfData);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// For details, entries whose TypeInfo or TypeInfo2 already has a FixedByUserSelection are
        /// treated as resolved. Only CommonTypeInfoBase properties are searched for locations, and
        /// the report's refresh goes through RefreshDetails.
        /// </summary>
        public void DetailsConfigurationChanged(IXmlConfigurationBase config)
        {
            try
            {
                if (!config.IsValid)
                {
                    if (config != null)
                    {
                        List<AssemblyErrorLogItemFraming> logItems =FramingMissingTypesErrorLoger.LogItems.Where(x => x != null)
                                .Where(x => x.FramingUid == config.GUID).ToList(); 

                        // Counted before user-fixed entries are dropped, so the "All missing types
                        // fixed." message appears only when entries existed and all were fixed.
                        // With three entries all fixed, logItems drops to 0 while logCount stays 3
                        // and the message shows; with zero entries from the start, it does not.
                        var logCount = logItems.Count;

                        // These removals act on the local filtered copy only; the shared logger
                        // list keeps the entries until the zero-count branch clears them by GUID.
                        logItems.RemoveAll(x =>
                            x.TypeInfo != null && x.TypeInfo.FixedByUserSelection != null);
                        logItems.RemoveAll(x =>
                            x.TypeInfo2 != null && x.TypeInfo2.FixedByUserSelection != null);

                        if (logItems.Count == 0)
                        {
                            FramingMissingTypesErrorLoger.CloseForm();
                            config.IsValid = true;
                            FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x != null && x.FramingUid == config.GUID);

                            if (logCount > 0)
                            {
                                MessageBoxUtilities.ShowMessage1("All missing types fixed.", System.Windows.Forms.MessageBoxIcon.Exclamation, true, false);
                            }
                            this._form.cbConfigs_SelectionChanged(new ComboBox(), null);

                            return;
                        }

                        foreach (NameIRuleParameterProviderExtended node in _form.WPF.TreeTabs)
                        {
                            foreach (IRuleParameterExtendedProvider param in node.RuleParamProvider)
                            {
                                var types = param.FindPropertiesOfTypeFramingMissingTypesReport<CommonTypeInfoBase>();

                                if (types.Count > 0)
                                {
                                    foreach (AssemblyErrorLogItemFraming logItem in logItems)
                                    {
                                        if (logItem.TypeInfo != null)
                                        {
                                            var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo));
                                            var equalObject = types.Find(x => x == logItem.TypeInfo);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }

                                        if (logItem.TypeInfo2 != null)
                                        {
                                            var deepEqObject = types.Find(x => x.Equals(logItem.TypeInfo2));
                                            var equalObject = types.Find(x => x == logItem.TypeInfo2);

                                            if (deepEqObject != null && equalObject != null)
                                            {
                                                logItem.LocationOnForm = node.Name + " -> " + param.DisplayName;
                                            }
                                        }
                                    }
                                }


                            }
                        }

                        var backUp = FramingMissingTypesErrorLoger.LogItems;
                        FramingMissingTypesErrorLoger.LogItems = logItems;
                        _currentConfigurationLogItems = logItems;
                        // Details reports are requested with true as the last argument, unlike the
                        // frame path.
                        FramingMissingTypesReport report = FramingMissingTypesErrorLoger.GetForm(config.ConfigurationName, _form, true);

                        report.buttonLoadFamilies.Click += ButtonLoadFamiliesOnClick;
                        report.buttonBuildTypes.Click += ButtonBuildTypesOnClick;
                        FramingMissingTypesErrorLoger.ShowReportFraming(this._form, config.ConfigurationName, () => RefreshDetails(config), report);

                        FramingMissingTypesErrorLoger.LogItems = backUp;
                    }
                }
                else
                {
                    FramingMissingTypesErrorLoger.CloseForm();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Acts only on FrameDetailsConfiguration; any other type is ignored. There is no try block
        /// here, so an exception from validation reaches whoever invoked the report's refresh
        /// callback.
        /// </summary>
        public void RefreshDetails(IXmlConfigurationBase config)
        {
            if (config is FrameDetailsConfiguration detailsConfig)
            {
                FramingMissingTypesErrorLoger.LogItems.RemoveAll(x => x.FramingUid == config.GUID);
                // The recomputed flag decides the next step. When valid,
                // DetailsConfigurationChanged only closes the report without reselecting; when
                // invalid, it rebuilds the report from the entries that validation logged.
                detailsConfig.IsValid = FrameDetailsConfigurationUtils.IsAllTypesValid(detailsConfig,
                    GLOBAL_SETTINGS.GlobalDetailsStatic
                );

                DetailsConfigurationChanged(config);
            }
        }

        #endregion

    }
}
