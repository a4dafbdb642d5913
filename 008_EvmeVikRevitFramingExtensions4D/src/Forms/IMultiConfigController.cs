namespace EvmeVik.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// What the configuration window offers over several configurations: choosing one, saving it
    /// under another name, renaming and deleting it.
    /// </summary>
    public interface IMultiConfigController
    {
    }
}
