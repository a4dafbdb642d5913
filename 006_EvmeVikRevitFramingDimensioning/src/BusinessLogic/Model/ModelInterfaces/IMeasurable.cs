/*
 * Contract describing a measurable object's extents as lines along its local axes, together with
 * its center and orientation vectors.
 */
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.ModelInterfaces
{
    public interface IMeasurable
    {
        Line LengthCurve { get; }

        Line WidthCurve { get; }

        Line HeightCurve { get; }

        XYZ Center { get; }

        XYZ RightDirection { get; }

        XYZ UpDirection { get; }

        XYZ ViewDirection { get; }

        bool HasMeasures { get; }
    }
}
