using Autodesk.Revit.DB;

namespace EvmeVik.Geometry
{
    /// <summary>
    /// Reads and writes the location point or curve of elements.
    /// </summary>
    public static class LocationUtils
    {
        /// <summary>
        /// The way a family instance faces (a wall: its exterior side); null for other elements.
        /// </summary>
        public static XYZ GetFacingOrientation(this Element element)
        {
            return (element as FamilyInstance)?.FacingOrientation ?? (element as Wall)?.Orientation;
        }

        /// <summary>
        /// A family instance's hand (its width direction); null for other elements.
        /// </summary>
        public static XYZ GetHandOrientation(this Element element)
        {
            return (element as FamilyInstance)?.HandOrientation;
        }

        public static LocationPoint GetLocationPoint(this Element element)
        {
            return element?.Location as LocationPoint;
        }

        /// <summary>
        /// The element's location point; null for elements placed by a curve or not at all.
        /// </summary>
        public static XYZ GetLocationPointPoint(this Element element)
        {
            return GetLocationPoint(element)?.Point;
        }

        public static LocationCurve GetLocationCurve(Element element)
        {
            return element?.Location as LocationCurve;
        }

        /// <summary>
        /// The element's location curve; null for point-placed elements.
        /// </summary>
        public static Curve GetLocationCurveCurve(this Element element)
        {
            return GetLocationCurve(element)?.Curve;
        }

        /// <summary>
        /// A copy of the location curve, so the caller may change it freely.
        /// </summary>
        public static Curve GetLocationCurveCurveAsCopy(this Element element)
        {
            return GetLocationCurveCurve(element)?.Clone();
        }

        /// <summary>
        /// The location curve when it is a line, else null.
        /// </summary>
        public static Line GetLocationCurveLine(this Element element)
        {
            return GetLocationCurveCurve(element) as Line;
        }

        public static Line GetLocationCurveLineAsCopy(this Element element)
        {
            return GetLocationCurveCurveAsCopy(element) as Line;
        }

        /// <summary>
        /// The unit direction of the element's location curve from start to end; null when it
        /// has none.
        /// </summary>
        public static XYZ GetVectorOfElementLocationCurve(Element element)
        {
            Curve curve = GetLocationCurveCurve(element);
            return curve == null ? null : VectorUtils.GetVectorOfCurve(curve);
        }

        /// <summary>
        /// As GetVectorOfElementLocationCurve; Zero when the element has no location curve.
        /// </summary>
        public static XYZ GetVectorOfElementLocationLine(this Element element)
        {
            return GetVectorOfElementLocationCurve(element) ?? XYZ.Zero;
        }

        /// <summary>
        /// Writes the curve as the instance's location curve unless it already equals it.
        /// </summary>
        public static void SetLocationCurveCurveIfCurvesDiffers(this FamilyInstance instance, Curve curve)
        {
            LocationCurve location = GetLocationCurve(instance);
            if (location == null || curve == null)
                return;
            if (!CurveUtils.IsCurvesEqualAnyDirection(location.Curve, curve, 1e-6) ||
                !location.Curve.GetEndPoint(0).IsAlmostEqualTo(curve.GetEndPoint(0), 1e-6))
                location.Curve = curve;
        }

        /// <summary>
        /// Where the point lies in the shared coordinates of the document's active project
        /// location.
        /// </summary>
        public static ProjectPosition GetProjectPositionForPoint(Document document, XYZ point)
        {
            return document.ActiveProjectLocation.GetProjectPosition(point);
        }
    }
}
