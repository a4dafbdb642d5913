/*
 * Filter that accepts an item when its ToString text equals a fixed criterion, ignoring case under
 * the invariant culture.
 */
using System;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingDimensioning.Common.Searching.Filters
{
    public class TextEqualFilter : IFilter
    {
        private string _criteria;
        
        public string Name { get; set; }
        public string Guid { get; set; }
        public TextEqualFilter(string criteria)
        {
            // A null criterion is refused at construction, so every later comparison has a
            // criterion string to compare against.
            if (criteria == null)
                throw new ArgumentNullException(nameof(criteria));
            _criteria = criteria ?? string.Empty;
        }

        public bool Belongs(object item)
        {
            // A null item is compared as empty text instead of throwing.
            string itemName = string.Empty;
            if(item !=null)
                itemName = item.ToString();
            return _criteria.Equals(itemName, StringComparison.InvariantCultureIgnoreCase);
        }

        public void Reset()
        {
         
        }
    }
}
