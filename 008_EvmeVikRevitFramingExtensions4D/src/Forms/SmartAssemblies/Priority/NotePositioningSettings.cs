/*
 * Holds six on/off options for dimension notes as bindable properties. Each setter stores its own
 * field through SetProperty of BindableBase, so a bound view can follow changes. No setter reads
 * or changes another flag, and all flags start false.
 */
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// How dimension notes are drawn: the sides underlined (only when underlines are on) and
    /// whether dimension corners are joined.
    /// </summary>
    public class NotePositioningSettings : BindableBase
    {
        /// <summary>
        /// This is the switch for underlining. The four side flags below keep their values whether
        /// it is on or off, so code reading them must check this flag too.
        /// </summary>
        private bool _putNoteUnderlines;
        private bool _noteUnderlineTop;
        private bool _noteUnderlineBottom;
        private bool _noteUnderlineLeft;
        private bool _noteUnderlineRight;
        private bool _joinDimensionCorners;

        public bool PutNoteUnderlines { get => _putNoteUnderlines; set => SetProperty(ref _putNoteUnderlines, value); }

        public bool NoteUnderlineTop { get => _noteUnderlineTop; set => SetProperty(ref _noteUnderlineTop, value); }

        public bool NoteUnderlineBottom { get => _noteUnderlineBottom; set => SetProperty(ref _noteUnderlineBottom, value); }

        public bool NoteUnderlineLeft { get => _noteUnderlineLeft; set => SetProperty(ref _noteUnderlineLeft, value); }

        public bool NoteUnderlineRight { get => _noteUnderlineRight; set => SetProperty(ref _noteUnderlineRight, value); }

        public bool JoinDimensionCorners { get => _joinDimensionCorners; set => SetProperty(ref _joinDimensionCorners, value); }
    }
}
