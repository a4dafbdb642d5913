/*
 * Gives the base positioning strategy a layout that splits only the horizontal positions. Bottom
 * runs against the view's right direction on the Left plane and is right-aligned. Top and
 * MiddleHorizontal run forward on the Right plane and are left-aligned. All vertical positions run
 * up on the Top plane and are left-aligned.
 */
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;
using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNotePossition
{
    public class HorizontalTextNotesBottomOnLeftTopOnRightStrategy : TextNotePossitionStrategyBase
    {
        /// <summary>
        /// The view's directions are read once, here, when the direction map is built.
        /// </summary>
        public HorizontalTextNotesBottomOnLeftTopOnRightStrategy(View view, FourBoundingPlanes textNotePlacementBounds, FourBoundingPlanes elementBoundingPlanes)
            : base(
            textNotePlacementBounds,
            elementBoundingPlanes,
            GetPlaneByPossition,
            GetPossitionToTextAllign(),
            GetPossitionToTextNoteLineDirection(view))
        {

        }

        /// <summary>
        /// Vertical positions all take Top. Bottom takes Left, and Top and, through the else,
        /// MiddleHorizontal take Right. Each plane is on the side the matching direction points to.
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
                return fourBoundingPlanes.Left;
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
        /// Bottom has the only negated direction and is the only right-aligned position.
        /// </summary>
        private static Dictionary<PositionType, TextAlignFlags> GetPossitionToTextAllign()
        {
            return new Dictionary<PositionType, TextAlignFlags>
            {
                { PositionType.Left, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Right, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleVertical, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Bottom, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.Top, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleHorizontal, TextAlignFlags.TEF_ALIGN_LEFT }
            };
        }

        /// <summary>
        /// Only Bottom is reversed; every other position runs along the view's up or right
        /// direction.
        /// </summary>
        private static Dictionary<PositionType, XYZ> GetPossitionToTextNoteLineDirection(View view)
        {
            return new Dictionary<PositionType, XYZ>
            {
                { PositionType.Left, view.UpDirection },
                { PositionType.Right, view.UpDirection },
                { PositionType.MiddleVertical, view.UpDirection },
                { PositionType.Bottom, view.RightDirection.Negate() },
                { PositionType.Top, view.RightDirection },
                { PositionType.MiddleHorizontal, view.RightDirection }
            };
        }
    }
}
