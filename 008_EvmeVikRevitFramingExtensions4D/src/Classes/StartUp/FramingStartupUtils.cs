/*
 * Sets up process-wide state before a framing command runs and clears it afterwards.
 * InitalizeAppDomain clears the global cache and sets global flags. It then registers the tool
 * with the app-domain configuration, prepares per-version user settings folders, chooses metric or
 * imperial from the document's display units, stores the resulting paths as app-domain values and
 * returns the unit-specific library location. InitAndStartTransaction opens a transaction group
 * and a transaction that carries a failure preprocessor, and publishes those options on
 * GlobalTransaction. CommandEndedActions resets the static document, caches and callback, and
 * hides the progress bar. The other helpers set optimization flags and build library paths from
 * the stored app-domain values.
 */
using Ac.Mui;
using Ac.ProgressBar;
using Ac.Revit.FramingIntegration;
using EvmeVik.Revit.Extentions.InsertElements;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Classes;
using EvmeVik.Revit.FramingExtensions4D.Classes.Cache.GlobalCache;
using EvmeVik.Revit.FramingExtensions4D.Classes.Library;
using EvmeVik.Revit.FramingExtensions4D.Classes.Settings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop;
using EvmeVik.Revit.FramingExtensions4D.Properties;
using EvmeVik.Revit.WPFStyles.Converters.tmp;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.IO;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.StartUp
{
    public static class FramingStartupUtils
    {
        /// <summary>
        /// Takes the parent and tool folders, help link, library and name from the current tool,
        /// but takes the version and main-tool name from the main tool definition.
        /// </summary>
        public static string InitalizeAppDomain(Document doc, IFramingToolDefinition currentToolDefinition, FramingToolDefinition mainToolDefinition)
        {
            return InitalizeAppDomain(doc,
                currentToolDefinition.ParentFolderName,
                currentToolDefinition.ToolFolderName,
                currentToolDefinition.HelpUrl,
                currentToolDefinition.LibraryLocation,
                currentToolDefinition.DisplayName,
                mainToolDefinition.VersionMajor,
                mainToolDefinition.DisplayName);
        }
        /// <summary>
        /// Uses the product folder from resources as parent folder, and uses the component name as
        /// the main tool name too.
        /// </summary>
        public static string InitalizeAppDomain(Document doc, string toolFolderName, string helpUrl, string installedComponentLibraryLocation, string componentDisplayName, int versionMajor)
        {
            return InitalizeAppDomain(doc,
                Properties.Resources.ApplicationData_ProductD25,
                toolFolderName,
                helpUrl,
                installedComponentLibraryLocation,
                componentDisplayName,
                versionMajor,
                componentDisplayName);
        }

        /// <summary>
        /// Order matters here: the component name must be set on ConfigAppDomain before
        /// InitUserSpecificFolders, because that method reads the name back from it.
        /// </summary>
        private static string InitalizeAppDomain(Document doc, string parentFolderName, string toolFolderName, string helpUrl, string installedComponentLibraryLocation, string componentDisplayName, int versionMajor, string mainToolDisplayName)
        {
            GlobalCache.CacheManager.Clear();

            UniqueComparer.IsFramingTool = true;
            GLOBAL_SETTINGS.UseFramingDimensioningSystem = true;
            ConfigAppDomain.InitAppDomain(Localization.Language, parentFolderName, toolFolderName, helpUrl, componentDisplayName);
            ConfigAppDomain.SetComponentName(componentDisplayName);
            // The year string is built by prefixing "20", so a major version of 24 becomes "2024".
            InitUserSpecificFolders("20" + versionMajor);
            InitUserSpecificFoldersMainTool("20" + versionMajor, mainToolDisplayName);

            // Stores the workshop configurations folder under the main tool folder.
            ConfigAppDomain.SetValue(
                "ApplicationData_SubProductD25_HACK",
                Path.Combine(ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder(), "Workshop Configurations")
            );

            var libraryLocation =
                LibraryUtilities.GetLibraryLocation(doc.DisplayUnitSystem, installedComponentLibraryLocation);

            // Sets the global unit prefixes and the component library unit type from the
            // document's display units.
            InitalizeLibraryTypeByMetricImperial(doc);
            // The full path is the unit-specific location and the plain path is the installed
            // location; both are stored with a trailing backslash.
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.LibraryPathFull", libraryLocation + "\\");
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.LibraryPath", installedComponentLibraryLocation + "\\");
            new BoolToVisibleOrHidden();
            return libraryLocation;
        }

        /// <summary>
        /// Builds "&lt;component&gt; &lt;year&gt; User Settings" with a "Window Settings"
        /// subfolder.
        /// </summary>
        private static void InitUserSpecificFolders(string toolsRevitVersionYears)
        {
            var componentDisplayName = ConfigAppDomain.GetComponentDisplayName();
            var toolsTitle = componentDisplayName + " " + toolsRevitVersionYears + " User Settings";
            string windowSettingsFolder = Path.Combine(toolsTitle, "Window Settings");
            string forWindow = ApplicationData.GetApplicationDataAndToolFolder(windowSettingsFolder, false);
            string allSettings = ApplicationData.GetApplicationDataAndToolFolder(toolsTitle, false);

            // When the versioned folder does not exist yet but an unversioned "<component> User
            // Settings" folder does, that folder is copied in so older settings carry over.
            if (!InputOutputUtilities.DirectoryExists(allSettings))
            {
                var oldAllSettings = ApplicationData.GetApplicationDataAndToolFolder(componentDisplayName + " User Settings", false);
                if (InputOutputUtilities.DirectoryExists(oldAllSettings))
                {
                    InputOutputUtilities.CreateDirectory(allSettings);
                    InputOutputUtilities.CopyDirectoryAndSubDirectories(oldAllSettings, allSettings, true);
                }
            }

            // These lookups are repeated with the flag set to true and their results are
            // discarded; the paths stored below are the ones obtained with false.
            ApplicationData.GetApplicationDataAndToolFolder(windowSettingsFolder, true);
            ApplicationData.GetApplicationDataAndToolFolder(toolsTitle, true);

            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.SpecialFolderForUserSpecificFiles", allSettings);
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.SpecialFolderForUserSpecificFiles.Window", forWindow);
        }

        /// <summary>
        /// Uses the same naming as above but for the main tool, with no migration and no window
        /// subfolder.
        /// </summary>
        private static void InitUserSpecificFoldersMainTool(string toolsRevitVersionYears, string mainToolComponentDisplayName)
        {
            var toolsTitle = mainToolComponentDisplayName + " " + toolsRevitVersionYears + " User Settings";
            string allSettings = ApplicationData.GetApplicationDataAndToolFolder(toolsTitle, false);
            ApplicationData.GetApplicationDataAndToolFolder(toolsTitle, true);

            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsD25.MainTool.SpecialFolderForUserSpecificFiles", allSettings);
        }

        public static void InitalizeLibraryTypeByMetricImperial(Document doc)
        {
            // With a null document the previous global prefixes stay in effect.
            if (doc != null)
            {
                if (doc.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                {
                    GLOBAL_PARAMETERS.CONF_PREFIX = "Imperial";
                    GLOBAL_PARAMETERS.CONF_PREFIX_SHORT = "I";
                    GLOBAL_PARAMETERS.DUT = doc.DisplayUnitSystem;

                    ConfigAppDomain.SetComponentLibraryUnitType("Imperial");
                }
                else
                {
                    GLOBAL_PARAMETERS.CONF_PREFIX = "Metric";
                    GLOBAL_PARAMETERS.CONF_PREFIX_SHORT = "M";
                    GLOBAL_PARAMETERS.DUT = doc.DisplayUnitSystem;

                    ConfigAppDomain.SetComponentLibraryUnitType("Metric");
                }
            }
        }

        /// <summary>
        /// Calls Remove on a CustomLoadFamilyDefaultPath before starting. The group and the
        /// transaction are returned through ref parameters; this method starts both but ends
        /// neither, so the caller must commit or roll them back, the transaction before its group.
        /// </summary>
        public static FailureHandlingOptions InitAndStartTransaction(
            UIDocument uiDoc,
            ref TransactionGroup transGroup,
            ref Transaction tr,
            string transactionName,
            string action,
            string toolDisplayName)
        {
            var opeiningLibrary = new CustomLoadFamilyDefaultPath(uiDoc.Application.Application);
            opeiningLibrary.Remove();

            transGroup = new TransactionGroup(uiDoc.Document);
            transGroup.Start(toolDisplayName);

            tr = new Transaction(uiDoc.Document);

            var failOpt = GetFailureHandlingOptions(tr);
            // Failure options are applied before Start, so the preprocessor is in place for
            // everything done in the transaction.
            tr.SetFailureHandlingOptions(failOpt);

            tr.Start(transactionName);

            // Published globally so other code can reuse the same options.
            GlobalTransaction.FailOpt = failOpt;

            return failOpt;
        }

        public static FailureHandlingOptions GetFailureHandlingOptions(Transaction tr)
        {
            var failOpt = tr.GetFailureHandlingOptions();
            return InitFailureHandlingOptions(failOpt);
        }

        /// <summary>
        /// Changes the given options object and returns that same object.
        /// </summary>
        public static FailureHandlingOptions InitFailureHandlingOptions(FailureHandlingOptions failOpt)
        {
            failOpt.SetFailuresPreprocessor(new FramingFailuresPreprocessor());
            // Failures are cleared after a rollback.
            failOpt.SetClearAfterRollback(true);
            return failOpt;
        }

        public static void SetFailureHandlingOptions(Transaction tr, FailureHandlingOptions failOpt)
        {
            // Any exception is swallowed, so the caller gets no sign that the options were not
            // applied.
            try
            {
                tr.SetFailureHandlingOptions(failOpt);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Each call resets this fixed set of values, overwriting whatever another command left
        /// behind.
        /// </summary>
        public static void SetOptimizationFlags()
        {
            GLOBAL_SETTINGS.TRY_TO_REFRESH_AFTER_ASSIGNING_CURVE = false;
            GLOBAL_SETTINGS.ENABLE_PARAMETER_CACHE = true;
            GLOBAL_SETTINGS.OPTIMIZATION_DISABLE_REFRESH = true;

            GLOBAL_SETTINGS.OPTIMIZATION_DISABLE_SET_EXTENDED = false;
            GLOBAL_SETTINGS.OPTIMIZATION_DISABLE_DISSALLOW_JOINS = false;

            OpeningProfilesUtilities.OPTIMIZATION_REPLACE_REGENERATE_WITH_ROLLBACK = true;
            GeometryAnalyzer.Analyzers.BaseProfileManager.OPTIMIZATION_REPLACE_REGENERATE_WITH_ROLLBACK = true;

            GLOBAL_SETTINGS.OPTIMIZATION_DISABLE_CENTER_PARAMETRS = false;
            GLOBAL_SETTINGS.OPTIMIZATION_DISABLE_SECTION_ROTATION_PARAMETER = false;
            GlobalTransaction.OPTIMIZATION_DISABLE_COMMIT = false;
        }

        public static string GetMainLibraryFilesLocation()
        {
            return Path.Combine(
                                    ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(),
                                    "Library",
                                    LoadFramingTypesFromLibraryService.MainFamilies
                                );
        }

        public static string GetWorkshopGridAndGravityPointMainLibraryFilesLocation()
        {
            // A wood wall tool takes the gravity-point and grid families folder; every other tool
            // falls back to the main families folder.
            if (GLOBAL_STATE.IsWoodWall())
            {
                return Path.Combine(
                                    ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(),
                                    "Library",
                                    LoadFramingTypesFromLibraryService.GravityPointAndGridFamilies
                                    );
            }
            return GetMainLibraryFilesLocation();
        }

        public static void CommandEndedActions()
        {
            // If an early step throws, the later resets are skipped without notice.
            try
            {

                // Clears static references to the finished command's document and caches so they
                // do not carry into the next command.
                GLOBAL_SETTINGS.SetStaticDocument(null);
                GLOBAL_SETTINGS.GlobalBeamsCache = null;
                GLOBAL_SETTINGS.GlobalDetailsStatic = null;
                GLOBAL_STATE.ResetParameterPersistor();
                GLOBAL_STATE.CreateAssemblyCalback = null;
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }
            catch
            {
            }
        }
    }
}
