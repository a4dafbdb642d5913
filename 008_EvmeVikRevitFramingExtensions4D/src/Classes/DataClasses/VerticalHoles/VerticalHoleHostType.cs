namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VerticalHoles
{
    /// <summary>
    /// The member a vertical hole is drilled in.
    /// </summary>
    public enum VerticalHoleHostType
    {
        Plate,
        Stud,
    }
}
