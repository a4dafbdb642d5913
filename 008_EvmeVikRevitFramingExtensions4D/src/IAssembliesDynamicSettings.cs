namespace EvmeVik.Revit.FramingExtensions4D
{
    /// <summary>
    /// Takes changed assembly update settings (or a document to apply them to) into the running
    /// tool's dynamic assembly updates; a tool registers one in GLOBAL_STATE.
    /// </summary>
    public interface IAssembliesDynamicSettings
    {
        void ApplyDynamicSettings(object settingsOrDocument);
    }
}
