using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Gets frame members (studs, plates, noggings ...) from the selection or from picks.
    /// </summary>
    public static class StudSelectionManager
    {
        /// <summary>
        /// The selected frame members; with none selected, the members the user picks.
        /// </summary>
        public static List<FamilyInstance> GetSelectedStudsOrPrompt(UIDocument uiDoc, string prompt)
        {
            var filter = new StudSelectionFilter();
            var selected = SelectionUtils.GetElementsFromSelection(uiDoc, filter).Cast<FamilyInstance>().ToList();
            if (selected.Count > 0)
                return selected;

            return uiDoc.Selection.PickObjects(ObjectType.Element, filter, prompt)
                .Select(x => uiDoc.Document.GetElement(x))
                .Cast<FamilyInstance>()
                .ToList();
        }

        /// <summary>
        /// One picked frame member; null when the pick is cancelled.
        /// </summary>
        public static FamilyInstance GetSingleStud(UIDocument uiDoc, string prompt = "")
        {
            XYZ pickedPoint;
            return GetSingleStud(uiDoc, out pickedPoint, prompt);
        }

        /// <summary>
        /// One picked frame member and the host with the frames holding it.
        /// </summary>
        public static FamilyInstance GetSingleStud(UIDocument uiDoc, out WallAndFrames wallAndFrames)
        {
            var stud = GetSingleStud(uiDoc);
            wallAndFrames = stud == null ? null : WallAndFrames.FindByMember(uiDoc.Document, stud.Id);
            return stud;
        }

        /// <summary>
        /// One picked member of a wall join (the join's own frame is found by the caller), with
        /// its host and the frame holding it.
        /// </summary>
        public static FamilyInstance GetSingleStudInWallJoinAndFrame(Document doc, UIDocument uiDoc, out WallAndFrames wallAndFrames)
        {
            return GetSingleStudAndItsFrame(uiDoc, FramingLocalizationUtils.GetString("messageSelectStudInWallJoin", "Select a member of a wall join"), out wallAndFrames);
        }

        /// <summary>
        /// One picked additional element of a frame, with its host and the frame holding it.
        /// </summary>
        public static FamilyInstance GetSingleStudInAdditionalAndFrame(UIDocument uiDoc, out WallAndFrames wallAndFrames)
        {
            return GetSingleStudAndItsFrame(uiDoc, FramingLocalizationUtils.GetString("messageSelectAdditionalElement", "Select an additional element of a frame"), out wallAndFrames);
        }

        /// <summary>
        /// The host comes with the picked member's frame only, so that frame is Frames[0].
        /// </summary>
        private static FamilyInstance GetSingleStudAndItsFrame(UIDocument uiDoc, string prompt, out WallAndFrames wallAndFrames)
        {
            var stud = GetSingleStud(uiDoc, prompt);
            var host = stud == null ? null : WallAndFrames.FindByMember(uiDoc.Document, stud.Id);
            wallAndFrames = host == null ? null : new WallAndFrames(host.FrameHost, host.Frames.Where(x => x.FrameBeamIds.Contains(stud.Id)).ToList());
            return stud;
        }

        /// <summary>
        /// One picked frame member and the point it was picked at.
        /// </summary>
        public static FamilyInstance GetSingleStud(UIDocument uiDoc, out XYZ pickedPoint, string prompt = "")
        {
            return WallStudSelectionManager.GetSingleStudOrInstance(uiDoc, out pickedPoint, prompt, new StudSelectionFilter()) as FamilyInstance;
        }
    }
}
