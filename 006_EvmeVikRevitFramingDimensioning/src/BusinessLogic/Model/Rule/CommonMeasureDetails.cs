using EvmeVik.Common.Model;
using EvmeVik.CommonControls.Filtering.Implementations.Persistance;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// Details every view of a rule shares: the dimension type, the filters an element must pass
    /// and whether the rule's measurements are joined.
    /// </summary>
    public class CommonMeasureDetails
    {
        public DisplayModel DimensionType { get; set; } = new DisplayModel();

        public TypesFilterInstance Filters { get; set; } = new TypesFilterInstance();

        public bool JoinMeasures { get; set; }

        public GroupingConfiguration GroupingConfig { get; set; } = new GroupingConfiguration();

        public StructuralMaterialFilterConfig FilterElementsConfig { get; set; } = new StructuralMaterialFilterConfig();

        public NestedElementsConfig NestedElementsConfig { get; set; } = new NestedElementsConfig();
    }
}
