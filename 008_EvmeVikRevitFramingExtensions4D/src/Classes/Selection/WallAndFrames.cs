using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;
using EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// A framed host with the frames stored on it.
    /// </summary>
    public class WallAndFrames
    {
        public WallAndFrames(FramingHost frameHost, List<TotalFrame> frames)
        {
            FrameHost = frameHost;
            Frames = frames;
        }

        public FramingHost FrameHost { get; set; }

        public List<TotalFrame> Frames { get; set; }

        /// <summary>
        /// The members of all frames of the host.
        /// </summary>
        public List<FamilyInstance> GetAllFrameBeams(Document doc)
        {
            return Frames.SelectMany(x => x.GetAllFrameBeams(doc)).ToList();
        }

        /// <summary>
        /// Every host of the document that holds at least one frame.
        /// </summary>
        public static List<WallAndFrames> GetAllInDocument(Document doc)
        {
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Select(x => new { Host = x, Frames = TotalFrame.ReadFrom(x) })
                .Where(x => x.Frames.Count > 0)
                .Select(x => new WallAndFrames(new FramingHost(x.Host), x.Frames))
                .ToList();
        }

        /// <summary>
        /// The host whose frames hold the member, or null when no frame holds it.
        /// </summary>
        public static WallAndFrames FindByMember(Document doc, ElementId memberId)
        {
            return GetAllInDocument(doc).FirstOrDefault(x => x.Frames.Any(f => f.FrameBeamIds.Contains(memberId)));
        }
    }
}
