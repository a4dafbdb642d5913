/*
 * Gives the base positioning strategy a layout with all horizontal positions on the Right plane.
 * Every direction runs forward: up for vertical positions on the Top plane, right for horizontal
 * ones. All text is left-aligned. Its plane choices, alignments and directions match
 * DefaultSmartDimesnionsTextNotePossitionStrategy entry for entry.
 */
using Autodesk.Revit.DB;
using EvmeVik.WorkshopDrawings.Model;
using System.Collections.Generic;
using EvmeVik.WorkshopDrawings.Features.TextNoteBlockPossition;

namespace EvmeVik.WorkshopDrawings.TextNote.TextNotePossition
{
    public class HorizontalTextNotesOnRightStrategy : TextNotePossitionStrategyBase
    {
        /// <summary>
        /// The view's directions are read once, here, when the direction map is built.
        /// </summary>
        public HorizontalTextNotesOnRightStrategy(View view, FourBoundingPlanes textNotePlacementBounds, FourBoundingPlanes elementBoundingPlanes)
            : base(
            textNotePlacementBounds,
            elementBoundingPlanes,
            GetPlaneByPossition,
            GetPossitionToTextAllign(),
            GetPossitionToTextNoteLineDirection(view))
        {

        }

        /// <summary>
        /// Left, Right and MiddleVertical take Top. Bottom, Top and any other position,
        /// MiddleHorizontal included, take Right.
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
        /// Every direction here is forward, so every position is left-aligned.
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
        /// none negated.
        /// </summary>
        private static Dictionary<PositionType, XYZ> GetPossitionToTextNoteLineDirection(View view)
        {
            return new Dictionary<PositionType, XYZ>
            {
                { PositionType.Left, view.UpDirection },
                { PositionType.Right, view.UpDirection },
                { PositionType.MiddleVertical, view.UpDirection },
                { PositionType.Bottom, view.RightDirection },
                { PositionType.Top, view.RightDirection },
                { PositionType.MiddleHorizontal, view.RightDirection }
            };
        }

    }
}
