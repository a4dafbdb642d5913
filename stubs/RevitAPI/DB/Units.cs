// Stand-in for the Revit API: the units a document shows values in (here only its unit system).
namespace Autodesk.Revit.DB
{
    public class Units
    {
        internal Units(DisplayUnit displayUnitSystem)
        {
            DisplayUnitSystem = displayUnitSystem;
        }

        internal DisplayUnit DisplayUnitSystem { get; }
    }
}
