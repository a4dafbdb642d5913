/*
 * Holds a default configuration made of a collection of type-and-gauge entries plus an
 * AvailableFmTypes instance. Each FmTypeAndLevelItem can raise PropertyChanged for the collection
 * type in use, which is named as reporting changes to its items.
 */
using EvmeVik.Revit.FramingExtensions4D.Classes.TypeDimensions;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    public class FmTypeAndLevels :System.ComponentModel.INotifyPropertyChanged
    {
        ObservableCollectionWithItemChangeEvent<FmTypeAndLevelItem> items = new ObservableCollectionWithItemChangeEvent<FmTypeAndLevelItem>();
        public ObservableCollectionWithItemChangeEvent<FmTypeAndLevelItem> Items { get => items; set => items = value; }

        AvailableFmTypes availableTypes = new AvailableFmTypes();
        public AvailableFmTypes AvailableTypes { get => availableTypes; set => availableTypes = value; }

        /// <summary>
        /// Seeds the list so that a new configuration starts with one entry, gauge 30 and type 33,
        /// rather than empty.
        /// </summary>
        public FmTypeAndLevels()
        {
            FmTypeAndLevelItem item = new FmTypeAndLevelItem()
            {
                FM_Gauge = 30,
                FM_Type = 33
            };
            this.items.Add(item);
        }



        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

    }

    public class FmTypeAndLevelItem : System.ComponentModel.INotifyPropertyChanged
    {
        double fM_Type;
        double fM_Gauge;
        /// <summary>
        /// Only FM_Type raises PropertyChanged, so listeners see type edits but no gauge edits.
        /// </summary>
        public double FM_Type { get => fM_Type; set { fM_Type = value; this.OnPropertyChanged("FM_Type"); } }
        public double FM_Gauge { get => fM_Gauge; set => fM_Gauge = value; }

        public FmTypeAndLevelItem() { }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
