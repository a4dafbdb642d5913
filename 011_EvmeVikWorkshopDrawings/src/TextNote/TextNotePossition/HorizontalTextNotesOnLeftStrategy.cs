/*
 * Gives the base positioning strategy a layout that puts all horizontal positions on the Left
 * plane. Those positions run against the view's right direction and are right-aligned. Vertical
 * positions run along the view's up direction on the Top plane and are left-aligned. The plane is
 * on the side each direction points to.
 */
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;
using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNotePossition
{
    public class HorizontalTextNotesOnLeftStrategy : TextNotePossitionStrategyBase
    {
        /// <summary>
        /// The view's directions are read once, here, when the direction map is built.
        /// </summary>
        public HorizontalTextNotesOnLeftStrategy(View view, FourBoundingPlanes textNotePlacementBounds, FourBoundingPlanes elementBoundingPlanes)
            : base(
            textNotePlacementBounds,
            elementBoundingPlanes,
            GetPlaneByPossition,
            GetPossitionToTextAllign(),
            GetPossitionToTextNoteLineDirection(view))
        {

        }

        /// <summary>
        /// Left, Right and MiddleVertical take Top. Bottom, Top and, through the else,
        /// MiddleHorizontal take Left.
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
                return fourBoundingPlanes.Left;
            }
            else
            {
                return fourBoundingPlanes.Left;
            }
        }

        /// <summary>
        /// The three horizontal positions have negated directions and are right-aligned. The
        /// vertical ones are left-aligned.
        /// </summary>
        private static Dictionary<PositionType, TextAlignFlags> GetPossitionToTextAllign()
        {
            return new Dictionary<PositionType, TextAlignFlags>
            {
                { PositionType.Left, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Right, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.MiddleVertical, TextAlignFlags.TEF_ALIGN_LEFT },
                { PositionType.Bottom, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.Top, TextAlignFlags.TEF_ALIGN_RIGHT },
                { PositionType.MiddleHorizontal, TextAlignFlags.TEF_ALIGN_RIGHT }
            };
        }

        /// <summary>
        /// Horizontal positions use the negated right direction; vertical ones use the view's up
        /// direction unchanged.
        /// </summary>
        private static Dictionary<PositionType, XYZ> GetPossitionToTextNoteLineDirection(View view)
        {
            return new Dictionary<PositionType, XYZ>
            {
                { PositionType.Left, view.UpDirection },
                { PositionType.Right, view.UpDirection },
                { PositionType.MiddleVertical, view.UpDirection },
                { PositionType.Bottom, view.RightDirection.Negate() },
                { PositionType.Top, view.RightDirection.Negate() },
                { PositionType.MiddleHorizontal, view.RightDirection.Negate() }
            };
        }
    }
}
