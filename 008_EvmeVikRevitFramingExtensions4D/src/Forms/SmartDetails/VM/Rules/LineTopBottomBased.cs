/*
 * Defines the top/bottom line-based rule on LineBasedRule, preset to tree node 2 and tab 0, with
 * the rule name, a preview image and the Bottom X-axis location set in its constructor.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;
using Prism.Mvvm;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the three numbered subclasses when they are
    /// held through this base type.
    /// </summary>
    [XmlInclude(typeof(LineTopBottomBased2))]
    [XmlInclude(typeof(LineTopBottomBased3))]
    [XmlInclude(typeof(LineTopBottomBased4))]
    public class LineTopBottomBased : LineBasedRule
    {
        public LineTopBottomBased() : base()
        {
            SelectedTreeNodeIndex = 2; SelectedTabIndex = 0;
            RuleName = "LineTopBottomBased";
            BaseImage = LocalizedFileNameProvider.GetLocalizedFileName("LineBasedTopBottomFacesTree_Tab1_2D_X.png");
            XAxis.Location = Location.Bottom; //чтобы рисовать стенку по оси X геометрического элемента
        }
    }
}
