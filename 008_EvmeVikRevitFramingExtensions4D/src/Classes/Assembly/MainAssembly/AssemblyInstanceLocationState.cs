using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>
    /// Where an assembly stood at a moment (its transform's origin), to measure how far a type
    /// change moved it.
    /// </summary>
    public class AssemblyInstanceLocationState
    {
        public AssemblyInstanceLocationState(AssemblyInstance assembly)
        {
            Origin = assembly.GetTransform().Origin;
        }

        public XYZ Origin { get; }

        /// <summary>
        /// The move from this state to the later one.
        /// </summary>
        public XYZ GetDelata(AssemblyInstanceLocationState after)
        {
            return after.Origin - Origin;
        }
    }
}
