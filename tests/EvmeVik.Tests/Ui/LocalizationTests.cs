using EvmeVik.Revit.FramingDimensioning.Plugin;
using Xunit;

namespace EvmeVik.Tests.Ui
{
    /// <summary>
    /// The smart dimensions plug-in reads its texts through LocalizationManager, which asks Ac.Mui
    /// for the MuiResource embedded in the add-in.
    /// </summary>
    public class LocalizationTests
    {
        [Fact]
        public void TheSmartDimensionsTextsComeFromTheShippedResource()
        {
            Assert.Equal("20. Configurations", LocalizationManager.GetLocalizedString("openConfigurations"));
            Assert.Equal("Smart Dimensions do not work in 3D views.\r\nOpen a non-3D view.\r\n",
                LocalizationManager.GetLocalizedString("messageCannotDimensionIn3dViews"));
        }

        [Fact]
        public void AKeyWithoutATextComesBackAsTheKey()
        {
            Assert.Equal("noTextForThisKey", LocalizationManager.GetLocalizedString("noTextForThisKey"));
        }
    }
}
