namespace EvmeVik.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Further settings of the plates a block is set up for.
    /// </summary>
    public class PlateAdditionalSettings
    {
    }
}
