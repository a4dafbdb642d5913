using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.Model;
using EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.View;
using EvmeVik.Utilities;
using Ac.Mui;
using System.Linq;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// Per-connection options for a part: extension, gap, a split position and build-in-place
    /// flags. A split by stud number takes precedence over a split by offset from the end.
    /// </summary>
    public class PartConnectionSettings : UiGroupCaption
    {
        /// <summary>
        /// The split at stud possition. If the number is higher then the maximum number of studs it will be splitted at the center ot take precedence over offset from end.
        /// </summary>
        private int _splitAtStudPossition;

        [XmlIgnore]
        public string DisplayName
        {  get; set; } = "";

        public PartConnectionSettings()
        {
           

        }

        public double PartExtension
        {
            get; set;
        }

        public int SplitAtStudPossition
        {
            get
            {
                return _splitAtStudPossition;
            }
            set
            {
                // Changing the stud position also notifies IsSplitWithOffsetFromEndEnabled,
                // because that flag is derived from this value and the view would otherwise keep a
                // stale enabled state.
                _splitAtStudPossition = value;
                OnPropertyChanged("IsSplitWithOffsetFromEndEnabled");
            }

           
        }

        public double Gap 
        {
            get; set;
        }

        public bool BuildInPlace
        {
            get; set;
        }


        public bool ConnectToLinkedWall
        {
            get; set;
        }

        public bool Excluded
        {
            get; set;
        }


        /// <summary>
        /// Indicates at which point split needs to occur counting from the FramingElement (mostly wall) End and POINTING INSIDE/ALONG the FramingElement Direction.
        /// </summary>
        public double SplitWithOffsetFromEnd
        {
            get; set;
        }

        /// <summary>
        /// The offset field is enabled only while no stud number is set, so a stud number of 0
        /// means "not split by stud".
        /// </summary>
        public bool IsSplitWithOffsetFromEndEnabled
        {
            get
            {
                return !HasPreDefinedSplitPositionByStudNumber();
            }

        }

        public bool HasPreDefinedSplitPositionByStudNumberOrOffset()
        {
            return HasPreDefinedSplitPositionByStudNumber() || HasPreDefinedSplitPositionWithOffsetFromEnd();
        }

        public bool HasPreDefinedSplitPositionByStudNumber()
        {
            return SplitAtStudPossition != 0;
        }

        public bool HasPreDefinedSplitPositionWithOffsetFromEnd()
        {
            // An offset counts only when no stud number is set and the offset is strictly greater
            // than zero. For example, a stud number of 3 with an offset of 500 is treated as a
            // stud split.
            return !HasPreDefinedSplitPositionByStudNumber() && DoubleUtilities.IsMoreAndNotEqual(SplitWithOffsetFromEnd, 0);
        }
    }
}
