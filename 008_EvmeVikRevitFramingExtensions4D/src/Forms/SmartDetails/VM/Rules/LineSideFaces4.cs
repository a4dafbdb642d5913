/*
 * Configures a LineSideFaces preset that sets tree node index 0, tab index 3, the rule name, a
 * preview image and the Left X-axis location.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    public class LineSideFaces4 : LineSideFaces
    {
        public LineSideFaces4() : base()
        {
            // These assignments run after the LineSideFaces constructor, so they replace any
            // values it set for the same properties.
            SelectedTreeNodeIndex = 0; SelectedTabIndex = 3;
            RuleName = "LineSideFaces";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Left; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
