/*
 * Opens or re-activates the tree configuration window for a given key and handles its OK button.
 * The constructor checks TreeConfigMainWindow.SingletonInstance: with no live window it creates
 * one, and otherwise it brings the existing one forward and sets WasAlreadyOpened. On OK, the
 * assigned config manager may save the configuration, and its current view model is bound to the
 * window before the window closes.
 */
using System.Windows;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.CommonControls.UI.TreeConfiguration
{
    public class TMainWindow2Shower<T> where T : TreeWindowVM
    {

        /// <summary>
        /// When a window for this guid is already open, Form stays null, so callers must check
        /// WasAlreadyOpened before using ShowDialog or the Hide methods.
        /// </summary>
        public TMainWindow2Shower(string guid)
        {

            if (!TreeConfigMainWindow.SingletonInstance.ContainsKey(guid) ||
                TreeConfigMainWindow.SingletonInstance[guid] == null)
            {
                // The window constructor adds itself to SingletonInstance under guid, so a second
                // shower with the same guid re-activates this window.
                Form = new TreeConfigMainWindow(guid);
                if (Form.buttonOk != null)
                    Form.buttonOk.Click += buttonOK_Click;
            }
            else
            {
                WasAlreadyOpened = true;

                TreeConfigMainWindow.ActivateExistingWindow(guid);
            }
        }

        /// <summary>
        /// The chained constructor runs first. The flag is read only when OK is clicked, so setting
        /// it afterwards still takes effect.
        /// </summary>
        public TMainWindow2Shower(string guid, bool saveConfigOnOkClick) : this(guid)
        {
            _saveConfigOnOkClick = saveConfigOnOkClick;
        }

        private TreeConfigMainWindow form;

        public bool WasAlreadyOpened = false;
        /// <summary>
        /// Saving on OK is on by default; pass false to skip SaveAndSetDefaultConfig.
        /// </summary>
        private bool _saveConfigOnOkClick = true;

        private Repository.Configuration.IConfigManagerVM<T> _configManager;

        /// <summary>
        /// Saving happens only when a config manager has been assigned and the save flag is set.
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            if (_configManager != null)
            {
                if (_saveConfigOnOkClick)
                {
                    _configManager.SaveAndSetDefaultConfig();
                }
            }

            // For a topmost window DialogResult is left unset and the window is only closed.
            if (!Form.Topmost)
                Form.DialogResult = true;

            // Binds the manager's current configuration to the window before Close.
            if (_configManager != null)
                Form.BindCurrentConfig(_configManager.GetCurentConfigVM());
            Form.Close();
        }

        public Repository.Configuration.IConfigManagerVM<T> ConfigManager
        {
            get { return _configManager; }
            set { _configManager = value; }
        }

        public TreeConfigMainWindow Form
        {
            get { return form; }
            set { form = value; }
        }

        public bool? ShowDialog()
        {
            return Form.ShowDialog();
        }

        /// <summary>
        /// Gives the first grid column zero width and disables the splitter, so the tree cannot be
        /// dragged back into view.
        /// </summary>
        public void HideTreeView()
        {
            Form.grid.ColumnDefinitions[0].Width = new GridLength(0);
            Form.GridSplitter.IsEnabled = false;
        }

        /// <summary>
        /// Collapses the configuration border, so it takes no layout space.
        /// </summary>
        public void HideConfigurationControls()
        {
            Form.assViewConfigBorder.Visibility = Visibility.Collapsed;
        }
    }
}
