/*
 * Checks that FloorMarkConfigValidator copies the mark of a pair's top or FEnd member onto its
 * partner, depending on the configuration type.
 */
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    public class FloorMarkConfigValidatorTests
    {
        /// <summary>
        /// Each stud type's mark is its own enum name, so a copied mark shows which type it came
        /// from.
        /// </summary>
        private static MarkConfig Config(ConfigurationType type, params StudType[] studTypes) => new MarkConfig
        {
            FrameConfigurationType = type,
            StudsMarkParameters = studTypes.Select(x => new StudMarkParameters { StudsType = x, FramingMemberMark = x.ToString() }).ToList(),
        };

        /// <summary>
        /// Single throws if the type is missing or appears twice.
        /// </summary>
        private static string Mark(MarkConfig config, StudType type) => config.StudsMarkParameters.Single(x => x.StudsType == type).FramingMemberMark;

        [Fact]
        public void PairedMembersTakeTheMarksOfTheTopOrFEndOne()
        {
            var wood = Config(ConfigurationType.Wood, StudType.TopTrimmerStud, StudType.BottomTrimmerStud, StudType.TopCrippleStud, StudType.BottomCripleStud, StudType.WallEndFEnd, StudType.WallEndLEnd);
            FloorMarkConfigValidator.Validate(wood);
            Assert.Equal("TopTrimmerStud", Mark(wood, StudType.BottomTrimmerStud));
            Assert.Equal("TopCrippleStud", Mark(wood, StudType.BottomCripleStud));
            // In Wood, the wall ends keep their own marks.
            Assert.Equal("WallEndLEnd", Mark(wood, StudType.WallEndLEnd));

            // Batting frames also pair the wall ends; a missing pair is skipped.
            var batting = Config(ConfigurationType.Batting, StudType.TopCrippleStud, StudType.WallEndFEnd, StudType.WallEndLEnd);
            // BottomCripleStud is absent here, and Validate still runs without it.
            FloorMarkConfigValidator.Validate(batting);
            Assert.Equal("WallEndFEnd", Mark(batting, StudType.WallEndLEnd));
        }
    }
}
