#region Namespaces
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.BimCore.Models.BimElement;
using EvmeVik.Geometry;
using EvmeVik.Utilities;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementExtentions.StorageClasses;
using EvmeVik.ElementUtils;
#endregion

// ReSharper disable once CheckNamespace
namespace EvmeVik.Revit.CutOpeningPro
{
    public class CutDocumentManager : DocumentContainer
    {
        /// <summary>
        /// Category integer ids checked by IsValidCuttingElement and
        /// GetPipeFromPipeDocumentOrFallback. The GetPipe overloads test
        /// GlobalParametersOpenings.PredefinedCategoriesCutting instead, so replacing this set does
        /// not change what they accept.
        /// </summary>
        private HashSet<int> _cuttingCategories = GlobalParametersOpenings.PredefinedCuttingCategoriesWithInsulations;
        /// <summary>
        /// Category integer ids checked by IsValidHost and GetHostFromHostDocumentOrFallback.
        /// GetHost builds its own set per pair from the opening status, so it ignores this field.
        /// </summary>
        private HashSet<int> _hostCategories = GlobalParametersOpenings.PredefinedHostCategoriesToCut();

        /// <summary>
        /// The setter swaps the whole set, so later validity checks use the new reference.
        /// </summary>
        public HashSet<int> CuttingCategories
        {
            get => _cuttingCategories;
            set => _cuttingCategories = value;
        }

        /// <summary>
        /// The setter swaps the whole set used by IsValidHost and the host fallback lookup.
        /// </summary>
        public HashSet<int> HostCategories
        {
            get => _hostCategories;
            set => _hostCategories = value;
        }

        /// <summary>
        /// All document lists used below come from the DocumentContainer base built from this
        /// application.
        /// </summary>
        public CutDocumentManager(UIApplication uiApp) : base(uiApp)
        {
        }

        /// <summary>
        /// The flag is passed unchanged to the base constructor, which builds the document lists.
        /// </summary>
        public CutDocumentManager(UIApplication uiApp, bool includeCopyPastedLinInstances) : base(uiApp, includeCopyPastedLinInstances)
        {
        }

        /// <summary>
        /// Collect all Elements for OpeningElementPairs.
        /// </summary>
        /// <param name="elementPairs">List<ElementPair></param>
        public void CollectElementsForOpeningElementPairs1(List<ElementPair> elementPairs)
        {
            // Fills each pair in place, depth first: host element, then each cutting element with
            // any nested ones, then the opening and its depth, then the two kinds of sub pairs.
            // The one try around the loop means an exception in any pair, for example a pair whose
            // HostElement is null, silently ends the work for the rest of this list. A recursive
            // call catches its own exceptions, so a failure inside sub pairs does not stop the
            // parent list.
            try
            {
                //Check elem
                if (!CollectionUtils.IsNullOrEmpty(elementPairs))
                {
                    foreach (var elPair in elementPairs)
                    {
                        if (elPair != null)
                        {
                            //Get host
                            elPair.HostElement.oElement = GetHost(elPair);

                            // GetHost already borrows a sub pair's file data to find the element,
                            // but only in a local variable. This block stores that link id and
                            // file name on the parent's own HostElement so later code sees where
                            // the host lives.
                            if (string.IsNullOrWhiteSpace(elPair.HostElement.RvtFileName))
                            {
                                if (!CollectionUtils.IsNullOrEmptyIList(elPair.SubElementPairs))
                                {
                                    if (elPair.SubElementPairs.Any(x => !string.IsNullOrWhiteSpace(x.HostElement?.RvtFileName)))
                                    {
                                        // Any has just confirmed a match exists, so Find returns a
                                        // pair here and the first such sub pair wins when several
                                        // name a file.
                                        var tmpHost = elPair.SubElementPairs.Find(x => !string.IsNullOrWhiteSpace(x.HostElement?.RvtFileName)).HostElement;
                                        elPair.HostElement.LinkedDocInstancesGUID = tmpHost.LinkedDocInstancesGUID;
                                        elPair.HostElement.RvtFileName = tmpHost.RvtFileName;
                                    }
                                }
                            }

                            //Get pipe/main element
                            if (!CollectionUtils.IsNullOrEmptyIList(elPair.CuttingElements))
                            {
                                foreach (var cuttingElement in elPair.CuttingElements)
                                {
                                    // GetPipe also stores the DocumentInfo of the document where
                                    // the element was found on the cutting element.
                                    cuttingElement.oElement = GetPipe(cuttingElement);

                                    //Get pipe/sub element
                                    var combinedCUttingElement = cuttingElement as CombinedCuttingElement;
                                    if (combinedCUttingElement != null)
                                    {
                                        if (!CollectionUtils.IsNullOrEmptyIList(combinedCUttingElement.CuttingElements))
                                        {
                                            foreach (var tmpCuttingElement in combinedCUttingElement.CuttingElements)
                                            {
                                                tmpCuttingElement.oElement = GetPipe(tmpCuttingElement);
                                            }
                                        }
                                    }
                                }
                            }

                            //Get opening
                            elPair.oElement = GetOpening(elPair);
                            // Depth is read only when the opening was found; otherwise the pair
                            // keeps whatever Depth it held before.
                            if (elPair.oElement != null)
                            {
                                // Get Parameter depth
                                var parameterDepth = ParameterUtilsAc.GetMultiLanguageParameter(elPair.oElement, GlobalParametersOpenings.ParameterName_Depth);
                                // The depth parameter is found through a lookup that accepts the
                                // name in several languages, then read as a double.
                                elPair.Depth = ParameterUtilsAc.GetParameterValueAsDoubleNotNullable(parameterDepth);
                            }

                            //Get recursive
                            if (!CollectionUtils.IsNullOrEmpty(elPair.SubElementPairs))
                            {
                                // Recursion on the same method, so sub pairs get the same host,
                                // cutting element and opening resolution.
                                CollectElementsForOpeningElementPairs1(elPair.SubElementPairs);
                            }

                            //Get recursive
                            if (!CollectionUtils.IsNullOrEmpty(elPair.SubElementPairsFromXml))
                            {
                                // Pairs loaded from XML are kept in a separate list and need their
                                // own recursive pass.
                                CollectElementsForOpeningElementPairs1(elPair.SubElementPairsFromXml);
                            }
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// True only for an element whose category is in the current host set and which is not a
        /// curtain wall.
        /// </summary>
        public bool IsValidHost(Element host)
        {
            return IsValidElement(_hostCategories, host);
        }

        /// <summary>
        /// True only for an element whose category is in the current cutting set and which is not a
        /// curtain wall.
        /// </summary>
        public bool IsValidCuttingElement(Element cuttingElement)
        {
            return IsValidElement(_cuttingCategories, cuttingElement);
        }

        /// <summary>
        /// Shared check used by both wrappers and by the fallback lookup. A null element, missing
        /// category or category outside the set returns false, and so does a null set, because its
        /// exception is caught. A wall with a curtain grid is rejected even when Wall is in the
        /// set, so curtain walls never count as valid hosts.
        /// </summary>
        public bool IsValidElement(HashSet<int> predefinedCategories, Element element)
        {
            try
            {
                if (element != null &&
                        element.Category != null &&
                        element.Category.Id != null &&
                        predefinedCategories.Contains(element.Category.Id.IntegerValue))
                {
                    //Skip wall curtain.
                    if (element is Wall && (element as Wall)?.CurtainGrid != null) return false;
                    return true;
                }
            }
            catch
            {
                //ignore   
            }
            // Reached for every rejected element and for any exception raised while checking.
            return false;
        }

        /// <summary>
        /// Get Document by title or FirsDoc if all is null.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public Document GetDocumentByTitleOrDefault(string title)
        {
            // A title is treated as a linked file name only when it contains ".rvt" in any case.
            // For "Structure.RVT" it compares each document's lowercased Title with
            // "structure.rvt" and with "structure", and returns the first match. A .rvt title with
            // no match gives null, not the current document; any other title returns
            // CurrentProjectDocument; a null title throws and gives null.
            try
            {
                //Title of External doc 
                if (title.ToLower().Contains(".rvt"))
                {
                    string documentName = title.ToLower().Trim();
                    // Replace removes every ".rvt" in the name, not only a trailing one.
                    string nameNoRVT = documentName.Replace(".rvt", "");
                    var document = AllDocuments.Find(x =>
                        x.Title.ToLower() == documentName ||
                        x.Title.ToLower() == nameNoRVT);
                    if (document != null)
                    {
                        return document;
                    }
                }
                else
                {
                    return CurrentProjectDocument;
                }
            }
            catch
            {
                //ignored
            }
            return null;
        }

        /// <summary>
        /// Get DocumentInfo by title or First DocumentInfo if all is null.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public DocumentInfo GetDocumentInfoByTitleOrDefault(string title)
        {
            // Same title rules as GetDocumentByTitleOrDefault, matched against each entry's
            // Doc.Title. A title without ".rvt" returns the first entry whose LinkDocInst is null,
            // the entry for a document that is not a link; an unmatched .rvt title returns null.
            try
            {
                //Title of External doc 
                if (title.ToLower().Contains(".rvt"))
                {
                    string documentName = title.ToLower().Trim();
                    string nameNoRVT = documentName.Replace(".rvt", "");
                    var docInfo = AllDocumentsInfo.Find(x =>
                        x.Doc.Title.ToLower() == documentName ||
                        x.Doc.Title.ToLower() == nameNoRVT);
                    if (docInfo != null)
                    {
                        return docInfo;
                    }
                }
                else
                {
                    return AllDocumentsInfo.Find(x => x.LinkDocInst == null);
                }
            }
            catch
            {
                //ignored
            }
            return null;
        }

        /// <summary>
        /// Integer ids are only unique within one document, so the same id can name unrelated
        /// elements in the project and in each link. The first document in AllDocuments order
        /// holding an id whose element is a non-type instance in a cutting category wins.
        /// </summary>
        public Element GetPipe(int pipeId)
        {
            try
            {
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        Element pipe = CollectorUtils.GetElement(doc, pipeId);
                        if (pipe != null && !(pipe is FamilySymbol) &&
                                pipe.Category != null &&
                                GlobalParametersOpenings.PredefinedCategoriesCutting.Contains(
                                    pipe.Category.Id.IntegerValue))
                        {
                            return pipe;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Same search order and id caveat as GetPipe(int), but the category must be one of the MEP
        /// opening categories.
        /// </summary>
        public Element GetOpening(int openingId)
        {
            try
            {
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        Element opening = CollectorUtils.GetElement(doc, openingId);
                        if (opening != null && !(opening is FamilySymbol) && opening.Category != null &&
                                GlobalParametersOpenings.MepOpeningCategories.Contains(
                                    opening.Category.Id.IntegerValue))
                        {
                            return opening;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return null;
        }

        /// <summary>
        /// Unlike the integer overload this one does not reject FamilySymbol; GetPipe(ElementPair)
        /// applies that check on its result.
        /// </summary>
        public Element GetPipe(string pipeGUID)
        {
            try
            {
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        var pipe = CollectorUtils.GetElement(doc, pipeGUID);
                        if (pipe != null && pipe.Category != null &&
                                GlobalParametersOpenings.PredefinedCategoriesCutting.Contains(
                                    pipe.Category.Id.IntegerValue))
                        {
                            return pipe;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return null;
        }

        /// <summary>
        /// A missing element or category passes -1 to IsMepOpening; type elements are rejected
        /// after the category test.
        /// </summary>
        public Element GetOpening(string openingGUID)
        {
            try
            {
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        var opening = CollectorUtils.GetElement(doc, openingGUID);
                        if (GlobalParametersOpenings.IsMepOpening(opening?.Category?.Id.IntegerValue ?? -1) &&
                            !(opening is FamilySymbol))
                        {
                            return opening;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return null;
        }

        /// <summary>
        /// Tries the pair's cutting element unique id first and falls back to its integer id when
        /// the id string is blank, finds nothing or finds a type. A null CuttingElement throws and
        /// yields null.
        /// </summary>
        public Element GetPipe(ElementPair elPair)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(elPair.CuttingElement.GUID))
                {
                    Element tmp = GetPipe(elPair.CuttingElement.GUID);
                    if (tmp != null && !(tmp is FamilySymbol))
                    {
                        return tmp;
                    }
                }
                return GetPipe(elPair.CuttingElement.Id);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Get Pipe
        /// </summary>
        /// <param name="cuttingElement"></param>
        /// <returns></returns>
        public Element GetPipe(CuttingElement cuttingElement)
        {
            // Delegates to GetElement with the cutting category set and also requires the exact
            // category id stored on the model, so a found element of a different cutting category
            // is rejected. The DocumentInfo GetElement settles on is written to the model only
            // when an element comes back. A null Category on the model throws and yields null.
            try
            {
                if (cuttingElement != null)
                {
                    DocumentInfo docInfo = null;
                    Element element = GetElement(cuttingElement.GUID, cuttingElement.Id,
                        cuttingElement.RvtFileName, cuttingElement.RvtFileNameWithoutExtension, cuttingElement.LinkedDocInstancesGUID, GlobalParametersOpenings.PredefinedCategoriesCutting, ref docInfo, cuttingElement.Category.Id);
                    if (element != null && !(element is FamilySymbol))
                    {
                        cuttingElement.DocInfo = docInfo;
                    }
                    return element;
                }
            }
            catch { }
            return null;
        }

        public Element GetHost(ElementPair elPair)
        {
            // Resolves the pair's host in the document recorded on it, or, when the host carries
            // no file name, in the document recorded on the first sub pair that has one. The
            // allowed categories depend on whether the pair's OpeningStatus is Exported.
            try
            {
                if (elPair?.HostElement != null)
                {
                    DocumentInfo docInfo = null;
                    var host = elPair.HostElement;
                    if (string.IsNullOrWhiteSpace(host.RvtFileName))
                    {
                        if (!CollectionUtils.IsNullOrEmptyIList(elPair.SubElementPairs))
                        {
                            if (elPair.SubElementPairs.Any(x => !string.IsNullOrWhiteSpace(x.HostElement?.RvtFileName)))
                            {
                                // Only the file name, link instance id and integer id are taken
                                // from this sub pair host; the unique id passed below still comes
                                // from the pair's own HostElement.
                                host = elPair.SubElementPairs.Find(x => !string.IsNullOrWhiteSpace(x.HostElement?.RvtFileName)).HostElement;
                            }
                        }
                    }

                    Element element = GetElement(elPair.HostElement.GUID, host.Id, host.RvtFileName, host.RvtFileNameWithoutExtension, host.LinkedDocInstancesGUID, GlobalParametersOpenings.PredefinedHostCategoriesToCut(elPair.OpeningStatus == OpeningType.Exported), ref docInfo);
                    if (element != null && !(element is FamilySymbol))
                    {
                        // The DocumentInfo is stored on the pair's own HostElement even when the
                        // lookup used a sub pair's file data.
                        elPair.HostElement.DocInfo = docInfo;
                    }
                    return element;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Get element
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="id"></param>
        /// <param name="rvtFileName"></param>
        /// <param name="rvtFileNameWithoutExtension"></param>
        /// <param name="rvtFileInstanceGuid"></param>
        /// <param name="predefinedCategories"></param>
        /// <param name="docInfo"></param>
        /// <param name="elementCategory"></param>
        /// <returns></returns>
        public Element GetElement(string guid, int id, string rvtFileName, string rvtFileNameWithoutExtension, string rvtFileInstanceGuid, HashSet<int> predefinedCategories, ref DocumentInfo docInfo, int elementCategory = -1)
        {
            // Works in two phases. First it picks one DocumentInfo (by link instance id, then by
            // file name, or the non-linked entry when no file name is given) and looks the element
            // up there. If that yields nothing acceptable, it scans every DocumentInfo in order.
            // docInfo is passed by reference: it reports the document of the found element, and
            // may be left pointing at the document picked in the first phase even when null is
            // returned.
            try
            {
                Element element = null;
                // Get document at first
                if (!string.IsNullOrWhiteSpace(rvtFileName))
                {
                    //use UID
                    if (!string.IsNullOrWhiteSpace(rvtFileInstanceGuid))
                    {
                        // Matches the link instance's UniqueId case-insensitively. When no link
                        // instance id is given, docInfo keeps the value the caller passed in, and
                        // a non-null value skips the name searches below.
                        docInfo = AllDocumentsInfo.Find(x => x.LinkDocInst != null && x.LinkDocInst.UniqueId.ToLower() == rvtFileInstanceGuid?.Trim().ToLower());
                    }

                    // Name matches run from strict to loose: exact title with or without extension
                    // among links, then a title starting with either name among links, then the
                    // same prefix test over every entry including the current project. For
                    // "MEP.rvt" and "MEP", a link titled "MEP" matches in the first step and one
                    // titled "MEP_old" only in the second.
                    if (docInfo == null)
                    {
                        //use name of Doc.
                        docInfo = AllDocumentsInfo.Find(x =>
                                        x.LinkDocInst != null &&
                                        (x.DocTitle.Trim().ToLower() == rvtFileName?.Trim().ToLower() ||
                                        x.DocTitle.Trim().ToLower() == rvtFileNameWithoutExtension?.Trim().ToLower()));
                        if (docInfo == null)
                        {
                            // StartsWith throws on a null argument, so a null name without
                            // extension can end the whole method through the outer catch with
                            // null.
                            docInfo = AllDocumentsInfo.Find(x =>
                                x.LinkDocInst != null &&
                                (x.DocTitle.Trim().ToLower().StartsWith(rvtFileName?.Trim().ToLower()) ||
                                x.DocTitle.Trim().ToLower().StartsWith(rvtFileNameWithoutExtension?.Trim().ToLower())));
                            if (docInfo == null)
                            {
                                docInfo = AllDocumentsInfo.Find(x =>
                                    x.DocTitle.Trim().ToLower().StartsWith(rvtFileName?.Trim().ToLower()) ||
                                    x.DocTitle.Trim().ToLower().StartsWith(rvtFileNameWithoutExtension?.Trim().ToLower()));
                            }
                        }
                    }
                }
                else
                {
                    //Use Current Doc.
                    docInfo = AllDocumentsInfo.Find(x => x.LinkDocInst == null);
                }

                // Inside the chosen document the unique id is tried first and the integer id
                // second; types and elements without a category are discarded at each step.
                if (docInfo != null)
                {
                    if (!string.IsNullOrWhiteSpace(guid))
                    {
                        element = CollectorUtils.GetElement(docInfo.Doc, guid);
                        if (element is FamilySymbol || element?.Category == null)
                            element = null;
                    }

                    if (element == null)
                    {
                        element = CollectorUtils.GetElement(docInfo.Doc, id);
                        if (element is FamilySymbol || element?.Category == null)
                            element = null;
                    }

                    // The default elementCategory of -1 means no exact category is required; any
                    // other value must equal the element's category id.
                    if (element?.Category != null && elementCategory != -1)
                    {
                        if (element.Category.Id.IntegerValue != elementCategory)
                            element = null;
                    }

                    // Finally the category must be in the allowed set, otherwise the first phase
                    // counts as failed and the wide search runs.
                    if (element?.Category != null && !predefinedCategories.Contains(element.Category.Id.IntegerValue))
                    {
                        element = null;
                    }

                }

                //Search Everywhere in case document has changed!
                if (element == null)
                {
                    // The wide search repeats the same unique id then integer id lookup in every
                    // document. The integer id can hit an unrelated element in another file, so
                    // the category checks are the only guard against a wrong match.
                    foreach (var doc in AllDocumentsInfo)
                    {
                        if (doc?.Doc != null)
                        {
                            // An exception in one document is swallowed so the scan moves on to
                            // the next document.
                            try
                            {
                                if (!string.IsNullOrWhiteSpace(guid))
                                {
                                    element = CollectorUtils.GetElement(doc.Doc, guid);
                                    if (element is FamilySymbol || element?.Category == null)
                                        element = null;
                                }

                                if (element == null)
                                {
                                    element = CollectorUtils.GetElement(doc.Doc, id);
                                    if (element is FamilySymbol || element?.Category == null)
                                        element = null;
                                }

                                if (element?.Category != null && elementCategory != -1)
                                {
                                    if (element.Category.Id.IntegerValue != elementCategory)
                                    {
                                        element = null;
                                        // A category mismatch skips this document without running
                                        // the category set test.
                                        continue;
                                    }
                                }

                                if (element?.Category != null && predefinedCategories.Contains(element.Category.Id.IntegerValue))
                                {
                                    // Success reports the matching document through docInfo and
                                    // stops the scan at the first hit.
                                    docInfo = doc;
                                    break;
                                }
                                else
                                    element = null;
                            }
                            catch { }
                        }
                    }
                }

                // Null here means neither phase found an element passing every check.
                return element;
            }
            catch { }
            return null;
        }

        public Element GetOpening(ElementPair elPair)
        {
            // The opening is found by the pair's unique id first, then by its integer id unless
            // that is -1, which marks a missing id. A null pair throws and gives null.
            try
            {
                if (!string.IsNullOrWhiteSpace(elPair.GUID))
                {
                    Element opening = GetOpening(elPair.GUID);
                    if (opening != null)
                    {
                        return opening;
                    }
                }
                if (elPair.Id != -1)
                {
                    return GetOpening(elPair.Id);
                }
            }
            catch
            {
            }
            return null;
        }

        public Element GetWindowDoor(ElementPair elPair)
        {
            // Same unique id then integer id order as GetOpening(ElementPair), but accepts only
            // window and door style structural opening categories.
            try
            {
                if (!string.IsNullOrWhiteSpace(elPair.GUID))
                {
                    Element opening = GetWindowDoor(elPair.GUID);
                    if (opening != null)
                    {
                        return opening;
                    }
                }
                if (elPair.Id != -1)
                {
                    return GetWindowDoor(elPair.Id);
                }
            }
            catch
            {
            }
            return null;
        }

        public Element GetWindowDoor(string openingGUID)
        {
            // Returns the first element, in AllDocuments order, with this unique id whose category
            // is a structural opening category; type elements are not excluded here.
            try
            {
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        var opening = CollectorUtils.GetElement(doc, openingGUID);
                        if (opening != null && opening.Category != null &&
                            GlobalParametersOpenings.StructuralOpeningCategories.Contains(
                                opening.Category.Id.IntegerValue))
                        {
                            return opening;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return null;
        }

        public Element GetWindowDoor(int openingId)
        {
            // Same category check by integer id, with the usual caveat that ids repeat across
            // documents.
            try
            {
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        var opening = CollectorUtils.GetElement(doc, openingId);
                        if (opening != null && opening.Category != null &&
                            GlobalParametersOpenings.StructuralOpeningCategories.Contains(
                                opening.Category.Id.IntegerValue))
                        {
                            return opening;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return null;
        }

        #region Damper 

        public Element GetDamper(ElementPair elPair)
        {
            // The unique id path accepts only duct accessories, but the integer id path goes
            // through GetOpening(int), which accepts MEP opening categories instead.
            try
            {
                if (!string.IsNullOrWhiteSpace(elPair.GUID))
                {
                    Element opening = GetDamper(elPair.GUID);
                    if (opening != null)
                    {
                        return opening;
                    }
                }
                if (elPair.Id != -1)
                {
                    return GetOpening(elPair.Id);
                }
            }
            catch
            {
            }
            return null;
        }

        public Element GetDamper(string damperGUID)
        {
            try
            {
                // Returns the first element with this unique id whose category is exactly
                // OST_DuctAccessory.
                foreach (Document doc in AllDocuments)
                {
                    if (doc != null)
                    {
                        var opening = CollectorUtils.GetElement(doc, damperGUID);
                        if (opening != null && opening.Category != null &&
                            opening.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctAccessory)
                        {
                            return opening;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return null;
        }
        #endregion Damper

        /// <summary>
        /// Get pipe
        /// </summary>
        /// <param name="pipeId"></param>
        /// <param name="pipeDocument"></param>
        /// <param name="valid"></param>
        /// <returns></returns>
        public Element GetPipeFromPipeDocumentOrFallback(ElementId pipeId, Document pipeDocument, ref bool valid)
        {
            // valid is only written when the element found in pipeDocument fails the check;
            // otherwise the caller's value is kept.
            return GetValidElementFromDocumentOrFallback(_cuttingCategories, pipeId, pipeDocument, ref valid);
        }

        /// <summary>
        /// Get host
        /// </summary>
        /// <param name="hostId"></param>
        /// <param name="hostDocument"></param>
        /// <param name="valid"></param>
        /// <returns></returns>
        public Element GetHostFromHostDocumentOrFallback(ElementId hostId, Document hostDocument, ref bool valid)
        {
            // Same fallback rules as the pipe variant, using the current host category set.
            return GetValidElementFromDocumentOrFallback(_hostCategories, hostId, hostDocument, ref valid);
        }

        /// <summary>
        /// Get valid element from document
        /// </summary>
        /// <param name="predefinedCategories"></param>
        /// <param name="elementId"></param>
        /// <param name="elementDocument"></param>
        /// <param name="valid"></param>
        /// <returns></returns>
        private Element GetValidElementFromDocumentOrFallback(HashSet<int> predefinedCategories, ElementId elementId, Document elementDocument, ref bool valid)
        {
            // Looks the element up in the given document and returns it if it passes
            // IsValidElement. Otherwise it tries the same ElementId in each of AllDocuments: on
            // the first valid hit valid becomes true and the loop stops. With three documents and
            // no valid hit, valid ends false and the returned element is whatever the third
            // document held for that id, possibly null or an element of another category. If
            // AllDocuments is empty, valid is left unchanged.
            Element element = null;
            try
            {
                if (elementDocument != null)
                {
                    element = CollectorUtils.GetElement(elementDocument, elementId);
                }

                if (!IsValidElement(predefinedCategories, element))
                {
                    foreach (Document doc in AllDocuments)
                    {
                        element = CollectorUtils.GetElement(doc, elementId);
                        if (IsValidElement(predefinedCategories, element))
                        {
                            valid = true;
                            break;
                        }
                        valid = false;
                    }
                }
            }
            catch { }
            return element;
        }

        /// <summary>
        /// Get list of ifc elements.
        /// </summary>
        /// <returns></returns>
        public List<Element> GetIfcElements()
        {
            // Gathers from every document in AllDocuments, the project and its links.
            return GetIfcElements(AllDocuments);
        }

        /// <summary>
        /// Get cutting elements filter.
        /// </summary>
        /// <returns></returns>
        public static ElementFilter GetCuttingCategoriesFilter()
        {
            // Turns each integer in PredefinedCategoriesCutting back into a BuiltInCategory so one
            // filter passes elements of any of those categories.
            var filter = new List<BuiltInCategory>();
            foreach (int catID in GlobalParametersOpenings.PredefinedCategoriesCutting)
            {
                filter.Add((BuiltInCategory)catID);
            }
            return new ElementMulticategoryFilter(filter);
        }

        /// <summary>
        /// Get ifc elements of cutting categories from document.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<Element> GetIfcElements(Document doc)
        {
            // Collects instances, not types, of the cutting categories and keeps those whose
            // IFC_GUID parameter reads as a non-blank string. An exception midway returns the
            // elements gathered before it.
            var ifcElements = new List<Element>();
            try
            {
                //Get filter
                var ifcGuidParameterFilter = GetIfcGuidParameterFilter();
                var cuttingCategories = GetCuttingCategoriesFilter();
                var collector = new FilteredElementCollector(doc).WherePasses(cuttingCategories)
                                            .WhereElementIsNotElementType();
                foreach (var item in collector)
                {
                    //Get guid.
                    var strIfcGuid = ParameterUtilsAc.GetParameterValueString(item, BuiltInParameter.IFC_GUID);

                    //Validate guid.
                    if (!string.IsNullOrWhiteSpace(strIfcGuid))
                    {
                        ifcElements.Add(item);
                    }
                }
            }
            catch { }
            return ifcElements;
        }

        /// <summary>
        /// Get IFC parameter filter.
        /// </summary>
        /// <returns></returns>
        public static ElementFilter GetIfcGuidParameterFilter()
        {
            //Create filter.
            var parameterId = new ElementId(BuiltInParameter.IFC_GUID);
            // The rule tests IFC_GUID for equality with the empty string, case-insensitively;
            // wrapping it in FilterInverseRule makes the filter pass elements whose value is not
            // empty.
            var provider = new ParameterValueProvider(parameterId);
            FilterStringRuleEvaluator evaluator = new FilterStringEquals();
            var rule = new FilterStringRule(provider, evaluator, string.Empty, false);
            var inverseRule = new FilterInverseRule(rule);
            return new ElementParameterFilter(inverseRule);
        }

        /// <summary>
        /// Get list of ifc elements from documents.
        /// </summary>
        /// <returns></returns>
        public static List<Element> GetIfcElements(IList<Document> allDocuments)
        {
            // Each per-document call catches its own errors, so a failing document adds nothing
            // while the others still contribute; a null list gives an empty result.
            var ifcElements = new List<Element>();
            try
            {
                foreach (var item in allDocuments)
                {
                    ifcElements.AddRange(GetIfcElements(item));
                }
            }
            catch { }
            return ifcElements;
        }

        /// <summary>
        /// Load Family.
        /// </summary>
        /// <param name="doc"></param>
        public static bool LoadOpeningFamilies(Document doc)
        {
            // Picks the "Imperial" subfolder of the component library when the document displays
            // imperial units and "Metric" otherwise, then makes sure both the rectangular and
            // round face opening families are loaded from it. Both loads are attempted even if the
            // first fails, and true is returned only when both families end up present.
            try
            {
                const string prefix = "Metric";
                string pathRectRFA = GlobalParametersOpenings.Rectangular_Face_Opening_RFA;
                string pathRndRFA = GlobalParametersOpenings.Round_Face_Opening_RFA;
                if (doc.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                {
                    const string prefixInch = "Imperial";
                    var folderInch = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), prefixInch);
                    var rectFamily = LoadFamilyFromTemplates(doc, pathRectRFA, folderInch);
                    var roundFamily = LoadFamilyFromTemplates(doc, pathRndRFA, folderInch);
                    return (rectFamily != null && roundFamily != null);
                }
                else
                {
                    var folderInch = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), prefix);
                    var rectFamily = LoadFamilyFromTemplates(doc, pathRectRFA, folderInch);
                    var roundFamily = LoadFamilyFromTemplates(doc, pathRndRFA, folderInch);
                    return (rectFamily != null && roundFamily != null);
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Load Family with name.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="name"></param>
        public static bool LoadOpeningFamilies(Document doc, string name)
        {
            // Same folder choice as the two-family overload, loading only the named family; true
            // when it ends up present.
            try
            {
                const string prefix = "Metric";
                if (doc.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                {
                    const string prefixInch = "Imperial";
                    var folderInch = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), prefixInch);
                    var family = LoadFamilyFromTemplates(doc, name, folderInch);
                    return (family != null);
                }
                else
                {
                    var folderInch = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), prefix);
                    var family = LoadFamilyFromTemplates(doc, name, folderInch);
                    return (family != null);
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Load family by name, from the library folder if it is missing or has no types.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="name"></param>
        /// <param name="libraryPath"></param>
        /// <returns></returns>
        public static Family LoadFamilyFromTemplates(Document doc, string name, string libraryPath)
        {
            // A family already in the document that has at least one type is returned without
            // touching the library. One with no types is reloaded with overwrite from
            // "<libraryPath>/<name>.rfa"; a missing one is loaded fresh from the same path. The
            // name lookup and the fresh load sit outside the try, so their exceptions reach the
            // caller.
            Family family = CollectorUtils.GetFamilyByName(doc, name);
            try
            {
                if (family != null)
                {
                    var symbolIds = family.GetFamilySymbolIds();
                    if (symbolIds == null || symbolIds.Count == 0)
                    {
                        string familyPath = Path.Combine(libraryPath, name + ".rfa");
                        var loadResult = default(LoadFamilyResult);
                        family = FamilyLoaderUtilities.LoadFamilyOverwriteExisting(doc, familyPath, false, ref loadResult, string.Empty, null);
                    }
                }
            }
            catch { }

            // Also reached when the overwrite returned null. If the overwrite threw instead,
            // family still holds the existing family without types and is returned as it is.
            if (family == null)
            {
                string familyPath = Path.Combine(libraryPath, name + ".rfa");
                var loadResult = default(LoadFamilyResult);
                family = FamilyLoaderUtilities.LoadFamily(doc, familyPath, false, ref loadResult, ConfigAppDomain.GetComponentDisplayName(), true);
            }
            return family;
        }

        /// <summary>
        /// Get OpeningSymbolByOpeningPairVatiant.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pair"></param>
        /// <param name="shape"></param>
        /// <returns></returns>
        public static FamilySymbol GetOpeningSymbolByOpeningPairOrShape(Document doc, ElementPair pair, OpeningShape shape)
        {
            // A stored "Family:Type" name takes priority; when it is blank or matches no symbol,
            // the default symbol for the requested shape is used. Null means neither was found in
            // the document.
            FamilySymbol destSymbol = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(pair.FamilyAndType))
                {
                    destSymbol = GetOpeningSymbolByOpeningPair(doc, pair);
                }

                if (destSymbol == null)
                {
                    destSymbol = GetOpeningSymbolByOpeningShape(doc, shape);
                }
            }
            catch { }
            return destSymbol;
        }

        /// <summary>
        /// GetOpeningSymbolByOpeningShape.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="shape"></param>
        /// <returns></returns>
        public static FamilySymbol GetOpeningSymbolByOpeningShape(Document doc, OpeningShape shape)
        {
            // Round selects the round family and type names; every other shape value keeps the
            // rectangular defaults. Symbols are pooled across all MEP opening categories, so a
            // matching family in any of them is accepted.
            FamilySymbol destSymbol = null;
            try
            {
                string familyName = GlobalParametersOpenings.Rectangular_Face_Opening_RFA;
                var type = GlobalParametersOpenings.Rectangular_Face_Opening_SymbolName;
                if (shape == OpeningShape.Round)
                {
                    familyName = GlobalParametersOpenings.Round_Face_Opening_RFA;
                    type = GlobalParametersOpenings.Round_Face_Opening_SymbolName;
                }

                //Collect all mep openings.
                var allSymbols = new List<Element>();
                foreach (int id in GlobalParametersOpenings.MepOpeningCategories)
                {
                    var mepOpeningSymbols = CollectorUtils.GetFamilySymbolsOfCategory(doc, (BuiltInCategory)id);
                    if (!CollectionUtils.IsNullOrEmptyIList(mepOpeningSymbols))
                    {
                        allSymbols.AddRange(mepOpeningSymbols);
                    }
                }

                //Validate openings.
                if (!CollectionUtils.IsNullOrEmpty(allSymbols))
                {
                    destSymbol = CollectorUtils.GetFamilySymbolByNameAndFamilyName(type, familyName, allSymbols, true);
                }
            }
            catch { }
            return destSymbol;
        }

        /// <summary>
        /// Get Element by family and type name.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static FamilySymbol GetOpeningSymbolByOpeningPair(Document doc, ElementPair item)
        {
            FamilySymbol destSymbol = null;
            try
            {
                // The text must split on ':' into exactly two parts, family then type. "Opening :
                // 100" gives family "Opening" and type "100" after trimming; text without a colon
                // or with two colons returns null.
                if (!string.IsNullOrWhiteSpace(item?.FamilyAndType))
                {
                    //Split family and type name.
                    var splited = item.FamilyAndType.Split(new[] { ':' });
                    if (splited.Length == 2)
                    {
                        //Collect all mep openings.
                        var allSymbols = new List<Element>();
                        foreach (int id in GlobalParametersOpenings.MepOpeningCategories)
                        {
                            var mepOpeningSymbols = CollectorUtils.GetFamilySymbolsOfCategory(doc, (BuiltInCategory)id);
                            if (!CollectionUtils.IsNullOrEmptyIList(mepOpeningSymbols))
                            {
                                allSymbols.AddRange(mepOpeningSymbols);
                            }
                        }

                        //Validate openings.
                        if (!CollectionUtils.IsNullOrEmpty(allSymbols))
                        {
                            destSymbol = CollectorUtils.GetFamilySymbolByNameAndFamilyName(splited[1].Trim(),
                                        splited[0].Trim(), allSymbols, true);
                        }
                    }
                }
            }
            catch { }
            return destSymbol;
        }

        /// <summary>
        /// Get Element by family and type name and category.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="family"></param>
        /// <param name="type"></param>
        /// <param name="catId"></param>
        /// <returns></returns>
        public static FamilySymbol GetOpeningSymbolFamilyAndTypeAndCategory(Document doc, string family, string type, BuiltInCategory catId)
        {
            // Searches symbols of the single given category; names are trimmed, and family or type
            // being null throws and gives null.
            FamilySymbol destSymbol = null;
            try
            {
                //Collect all symbols of category.
                var allSymbols = CollectorUtils.GetFamilySymbolsOfCategory(doc, catId);
                if (!CollectionUtils.IsNullOrEmpty(allSymbols))
                {
                    destSymbol = CollectorUtils.GetFamilySymbolByNameAndFamilyName(type.Trim(),
                                family.Trim(), allSymbols, false);
                }
            }
            catch { }
            return destSymbol;
        }

        /// <summary>
        /// Write Params To Element
        /// </summary>
        /// <param name="oAddedElement"></param>
        /// <param name="ExportParameters"></param>
        public static void WriteParamsToElement(Element oAddedElement, List<ParameterInfo> ExportParameters)
        {
            // For each usable ParameterInfo the target parameter is looked up in order: instance
            // by built-in parameter, type element by built-in parameter, instance by name, type
            // element by name. Entries that are null, INVALID or equal to the one further excluded
            // value are skipped. Parameter.Set needs an open transaction on the document; without
            // one each Set throws and is swallowed by the per-entry catch, which also keeps one
            // bad entry from stopping the rest.
            try
            {
                foreach (ParameterInfo current in ExportParameters)
                {
                    if (current != null && current.BuiltinParam != BuiltInParameter.INVALID && (int)current.BuiltinParam != -1005318)
                    {
                        try
                        {
                            Parameter parameter = ParameterUtilsAc.GetParameter(oAddedElement, current.BuiltinParam);
                            if (parameter == null)
                            {
                                parameter = ParameterUtilsAc.GetParameter(ElementInfoUtils.GetObjectTypeAsElement(oAddedElement), current.BuiltinParam);
                                if (parameter == null)
                                {
                                    parameter = ParameterUtilsAc.GetParameter(oAddedElement, current.Name);
                                    if (parameter == null)
                                        parameter = ParameterUtilsAc.GetParameter(ElementInfoUtils.GetObjectTypeAsElement(oAddedElement), current.Name);

                                }
                            }

                            // Only string and double parameters are written; integer and ElementId
                            // parameters, and read-only ones, are left as they are.
                            if (parameter != null && !parameter.IsReadOnly)
                            {
                                if (parameter.StorageType == StorageType.String)
                                {
                                    parameter.Set(current.Value);
                                }
                                else if (parameter.StorageType == StorageType.Double)
                                {
                                    parameter.Set(current.ApiValueDouble);
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        #region Structural Openings

        /// <summary>
        /// Collect all Elements for OpeningElementPairs.
        /// </summary>
        /// <param name="elementPairs">List<ElementPair></param>
        public void CollectElementsForStructuralOpeningElementPairs(List<ElementPair> elementPairs)
        {
            // Like the MEP collector, but the pair's opening is a window or door, and each cutting
            // element receives the element found from the pair's first CuttingElement rather than
            // from itself, so all of them get the same result. Only SubElementPairs are visited
            // recursively, not the XML sub pairs, and no depth is read.
            try
            {
                //Check elem
                if (!CollectionUtils.IsNullOrEmpty(elementPairs))
                {
                    foreach (var elPair in elementPairs)
                    {
                        if (elPair != null)
                        {
                            //Get host
                            elPair.HostElement.oElement = GetHost(elPair);


                            //Get opening
                            elPair.oElement = GetWindowDoor(elPair);

                            //Get pipe/main element
                            if (!CollectionUtils.IsNullOrEmptyIList(elPair.CuttingElements))
                            {
                                foreach (var cuttingElement in elPair.CuttingElements)
                                {
                                    cuttingElement.oElement = GetWindowDoorOpeningForStructuralOpening(elPair);
                                }
                            }

                            //Get recursive
                            if (!CollectionUtils.IsNullOrEmpty(elPair.SubElementPairs))
                            {
                                CollectElementsForStructuralOpeningElementPairs(elPair.SubElementPairs);
                            }

                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// When the pair's cutting element names a link instance, that instance is fetched from the
        /// current project, its linked document found by UniqueId and the cutting element's unique
        /// id looked up there, with no integer id fallback. Otherwise the pair's own unique id then
        /// integer id are searched across all documents. Only structural opening categories are
        /// accepted; any exception gives null.
        /// </summary>
        private Element GetWindowDoorOpeningForStructuralOpening(ElementPair elPair)
        {
            Element element = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(elPair.CuttingElement.LinkedDocInstancesGUID))
                {
                    var instance = CollectorUtils.GetElement(CurrentProjectDocument, elPair.CuttingElement.LinkedDocInstancesGUID) as Instance;
                    if (instance != null)
                    {
                        var docInfo = DocumentInfo.GetLinkedDocument(AllDocumentsInfo, instance.UniqueId);
                        if (docInfo != null)
                        {
                            var element1 = CollectorUtils.GetElement(docInfo.Doc, elPair.CuttingElement.GUID);
                            if (element1 != null && element1.Category != null &&
                                            GlobalParametersOpenings.StructuralOpeningCategories.Contains(
                                            element1.Category.Id.IntegerValue))
                            {
                                element = element1;
                            }
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(elPair.GUID))
                    {
                        Element opening = GetWindowDoor(elPair.GUID);
                        if (opening != null)
                        {
                            element = opening;
                        }
                    }
                    if (element == null && elPair.Id != -1)
                    {
                        element = GetWindowDoor(elPair.Id);
                    }
                }
            }
            catch
            {
                //ignore
                element = null;
            }
            return element;
        }

        /// <summary>
        /// Returns the link instance in the current project whose unique id is stored on the pair's
        /// cutting element; an element of another kind casts to null.
        /// </summary>
        public Element GetRVTInstanceForCuttingElement(ElementPair elPair)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(elPair.CuttingElement.LinkedDocInstancesGUID))
                {
                    var instance = CollectorUtils.GetElement(CurrentProjectDocument, elPair.CuttingElement.LinkedDocInstancesGUID) as Instance;
                    return instance;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// For each document it collects window and door instances, removes nested ones in place,
        /// drops any whose host is a wall of kind Curtain, and pairs the rest with their
        /// DocumentInfo. Null entries and documents are skipped; an exception returns the results
        /// of the documents handled before it.
        /// </summary>
        public static List<ElementAndDocumentInformation> GetAllProjectNotNestedWindowsAndDoors(List<DocumentInfo> AllDocumentInformationData)
        {
            List<ElementAndDocumentInformation> allElementsOutContainer =
                new List<ElementAndDocumentInformation>();
            try
            {
                foreach (DocumentInfo currentDocumentInfo in AllDocumentInformationData)
                {
                    if (currentDocumentInfo != null)
                    {
                        if (currentDocumentInfo.Doc != null)
                        {
                            //Get all windows and doors.
                            var filteredElementCollector = new FilteredElementCollector(currentDocumentInfo.Doc);
                            var elementMulticategoryFilter = new ElementMulticategoryFilter(new List<BuiltInCategory>()
                            {BuiltInCategory.OST_Windows, BuiltInCategory.OST_Doors});
                            List<Element> allElements = filteredElementCollector.WherePasses(elementMulticategoryFilter)
                                    .WhereElementIsNotElementType().ToList();
                            if (!CollectionUtils.IsNullOrEmptyIList(allElements))
                            {
                                // Filter out all nested windows and doors.
                                StructuralOpeningUtils.FilterOutNestedWindows(allElements);

                                //Filter out all windows/doors hosted in curtain walls.
                                if (!CollectionUtils.IsNullOrEmptyIList(allElements))
                                {
                                    // HostUtils.GetHost is evaluated twice for each element, once
                                    // for the type test and once for the cast.
                                    allElements.RemoveAll(x =>
                                        HostUtils.GetHost(x) is Wall && (HostUtils.GetHost(x) as Wall).WallType.Kind == WallKind.Curtain);
                                }

                                //Filter out all windows/doors hosted in curtain walls.
                                if (!CollectionUtils.IsNullOrEmptyIList(allElements))
                                {
                                    allElements.RemoveAll(x =>
                                        HostUtils.GetHost(x) is Wall && (HostUtils.GetHost(x) as Wall).WallType.Kind == WallKind.Curtain);
                                }

                                //Convert.
                                allElementsOutContainer.AddRange(ElementAndDocumentInformation.ConvertToList(currentDocumentInfo, allElements));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return allElementsOutContainer;
        }

        #endregion Structural Openings

        #region Duct Openings

        /// <summary>
        /// Get curves from revit element ExtCuttingElement.
        /// </summary>
        /// <param name="cuttingElement"></param>
        /// <returns></returns>
        public Curve GetLocationCurveForCuttingElement(Element cuttingElement)
        {
            // Gets the element's location curve and, when the element lives in a linked document,
            // moves it into project coordinates with the link instance transform. The link is
            // found by comparing the element document's Title with each linked entry's DocTitle
            // case-insensitively; the first match wins. Elements of the current project match no
            // linked entry and keep their curve. A link translated by (10,0,0) with no rotation
            // moves an endpoint at (0,0,0) to (10,0,0).
            Curve curve = null;
            try
            {
                if (cuttingElement != null)
                {
                    curve = GetLocationCurveCurve(cuttingElement);
                    if (curve != null)
                    {
                        //Get transform.
                        Transform transform = null;
                        XYZ startPoint = CurveUtils.GetEndPoint(curve, 0);
                        XYZ endPoint = CurveUtils.GetEndPoint(curve, 1);
                        if (CurrentProjectDocument != null)
                        {
                            Instance instance = null;
                            if (AllDocumentsInfo != null && cuttingElement.Document != null && !string.IsNullOrWhiteSpace(cuttingElement.Document.Title))
                            {
                                //found document instance.
                                foreach (DocumentInfo documentInformation in AllDocumentsInfo)
                                {
                                    if (documentInformation.LinkDocInst != null && cuttingElement.Document.Title.ToLower() == documentInformation.DocTitle.ToLower())
                                    {
                                        instance = documentInformation.LinkDocInst;
                                        break;
                                    }
                                }
                            }

                            //Get trasform.
                            if (instance != null)
                            {
                                Transform totalTransform = instance.GetTransform();
                                if (totalTransform != null)
                                {
                                    if (totalTransform.Origin != null)
                                    {
                                        transform = totalTransform;
                                    }
                                }
                            }
                        }

                        // Create new line
                        if (transform != null)
                        {
                            startPoint = transform.OfPoint(startPoint);
                            endPoint = transform.OfPoint(endPoint);
                            // Only the two endpoints are transformed, so an arc becomes a straight
                            // line between the moved endpoints.
                            curve = LineUtils.NewLine(startPoint, endPoint, true);
                        }
                    }
                }
            }
            catch
            {
            }
            return curve;
        }

        public static Curve GetLocationCurveCurve(Element oElement)
        {
            // Structural framing uses the beam center line helper; every other element uses its
            // location curve. There is no try here, so failures reach the caller.
            if (oElement?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
            {
                return BeamUtils.GetCenterLine(oElement, true);
            }
            else
                return LocationUtils.GetLocationCurveCurve(oElement);
        }

        #endregion Duct Openings

        #region Dampers
        public void CollectElementsForDamperElementPairs(List<ElementPair> elementPairs)
        {
            // For each pair the host, each cutting element and the damper are resolved; combined
            // cutting elements are not expanded, sub pairs are not visited and no depth is read.
            // An exception ends the rest of the list.
            try
            {
                //Check elem
                if (!CollectionUtils.IsNullOrEmpty(elementPairs))
                {
                    foreach (var elPair in elementPairs)
                    {
                        if (elPair != null)
                        {
                            //Get host
                            elPair.HostElement.oElement = GetHost(elPair);

                            //Get pipe/main element
                            if (!CollectionUtils.IsNullOrEmptyIList(elPair.CuttingElements))
                            {
                                foreach (var cuttingElement in elPair.CuttingElements)
                                {
                                    cuttingElement.oElement = GetPipe(cuttingElement);
                                }
                            }

                            //Get opening
                            elPair.oElement = GetDamper(elPair);

                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        public static bool LoadWindowDoorOpeningFamilies(Document doc)
        {
            // Loads every .rfa in the "WindowDoorOpenings" folder under the Imperial or Metric
            // library folder, top level only. It returns true even when loading throws.
            try
            {
                const string prefix = "Metric";
                if (doc.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                {
                    const string prefixInch = "Imperial";
                    var folderInch = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), prefixInch, "WindowDoorOpenings");
                    FamilyLoaderUtilities.LoadAllRFAFromLibrary(doc, folderInch, true, string.Empty, ConfigAppDomain.GetComponentDisplayName(), false, SearchOption.TopDirectoryOnly, true, false);
                }
                else
                {
                    var folderInch = Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), prefix, "WindowDoorOpenings");
                    FamilyLoaderUtilities.LoadAllRFAFromLibrary(doc, folderInch, true, string.Empty, ConfigAppDomain.GetComponentDisplayName(), false, SearchOption.TopDirectoryOnly, true, false);
                }
            }
            catch { }
            return true;
        }

        public ElementAndDocInstance GetElementByLinkedReference(Reference reference)
        {
            // Asks each linked document in LinkedDocumentsInfo order to resolve the reference and
            // pairs the first element found with its link instance. Null means no link resolved it
            // or an exception occurred.
            ElementAndDocInstance result = null;
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(LinkedDocumentsInfo))
                {
                    foreach (var docInfo in LinkedDocumentsInfo)
                    {
                        var _element = docInfo.Doc.GetElement(reference);
                        if (_element != null)
                        {
                            result = new ElementAndDocInstance()
                            {
                                DocInst = docInfo.LinkDocInst,
                                E = _element
                            };
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public List<ElementAndDocInstance> GetAllLinkedElementsByReferenceLinkedElementId(Reference reference)
        {
            // Looks up the reference's LinkedElementId in every linked document. Because integer
            // ids repeat across files, the list can hold several unrelated elements, each tagged
            // with its link instance for the caller to tell them apart; a null reference gives an
            // empty list.
            var result = new List<ElementAndDocInstance>();
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(LinkedDocumentsInfo))
                {
                    foreach (var docInfo in LinkedDocumentsInfo)
                    {
                        var element = docInfo.Doc.GetElement(reference.LinkedElementId);
                        if (element != null)
                        {
                            var linkInfo = new ElementAndDocInstance()
                            {
                                DocInst = docInfo.LinkDocInst,
                                E = element
                            };
                            result.Add(linkInfo);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

    }
}
