// Stand-in for the Revit API: an instance of a linked model placed in the host model.
namespace Autodesk.Revit.DB
{
    public class RevitLinkInstance : Instance
    {
        internal Document LinkDocument { get; set; }

        public Document GetLinkDocument() => LinkDocument;
    }
}
