namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    public static class ArrayFromTopBottomExtensions
    {
        /// <summary>
        /// True when the offsets are counted downwards from the upper member.
        /// </summary>
        public static bool IsFromTop(this ArrayFromTopBottom direction)
        {
            return direction == ArrayFromTopBottom.FromTop || direction == ArrayFromTopBottom.FromHigherElementInPairFromTop;
        }
    }
}
