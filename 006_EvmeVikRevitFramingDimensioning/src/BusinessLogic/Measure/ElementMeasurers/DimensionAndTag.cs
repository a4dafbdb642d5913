/*
 * Holds one Revit Dimension and one IndependentTag together; the constructor stores both as
 * passed, and either property can be reassigned later.
 */
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
    public class DimensionAndTag
    {
        public Dimension Dimension { get; set; }
        public IndependentTag Tag { get; set; }

        public DimensionAndTag(Dimension dimension, IndependentTag tag)
        {
            Dimension = dimension;
            this.Tag = tag;
        }
    }

}
