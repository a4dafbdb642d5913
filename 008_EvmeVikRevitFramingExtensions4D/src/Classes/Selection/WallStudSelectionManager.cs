using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using EvmeVik.ElementUtils;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// Picks of single members or of the frame a member belongs to.
    /// </summary>
    public static class WallStudSelectionManager
    {
        /// <summary>
        /// One picked element the filter lets through, and the point it was picked at; null when
        /// the pick is cancelled.
        /// </summary>
        public static Element GetSingleStudOrInstance(UIDocument uiDoc, out XYZ pickedPoint, string prompt, ISelectionFilter filter)
        {
            pickedPoint = null;
            try
            {
                var reference = uiDoc.Selection.PickObject(ObjectType.Element, filter, prompt);
                pickedPoint = reference.GlobalPoint;
                return uiDoc.Document.GetElement(reference);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// The host and frames of a selected member; with none selected and prompt set, of a
        /// picked one. Null when there is none.
        /// </summary>
        public static WallAndFrames GetSingleFrameFromStud(UIDocument uiDoc, bool prompt)
        {
            var selected = SelectionUtils.GetElementsFromSelection(uiDoc, new StudSelectionFilter()).FirstOrDefault();
            if (selected != null)
                return WallAndFrames.FindByMember(uiDoc.Document, selected.Id);

            if (!prompt)
                return null;

            WallAndFrames wallAndFrames;
            StudSelectionManager.GetSingleStud(uiDoc, out wallAndFrames);
            return wallAndFrames;
        }
    }
}
