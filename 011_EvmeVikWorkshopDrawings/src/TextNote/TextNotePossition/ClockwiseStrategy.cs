/*
 * Gives the base positioning strategy a clockwise layout: for each position type, a bounding
 * plane, a text alignment and the view direction the note's lines run along. Vertical positions
 * (Left, Right, MiddleVertical) use the Top or Bottom plane with the view's up axis. Horizontal
 * positions use the Left or Right plane with its right axis. The plane always lies on the side the
 * direction points to. A forward direction pairs with left alignment and a negated one with right
 * alignment.
 */
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;
using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNotePossition
{
    public class ClockwiseStrategy : TextNotePossitionStrategyBase
    {
        /// <summary>
        /// The view's up and right directions are read once, here, when the direction map is built.
        /// </summary>
        public ClockwiseStrategy(View view, FourBoundingPlanes textNotePlacementBounds, FourBoundingPlanes elementBoundingPlanes)
            : base(
            textNotePlacementBounds,
            elementBoundingPlanes,
            GetPlaneByPossition,
            GetPossitionToTextAllign(),
            GetPossitionToTextNoteLineDirection(view))
        {

        }

        /// <summary>
        /// Left runs up and takes Top; Right and MiddleVertical run down and take Bottom. Bottom
        /// runs backward and takes Left, while Top and MiddleHorizontal take Right. Any position
        /// not tested falls back to the Left plane.
        /// </summary>
        private static Plane GetPlaneByPossition(PositionType position, FourBoundingPlanes fourBoundingPlanes)
        {
            if (position == PositionType.Left)
            {
                return fourBoundingPlanes.Top;
            }
            else if (position == PositionType.Right)
            {
                return fourBoundingPlanes.Bottom;
            }
            else if (position == PositionType.MiddleVertical)
            {
                return fourBoundingPlanes.Bottom;
            }
            else if (position == PositionType.Bottom)
            {
                return fourBoundingPlanes.Left;
            }
            else if (position == PositionType.Top)
            {
                return fourBoundingPlanes.Right;
            }
            else if (position == PositionType.MiddleHorizontal)
            {
                return fourBoundingPlanes.Right;
            }
            else
            {
                return fourBoundingPlanes.Left;
            }
        }

        /// <summary>
        /// Right, MiddleVertical and Bottom have negated directions and are right-aligned. Left,
        /// Top and MiddleHorizontal are left-aligned.
        /// </summary>
        private static Dictionary<PositionType, TextAlignFlags> GetPossitionToTextAllign()
        {
            return new Dictionary<PositionType, TextAlignFlags>
            {
                { PositionType.Left, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Right, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.MiddleVertical, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.Bottom, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.Top, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleHorizontal, TextAlignFlags.TEF_ALIGN_LEFT }
            };
        }

        /// <summary>
        /// Left, Top and MiddleHorizontal run along the view's directions; Right, MiddleVertical
        /// and Bottom run along their negations.
        /// </summary>
        private static Dictionary<PositionType, XYZ> GetPossitionToTextNoteLineDirection(View view)
        {
            return new Dictionary<PositionType, XYZ>
            {
                { PositionType.Left, view.UpDirection },
                { PositionType.Right, view.UpDirection.Negate() },
                { PositionType.MiddleVertical, view.UpDirection.Negate() },
                { PositionType.Bottom, view.RightDirection.Negate() },
                { PositionType.Top, view.RightDirection },
                { PositionType.MiddleHorizontal, view.RightDirection }
            };
        }
    }
}
