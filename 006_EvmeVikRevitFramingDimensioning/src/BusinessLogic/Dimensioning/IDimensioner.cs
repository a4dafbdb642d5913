/*
 * Contract for creating Revit dimensions in a view. Dimensions are built either from a
 * measurement, with an optional offset, or from an explicit dimension line and reference array.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Dimensioning
{
    public interface IDimensioner
    {
        IList<Dimension> CreateDimension(View view, MeasurementBase measurement);
        
        IList<Dimension> CreateDimension(View view, MeasurementBase measurement, double offset);

        /// <summary>
        /// This overload returns a single Dimension, while the measurement overloads return lists.
        /// </summary>
        Dimension CreateDimension(View view, Line dimensionLine, ReferenceArray refArray);

        DimensionType DimensionType { get; set; }

        SplitDimensionOnEqualitySettings SplitSettings { get; set; }
    }
}
