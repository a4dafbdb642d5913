using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// A node of the configuration tree: its caption and image, the settings object it stands for
    /// (Data) and the tabs shown when it is selected.
    /// </summary>
    public class TreeViewNodeProvider : BindableBase
    {
        private string _displayName;
        private string _imageResourceName;
        private object _data;
        private object _visibilitySettings;
        private bool _isVisible = true;
        private bool _showNotificationCircle;

        public TreeViewNodeProvider(string displayName, ObservableCollectionEx<ITreeViewTabProvider> tabsProvider, string tag)
        {
            _displayName = displayName;
            TabsProvider = tabsProvider ?? new ObservableCollectionEx<ITreeViewTabProvider>();
            TAG = tag;
        }

        public string TAG { get; private set; }

        public ObservableCollectionEx<ITreeViewTabProvider> TabsProvider { get; private set; }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }

        /// <summary>
        /// Image (pack URI) shown beside the caption.
        /// </summary>
        public string ImageResourceName
        {
            get { return _imageResourceName; }
            set { SetProperty(ref _imageResourceName, value); }
        }

        public object Data
        {
            get { return _data; }
            set { SetProperty(ref _data, value); }
        }

        /// <summary>
        /// Settings that tell the window which controls of this node to show.
        /// </summary>
        public object VisibilitySettings
        {
            get { return _visibilitySettings; }
            set { SetProperty(ref _visibilitySettings, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }

        public bool ShowNotificationCircle
        {
            get { return _showNotificationCircle; }
            set { SetProperty(ref _showNotificationCircle, value); }
        }
    }
}
