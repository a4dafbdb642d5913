using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Repository.Repositories.Implementations;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Utilities;
using EvmeVik.Utilities.SerializationUtils;

namespace EvmeVik.CommonControls.UI.RepositoriesUI.RepositoryPath.Model
{
    /// <summary>
    /// Where a tool's configuration files are looked up: a personal folder and up to seven shared
    /// folders, each with a flag that makes it active. GetPath gives the first active folder that
    /// exists. Kept as XML (FileName) in the folder given to GetSettings, or in the file given to
    /// ConstructRepository.
    /// </summary>
    public class ConfigurationPathConfig : BindableBase
    {
        /// <summary>
        /// Name of the settings file that GetSettings reads and Persist writes.
        /// </summary>
        public const string FileName = "ConfigurationsPathSettings.xml";

        private bool _personal;
        private string _personalPath;
        private bool _shared;
        private string _sharedPath;
        private bool _shared1;
        private string _sharedPath1;
        private bool _shared2;
        private string _sharedPath2;
        private bool _shared3;
        private string _sharedPath3;
        private bool _shared4;
        private string _sharedPath4;
        private bool _shared5;
        private string _sharedPath5;
        private bool _shared6;
        private string _sharedPath6;

        private string _settingsLocation;

        public bool Personal { get { return _personal; } set { SetLocationFlag(ref _personal, value); } }
        public string PersonalPath { get { return _personalPath; } set { SetProperty(ref _personalPath, value); } }
        public bool Shared { get { return _shared; } set { SetLocationFlag(ref _shared, value); } }
        public string SharedPath { get { return _sharedPath; } set { SetProperty(ref _sharedPath, value); } }
        public bool Shared1 { get { return _shared1; } set { SetLocationFlag(ref _shared1, value); } }
        public string SharedPath1 { get { return _sharedPath1; } set { SetProperty(ref _sharedPath1, value); } }
        public bool Shared2 { get { return _shared2; } set { SetLocationFlag(ref _shared2, value); } }
        public string SharedPath2 { get { return _sharedPath2; } set { SetProperty(ref _sharedPath2, value); } }
        public bool Shared3 { get { return _shared3; } set { SetLocationFlag(ref _shared3, value); } }
        public string SharedPath3 { get { return _sharedPath3; } set { SetProperty(ref _sharedPath3, value); } }
        public bool Shared4 { get { return _shared4; } set { SetLocationFlag(ref _shared4, value); } }
        public string SharedPath4 { get { return _sharedPath4; } set { SetProperty(ref _sharedPath4, value); } }
        public bool Shared5 { get { return _shared5; } set { SetLocationFlag(ref _shared5, value); } }
        public string SharedPath5 { get { return _sharedPath5; } set { SetProperty(ref _sharedPath5, value); } }
        public bool Shared6 { get { return _shared6; } set { SetLocationFlag(ref _shared6, value); } }
        public string SharedPath6 { get { return _sharedPath6; } set { SetProperty(ref _sharedPath6, value); } }

        /// <summary>
        /// When false, at most one location is active: turning one on turns the others off.
        /// Set by GetSettings; not stored.
        /// </summary>
        [XmlIgnore]
        public bool MultipleConfigurations { get; set; } = true;

        /// <summary>
        /// The first active location whose folder exists, in the order Personal, Shared,
        /// Shared1..Shared6; null when there is none.
        /// </summary>
        public string GetPath()
        {
            return Locations()
                .Where(x => x.IsActive() && !string.IsNullOrWhiteSpace(x.GetPath()) && Directory.Exists(x.GetPath()))
                .Select(x => x.GetPath())
                .FirstOrDefault();
        }

        public void SetAllPathToFalse()
        {
            foreach (var location in Locations())
                location.SetActive(false);
        }

        /// <summary>
        /// Activates the location that already holds path (the same folder, whatever the case or
        /// trailing separator). False when no location holds it.
        /// </summary>
        public bool ActivateIfPathExists(string path)
        {
            var location = Locations().FirstOrDefault(x => IsSameFolder(x.GetPath(), path));
            if (location == null)
                return false;
            location.SetActive(true);
            return true;
        }

        /// <summary>
        /// Puts path into the first location without a path and activates it. False when every
        /// location already has a path.
        /// </summary>
        public bool SetFirstBlank(string path)
        {
            var location = Locations().FirstOrDefault(x => string.IsNullOrWhiteSpace(x.GetPath()));
            if (location == null)
                return false;
            location.SetPath(path);
            location.SetActive(true);
            return true;
        }

        /// <summary>
        /// Saves the settings as FileName in the folder settingsLocation, or, when it is null, in
        /// the folder they were read from by GetSettings.
        /// </summary>
        public void Persist(string settingsLocation)
        {
            string folder = settingsLocation ?? _settingsLocation;
            if (string.IsNullOrWhiteSpace(folder))
                throw new InvalidOperationException("No location to save the configuration paths in.");
            Directory.CreateDirectory(folder);
            Serializer.SerializeXml(this, Path.Combine(folder, FileName));
        }

        /// <summary>
        /// Reads the settings kept in the folder pathsConfigLocation. Without a readable file the
        /// personal location initialPathsConfig is the one active location.
        /// </summary>
        public static ConfigurationPathConfig GetSettings(bool multipleConfigurations, string initialPathsConfig, string pathsConfigLocation)
        {
            var repository = new XmlFileRepository<ConfigurationPathConfig>(Path.Combine(pathsConfigLocation, FileName),
                () => CreateDefault(initialPathsConfig));
            ConfigurationPathConfig config = repository.Load();
            config.MultipleConfigurations = multipleConfigurations;
            config._settingsLocation = pathsConfigLocation;
            return config;
        }

        /// <summary>
        /// The repository of the settings file fileName. Without a readable file the personal
        /// location personalPath is the one active location.
        /// </summary>
        public static IRepository<ConfigurationPathConfig> ConstructRepository(string fileName, string personalPath)
        {
            return new XmlFileRepository<ConfigurationPathConfig>(fileName, () => CreateDefault(personalPath));
        }

        private static ConfigurationPathConfig CreateDefault(string personalPath)
        {
            return new ConfigurationPathConfig { Personal = true, PersonalPath = personalPath };
        }

        private void SetLocationFlag(ref bool storage, bool value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (value && !MultipleConfigurations)
            {
                foreach (var location in Locations().Where(x => x.Name != propertyName))
                    location.SetActive(false);
            }
            SetProperty(ref storage, value, propertyName);
        }

        private static bool IsSameFolder(string a, string b)
        {
            if (string.IsNullOrWhiteSpace(a) || string.IsNullOrWhiteSpace(b))
                return false;
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            return string.Equals(a.Trim().TrimEnd(separators), b.Trim().TrimEnd(separators), StringComparison.OrdinalIgnoreCase);
        }

        private IEnumerable<Location> Locations()
        {
            yield return new Location(nameof(Personal), () => Personal, v => Personal = v, () => PersonalPath, v => PersonalPath = v);
            yield return new Location(nameof(Shared), () => Shared, v => Shared = v, () => SharedPath, v => SharedPath = v);
            yield return new Location(nameof(Shared1), () => Shared1, v => Shared1 = v, () => SharedPath1, v => SharedPath1 = v);
            yield return new Location(nameof(Shared2), () => Shared2, v => Shared2 = v, () => SharedPath2, v => SharedPath2 = v);
            yield return new Location(nameof(Shared3), () => Shared3, v => Shared3 = v, () => SharedPath3, v => SharedPath3 = v);
            yield return new Location(nameof(Shared4), () => Shared4, v => Shared4 = v, () => SharedPath4, v => SharedPath4 = v);
            yield return new Location(nameof(Shared5), () => Shared5, v => Shared5 = v, () => SharedPath5, v => SharedPath5 = v);
            yield return new Location(nameof(Shared6), () => Shared6, v => Shared6 = v, () => SharedPath6, v => SharedPath6 = v);
        }

        /// <summary>
        /// One location: its active flag and its folder.
        /// </summary>
        private class Location
        {
            public Location(string name, Func<bool> isActive, Action<bool> setActive, Func<string> getPath, Action<string> setPath)
            {
                Name = name;
                IsActive = isActive;
                SetActive = setActive;
                GetPath = getPath;
                SetPath = setPath;
            }

            public string Name { get; }
            public Func<bool> IsActive { get; }
            public Action<bool> SetActive { get; }
            public Func<string> GetPath { get; }
            public Action<string> SetPath { get; }
        }
    }
}
