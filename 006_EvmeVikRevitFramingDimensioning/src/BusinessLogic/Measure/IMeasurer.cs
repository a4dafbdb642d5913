/*
 * Contract for a measurer that works in a local frame given by Origin, RightDirection and
 * UpDirection. It turns elements with face measures, a prepared MeasurementInfo, or transformed
 * faces into Measurement or FacesMeasurement results. The strategies that produce and join
 * measurements are passed in by the caller rather than fixed in the measurer.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.Combination;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure.MeasureStrategies;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Base;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.DTOs;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Measure;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Measure
{
    public interface IMeasurer
    {
        XYZ RightDirection { get; }

        XYZ UpDirection { get; }

        XYZ Origin { get; }

        /// <summary>
        /// Because the strategy, join strategy and element-type comparer are arguments, one
        /// measurer can apply different policies on each call.
        /// </summary>
        IEnumerable<Measurement> Measure(IEnumerable<ElementWithFaceMeasure> measureElements, ElementMeasureBase wholeSystem, IMeasurementStrategy measruementStrategy, IMeasurementJoinStrategy measurementJoinStrategy, IEqualityComparer<Element> elementTypeEqualityComparer);

        IEnumerable<Measurement> Measure(MeasurementInfo measureInfo);
        
        /// <summary>
        /// Unlike MeasureFaces, this overload also receives the owning element and its measure
        /// rule.
        /// </summary>
        FacesMeasurement MeasureFacesJoined(IEnumerable<FaceAndTransfom> faces, Element element, ElementMeasureRule rule);

        FacesMeasurement MeasureFaces(IEnumerable<FaceAndTransfom> facesToMeasure);
    }
}
