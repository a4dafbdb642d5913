using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace EvmeVik.Tests.Ui
{
    /// <summary>
    /// The tools read the package information that ships beside the add-in (Ac.Products) when they
    /// start; the licence check asks the licence agent, which refuses.
    /// </summary>
    public class ProductPackageTests
    {
        private static object StaticField(string typeName, string field)
        {
            Type type = typeof(Ac.Products.Package).Assembly.GetType(typeName, true);
            return type.GetField(field, BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void CutOpeningsFindTheirComponentAndItsLibraryFolderInTheShippedPackage()
        {
            var component = (Ac.Products.Component)StaticField("EvmeVik.Revit.CutOpeningPro.CurrentPackage", "Component");
            var libraryLocation = (string)StaticField("EvmeVik.Revit.CutOpeningPro.CurrentPackage", "ComponentLibraryLocation");

            string addInFolder = Path.GetDirectoryName(typeof(Ac.Products.Package).Assembly.Location);
            Assert.Equal("B7C9FD6F-545B-4867-ACE7-3CAF46551EC6", component.Definition.Id);
            Assert.Equal(Path.Combine(addInFolder, "Library", component.DisplayName), libraryLocation);
            Assert.True(Directory.Exists(Path.Combine(libraryLocation, "Metric")));
        }

        [Fact]
        public void TheSmartDimensionsLicenceCheckIsRefused()
        {
            Type currentPackage = typeof(Ac.Products.Package).Assembly.GetType("EvmeVik.Revit.FramingDimensioning.Plugin.CurrentPackage", true);
            var installed = (Ac.Products.InstalledPackageBase)currentPackage.GetField("InstalledPackage").GetValue(null);
            bool licensed = (bool)currentPackage.GetMethod("CheckLicence").Invoke(null, null);

            Assert.Equal("en", installed.Language);
            Assert.False(licensed);
        }
    }
}
