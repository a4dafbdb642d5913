/*
 * Settings for overall dimensions: which totals to draw, which side they go on, their dimension
 * types and their text notes. The constructor enables the vertical and horizontal totals, leaves
 * diagonal off, and puts the horizontal total on top and the vertical total on the right. It also
 * creates empty DisplayModel and TextNoteText objects so that none starts null.
 * MeasureConfigurationRefreshDimensionTypesHelper.Refresh later replaces the three dimension-type
 * models with types found in the document.
 */
using EvmeVik.Common.Model;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.WorkshopDrawings.TextNote;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class TotalMeasureDetails
    {
        public TotalMeasureDetails()
        {
            HorizontalTotalDimensionSide = VerticalDirection.Top;
            VerticalTotalDimensionSide = HorizontalDirection.Right;
            HorizontalDimensionType = new DisplayModel();
            VerticalDimensionType = new DisplayModel();
            DiagonalDimensionType = new DisplayModel();
            MeasureVerticalTotal = true;
            MeasureHorizontalTotal = true;
            HorizontalTextNote = new TextNoteText();
            VerticalTextNote = new TextNoteText();
        }

        public bool MeasureVerticalTotal { get; set; }
        public bool MeasureHorizontalTotal { get; set; }
        public bool MeasureDiagonalTotal { get; set; }


        public bool MeasureElementsFromLinkedModels { get; set; }

        public bool MoveOutIntersectedDimensionText { get; set; }

        /// <summary>
        /// A horizontal total is placed above or below the element, so its side is a
        /// VerticalDirection. The vertical total's side is a HorizontalDirection.
        /// </summary>
        public VerticalDirection HorizontalTotalDimensionSide { get; set; }
        public HorizontalDirection VerticalTotalDimensionSide { get; set; }
        public DisplayModel HorizontalDimensionType { get; set; }
        public DisplayModel VerticalDimensionType { get; set; }
        public DisplayModel DiagonalDimensionType { get; set; }

        public TextNoteText HorizontalTextNote { get; set; }

        public TextNoteText VerticalTextNote { get; set; }
    }
}
