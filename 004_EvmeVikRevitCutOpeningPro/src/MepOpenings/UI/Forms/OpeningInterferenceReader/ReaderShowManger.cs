/*
 * Builds the reader form for the pairs read from an HTML interference report and shows it
 * modeless. InitFormData must run first: it creates formReader, wires OK to saving the XML report
 * and sets up the table. It then fills the rows with the openings already in the document and
 * after them the read pairs. The extra columns are chosen from how the read pairs are sized.
 * ShowReadHtmlForm then shows that form. ModelessDomainName is a different domain from the
 * insert/modify form's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using EvmeVik.Revit.CutOpeningPro.Forms;
using EvmeVik.ElementExtentions;
using EvmeVik.Global;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Utilities;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.OpeningInterferenceReader
{
    /// <summary>
    /// Builds the reader form from the model data of an HTML interference report (the openings in
    /// the document and the pairs read) and shows it modeless: its work is queued until Revit is
    /// idle.
    /// </summary>
    public class ReaderShowManger : ModelessShowManger<ReaderShowManger>
    {
        /// <summary>
        /// Null until InitFormData; ShowReadHtmlForm relies on it being set.
        /// </summary>
        public FormHtmlReader formReader;
        private readonly ConfigurationVM _config;
        private readonly string _htmlFilePath;

        public static string ModelessDomainName = "2E5D5B1A-93F4-4C8E-A7D2-61B0C4F3E9A8";

        public ReaderShowManger(UIApplication uiApp, ConfigurationVM config, string htmlFilePath)
        {
            _docHolder = new CoBimCoreManager(uiApp);
            _config = config;
            _htmlFilePath = htmlFilePath;
        }

        /// <summary>
        /// The table's extra columns follow how the read pairs are sized: by offset, by defined
        /// size, or the general set for a mix.
        /// </summary>
        public static List<string> AdditionalColumnsFor(List<ElementPair> readPairs)
        {
            // All on an empty list is true, so an empty list would get the by-offset columns;
            // InitFormData calls this only with a non-empty list. For example, two ByOffset pairs
            // and one DefinedSize pair fail both tests and get the general set.
            if (readPairs.All(x => x.OpeningDimensionsType == OpeningSizeType.ByOffset))
            {
                return GlobalParametersOpenings.AdditionalHtmlOpeningColumnsByOffset();
            }
            if (readPairs.All(x => x.OpeningDimensionsType == OpeningSizeType.DefinedSize))
            {
                return GlobalParametersOpenings.AdditionalHtmlOpeningColumnsDefinedSize();
            }
            return GlobalParametersOpenings.AdditionalHtmlOpeningColumns();
        }

        public void InitFormData(ModelDataAnalyzer modelData, string libraryLocation)
        {
            formReader = new FormHtmlReader(_docHolder);
            // OK saves the listed pairs as the interference XML report that insert/modify reads.
            formReader.bidData.OKClick += formReader.buttonSaveXML_Click;
            // Always modeless here, whereas the insert/modify form lets the configuration decide.
            formReader.FormDialogType = FormDialogType.Modeless;
            formReader.Name = GlobalParametersOpenings.FormName_ReadElementsModless;
            formReader.Text = Ac.Mui.Localization.GetString("commandReadElements");

            var bidData = formReader.bidData;
            bidData.COData = modelData;
            bidData.CONFIG = _config;
            bidData.ModelessDomainName = ModelessDomainName;
            bidData.ITreeViewController = new TreeViewControllerOpeningsByCuttingElement(bidData);
            bidData.LibraryLocation = libraryLocation;
            bidData.AllowMultiCategory = true;
            bidData.DocumentHolder = _docHolder.DocH;
            bidData.ButtonSelectCategories.Visible = false;
            bidData.BidDataHolder.HiddenColumns = new List<string> { GlobalParametersOpenings.ColumnName_PairGuid, "COPseudoUID" };
            bidData.BidDataHolder.DocumentHolder = bidData.DocumentHolder;
            bidData.BidDataHolder.FormDefaultGrouping = GlobalParametersOpenings.DefaultInitialGrouping();
            bidData.BidDataHolder.FormDefaultParameters = GlobalParametersOpenings.DefaultInitialOpeningsParameters();
            bidData.BidDataHolder.AddAdditionalDataForTable = TableBuilderExtensions.AddReadHtmlMainOpeningsData;
            formReader.InitializeHtmlFileBrowseAndColorLegendControls(_htmlFilePath);
            bidData.InitializeCommandsManager(null);
            bidData.InitializeContentControllers(false, false, false, GlobalParametersOpenings.File_sp_ParameterInsertModifyOpenings, GlobalParametersOpenings.File_grouping_InsertModifyOpenings);

            // Starting from an empty list lets the AddRange below work when the document has no
            // openings.
            bidData.BidDataHolder.AllElements = new List<ElementInfoCS>();
            if (!CollectionUtils.IsNullOrEmptyIList(modelData.InsertedPairs))
            {
                // The elements of the stored pairs are collected before their rows are built from
                // them.
                _docHolder.BimParser.CollectElementsForElementPairs(modelData.InsertedPairs, false);
                bidData.BidDataHolder.AllElements = modelData.InsertedPairs.ConvertElementPairsToElementInfoCSList(_docHolder.DocH.CurrentProjectDocument);
            }
            if (!CollectionUtils.IsNullOrEmptyIList(modelData.ReadPairs))
            {
                // Read pairs are appended after the existing openings, at up to two rows per pair.
                // For example, 2 inserted and 3 read pairs give up to 10 rows.
                bidData.BidDataHolder.AllElements.AddRange(modelData.ReadPairs.ConvertElementPairsToElementInfoCSList(_docHolder.DocH.CurrentProjectDocument));
                // Extra columns are set only when there are read pairs; otherwise the table keeps
                // its default visible columns.
                bidData.BidDataHolder.AdditionalVisibleColumns = AdditionalColumnsFor(modelData.ReadPairs);
            }
            // The table is built and the tree updated once, after both lists are in place.
            bidData.BidDataHolder.BuildTable(false, false);
            bidData.UpdateTree();
        }

        public void ShowReadHtmlForm()
        {
            try
            {
                // The reader form is always modeless, so its cancel button always gets the
                // localized buttonClose text.
                formReader.bidData.ButtonCancel.Text = Ac.Mui.Localization.GetString("buttonClose");
                ShowModeless(formReader);
            }
            catch (Exception)
            {
            }
        }
    }
}
