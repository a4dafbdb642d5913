/*
 * Tests the frame selection commands of MultiHostSelectionService on one XML model of three framed
 * walls. Each wall's entity lists its layer, the configuration name and the ids of its three
 * members. Members 30 to 38 are split between stud and plate types by id. Each test sets the
 * UIDocument selection, runs one command and compares the sorted ids that end up selected. The
 * model is written to a per-instance temp folder and loaded in the constructor, and Dispose
 * removes that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Selecting elements in frames, on a model of three framed walls: walls 20 and 21 on level
    /// 10, wall 22 on level 11. Each wall's frame holds studs (type 1) and a plate (type 2); wall
    /// 21 is framed with another configuration.
    /// </summary>
    public class MultiHostSelectionServiceTests : IDisposable
    {
        /// <summary>
        /// This schema id is written into every wall's entity by Wall, so all three walls carry
        /// their frame data under the same schema.
        /// </summary>
        private const string Frames = "5b0f6a8e-3c1d-4e57-9a0b-7d2f8c41e6a3";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly UIDocument _uiDoc;

        public MultiHostSelectionServiceTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Frames'>" +
                "<element class='Level' id='10' name='L1' elevation='0' /><element class='Level' id='11' name='L2' elevation='10' />" +
                "<element class='FamilySymbol' id='1' name='Stud' category='OST_StructuralFraming' />" +
                "<element class='FamilySymbol' id='2' name='Plate' category='OST_StructuralFraming' />" +
                Wall(20, 10, 0, "Stud 400", "30 31 32") + Wall(21, 10, 20, "Stud 600", "33 34 35") + Wall(22, 11, 40, "Stud 400", "36 37 38") +
                string.Concat(Enumerable.Range(30, 9).Select(id => $"<element class='FamilyInstance' id='{id}' name='Member' category='OST_StructuralFraming' type='{(id % 3 == 2 ? 2 : 1)}' />")) +
                "</model>");
            var doc = TestModels.Load(path);
            _uiDoc = new UIDocument(doc);
        }

        /// <summary>
        /// Builds a wall 10 long along X at the given y, with a box 1 thick and 3 high. Its entity
        /// names the layer Frame, one configuration and one item holding the member ids separated
        /// by spaces.
        /// </summary>
        private static string Wall(int id, int level, double y, string configuration, string members) =>
            $"<element class='Wall' id='{id}' name='Wall' category='OST_Walls' level='{level}'><curve from='0 {y} 0' to='10 {y} 0' /><box min='0 {y - 0.5} 0' max='10 {y + 0.5} 3' />" +
            $"<entity schema='{Frames}'><field name='Layers'><item>Frame</item></field><field name='Configurations'><item>{configuration}</item></field>" +
            $"<field name='Members'><item>{members}</item></field></entity></element>";

        /// <summary>
        /// Deletes only the temp folder; the document loaded from it stays in _uiDoc.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Replaces the whole selection with the given ids.
        /// </summary>
        private void Select(params int[] ids) => _uiDoc.Selection.SetElementIds(ids.Select(x => new ElementId(x)).ToList());

        /// <summary>
        /// Sorting makes the comparisons below independent of the order the service selected
        /// elements in.
        /// </summary>
        private List<int> Selected() => _uiDoc.Selection.GetElementIds().Select(x => x.IntegerValue).OrderBy(x => x).ToList();

        [Fact]
        public void MembersOfTheSelectedTypeAreSelectedInAllFramesOrOnlyOnTheSameLevel()
        {
            // Member 30 is a stud of wall 20 on level 10, and wall 21 is also on level 10.
            Select(30);
            Assert.Equal(Result.Succeeded, MultiHostSelectionService.SelectElementsInFramesByLevel(_uiDoc));
            // The studs of walls 20 and 21 are selected even though wall 21 uses another
            // configuration; the studs of wall 22, on level 11, are left out.
            Assert.Equal(new List<int> { 30, 31, 33, 34 }, Selected());

            // Member 32 is the plate of wall 20.
            Select(32);
            MultiHostSelectionService.SelectElementsInAllFrames(_uiDoc);
            // With no level filter, the plate of each of the three frames is selected.
            Assert.Equal(new List<int> { 32, 35, 38 }, Selected());
        }

        [Fact]
        public void ASelectedHostBringsAllMembersOfItsFrames()
        {
            // Wall 22 brings its members 36, 37 and 38, and member 30 brings the rest of its frame
            // on wall 20.
            Select(22, 30);
            MultiHostSelectionService.SelectAllElementsInFrame(_uiDoc);
            Assert.Equal(new List<int> { 30, 31, 32, 36, 37, 38 }, Selected());
        }

        [Fact]
        public void APickedMemberSelectsFramesBuiltAlikeOnItsLevelAndACancelledPickChangesNothing()
        {
            // The test fills the non-public static Picks queue of Selection with wall 20 and then
            // member 31; the picks made by the commands below come from this queue.
            var picks = (Queue<ElementId>)typeof(Autodesk.Revit.UI.Selection.Selection).GetField("Picks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            picks.Clear();
            picks.Enqueue(new ElementId(20));
            picks.Enqueue(new ElementId(31));
            Assert.Equal(Result.Succeeded, MultiHostSelectionService.SelectSameFramesByLevel(_uiDoc));
            // Only wall 20's frame is selected. Wall 21 is on the same level but is framed with
            // "Stud 600" rather than "Stud 400", and wall 22 is on another level.
            Assert.Equal(new List<int> { 30, 31, 32 }, Selected());

            // Per the test's name, this is the cancelled pick: it still returns Succeeded and
            // leaves the previous selection in place.
            Assert.Equal(Result.Succeeded, MultiHostSelectionService.SelectFramedHostInFramesByLevel(_uiDoc));
            Assert.Equal(new List<int> { 30, 31, 32 }, Selected());
        }
    }
}
