/*
 * Tests which inserts GlobalOpeningSettings counts as openings and which default opening
 * configuration name it builds. The constructor writes a basic wall type and a curtain wall type,
 * one wall of each type, and a window. It also writes two generic model boxes with width and
 * height parameters, the second with a height of 0. Dispose deletes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using EvmeVik.Revit.FramingExtensions4D.Classes.Settings;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Which inserts frames are built around, and the opening configuration a frame gets by
    /// default.
    /// </summary>
    public class GlobalOpeningSettingsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "EvmeVikTests", Guid.NewGuid().ToString());
        private readonly Document _doc;

        public GlobalOpeningSettingsTests()
        {
            Directory.CreateDirectory(_folder);
            string path = Path.Combine(_folder, "model.xml");
            File.WriteAllText(path, "<model title='Openings'>" +
                "<element class='WallType' id='1' name='Basic' category='OST_Walls' kind='Basic' />" +
                "<element class='WallType' id='2' name='Curtain' category='OST_Walls' kind='Curtain' />" +
                "<element class='Wall' id='10' name='Wall' category='OST_Walls' type='1' />" +
                "<element class='Wall' id='11' name='Curtain wall' category='OST_Walls' type='2' />" +
                "<element class='FamilyInstance' id='12' name='Window' category='OST_Windows' />" +
                "<element class='FamilyInstance' id='13' name='Box' category='OST_GenericModel'><param builtin='FAMILY_WIDTH_PARAM' storage='Double'>3</param><param builtin='FAMILY_HEIGHT_PARAM' storage='Double'>2</param></element>" +
                "<element class='FamilyInstance' id='14' name='Flat box' category='OST_GenericModel'><param builtin='FAMILY_WIDTH_PARAM' storage='Double'>3</param><param builtin='FAMILY_HEIGHT_PARAM' storage='Double'>0</param></element>" +
                "</model>");
            _doc = TestModels.Load(path);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Fetches a model element by its integer id.
        /// </summary>
        private Element E(int id) => _doc.GetElement(new ElementId(id));

        [Fact]
        public void WindowsCurtainWallsAndSizedInsertsAreFramedPlainWallsAndFlatInsertsAreNot()
        {
            Assert.True(GlobalOpeningSettings.IsValidOpeningCategory(E(12)));
            Assert.True(GlobalOpeningSettings.IsValidOpeningCategory(E(11)));
            // A wall of the basic type is not an opening, while wall 11, of the curtain type, is
            // one.
            Assert.False(GlobalOpeningSettings.IsValidOpeningCategory(E(10)));
            Assert.True(GlobalOpeningSettings.IsGenericModelInsertWithHeightAndWidth(E(13)));
            // Box 14 has a height of 0, so it is not a sized insert even though its width is 3.
            Assert.False(GlobalOpeningSettings.IsGenericModelInsertWithHeightAndWidth(E(14)));
        }

        /// <summary>
        /// In these two cases the name is the prefix "M ", the opening, then "Bearing" for wood or
        /// "Non-bearing" for batting, then "Framing".
        /// </summary>
        [Theory]
        [InlineData(ConfigurationType.Wood, WallOpeningType.Door, "M Door Bearing Framing")]
        [InlineData(ConfigurationType.Batting, WallOpeningType.Window, "M Window Non-bearing Framing")]
        public void TheDefaultOpeningConfigurationFollowsTheBearingTypeAndTheOpening(ConfigurationType bearing, WallOpeningType opening, string expected)
        {
            var data = new FrameConfigurationData { BearingTypeOf = bearing, OpeningType = opening };
            Assert.Equal(expected, GlobalOpeningSettings.GetDefaultOpeningConfiguration(data, "M "));
        }
    }
}
