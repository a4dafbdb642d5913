using System.IO;
using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    public class AdvancedExportConfigurationTests
    {
        [Fact]
        public void ConfigurationSavedUnderANameComesBackWithEveryGroup()
        {
            string folder = AdvancedConfigVM.GetPath(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            try
            {
                new AdvancedConfigVM { ConfigurationName = "Walls" }.Persist("", folder);
                Assert.True(File.Exists(Path.Combine(folder, "Walls.xml")));

                var read = AdvancedConfigVM.Get("Walls", folder);
                Assert.Equal("Walls", read.ConfigurationName);
                Assert.NotNull(read.MainFrameConfig);
                Assert.NotNull(read.SheatingExteriorNailingSettings);
                Assert.Single(read.SidingNailingSettings);
                Assert.Null(AdvancedConfigVM.Get("Missing", folder));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(folder), true);
            }
        }
    }
}
