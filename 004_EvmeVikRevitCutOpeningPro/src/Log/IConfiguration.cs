namespace EvmeVik.Revit.CutOpeningPro.Log;

/// <summary>
/// Marks a configuration whose settings the cut opening log writes out.
/// </summary>
public interface IConfiguration
{
}
