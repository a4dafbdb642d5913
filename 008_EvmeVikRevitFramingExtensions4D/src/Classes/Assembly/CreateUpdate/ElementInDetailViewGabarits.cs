using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    /// <summary>
    /// Where the element a detail view shows lies in that view: the centre its callout and crop
    /// box are placed around.
    /// </summary>
    public class ElementInDetailViewGabarits
    {
        public XYZ Origin { get; set; }
    }
}
