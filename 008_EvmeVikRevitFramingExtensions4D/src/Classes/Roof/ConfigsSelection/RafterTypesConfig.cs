namespace EvmeVik.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection
{
    /// <summary>
    /// The member types a roof frame places for its girders and sleepers.
    /// </summary>
    public class RafterTypesConfig
    {
        public CommonTypeInfoBase GirderType { get; set; }

        public CommonTypeInfoBase SleeperType { get; set; }
    }
}
