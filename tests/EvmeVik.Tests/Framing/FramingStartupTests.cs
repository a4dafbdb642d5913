/*
 * Runs the framing tool's start-up steps one by one against a small model and checks where the
 * user settings folder lands and which shared parameters are bound. The constructor points
 * XDG_CONFIG_HOME at a fresh temp folder and writes a model holding a wall, a part, a framing type
 * and one instance of that type. Dispose restores the variable, clears the app-domain keys that
 * start-up sets, and deletes the folder. Non-public start-up steps are reached by reflection
 * through Step.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Commands;
using EvmeVik.Utilities.AppDomainUtils;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Start-up takes the framing tool's definition from the shipped package: the user settings
    /// folder is named for the tool, and the shipped library's shared parameters are bound to the
    /// categories of their files.
    /// </summary>
    public class FramingStartupTests : IDisposable
    {
        /// <summary>
        /// Prefix of the app-domain keys that start-up writes; Dispose clears the keys built from
        /// it.
        /// </summary>
        private const string Keys = "PelreLiaRevitBidExtentionsD25.";
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        /// <summary>
        /// The value before the test, kept so Dispose can put the environment back for later tests.
        /// </summary>
        private readonly string _configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Document _doc;

        public FramingStartupTests()
        {
            // Mono's application data folder is XDG_CONFIG_HOME: the test's own folder here.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            Directory.CreateDirectory(_appData);
            string path = Path.Combine(_appData, "model.xml");
            File.WriteAllText(path, "<model title='Startup'>" +
                "<element class='Wall' id='1' name='Wall' category='OST_Walls' />" +
                "<element class='Part' id='2' name='Part' category='OST_Parts' />" +
                "<element class='FamilySymbol' id='3' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='FamilyInstance' id='4' name='Stud' category='OST_StructuralFraming' type='3' /></model>");
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            foreach (string key in new[] { "ApplicationData_SubProductD25", Keys + "SpecialFolderForUserSpecificFiles",
                Keys + "SpecialFolderForUserSpecificFiles.Window", Keys + "MainTool.SpecialFolderForUserSpecificFiles" })
                AppDomain.CurrentDomain.SetData(key, null);
            Directory.Delete(_appData, true);
        }

        private static void Step(string name, params object[] args)
        {
            // Only non-public static methods of FramingStartupUtils are looked up; a wrong name
            // yields null, and the call then throws.
            typeof(FramingStartupUtils).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void StartUpNamesTheSettingsFolderForTheToolAndBindsTheShippedFramingParameters()
        {
            // Set before start-up so the final assertion can show the shipped parameters were
            // bound while the application's shared parameter file name is left as it was.
            _doc.Application.SharedParametersFilename = "company.txt";
            // The integrations manager is a private field of a new FramingApplication, read by
            // reflection to get the active and main tool definitions.
            var tools = (FramingIntegrationsManagerBase)typeof(FramingApplication).GetField("_integrations", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(new FramingApplication());
            var tool = tools.GetActiveTool();
            var main = tools.GetMainToolDefinition();
            // InitalizeAppDomain names a WPF converter (Mono has none): its steps are run here.
            ConfigAppDomain.InitAppDomain("en", tool.ParentFolderName, tool.ToolFolderName, tool.HelpUrl, tool.DisplayName);
            ConfigAppDomain.SetComponentName(tool.DisplayName);
            // The year passed is "20" followed by the main tool's major version; the folder
            // asserted below ends in 2021.
            Step("InitUserSpecificFolders", "20" + main.VersionMajor);
            Step("InitUserSpecificFoldersMainTool", "20" + main.VersionMajor, main.DisplayName);
            // The library location is chosen by the document's display unit system.
            var library = LibraryUtilities.GetLibraryLocation(_doc.DisplayUnitSystem, tool.LibraryLocation);
            FramingStartupUtils.InitalizeLibraryTypeByMetricImperial(_doc);

            FramingSharedParameterStartupCreator.CreateSharedParameters(_doc, library);

            string settings = ConfigurationRepositoryPathUtils.GetPathToCommonToolFolder();
            Assert.Equal(Path.Combine(_appData, "EVMEVIK", "Framing 2021 User Settings"), settings);
            Assert.True(Directory.Exists(settings));
            // The main tool folder resolves to the same folder as the common tool folder.
            Assert.Equal(settings, ConfigurationRepositoryPathUtils.GetFramingToolsMainToolFolder());
            Assert.NotNull(_doc.GetElement(new ElementId(1)).LookupParameter("FM Exclude From Assembly"));
            // The part gets its parameter with integer storage.
            Assert.Equal(StorageType.Integer, _doc.GetElement(new ElementId(2)).LookupParameter("FM Build In Place").StorageType);
            Assert.NotNull(_doc.GetElement(new ElementId(4)).LookupParameter("Framing Member Mark"));
            // Type parameters go to the framing types, not their instances.
            Assert.NotNull(_doc.GetElement(new ElementId(3)).LookupParameter("Exclude from GP"));
            Assert.Null(_doc.GetElement(new ElementId(4)).LookupParameter("Exclude from GP"));
            Assert.Equal("company.txt", _doc.Application.SharedParametersFilename);
        }
    }
}
