using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.ExtendedData;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Manager.TypeChange
{
    /// <summary>
    /// Helpers of a smart assembly's type change.
    /// </summary>
    public static class SmartAssembliesChangeTypeUtils
    {
        /// <summary>
        /// Keeps the info on the assembly again (a type change can lose it); nothing for none.
        /// </summary>
        public static void SetAssemblyInfo(AssemblyInfo info, AssemblyInstance assembly)
        {
            info?.PersistOn(assembly);
        }
    }
}
