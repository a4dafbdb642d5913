using System.Linq;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering
{
    /// <summary>
    /// The checked options of a numbering setup.
    /// </summary>
    public class SortAndNumberingOptions : SelectItemsModel<SortAndNumberingType>
    {
        /// <summary>
        /// Keeps each option once (its first entry) and puts them in the options' order.
        /// </summary>
        public void FixItemsSort()
        {
            Items = Items.Where(x => x != null)
                .GroupBy(x => x.Item)
                .Select(x => x.First())
                .OrderBy(x => x.Item)
                .ToList();
        }
    }
}
