using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Lets through members of frames: instances of the tool's category that a frame holds.
    /// </summary>
    public class StudSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is FamilyInstance
                && elem.Category != null
                && elem.Category.Id.IntegerValue == (int)GLOBAL_STATE.GetBuiltinCategoryOfTool()
                && WallAndFrames.FindByMember(elem.Document, elem.Id) != null;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
