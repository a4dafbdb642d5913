// Stand-in for the Revit API: the element that divides parts (by curves on a sketch plane).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class PartMaker : Element
    {
        internal ICollection<ElementId> DividedIds { get; set; } = new List<ElementId>();
        internal IList<Curve> Curves { get; set; } = new List<Curve>();
        internal PartMakerMethodToDivideVolumes DivideVolumes { get; } = new PartMakerMethodToDivideVolumes();
    }
}
