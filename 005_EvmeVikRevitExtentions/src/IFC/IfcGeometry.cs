using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Common.Tools;
using EvmeVik.Revit.Extentions.Common.StorageClasses;
using EvmeVik.Revit.Extentions.InsertElements.InsertElements;

namespace EvmeVik.Revit.Extentions.IFC
{
    /// <summary>
    /// Reads an element brought in without MEP data (e.g. from IFC) as a straight member: its
    /// longest extent is the axis, the two others the section.
    /// </summary>
    public static class IfcGeometry
    {
        /// <summary>
        /// The insert data of the element, from its extent: a rectangular section across the
        /// longest side, the centres of the two end faces as the axis points, and with
        /// calculateWHVectors the section directions (width across, height the shorter side).
        /// With onlyElongated, an element whose longest side is not longer than its section gives
        /// null; so does an element without extent.
        /// </summary>
        public static InsertElementData GetInsertElementData(Element element, BuiltInCategory category, bool calculateWHVectors, bool onlyElongated)
        {
            BoundingBoxXYZ box = element?.get_BoundingBox(null);
            if (box == null)
                return null;
            XYZ size = box.Max - box.Min;
            var axes = new[]
            {
                new { Length = size.X, Direction = XYZ.BasisX },
                new { Length = size.Y, Direction = XYZ.BasisY },
                new { Length = size.Z, Direction = XYZ.BasisZ }
            }.OrderByDescending(x => x.Length).ToArray();
            if (axes[2].Length <= 0 || (onlyElongated && axes[0].Length <= axes[1].Length))
                return null;

            XYZ center = (box.Min + box.Max) / 2;
            XYZ halfAxis = axes[0].Direction * (axes[0].Length / 2);
            var data = new InsertElementData
            {
                Shape = Shape.Rectangular,
                Dimention0 = axes[1].Length,
                Dimention1 = axes[2].Length,
                Category = category,
                LocationPoints = new PointsPair(center - halfAxis, center + halfAxis),
                CreatedFrom = element
            };
            if (calculateWHVectors)
                data.WHVectors = new MepCurveWHVectors(axes[1].Direction, axes[2].Direction);
            return data;
        }
    }
}
