/*
 * Orders lines, meant to be parallel, by comparing the same endpoint of each line along a
 * direction. The comparison itself is delegated to a PointOrderComparer built on the normalized
 * direction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.Geometry;
using EvmeVik.Geometry.Comparers;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Comparers.Compasrison
{
    internal class ParallelLinesOrderComparer : IComparer<Line>
    {
        private int _compareEnd;
        private IComparer<XYZ> _pointOrderComparer;
        
        /// <summary>
        /// Defaults to comparing end index 1 of each line.
        /// </summary>
        public ParallelLinesOrderComparer(XYZ direction)
            :this(direction, 1)
        {

        }

        public ParallelLinesOrderComparer(XYZ direction, int compareEnd)
        {
            // Normalized because PointOrderComparer matches the normalized point difference
            // against Direction, and a non-unit vector would never hit its exact-direction cases.
            Direction = direction.Normalize();
            // Assigned through the property, so an end index other than 0 or 1 throws an
            // ArgumentException during construction.
            CompareEnd = compareEnd;
            _pointOrderComparer = new PointOrderComparer(Direction);
        }
        
        public XYZ Direction { get; private set; }

        public int CompareEnd 
        { 
            get
            {
                return _compareEnd;
            }

            set
            {
                if (value != 0 && value != 1)
                {
                    throw new ArgumentException("Only line end 0 or 1 can be compared with direction", "compareEnd");
                }

                _compareEnd = value;
            }
        }           

        public int Compare(Line x, Line y)
        {
            var result = _pointOrderComparer.Compare(x.GetEndPoint(_compareEnd),
                                      y.GetEndPoint(_compareEnd));

            return result;
        }
    }
}
