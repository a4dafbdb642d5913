using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Split.Strategies.PartIntersections
{
    /// <summary>
    /// Whether a line divides a part.
    /// </summary>
    public interface IIntersectionCheck
    {
        bool Intersects(Line line);
    }
}
