using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using EvmeVik.Repository.Configuration.Interfaces;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using EvmeVik.Revit.FramingExtensions4D.Classes.XmlConfigurations;
using EvmeVik.Revit.FramingExtensions4D.Forms.VM;

namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// The framing configuration window: a configuration chooser on top, the edited settings in
    /// the middle and OK/Cancel below. The same window edits the default configurations, one
    /// frame, a wall join (T join or frame end) and the workshop drawing configurations; Init
    /// says which.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(FrameHostType frameHostType)
        {
            FrameHostType = frameHostType;
            InitializeComponent();
        }

        public FrameHostType FrameHostType { get; }

        /// <summary>
        /// 0 default configurations, 1 one frame, 2 an additional element, 3 a T join, 4 a frame
        /// end, 5 workshop drawings.
        /// </summary>
        public int CallType { get; private set; }

        public Document Document { get; private set; }

        public TotalFrame Frame { get; private set; }

        public BeamTypesCahce BeamCache { get; private set; }

        /// <summary>
        /// The settings pages of the configuration or frame edited (none for workshop drawings).
        /// </summary>
        public DefaultFrameInfoWPF WPF { get; private set; }

        public string HelpURl { get; set; }

        public WPF_DOC_HACk RDOC { get; set; }

        public FrameConfigurationData OpeningConfData { get; set; }

        public CustomConnectionBase StudBlock { get; set; }

        /// <summary>
        /// Set when the missing-types report closed this window while it was being set up; the
        /// caller then does not show it.
        /// </summary>
        public bool FromWasClosedByMissingTypesReport { get; set; }

        /// <summary>
        /// Called with the configuration chosen in the combo box (null when none is chosen).
        /// </summary>
        public Action<FrameConfigurationInfo> ConfigurationChanged { get; set; }

        public Action<IXmlConfigurationBase, FrameConfigurationData> OpenningConfigurationChanged { get; set; }

        /// <summary>
        /// The default framing configurations, the first one chosen (which hands it to
        /// ConfigurationChanged).
        /// </summary>
        public void Init(Document doc, BeamTypesCahce beamCache, BeamTypesCahce globalDetails)
        {
            CallType = 0;
            Document = doc;
            BeamCache = beamCache;
            RDOC = new WPF_DOC_HACk(doc);
            cbConfigsA.ItemsSource = WallPlusConfigRepository.GetConfigurationsRepository().Configurations;
            cbConfigsA.SelectedIndex = 0;
        }

        /// <summary>
        /// The settings of one frame, edited in place on the frame.
        /// </summary>
        public void Init(TotalFrame frame, Document doc, int localCallType, BeamTypesCahce beamCache, BeamTypesCahce globalDetails)
        {
            Init(doc, beamCache, globalDetails);
            CallType = localCallType;
            Frame = frame;
            WPF = DefaultFrameInfoWPF.Create(frame.CommonWallFrameInfo, FrameHostType, beamCache?.LastSeenTypesFilter);
            WPF.Frame = frame;
            WPF.Mode = localCallType;
            content.Content = frame;
        }

        /// <summary>
        /// A wall join of the frame: a T join (call type 3) or a frame end (call type 4).
        /// </summary>
        public void Init(object join, TotalFrame frame, Document doc, int callType, BeamTypesCahce beamCache)
        {
            Init(frame, doc, callType, beamCache, null);
            content.Content = join;
        }

        /// <summary>
        /// An additional element of the frame (call type 2), edited in place.
        /// </summary>
        public void Init(AdditionalElementCreateData additionalElement, TotalFrame frame, Document doc, BeamTypesCahce beamCache)
        {
            Init(frame, doc, 2, beamCache, null);
            WPF.AdditionlElementInfo = additionalElement;
            content.Content = additionalElement;
        }

        /// <summary>
        /// The workshop drawing configurations, opened on the named one.
        /// </summary>
        public void Init(AssemblyViewConfigVisibility visibility, Document doc, string currentConfigurationName)
        {
            CallType = 5;
            Document = doc;
            RDOC = new WPF_DOC_HACk(doc);
            content.Content = visibility;
            cbConfigsA.ItemsSource = new List<string> { currentConfigurationName };
            cbConfigsA.DisplayMemberPath = null;
            cbConfigsA.SelectedIndex = 0;
        }

        /// <summary>
        /// The title, followed by the document's title and the frame's configuration when given.
        /// </summary>
        public void SetTitle(string title = null, Document doc = null, TotalFrame frame = null)
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(title)) parts.Add(title);
            if (doc != null) parts.Add(doc.Title);
            if (!string.IsNullOrEmpty(frame?.ConfigurationName)) parts.Add(frame.ConfigurationName);
            Title = string.Join(" - ", parts);
        }

        /// <summary>
        /// Hands the chosen configuration to ConfigurationChanged. Called with a new combo box as
        /// sender to rerun it for the configuration already chosen.
        /// </summary>
        public void cbConfigs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (CallType == 0)
            {
                content.Content = cbConfigsA.SelectedItem;
                if (cbConfigsA.SelectedItem is FrameConfigurationInfo configuration)
                    WPF = DefaultFrameInfoWPF.Create(configuration.CommonSettings, FrameHostType, BeamCache?.LastSeenTypesFilter);
            }
            ConfigurationChanged?.Invoke(cbConfigsA.SelectedItem as FrameConfigurationInfo);
        }

        /// <summary>
        /// Closed before it was ever shown means the missing-types report closed it while it was
        /// set up.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (!IsLoaded)
                FromWasClosedByMissingTypesReport = true;
            base.OnClosed(e);
        }

        /// <summary>
        /// The workshop drawing configuration window, modal. It has no smart tags button, so
        /// showSTagsWindow is not used.
        /// </summary>
        public static void ShowShopDrawingsForm(Document doc, Action showSTagsWindow)
        {
            var form = new MainWindow(GLOBAL_STATE.FRAME_HOST_TYPE);
            form.Init(AssemblyViewConfigVisibility.GetSmartAssembliesSettings(), doc, "");
            form.ShowDialog();
        }

        /// <summary>
        /// OK keeps the edits: a default configuration is written to its file; a frame or join is
        /// edited in place and stored by the caller.
        /// </summary>
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            if (CallType == 0 && cbConfigsA.SelectedItem is FrameConfigurationInfo configuration)
                WallPlusConfigRepository.Save(configuration);
            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
