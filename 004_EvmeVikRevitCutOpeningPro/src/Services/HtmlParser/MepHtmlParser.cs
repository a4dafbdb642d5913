/*
 * Reads an HTML interference report through a WinForms WebBrowser and turns its table rows into
 * element pairs that link a cutting element with a host element in the open Revit documents.
 * ReadHtml opens the file, copying a file without an .htm or .html extension to an
 * isolated-storage tmp.html first, and waits for the page to load. It then calls
 * CheckForHTMLFormat on the tr rows to decide which of cells 1 and 2 holds the host.
 * CollectRelatedElementPairs resolves each row's ids through CutDocuments.DocH and sorts the rows
 * into usable pairs, not-supported pairs and not-found pairs. Usable pairs whose cutting element
 * is in a cutting category then get that element's level name and elevation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.ElementUtils;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Utils;

namespace EvmeVik.Revit.CutOpeningPro.Services.HtmlParser
{
    public class MepHtmlParser
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Browser whose loaded Document is read by ReadHtml; LoadHtml replaces it on each call,
        /// and SetWebBrowser can inject one instead.
        /// </summary>
        private WebBrowser _wbData;

        #endregion //PRIVATE FIELDS

        #region PUBLIC FIELDS

        /// <summary>
        /// Document helper behind every lookup here; ReadHtml returns false at once when it is null
        /// or its DocH.AllDocuments is null.
        /// </summary>
        public CoBimCoreManager CutDocuments;
        /// <summary>
        /// Set by ReadHtml to the CheckForHTMLFormat result: true means the host is in cell 1 and
        /// the cutting element in cell 2.
        /// </summary>
        public bool isLinkedInverseDoc = false;

        #endregion //PUBLIC FIELDS 

        #region CONSTRUCTORS

        public MepHtmlParser(CoBimCoreManager docManager)
        {
            CutDocuments = docManager;
        }

        public MepHtmlParser(UIApplication uiApp)
        {
            // Builds its own manager from the application when no manager is supplied.
            CutDocuments = new CoBimCoreManager(uiApp);
        }

        #endregion //CONSTRUCTORS

        #region PUBLIC METHODS

        public void LoadHtml(string fullFilePath)
        {
            // A new browser on every call; setting Url only starts navigation, so the document is
            // not ready on return, which is why ReadHtml waits for ReadyState Complete before
            // reading rows.
            _wbData = new WebBrowser();
            _wbData.Url = new Uri(fullFilePath);
        }

        /// <summary>
        /// Sets web browser.
        /// </summary>
        /// <param name="wbData">The wb data.</param>
        public void SetWebBrowser(WebBrowser wbData)
        {
            _wbData = wbData;
        }

        /// <summary>
        /// Opens html document in web browser.
        /// </summary>
        /// <param name="fullFilePath">The full file path.</param>
        private bool OpenHtmlDocument(ref string fullFilePath)
        {
            var extension = Path.GetExtension(fullFilePath);

            // The extension test ignores case; any other extension, such as ".txt", is copied to
            // isolated storage as tmp.html, and the caller's path is replaced with the copy's path
            // through ref so the browser loads the content as HTML.
            if (extension.ToLower() != ".htm" &&
                extension.ToLower() != ".html")
            {
                fullFilePath = AppDomainUtils.ApplicationData.CopyFile2IsolatedStorage(fullFilePath, "tmp.html");

                // If the copy cannot be found, nothing is loaded and ReadHtml returns false.
                if (!InputOutputUtilities.FileExists(fullFilePath))
                {
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(fullFilePath))
            {
                LoadHtml(fullFilePath);
            }

            return true;
        }

        /// <summary>
        /// Reads the data from an Html file.
        /// </summary>
        public bool ReadHtml(ref List<ElementPair> relatedPairs, string fullFilePath,
            ref List<ElementPair> notFoundElements, ref List<ElementPair> notSupportedElements)
        {
            // The conditions run left to right, so OpenHtmlDocument, which may copy the file, runs
            // only after the file exists and the documents are available.
            if (InputOutputUtilities.FileExists(fullFilePath) &&
                CutDocuments != null && CutDocuments.DocH.AllDocuments != null && OpenHtmlDocument(ref fullFilePath))
            {
                try
                {
                    // Pumps the message loop until the browser has finished loading, before rows are
                    // queried. A failure here is ignored, and the rows are read whatever state the
                    // document is in.
                    while (_wbData.ReadyState != WebBrowserReadyState.Complete)
                    {
                        Application.DoEvents();
                    }
                }
                catch
                {
                    //ignored
                }

                var htmlDoc = _wbData.Document;

                // Every table row in the page; the format check and the pair collection both walk
                // this same collection.
                var htmlTableRowElems = htmlDoc.GetElementsByTagName("tr");

                bool linkedInverseResult = false;
                bool htmlWasChecked = false;

                linkedInverseResult = CheckForHTMLFormat(htmlTableRowElems, ref htmlWasChecked);

                // When no row gave a column order, a message is shown and the read stops with
                // false, leaving relatedPairs unchanged.
                if (htmlWasChecked == false)
                {
                    MessageBoxUtilities.ShowMessage1(Ac.Mui.Localization.GetString("messageInterferenceCheckDataHasInvalidElementsPro"), MessageBoxIcon.Asterisk);
                    return false;
                }

                // Kept on the instance so later code can read which column order the report used.
                isLinkedInverseDoc = linkedInverseResult;

                // Column index when the cutting element and the host element are not swapped.
                var pipeColumnIndex = 1;
                var hostColumnIndex = 2;

                // Column index when the cutting element and the host element are swapped.
                if (linkedInverseResult)
                {
                    pipeColumnIndex = 2;
                    hostColumnIndex = 1;
                }

                // The not-found and not-supported lists are the caller's own lists, and matching
                // rows are added to them.
                relatedPairs = CollectRelatedElementPairs(htmlTableRowElems, pipeColumnIndex, hostColumnIndex,
                    ref notFoundElements, ref notSupportedElements);

                // True is returned only when at least one usable pair was collected; rows that
                // only produced not-found or not-supported entries still give false.
                if (!relatedPairs.IsNullOrEmpty())
                {
                    foreach (var item in relatedPairs)
                    {
                        if (item != null && item.CuttingElement != null)
                        {
                            // A failing level lookup is swallowed per pair, so only that pair is
                            // left without level data.
                            try
                            {
                                var pipe = CutDocuments.DocH.GetPipe(item);
                                if (pipe != null && pipe.Category != null && pipe.Category.Id != null)
                                {
                                    // Level data is filled only when the resolved pipe's category
                                    // id is in DocH.CuttingCategories.
                                    if (CutDocuments.DocH.CuttingCategories.Contains(pipe.Category.Id.IntegerValue))
                                    {
                                        var pipeLevel = LevelUtils.GetLevel(pipe);

                                        if (pipeLevel != null)
                                        {
                                            item.LevelName = pipeLevel.Name;
                                            item.LevelElementElevetion = pipeLevel.Elevation;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                //ignored
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        #endregion //PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Collects the related element pairs.
        /// </summary>
        /// <param name="htmlTableRowElems">The HTML table row elems.</param>
        /// <param name="pipeColumnIndex">Index of the pipe column.</param>
        /// <param name="hostColumnIndex">Index of the host column.</param>
        /// <returns></returns>
        private List<ElementPair> CollectRelatedElementPairs(HtmlElementCollection htmlTableRowElems, int pipeColumnIndex, int hostColumnIndex,
            ref List<ElementPair> notFoundElements, ref List<ElementPair> notSupportedElements)
        {
            // Each qualifying row yields at most one entry: a usable pair in the returned list, or
            // an entry in notSupportedElements or notFoundElements.
            var relatedElementPairs = new List<ElementPair>();

            foreach (HtmlElement row in htmlTableRowElems)
            {
                // Rows with too few cells for both column indexes, such as header rows, are skipped.
                if (row.Children.Count <= Math.Max(pipeColumnIndex, hostColumnIndex))
                {
                    continue;
                }

                var cuttingCharmCell = row.Children[pipeColumnIndex];

                if (cuttingCharmCell.InnerText != null)
                {
                    // Cell text is split on ':'; the first part is taken as a document title and
                    // the last part must be two space-separated tokens whose second is an integer,
                    // e.g. a last part " x 1234" gives ["x", "1234"] and id 1234. Rows failing
                    // this are skipped without any report.
                    var cuttingCellString = cuttingCharmCell.InnerText.Split(':');

                    if (cuttingCellString.Length > 1)
                    {
                        var cuttingElementIdString = cuttingCellString[cuttingCellString.Length - 1].Trim().Split(' ');

                        if (cuttingElementIdString.Length == 2 && int.TryParse(cuttingElementIdString[1], out int cuttingElementIdIntValue))
                        {
                            var cuttingElementId = new ElementId(cuttingElementIdIntValue);
                            var hostCell = row.Children[hostColumnIndex].InnerText.Split(':');
                            var cutElementCell = row.Children[pipeColumnIndex].InnerText.Split(':');
                            // Both documents are looked up by the first part of their cell, so a
                            // cutting element and its host can come from different documents.
                            var cuttingDocument = CutDocuments.DocH.GetDocumentInfoByTitleOrDefault(cutElementCell[0]);
                            var hostDocument = CutDocuments.DocH.GetDocumentInfoByTitleOrDefault(hostCell[0]);
                            var isValidCutElement = true;
                            // The lookup can clear isValidCutElement through ref; an element that
                            // is found but not valid is later reported as not supported, not as
                            // not found.
                            var cutElement = CutDocuments.DocH.GetPipeFromPipeDocumentOrFallback(cuttingElementId, cuttingDocument.Doc, ref isValidCutElement);

                            var isValidHost = true;
                            // A null id from GetHostId is passed on to the host lookup unchanged.
                            var hostElementId = GetHostId(hostCell);
                            var hostElement = CutDocuments.DocH.GetHostFromHostDocumentOrFallback(hostElementId, hostDocument.Doc, ref isValidHost);

                            ExcludeReason excludeReason = ExcludeReason.NotExcluded;
                            ExcludeCategory excludeCategory = ExcludeCategory.None;

                            // In the free edition (PRO false), a fully resolved pair for which
                            // ValidateFreeVersionElements returns false (linked, IFC or excluded
                            // category) goes to notSupportedElements with the reason that method
                            // set. Any other fully resolved pair goes to the returned list, and
                            // rows with a missing or invalid element fall through to the last
                            // branch.
                            if (GlobalParametersOpenings.PRO == false && cutElement != null && isValidCutElement && hostElement != null && isValidHost &&
                                ValidateFreeVersionElements(cutElement, hostElement, ref excludeCategory, ref excludeReason) == false)
                            {
                                var elementPair = AddElementPair(cutElement, cuttingDocument, hostElement, hostDocument, hostCell);

                                if (elementPair != null)
                                {
                                    ElementPairUtils.FillDimmensionsAndElementForm(elementPair);
                                    ElementPairUtils.FillInsulationThicness(elementPair, cutElement);

                                    // A category already set on the cutting element is kept; it is
                                    // only computed when still None.
                                    if (elementPair.CuttingElement.ElementCategory.Equals(ElementCategory.None))
                                    {
                                        elementPair.CuttingElement.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(elementPair.CuttingElement, elementPair.ElementForm);
                                    }

                                    elementPair.HtmlHostElementReportString = row.Children[hostColumnIndex].InnerText; 
                                    elementPair.HtmlCutElementReportString = row.Children[pipeColumnIndex].InnerText;
                                    elementPair.ExcludeCategory = excludeCategory; 
                                    elementPair.ExcludeReason = excludeReason;

                                    notSupportedElements.Add(elementPair);
                                }
                            }
                            else if (cutElement != null && isValidCutElement && hostElement != null && isValidHost)
                            {
                                var elementPair = AddElementPair(cutElement, cuttingDocument, hostElement, hostDocument, hostCell);

                                if (elementPair != null)
                                {
                                    elementPair.HtmlHostElementReportString = row.Children[hostColumnIndex].InnerText;
                                    elementPair.HtmlCutElementReportString = row.Children[pipeColumnIndex].InnerText;
                                    // For usable pairs the category is always recomputed from the
                                    // cutting element and the pair's form.
                                    elementPair.CuttingElement.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(elementPair.CuttingElement, elementPair.ElementForm);

                                    relatedElementPairs.Add(elementPair);
                                }
                            }
                            else
                            {
                                if (notSupportedElements != null)
                                {
                                    // && binds tighter than ||, so this reads as (cutting element
                                    // found but invalid) or (host found but invalid).
                                    if (isValidCutElement == false && cutElement != null || isValidHost == false && hostElement != null)
                                    {
                                        var elementPair = new ElementPair();
                                        var cuttingElement = new EvmeVik.Revit.CutOpeningPro.Models.CuttingElements.CuttingElement();
                                        cuttingElement.ElementCategory = ElementCategory.None;

                                        // The cutting element is filled from the model only when
                                        // it is valid, that is when only the host failed
                                        // validation.
                                        if (isValidCutElement && cutElement != null)
                                        {
                                            cuttingElement = new EvmeVik.Revit.CutOpeningPro.Models.CuttingElements.CuttingElement(cutElement, cuttingDocument);
                                            ElementPairUtils.FillInsulationThicness(elementPair, cutElement);
                                        }

                                        elementPair.CuttingElement = cuttingElement;
                                        // The category name is the fourth part from the end of the
                                        // cutting cell when the cell has more than four parts,
                                        // e.g. five parts give index 1; otherwise it is the first
                                        // part.
                                        elementPair.CuttingElementCategoryName = cutElementCell.Length - 4 > 0 ? cutElementCell[cutElementCell.Length - 4].Trim() : cutElementCell[0];
                                        elementPair.HtmlHostElementReportString = row.Children[hostColumnIndex].InnerText;
                                        elementPair.HtmlCutElementReportString = row.Children[pipeColumnIndex].InnerText;
                                        elementPair.ExcludeCategory = ExcludeCategory.NotSupportedElement;

                                        if (isValidHost == false) elementPair.ExcludeReason = ExcludeReason.HostElementNotSupportedInHtmlRead;
                                        // When both elements are invalid, this later assignment
                                        // wins and the cutting element's reason is reported.
                                        if (isValidCutElement == false) elementPair.ExcludeReason = ExcludeReason.CuttingElementNotSupportedInHtmlRead;

                                        notSupportedElements.Add(elementPair);

                                        // Skips the not-found handling so the same row is not
                                        // reported twice.
                                        continue;
                                    }
                                }

                                if (notFoundElements != null)
                                {
                                    // Entries are deduplicated by the raw cutting cell text, so a
                                    // cutting element listed in several rows is reported as not
                                    // found once.
                                    if (!notFoundElements.Any(x => x.HtmlCutElementReportString == row.Children[pipeColumnIndex].InnerText))
                                    {
                                        var elementPair = new ElementPair();

                                        if (cutElement != null)
                                        {
                                            elementPair = new ElementPair(cutElement);
                                            ElementPairUtils.FillInsulationThicness(elementPair, cutElement);
                                            elementPair.CuttingElement.ElementCategory = GlobalParametersOpenings.GetElementCategoryEnumByPelreLiaCutElement(elementPair.CuttingElement, elementPair.ElementForm);
                                        }
                                        else
                                        {
                                            var cuttingElement = new EvmeVik.Revit.CutOpeningPro.Models.CuttingElements.CuttingElement();
                                            cuttingElement.ElementCategory = ElementCategory.None;
                                            elementPair.CuttingElement = cuttingElement;
                                            elementPair.CuttingElementCategoryName = cutElementCell.Length - 4 > 0 ? cutElementCell[cutElementCell.Length - 4].Trim() : cutElementCell[0];
                                        }

                                        elementPair.HtmlHostElementReportString = row.Children[hostColumnIndex].InnerText;
                                        elementPair.HtmlCutElementReportString = row.Children[pipeColumnIndex].InnerText;
                                        elementPair.ExcludeCategory = ExcludeCategory.NotFoundInModel;

                                        if (hostElement == null) elementPair.ExcludeReason = ExcludeReason.HostElementNotFound;

                                        // Assigned last, so when both elements are missing the
                                        // cutting element's reason is the one kept.
                                        if (cutElement == null ) elementPair.ExcludeReason = ExcludeReason.CuttingElementNotFound;

                                        notFoundElements.Add(elementPair);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return relatedElementPairs;
        }

        /// <summary>
        /// Returns true when the pair passes the free-edition limits, and false with the category
        /// and reason filled otherwise. The checks run in order: linked elements, an IFC cutting
        /// element, then category ids, and the first failing check decides.
        /// </summary>
        private bool ValidateFreeVersionElements(Element cutElement, Element hostElement, 
            ref ExcludeCategory excludeCategory, ref ExcludeReason excludeReason)
        {
            if (DocumentUtils.IsElementLinked(cutElement, CutDocuments.DocH.ActiveUiDocument) ||
                DocumentUtils.IsElementLinked(hostElement, CutDocuments.DocH.ActiveUiDocument))
            {
                // When both elements are linked, the cutting element's reason is reported.
                if (DocumentUtils.IsElementLinked(cutElement, CutDocuments.DocH.ActiveUiDocument))
                {
                    excludeCategory = ExcludeCategory.NotSupportedLinkedCuttingElementFree;
                    excludeReason = ExcludeReason.LinkedCuttingElementNotSupported;
                }
                else
                {
                    excludeCategory = ExcludeCategory.NotSupportedLinkedHostElementFree;
                    excludeReason = ExcludeReason.LinkedHostElementNotSupported;
                }

                return false;
            }
            
            if (ElementChecker.IsElementIFCElement(cutElement))
            {
                excludeCategory = ExcludeCategory.NotSupportedIfcCuttingElementFree;
                excludeReason = ExcludeReason.NotSupportedIfcCuttingElementFree;

                return false;
            }
            
            // The cutting element and the first host test need a FamilyInstance with category
            // -2001320; the last two host tests compare only the category id, whatever the
            // element's type.
            if (cutElement is FamilyInstance && cutElement.Category.Id.IntegerValue == -2001320 ||
                hostElement is FamilyInstance && hostElement.Category.Id.IntegerValue == -2001320 || hostElement.Category.Id.IntegerValue == -2001300 || hostElement.Category.Id.IntegerValue == -2001330)
            {
                // When both sides match, the cutting element's reason is reported.
                if (cutElement is FamilyInstance && cutElement.Category.Id.IntegerValue == -2001320)
                {
                    excludeCategory = ExcludeCategory.NotSupportedCuttingElementFree;
                    excludeReason = ExcludeReason.NotSupportedCuttingElementFree;
                }
                else
                {
                    excludeCategory = ExcludeCategory.NotSupportedHostElementFree;
                    excludeReason = ExcludeReason.NotSupportedHostFree;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the cutter pipes are in the first column of the Html or not.
        /// </summary>
        /// <param name="htmlElems">The HTML elems.</param>
        /// <returns></returns>
        private bool CheckForHTMLFormat(HtmlElementCollection htmlElems, ref bool htmlWasChecked)
        {
            // True, meaning host in cell 1, is also what is returned when no row decides; the
            // caller then sees htmlWasChecked still false.
            bool result = true; //isLinkedInverseDoc
            List<Tuple<int, int>> categoryPairs = new List<Tuple<int, int>>();
            bool isHandled = false;

            // Only rows with at least three cells are used, and cells 1 and 2 are resolved to
            // model elements. The first row whose left element's category is in
            // PredefinedHostCategoriesToCutList gives true; if not, a right element in that list
            // gives false. Rows that throw while being resolved are skipped.
            foreach (HtmlElement curElt in htmlElems)
            {
                if (curElt != null && curElt.Children != null && curElt.Children.Count > 2)
                {
                    try
                    {
                        var leftElement = GetElementFromHtmlColumn(curElt.Children[1]);
                        var rightElement = GetElementFromHtmlColumn(curElt.Children[2]);

                        if (leftElement != null && rightElement != null)
                        {
                            if (GlobalParametersOpenings.PredefinedHostCategoriesToCutList.Any(x => x == leftElement.Category.Id.IntegerValue))
                            {
                                isHandled = true;
                                result = true;
                                htmlWasChecked = true;

                                break;
                            }
                            else if (GlobalParametersOpenings.PredefinedHostCategoriesToCutList.Any(x => x == rightElement.Category.Id.IntegerValue))
                            {
                                isHandled = true;
                                result = false;
                                htmlWasChecked = true;

                                break;
                            }

                            // Kept only for rows that matched neither side of the predefined list,
                            // for the fallback below.
                            categoryPairs.Add(Tuple.Create(leftElement.Category.Id.IntegerValue, rightElement.Category.Id.IntegerValue));
                        }
                    }
                    catch
                    {
                        // Handle exceptions if privided HTML data is not suitable for parsing and 
                        // cannot be parsed.
                    }
                }
            }

            if(!isHandled)
            {
                // The host-on-the-right test runs first, so when rows disagree the result is
                // false.
                if(categoryPairs.Any(x => 
                   CutDocuments.DocH.HostCategories.Any(h => h == x.Item2) && 
                   CutDocuments.DocH.CuttingCategories.Any(c => c == x.Item1)
                   ))
                {
                    result = false;
                    htmlWasChecked = true;
                }
                else if(categoryPairs.Any(x => 
                        CutDocuments.DocH.HostCategories.Any(h => h == x.Item1) && 
                        CutDocuments.DocH.CuttingCategories.Any(c => c == x.Item2)
                        ))
                {
                    result = true;
                    htmlWasChecked = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same cell parsing as CollectRelatedElementPairs and returns null when the text
        /// or id cannot be parsed or no valid element is found.
        /// </summary>
        private Element GetElementFromHtmlColumn(HtmlElement column)
        {
            Element result = null;

            if (column.InnerText != null)
            {
                var cellString = column.InnerText.Split(':');

                if (cellString.Length > 1)
                {
                    var elementIdString = cellString[cellString.Length - 1].Trim().Split(' ');

                    if (elementIdString.Length == 2 && int.TryParse(elementIdString[1], out int elementIdIntValue))
                    {
                        Element element = null;
                        var document = CutDocuments.DocH.GetDocumentByTitleOrDefault(cellString[0]);
                        var isCorrectElementInDefaultDocument = false;

                        if (document != null)
                        {
                            // The element is fetched by its integer id alone through
                            // DocH.GetElement; the title match only decides whether this first try
                            // is made.
                            element = CutDocuments.DocH.GetElement(elementIdIntValue);

                            isCorrectElementInDefaultDocument = element != null &&
                                (CutDocuments.DocH.IsValidCuttingElement(element) || CutDocuments.DocH.IsValidHost(element));
                        }

                        if (isCorrectElementInDefaultDocument)
                        {
                            result = element;
                        }
                        else
                        {
                            // The loop does not stop at a match, so when several documents hold a
                            // valid element with this id, the last one in AllDocuments wins.
                            foreach (var doc in CutDocuments.DocH.AllDocuments)
                            {
                                element = CollectorUtils.GetElement(doc, elementIdIntValue);

                                if (element != null && element.Category != null && element.Category.Id != null)
                                {
                                    if (CutDocuments.DocH.IsValidCuttingElement(element) ||
                                        CutDocuments.DocH.IsValidHost(element))
                                    {
                                        result = element;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the host id.
        /// </summary>
        /// <param name="hostCell">The host cell.</param>
        /// <returns></returns>
        private static ElementId GetHostId(string[] hostCell)
        {
            // Returns null when the last part is not exactly two tokens or the second token is not
            // an integer; any exception also leaves null.
            ElementId hostId = null;

            try
            {
                var hostIdAsString = hostCell[hostCell.Length - 1].Trim().Split(' ');

                if (hostIdAsString.Length == 2 && int.TryParse(hostIdAsString[1], out int hostIdAsInt))
                {
                    hostId = new ElementId(hostIdAsInt);
                }
            }
            catch
            {
                //ignored
            }

            return hostId;
        }

        /// <summary>
        /// Adds the element pair.
        /// </summary>
        /// <param name="pipe">The pipe.</param>
        /// <param name="host">The host.</param>
        /// <param name="hostCell">The host cell.</param>
        /// <returns></returns>
        private EvmeVik.Revit.CutOpeningPro.Models.Pair.ElementPair AddElementPair(
            Element pipe, DocumentInfo pipeDocument, 
            Element host, DocumentInfo hostDocument, string[] hostCell)
        {
            if (pipe != null && host != null)
            {
                // Same two-token test as GetHostId; here a wrong format shows a warning box and
                // returns null, so the caller adds nothing for the row.
                var hostIdAsString = hostCell[hostCell.Length - 1].Trim().Split(' ');
                var classificationCategoryIndex = 0;

                if (hostIdAsString.Length != 2)
                {
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageWrongFormat"), AppDomainUtils.ConfigAppDomain.GetComponentName(),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return null;
                }

                var elementPair = new ElementPair(pipe, pipeDocument, host, hostDocument);
                // The cutting element's file name is taken from its own Revit document title, not
                // from the report text.
                elementPair.CuttingElement.RvtFileName = pipe.Document.Title;
                // Fourth part from the end of the host cell, e.g. five parts give index 1, which
                // then overrides the first part as CutCategoryName; with four or fewer parts the
                // first part is kept.
                var cuttingCategoryNameIndex = hostCell.Length - 1 - 3;
                elementPair.CuttingElement.CutCategoryName = hostCell[classificationCategoryIndex].Trim();

                if (cuttingCategoryNameIndex > 0)
                {
                    elementPair.CuttingElement.CutCategoryName = hostCell[cuttingCategoryNameIndex].Trim();
                }

                // The host file name is set only when the first part contains ".rvt".
                if (hostCell[0].Contains(".rvt"))
                {
                    elementPair.HostElement.RvtFileName = hostCell[0];
                }

                return elementPair;
            }

            return null;
        }

        #endregion //PRIVATE METHODS
    }
}
