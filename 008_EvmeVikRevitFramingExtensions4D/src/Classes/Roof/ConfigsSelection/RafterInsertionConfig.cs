namespace EvmeVik.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection
{
    /// <summary>
    /// The configuration rafters of a roof are inserted with.
    /// </summary>
    public class RafterInsertionConfig
    {
        public RafterTypesConfig Config { get; set; }
    }
}
