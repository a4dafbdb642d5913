/*
 * Holds the Revit document, the main window, the configuration combo box and the folder of
 * configuration files, which a configuration manager's handlers share.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration.Configuration;
using EvmeVik.Repository.Configuration;
using EvmeVik.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Dimensions.SmartDimensionsIntegration;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using System.Windows;
using System.Windows.Controls;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.Managers.xx
{
    public class ConfigManagerBaseW
    {
        public MainWindow _form;

        public Document _doc;

        public ComboBox cbConfigs;

        public string _defaultConfigName = "";

        string _pathToConfigs;

        public ConfigManagerBaseW(Document doc, MainWindow form)
        {
            _doc = doc;
            _form = form;
        }

        public string PathToConfigs { get => _pathToConfigs; set => _pathToConfigs = value; }


        public void DeleteFile(string fileName)
        {
            try
            {
                // The name is given without extension, so "Frame A" removes "Frame A.xml" under
                // PathToConfigs. Any failure, including an unset PathToConfigs, is swallowed and
                // not reported.
                ApplicationData.DeleteFileByFullPath(System.IO.Path.Combine(PathToConfigs, fileName) + ".xml");
            }
            catch
            {
            }
        }
    }

}
