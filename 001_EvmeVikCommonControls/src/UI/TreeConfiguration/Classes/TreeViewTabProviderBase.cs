using EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.CommonControls.UI.TreeConfiguration.Classes
{
    /// <summary>
    /// Base of the tabs of the configuration tree window. TAG picks the tab's content template,
    /// Data is the settings object that content edits; the images and captions decorate the tab.
    /// </summary>
    public class TreeViewTabProviderBase : BindableBase, ITreeViewTabProvider
    {
        private string _tag;
        private string _displayName;
        private string _groupBoxDisplayName;
        private object _data;
        private bool _isVisible = true;
        private bool _showNotificationCircle;
        private string _tabOutterImage;
        private bool _tabOutterImageVisible = true;
        private string _tabOutterToolTipImage;
        private string _tabInnerImage;

        public string TAG
        {
            get { return _tag; }
            set { SetProperty(ref _tag, value); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value); }
        }

        /// <summary>
        /// Caption of the group box around the tab content; null shows none.
        /// </summary>
        public string GroupBoxDisplayName
        {
            get { return _groupBoxDisplayName; }
            set { SetProperty(ref _groupBoxDisplayName, value); }
        }

        public object Data
        {
            get { return _data; }
            set { SetProperty(ref _data, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }

        /// <summary>
        /// Marks the tab with a circle, telling the user that its settings need attention.
        /// </summary>
        public bool ShowNotificationCircle
        {
            get { return _showNotificationCircle; }
            set { SetProperty(ref _showNotificationCircle, value); }
        }

        /// <summary>
        /// Image (pack URI) shown beside the tab content.
        /// </summary>
        public string TabOutterImage
        {
            get { return _tabOutterImage; }
            set { SetProperty(ref _tabOutterImage, value); }
        }

        public bool TabOutterImageVisible
        {
            get { return _tabOutterImageVisible; }
            set { SetProperty(ref _tabOutterImageVisible, value); }
        }

        /// <summary>
        /// Image (pack URI) shown as the tooltip of the outer image.
        /// </summary>
        public string TabOutterToolTipImage
        {
            get { return _tabOutterToolTipImage; }
            set { SetProperty(ref _tabOutterToolTipImage, value); }
        }

        /// <summary>
        /// Image (pack URI) shown inside the tab content.
        /// </summary>
        public string TabInnerImage
        {
            get { return _tabInnerImage; }
            set { SetProperty(ref _tabInnerImage, value); }
        }
    }
}
