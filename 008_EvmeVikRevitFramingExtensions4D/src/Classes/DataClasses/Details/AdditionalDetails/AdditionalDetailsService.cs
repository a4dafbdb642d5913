/*
 * Drives the add and delete commands for details on vertical framing. PromptToAddDetails only
 * opens the modeless DetailsOnVerticalFace window and returns. The window's select button later
 * runs SelectAndInsert through the window's idle task queue, which keeps picking studs or plates
 * and inserts details on each one using the window's config. PromptToDeleteDetails works on the
 * current selection, or on a pick loop when the selection holds nothing matching, and hands each
 * element to AdditionalDetailsDeleter.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using EvmeVik.Common.UI;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.FramingExtensions4D.Classes.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.Mui;
using EvmeVik.Revit.FramingExtensions4D.Forms;
using EvmeVik.ElementUtils.SelectionFilter;
using static DesigerGUI.LocalizationStrings;

namespace EvmeVik.Revit.FramingExtensions4D.Classes.DataClasses.Details.AdditionalDetails {
    public class AdditionalDetailsService {
        public static Result PromptToAddDetails(UIDocument uiDoc, string formCaption) {
            SelectionUtils.ClearSelection(uiDoc);

            var window = new DetailsOnVerticalFace(uiDoc);
            RevitOwnerWindowHandler.SetOwner(window);
            window.Title = formCaption;
            window.Icon = GetIcon();

            // Show is modeless, so Succeeded is returned while the window stays open; all work
            // happens later from its buttons.
            window.Show();

            return Result.Succeeded;
        }

        private static BitmapImage GetIcon() {
            // The icon file depends on the global wood-tool mode.
            if (GLOBAL_STATE.IsWoodTool()) {
                return new BitmapImage(new System.Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component/Resources/Icons/RoofPlus16.png", System.UriKind.RelativeOrAbsolute));
            }

            return new BitmapImage(new System.Uri("pack://application:,,,/EvmeVik.Revit.FramingExtensions4D;component/Resources/Icons/RoofPlusM16.png", System.UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// The loop ends when the pick returns null; any exception, such as one from a cancelled
        /// pick, also ends it silently, and the finally block shows the form again because the
        /// select button collapsed it.
        /// </summary>
        public static void SelectAndInsert(DetailsOnVerticalFace form) {
            try {
                var studs = new List<FamilyInstance>();

                XYZ pickedPoint;
                var studToAddDetailTo = SelectStudOrPlate(out pickedPoint, form.uiDoc);

                // This runs once, after the first pick and before any insert, so every insert in
                // this session uses the refreshed stud sides.
                new DetailOnVerticalConfigVm(form.C).UpdateDefaultStudsSides();

                while (studToAddDetailTo != null) {
                    // A fresh one-item list per pick means each Create call handles only the stud
                    // just picked.
                    studs = new List<FamilyInstance>();
                    studs.Add(studToAddDetailTo);

                    new AdditionalDetailsCreatorSimple(form.uiDoc.Document, form.C).Create(studs);

                    studToAddDetailTo = SelectStudOrPlate(out pickedPoint, form.uiDoc);
                }
            } catch {
            } finally {
                // allow the UI to be re-shown
                form.Visibility = System.Windows.Visibility.Visible;
            }
        }
        private static FamilyInstance SelectStudOrPlate(out XYZ pickedPoint, UIDocument uiDoc) {
            return StudSelectionManager.GetSingleStud(uiDoc, out pickedPoint);
        }
        public static Result PromptToDeleteDetails(UIDocument uiDoc) {
            try {
                var faceBasedFilter = new FaceBasedstructuralFilter();
                var wallStud = new StudSelectionFilter();
                // An element passes if either filter accepts it: face-based structural instances
                // or studs.
                var orFilter = new LogicalOrSelectionFilter(faceBasedFilter, wallStud);
                
                /// Select one or multiple <see cref="FamilyInstance"/>
                /// if none returned <see cref="WallStudSelectionManager.GetSingleStudOrInstance"/>
                var detailOnVerticals = SelectionUtils.GetElementsFromSelection(uiDoc, orFilter);
                // The pick loop is used only when nothing suitable was preselected. It runs until
                // a pick returns null, and the foreach below then finds an empty list.
                if (detailOnVerticals.Count == 0) {
                    XYZ point;
                    var detail = WallStudSelectionManager.GetSingleStudOrInstance(uiDoc, out point, Localization.GetString(nameof(LocalStrings.messageSelectStudOrPlate)), orFilter);
                    while (detail != null) {
                        AdditionalDetailsDeleter.DeleteOnVertical(uiDoc, detail as FamilyInstance);
                        detail = WallStudSelectionManager.GetSingleStudOrInstance(uiDoc, out point, Localization.GetString(nameof(LocalStrings.messageSelectStudOrPlate)), orFilter);
                    }
                }

                foreach (FamilyInstance item in detailOnVerticals) {
                    AdditionalDetailsDeleter.DeleteOnVertical(uiDoc, item);
                }
            } catch {
            }

            // Errors are swallowed, so the command reports Succeeded in every case.
            return Result.Succeeded;
        }
    }
}
