using System.ComponentModel;
using System.Xml.Serialization;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// Base of the smart detail rule settings: raises PropertyChanged, and after each change calls
    /// PropertyChangedMY, where derived settings keep their dependent flags and labels in step.
    /// LocationName mirrors the layout location of the rule's X axis.
    /// </summary>
    public class TypeElementData : INotifyPropertyChanged
    {
        private string _locationName = "";

        public event PropertyChangedEventHandler PropertyChanged;

        public TypeElementData()
        {
            PropertyChanged += (sender, e) => PropertyChangedMY(sender, e);
        }

        [XmlIgnore]
        public string LocationName
        {
            get => _locationName;
            set
            {
                _locationName = value;
                OnPropertyChanged("LocationName");
            }
        }

        public virtual void PropertyChangedMY(object sender, PropertyChangedEventArgs e)
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A memberwise copy whose changes reach its own PropertyChangedMY; the subscribers of this
        /// object are not carried over.
        /// </summary>
        public virtual object Clone()
        {
            var copy = (TypeElementData)MemberwiseClone();
            copy.PropertyChanged = (sender, e) => copy.PropertyChangedMY(sender, e);
            return copy;
        }
    }
}
