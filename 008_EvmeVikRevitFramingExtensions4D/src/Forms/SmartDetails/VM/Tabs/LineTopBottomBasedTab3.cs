/*
 * Sets up the third detail-priority tab of the smart details form. The constructor assigns its
 * tag, a numbered caption and the inner image, and MouseMoveChangeImageTabBase supplies the rest
 * of the tab's image behaviour.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using System;
using System.Runtime.InteropServices;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class LineTopBottomBasedTab3 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        public LineTopBottomBasedTab3()
        {
            TAG = "LineTopBottomBasedTab3";
            // The caption is the text found under labelDetailPriority with " 3" appended, so this
            // tab differs from the priority 2 and 4 tabs only by that digit.
            DisplayName = $"{Localization.GetString("labelDetailPriority", "Detail Priority")} 3";
            // This builds a pack URI to an embedded resource image, and the file name part comes
            // from LocalizedFileNameProvider for the same base name the priority 2 and 4 tabs use.
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" +
                LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
        }

        public void RefreshTabImages(SmartDetailsConfiguration settings)
        {

        }

    }
}
