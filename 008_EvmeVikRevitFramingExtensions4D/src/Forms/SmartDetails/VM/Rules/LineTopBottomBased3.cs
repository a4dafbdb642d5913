/*
 * Variant of LineTopBottomBased that differs from it, among the values assigned here, only in its
 * initial tab index.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class LineTopBottomBased3 : LineTopBottomBased
    {
        public LineTopBottomBased3() : base()
        {
            // The base constructor first sets tab 0, and this line moves it to 2. The name, image
            // and X-axis values below repeat what the base already set.
            SelectedTreeNodeIndex = 2; SelectedTabIndex = 2;
            RuleName = "LineTopBottomBased";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Bottom; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
