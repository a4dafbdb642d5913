/*
 * Flags enum whose values are powers of two, so horizontal placement options combine bitwise.
 */
using System;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations
{
    [Flags]
    public enum HorizontalDirection
    {
        Left = 1,
        Right = 2,
        ByElement = 4,
        ByMeasure = 8,
        LeftByMeasure = 16,
        RightByMeasure = 32
    }
}
