/*
 * Loads a small XML model into a Revit document for each test and runs shared geometry and element
 * helpers against it. The helpers covered are line comparison, wall face ordering, virtual
 * intersection of line-based elements, wall datum bounding planes and parameter filter discovery.
 * Elements are fetched by the ids written in the model text. Coordinates are mostly asserted to
 * six decimal places.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.BimCore.Services.ElementFilterProviders;
using EvmeVik.Common.Filtering.Implementations.Filters;
using EvmeVik.Common.ValueProviders.Implementations.ElementValues;
using EvmeVik.ElementExtentions;
using EvmeVik.Geometry;
using EvmeVik.GeometryAnalyzer.Models;
using EvmeVik.GeometryAnalyzer.ValueObjects;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.HostDatumCalculation.Models;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Compasrison;
using EvmeVik.Revit.FramingDimensioning.DataAccess.Repositories;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails;
using Xunit;

namespace EvmeVik.Tests.Geometry
{
    /// <summary>
    /// The geometry and element helpers as first-commit code computes with them, on a small model:
    /// a wall 10 ft long along X (0.5 ft each side of its line, 3 ft high) and a beam crossing
    /// over it askew.
    /// </summary>
    public class GeometryTests : IDisposable
    {
        /// <summary>
        /// Beam 3 runs from (4,-3) to (6,3) at z 5, so in plan it crosses y 0 at x 5; beam 4 lies
        /// parallel to the wall at y 2. Fire Rating sits on the wall type, and Mark sits on the
        /// wall instance.
        /// </summary>
        private const string Model = @"<model title='Geometry'>
  <element class='WallType' id='1' name='Generic 1ft' category='OST_Walls'>
    <param name='Fire Rating' storage='String'>EI60</param>
  </element>
  <element class='Wall' id='2' name='Wall' category='OST_Walls' type='1'>
    <curve from='0 0 0' to='10 0 0' />
    <box min='0 -0.5 0' max='10 0.5 3' />
    <param builtin='ALL_MODEL_MARK' name='Mark' storage='String'>W1</param>
  </element>
  <element class='FamilyInstance' id='3' name='Beam' category='OST_StructuralFraming'>
    <curve from='4 -3 5' to='6 3 5' />
  </element>
  <element class='FamilyInstance' id='4' name='Parallel beam' category='OST_StructuralFraming'>
    <curve from='0 2 5' to='10 2 5' />
  </element>
</model>";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly Wall _wall;

        public GeometryTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
            _wall = (Wall)_doc.GetElement(new ElementId(2));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void LineComparerKeepsEachLineOnceAndTellsDirectionsApart()
        {
            var lines = new List<Line>
            {
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 0, 0)),
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 0, 0)),
                Line.CreateBound(new XYZ(1, 0, 0), new XYZ(0, 0, 0)),
                Line.CreateBound(new XYZ(0, 1, 0), new XYZ(1, 1, 0)),
            };

            var distinct = lines.Distinct(new LineComparer()).ToList();

            // Of the four lines, the first two are equal, the third is the first one reversed and
            // the fourth is shifted in Y, so three remain.
            Assert.Equal(3, distinct.Count);
            // A Z difference of 0.0000001 still counts as equal, while reversing the ends does
            // not.
            Assert.True(new LineComparer().Equals(lines[0], Line.CreateBound(XYZ.Zero, new XYZ(1, 0, 0.0000001))));
            Assert.False(new LineComparer().Equals(lines[0], lines[2]));
        }

        [Fact]
        public void WallFacesAreOrderedAlongItsOrientation()
        {
            // Keeps faces whose normal is within about 8 degrees of the orientation (absolute dot
            // product above 0.99), which leaves the two long sides and drops the ends, top and
            // bottom.
            List<Face> sides = SolidUtilities.GetSolids(_wall).SelectMany(s => s.Faces.Cast<Face>())
                .Where(f => Math.Abs(FaceUtils.GetNormal(f).DotProduct(_wall.Orientation)) > 0.99)
                .ToList();

            // After sorting, the face at y -0.5 comes first and the face at 0.5 second.
            sides.Sort(new FaceOrderByNormalComparer(_wall.Orientation));

            Assert.Equal(2, sides.Count);
            Assert.Equal(-0.5, ((PlanarFace)sides[0]).Origin.Y, 6);
            Assert.Equal(0.5, ((PlanarFace)sides[1]).Origin.Y, 6);
        }

        [Fact]
        public void BeamLineCrossesTheWallLineWhenSeenAlongTheirCommonNormal()
        {
            Line wallLine = (Line)((LocationCurve)_wall.Location).Curve;
            var filter = new LineBasedElementVirtuallyIntersectingLine(wallLine);

            // Beam 3 is at z 5 and the wall line at z 0: its plan line from (4,-3) to (6,3)
            // reaches y 0 halfway, at x 5. The returned point lies on the wall line at z 0.
            XYZ crossing = LineBasedElementVirtuallyIntersectingLine.GetVirtualIntersectionOnLine(_doc.GetElement(new ElementId(3)), wallLine);

            Assert.Equal(5, crossing.X, 6);
            Assert.Equal(0, crossing.Y, 6);
            Assert.Equal(0, crossing.Z, 6);
            Assert.True(filter.AllowElement(_doc.GetElement(new ElementId(3))));
            // Beam 4 runs parallel to the wall line and never crosses it, so the filter rejects
            // it.
            Assert.False(filter.AllowElement(_doc.GetElement(new ElementId(4))));
        }

        [Fact]
        public void WallDatumBoundsTheWallBetweenItsSides()
        {
            var datum = new HostObjectDatumInfo
            {
                E = _wall,
                Vectors = FrameVectorBase.Get(_wall),
                ExteriorFaces = FaceInfo.GetFacesInfo(_wall, LayerType.Wall_Exterior),
                InteriorFaces = FaceInfo.GetFacesInfo(_wall, LayerType.Wall_Interior),
            };

            BoundingPlanes planes = datum.Bp;

            // The planes face out along +Y at y 0.5 and along -Y at -0.5. A point at y 0.2 is
            // inside, while one at y 0.7, past the 0.5 side, is outside.
            Assert.Equal(0.5, planes.FindPlaneByNormal(XYZ.BasisY, false).Origin.Y, 6);
            Assert.Equal(-0.5, planes.FindPlaneByNormal(XYZ.BasisY.Negate(), false).Origin.Y, 6);
            Assert.True(planes.IsPointInside(new XYZ(3, 0.2, 1), false, 0));
            Assert.False(planes.IsPointInside(new XYZ(3, 0.7, 1), false, 0));
            Assert.True(datum.IsValid());
        }

        [Fact]
        public void ParameterFiltersAreOfferedForTheCategorysTypesAndInstances()
        {
            var uiApplication = new UIApplication(_doc.Application);
            // ActiveUIDocument is set by reflection so that the DocumentContainer built next has
            // an active document.
            typeof(UIApplication).GetProperty("ActiveUIDocument").SetValue(uiApplication, new UIDocument(_doc));
            var docH = new DocumentContainer(uiApplication);
            var categories = new List<BuiltInCategory> { BuiltInCategory.OST_Walls };

            // The two providers differ only in their last argument: with false only the type
            // parameter Fire Rating is offered, and with true the instance parameter Mark follows
            // it.
            var typeOnly = new AvailableFiltersByParamInfoFromCategoriesProvider(docH, new CategoryNotTypeElementsFilterProvider(false),
                new EmptyFilter<Element>(), false).Provide(categories);
            var withInstances = new AvailableFiltersByParamInfoFromCategoriesProvider(docH, new CategoryNotTypeElementsFilterProvider(false),
                new EmptyFilter<Element>(), true).Provide(categories);

            Assert.Equal(new[] { "Fire Rating" }, typeOnly.Select(f => f.Name));
            Assert.Equal(new[] { "Fire Rating", "Mark" }, withInstances.Select(f => f.Name));
            // The second filter's value provider reads the wall's Mark value, W1.
            Assert.Equal("W1", withInstances[1].ValueProvider.Provide(_wall));
        }
    }
}
