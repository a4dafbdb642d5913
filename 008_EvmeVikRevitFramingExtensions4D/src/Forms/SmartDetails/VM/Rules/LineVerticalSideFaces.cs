/*
 * Defines the vertical side-faces line-based rule and its variants. All of them use tree node 3,
 * the rule name LineVerticalSideFaces, the vertical side-faces base image and an X axis on the
 * left; they differ only in the selected tab.
 */
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read these variants wherever a LineVerticalSideFaces
    /// is declared.
    /// </summary>
    [XmlInclude(typeof(LineVerticalSideFaces2))]
    [XmlInclude(typeof(LineVerticalSideFaces3))]
    [XmlInclude(typeof(LineVerticalSideFaces4))]
    public class LineVerticalSideFaces : LineBasedRule
    {
        public LineVerticalSideFaces()
        {
            SelectedTreeNodeIndex = 3;
            SelectedTabIndex = 0;
            RuleName = "LineVerticalSideFaces";
            BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
            XAxis.Location = WorkShop.Location.Left;
        }
    }

    public class LineVerticalSideFaces2 : LineVerticalSideFaces
    {
        /// <summary>
        /// For example, new LineVerticalSideFaces2() first runs the base constructor, which sets
        /// tab 0; this constructor then sets tab 1 and repeats the other values.
        /// </summary>
        public LineVerticalSideFaces2()
        {
            this.SelectedTreeNodeIndex = 3;
            this.SelectedTabIndex = 1;
            this.RuleName = "LineVerticalSideFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Left;
        }

    }

    public class LineVerticalSideFaces3 : LineVerticalSideFaces
    {
        /// <summary>
        /// Same as the base except that the tab index is 2.
        /// </summary>
        public LineVerticalSideFaces3()
        {
            this.SelectedTreeNodeIndex = 3;
            this.SelectedTabIndex = 2;
            this.RuleName = "LineVerticalSideFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Left;
        }

    }

    public class LineVerticalSideFaces4 : LineVerticalSideFaces
    {
        /// <summary>
        /// Same as the base except that the tab index is 3.
        /// </summary>
        public LineVerticalSideFaces4()
        {
            this.SelectedTreeNodeIndex = 3;
            this.SelectedTabIndex = 3;
            this.RuleName = "LineVerticalSideFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedVerticalSideFaces_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Left;
        }

    }
}
