namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.Sheathing
{
    /// <summary>
    /// The joins of a part at its start and end, handed on with the connection settings when the
    /// pieces of a split part get their build-in-place flags.
    /// </summary>
    public class PartJoinInfo
    {
    }
}
