/*
 * Places details on a wall frame's stud and bottom plate using the default saved settings, and
 * checks where they sit along and across each member. It then deletes them through the service,
 * first by picking a detail and then by picking a member. The wall carries a stored entity that
 * lists members 30 and 31. The model is loaded into a UIDocument so that the selection can drive
 * the deletion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Details on vertical faces of a wall frame's stud (8 ft high at x = 2) and bottom plate
    /// (10 ft long), with the saved settings' defaults: five details 0.2 m apart from 0.2 m.
    /// </summary>
    public class AdditionalDetailsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly UIDocument _uiDoc;

        public AdditionalDetailsTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            // Stud 30 rises from z 0 to z 8 at x 2, and its box is 0.2 wide in x. Plate 31 runs
            // from x 0 to x 10, and its box spans y -0.2 to 0.2, so its faces are 0.2 from the
            // plate line.
            File.WriteAllText(path, "<model title='Details'>" +
                "<element class='Family' id='5' name='Nail plate'><param builtin='FAMILY_HOSTING_BEHAVIOR' storage='Integer'>5</param></element>" +
                "<element class='FamilySymbol' id='6' name='NP 40' category='OST_GenericModel' family='5' size='0.1 0.1 0.01' />" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.5 0' max='10 0.5 8' />" +
                "<entity schema='5b0f6a8e-3c1d-4e57-9a0b-7d2f8c41e6a3'><field name='Layers'><item>Frame</item></field><field name='Configurations'><item>Stud 400</item></field>" +
                "<field name='Members'><item>30 31</item></field></entity></element>" +
                "<element class='FamilyInstance' id='30' name='Stud' category='OST_StructuralFraming' type='1'><curve from='2 0 0' to='2 0 8' /><box min='1.9 -0.2 0' max='2.1 0.2 8' /></element>" +
                "<element class='FamilyInstance' id='31' name='Plate' category='OST_StructuralFraming' type='1'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.2 -0.15' max='10 0.2 0' /></element>" +
                "</model>");
            var doc = TestModels.Load(path);
            _uiDoc = new UIDocument(doc);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A hostless instance has a null Host and drops out, so only details hosted on the given
        /// member are counted.
        /// </summary>
        private List<FamilyInstance> DetailsOn(int hostId) => new FilteredElementCollector(_uiDoc.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
            .Where(x => x.Host?.Id.IntegerValue == hostId).ToList();

        [Fact]
        public void DetailsGoInARowOnTheChosenFacesAndAreDeletedByTheirMember()
        {
            var doc = _uiDoc.Document;
            var config = DetailOnVerticalConfig.Load(_uiDoc);
            // The default stud sides are set on the loaded config before the config is handed to
            // the creator.
            new DetailOnVerticalConfigVm(config).UpdateDefaultStudsSides();
            new AdditionalDetailsCreatorSimple(doc, config).Create(new List<FamilyInstance> { (FamilyInstance)doc.GetElement(new ElementId(30)), (FamilyInstance)doc.GetElement(new ElementId(31)) });

            // The settings are in metres and the model is in feet. 0.2 m / 0.3048 ≈ 0.656 ft, and
            // the steps of 0.4 m ≈ 1.312 ft run up to 1.8 m ≈ 5.906 ft.
            var expected = new[] { 0.2, 0.6, 1.0, 1.4, 1.8 }.Select(x => x / 0.3048).ToList();
            var fv = new FramingHost(doc.GetElement(new ElementId(20))).Fv;
            var onStud = DetailsOn(30).Select(x => ((LocationPoint)x.Location).Point).ToList();
            // The values are compared in order, so the details must come out sorted up the stud.
            Assert.Equal(expected, onStud.Select(x => x.Z), new Tolerance());
            // The wood tool measures studs from the frame's left: the face against left to right.
            Assert.All(onStud, p => Assert.Equal(2 - 0.1 * Math.Sign(fv.LeftToRight.X), p.X, 6));
            var onPlate = DetailsOn(31).Select(x => ((LocationPoint)x.Location).Point).ToList();
            Assert.Equal(expected, onPlate.Select(x => x.X), new Tolerance());
            // The plate's details sit on the face toward the frame normal, 0.2 to one side of the
            // plate line.
            Assert.All(onPlate, p => Assert.Equal(0.2 * Math.Sign(fv.Normal.Y), p.Y, 6));

            // A picked detail takes its siblings on the same member; a picked member all on it.
            _uiDoc.Selection.SetElementIds(new List<ElementId> { DetailsOn(30)[2].Id });
            // Picking detail index 2 removes all five on the stud, while the plate's five stay.
            Assert.Equal(Result.Succeeded, AdditionalDetailsService.PromptToDeleteDetails(_uiDoc));
            Assert.Empty(DetailsOn(30));
            Assert.Equal(5, DetailsOn(31).Count);
            _uiDoc.Selection.SetElementIds(new List<ElementId> { new ElementId(31) });
            AdditionalDetailsService.PromptToDeleteDetails(_uiDoc);
            Assert.Empty(DetailsOn(31));
        }

        private class Tolerance : IEqualityComparer<double>
        {
            /// <summary>
            /// Two values are equal when they are within 0.001 ft of each other.
            /// </summary>
            public bool Equals(double x, double y) => Math.Abs(x - y) < 1e-3;

            /// <summary>
            /// The constant hash leaves every comparison to Equals, because a tolerance match
            /// cannot be grouped by hash.
            /// </summary>
            public int GetHashCode(double obj) => 0;
        }
    }
}
