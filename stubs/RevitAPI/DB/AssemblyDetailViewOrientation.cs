// Stand-in for the Revit API: the side an assembly view looks at the assembly from.
namespace Autodesk.Revit.DB
{
    public enum AssemblyDetailViewOrientation
    {
        ElevationTop,
        ElevationBottom,
        ElevationLeft,
        ElevationRight,
        ElevationFront,
        ElevationBack,
        DetailSectionA,
        DetailSectionB,
        HorizontalDetail,
    }
}
