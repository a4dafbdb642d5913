using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Sheathing
{
    /// <summary>
    /// Gives a division the gap and the division profile of the sheathing layout, for vertical or
    /// for horizontal lines.
    /// </summary>
    public static class PartSplittingUtils
    {
        public static void SetVerticalGapAndDivisionProfile(PartMaker partMaker, SheathingLayout sheathingLayout)
        {
            SetGapAndDivisionProfile(partMaker, sheathingLayout.VerticalGap, sheathingLayout.GetVerticalDivisionSymbol());
        }

        public static void SetHorizontalGapAndDivisionProfile(PartMaker partMaker, SheathingLayout sheathingLayout)
        {
            SetGapAndDivisionProfile(partMaker, sheathingLayout.HorizontalGap, sheathingLayout.GetHorizontalDivisionSymbol());
        }

        /// <summary>
        /// A division without a profile keeps its straight cut; the gap is set either way.
        /// </summary>
        private static void SetGapAndDivisionProfile(PartMaker partMaker, double gap, ElementType profile)
        {
            if (partMaker == null)
                return;

            var method = PartUtils.GetPartMakerMethodToDivideVolumeFW(partMaker.Document, partMaker.Id);
            method.DivisionGap = gap;
            if (profile != null && profile.Id != ElementId.InvalidElementId)
                method.ProfileType = profile.Id;
        }
    }
}
