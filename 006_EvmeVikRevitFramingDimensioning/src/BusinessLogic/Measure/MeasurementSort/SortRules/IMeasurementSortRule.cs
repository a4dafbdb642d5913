/*
 * Contract for sort rules that act on a measurement in place, since all three methods return
 * nothing. Horizontal sorting takes a vertical direction and vertical total, vertical sorting
 * takes the reverse, and diagonal sorting needs only the measurement.
 */
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasurementSort.SortRules
{
    public interface IMeasurementSortRule
    {
        void HorizontalSort(Measurement measurement, VerticalDirection direction, Measurement verticalTotal);

        void VerticalSort(Measurement measurement, HorizontalDirection direction, Measurement horizontalTotal);

        void DiagonalSort(Measurement measurement);
    }
}
