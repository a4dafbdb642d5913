namespace EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig
{
    /// <summary>
    /// Automatic joining of structural openings closer than AutoJoinDistance, and whether door
    /// and window openings may be joined together.
    /// </summary>
    public class StructuralOpeningsJoinerySettings
    {
        public bool AutoJoinStructuralOpenings { get; set; }

        public bool AllowJoinBetweenDoorAndWindowOpenings { get; set; }

        public double AutoJoinDistance { get; set; }
    }
}
