using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Copies of the axis settings of smart detail rules: a copy is edited on its own.
    /// </summary>
    public class SmartDetailRulesTests
    {
        [Fact]
        public void EditingACopiedAxisLeavesTheLimitsAndFlagsOfTheSource()
        {
            var source = new XAxisSettings();
            var copy = (XAxisSettings)source.Clone();

            copy.RuleActivationConstraints.MaximumElementLength = 5;
            copy.LayoutRule = LayoutRule.fixednumber;

            Assert.Equal(200, source.RuleActivationConstraints.MaximumElementLength);
            Assert.True(source.IsEnabledFixedDistance);
            Assert.False(copy.IsEnabledFixedDistance);
        }
    }
}
