/*
 * Checks that a report line for a framing type the model lacks can be repaired by building that
 * type from another type of its family. A temporary XML model holding only family Timber and its
 * type 45x95 is loaded. A line naming Timber type 45x145 with the UID "gone" is refreshed against
 * that model, and then BuildMissingTypesService creates the type. The asserts check that the new
 * symbol belongs to Timber and that its UniqueId is stored in NewTypeUID, while the line's Name
 * and TypeUID still describe the missing type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Validation;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes;
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes.FixTypes;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// A line of the framing missing-types report for a stud type the project lacks, repaired by
    /// building it from a type of its family.
    /// </summary>
    public class MissingTypesReportTests
    {
        [Fact]
        public void BuildingAMissingTypeCopiesATypeOfItsFamilyAndTheLineKeepsNamingTheMissingOne()
        {
            // A new GUID folder under the temp path gives each run its own model file, so parallel
            // or repeated runs cannot read each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "model.xml");
            File.WriteAllText(path, "<model title='Types'>" +
                "<element class='Family' id='5' name='Timber' />" +
                "<element class='FamilySymbol' id='6' name='45x95' category='OST_StructuralFraming' family='5' />" +
                "</model>");
            var doc = TestModels.Load(path);
            // The folder is deleted before the document is used, so everything the test checks
            // comes from the model that Load has already read.
            Directory.Delete(folder, true);

            // The model has only 45x95 in Timber, so 45x145 is missing, and its UID "gone" matches
            // no element.
            var item = new AssemblyErrorLogItemFraming
            {
                TypeInfo = new CommonTypeInfoBase { TypeFamilyName = "Timber", TypeName = "45x145", TypeUID = "gone" },
                FramingUid = "cfg",
            };
            ITypeUIDAndUpdate repair = item;

            // Update is called before the build, so the line is first refreshed against a model
            // without the type: Name is composed as "Timber: 45x145" and TypeUID stays "gone".
            repair.Update(doc);
            Assert.Equal("Timber: 45x145", item.Name);
            Assert.Equal("gone", repair.TypeUID);

            new BuildMissingTypesService(doc).Build(new List<AssemblyErrorLogItemFraming> { item });

            // Single fails if the build created no 45x145 symbol or more than one.
            var built = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().Single(s => s.Name == "45x145");
            Assert.Equal("Timber", built.FamilyName);
            // The UniqueId of the built symbol is recorded apart from TypeUID, in NewTypeUID.
            Assert.Equal(built.UniqueId, item.NewTypeUID);
            // The report still names and identifies the type the configuration missed.
            Assert.Equal("Timber: 45x145", item.Name);
            Assert.Equal("gone", item.TypeUID);
        }
    }
}
