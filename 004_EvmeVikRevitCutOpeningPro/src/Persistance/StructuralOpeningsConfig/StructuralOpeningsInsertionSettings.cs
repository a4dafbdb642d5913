namespace EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig
{
    /// <summary>
    /// Which walls take structural openings: with OnlyStructuralWalls, walls whose "Structural" parameter is off are
    /// left out.
    /// </summary>
    public class StructuralOpeningsInsertionSettings
    {
        public bool OnlyStructuralWalls { get; set; }
    }
}
