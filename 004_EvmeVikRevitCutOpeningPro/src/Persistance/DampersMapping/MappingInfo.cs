using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping
{
    /// <summary>
    /// The saved mapping of a document: for each hosting type, the damper type to place per
    /// connector shape.
    /// </summary>
    public class MappingInfo
    {
        public MappingInfo()
        {
        }

        public MappingInfo(List<MappingElementInfo> mappingElementsInfo)
        {
            MappingElementsInfo = mappingElementsInfo;
        }

        public List<MappingElementInfo> MappingElementsInfo { get; set; }

        /// <summary>
        /// The damper type mapped to the host's type for the connector shape (a
        /// ConnectorProfileType value); null when the host type, the shape or the damper type in
        /// the document is not found.
        /// </summary>
        public FamilySymbol GetFamilySymbolByConfig(Document doc, Element host, int shape)
        {
            string columnName = System.Enum.GetName(typeof(ConnectorProfileType), shape);
            MappingElementInfo hostMapping = MappingElementsInfo?.FirstOrDefault(x => x.IsSameType(host));
            MappingElementInfo damper = hostMapping?.mappedTo?.FirstOrDefault(x => x.MappingColumnName == columnName);
            if (damper == null || doc == null)
            {
                return null;
            }
            return CollectorUtils.GetFamilySymbolBySymbolNameAndFamilyName(doc, damper.TypeName, damper.FamilyName);
        }
    }
}
