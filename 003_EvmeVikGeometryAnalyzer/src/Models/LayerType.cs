namespace EvmeVik.GeometryAnalyzer.Models
{
    /// <summary>
    /// A side of a host: the exterior or interior face of a wall, the top (Finish2) or bottom
    /// (Finish1) face of a floor, ceiling or roof.
    /// </summary>
    public enum LayerType
    {
        Exterior,
        Interior,
        Finish1,
        Finish2,
        Wall_Exterior,
        Wall_Interior
    }
}
