/*
 * Flags enum whose values are powers of two from 1 to 8192, so sides and reference kinds can be
 * combined; for example, Left | RebarCenter equals 257.
 */
using System;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations
{
    [Flags]
    public enum MeasureSide
    {
        Left = 1,
        Right = 2,
        LocationLine = 4,
        SolidFaceSide = 8,
        OpenFaceSide = 16,
        ReferenceLines = 32,
        MostOutsideReferencePlanes = 64,
        CenterReferencePlanes = 128,
        RebarCenter = 256,
        LeftReferencePlane = 512,
        RightReferencePlane = 1024,
        BottomReferencePlane = 2048,
        TopReferencePlane = 4096,
        SdimReferencePlane = 8192
    }
}
