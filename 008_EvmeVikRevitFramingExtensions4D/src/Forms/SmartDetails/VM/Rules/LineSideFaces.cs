/*
 * Defines the side-faces line-based rule and its variants. All of them use tree node 0, the rule
 * name LineSideFaces, the side-faces base image and an X axis on the left; each variant selects
 * its own tab.
 */
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// XmlInclude registers the variants so XmlSerializer can handle them through the base type.
    /// </summary>
    [XmlInclude(typeof(LineSideFaces2))]
    [XmlInclude(typeof(LineSideFaces3))]
    [XmlInclude(typeof(LineSideFaces4))]
    public class LineSideFaces : LineBasedRule
    {
        public LineSideFaces()
        {
            SelectedTreeNodeIndex = 0;
            SelectedTabIndex = 0;
            RuleName = "LineSideFaces";
            BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
            XAxis.Location = WorkShop.Location.Left;
        }

    }

    public class LineSideFaces2 : LineSideFaces
    {
        /// <summary>
        /// After the base constructor sets tab 0, this variant switches to tab 1; the rest repeats
        /// the base values.
        /// </summary>
        public LineSideFaces2()
        {
            this.SelectedTreeNodeIndex = 0;
            this.SelectedTabIndex = 1;
            this.RuleName = "LineSideFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Left;
        }

    }

    public class LineSideFaces3 : LineSideFaces
    {
        /// <summary>
        /// Same as the base except that the tab index is 2.
        /// </summary>
        public LineSideFaces3()
        {
            this.SelectedTreeNodeIndex = 0;
            this.SelectedTabIndex = 2;
            this.RuleName = "LineSideFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedSideFacesTree_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Left;
        }

    }
}
