/*
 * Defines the end-faces line-based rule and its variants, which differ only in the tab they
 * select. Every variant uses tree node 1, the rule name LineEndFaces, the same localized base
 * image and an X axis located at the start.
 */
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read these variants wherever a LineEndFaces is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(LineEndFaces2))]
    [XmlInclude(typeof(LineEndFaces3))]
    [XmlInclude(typeof(LineEndFaces4))]
    public class LineEndFaces : LineBasedRule
    {
        public LineEndFaces()
        {
            SelectedTreeNodeIndex = 1;
            SelectedTabIndex = 0;
            RuleName = "LineEndFaces";
            BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
            XAxis.Location = WorkShop.Location.Start;
        }
    }

    public class LineEndFaces2 : LineEndFaces
    {
        /// <summary>
        /// The base constructor runs first, so this constructor only changes the tab index from 0
        /// to 1; the other assignments repeat the base values.
        /// </summary>
        public LineEndFaces2()
        {
            this.SelectedTreeNodeIndex = 1;
            this.SelectedTabIndex = 1;
            this.RuleName = "LineEndFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Start;
        }

    }

    public class LineEndFaces3 : LineEndFaces
    {
        /// <summary>
        /// Same as the base except that the tab index is 2.
        /// </summary>
        public LineEndFaces3()
        {
            this.SelectedTreeNodeIndex = 1;
            this.SelectedTabIndex = 2;
            this.RuleName = "LineEndFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Start;
        }

    }

    public class LineEndFaces4 : LineEndFaces
    {
        /// <summary>
        /// Same as the base except that the tab index is 3.
        /// </summary>
        public LineEndFaces4()
        {
            this.SelectedTreeNodeIndex = 1;
            this.SelectedTabIndex = 3;
            this.RuleName = "LineEndFaces";
            this.BaseImage = Classes.Utils.LocalizedFileNameProvider.GetLocalizedFileName("LineBasedEndFacesTree_Tab1_2D_X.png");
            this.XAxis.Location = WorkShop.Location.Start;
        }

    }
}
