using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingExtensions4D;
using EvmeVik.Revit.FramingExtensions4D.Classes.StartUp;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Start-up adds the shared parameters of the library's files to the categories each file is
    /// for: parts get the part parameters, framing types the type parameters.
    /// </summary>
    public class FramingStartupTests : IDisposable
    {
        private const string Header = "*GROUP\tID\tNAME\nGROUP\t1\tFraming\n*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\n";
        private const string PartLayer = "3f6c2a10-5b7e-4d2a-9c1e-0a8b7d6e5f41";
        private const string StudGrade = "9d1e7c52-2a4b-4f8e-b3c6-5e7a9f0d1b23";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public FramingStartupTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "Metric"));
            File.WriteAllText(Path.Combine(_folder, "Metric", "PartSharedParameters.txt"), Header + $"PARAM\t{PartLayer}\tPart Layer\tTEXT\t\t1\t1\t\t1\n");
            File.WriteAllText(Path.Combine(_folder, "Metric", "WallSharedTypeParameters.txt"), Header + $"PARAM\t{StudGrade}\tStud Grade\tINTEGER\t\t1\t1\t\t1\n");
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Startup'>" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='FamilyInstance' id='2' name='Stud' category='OST_StructuralFraming' type='1' />" +
                "<element class='Part' id='3' name='Part' category='OST_Parts' /></model>");
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void StartUpChoosesTheUnitLibraryAndBindsItsParametersToTheCategoriesOfTheirFiles()
        {
            _doc.Application.SharedParametersFilename = "company.txt";
            // InitalizeAppDomain names a WPF converter (Mono has none), so start-up is followed
            // below it: the unit library of the document, then its shared parameters.
            _doc.DisplayUnitSystem = DisplayUnit.IMPERIAL;
            FramingStartupUtils.InitalizeLibraryTypeByMetricImperial(_doc);
            Assert.Equal("Imperial", GLOBAL_PARAMETERS.CONF_PREFIX);
            _doc.DisplayUnitSystem = DisplayUnit.METRIC;
            FramingStartupUtils.InitalizeLibraryTypeByMetricImperial(_doc);
            Assert.Equal(("Metric", "M"), (GLOBAL_PARAMETERS.CONF_PREFIX, GLOBAL_PARAMETERS.CONF_PREFIX_SHORT));
            var library = LibraryUtilities.GetLibraryLocation(_doc.DisplayUnitSystem, _folder);

            FramingSharedParameterStartupCreator.CreateSharedParameters(_doc, library);

            Assert.Equal(StorageType.String, _doc.GetElement(new ElementId(3)).get_Parameter(new Guid(PartLayer)).StorageType);
            Assert.NotNull(_doc.GetElement(new ElementId(1)).get_Parameter(new Guid(StudGrade)));
            // Type parameters are not given to the instances; nor part ones to framing.
            Assert.Null(_doc.GetElement(new ElementId(2)).get_Parameter(new Guid(StudGrade)));
            Assert.Null(_doc.GetElement(new ElementId(1)).get_Parameter(new Guid(PartLayer)));
            Assert.Equal("company.txt", _doc.Application.SharedParametersFilename);
        }
    }
}
