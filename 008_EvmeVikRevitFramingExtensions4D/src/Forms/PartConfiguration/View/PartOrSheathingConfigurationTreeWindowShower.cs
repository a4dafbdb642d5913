using Autodesk.Revit.DB;
using EvmeVik.CommonControls.UI.TreeConfiguration;
using EvmeVik.Repository.Configuration;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// Opens the part (T = PartConfigurationVM) or the sheathing (T = SheathingConfigurationVM)
    /// configuration tree, one window per guid, on the settings saved in T's file, and saves them
    /// there when the window is closed with OK. The settings are a single configuration, so the
    /// configuration pickers are hidden.
    /// </summary>
    public class PartOrSheathingConfigurationTreeWindowShower<T> : TMainWindow2Shower<PartOrSheathingConfigurationTreeWindowVM<T>>, IConfigManagerVM<PartOrSheathingConfigurationTreeWindowVM<T>>
        where T : class, IXmlConfiguration, IXmlConfigurationWithPersistance<T>, new()
    {
        private PartOrSheathingConfigurationTreeWindowVM<T> _vm;

        public PartOrSheathingConfigurationTreeWindowShower(string guid) : base(guid)
        {
        }

        public static string FileName
        {
            get { return typeof(T).Name + ".xml"; }
        }

        /// <summary>
        /// Null when the window was already open (it is brought forward instead).
        /// </summary>
        public bool? ShowForm(Document doc, string title)
        {
            if (WasAlreadyOpened)
                return null;

            T settings = ApplicationData.DeserializeXml(typeof(T), FileName, true) as T ?? new T();
            _vm = new PartOrSheathingConfigurationTreeWindowVM<T>(settings) { RDOC = new WPF_DOC_HACk(doc) };
            ConfigManager = this;

            TreeConfigWindowHelper.SetTemplateDictionaries(Form);
            HideConfigurationControls();
            Form.BindCurrentConfig(_vm);
            Form.Title = title;
            return ShowDialog();
        }

        public PartOrSheathingConfigurationTreeWindowVM<T> GetCurentConfigVM()
        {
            return _vm;
        }

        public bool SaveAndSetDefaultConfig()
        {
            ApplicationData.SerializeXml(_vm.SAS, FileName);
            return true;
        }
    }
}
