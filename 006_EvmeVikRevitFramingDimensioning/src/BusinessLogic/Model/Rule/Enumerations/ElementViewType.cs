/*
 * Flags enum of element orientations relative to a view, with powers of two from 1 to 128 so
 * values can combine.
 */
using System;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations
{
    [Flags]
    public enum ElementViewType
    {
        Vertical = 1,
        Horizontal = 2,
        Section = 4,
        Diagonal = 8,
        ParallelSection = 16,
        NearestElement = 32,
        RebarInAssembly = 64,
        RebarInAssembly3 = 128
    }
}
