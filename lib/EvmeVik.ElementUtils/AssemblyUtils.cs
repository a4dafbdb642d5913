using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace EvmeVik.ElementUtils
{
    /// <summary>
    /// The members of assemblies and the main one among them (the wall, floor or roof the
    /// assembly is made for).
    /// </summary>
    public static class AssemblyUtils
    {
        public static Element GetMainElementOfAssembly(this AssemblyInstance assembly)
        {
            return GetMainElementOfAssembly(assembly, out _);
        }

        /// <summary>
        /// The main member; otherElements are the rest.
        /// </summary>
        public static Element GetMainElementOfAssembly(this AssemblyInstance assembly, out List<Element> otherElements)
        {
            Element main = GetMainElementsOfAssembly(assembly, out List<Element> members).FirstOrDefault();
            otherElements = members.Where(m => m.Id != main?.Id).ToList();
            return main;
        }

        /// <summary>
        /// The members that are host objects (walls, floors, roofs), or the first member when
        /// none is; members are all of them, in the order of their ids.
        /// </summary>
        public static List<Element> GetMainElementsOfAssembly(this AssemblyInstance assembly, out List<Element> members)
        {
            members = assembly.GetMemberIds().Select(id => assembly.Document.GetElement(id)).Where(e => e != null)
                .OrderBy(e => e.Id.IntegerValue).ToList();
            var main = members.Where(m => m is HostObject).ToList();
            return main.Count > 0 ? main : members.Take(1).ToList();
        }
    

        /// <summary>
        /// True when no assembly of the document has a type of that name.
        /// </summary>
        public static bool IsAssemblyTypeNameUnocuppied(Document document, string name)
        {
            return !new FilteredElementCollector(document).OfClass(typeof(AssemblyInstance)).Cast<AssemblyInstance>()
                .Any(a => a.AssemblyTypeName == name);
        }

        /// <summary>
        /// The views, schedules and sheets that belong to the assembly.
        /// </summary>
        public static List<View> GetAllAssemblyViews(this AssemblyInstance assembly)
        {
            return new FilteredElementCollector(assembly.Document).OfClass(typeof(View)).Cast<View>()
                .Where(v => v.AssociatedAssemblyInstanceId == assembly.Id).ToList();
        }
}
}
