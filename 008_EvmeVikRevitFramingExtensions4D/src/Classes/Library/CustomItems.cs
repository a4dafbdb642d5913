/*
 * Pairs a column caption, taken from a localized string by key, with a list of selectable items
 * that starts empty; both are settable.
 */
using System.Collections.Generic;
using Ac.Mui;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Library
{
    public class CustomItems
    {
        public string DisplayColumnCaption { get; set; } = Localization.GetString("globalCaptionCompanyCatalogName");
        public List<MultiSelectItemWithBrowseCommandModel> Items { get; set; } = new List<MultiSelectItemWithBrowseCommandModel>();
    }
}
