using System.Collections.Generic;
using EvmeVik.Common.Model;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using EvmeVik.Revit.WPFStyles.Base;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels.TextNotes
{
    /// <summary>
    /// The text note settings of a rule and the text note types of the document.
    /// </summary>
    public class MainTextNoteSettingsViewModel : BindableBase
    {
        private MainTextNoteSettings _settings;

        public MainTextNoteSettingsViewModel(IGetRepositoryWithMaybe<DisplayModel> textNoteTypesRepository)
        {
            TextNoteTypes = textNoteTypesRepository.Get();
        }

        public List<DisplayModel> TextNoteTypes { get; }

        public MainTextNoteSettings Settings
        {
            get => _settings;
            private set => SetProperty(ref _settings, value);
        }

        public void ConfigurationChanged(MainTextNoteSettings settings)
        {
            Settings = settings;
        }
    }
}
