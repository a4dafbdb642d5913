using Autodesk.Revit.DB;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// Keeps a framing assembly in line with its main element.
    /// </summary>
    public static class FrameAssemblyUpdater
    {
        /// <summary>
        /// Names the assembly type after the main element's mark; a blank mark changes nothing,
        /// nor does a mark another assembly type already bears when onlyWhenNameIsFree.
        /// </summary>
        public static void UpdateAssemblyName(AssemblyInstance assembly, Element mainElement, bool onlyWhenNameIsFree)
        {
            var mark = mainElement?.GetMark();
            if (string.IsNullOrWhiteSpace(mark) || assembly.AssemblyTypeName == mark)
                return;
            if (onlyWhenNameIsFree && !AssemblyUtils.IsAssemblyTypeNameUnocuppied(assembly.Document, mark))
                return;
            var type = assembly.Document.GetElement(assembly.GetTypeId());
            if (type != null)
                type.Name = mark;
            else
                assembly.Name = mark;
        }
    }
}
