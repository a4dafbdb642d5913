/*
 * Variant of PointSideFaces that differs from it, among the values assigned here, only in its
 * initial tab index.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class PointSideFaces3 : PointSideFaces
    {
        public PointSideFaces3() : base()
        {
            // The base constructor first sets tab 0, and this line moves it to 2. The name, image
            // and Left location that follow repeat the base values.
            SelectedTreeNodeIndex = 4; SelectedTabIndex = 2;
            RuleName = "PointSideFaces";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Left; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
