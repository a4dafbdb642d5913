namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingMissingTypes.FixTypes
{
    /// <summary>
    /// A repair item: the UID of the type it stands for, and a refresh of its type data from the
    /// document after the type was loaded or built.
    /// </summary>
    public interface ITypeUIDAndUpdate
    {
        string TypeUID { get; set; }

        void Update(Autodesk.Revit.DB.Document doc);
    }
}
