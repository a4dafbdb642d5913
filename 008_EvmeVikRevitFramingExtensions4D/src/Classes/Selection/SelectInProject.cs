using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Selects frame members and framed hosts in the model, from the frames stored on the hosts.
    /// </summary>
    public static class SelectInProject
    {
        /// <summary>
        /// Selects the members themselves (not the assembly they may be in).
        /// </summary>
        public static void Select(UIDocument uiDoc, List<FamilyInstance> studs)
        {
            SetSelection(uiDoc, studs.Select(x => x.Id));
        }

        /// <summary>
        /// Selects the members of the stud's frame that have the stud's type.
        /// </summary>
        public static void SelectSameElementTypeElements(UIDocument uiDoc, FamilyInstance stud)
        {
            var frame = WallAndFrames.FindByMember(uiDoc.Document, stud.Id)?.Frames.First(x => x.FrameBeamIds.Contains(stud.Id));
            if (frame == null)
                return;

            SetSelection(uiDoc, frame.GetAllFrameBeams(uiDoc.Document).Where(x => x.GetTypeId() == stud.GetTypeId()).Select(x => x.Id));
        }

        /// <summary>
        /// Selects the members of all frames that have the type of one of the studs; with
        /// sameLevel, only in hosts on the level of a stud's host.
        /// </summary>
        public static void Select2(UIDocument uiDoc, List<FamilyInstance> studs, bool sameLevel)
        {
            var doc = uiDoc.Document;
            var framedHosts = WallAndFrames.GetAllInDocument(doc);
            var typeIds = studs.Select(x => x.GetTypeId()).ToList();
            var levelIds = studs.Select(x => framedHosts.FirstOrDefault(h => h.Frames.Any(f => f.FrameBeamIds.Contains(x.Id))))
                .Where(x => x != null)
                .Select(x => x.FrameHost.DirectFrameHost.LevelId)
                .ToList();

            SetSelection(uiDoc, framedHosts
                .Where(x => !sameLevel || levelIds.Contains(x.FrameHost.DirectFrameHost.LevelId))
                .SelectMany(x => x.GetAllFrameBeams(doc))
                .Where(x => typeIds.Contains(x.GetTypeId()))
                .Select(x => x.Id));
        }

        /// <summary>
        /// Selects the framed hosts on the level of the stud's host.
        /// </summary>
        public static void SelectFrameHostInSameLevelAsStuds(UIDocument uiDoc, FamilyInstance stud)
        {
            var framedHosts = WallAndFrames.GetAllInDocument(uiDoc.Document);
            var studHost = framedHosts.FirstOrDefault(x => x.Frames.Any(f => f.FrameBeamIds.Contains(stud.Id)));
            if (studHost == null)
                return;

            SetSelection(uiDoc, framedHosts
                .Where(x => x.FrameHost.DirectFrameHost.LevelId == studHost.FrameHost.DirectFrameHost.LevelId)
                .Select(x => x.FrameHost.DirectFrameHost.Id));
        }

        /// <summary>
        /// Selects the members of the frames on the level of the given host that are built on
        /// the same layer with the same configuration as the stud's frame.
        /// </summary>
        public static void SelectSameFramesByLevel(UIDocument uiDoc, FamilyInstance stud, WallAndFrames wallAndFrames)
        {
            var frame = wallAndFrames?.Frames.FirstOrDefault(x => x.FrameBeamIds.Contains(stud.Id));
            if (frame == null)
                return;

            var doc = uiDoc.Document;
            var levelId = wallAndFrames.FrameHost.DirectFrameHost.LevelId;
            SetSelection(uiDoc, WallAndFrames.GetAllInDocument(doc)
                .Where(x => x.FrameHost.DirectFrameHost.LevelId == levelId)
                .SelectMany(x => x.Frames)
                .Where(x => x.LayerType == frame.LayerType && x.ConfigurationName == frame.ConfigurationName)
                .SelectMany(x => x.GetAllFrameBeams(doc))
                .Select(x => x.Id));
        }

        /// <summary>
        /// Selects all members of the given frames.
        /// </summary>
        public static void Select3(UIDocument uiDoc, List<WallAndFrames> walls)
        {
            SetSelection(uiDoc, walls.SelectMany(x => x.GetAllFrameBeams(uiDoc.Document)).Select(x => x.Id));
        }

        private static void SetSelection(UIDocument uiDoc, IEnumerable<ElementId> ids)
        {
            uiDoc.Selection.SetElementIds(ids.Distinct().ToList());
        }
    }
}
