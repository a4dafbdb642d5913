/*
 * Defines the side-face point-based rule on PointBasedRule, preset to tree node 4 and tab 0, with
 * its own rule name, a preview image and the Left X-axis location.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// Each numbered variant is listed so XmlSerializer can write and read it when it is held
    /// through a PointSideFaces reference.
    /// </summary>
    [XmlInclude(typeof(PointSideFaces2))]
    [XmlInclude(typeof(PointSideFaces3))]
    [XmlInclude(typeof(PointSideFaces4))]
    public class PointSideFaces : PointBasedRule
    {
        public PointSideFaces() : base()
        {
            SelectedTreeNodeIndex = 4; SelectedTabIndex = 0;
            RuleName = "PointSideFaces";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Left; //чтобы рисовать стенку по оси X геометрического элемента

        }
    }
}
