using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules
{
    /// <summary>
    /// Base of the saved marking rules: holds the change notification the rules' views bind to.
    /// </summary>
    public abstract class NamingRule : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
