/*
 * Gives the base positioning strategy a layout in which every note line runs forward. Vertical
 * positions use the Top plane and the view's up direction. Horizontal positions use the Right
 * plane and the view's right direction. All text is left-aligned. The plane selector and both maps
 * are handed to the base constructor together.
 */
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;
using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNotePossition
{
    public class DefaultSmartDimesnionsTextNotePossitionStrategy : TextNotePossitionStrategyBase
    {
        /// <summary>
        /// The view's directions are read once, here, when the direction map is built.
        /// </summary>
        public DefaultSmartDimesnionsTextNotePossitionStrategy(View view, FourBoundingPlanes textNotePlacementBounds, FourBoundingPlanes elementBoundingPlanes)
            : base(
            textNotePlacementBounds,
            elementBoundingPlanes,
            GetPlaneByPossition,
            GetPossitionToTextAllign(),
            GetPossitionToTextNoteLineDirection(view))
        {

        }

        /// <summary>
        /// Left, Right and MiddleVertical all take Top. Bottom, Top and any other position take
        /// Right, so MiddleHorizontal reaches Right through the else.
        /// </summary>
        private static Plane GetPlaneByPossition(PositionType position, FourBoundingPlanes fourBoundingPlanes)
        {
            if (position == PositionType.Left)
            {
                return fourBoundingPlanes.Top;
            }
            else if (position == PositionType.Right)
            {
                return fourBoundingPlanes.Top;
            }
            else if (position == PositionType.MiddleVertical)
            {
                return fourBoundingPlanes.Top;
            }
            else if (position == PositionType.Bottom)
            {
                return fourBoundingPlanes.Right;
            }
            else if (position == PositionType.Top)
            {
                return fourBoundingPlanes.Right;
            }
            else
            {
                return fourBoundingPlanes.Right;
            }
        }

        /// <summary>
        /// No direction in this strategy is negated, so every position is left-aligned.
        /// </summary>
        private static Dictionary<PositionType, TextAlignFlags> GetPossitionToTextAllign()
        {
            return new Dictionary<PositionType, TextAlignFlags>
            {
                { PositionType.Left, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Right, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Bottom, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Top, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleVertical, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleHorizontal, TextAlignFlags.TEF_ALIGN_LEFT }
            };
        }

        /// <summary>
        /// Vertical positions run along UpDirection and horizontal ones along RightDirection, with
        /// none reversed.
        /// </summary>
        private static Dictionary<PositionType, XYZ> GetPossitionToTextNoteLineDirection(View view)
        {
            return new Dictionary<PositionType, XYZ>
            {
                { PositionType.Left, view.UpDirection },
                { PositionType.Right, view.UpDirection },
                { PositionType.Bottom, view.RightDirection },
                { PositionType.Top, view.RightDirection },
                { PositionType.MiddleVertical, view.UpDirection },
                { PositionType.MiddleHorizontal, view.RightDirection }
            };
        }

    }
}
