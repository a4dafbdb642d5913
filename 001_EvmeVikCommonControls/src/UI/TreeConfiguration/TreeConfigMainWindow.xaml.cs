/*
 * Code-behind for the tree configuration window. There is at most one registered window per GUID:
 * each one is added to the static SingletonInstance dictionary when it initializes and removed
 * when it closes. BindCurrentConfig sets the tree nodes as DataContext and selects the first
 * visible node. Selecting a node fills the tab control with that node's tabs. A help button
 * toggles a modeless help window. The window publishes its position through the shared Prism event
 * aggregator whenever it moves or resizes, so that help window can follow it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ac.Gui.Controls;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.CommonControls.UI.ToolTipModlessWindow;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.WPFStyles.Application.User.ModelsC.Classes;
using EvmeVik.Revit.WPFStyles.Events;
using Prism.Events;

namespace EvmeVik.CommonControls.UI.TreeConfiguration
{
    public partial class TreeConfigMainWindow : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// Registry of open windows keyed by GUID. Entries are added in InitalizeForm and removed
        /// in form_Closed, and TMainWindow2Shower reads it too.
        /// </summary>
        public static Dictionary<string, TreeConfigMainWindow> SingletonInstance = new Dictionary<string, TreeConfigMainWindow>();
        public string GUID { get; set; }

        public object NodeData { get; set; }

        public object VisibilitySettings { get; set; }

        /// <summary>
        /// Holds the help window while it is open and is null otherwise. ButtonHelp_OnClick uses it
        /// to toggle.
        /// </summary>
        ToolTipModlessWindow.TooltipModelessView _tooltipModelessView = null;

        /// <summary>
        /// When true, all of a node's tabs are shown. When false, only tabs with IsVisible set are
        /// shown.
        /// </summary>
        public bool _ignoreInvisible;


        private DocumentContainer _docHolder;

        public DocumentContainer DocHolder
        {
            get
            {
                return _docHolder;
            }
            set
            {
                _docHolder = value;
            }
        }

        /// <summary>
        /// If a window for guid is already registered, this object is neither initialized nor
        /// registered (InitializeComponent never runs), and the existing window is activated
        /// instead.
        /// </summary>
        public TreeConfigMainWindow(string guid)
        {
            if (!SingletonInstance.ContainsKey(guid) ||
                            SingletonInstance[guid] == null)
            {
                InitalizeForm(guid);
            }
            else
            {
                ActivateExistingWindow(guid);
            }
        }

        /// <summary>
        /// Always initializes and replaces any registered window for guid. The flag is set after
        /// initialization, and ListBox_SelectionChanged reads it on each selection.
        /// </summary>
        public TreeConfigMainWindow(string guid, bool ignoreInvisible)
        {
            InitalizeForm(guid);
            _ignoreInvisible = ignoreInvisible;
        }

        /// <summary>
        /// The window registers itself and hooks Closed before InitializeComponent runs. It also
        /// subscribes to the chrome help button event, so every initialized window reacts to that
        /// event.
        /// </summary>
        private void InitalizeForm(string guid)
        {
            this.GUID = guid;
            AddHelpCommand();
            SingletonInstance[guid] = this;
            SingletonInstance[guid].Closed += form_Closed;
            InitializeComponent();


            assViewConfigBorder.Visibility = Visibility.Visible;

            var r = new EvmeVik.Revit.WPFStyles.Converters.tmp.BoolToVisibleOrHidden();

            EventAgregatorProvider.GetWpfStylesEventAggregator().GetEvent<PressWindowsChromeHelpButtonEvent>().Subscribe(WindowsChromeHelpButtonPressed);
        }

        private void AddHelpCommand()
        {
            var helpCmd = new CommandBinding(ApplicationCommands.Help);
            helpCmd.CanExecute += CanHelpExecute;
            helpCmd.Executed += HelpExecuted;
            this.CommandBindings.Add(helpCmd);
        }

        /// <summary>
        /// Restores the registered window from a minimized state and activates it. A guid with no
        /// entry throws KeyNotFoundException, so callers check the dictionary first.
        /// </summary>
        public static void ActivateExistingWindow(string guid)
        {
            SingletonInstance[guid].WindowState = WindowState.Normal;
            SingletonInstance[guid].Activate();
        }

        /// <summary>
        /// Removing the entry lets the next request for this GUID create a fresh window.
        /// </summary>
        void form_Closed(object sender, EventArgs e)
        {
            if (SingletonInstance != null && SingletonInstance.ContainsKey(this.GUID))
                SingletonInstance.Remove(this.GUID);
        }

        private Classes.TreeWindowVM _nodes = null;
        public Classes.TreeWindowVM Nodes
        {
            get
            {
                return _nodes;
            }
            set
            {
                _nodes = value;
                OnPropertyChanged("Nodes");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Any exception is swallowed. With null nodes, Nodes is assigned but reading TreeNodes
        /// throws, so DataContext is left null.
        /// </summary>
        public void BindCurrentConfig(EvmeVik.CommonControls.UI.TreeConfiguration.Classes.TreeWindowVM nodes)
        {
            try
            {
                Nodes = nodes;
                OnPropertyChanged("Nodes");

                // Clearing DataContext first forces bindings to refresh even when the same
                // TreeNodes collection is bound again.
                this.DataContext = null;
                this.DataContext = Nodes.TreeNodes;

                int idx = 0;
                try
                {
                    // Picks the first visible node. For visibility flags false, true, true the
                    // index is 1. When no node is visible FindIndex returns -1, which becomes 0.
                    idx = Nodes.TreeNodes.ToList().FindIndex(x => x.IsVisible);

                    if (idx < 0)
                        idx = 0;
                }
                catch
                { }

                // An empty node list makes the indexing throw; the catch leaves NodeData and
                // VisibilitySettings unchanged.
                try
                {
                    NodeData = Nodes.TreeNodes[idx].Data;
                    VisibilitySettings = Nodes.TreeNodes[idx].VisibilitySettings;
                }
                catch
                { }

                this.listBox.SelectedIndex = idx;
            }
            catch
            {
            }
        }


        /// <summary>
        /// SelectionChanged is a routed event, so events from nested selectors such as the tab
        /// control also arrive here. Only events whose source is a ListBox are handled.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.Source is ListBox)
                {
                    var s = this.listBox.SelectedItem as TreeViewNodeProvider;
                    if (s != null)
                    {
                        NodeData = s.Data;
                        VisibilitySettings = s.VisibilitySettings;

                        var visibleTabs = s.TabsProvider;

                        if (_ignoreInvisible)
                        {
                            // Binds the node's own collection, so later changes to it show up in
                            // the tabs.
                            tc.ItemsSource = visibleTabs;
                        }
                        else
                        {
                            // Binds a filtered copy of the visible tabs. Later changes to the
                            // node's tab list or to IsVisible are not reflected until the
                            // selection changes again.
                            tc.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<ITreeViewTabProvider>(s.TabsProvider.Where(x => x.IsVisible));
                        }

                    }
                    // Selects the first tab even when the selected item is not a
                    // TreeViewNodeProvider.
                    tc.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the tab control's SelectedValue, or null if reading it throws.
        /// </summary>
        public object GetCurrentTabDataContext()
        {
            try
            {
                return this.tc.SelectedValue;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Возникает избавляет от <see cref="TreeViewFilterKeywordsUpdatable.tbFilterString"/> зависации поля ввода после смены вкладки. В эту тебстовую коробку 
        /// встроен триггер, чтобы она проверяла свой текст при существующем фокусе. Текст нигде не проверяется, что приводит
        /// к дублям.
        /// </summary>
        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Raises LostFocus on the focused TextBox without moving keyboard focus, so its
                // focus-based trigger checks its text.
                if (Keyboard.FocusedElement is TextBox)
                    (Keyboard.FocusedElement).RaiseEvent(new RoutedEventArgs(LostFocusEvent));
            }
            catch
            {
            }
        }

        /// <summary>
        /// For a topmost window DialogResult is left unset and the window only closes.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            if (!Topmost)
                DialogResult = false;

            Close();
        }
        /// <summary>
        /// Help is always available, so the command always runs.
        /// </summary>
        private void CanHelpExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HttpLinkLauncher.OpenLink(HelpUrl);
        }

        /// <summary>
        /// A public field, so callers can set the address the Help command opens.
        /// </summary>
        public string HelpUrl = @"http://www.vendor.example/help/";

        /// <summary>
        /// Toggles the help window: a second click closes it. If setting Owner throws, the window
        /// is still shown without an owner. The position is published after Show, so the new window
        /// can place itself next to this one.
        /// </summary>
        private void ButtonHelp_OnClick(object sender, RoutedEventArgs e)
        {

            if (_tooltipModelessView != null)
            {
                _tooltipModelessView.Close();
                _tooltipModelessView = null;
                return;
            }
            _tooltipModelessView = new TooltipModelessView();
            try
            {
                _tooltipModelessView.Owner = this;
            }
            catch (Exception) { }
            _tooltipModelessView.Title = "Help";
            _tooltipModelessView.Closed += HelpWindowClosedHandler;
            _tooltipModelessView.Show();
            HelpWindowLocationChanged();
        }
        /// <summary>
        /// Clears the field even if Close throws, so the next help click opens a new window.
        /// </summary>
        private void HelpWindowClosedHandler(object sender, EventArgs e)
        {
            try
            {
                _tooltipModelessView.Close();
                _tooltipModelessView = null;
            }
            catch (Exception) { _tooltipModelessView = null; }
        }
        private void TreeConfigMainWindow_OnLocationChanged(object sender, EventArgs e)
        {
            HelpWindowLocationChanged();
        }
        /// <summary>
        /// Publishes the current position again; eventName is not read.
        /// </summary>
        private void GetWindowLocation(string eventName)
        {
            HelpWindowLocationChanged();
        }

        private void TreeConfigMainWindow_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            HelpWindowLocationChanged();
        }

        /// <summary>
        /// Publishes the top edge and the right edge of this window. For Left 100 and ActualWidth
        /// 600, the published Left is 700.
        /// </summary>
        private void HelpWindowLocationChanged()
        {
            EventAgregatorProvider.GetWpfStylesEventAggregator().GetEvent<MainWindowLocationChangedEvent>().Publish(new MainWindowLocationChangedPayload()
            {
                Top = this.Top,
                Left = this.Left + this.ActualWidth
            });
        }


        /// <summary>
        /// Checks, if the current window is alreadey open
        /// </summary>
        /// <returns></returns>
        public static bool IsWindowOpen<T>(string name = "") where T : Window
        {
            // An empty name matches any open window of type T; otherwise Name must equal name
            // exactly.
            return string.IsNullOrEmpty(name)
                ? Application.Current.Windows.OfType<T>().Any()
                : Application.Current.Windows.OfType<T>().Any(w => w.Name.Equals(name));
        }
        /// <summary>
        /// Compares by reference against every window the application has open.
        /// </summary>
        public static bool IsOpen(Window window)
        {
            return Application.Current.Windows.Cast<Window>().Any(x => x == window);
        }
        /// <summary>
        /// Runs the same toggle as the help button; the handler ignores its null arguments.
        /// </summary>
        public void WindowsChromeHelpButtonPressed()
        {
            ButtonHelp_OnClick(null, null);
        }
    }
}
