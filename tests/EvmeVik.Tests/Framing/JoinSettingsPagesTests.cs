using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Joins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins;
using EvmeVik.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// The wall join settings pages of the framing configuration (L, V and free ends): the end
    /// types they offer, the rows they show, and what they write back.
    /// </summary>
    public class JoinSettingsPagesTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        private readonly Document _doc;

        public JoinSettingsPagesTests()
        {
            File.WriteAllText(_path, "<model title='Joins'></model>");
            _doc = TestModels.Load(_path);
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void PagesOfferTheEndTypesShowTheirRowsAndWriteBack()
        {
            var defaults = new DefaultFrameInfo();
            var inner = new LJoinInfoVM(WallJoinType.LI, null, true, null);
            inner.CreateRuleParameters(defaults, _doc, null, ConfigurationType.Wood);
            var endType = inner.RuleParameters.First(x => x.Name == "ruleLeftWallEndType");
            Assert.Equal(new[] { "_0Y0X0Z", "_CustomJoin" }, endType.KeyValues.Select(x => x.Key));
            Assert.False(inner.RuleParameters.First(x => x.Name.Contains("ruleSideStudOffset")).IsVisible);

            endType.ValueString = "_CustomJoin";
            inner.UpdateFromRuleParameters(defaults.DefaultWallFrame, _doc);
            Assert.Equal(FrameEndType._CustomJoin, defaults.DefaultWallFrame.LJoinTypeInternal);
            Assert.Equal(FrameEndType._0Y0X0Z, defaults.DefaultWallFrame.LJoinType);

            // A V join sets its side studs off whatever the end type; its picker stays hidden.
            var v = new VJoinInfoWPF(WallJoinType.V, null, true, null);
            v.CreateRuleParameters(defaults, _doc, null, ConfigurationType.Wood);
            Assert.True(v.RuleParameters.First(x => x.Name.Contains("ruleSideStudOffset")).IsVisible);
            Assert.False(v.RuleParameters.First(x => x.Name == "ruleVJoinType").IsVisible);

            // A free end's keys read "F" for "_" and map back to the end type.
            var segment = new EndFrameSegment { EndType = FrameEndType._CustomJoin };
            var free = new FJoinInfoWPF(null, true, null);
            free.CreateRuleParameters(segment, _doc, new TotalFrame(), null, ConfigurationType.Wood);
            var picker = free.RuleParameters.First(x => x.Name == "FreeEndType");
            Assert.Equal("FCustomJoin", picker.ValueString);
            picker.ValueString = "F0Y0X0Z";
            free.UpdateFromRuleParameters(segment, _doc);
            Assert.Equal(FrameEndType._0Y0X0Z, segment.EndType);
        }
    }
}
