using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning
{
    /// <summary>
    /// Creates dimensions in the document; a measurement with fewer than two references gives
    /// none. With split settings on, a dimension of equal segments is split as they say.
    /// </summary>
    public class Dimensioner : IDimensioner
    {
        private readonly Autodesk.Revit.Creation.Document _creator;

        public Dimensioner(Autodesk.Revit.Creation.Document creator)
        {
            _creator = creator;
        }

        public DimensionType DimensionType { get; set; }

        public SplitDimensionOnEqualitySettings SplitSettings { get; set; }

        public IList<Dimension> CreateDimension(View view, MeasurementBase measurement) => CreateDimension(view, measurement, 0);

        /// <summary>
        /// The dimension line is moved by the offset across the measured direction, in the view.
        /// </summary>
        public IList<Dimension> CreateDimension(View view, MeasurementBase measurement, double offset)
        {
            if (measurement?.MeasureLine == null || measurement.References.Size < 2)
                return new List<Dimension>();
            Line line = measurement.MeasureLine;
            if (offset != 0)
            {
                XYZ across = view.ViewDirection.CrossProduct(line.Direction).Normalize();
                line = Line.CreateBound(line.GetEndPoint(0) + across * offset, line.GetEndPoint(1) + across * offset);
            }
            var dimensions = new List<Dimension> { CreateDimension(view, line, measurement.References) };
            if (SplitSettings?.SplitDimensionsOnEquality == true)
                dimensions = SplitDimensionOnEqualitySettings.SplitByEquality(dimensions, view, SplitSettings);
            return dimensions;
        }

        public Dimension CreateDimension(View view, Line dimensionLine, ReferenceArray refArray) =>
            _creator.NewDimension(view, dimensionLine, refArray, DimensionType);
    }
}
