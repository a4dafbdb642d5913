namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// How a rule treats shared nested elements.
    /// </summary>
    public class NestedElementsConfig
    {
        public NestedElementsFiltering Filtering { get; set; }
    }
}
