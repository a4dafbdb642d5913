namespace EvmeVik.Revit.FramingExtensions4D.Classes.Split
{
    /// <summary>
    /// Splitting of plates where frames join.
    /// </summary>
    public class PlateSplitFromFrameEnds
    {
        /// <summary>
        /// The split options of one frame join.
        /// </summary>
        public class FrameJoinSplitData
        {
            public SplitMode SplitType { get; set; }

            public LengthenShortenByConnectedLayerWidth LengthenShortenByConnectedLayer { get; set; }

            /// <summary>
            /// The stud the plates are split at, counted from the join; 0 for none.
            /// </summary>
            public int SplitAtStudPossition { get; set; }
        }
    }
}
