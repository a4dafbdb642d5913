namespace EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig
{
    /// <summary>
    /// Whether a structural opening is extended down to the base of its structural wall.
    /// </summary>
    public class StructuralOpeningsExpansionSettings
    {
        public bool ExtendOpeningToStructuralWallsBase { get; set; }
    }
}
