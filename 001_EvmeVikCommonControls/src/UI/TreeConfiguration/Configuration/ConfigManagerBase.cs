using System.IO;
using System.Windows.Controls;
using Autodesk.Revit.DB;

namespace EvmeVik.CommonControls.UI.TreeConfiguration.Configuration
{
    /// <summary>
    /// Base of the configuration managers of a tree configuration window: the window, its
    /// configurations combo box, the open document and the folder the configuration files (one
    /// "name.xml" each) are kept in.
    /// </summary>
    public class ConfigManagerBase
    {
        protected Document _doc;
        protected TreeConfigMainWindow _form;
        protected ComboBox cbConfigs;
        protected string _defaultConfigName;

        public ConfigManagerBase(Document doc, TreeConfigMainWindow form)
        {
            _doc = doc;
            _form = form;
        }

        /// <summary>
        /// The folder of the configuration files.
        /// </summary>
        public string PathToConfigs { get; set; }

        /// <summary>
        /// Deletes the file of configuration configurationName from PathToConfigs, if there is one.
        /// </summary>
        protected void DeleteFile(string configurationName)
        {
            string path = Path.Combine(PathToConfigs, configurationName + ".xml");
            if (File.Exists(path))
                File.Delete(path);
        }
    }
}
