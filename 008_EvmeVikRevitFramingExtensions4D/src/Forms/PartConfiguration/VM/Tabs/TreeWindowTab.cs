/*
 * Plain tree-view tab that only stores the caption and tag given by the caller; unlike the image
 * tabs, it sets no images.
 */
using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class TreeWindowTab : TreeViewTabProviderBase
    {
        public TreeWindowTab(string displayName, string tag)
        {
            TAG = tag;
            DisplayName = displayName;

        }




    }
}
