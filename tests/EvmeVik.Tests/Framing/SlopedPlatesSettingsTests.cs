/*
 * Builds a bottom-plate page view model over a configuration in which the sloped and non-sloped
 * plates start out not symmetrical, and creates the page's rule parameters. It then switches the
 * symmetry rule parameter through its string value and checks whether the sloped block is visible.
 * After UpdateCustomJoinParameters runs, it reads the flag and the sloped block back from the same
 * configuration object.
 */
using System.Linq;
using Autodesk.Revit.DB.Structure;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.ViewModel;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.Mark;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// The plates page of the framing configuration: the sloped block follows the non-sloped one
    /// while the two are symmetrical, and becomes its own block when they are not.
    /// </summary>
    public class SlopedPlatesSettingsTests
    {
        [Fact]
        public void SlopedBlockShowsOnlyWhenNotSymmetricalAndCopiesWhenSymmetrical()
        {
            var configuration = new DefaultFrameInfo { SlopedAndNonSlopedBottomPlateAreSymmetrical = false };
            // Gives the non-sloped settings a block; the last assertions expect the sloped
            // settings to hold a block once the two are made symmetrical.
            configuration.BottomPlateSettings.Block = new CustomConnectionBase();
            var page = new NonSlopedAndSlopedPlateVm(StudType.BottomStud, configuration, null, null, null);
            // The rule parameters must exist before the test looks one up by name below.
            page.CreateRuleParameters(null, ConfigurationType.Wood, StructuralMaterialType.Wood, false);

            Assert.True(page.SlopedVm.IsVisible);
            Assert.Equal("CustomDisplayName", page.NonSlopedVm.TAG);
            Assert.NotEqual(page.NonSlopedVm.DisplayName, page.SlopedVm.DisplayName);

            var symmetrical = page.NonSlopedVm.RuleParameters.First(x => x.Name == "SlopedAndNonSlopedPlateAreSymmetrical");
            // Setting the value to the string "True" hides the sloped view model at once, before
            // any update is called.
            symmetrical.ValueString = "True";
            Assert.False(page.SlopedVm.IsVisible);

            page.UpdateCustomJoinParameters();
            Assert.True(configuration.SlopedAndNonSlopedBottomPlateAreSymmetrical);
            Assert.NotNull(configuration.SlopedBottomPlateSettings.Block);
            // NotSame: the sloped settings end up as their own object, not a second reference to
            // the non-sloped settings object.
            Assert.NotSame(configuration.BottomPlateSettings, configuration.SlopedBottomPlateSettings);
        }
    }
}
