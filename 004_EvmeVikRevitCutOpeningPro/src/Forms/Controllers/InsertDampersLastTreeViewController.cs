using System.IO;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.Revit.CutOpeningPro.Forms.Controllers
{
    /// <summary>
    /// The tree the fire dampers form showed last: Reversed when it was by host. Kept in a small
    /// XML file in the user's application data folder.
    /// </summary>
    public class InsertDampersLastTreeViewController
    {
        public bool Reversed { get; set; }

        private static string FilePath => Path.Combine(ApplicationData.GetApplicationDataAndToolFolder(), "InsertDampersLastTreeViewController.xml");

        /// <summary>
        /// The settings saved last; not reversed when none were saved or they cannot be read.
        /// </summary>
        public static InsertDampersLastTreeViewController GetLastSettings()
        {
            return (File.Exists(FilePath) ? Serializer.DeserializeXml(typeof(InsertDampersLastTreeViewController), FilePath, true, false) as InsertDampersLastTreeViewController : null)
                ?? new InsertDampersLastTreeViewController();
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            Serializer.SerializeXml(this, FilePath);
        }
    }
}
