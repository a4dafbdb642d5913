/*
 * Exercises smart dimensioning of structural framing on a model written as XML to a fresh temp
 * folder, loaded anew for each test instance and deleted in Dispose. The constructor wires
 * dimension and text-note group repositories to the active view, a generic measurer, and a default
 * configuration named "Beams". DimensionBeams runs the whole chain once a configuration is chosen:
 * measure, persist the dimension group, then persist the notes under that group's id. The other
 * tests take single steps of that chain apart: view-type classification, rule lookup, side-based
 * measuring strategies, nearest-element search and curves brought in from a linked model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Common.ValueProviders.Implementations.Elements;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories;
using EvmeVik.Common.ValueProviders.Implementations;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Helpers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Manager;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Service;
using EvmeVik.Revit.FramingDimensioning.Common.Factories;
using EvmeVik.Revit.FramingDimensioning.Common.Messaging;
using EvmeVik.Revit.FramingDimensioning.Common.Providers;
using EvmeVik.Revit.FramingDimensioning.DataAccess.ConfigurationRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.DimensionRepositories;
using EvmeVik.Revit.FramingDimensioning.DataAccess.EntityRepository;
using Xunit;

namespace EvmeVik.Tests.Dimensioning
{
    /// <summary>
    /// Smart dimensions in a plan view of two beams along X (10 ft long, 1 ft wide, 5 ft apart):
    /// each beam's width and length, the totals over both, the groups kept on the view.
    /// </summary>
    public class SmartDimensionsTests : IDisposable
    {
        /// <summary>
        /// Beams 10 and 11 run along X with 1 ft deep boxes centred on y = 0 and y = 5, so their
        /// outer faces lie at y = -0.5 and y = 5.5. Posts 12 and 13 and brace 14 serve the
        /// view-type theory: 12 runs along Y, 13 along Z and 14 at 45 degrees in plan.
        /// </summary>
        private const string Model = @"<model title='Dimensions'>
  <element class='View' id='1' name='Plan' category='OST_Views' viewType='FloorPlan' active='true' />
  <element class='DimensionType' id='2' name='Linear' />
  <element class='TextNoteType' id='3' name='Note' />
  <element class='FamilyInstance' id='10' name='Beam' category='OST_StructuralFraming'>
    <curve from='0 0 0' to='10 0 0' /><box min='0 -0.5 0' max='10 0.5 1' />
  </element>
  <element class='FamilyInstance' id='11' name='Beam' category='OST_StructuralFraming'>
    <curve from='0 5 0' to='10 5 0' /><box min='0 4.5 0' max='10 5.5 1' />
  </element>
  <element class='FamilyInstance' id='12' name='Post' category='OST_StructuralColumns'><curve from='0 0 0' to='0 1 0' /></element>
  <element class='FamilyInstance' id='13' name='Post' category='OST_StructuralColumns'><curve from='0 0 0' to='0 0 1' /></element>
  <element class='FamilyInstance' id='14' name='Brace' category='OST_StructuralFraming'><curve from='0 0 0' to='1 1 0' /></element>
</model>";

        /// <summary>
        /// Unique per test instance, since xUnit builds a new instance for each test; Dispose
        /// deletes it with everything in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;
        private readonly UIDocument _uiDoc;
        private readonly MeasureConfiguration _config;
        private readonly DimensionGroupEntityRepository _groups;
        private readonly TextNotesGroupEntityRepository _noteGroups;
        private readonly ElementMeasurerGeneric _measurer;

        public SmartDimensionsTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, Model);
            _doc = TestModels.Load(path);
            _uiDoc = new UIDocument(_doc);
            var view = new ActiveViewProvider(_uiDoc);
            // Both repositories read and store groups on the view the provider reports as active,
            // each under its own schema name, and key a group by its ID; the tests read them back
            // through Get.
            _groups = new DimensionGroupEntityRepository(view, new DimensionSchemaProvider(new SchemaFactory("DimensionRepository")), g => g.ID);
            _noteGroups = new TextNotesGroupEntityRepository(view, new TextNoteSchemaProvider(new SchemaFactory("TextNoteRepository")), g => g.ID);
            _measurer = new ElementMeasurerGeneric(_uiDoc);
            // The group saved by DimensionBeams carries this configuration name, which the first
            // test checks.
            _config = new DefaultMeasureConfigurationFactory(_doc).Create("Beams");
            // Gives the first rule's horizontal detail a note text; with it, the first test
            // expects two text notes in the saved note group.
            _config.Rules.First().MeasureDetails.First(d => d.ViewType == ElementViewType.Horizontal).VerticalDetails.TextNoteText.Text = "B";
        }

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Both beams come from the host document itself, so each is wrapped with _doc rather than
        /// a link.
        /// </summary>
        private List<ElementOrLinkedElement> Beams() =>
            new[] { 10, 11 }.Select(i => new ElementOrLinkedElement(_doc.GetElement(new ElementId(i)), _doc)).ToList();

        /// <summary>What DimensionElements does once a configuration is chosen.</summary>
        private IList<Dimension> DimensionBeams()
        {
            // Measuring, saving the dimension group and saving the notes share one transaction,
            // reaching Commit only after all three return.
            using var transaction = new Transaction(_doc, "main");
            transaction.Start();
            List<ElementOrLinkedElement> beams = Beams();
            // The measure builder and the measurement manager are both built from _config; the
            // notes and tags made alongside the dimensions come back through the out parameters.
            IList<Dimension> dimensions = _measurer.MeasureElements(beams, new ElementMeasureBuilderByConfigurationFactory(null, null, null, null, null).Create(_config),
                new MeasurementManagerFactoryByConfig(_measurer.ViewProvider).Create(_config.Settings), null,
                out IList<TextNote> notes, out IList<IndependentTag> tags, true, true, true, false);
            // SaveDimensions returns the new group's Guid; passing it to the note persister ties
            // the note group to the same id.
            Guid id = new DimensionPersister(_config, _groups).SaveDimensions(dimensions, beams.Select(b => b.GetElementAndDocument()), true);
            new TextNotesPersister(_config, _noteGroups).Save(notes, beams.Select(b => b.GetElementAndDocument()), true, id);
            transaction.Commit();
            return dimensions;
        }

        [Fact]
        public void DimensioningElementsInAViewKeepsTheirGroupOnTheViewAndOnEachDimensionAndElement()
        {
            IList<Dimension> dimensions = DimensionBeams();

            // Both sides are sorted, so only the multiset of values counts; 10 and 1 are a beam's
            // length and width, and 6 matches the outer faces of both beams, y = -0.5 to 5.5.
            Assert.Equal(new double?[] { 1, 6, 10, 10, 10, 1 }.OrderBy(v => v), dimensions.Select(d => d.Value).OrderBy(v => v));
            var group = Assert.Single(_groups.Get());
            // The group's element ids must follow the order in which MeasureElements returned the
            // dimensions.
            Assert.Equal(dimensions.Select(d => d.Id.IntegerValue), group.ElementIds);
            Assert.Equal("Beams", group.ConfigName);
            // The group id is also stored as a string entity on the dimensions and on the measured
            // elements; dimension 0 and beam 11 are checked, read back through Guid.Parse.
            Assert.Equal(group.ID.ToString(), new EntityRepository<string>(new ElementProvider<Element>(dimensions[0]), Guid.Parse).Get().Single());
            Assert.Equal(group.ID.ToString(), new EntityRepository<string>(new ElementProvider<Element>(_doc.GetElement(new ElementId(11))), Guid.Parse).Get().Single());
            Assert.Equal(2, _noteGroups.Get().Single().ElementIds.Count(i => _doc.GetElement(new ElementId(i)) is TextNote));
        }

        [Fact]
        public void ElementMeasuredByItselfGetsItsWidthAndHeight()
        {
            using var transaction = new Transaction(_doc, "main");
            transaction.Start();
            // A default rule with no configuration measures beam 10 on its own, giving its length
            // 10 first and then its width 1.
            IList<Dimension> dimensions = _measurer.MeasureElement(_doc.GetElement(new ElementId(10)), new ElementMeasureRule());

            Assert.Equal(new double?[] { 10, 1 }, dimensions.Select(d => d.Value));
        }

        [Theory]
        [InlineData(10, ElementViewType.Horizontal)]
        [InlineData(12, ElementViewType.Vertical)]
        [InlineData(13, ElementViewType.Section)]
        [InlineData(14, ElementViewType.Diagonal)]
        public void ElementsLieInTheViewByTheirLocationLine(int id, ElementViewType expected)
        {
            // Classification follows the location line against the plan: along X (10) is
            // horizontal, along Y (12) vertical, along Z out of the plan (13) section, and at 45
            // degrees (14) diagonal.
            Element element = _doc.GetElement(new ElementId(id));

            Assert.Equal(expected, ElementMeasurerGeneric.GetViewType(new ElementOrLinkedElement(element, _doc), _doc.ActiveView));
        }

        [Fact]
        public void AnElementIsMeasuredByTheFirstRuleOfItsCategoryThatMeasures()
        {
            var config = new MeasureConfiguration();
            // This first framing rule sets nothing but category and name, so GetRule has to pass
            // over it to the default framing rule appended after it.
            config.Rules.Add(new MeasureRule { Category = (int)BuiltInCategory.OST_StructuralFraming, Name = "nothing" });
            config.Rules.AddRange(new DefaultMeasureConfigurationFactory(_doc).Create("x").Rules);
            var builder = new ElementMeasureBuilderByConfigurationFactory(null, null, null, null, null).Create(config);

            Assert.Equal((int)BuiltInCategory.OST_StructuralFraming, builder.GetRule(_doc.GetElement(new ElementId(10))).Category);
            Assert.NotEqual("nothing", builder.GetRule(_doc.GetElement(new ElementId(10))).Name);
            // Element 2 is the dimension type, which has no category in the model, so no rule
            // matches and GetRule returns null.
            Assert.Null(builder.GetRule(_doc.GetElement(new ElementId(2))));
        }

        /// <summary>
        /// The element's faces come from Faces below and are paired with the active view's right
        /// and up directions.
        /// </summary>
        private ElementWithFaceMeasure FaceMeasure(int id) =>
            new ElementWithFaceMeasure(new ElementOrLinkedElement(_doc.GetElement(new ElementId(id)), _doc), Faces,
                _doc.ActiveView.RightDirection, _doc.ActiveView.UpDirection, true);

        /// <summary>
        /// Every solid's faces with references computed, each paired with the identity transform
        /// because the element lies in the host document.
        /// </summary>
        private static ICollection<FaceAndTransfom> Faces(Element element) =>
            element.get_Geometry(new Options { ComputeReferences = true }).OfType<Solid>().SelectMany(f => f.Faces.Cast<Face>())
                .Select(f => new FaceAndTransfom(f, Transform.Identity)).ToList();

        /// <summary>Beam 10 (10 ft along X, 1 ft wide) in the plan, by the side the details ask for.</summary>
        [Theory]
        [InlineData(false, MeasureSide.LocationLine, 10)]
        [InlineData(true, MeasureSide.ReferenceLines, 1)]
        [InlineData(true, MeasureSide.SolidFaceSide, 1)]
        public void TheSideTheDetailsAskForPicksWhatIsMeasured(bool pointFaceRule, MeasureSide side, double expected)
        {
            View view = _doc.ActiveView;
            ElementWithFaceMeasure measure = FaceMeasure(10);
            // A rule with a group id goes through the size strategy, otherwise the by-direction
            // strategy; the location line gives the 10 ft length, while reference lines and the
            // solid face side give the 1 ft width.
            var strategy = pointFaceRule
                ? new SizeMeasurementStrategyFactory(new MeasureRule { GroupId = 1 }, view.RightDirection, view.UpDirection).Create(ElementViewType.Horizontal, side)
                : new ByDirectionMeasurementStrategyFactory(view, view.RightDirection, view.UpDirection, view.UpDirection, view.RightDirection, null, false).Create(ElementViewType.Horizontal, side);

            // Exactly one measure is expected, and its line length is compared to six decimal
            // places.
            Assert.Equal(expected, Assert.Single(strategy.Measure(new[] { measure })).MeasureLine.Length, 6);
        }

        /// <summary>Beam 10 measured upward to the nearest framing within 5 ft across: beam 11 above it, on the side searched.</summary>
        [Theory]
        [InlineData(SearchForNearestDirection.OnRightSide, 5)]
        [InlineData(SearchForNearestDirection.OnLeftSide, 1)]
        public void AnElementIsMeasuredToTheNearestElementOnTheSideSearched(SearchForNearestDirection side, double distance)
        {
            View view = _doc.ActiveView;
            // Beam 11's location line is 5 ft from beam 10's and its near face 4 ft away; 5 ft on
            // the right side finds it, while 1 ft on the left finds nothing.
            var settings = new NearestElementMeasurementDetails { SearchForForNearestSide = side, SearchingDistance = distance };
            settings.SearchForNearCategories.Add(BuiltInCategory.OST_StructuralFraming);
            var strategies = new NearestElementMeasurementStrategyFactory(view, view.RightDirection, view.UpDirection, view.RightDirection, view.UpDirection, null, false);
            var info = new MeasurementInfo { Measurables = new[] { FaceMeasure(10) } };
            var measureInfo = new MeasureInfo(settings, strategies.Create(settings, ElementViewType.Horizontal), null, null, ElementViewType.Horizontal, view, true)
            {
                NearestElementMeasurementStrategyFactory = strategies
            };
            // The cache manager gets the same Faces helper that beam 10's measure uses.
            var measuring = new MeasureNearestElement(new SystemMeasurementInfoFactoryByConfiguration(new QuickProvider<Document>(_doc), new QuickProvider<View>(view)),
                new NearElementsCacheManager(_doc, Faces));

            // The near elements of every joined measure are flattened, so the assertion sees the
            // ids of all elements found.
            var found = measuring.JoinWithNearest(info, measureInfo, new MeasureRule()).SelectMany(i => i.Nearest.Near).ToList();

            Assert.Equal(side == SearchForNearestDirection.OnRightSide ? new[] { 11 } : new int[0], found.Select(n => n.Measurable.Element.Instance.Id.IntegerValue));
        }

        /// <summary>
        /// A curve of a beam in a linked model placed at (10, 0, 0), turned a quarter about Z, is
        /// brought into the model as the same kind of curve: an arc stays an arc, moved with the link.
        /// </summary>
        [Fact]
        public void AnArcOfALinkedElementIsBroughtIntoTheModelAsAnArc()
        {
            File.WriteAllText(Path.Combine(_folder, "link.xml"), "<model title='Link'><element class='FamilyInstance' id='10' name='Beam' category='OST_StructuralFraming'><curve from='0 0 0' to='10 0 0' /></element></model>");
            // The link sits at (10, 0, 0) with hand (0, 1, 0) and facing (-1, 0, 0), a quarter
            // turn about Z; the arc's centre (1, 0, 0) turns to (0, 1, 0) and moves with the link
            // origin to (10, 1, 0), the asserted centre.
            File.WriteAllText(Path.Combine(_folder, "host.xml"), "<model title='Host'><element class='RevitLinkInstance' id='40' name='Link' link='link.xml'><point at='10 0 0' hand='0 1 0' facing='-1 0 0' /></element></model>");
            Document host = TestModels.Load(Path.Combine(_folder, "host.xml"));
            Element beam = ((RevitLinkInstance)host.GetElement(new ElementId(40))).GetLinkDocument().GetElement(new ElementId(10));

            Curve curve = new ElementOrLinkedElement(beam, host).LinkedInstance.TransformCurveToModel(Arc.Create(new XYZ(1, 0, 0), 1, 0, Math.PI, XYZ.BasisX, XYZ.BasisY));

            Assert.True(Assert.IsType<Arc>(curve).Center.IsAlmostEqualTo(new XYZ(10, 1, 0)));
        }
    }
}
