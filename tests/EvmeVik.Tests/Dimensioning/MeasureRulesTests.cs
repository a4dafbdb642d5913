/*
 * Unit checks on dimensioning rule pieces that need no loaded model. One test migrates old filter
 * and text note keys in a measure configuration. Another checks which element of a group a text
 * note formula reads from. A third checks how horizontal measurements are joined according to the
 * measurement details. Each test builds its inputs in memory and asserts on the objects returned
 * or changed.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.Strategy;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.WorkshopDrawings.TextNote.TextNoteFormula;
using Xunit;

namespace EvmeVik.Tests.Dimensioning
{
    /// <summary>
    /// The rules smart dimension configurations and their text notes rest on.
    /// </summary>
    public class MeasureRulesTests
    {
        [Fact]
        public void OldNumericFilterAndTextNoteKeysAreMigratedAndOthersKept()
        {
            var rule = new MeasureRule();
            rule.CommonDetails.Filters.Filters = new[]
            {
                new PersistedFilterWithBooleanOperation { FilterByGuid = "-1010103" },
                new PersistedFilterWithBooleanOperation { FilterByGuid = "Mark-Instance" },
            };
            // A bare numeric parameter id on the vertical text note, which the migrator is
            // expected to rewrite as well as the filter keys.
            rule.MeasureDetails[0].VerticalDetails.TextNoteText.Parameter = new DisplayModel("-1140422", "Keynote");
            var configuration = new MeasureConfiguration();
            configuration.Rules.Add(rule);

            // Migrate runs twice so the assertions also show that a second pass leaves already
            // migrated keys unchanged.
            DimensionBuiltinFiltersMigrator.Migrate(configuration);
            DimensionBuiltinFiltersMigrator.Migrate(configuration);

            Assert.Equal("ALL_MODEL_DESCRIPTION-Type--1--1010103", rule.CommonDetails.Filters.Filters[0].FilterByGuid);
            // The named key is not a bare number and is expected to come through untouched.
            Assert.Equal("Mark-Instance", rule.CommonDetails.Filters.Filters[1].FilterByGuid);
            Assert.Equal("KEYNOTE_PARAM-Type--1--1140422", rule.MeasureDetails[0].VerticalDetails.TextNoteText.Parameter.Id);
        }

        [Theory]
        [InlineData(1, -1, 0)]
        [InlineData(3, 7, 1)]
        [InlineData(4, 7, 2)]
        public void TheElementAWrittenParameterIsReadFromDependsOnTheCountAndTheRule(int count, int ruleGroup, int expectedIndex)
        {
            // Plain walls that are not part of any document; only their identity matters, because
            // the check uses Assert.Same.
            var elements = new List<Element>();
            for (int i = 0; i < count; i++)
                elements.Add(new Wall());

            // The selector returns 7 for every element. From the data rows: one element with rule
            // group -1 gives index 0, three elements with group 7 give index 1, and four elements
            // give index 2.
            Element chosen = TextNoteFormulaEvaluator.GetElementToEvaluate(elements, -1, ruleGroup, e => 7);

            Assert.Same(elements[expectedIndex], chosen);
        }

        /// <summary>
        /// Three horizontal measurements: two on one path at different heights, one further along the
        /// first's line.
        /// </summary>
        [Theory]
        [InlineData(false, VerticalDirection.Bottom, 2)]
        [InlineData(true, VerticalDirection.Bottom, 1)]
        [InlineData(true, VerticalDirection.ByElement, 2)]
        public void MeasurementsAreJoinedAsTheDetailsAsk(bool joinMeasurements, VerticalDirection side, int expected)
        {
            // Builds a measurement along X at offset y and height z, running from x=from to x=to.
            Measurement Along(double y, double z, double from, double to) =>
                new Measurement { Direction = XYZ.BasisX, MeasureLine = Line.CreateBound(new XYZ(from, y, z), new XYZ(to, y, z)) };
            // The first and third measurements share y=0 and z=0 and meet at x=5, so joining them
            // gives a line from 0 to 9. The second lies over the same x range but at z=3.
            var measurements = new[] { Along(0, 0, 0, 5), Along(0, 3, 0, 5), Along(0, 0, 5, 9) };
            var details = new MeasurementDetails { JoinMeasurements = joinMeasurements, HorizontalDimensionSide = side };

            var joined = new MeasurementJoinStrategyFactory().StandardJoinByDetails(details, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero), false)
                .JoinMeasurements(measurements, null).ToList();

            Assert.Equal(expected, joined.Count);
            // Only the first result's length is checked, to 6 decimal places: 9 when the 0..5 and
            // 5..9 lines are joined, and 5 when they are left apart.
            Assert.Equal(joinMeasurements ? 9 : 5, joined[0].MeasureLine.Length, 6);
        }
    }
}
