// Stand-in for the Revit API: a drawing sheet.
namespace Autodesk.Revit.DB
{
    public class ViewSheet : View
    {
        public string SheetNumber { get; set; } = "";
    }
}
