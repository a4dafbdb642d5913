/*
 * Tests OpeningConfigAsStudHelper.OnFrameDeserialized on a frame with one opening connection and a
 * stud block of two types. Opening items marked ReplaceTypeWithExternalType are the only
 * candidates for replacement. The static switch
 * CommonOpeningConfigurationManager.EnableCommonOpeningConfigurations decides whether any
 * replacement happens at all. The test sets that switch and puts it back to false in a finally
 * block, so later tests see the default.
 */
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.CommonOpeningConfiguration;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Controlers;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Opening members marked to take an external type take the frame's stud types on loading.
    /// </summary>
    public class OpeningConfigAsStudHelperTests
    {
        /// <summary>
        /// Writes the same type name into both the item's TypeDefinition and its
        /// JoinItemDefinition, so the asserts can check that each of the two is rewritten.
        /// </summary>
        private static CustomJoinItemWithType Item(string type, bool external) => new CustomJoinItemWithType
        {
            TypeDefinition = new SerializedType { TypeName = type },
            JoinItemDefinition = new CustomJoinItem { ReplaceTypeWithExternalType = external, TypeDefinition = new SerializedType { TypeName = type } },
        };

        /// <summary>
        /// The opening lists Header and Trimmer as external, with Sill between them, and the stud
        /// block holds two types. Each call builds a new frame, because OnFrameDeserialized changes
        /// the items in place.
        /// </summary>
        private static TotalFrame Frame(out CustomConnectionBase opening)
        {
            opening = new CustomConnectionBase();
            opening.Definition.Items.AddRange(new[] { Item("Header", true), Item("Sill", false), Item("Trimmer", true) });
            var studs = new CustomConnectionBase();
            studs.Definition.Items.AddRange(new[] { Item("Stud 45x145", false), Item("Stud 45x195", false) });
            var frame = new TotalFrame { StudBlock = studs };
            frame.FrameOpenings.Add(opening);
            return frame;
        }

        [Fact]
        public void MarkedItemsTakeTheStudTypeAtTheirPositionOrTheFirstOneOnlyWithSharedOpeningConfigurations()
        {
            CustomConnectionBase opening;
            // With shared opening configurations switched off, no item is replaced, external or
            // not.
            CommonOpeningConfigurationManager.EnableCommonOpeningConfigurations = false;
            OpeningConfigAsStudHelper.OnFrameDeserialized(Frame(out opening));
            Assert.Equal(new[] { "Header", "Sill", "Trimmer" }, opening.Definition.Items.Select(x => x.TypeDefinition.TypeName));

            CommonOpeningConfigurationManager.EnableCommonOpeningConfigurations = true;
            // The finally block resets the static switch even if the call throws.
            try
            {
                OpeningConfigAsStudHelper.OnFrameDeserialized(Frame(out opening));
            }
            finally
            {
                CommonOpeningConfigurationManager.EnableCommonOpeningConfigurations = false;
            }
            // Header is at position 0 and takes stud type 0, "Stud 45x145". Trimmer is at position
            // 2, but the stud block has only two types, so it falls back to the first one. Sill is
            // not marked and keeps its name.
            Assert.Equal(new[] { "Stud 45x145", "Sill", "Stud 45x145" }, opening.Definition.Items.Select(x => x.TypeDefinition.TypeName));
            // The join item's own TypeDefinition gets the same names as the outer one.
            Assert.Equal(new[] { "Stud 45x145", "Sill", "Stud 45x145" }, opening.Definition.Items.Select(x => x.JoinItemDefinition.TypeDefinition.TypeName));
        }
    }
}
