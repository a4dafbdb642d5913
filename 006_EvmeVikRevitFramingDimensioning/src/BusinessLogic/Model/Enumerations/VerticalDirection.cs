/*
 * Flags counterpart of HorizontalDirection for vertical placement, with power-of-two values that
 * combine bitwise.
 */
using System;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations
{
    [Flags]
    public enum VerticalDirection
    {
        Bottom = 1,
        Top = 2,
        ByElement = 4,
        ByMeasure = 8,
        BottomByMeasure = 16,
        TopByMeasure = 32
    }
}
