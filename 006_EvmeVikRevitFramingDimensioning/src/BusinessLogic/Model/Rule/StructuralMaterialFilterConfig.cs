using Autodesk.Revit.DB.Structure;

namespace EvmeVik.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// The structural material a rule's elements must have; null measures every material.
    /// </summary>
    public class StructuralMaterialFilterConfig
    {
        public StructuralMaterialType? Material { get; set; }
    }
}
