using System.Collections.Generic;
using System.Data;

namespace EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping
{
    /// <summary>
    /// One mapping column of the dampers configuration grid: the table column and the damper
    /// types a cell of it can take.
    /// </summary>
    public class MappingColumnData
    {
        public MappingColumnData(DataColumn additionalColumn, List<MappingElementInfo> mappingElements)
        {
            AdditionalColumn = additionalColumn;
            MappingElements = mappingElements;
        }

        public DataColumn AdditionalColumn { get; }

        public List<MappingElementInfo> MappingElements { get; }
    }
}
