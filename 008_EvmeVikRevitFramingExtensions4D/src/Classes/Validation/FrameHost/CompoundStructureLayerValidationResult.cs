using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Validation.FrameHost
{
    /// <summary>
    /// The result of checking one layer of a host's compound structure.
    /// </summary>
    public class CompoundStructureLayerValidationResult
    {
        public Element Element { get; set; }

        public bool IsValid { get; set; }
    }
}
