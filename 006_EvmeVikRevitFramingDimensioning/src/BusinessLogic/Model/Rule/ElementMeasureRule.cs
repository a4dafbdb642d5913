using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Config;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// The rule one picked element is dimensioned by, stored as one configuration file under its
    /// fixed name: the dimension type, and the cut settings.
    /// </summary>
    public class ElementMeasureRule : IConfiguration
    {
        public string Name { get; set; } = "ElementMeasureRule";

        public DisplayModel DimensionType { get; set; } = new DisplayModel();

        public CutsSettings CutsSettings { get; set; }
    }
}
