namespace EvmeVik.Revit.FramingExtensions4D.Classes.Parts.PartAnalysis.CncNailing
{
    /// <summary>
    /// How the values of a nailing config item are meant: a length, a length or a line position
    /// (DoubleOrString), a whole number, or a switch (0 or 1).
    /// </summary>
    public enum StorageEnum
    {
        Double,
        DoubleOrString,
        Integer,
        Boolean,
    }
}
