/*
 * Lists three kinds of connection between curves: None, AreEqual and Common.
 */
namespace EvmeVik.GeometryAnalyzer.Models
{
    public enum CurvesConnectionType
    {
        None,
        AreEqual,
        Common,
    }
}
