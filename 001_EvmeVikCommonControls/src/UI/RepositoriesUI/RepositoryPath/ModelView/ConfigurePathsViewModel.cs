using System;
using System.Windows.Input;
using EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;

namespace EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView
{
    /// <summary>
    /// Edits the configuration paths of a repository: Config is loaded once, and SaveCommand
    /// writes it back and then calls the optional onSaved.
    /// </summary>
    public class ConfigurePathsViewModel : BindableBase
    {
        private readonly IRepository<ConfigurationPathConfig> _repository;
        private readonly Action<ConfigurationPathConfig> _onSaved;

        public ConfigurePathsViewModel(IRepository<ConfigurationPathConfig> repository, Action<ConfigurationPathConfig> onSaved)
        {
            _repository = repository;
            _onSaved = onSaved;
            Config = repository.Load();
            SaveCommand = new RelayCommand(param => Save());
        }

        public ConfigurationPathConfig Config { get; private set; }

        public ICommand SaveCommand { get; private set; }

        private void Save()
        {
            _repository.Save(Config);
            _onSaved?.Invoke(Config);
        }
    }
}
