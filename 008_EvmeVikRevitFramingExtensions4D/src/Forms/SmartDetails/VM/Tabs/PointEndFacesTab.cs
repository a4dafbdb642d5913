/*
 * Defines four tab view models for point end faces: one base tab and three numbered detail
 * priority tabs, each derived from MouseMoveChangeImageTabBase. Each constructor only fills
 * inherited state. It sets a TAG equal to its class name and a TabInnerImage pack URI that points
 * at an image resource inside the EvmeVik.Revit.FramingExtensions4D assembly. Tabs 2 to 4 also
 * build DisplayName from a localized label plus their number, while the first tab leaves
 * DisplayName as the base sets it.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using System.Runtime.InteropServices;

using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointEndFacesTab : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointEndFacesTab()
        {
            TAG = "PointEndFacesTab";
            // The file name passes through LocalizedFileNameProvider before being appended, so the
            // image can differ by language while the resource folder prefix stays fixed.
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
        }

        #endregion
    }

    public class PointEndFacesTab2 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointEndFacesTab2()
        {
            TAG = "PointEndFacesTab2";
            // Appends the priority number after a space, so if the label under labelDetailPriority
            // resolves to Detail Priority, this tab reads Detail Priority 2.
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 2";
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
        }
        #endregion
    }

    public class PointEndFacesTab3 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointEndFacesTab3()
        {
            TAG = "PointEndFacesTab3";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") +  " 3";
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
        }
        #endregion
    }

    public class PointEndFacesTab4 : MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(nint hObject);

        #region Constructor

        public PointEndFacesTab4()
        {
            TAG = "PointEndFacesTab4";
            DisplayName = Localization.GetString("labelDetailPriority", "Detail Priority") + " 4";
            // Uses the same image file name as the other three end face tabs, so only TAG and the
            // priority number set the tabs apart.
            TabInnerImage = @"pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\" + LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
        }

        #endregion
    }
}
