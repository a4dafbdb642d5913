/*
 * Variant of PointEndFaces that differs from it, among the values assigned here, only in its
 * initial tab index.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class PointEndFaces4 : PointEndFaces
    {
        public PointEndFaces4() : base()
        {
            // The base constructor first sets tab 0, and this line moves it to 3. The name, image
            // and Start location that follow repeat the base values.
            SelectedTreeNodeIndex = 5; SelectedTabIndex = 3;
            RuleName = "PointEndFaces";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Start; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
