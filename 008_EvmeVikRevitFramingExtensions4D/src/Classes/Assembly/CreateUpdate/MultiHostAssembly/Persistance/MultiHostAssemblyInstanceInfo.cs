using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.Persistance
{
    /// <summary>
    /// Reads back which framed hosts an assembly of several hosts holds.
    /// </summary>
    public static class MultiHostAssemblyInstanceInfo
    {
        /// <summary>
        /// The assembly with the hosts (each with all its frames) whose frame members or host
        /// element it holds.
        /// </summary>
        public static AssemblyAndFramesInAssembly GetFromAssembly(AssemblyInstance assembly, FrameAssemblyType type)
        {
            var memberIds = assembly.GetMemberIds();
            var hosts = WallAndFrames.GetAllInDocument(assembly.Document)
                .Where(x => memberIds.Contains(x.FrameHost.DirectFrameHost.Id) || x.Frames.Any(f => f.FrameBeamIds.Any(memberIds.Contains)))
                .ToList();
            return new AssemblyAndFramesInAssembly(assembly, hosts);
        }
    }
}
