/*
 * Enumerates the two marking info kinds, Beam and Dummy.
 */
namespace EvmeVik.GeometryAnalyzer.Models
{
    public enum MarkingInfoType
    {
        Beam,
        Dummy
    }
}
