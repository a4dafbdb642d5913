using System;
using System.Linq;
using System.Xml.Serialization;
using EvmeVik.Revit.WPFStyles.ObservableCollections;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly.Model
{
    /// <summary>
    /// How workshop views are named: the parts offered (AvailableItems), the parts chosen in their
    /// order (SelectedItems) and the separator between them. By default a view is named
    /// "element mark - view name".
    /// </summary>
    public class DetailViewNameModel
    {
        public TrulyObservableCollection<DetailViewNameParameterItem> AvailableItems { get; set; } =
            new TrulyObservableCollection<DetailViewNameParameterItem>(Enum.GetValues(typeof(DetailViewNameParameterItemType))
                .Cast<DetailViewNameParameterItemType>().Select(x => new DetailViewNameParameterItem(x)));

        [XmlIgnore]
        public TrulyObservableCollection<DetailViewNameParameterItem> SelectedItems { get; set; } =
            new TrulyObservableCollection<DetailViewNameParameterItem>
            {
                new DetailViewNameParameterItem(DetailViewNameParameterItemType.ElementMark),
                new DetailViewNameParameterItem(DetailViewNameParameterItemType.ViewName),
            };

        /// <summary>
        /// SelectedItems as the file keeps them: XmlSerializer sets an array whole, where it would
        /// add the file's parts to the default ones of a collection.
        /// </summary>
        [XmlArray(nameof(SelectedItems))]
        public DetailViewNameParameterItem[] SelectedItemsInFile
        {
            get => SelectedItems.ToArray();
            set => SelectedItems = new TrulyObservableCollection<DetailViewNameParameterItem>(value);
        }

        public string Separator { get; set; } = " - ";

        /// <summary>
        /// Drops the chosen parts that are no longer offered.
        /// </summary>
        public void SynchronizeSelectedWithAvailabale()
        {
            for (int i = SelectedItems.Count - 1; i >= 0; i--)
            {
                if (AvailableItems.All(x => x.Parameter != SelectedItems[i].Parameter))
                {
                    SelectedItems.RemoveAt(i);
                }
            }
        }
    }
}
