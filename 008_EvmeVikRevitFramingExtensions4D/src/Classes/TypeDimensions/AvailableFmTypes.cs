namespace EvmeVik.Revit.FramingExtensions4D.Classes.TypeDimensions
{
    /// <summary>
    /// The member types a framing configuration can choose from.
    /// </summary>
    public class AvailableFmTypes
    {
    }
}
