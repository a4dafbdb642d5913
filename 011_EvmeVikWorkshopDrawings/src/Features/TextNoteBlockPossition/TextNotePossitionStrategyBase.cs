using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;

namespace EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition
{
    /// <summary>
    /// A text note layout: for each position, the plane of the placement bounds the notes stand on,
    /// their alignment and the direction their line runs in.
    /// </summary>
    public abstract class TextNotePossitionStrategyBase
    {
        protected readonly FourBoundingPlanes TextNotePlacementBounds;
        protected readonly FourBoundingPlanes ElementBoundingPlanes;
        protected readonly Func<PositionType, FourBoundingPlanes, Plane> PlaneByPossition;
        protected readonly Dictionary<PositionType, TextAlignFlags> PossitionToTextAllign;
        protected readonly Dictionary<PositionType, XYZ> PossitionToTextNoteLineDirection;

        protected TextNotePossitionStrategyBase(
            FourBoundingPlanes textNotePlacementBounds,
            FourBoundingPlanes elementBoundingPlanes,
            Func<PositionType, FourBoundingPlanes, Plane> planeByPossition,
            Dictionary<PositionType, TextAlignFlags> possitionToTextAllign,
            Dictionary<PositionType, XYZ> possitionToTextNoteLineDirection)
        {
            TextNotePlacementBounds = textNotePlacementBounds;
            ElementBoundingPlanes = elementBoundingPlanes;
            PlaneByPossition = planeByPossition;
            PossitionToTextAllign = possitionToTextAllign;
            PossitionToTextNoteLineDirection = possitionToTextNoteLineDirection;
        }
    }
}
