using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Factories.NearestElement
{
    /// <summary>
    /// Where to search for near elements: the view's directions, the direction the search
    /// spreads across, and the directions to measure in.
    /// </summary>
    public class OutlineBoxSearchDirectionsTransforms
    {
        public OutlineBoxSearchDirectionsTransforms(XYZ rightDirection, XYZ upDirection, XYZ searchDistanceDirection, List<XYZ> directionsToMeasureIn)
        {
            RightDirection = rightDirection;
            UpDirection = upDirection;
            SearchDistanceDirection = searchDistanceDirection;
            DirectionsToMeasureIn = directionsToMeasureIn;
        }

        public XYZ RightDirection { get; }

        public XYZ UpDirection { get; }

        public XYZ SearchDistanceDirection { get; }

        public List<XYZ> DirectionsToMeasureIn { get; }
    }
}
