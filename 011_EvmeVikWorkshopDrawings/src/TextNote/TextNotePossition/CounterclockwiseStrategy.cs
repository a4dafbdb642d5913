/*
 * Gives the base positioning strategy the mirror of ClockwiseStrategy: every line direction, plane
 * choice and alignment is reversed. Vertical positions still use the Top or Bottom plane with the
 * view's up axis, and horizontal ones the Left or Right plane with its right axis. The plane is on
 * the side the direction points to. Negated directions pair with right alignment and forward ones
 * with left alignment.
 */
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;
using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNotePossition
{
    public class CounterclockwiseStrategy : TextNotePossitionStrategyBase
    {
        /// <summary>
        /// The view's up and right directions are read once, here, when the direction map is built.
        /// </summary>
        public CounterclockwiseStrategy(View view, FourBoundingPlanes textNotePlacementBounds, FourBoundingPlanes elementBoundingPlanes)
            : base(
            textNotePlacementBounds,
            elementBoundingPlanes,
            GetPlaneByPossition,
            GetPossitionToTextAllign(),
            GetPossitionToTextNoteLineDirection(view))
        {

        }

        /// <summary>
        /// Left runs down and takes Bottom; Right and MiddleVertical run up and take Top.
        /// MiddleHorizontal has no branch of its own. It reaches the final else and gets Left,
        /// which matches its negated right direction.
        /// </summary>
        private static Plane GetPlaneByPossition(PositionType position, FourBoundingPlanes fourBoundingPlanes)
        {
            if (position == PositionType.Left)
            {
                return fourBoundingPlanes.Bottom;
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
                return fourBoundingPlanes.Left;
            }
            else
            {
                return fourBoundingPlanes.Left;
            }
        }

        /// <summary>
        /// Left, Top and MiddleHorizontal run backward and are right-aligned. The forward positions
        /// are left-aligned.
        /// </summary>
        private static Dictionary<PositionType, TextAlignFlags> GetPossitionToTextAllign()
        {
            return new Dictionary<PositionType, TextAlignFlags>
            {
                { PositionType.Left, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.Right, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleVertical, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Bottom, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Top, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.MiddleHorizontal, TextAlignFlags.TEF_ALIGN_RIGHT }
            };
        }

        /// <summary>
        /// Right, MiddleVertical and Bottom run along the view's directions; Left, Top and
        /// MiddleHorizontal use their negations.
        /// </summary>
        private static Dictionary<PositionType, XYZ> GetPossitionToTextNoteLineDirection(View view)
        {
            return new Dictionary<PositionType, XYZ>
            {
                { PositionType.Left, view.UpDirection.Negate() },
                { PositionType.Right, view.UpDirection },
                { PositionType.MiddleVertical, view.UpDirection },
                { PositionType.Bottom, view.RightDirection },
                { PositionType.Top, view.RightDirection.Negate() },
                { PositionType.MiddleHorizontal, view.RightDirection.Negate() }
            };
        }
    }
}
