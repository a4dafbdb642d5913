/*
 * Adds no members to the general settings wrapper it derives from, so all its behavior comes from
 * that base class.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TextNotes
{
    public class TextNoteGeneralSettingsViewModel : ModelWrappers.TextNote.TextNoteGeneralSettingsWrapper
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor and does no setup of its own.
        /// </summary>
        public TextNoteGeneralSettingsViewModel(WorkshopDrawings.TextNote.TextNoteGeneralSettings model,
            bool displayFullTextNoteSetting) : base(model, displayFullTextNoteSetting)
        {

        }
    }
}
