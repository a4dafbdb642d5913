/*
 * Treats two Revit lines as equal when a parallel-vector comparer judges their directions equal,
 * ignoring position and length, so lines can be grouped by direction.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
    public class ParallelLinesDirectionEqualityComparer : IEqualityComparer<Line>
    {
        private IEqualityComparer<XYZ> _parallelVectorEqualityComparer;
        
        public ParallelLinesDirectionEqualityComparer() 
        { 
            Initialize(); 
        }

        /// <summary>
        /// Public, so calling it again replaces the comparer with a new instance.
        /// </summary>
        public void Initialize()
        {
            _parallelVectorEqualityComparer = new ParallelVectorEqualityComparer();
        }
        
        public bool Equals(Line line1, Line line2) 
        {
            // A null line throws here, since Direction is read directly.
            return _parallelVectorEqualityComparer.Equals(line1.Direction, line2.Direction);
        }

        public int GetHashCode(Line line)
        {
            // Hashes only the direction, matching Equals.
            return _parallelVectorEqualityComparer.GetHashCode(line.Direction);
        }
    }
}
