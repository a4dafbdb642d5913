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
    }
}
