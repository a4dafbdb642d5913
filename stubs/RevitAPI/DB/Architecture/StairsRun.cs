// Stand-in for the Revit API: a run of a stairs, with its walk path.
namespace Autodesk.Revit.DB.Architecture
{
    public class StairsRun : Element
    {
        internal CurveLoop Path { get; set; } = new CurveLoop();

        public CurveLoop GetStairsPath() => Path;
    }
}
