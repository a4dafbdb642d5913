/*
 * Pairs an assembly instance with the wall-and-frames groups it contains. It flattens those groups
 * for callers: beams are gathered from every non-null group, and the host helpers project each
 * group onto its framing host.
 */
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using Autodesk.Revit.DB;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;

public class AssemblyAndFramesInAssembly
{
    public AssemblyInstance Assembly { get; set; }
    public List<WallAndFrames> FrameHostAndFrames { get; set; }

    public AssemblyAndFramesInAssembly(AssemblyInstance assembly, List<WallAndFrames> frameHostAndFrames)
    {
        Assembly = assembly;
        FrameHostAndFrames = frameHostAndFrames;
    }
    public AssemblyAndFramesInAssembly(AssemblyInstance assembly, WallAndFrames frameHostAndFrames)
    {
        Assembly = assembly;
        FrameHostAndFrames = new List<WallAndFrames> { frameHostAndFrames };
    }

    /// <summary>
    /// Returns an empty list rather than null when no groups are set. Null entries are skipped, and
    /// each group's beams are concatenated in list order.
    /// </summary>
    public List<FamilyInstance> GetAllFrameBeams(Document doc)
    {
        if (FrameHostAndFrames != null)
            return FrameHostAndFrames.Where(x => x != null).SelectMany(x => x.GetAllFrameBeams(doc)).ToList();
        return new List<FamilyInstance>();
    }

    public List<FramingHost> GetFrameHosts()
    {
        return FrameHostAndFrames.Select(x => x.FrameHost).ToList();
    }

    /// <summary>
    /// Yields a host only when exactly one group exists. With zero groups, or with two or more, the
    /// result is null.
    /// </summary>
    public FramingHost GetSingleFrameHost()
    {
        var frameHosts = GetFrameHosts();
        if (frameHosts.Count == 1)
            return frameHosts.FirstOrDefault();
        return null;
    }
}
