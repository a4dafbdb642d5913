using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Gets framed hosts, with their frames, from selected or picked members or hosts.
    /// </summary>
    public static class FramedHostObjectSelectionManager
    {
        /// <summary>
        /// The framed hosts of the selected members and hosts; with nothing of them selected, of
        /// the picked ones. A host comes once. A picked host brings all its frames; a picked
        /// member brings all frames of its host when allFramesOfHost is set, else only the frame
        /// holding it.
        /// </summary>
        public static List<WallAndFrames> GetHostsAndFramesFromStudOrHost(Document doc, UIDocument uiDoc, string prompt, bool allFramesOfHost)
        {
            var framedHosts = WallAndFrames.GetAllInDocument(doc);
            var filter = new FramedHostOrMemberFilter(framedHosts);

            var ids = SelectionUtils.GetElementsFromSelection(uiDoc, filter).Select(x => x.Id).ToList();
            if (ids.Count == 0)
                ids = uiDoc.Selection.PickObjects(ObjectType.Element, filter, prompt).Select(x => x.ElementId).ToList();

            var result = new List<WallAndFrames>();
            foreach (var id in ids)
            {
                var host = framedHosts.FirstOrDefault(x => x.FrameHost.DirectFrameHost.Id == id)
                           ?? framedHosts.First(x => x.Frames.Any(f => f.FrameBeamIds.Contains(id)));
                var frames = host.FrameHost.DirectFrameHost.Id == id || allFramesOfHost
                    ? host.Frames
                    : host.Frames.Where(f => f.FrameBeamIds.Contains(id)).ToList();

                var added = result.FirstOrDefault(x => x.FrameHost.DirectFrameHost.Id == host.FrameHost.DirectFrameHost.Id);
                if (added == null)
                    result.Add(new WallAndFrames(host.FrameHost, frames.ToList()));
                else
                    added.Frames.AddRange(frames.Where(f => !added.Frames.Contains(f)));
            }

            return result;
        }

        private class FramedHostOrMemberFilter : ISelectionFilter
        {
            private readonly List<WallAndFrames> _framedHosts;

            public FramedHostOrMemberFilter(List<WallAndFrames> framedHosts)
            {
                _framedHosts = framedHosts;
            }

            public bool AllowElement(Element elem)
            {
                return elem != null && _framedHosts.Any(x => x.FrameHost.DirectFrameHost.Id == elem.Id
                                                         || x.Frames.Any(f => f.FrameBeamIds.Contains(elem.Id)));
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }
    }
}
