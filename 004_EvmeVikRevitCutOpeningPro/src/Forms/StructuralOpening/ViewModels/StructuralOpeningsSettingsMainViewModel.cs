/*
 * Holds the structural openings settings for a settings window to bind to. The constructor loads
 * them from the repository, and the save command hands the same object back to it.
 */
using System.Windows.Input;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpening.ViewModels
{
    /// <summary>
    /// Edits the structural openings settings of the document's user: Settings is loaded once,
    /// and SaveCommand writes it back.
    /// </summary>
    public class StructuralOpeningsSettingsMainViewModel : BindableBase
    {
        private readonly IRepository<StructuralOpeningsSettings> _repository;

        public StructuralOpeningsSettingsMainViewModel(DocumentContainer documentContainer, IRepository<StructuralOpeningsSettings> repository)
        {
            DocumentContainer = documentContainer;
            _repository = repository;
            Settings = repository.Load();
            // The command parameter is ignored. Edits made through bindings change the loaded
            // object in place, and they are persisted only when this command runs.
            SaveCommand = new RelayCommand(param => _repository.Save(Settings));
        }

        public DocumentContainer DocumentContainer { get; }

        public StructuralOpeningsSettings Settings { get; }

        public ICommand SaveCommand { get; }
    }
}
