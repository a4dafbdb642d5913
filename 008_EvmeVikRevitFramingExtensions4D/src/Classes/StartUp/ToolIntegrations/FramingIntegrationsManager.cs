using System.IO;
using Ac.Products;
using Ac.Revit.FramingIntegration;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.StartUp.ToolIntegrations
{
    /// <summary>
    /// The framing tool's integrations: its main tool is the framing component of the package file
    /// beside the add-in, with the component's folder in the installed library.
    /// </summary>
    public class FramingIntegrationsManager : FramingIntegrationsManagerBase
    {
        private const string ComponentId = "9F836F54-2931-4E60-AC2B-D2929401EF87";

        public override FramingToolDefinition GetMainToolDefinition()
        {
            var package = Package.Load();
            var component = package.Components.GetComponent(ComponentId);
            var installedPackage = InstalledPackageAnalizer.GetInstalledPackage(package, System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Settings go under the product folder, in a folder named after the tool; the version
            // is the one the integrations report (see GetActiveTool).
            return new FramingToolDefinition
            {
                Guid = GetMainToolGuid(),
                DisplayName = component.DisplayName,
                ParentFolderName = Properties.Resources.ApplicationData_ProductD25,
                ToolFolderName = component.DisplayName,
                LibraryLocation = Path.Combine(installedPackage.LibraryLocation, component.DisplayName),
                VersionMajor = 21
            };
        }

        protected override string GetMainToolGuid()
        {
            return ComponentId;
        }
    }
}
