using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.MainAssembly
{
    public static class FramingAssemblyManagerUtils
    {
        /// <summary>
        /// The assemblies of the document whose type has this name.
        /// </summary>
        public static List<AssemblyInstance> GetAllAssemblyInstancesOfType(Document doc, string assemblyTypeName)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(AssemblyInstance)).Cast<AssemblyInstance>()
                .Where(x => x.AssemblyTypeName == assemblyTypeName).ToList();
        }

        /// <summary>
        /// The main assembly of a type is the one that owns the assembly views (the copies have
        /// none); null when none of them owns views.
        /// </summary>
        public static AssemblyInstance GetMainAssemblieByOwningViews(List<AssemblyInstance> assemblies)
        {
            return assemblies?.FirstOrDefault(x => x.GetAllAssemblyViews().Any());
        }
    }
}
