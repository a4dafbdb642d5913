/*
 * Settings for dimensioning an element against its nearest neighbour: which side and direction to
 * search, which built-in categories count as neighbours, the view orientations used, and how far
 * to search. The constructor replaces the base class's dimension sides with LeftByMeasure and
 * TopByMeasure and sets NearestMeasureSide to Left. The category list starts empty rather than
 * null, both view types default to Horizontal, and SearchingDistance defaults to 1.
 */
using System.Collections.Generic;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Enumerations;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule.Enumerations;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    public class NearestElementMeasurementDetails : MeasurementDetailsBase
    {
        #region Fields

        public SearchForNearestSide MeasureNearestSide;
        public SearchForNearestDirection SearchForForNearestSide;
        public MeasureSide NearestMeasureSide { get; set; }

        #endregion

        public List<Autodesk.Revit.DB.BuiltInCategory> SearchForNearCategories { get; set; } = new List<Autodesk.Revit.DB.BuiltInCategory>();
        public ElementViewType MeasureElementViewType = ElementViewType.Horizontal;

        public ElementViewType SearchForNearestViewType = ElementViewType.Horizontal;
        public double SearchingDistance { get; set; } = 1;

        public NearestElementMeasurementDetails()
        {
            VerticalDimensionSide = HorizontalDirection.LeftByMeasure;
            HorizontalDimensionSide = VerticalDirection.TopByMeasure;
            NearestMeasureSide = MeasureSide.Left;
        }
    }
}
