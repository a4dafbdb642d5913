/*
 * Sets up the fourth detail-priority tab of the smart details form. The constructor gives the tab
 * its tag, its localized numbered caption and its inner image, and MouseMoveChangeImageTabBase
 * carries the shared tab and image behaviour.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using System;
using System.Runtime.InteropServices;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineTopBottomBasedTab4 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab4()
        {
            TAG = "LineTopBottomBasedTab4";
            // The caption joins the labelDetailPriority text and the number 4, and that number is
            // the only part of the caption that differs from the other priority tabs.
            DisplayName = $"{Localization.GetString("labelDetailPriority", "Detail Priority")} 4";
            // The folder part of this resource URI is fixed. LocalizedFileNameProvider maps the
            // base file name, which the priority 2 and 3 tabs share, to the name that is used.
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }
    }
}
