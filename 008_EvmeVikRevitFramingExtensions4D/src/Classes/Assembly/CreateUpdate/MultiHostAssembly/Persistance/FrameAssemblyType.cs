namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.Persistance
{
    /// <summary>
    /// What an assembly of framed hosts is built from: Frame, the members of the hosts' frames.
    /// </summary>
    public enum FrameAssemblyType
    {
        Frame,
    }
}
