/*
 * Enumerable set of points with edge lines that can test whether it hides a point, a line or
 * another shape.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Shapes
{
    public interface IShape : IEnumerable<XYZ>
    {
        bool IsHiding(XYZ point);

        bool IsHiding(Line line);

        bool IsHiding(IShape shape);

        IEnumerable<Line> GetEdges();
    }
}
