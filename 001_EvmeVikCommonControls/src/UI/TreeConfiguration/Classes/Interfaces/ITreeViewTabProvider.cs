namespace EvmeVik.CommonControls.UI.TreeConfiguration.Classes.Interfaces
{
    /// <summary>
    /// A tab shown for a node of the configuration tree. TAG names the data template the tab
    /// content is drawn with; tabs with IsVisible false are left out of the tab control.
    /// </summary>
    public interface ITreeViewTabProvider
    {
        string TAG { get; }

        bool IsVisible { get; }
    }
}
