using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Services.Search;

/// <summary>
/// Finds elements among the members of a frame.
/// </summary>
public static class SearchInFrameUtils
{
    /// <summary>
    /// True when the element is a member of the frame.
    /// </summary>
    public static bool IsFrameContainingElement(TotalFrame frame, Element element)
    {
        return frame.FrameBeamIds.Contains(element.Id);
    }

    /// <summary>
    /// The frame's stud or T join segment with that id; null for none.
    /// </summary>
    public static VerticalFrameSegment FindVerticalSegmentBySegmentUid(TotalFrame frame, Document doc, string segmentUid)
    {
        return frame.GetStudSegments(true).FirstOrDefault(x => x.UID == segmentUid);
    }
}
