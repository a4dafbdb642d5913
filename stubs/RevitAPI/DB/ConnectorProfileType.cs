// Stand-in for the Revit API: the shape of a connector.
namespace Autodesk.Revit.DB
{
    public enum ConnectorProfileType
    {
        Invalid = -1,
        Round,
        Rectangular,
        Oval,
    }
}
