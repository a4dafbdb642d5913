using Autodesk.Revit.DB;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.GlobalParameters;

/// <summary>
/// The profile shape numbers a cutting element keeps in ProfileShape: the connector profile type
/// as a number.
/// </summary>
public static class ProfileShape
{
    public const int Round = (int)ConnectorProfileType.Round;

    public const int Rectangular = (int)ConnectorProfileType.Rectangular;
}
