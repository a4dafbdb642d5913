/*
 * Writes approval and decline values, carried as ParameterInfo entries, back onto a Revit
 * element's parameters. AssignExportedParameterValues looks up each entry through GetParameter,
 * which can retry with a marker prefix removed from the name. It then sets the value according to
 * the parameter's data type. The static list holds nine approval parameter names.
 */
using EvmeVik.ElementExtentions;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.Models
{
    public class ExportedOpeningApproval
    {
        [XmlIgnore]
        public static List<string> ApprovalParameterNames = new List<string>
        {
            GlobalParametersOpenings.ParameterName_Approved,
            GlobalParametersOpenings.ParameterName_Approved_by,
            GlobalParametersOpenings.ParameterName_Approval_Comment,
            GlobalParametersOpenings.ParameterName_Approval_Comment_Visible,
            GlobalParametersOpenings.ParameterName_Comments_Visible,
            GlobalParametersOpenings.ParameterName_Declined,
            GlobalParametersOpenings.ParameterName_Declined_by,
            GlobalParametersOpenings.ParameterName_Decline_Reason,
            GlobalParametersOpenings.ParameterName_Decline_Reason_Visible
        };
        public bool Approved { get; set; }
        public string Approved_by { get; set; }
        public string Approval_Comment { get; set; }
        public bool Approval_Comment_Visible { get; set; }
        public bool Comments_Visible { get; set; }
        public bool Declined { get; set; }
        public string Declined_by { get; set; }
        public string Decline_Reason { get; set; }
        public bool Decline_Reason_Visible { get; set; }

        /// <summary>
        /// Each entry is handled in its own try block, so a failure on one parameter is swallowed
        /// and the loop moves on to the next. Entries whose parameter is not found, or whose data
        /// type matches none of the branches, are skipped.
        /// </summary>
        internal static void AssignExportedParameterValues(
            Element oElement,
            List<ParameterInfo> approvalParams,
            string startsWithSymbol = "##")
        {
            foreach (ParameterInfo pi in approvalParams)
            {
                try
                {
                    var par = GetParameter(oElement, pi, startsWithSymbol);

                    if (par != null)
                    {
                        // Yes/No values must parse with bool.TryParse, so "True" or "false" sets 1
                        // or 0, while "1" or "Yes" leaves the parameter unchanged. Read-only
                        // parameters are also left as they are.
                        if (par.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                        {
                            bool val = false;

                            if (!par.IsReadOnly && bool.TryParse(pi.Value, out val))
                            {
                                par.Set(val ? 1 : 0);
                            }
                        }
                        else if (par.Definition.GetDataType() == SpecTypeId.String.Text)
                        {
                            if (!par.IsReadOnly)
                            {
                                par.Set(pi.Value);
                            }
                        }
                        else if (par.Definition.GetDataType() == SpecTypeId.Number)
                        {
                            // Number parameters take ApiValueDouble, not the string in Value.
                            par.Set(pi.ApiValueDouble);
                        }
                        else if (pi.ParameterId == (int)BuiltInParameter.SCHEDULE_LEVEL_PARAM)
                        {
                            try
                            {
                                Element e = null;
                                int intId = -1;

                                if (int.TryParse(pi.ApiValue, out intId))
                                    e = EvmeVik.ElementUtils.CollectorUtils.GetElement(oElement.Document, intId);

                                if (e == null)
                                    e = EvmeVik.ElementUtils.LevelUtils.GetLevelByName(oElement.Document, pi.Value);

                                if (e != null)
                                {
                                    par.Set(e.Id);
                                }
                            }catch { }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Tries the name as given first. If nothing is found and the name starts with
        /// startsWithSymbol, the prefix is stripped and the rest trimmed for a second lookup, so
        /// "## Approved" becomes "Approved", and the original name is then put back on pi.
        /// Exceptions are swallowed and give null.
        /// </summary>
        internal static Parameter GetParameter(Element oElement, ParameterInfo pi, string startsWithSymbol = "##")
        {
            Parameter resultParameter = null;
            try
            {
                resultParameter = ParameterInfo.GetParameter(oElement, pi);

                if (resultParameter == null && pi.Name.StartsWith(startsWithSymbol))
                {
                    string tmpName = pi.Name;

                    pi.Name = pi.Name.Substring(startsWithSymbol.Length).Trim();

                    resultParameter = ParameterInfo.GetParameter(oElement, pi);

                    pi.Name = tmpName;
                }
            }
            catch { }

            return resultParameter;
        }
    }
}
