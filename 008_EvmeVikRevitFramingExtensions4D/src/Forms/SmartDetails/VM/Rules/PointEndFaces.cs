/*
 * Defines the end-face point-based rule on PointBasedRule, preset to tree node 5 and tab 0, with
 * its own rule name, a preview image and the Start X-axis location.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// Each numbered variant is listed so XmlSerializer accepts it wherever a PointEndFaces is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(PointEndFaces2))]
    [XmlInclude(typeof(PointEndFaces3))]
    [XmlInclude(typeof(PointEndFaces4))]
    public class PointEndFaces : PointBasedRule
    {
        public PointEndFaces() : base()
        {
            SelectedTreeNodeIndex = 5; SelectedTabIndex = 0;
            RuleName = "PointEndFaces";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Start; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
