/*
 * Lets hash-based collections compare Revit lines, using LineUtils for equality and the endpoints'
 * text for hashing.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace EvmeVik.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y) => LineUtils.AreLinesEqual(x, y);
        public int GetHashCode(Line obj)
        {
            try
            {
                // The hash joins the text of endpoint 0 and endpoint 1 in that order.
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();
            }
            catch { }
            // If reading an endpoint throws, the line's own object hash is used instead.
            return (obj).GetHashCode();

        }
    }
}
