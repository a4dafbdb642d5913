/*
 * Selection commands that take frame elements from the current selection or a prompt and pass them
 * to SelectInProject. SelectInProject then selects related elements: one frame, the same element
 * type, all frames, frames or hosts on the same level, or matching frames. Each command catches
 * and drops every exception and always returns Succeeded.
 */
using System;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using EvmeVik.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.UI;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.Framing.FramingServices
{
    public static class MultiHostSelectionService
    {
        public static Result SelectElementInFrame(UIDocument uiDoc)
        {
            try
            {
                var studs = StudSelectionManager.GetSelectedStudsOrPrompt(uiDoc, FramingLocalizationUtils.GetString("messageSelectAnyFrameElement"));
                SelectInProject.Select(uiDoc, studs);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        public static Result SelectSameElementTypeElementInFrame(UIDocument uiDoc)
        {
            try
            {
                var stud = StudSelectionManager.GetSingleStud(uiDoc, FramingLocalizationUtils.GetString("messageSelectAnyFrameElement"));
                SelectInProject.SelectSameElementTypeElements(uiDoc, stud);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        public static Result SelectElementsInAllFrames(UIDocument uiDoc)
        {
            try
            {
                var studs = StudSelectionManager.GetSelectedStudsOrPrompt(uiDoc, FramingLocalizationUtils.GetString("messageSelectAnyFrameElement"));
                // The false last argument is the only difference from
                // SelectElementsInFramesByLevel, which passes true.
                SelectInProject.Select2(uiDoc, studs, false);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        public static Result SelectElementsInFramesByLevel(UIDocument uiDoc)
        {
            try
            {
                var studs = StudSelectionManager.GetSelectedStudsOrPrompt(uiDoc, FramingLocalizationUtils.GetString("messageSelectAnyFrameElement"));
                SelectInProject.Select2(uiDoc, studs, true);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        public static Result SelectFramedHostInFramesByLevel(UIDocument uiDoc)
        {
            try
            {
                // Uses the overload without a prompt text. When no stud is found, nothing is
                // selected.
                var stud = StudSelectionManager.GetSingleStud(uiDoc);
                if (stud != null)
                    SelectInProject.SelectFrameHostInSameLevelAsStuds(uiDoc, stud);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }

        public static Result SelectSameFramesByLevel(UIDocument uiDoc)
        {
            try
            {
                WallAndFrames wallAndFrame;
                // The frame found together with the stud is passed on, so the matching uses that
                // frame.
                var stud = StudSelectionManager.GetSingleStud(uiDoc, out wallAndFrame);
                if (stud != null)
                    SelectInProject.SelectSameFramesByLevel(uiDoc, stud, wallAndFrame);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }
        public static Result SelectAllElementsInFrame(UIDocument uiDoc)
        {
            try
            {
                // Called with a last argument of true, where SaveConfigFromFrame passes false.
                // Unlike that command, the selection is not cleared before Select3 replaces it.
                var walls = FramedHostObjectSelectionManager.GetHostsAndFramesFromStudOrHost(uiDoc.Document, uiDoc, "", true);
                
                SelectInProject.Select3(uiDoc, walls);
            }
            catch (Exception)
            {
            }

            return Result.Succeeded;
        }
    }
}
