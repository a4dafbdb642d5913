/*
 * Pairs join data for a start end and an end end. The copy constructor and both setters store new
 * VJoinsData objects built from the arguments, not the passed instances. A null source leaves the
 * fresh defaults in place.
 */
namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.VJoin {
    public class DoubleVJoinData {
        public VJoinsData Start = new VJoinsData();
        public VJoinsData End = new VJoinsData();

        public DoubleVJoinData() {
        }

        public DoubleVJoinData(DoubleVJoinData other) {
            if (other != null) {
                Start = new VJoinsData(other.Start);
                End = new VJoinsData(other.End);
            }
        }

        public void SetStart(VJoinsData other) {
            Start = new VJoinsData(other);
        }
        
        public void SetEnd(VJoinsData other) {
            End = new VJoinsData(other);
        }
    }
}
