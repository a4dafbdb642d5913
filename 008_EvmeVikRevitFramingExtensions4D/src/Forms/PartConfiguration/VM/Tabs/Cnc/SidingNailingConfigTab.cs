/*
 * Defines the siding nailing tab as a tree view tab that can be added and removed: both weak
 * actions go to the base class, then the constructor sets a fixed tag, a localized caption and one
 * full PNG pack URI as the inner image.
 */
#region Usings 

using EvmeVik.CommonControls.UI.TreeConfiguration.Classes;
using EvmeVik.Revit.FramingExtensions4D.Classes.CNC.ExportConfig;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.WPFStyles.EventsHandlers.WeakAction;

#endregion

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
    /// <summary>
    /// The tab provider for Siding tab in walls tree view.
    /// </summary>
    public class SidingNailingConfigTab : TreeViewTabProviderWithAddRemove
    { 
        public SidingNailingConfigTab(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction) : base(addTabAction, removeTabAction)
        {
            TAG = "SidingNailingConfigTab";
            DisplayName = FramingLocalizationUtils.GetString("globalCaptionSidingNailingConfig", "Siding Nailing");
            // Unlike the image-swapping tabs, this names one complete image file, extension
            // included, rather than a folder plus a base name.
            TabInnerImage = "pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\SidingNailing_Tab_2D.png";
        }

        public void RefreshTabImages(AdvancedConfigVM settings)
        {

        }
    }
}
