using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Views.Tag;

/// <summary>
/// The tags drawn in a view by one tagging tool (named, e.g. "SmartViewTags"). Nothing else marks
/// which tool placed a tag, so every tag of the view counts.
/// </summary>
public class ViewTags
{
    private readonly List<IndependentTag> _tags;

    private ViewTags(List<IndependentTag> tags)
    {
        _tags = tags;
    }

    public static ViewTags GetViewTags(View view, string toolName)
    {
        return new ViewTags(new FilteredElementCollector(view.Document, view.Id).OwnedByView(view.Id).ToElements().OfType<IndependentTag>().ToList());
    }

    public void DeleteTags(Document doc)
    {
        DocumentUtils.Delete(_tags, doc);
        _tags.Clear();
    }
}
