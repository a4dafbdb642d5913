/*
 * Holds the values that label a framing member and writes them onto a Revit element's parameters
 * by parameter name. Apply always writes the five mark parameters, and writes "FM Wood Grade" only
 * when the caller asks for it.
 */
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark
{
    public class MarkParameters 
    {
        public string FramingMember { get; set; }
        public string FramingMemberDescription { get; set; }
        public string FramingMemberType { get; set; }
        public string FramingMemberMark { get; set; }
        public string CncConfiguration { get; set; }
        /// <summary>
        /// Starts as an empty string and is not set by either constructor, so applying the grade
        /// without assigning it first writes an empty value.
        /// </summary>
        public string FmWoodGrade { get; set; } = string.Empty;
        public MarkParameters()
        {
        }

        /// <summary>
        /// cncConfiguration may be left out, in which case "CNC Configuration" is written as an
        /// empty string.
        /// </summary>
        public MarkParameters(string framingMember, string framingMemberDescription, string framingMemberType,
            string framingMemberMark, string cncConfiguration = "")
        {
            FramingMember = framingMember;
            FramingMemberDescription = framingMemberDescription;
            FramingMemberType = framingMemberType;
            FramingMemberMark = framingMemberMark;
            CncConfiguration = cncConfiguration;
        }

        /// <summary>
        /// applyFmWoodGrade is false by default, so existing wood grade values on the element are
        /// left as they are unless the caller opts in.
        /// </summary>
        public void Apply(Element element, bool applyFmWoodGrade = false)
        {
            FramingParameterUtils.SetParameterValue( element, "Framing Member", FramingMember );
            FramingParameterUtils.SetParameterValue( element, "Framing Member Description", FramingMemberDescription );
            FramingParameterUtils.SetParameterValue( element, "Framing Member Mark", FramingMemberMark );
            FramingParameterUtils.SetParameterValue( element, "Framing Member Type", FramingMemberType );
            FramingParameterUtils.SetParameterValue( element, "CNC Configuration", CncConfiguration );
            if (applyFmWoodGrade) FramingParameterUtils.SetParameterValue( element, "FM Wood Grade", FmWoodGrade );
        }
    }
}
