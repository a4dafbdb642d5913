using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Forms.SmartAssemblies.Priority
{
    /// <summary>
    /// The three sides of the main element (front, side, back, none chosen at first) and which of
    /// them common dimensioning shows.
    /// </summary>
    public class MainElementPriorities
    {
        [XmlIgnore]
        public ObservableCollectionWithItemChangeEvent<MainElementPriority> Priorities { get; set; } =
            new ObservableCollectionWithItemChangeEvent<MainElementPriority>
            {
                new MainElementPriority { Side = MainElementSide.Front },
                new MainElementPriority { Side = MainElementSide.Side },
                new MainElementPriority { Side = MainElementSide.Back }
            };

        /// <summary>
        /// Priorities as stored: read, it replaces the default sides (a collection property would
        /// be added to, giving every side twice).
        /// </summary>
        [XmlArray(nameof(Priorities))]
        public MainElementPriority[] StoredPriorities
        {
            get => Priorities.ToArray();
            set => Priorities = new ObservableCollectionWithItemChangeEvent<MainElementPriority>(value);
        }

        public bool Front() => IsSelected(MainElementSide.Front);

        public bool Side() => IsSelected(MainElementSide.Side);

        public bool Back() => IsSelected(MainElementSide.Back);

        private bool IsSelected(MainElementSide side)
        {
            return Priorities.Any(x => x.Side == side && x.IsSelected);
        }
    }
}
