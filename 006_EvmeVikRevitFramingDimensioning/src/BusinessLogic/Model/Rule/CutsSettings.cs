namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// Whether the cuts of an element measured by itself are dimensioned too.
    /// </summary>
    public class CutsSettings
    {
    }
}
