/*
 * Bundles the join settings: whether to join automatically, an insulation thickness taken from
 * configuration, and an intersection offset tolerance. The parameterless constructor leaves these
 * at false and zero.
 */
namespace EvmeVik.Revit.CutOpeningPro.DTOs
{
    public class JoineryData
    {
        public bool AutoJoin;
        public double InsulationThicknessByConfig;
        public double IntersectionOffsetTollerance;

        public JoineryData()
        {

        }
        public JoineryData(double insulationThicknessByConfiguration, double intersectionOffsetTollerance, bool autoJoin)
        {
            InsulationThicknessByConfig = insulationThicknessByConfiguration;
            IntersectionOffsetTollerance = intersectionOffsetTollerance;
            AutoJoin = autoJoin;
        }
    }
}
