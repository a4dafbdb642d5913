using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers
{
    /// <summary>
    /// Shows a configuration model to the screens; setters write through to the model and raise
    /// PropertyChanged.
    /// </summary>
    public abstract class ModelWrapper<T> : INotifyPropertyChanged
    {
        protected ModelWrapper(T model)
        {
            Model = model;
        }

        public T Model { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
