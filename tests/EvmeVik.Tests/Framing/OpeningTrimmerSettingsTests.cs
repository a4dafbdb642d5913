/*
 * Tests two static helpers of TrimmerVM. One fills the second-row trimmer position options of a
 * RuleParameterExtended. The other sets up a SingleTrimmerStudManager from a CustomTrimmerType.
 */
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel.Configurations;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Opening.Trimmer;
using EvmeVik.Revit.FramingExtensions4D.Forms.RP;
using EvmeVik.Revit.FramingExtensions4D.Frame.FrameElements.Opening;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// The trimmer studs of an opening: the positions offered in the second row, and the custom
    /// types a trimmer manager is set up with.
    /// </summary>
    public class OpeningTrimmerSettingsTests
    {
        [Fact]
        public void TrimmerPositionsAlwaysKeepTheSillAndMainRightMirrorsTheRightType()
        {
            var row = new RuleParameterExtended();
            // With BottomFrameToHeader and both flags true, the only key offered is
            // BottomFrameToSill, yet ValueString still reads BottomFrameToHeader.
            TrimmerVM.FillSecondRowTrimmePossitionValidOptions(row, TrimmerType.BottomFrameToHeader, true, true);
            Assert.Equal(new[] { "BottomFrameToSill" }, row.KeyValues.Select(x => x.Key));
            Assert.Equal("BottomFrameToHeader", row.ValueString);

            var manager = new SingleTrimmerStudManager();
            var type = new CustomTrimmerType();
            // The same CustomTrimmerType instance is stored on the manager, and the preassembled
            // flag is set.
            TrimmerVM.UpdateTrimmerManager(manager, type, null, new TotalFrame(), true, true);
            Assert.Same(type, manager.CustomTrimmerType);
            Assert.True(manager.IsPreassembled);
            // After the update, the left custom type is the very object held as the right one.
            Assert.Same(type.CustomTypeRight, type.CustomTypeLeft);
        }
    }
}
