/*
 * Sets up the second detail-priority tab of the smart details form. All its setup happens in the
 * constructor, which fixes the tab's tag, its caption and the image shown inside it, and leaves
 * image handling to MouseMoveChangeImageTabBase.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using System;
using System.Runtime.InteropServices;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineTopBottomBasedTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab2()
        {
            TAG = "LineTopBottomBasedTab2";
            // The caption is the string returned for labelDetailPriority followed by a space and
            // 2, so only that number sets it apart from the priority 3 and 4 tabs.
            DisplayName = $"{Localization.GetString("labelDetailPriority", "Detail Priority")} 2";
            // This is a WPF pack URI into this assembly's Tabs image folder, and only the file
            // name goes through LocalizedFileNameProvider.
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
