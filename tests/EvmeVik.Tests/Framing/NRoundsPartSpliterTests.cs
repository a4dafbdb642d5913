/*
 * Runs NRoundsPartSpliter on a single sheathing part with two splitting lines and checks what the
 * rounds leave in the model. The wall, a profile type and the part come from an XML model written
 * to a temp folder. The part starts with its build-in-place flag at 0. After SplitNRounds in
 * vertical-first mode, the PartMaker elements are read back, in collector order, to get each
 * division's gap and profile. The part's flag is then checked for the connection setting the
 * splitter applied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Sheathing;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies;
using EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.NRound;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Splitting a sheathing part in rounds, on a wall 10 long and 3 high with one part on its
    /// face and a vertical and a horizontal line crossing it. The stand-in records divisions but
    /// does not cut, so every round yields no pieces.
    /// </summary>
    public class NRoundsPartSpliterTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance; Dispose deletes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public NRoundsPartSpliterTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            // Part 30 covers the wall's face from x 0 to 10 and z 0 to 3, in the slab y -0.6 to
            // -0.5, and its "FM Build In Place" parameter starts at 0.
            File.WriteAllText(path, "<model title='Parts'>" +
                "<element class='FamilySymbol' id='5' name='Vertical profile' />" +
                "<element class='Wall' id='20' name='Wall' category='OST_Walls'><curve from='0 0 0' to='10 0 0' /><box min='0 -0.5 0' max='10 0.5 3' /></element>" +
                "<element class='Part' id='30' name='Sheathing' category='OST_Parts'><box min='0 -0.6 0' max='10 -0.5 3' /><param name='FM Build In Place' storage='Integer'>0</param></element>" +
                "</model>");
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void VerticalLinesCutFirstThenTheHorizontalOnesWithTheirOwnGapAndProfile()
        {
            // The vertical division uses gap 0.01 and profile symbol 5; the horizontal division
            // has gap 0.02 and no profile symbol.
            var layout = new SheathingLayout { VerticalDivisionSymbol = (ElementType)_doc.GetElement(new ElementId(5)), VerticalGap = 0.01, HorizontalGap = 0.02 };
            // Of the two connection settings, only the second has BuildInPlace set; the final
            // assert shows that the part takes its value.
            var spliter = new NRoundsPartSpliter(new FramingHost(_doc.GetElement(new ElementId(20))), new PartConnectionSettings(),
                new PartConnectionSettings { BuildInPlace = true }, new PartJoinInfo(), XYZ.BasisX, layout);
            var part = (Part)_doc.GetElement(new ElementId(30));
            // The horizontal line is listed first, at z 1.5 from x -1 to 11. The vertical line at
            // x 4 runs from z -1 to 4. Both overrun the part's edges on each side.
            var curves = new List<SplittingCurve>
            {
                new SplittingCurve(Line.CreateBound(new XYZ(-1, -0.6, 1.5), new XYZ(11, -0.6, 1.5))),
                new SplittingCurve(Line.CreateBound(new XYZ(4, -0.6, -1), new XYZ(4, -0.6, 4))),
            };

            // VerticaFirst makes the vertical line the first round even though it comes second in
            // the list.
            spliter.SplitNRounds(part, curves, PartSplitter.SplitPriorityMode.VerticaFirst);

            // Each PartMaker's divide method is read back; index 0 is expected to be the first
            // round.
            var methods = new FilteredElementCollector(_doc).OfClass(typeof(PartMaker)).ToElementIds()
                .Select(x => PartUtils.GetPartMakerMethodToDivideVolumeFW(_doc, x)).ToList();
            // One division per round, so there are two methods.
            Assert.Equal(2, methods.Count);
            Assert.Equal(0.01, methods[0].DivisionGap);
            // The first round's method carries the vertical gap and profile 5, which shows that
            // the vertical line was cut first.
            Assert.Equal(5, methods[0].ProfileType.IntegerValue);
            Assert.Equal(0.02, methods[1].DivisionGap);
            // The horizontal round gets its own gap, and with no profile set its ProfileType is
            // InvalidElementId.
            Assert.Equal(ElementId.InvalidElementId, methods[1].ProfileType);
            // The undivided part reaches both ends, and the end connection is built in place.
            Assert.Equal(1, part.LookupParameter("FM Build In Place").AsInteger());
        }
    }
}
