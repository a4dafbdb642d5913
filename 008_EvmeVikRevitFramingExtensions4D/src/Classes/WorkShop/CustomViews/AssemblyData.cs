using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.WorkShop.CustomViews
{
    /// <summary>
    /// The assembly a workshop view is made for, handed to the view configuration items.
    /// </summary>
    public class AssemblyData
    {
        public AssemblyData(AssemblyInstance assembly)
        {
            Assembly = assembly;
        }

        public AssemblyInstance Assembly { get; }
    }
}
