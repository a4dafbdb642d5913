using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;

namespace EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition
{
    /// <summary>
    /// A text note layout: for each position, the plane of the placement bounds the notes stand on,
    /// their alignment and the direction their line runs in. Nothing in the suite reads them, so
    /// the base keeps none.
    /// </summary>
    public abstract class TextNotePossitionStrategyBase
    {
        protected TextNotePossitionStrategyBase(
            FourBoundingPlanes textNotePlacementBounds,
            FourBoundingPlanes elementBoundingPlanes,
            Func<PositionType, FourBoundingPlanes, Plane> planeByPossition,
            Dictionary<PositionType, TextAlignFlags> possitionToTextAllign,
            Dictionary<PositionType, XYZ> possitionToTextNoteLineDirection)
        {
        }
    }
}
