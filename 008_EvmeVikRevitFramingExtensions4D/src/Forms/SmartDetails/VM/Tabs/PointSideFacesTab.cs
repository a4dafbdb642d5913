/*
 * Defines four tab view models for point side faces, built the same way as the point end face tabs
 * but pointing at the PointSideFacesTree image. Each class derives from
 * MouseMoveChangeImageTabBase, and its constructor only sets inherited members. TAG is set to the
 * class name, and TabInnerImage is a pack URI into the assembly's Tabs image folder. Tabs 2 to 4
 * add a DisplayName made of the localized detail priority label and their number, and the first
 * tab leaves DisplayName untouched.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

using Ac.Mui;
using Localization = Ac.Mui.Localization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointSideFacesTab : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointSideFacesTab()
        {
            // TAG is the exact class name, so each of the four side face tabs gets a distinct tag
            // string.
            TAG = "PointSideFacesTab";
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png");
        }

        #endregion
    }

    public class PointSideFacesTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointSideFacesTab2()
        {
            TAG = "PointSideFacesTab2";
            // Localization here binds to Ac.Mui.Localization through the using alias. If the label
            // resolves to Detail Priority, the result is Detail Priority 2.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png");
        }
        #endregion
    }

    public class PointSideFacesTab3 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointSideFacesTab3()
        {
            TAG = "PointSideFacesTab3";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") +  " 3";
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png");
        }
        #endregion
    }

    public class PointSideFacesTab4 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointSideFacesTab4()
        {
            TAG = "PointSideFacesTab4";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";
            // If LocalizedFileNameProvider returns the name unchanged, the URI ends in
            // Tabs\PointSideFacesTree_Tab1_2D_X.png. This is the same image used by all four side
            // face tabs.
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png");
        }

        #endregion
    }
}
