using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    /// <summary>
    /// Keeps the copies of a main assembly equal to it: a derived manager picks the main assembly
    /// and brings the copies to its state when it changed. The main assembly's type name and
    /// location are taken when the manager is made.
    /// </summary>
    public abstract class MainAssemblyManagerBase
    {
        protected MainAssemblyAndCopies _mainAssemblyAndCopies;
        protected string _mainAssemblyTypeName;
        protected AssemblyInstanceLocationState _mainAssemblieLocationStateBefore;

        protected MainAssemblyManagerBase(MainAssemblyAndCopies mainAssemblyAndCopies)
        {
            _mainAssemblyAndCopies = mainAssemblyAndCopies;
            _mainAssemblyTypeName = mainAssemblyAndCopies.MainAssemblie.AssemblyTypeName;
            _mainAssemblieLocationStateBefore = new AssemblyInstanceLocationState(mainAssemblyAndCopies.MainAssemblie);
        }

        public abstract AssemblyInstance GetMainAssemblie();

        public abstract void MainAssemblyChanged();
    }
}
