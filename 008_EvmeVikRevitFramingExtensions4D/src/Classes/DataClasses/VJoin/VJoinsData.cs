namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VJoin
{
    /// <summary>
    /// Joint data for one end of a member.
    /// </summary>
    public class VJoinsData
    {
        public VJoinsData()
        {
        }

        public VJoinsData(VJoinsData other)
        {
        }
    }
}
