/*
 * Holds one template-file entry whose path a bound view can edit, serialize to XML and change
 * through a browse command. Browse lazily builds a command that calls BrowseForFile, which asks
 * xxUtils for a path, runs it through the optional validator set by SetPathValidator, and stores
 * it in FullPath, raising PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

using EvmeVik.Revit.FramingExtensions4D.Forms.Repository.Implementations;
using EvmeVik.Revit.WPFStyles.Base;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    public class ConfigureRevitTemplateFilesConfigItem : INotifyPropertyChanged
    {
        private ICommand _browse;

        public string FullPath
        {
            get { return _fullPath; }
            // Raises PropertyChanged on every assignment, even if the value is unchanged.
            set
            {
                _fullPath = value;
                OnPropertyChanged(nameof(FullPath));
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Title and Browse are excluded from XML; FullPath and IsSelected are serialized.
        /// </summary>
        [XmlIgnore]
        public string Title { get; set; }

        [XmlIgnore]
        public ICommand Browse
        {
            get
            {
                // Built on first read and reused afterwards; the setter can replace it.
                if (_browse == null)
                {
                    _browse = new RelayCommandWithRS(
                        param => BrowseForFile(),
                        param => true);
                }
                return _browse;
            }
            set => _browse = value;
        }

        private void BrowseForFile()
        {
            try
            {
                string path = xxUtils.BrowseForFile(FullPath);
                // A null result leaves FullPath unchanged; any exception is caught with no change.
                if (path != null)
                {
                    // Without a validator every non-null path is stored; a validator returning
                    // false drops the choice.
                    if (_validator != null)
                    {
                        if (_validator(path))
                        {
                            FullPath = path;
                        }
                    }
                    else
                    {
                        FullPath = path;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public ConfigureRevitTemplateFilesConfigItem()
        {

        }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _fullPath = "";

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        Func<string, bool> _validator;
        /// <summary>
        /// Replaces any earlier validator; passing null makes every path accepted again.
        /// </summary>
        public void SetPathValidator(Func<string, bool> validator)
        {
            _validator = validator;
        }
    }


}
