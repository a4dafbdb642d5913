using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ac.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.StructuralOpeningsConfig;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair
{
    /// <summary>
    /// The model data of the damper and structural opening forms: the pairs already in the
    /// document (InsertedPairs) and those read from a report (ReadPairs), over one core manager.
    /// </summary>
    public class ModelDataAnalyzerOld
    {
        public ModelDataAnalyzerOld(CoBimCoreManager docManager)
        {
            DocManager = docManager;
        }

        public CoBimCoreManager DocManager { get; }

        public string ModelessDomainName { get; set; }

        public StructuralOpeningsSettings StructuralOpeningsInsertionConfig { get; set; }

        public List<ElementPair> InsertedPairs { get; set; } = new List<ElementPair>();

        public List<ElementPair> ReadPairs { get; set; } = new List<ElementPair>();

        /// <summary>
        /// The damper pairs stored in the document become InsertedPairs.
        /// </summary>
        public void ExtractExistingDampersFromDocument()
        {
            InsertedPairs = DampersCollection.ReadElementPairCollectionForDocument(DocManager.DocH.CurrentProjectDocument) ?? new List<ElementPair>();
        }

        /// <summary>
        /// The damper pairs get their elements from the model: the damper, its host and its duct.
        /// </summary>
        public void CollectElementsForDamperElementPairs(List<ElementPair> pairs)
        {
            foreach (ElementPair pair in pairs ?? new List<ElementPair>())
            {
                pair.oElement = DocManager.DocH.GetDamper(pair);
                pair.HostElement.oElement = DocManager.DocH.GetHost(pair);
                if (pair.CuttingElement != null)
                {
                    pair.CuttingElement.oElement = DocManager.DocH.GetPipe(pair.CuttingElement);
                }
            }
        }

        /// <summary>
        /// The ducts of the inserted dampers, found again in the model.
        /// </summary>
        public void CollectCuttingElementsForInsertedDampers(List<ElementPair> pairs)
        {
            foreach (ElementPair pair in (pairs ?? new List<ElementPair>()).Where(x => x.CuttingElement != null))
            {
                pair.CuttingElement.oElement = DocManager.DocH.GetPipe(pair.CuttingElement);
            }
        }

        /// <summary>
        /// The structural openings: those stored in the document, with their elements, and a new
        /// pair (to add) for each window or door of the project and its links that stands in a
        /// wall of the document and has no stored opening yet. False when the model cannot be read.
        /// </summary>
        public bool ExtractStructuralPairs()
        {
            try
            {
                List<ElementPair> stored = StructuralElementPairCollection.ExtractExistingStructuralPairsFromDocument(DocManager.DocH) ?? new List<ElementPair>();
                DocManager.DocH.CollectElementsForStructuralOpeningElementPairs(stored);
                List<string> openingFamilies = GetWindowDoorOpeningFamilyNames(DocManager.DocH.CurrentProjectDocument);
                foreach (var windowDoor in CutDocumentManager.GetAllProjectNotNestedWindowsAndDoors(DocManager.DocH.AllDocumentsInfo))
                {
                    // A window or door already cut, or one that is itself an opening of this job
                    // (stored or of its opening families), is skipped.
                    if (stored.Any(x => x.CuttingElement?.GUID == windowDoor.E.UniqueId || x.GUID == windowDoor.E.UniqueId)
                        || openingFamilies.Contains((windowDoor.E as FamilyInstance)?.Symbol?.FamilyName))
                    {
                        continue;
                    }
                    // The walls of this document it stands in (a linked one's through its link)
                    // are the hosts its openings are cut in.
                    foreach (ValidWallInfo wall in FindValidWallsForCuttingWindow(DocManager.DocH.CurrentProjectDocument, windowDoor.E, windowDoor.DocInfo?.LinkDocInst, StructuralOpeningsInsertionConfig?.InsertionSettings))
                    {
                        stored.Add(new ElementPair(windowDoor.E, windowDoor.DocInfo, wall.Element, DocManager.DocH.AllDocumentsInfo[0]) { PairStateType = Enums.ElementChangeType.Add });
                    }
                }
                InsertedPairs = stored;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Each pair takes the change its opening shows against the model.
        /// </summary>
        public void DefineStructuralOpeningsElementChanges(List<ElementPair> pairs)
        {
            foreach (ElementPair pair in pairs ?? new List<ElementPair>())
            {
                pair.FindStructuralChanges(DocManager);
            }
        }

        public void UpdateInsertedElementPairs(List<ElementPair> updatedPairs)
        {
            List<ElementPair> insertedPairs = InsertedPairs;
            UpdateElementPairEntries(updatedPairs, ref insertedPairs);
            InsertedPairs = insertedPairs;
        }

        /// <summary>
        /// Recalculates the pairs from the model: a pair that can no longer be calculated is
        /// dropped from the list.
        /// </summary>
        public void GetModelData(ref List<ElementPair> pairs)
        {
            if (CollectionUtils.IsNullOrEmptyIList(pairs))
            {
                return;
            }
            pairs = pairs.Select(x => DocManager.BimParser.ElementPairRecalculationProvider.Provide(x)).Where(x => x != null).ToList();
        }

        public static void UpdateElementPairEntries(List<ElementPair> newPairs, ref List<ElementPair> oldPairs)
        {
            ElementPairUtils.UpdateElementPairEntries(newPairs, ref oldPairs);
        }

        public static List<ElementPair> CheckPairsForInvalidAfterTransactionCommit(List<ElementPair> pairs, bool endActiveTransaction)
        {
            return ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(pairs, endActiveTransaction);
        }

        /// <summary>
        /// The walls of the document that the window or door (from a linked model when
        /// linkInstance is given) stands in: its location point, in the document's coordinates,
        /// lies inside the wall's box. Point is that point on the wall's location line and
        /// AdditionalData the window's own point, whose height the opening takes.
        /// </summary>
        public static List<ValidWallInfo> FindValidWallsForCuttingWindow(Document doc, Element window, Instance linkInstance, StructuralOpeningsInsertionSettings settings)
        {
            List<ValidWallInfo> result = new List<ValidWallInfo>();
            if (doc == null || !(window?.Location is LocationPoint location))
            {
                return result;
            }
            XYZ point = linkInstance != null ? linkInstance.GetTransform().OfPoint(location.Point) : location.Point;
            foreach (Wall wall in new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>())
            {
                BoundingBoxXYZ box = wall.get_BoundingBox(null);
                if (box == null || point.X < box.Min.X || point.X > box.Max.X || point.Y < box.Min.Y || point.Y > box.Max.Y || point.Z < box.Min.Z || point.Z > box.Max.Z)
                {
                    continue;
                }
                if (settings != null && settings.OnlyStructuralWalls && wall.LookupParameter("Structural")?.AsInteger() != 1)
                {
                    continue;
                }
                XYZ onWall = (wall.Location as LocationCurve)?.Curve.Project(point)?.XYZPoint ?? point;
                result.Add(new ValidWallInfo { Element = wall, Point = onWall, AdditionalData = point });
            }
            return result;
        }

        /// <summary>
        /// Loads the library's window and door opening families and asks the user which of their
        /// types the new openings take (a task dialog with one command link per type); null when
        /// the user cancels or the library holds none.
        /// </summary>
        public static FamilySymbol PromptToSelectFamilySymbolForStructuralOpening(UIApplication uiApp)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            CutDocumentManager.LoadWindowDoorOpeningFamilies(doc);
            List<string> families = GetWindowDoorOpeningFamilyNames(doc);
            List<FamilySymbol> symbols = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(x => families.Contains(x.FamilyName)).OrderBy(x => x.FamilyName).ThenBy(x => x.Name).Take(4).ToList();
            if (symbols.Count == 0)
            {
                return null;
            }
            TaskDialog dialog = new TaskDialog(ConfigAppDomain.GetComponentName())
            {
                MainInstruction = Localization.GetString("messageSelectStructuralOpeningType", "Which opening type do the new openings take?")
            };
            for (int i = 0; i < symbols.Count; i++)
            {
                dialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1 + i, symbols[i].FamilyName + ": " + symbols[i].Name);
            }
            int chosen = dialog.Show() - TaskDialogResult.CommandLink1;
            return chosen >= 0 && chosen < symbols.Count ? symbols[chosen] : null;
        }

        /// <summary>
        /// The names of the job's own window and door opening families: the files that
        /// CutDocumentManager.LoadWindowDoorOpeningFamilies loads from the library.
        /// </summary>
        private static List<string> GetWindowDoorOpeningFamilyNames(Document doc)
        {
            string folder = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), LibraryUtilities.GetLibraryName(doc.DisplayUnitSystem), "WindowDoorOpenings");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.rfa").Select(Path.GetFileNameWithoutExtension).ToList() : new List<string>();
        }
    }
}
