/*
 * Variant of PointEndFaces that differs from it, among the values assigned here, only in its
 * initial tab index.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class PointEndFaces3 : PointEndFaces
    {
        public PointEndFaces3() : base()
        {
            // The base constructor first sets tab 0, and this line moves it to 2. The values that
            // follow repeat the base ones.
            SelectedTreeNodeIndex = 5; SelectedTabIndex = 2;
            RuleName = "PointEndFaces";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Start; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
