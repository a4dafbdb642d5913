using EvmeVik.Common.Model;
using EvmeVik.WorkshopDrawings.TextNote;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers.TextNote
{
    /// <summary>
    /// The general text note settings of a rule; the flag says whether they are shown in full.
    /// </summary>
    public class TextNoteGeneralSettingsWrapper : ModelWrapper<TextNoteGeneralSettings>
    {
        public TextNoteGeneralSettingsWrapper(TextNoteGeneralSettings model, bool displayFullTextNoteSetting) : base(model)
        {
            DisplayFullTextNoteSetting = displayFullTextNoteSetting;
        }

        public bool DisplayFullTextNoteSetting { get; }

        public DisplayModel TextNoteType
        {
            get => Model.TextNoteType;
            set
            {
                Model.TextNoteType = value;
                OnPropertyChanged();
            }
        }
    }
}
