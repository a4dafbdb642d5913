using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies
{
    /// <summary>
    /// The rectangular and round opening families the user chose, kept in an XML file of the
    /// configurations folder, one per unit system. The families offered are the .rfa files of the
    /// library folder whose names say Rectangular or Round.
    /// </summary>
    public class SelectedOpeningFamilyNames
    {
        public string RectangularFamilyName { get; set; } = GlobalParametersOpenings.Rectangular_Face_Opening_RFA;

        public string RoundFamilyName { get; set; } = GlobalParametersOpenings.Round_Face_Opening_RFA;

        [XmlIgnore]
        public List<string> AvailableRectangularFamilies { get; private set; } = new List<string>();

        [XmlIgnore]
        public List<string> AvailableRoundFamilies { get; private set; } = new List<string>();

        [XmlIgnore]
        public string FilePath { get; set; }

        /// <summary>
        /// Reads the file of the unit system from the folder; a missing or unreadable file gives
        /// the default families, which are written at once.
        /// </summary>
        public static SelectedOpeningFamilyNames OpenConfig(string folder, DisplayUnit displayUnit)
        {
            string path = Path.Combine(folder, displayUnit == DisplayUnit.IMPERIAL ? "SelectedOpeningFamilyNamesImperial.xml" : "SelectedOpeningFamilyNames.xml");
            SelectedOpeningFamilyNames config = File.Exists(path)
                ? Serializer.DeserializeXml(typeof(SelectedOpeningFamilyNames), path, true, false) as SelectedOpeningFamilyNames
                : null;
            if (config == null)
            {
                config = new SelectedOpeningFamilyNames { FilePath = path };
                config.SaveConfig();
            }
            config.FilePath = path;
            return config;
        }

        /// <summary>
        /// Lists the families of the library folder and keeps the selection among them: a chosen
        /// family missing from the library is replaced by the first one there. False when the
        /// library lacks a rectangular or a round family.
        /// </summary>
        public bool ExtractAvailableFamiliesAndCheckSelected(string libraryLocation)
        {
            List<string> families = Directory.Exists(libraryLocation)
                ? Directory.GetFiles(libraryLocation, "*.rfa", SearchOption.TopDirectoryOnly).Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).ToList()
                : new List<string>();
            AvailableRectangularFamilies = families.Where(x => x.Contains("Rectangular")).ToList();
            AvailableRoundFamilies = families.Where(x => x.Contains("Round")).ToList();
            if (!AvailableRectangularFamilies.Contains(RectangularFamilyName))
            {
                RectangularFamilyName = AvailableRectangularFamilies.FirstOrDefault();
            }
            if (!AvailableRoundFamilies.Contains(RoundFamilyName))
            {
                RoundFamilyName = AvailableRoundFamilies.FirstOrDefault();
            }
            return RectangularFamilyName != null && RoundFamilyName != null;
        }

        /// <summary>
        /// The chosen families become the ones openings are inserted with.
        /// </summary>
        public void AssignGlobalConstants()
        {
            if (!string.IsNullOrEmpty(RectangularFamilyName))
            {
                GlobalParametersOpenings.Rectangular_Face_Opening_RFA = RectangularFamilyName;
            }
            if (!string.IsNullOrEmpty(RoundFamilyName))
            {
                GlobalParametersOpenings.Round_Face_Opening_RFA = RoundFamilyName;
            }
        }

        public void SaveConfig()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            Serializer.SerializeXml(this, FilePath);
        }
    }
}
