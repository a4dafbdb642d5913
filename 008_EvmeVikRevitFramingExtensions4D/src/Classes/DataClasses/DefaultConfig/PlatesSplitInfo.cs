using System;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// How a join lengthens the bottom and top plates where they are split at it.
    /// </summary>
    public class PlatesSplitInfo
    {
        public double BottomPlateLengthen { get; set; }

        public double TopPlateLengthen { get; set; }

        /// <summary>
        /// True when neither plate is lengthened, so the join leaves the plates as they are.
        /// </summary>
        public bool LengthenIsZero()
        {
            return Math.Abs(BottomPlateLengthen) < 1e-9 && Math.Abs(TopPlateLengthen) < 1e-9;
        }
    }
}
