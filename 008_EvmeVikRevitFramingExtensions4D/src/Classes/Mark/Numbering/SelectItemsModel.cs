using System.Collections.Generic;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Mark.Numbering
{
    /// <summary>
    /// A list of items the user checks, in the order they are applied.
    /// </summary>
    public class SelectItemsModel<T>
    {
        public List<SelectItemModel<T>> Items { get; set; } = new List<SelectItemModel<T>>();
    }
}
