/*
 * Hosts the bidData grid control, which lets the user load an HTML interference report as damper
 * element pairs, review them in a tree and table, and then insert, update or delete duct accessory
 * family instances in the open Revit document. InitializeHTMLFileBrowseControl adds the browse
 * control and colour legend. Its browse event runs buttonSelectNewFile_Click, which replaces
 * bidData.COData and MappingConfig and rebuilds the table. buttonAgreeAndProceed_Click needs a
 * MappingConfig with mapping elements before it sends the chosen rows through TaskExecutor to
 * InsertModifyDamper. Window position, size and splitter distance live in static fields, so a
 * later instance in the same process reopens where the last one closed.
 */
using Ac.AppApi;
using Ac.Mui;
using EvmeVik.ApplicationEntity;
using EvmeVik.ApplicationEntity.Customizations.Dialog;
using EvmeVik.Common;
using EvmeVik.Common.Excecutors.Parameters;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.Revit.Extentions.Common;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2.SideBar;
using EvmeVik.Revit.Extentions.Common.EventHandlers;
using EvmeVik.Revit.Extentions.Common.Forms;
using EvmeVik.Revit.Extentions.Elements;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.FramingDimensioning.Plugin;
using EvmeVik.Revit.WPFStyles;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Geometry;
using EvmeVik.SnoopDBManaging;
using Sp.Agent.AgentV2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Revit.Extentions.BIDGUI.Controllers.Derived;
using EvmeVik.DatabaseExtentions;
using EvmeVik.Global;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Models.DataUtils;
using EvmeVik.Revit.CutOpeningPro.FailureHandling;
using EvmeVik.MepUtils.StorageClasses;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Utilities;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF;
using EvmeVik.Revit.CutOpeningPro.Commands;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Wpf;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.WPF.BrowseInterferenceFileDamper;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;

namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{
    public partial class FormInsertModifyDampers : System.Windows.Forms.Form, IF1Help
    {
        /// <summary>
        /// Created only in InitializeHTMLFileBrowseControl. buttonSelectNewFile_Click writes the
        /// chosen path into its text box, and that handler is subscribed only to this control's
        /// event.
        /// </summary>
        UCSelectedFile _ucFileSelection;

        /// <summary>
        /// Static, so the value is shared by every instance. A value of 0 means no position has
        /// been saved yet; SetPosition and the legend width adjustment both test for it.
        /// </summary>
        private static int _locationX;
        private static int _locationY;
        /// <summary>
        /// Written by SavePosition and read back by SetPosition. Inside
        /// InitializeHTMLFileBrowseControl a local named width hides the static field width.
        /// </summary>
        public static int height;
        public static int width;
        /// <summary>
        /// Last splitter distance between the tree and the grid in bidData. It stays 0 until
        /// SavePosition reads it without an exception.
        /// </summary>
        private static int _splitterDistance;
        /// <summary>
        /// Every transaction-group and transaction start and commit in InsertModifyDamper depends
        /// on this value. With any other value, that method opens and commits nothing of its own.
        /// </summary>
        public FormDialogType FormDialogType = FormDialogType.BasedOnTransactionGroup;
        /// <summary>
        /// Wires bidData's cancel button to close the form. The layout itself, including
        /// StartPosition Manual and the Load, Shown and FormClosing handlers, is set in
        /// InitializeComponent.
        /// </summary>
        public FormInsertModifyDampers()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                this.bidData.CancelClick += bidData_CancelClick;
            }
        }
        /// <summary>
        /// Closing here raises FormClosing, so the position is saved on cancel as well.
        /// </summary>
        public void bidData_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs before the form is shown, so a restored location and size take effect without a
        /// visible jump.
        /// </summary>
        private void FormInsertModifyDampers_Load(object sender, EventArgs e)
        {
            this.SetPosition();
        }

        /// <summary>
        /// Stores position, size and splitter for the next instance. This runs on every kind of
        /// close.
        /// </summary>
        private void FormInsertModifyDampers_FormClosing(object sender, FormClosingEventArgs e)
        {
            SavePosition();
        }

        /// <summary>
        /// Looks up tableLayoutPanelMainControl by name inside bidData. If it is missing or is not
        /// a TableLayoutPanel, nothing is added. Any exception is caught and ignored, so a failure
        /// leaves the form without the browse row.
        /// </summary>
        public void InitializeHTMLFileBrowseControl(string initialPath = "")
        {
            try
            {
                if(GuiControlUtils.GetControlByName(bidData, "tableLayoutPanelMainControl") is TableLayoutPanel mainlayout)
                {
                    // Legend of default colours plus the extra colours from
                    // GlobalParametersOpenings, filling column 1 of the new row.
                    ColorsLegendBase flowLayoutPanelColorValues = new ColorsLegendBase { Dock = DockStyle.Fill };
                    flowLayoutPanelColorValues.InitializeDefaultColors();
                    flowLayoutPanelColorValues.InitializeAdditionalColors(GlobalParametersOpenings.LegendColorValues());

                    TableLayoutPanel tableLayoutPanelBrowseButtonAndLegendColors = new TableLayoutPanel();
                    tableLayoutPanelBrowseButtonAndLegendColors.Name = "tableLayoutBrowseAndLegend";
                    tableLayoutPanelBrowseButtonAndLegendColors.ColumnCount = 2;
                    // A default ColumnStyle is AutoSize, so the file selector takes only the width
                    // it needs. Column 1 at 100 percent gives the rest to the legend.
                    tableLayoutPanelBrowseButtonAndLegendColors.ColumnStyles.Add(new ColumnStyle());
                    tableLayoutPanelBrowseButtonAndLegendColors.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
                    tableLayoutPanelBrowseButtonAndLegendColors.RowCount = 1;
                    tableLayoutPanelBrowseButtonAndLegendColors.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
                    tableLayoutPanelBrowseButtonAndLegendColors.Dock = DockStyle.Fill;

                    _ucFileSelection = new UCSelectedFile();
                    // Only this event runs buttonSelectNewFile_Click, and the dialog it opens is
                    // limited to .html files.
                    _ucFileSelection.SelectNewFileExternalEvent += buttonSelectNewFile_Click;
                    _ucFileSelection.Filter = "HTML|*.html";
                    _ucFileSelection.SetInitialPath(initialPath);
                    _ucFileSelection.buttonSelectNewFile.Text = Localization.GetString("buttonBrowse");

                    tableLayoutPanelBrowseButtonAndLegendColors.Controls.Add(_ucFileSelection, 0, 0);
                    tableLayoutPanelBrowseButtonAndLegendColors.Controls.Add(flowLayoutPanelColorValues, 1, 0);
                    // The new row is placed in cell (0,0) of the main layout of bidData.
                    mainlayout.Controls.Add(tableLayoutPanelBrowseButtonAndLegendColors, 0, 0);


                    // Widens the form to fit the legend only on first use in the process (no saved
                    // X) and only when the legend has items. A restored size from SetPosition is
                    // left untouched.
                    if (_locationX == 0 && flowLayoutPanelColorValues.flowLayoutPanelColorValues.Controls.Count>0)
                    {
                        int width = flowLayoutPanelColorValues.flowLayoutPanelColorValues.Width;
                        int newWidth = 0;
                        for (int i = 0; i < flowLayoutPanelColorValues.flowLayoutPanelColorValues.Controls.Count; i++)
                        {
                            // Sums the widths of at most the first three items, adding 6 for
                            // spacing each. For example, a 300 wide panel holding three 120 wide
                            // items gives 378, so the form grows by 78.
                            newWidth += flowLayoutPanelColorValues.flowLayoutPanelColorValues.Controls[i].Width + 6;
                            if (i == 2)
                            {
                                break;
                            }
                        }

                        if (newWidth>width)
                        {
                            this.Width = this.Width - width + newWidth;
                        }
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Opens the browse-and-report dialog, seeded with the current UiApp, the current
        /// MappingConfig and the modeless domain name. The result is nullable, and only an explicit
        /// true applies the outcome.
        /// </summary>
        public void buttonSelectNewFile_Click(object sender, EventArgs e)
        {
            BrowseInterferenceFileWithReportDampers browseInterferenceFile = new BrowseInterferenceFileWithReportDampers();
            browseInterferenceFile.EditConfigFunction = Core.ConfigureDampersByMappingTypes;
            browseInterferenceFile.HelpUrl = EHelpWeb.GetHelpURL();
            browseInterferenceFile.InitModelDataAnalyzer(bidData.DocumentHolder.UiApp, bidData.MappingConfig, InsertModifyDampersShowManger.ModelessDomainName);
            var dialogResult = browseInterferenceFile.ShowDialog();
            if (dialogResult.HasValue && dialogResult.HasValue && dialogResult.Value)
            {
                _ucFileSelection.textBoxFilePath.Text = browseInterferenceFile.HtmlFilePath;

                // Clears the element list first, so rows from a previously loaded report never mix
                // with the new one.
                this.bidData.BidDataHolder.AllElements = new List<ElementInfoCS>();
                bidData.COData = browseInterferenceFile.ModelData;
                // The mapping edited in the dialog replaces the form's, and later insertions
                // choose families through it.
                this.bidData.MappingConfig = browseInterferenceFile.MappingConfiguration;


                bool hasPairs = !CollectionUtils.IsNullOrEmpty(bidData.COData.InsertedPairs);
                if (hasPairs)
                {
                    // Elements are collected for the inserted pairs before DefineDamperChange
                    // runs, so each pair is compared against what is currently in the model.
                    bidData.COData.CollectElementsForDamperElementPairs(bidData.COData.InsertedPairs);
                    bidData.COData.InsertedPairs.ForEach(x => x.DefineDamperChange(bidData.COData.DocManager, browseInterferenceFile.MappingConfiguration));
                }

                hasPairs = !CollectionUtils.IsNullOrEmptyIList(this.bidData.COData.InsertedPairs);
                if (hasPairs)
                {
                    // Assigning (not appending) inserted pairs replaces the empty list. Read pairs
                    // must be added after this, or the assignment would drop them.
                    this.bidData.BidDataHolder.AllElements = this.bidData.COData.InsertedPairs.ConvertElementPairsToElementInfoCSList(this.bidData.DocumentHolder.CurrentProjectDocument);
                }
                hasPairs = !CollectionUtils.IsNullOrEmptyIList(this.bidData.COData.ReadPairs);
                if (hasPairs)
                {
                    this.bidData.BidDataHolder.AllElements.AddRange(this.bidData.COData.ReadPairs.ConvertElementPairsToElementInfoCSList(this.bidData.DocumentHolder.CurrentProjectDocument));
                }


                // BuildTable and UpdateTree run only when at least one list has pairs; when both
                // are empty, both calls are skipped.
                hasPairs = !CollectionUtils.IsNullOrEmptyIList(this.bidData.COData.InsertedPairs) || !CollectionUtils.IsNullOrEmptyIList(this.bidData.COData.ReadPairs);
                if (hasPairs)
                {
                    this.bidData.BidDataHolder.BuildTable(false, false);
                    bidData.UpdateTree();
                }

                browseInterferenceFile = null;
            }
        }

        /// <summary>
        /// Needs a mapping with at least one MappingElementsInfo entry, or it only shows an
        /// information message. A ToolStripDropDownItem sender, such as a context menu entry,
        /// limits the work to the selected rows; any other sender takes every cutting-element row.
        /// </summary>
        public void buttonAgreeAndProceed_Click(object sender, EventArgs e)
        {
            if (this.bidData.MappingConfig != null && !CollectionUtils.IsNullOrEmptyIList(this.bidData.MappingConfig.MappingElementsInfo))
            {
                List<DataGridViewRow> rowsToProceed;


                if (sender != null && sender is ToolStripDropDownItem)
                {
                    rowsToProceed = this.bidData.CollectSelectedCuttingElementRows();
                }
                else
                {
                    rowsToProceed = this.bidData.CollectCuttingElementRows();
                }


                if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                {
                    // Runs InsertModifyDamper through TaskExecutor under the same modeless domain
                    // name used by the browse dialog. An empty row list does nothing and shows no
                    // message.
                    TaskExecutor.ExecuteTaskModalOrModless(() => InsertModifyDamper(rowsToProceed), InsertModifyDampersShowManger.ModelessDomainName);
                }
            }
            else
            {
                MessageBox.Show(Localization.GetString("messageMappingElementsNotFound"), Localization.GetString("commandInsertDuctAccesories"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Applies each pair's change types to the model inside one transaction, committed within a
        /// transaction group. It then checks after commit which pairs became invalid, saves those
        /// in a second transaction, refreshes the table and reports counts.
        /// </summary>
        public void InsertModifyDamper(List<DataGridViewRow> rowsToProceed)
        {
            if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
            {
                var pairs = rowsToProceed.ExtractElementPairs();

                if (!CollectionUtils.IsNullOrEmptyIList(pairs))
                {
                    if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                    {
                        // The group is started before the first transaction so both transactions
                        // of this run end up inside it.
                        bidData.COData.DocManager.DocH.StartTransactionGroup(AppDomainUtils.ConfigAppDomain.GetComponentDisplayName());
                    }

                    if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                    {
                        // The transaction takes its name from the form caption, and failures
                        // during it go to FailureHandlingPreprocessor.
                        bidData.COData.DocManager.DocH.StartTransaction(this.Text, new FailureHandlingPreprocessor(bidData.COData.DocManager.DocH.UiApp), null);
                    }

                    // Snapshot of the cutting MEP curves before any accessory splits them.
                    // InsertDamper consults it and extends it as splits occur, so later inserts on
                    // the same curve can locate their piece.
                    var mepCurvesAndLocationSplitedData = CollectInitalMEPCurvesBeforSplit(pairs);

                    // A null result (an exception while collecting) or no MEPCurve cutting
                    // elements skips all processing. The else branch then commits the empty
                    // transaction and group.
                    if (mepCurvesAndLocationSplitedData != null && !CollectionUtils.IsEmpty(mepCurvesAndLocationSplitedData.SplitedMepCurvesInfo))
                    {
                        ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), true);
                        ProgressUtilities.InitCounter(pairs.Count, false);

                        // allPairs gets every pair that was acted on. insertedPairs gets only
                        // successful inserts. deletedPairs gets removed pairs and pairs whose
                        // state ends as None, and both lists are rechecked after commit.
                        int successfulInserdAccesories = 0;
                        int successfulUpDatedAccesories = 0;
                        List<ElementPair> allPairs = new List<ElementPair>();
                        List<ElementPair> insertedPairs = new List<ElementPair>();
                        List<ElementPair> deletedPairs = new List<ElementPair>();


                        for (int i = 0; i < pairs.Count; i++)
                        {
                            ProgressUtilities.SetStatus(string.Format(Localization.GetString("messageProcessingElements"), (i + 1), rowsToProceed.Count));

                            var pair = pairs[i];

                            if (pair != null)
                            {
                                // Add outranks every other change type: the pair is only inserted.
                                // A failed insert is still kept in allPairs but is not counted.
                                if (pair.ChangeTypes.Any(x => x == ElementChangeType.Add))
                                {
                                    if (InsertDamper(ref mepCurvesAndLocationSplitedData, ref pair))
                                    {
                                        insertedPairs.Add(pair);

                                        successfulInserdAccesories++;
                                    }

                                    allPairs.Add(pair);
                                    continue;
                                }


                                // Any invalid, delete, not-connected or missing-host change type
                                // removes the existing accessory and marks the pair Delete. This
                                // counts toward the updated total.
                                if (pair.ChangeTypes.Any(x => x == ElementChangeType.InvalidChangeType) || pair.ChangeTypes.Any(x => x == ElementChangeType.Delete)
                                    || pair.ChangeTypes.Any(x => x == ElementChangeType.NotConnected)
                                    || pair.ChangeTypes.Any(x => x == ElementChangeType.NotFoundStructuralHost)
                                    || pair.ChangeTypes.Any(x => x == ElementChangeType.INVALID))
                                {
                                    if (pair.oElement != null)
                                    {
                                        DocumentUtils.DeleteElement(pair.oElement);
                                    }

                                    pair.oElement = null;
                                    pair.PairStateType = ElementChangeType.Delete;
                                    deletedPairs.Add(pair);
                                    allPairs.Add(pair);


                                    successfulUpDatedAccesories++;
                                    continue;
                                }
                                // A pair with no accessory element that reached this point is
                                // skipped, and a pair whose types include None is skipped as well;
                                // neither goes into allPairs.
                                if (pair.oElement != null)
                                {
                                    if (!pair.ChangeTypes.Any(x => x == ElementChangeType.None))
                                    {
                                        if (pair.ChangeTypes.Contains(ElementChangeType.ChangeDimension) && !pair.ChangeTypes.Contains(ElementChangeType.ChangedType))
                                        {
                                            pair.UpdateDamperSize(bidData.COData.DocManager.DocH.CurrentProjectDocument);
                                        }

                                        // Compares PairStateType with the enum's zero value.
                                        // Position and type updates run only while the state is
                                        // neither that value nor None.
                                        if (pair.PairStateType != 0)
                                        {
                                            if (pair.ChangeTypes.Contains(ElementChangeType.ChangePosition))
                                            {
                                                pair.UpdatePosition(bidData.COData.DocManager.DocH.UiApp);
                                            }
                                            if (pair.PairStateType != 0 && pair.PairStateType != ElementChangeType.None)
                                            {
                                                if (pair.ChangeTypes.Contains(ElementChangeType.ChangedType))
                                                {
                                                    // UpdateType can set the state to InvalidChangeType.
                                                    // In that case the resize after it is skipped.
                                                    pair.UpdateType(bidData.MappingConfig);
                                                    if (pair.PairStateType != ElementChangeType.InvalidChangeType)
                                                    {
                                                        pair.UpdateDamperSize(bidData.COData.DocManager.DocH.CurrentProjectDocument);
                                                    }
                                                }
                                                if (pair.ChangeTypes.Contains(ElementChangeType.ChangeDimension) && !pair.ChangeTypes.Contains(ElementChangeType.ChangedType))
                                                {
                                                    pair.UpdateDamperSize(bidData.COData.DocManager.DocH.CurrentProjectDocument);
                                                }
                                            }
                                        }


                                        // A pair left with no change types or a None state is
                                        // marked None and queued with deletedPairs for the
                                        // post-commit check.
                                        if (CollectionUtils.IsNullOrEmptyIList(pair.ChangeTypes) || pair.PairStateType == ElementChangeType.None)
                                        {
                                            pair.PairStateType = ElementChangeType.None;
                                            deletedPairs.Add(pair);
                                        }

                                        allPairs.Add(pair);
                                        successfulUpDatedAccesories++;
                                    }
                                }
                            }

                            ProgressUtilities.IncrementProgressCounter(false);
                        }

                        // Regenerates before committing so the moved, resized and inserted
                        // accessories are current when checked afterwards.
                        bidData.COData.DocManager.DocH.RegenerateWithRefreshActiveView();

                        if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                        {
                            // Only the first transaction is committed here; the group stays open
                            // for the possible save step below.
                            bidData.COData.DocManager.DocH.CommitTransaction(throwEx: false, closeProggersive: false);
                        }


                        int failedInsertedCount = 0;

                        // Inserted pairs found invalid after the commit; their number becomes the
                        // first argument of the insert message.
                        List<ElementPair> failedInsertedCollectionPairs = ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(insertedPairs, false);
                        if (!CollectionUtils.IsNullOrEmptyIList(failedInsertedCollectionPairs))
                        {
                            failedInsertedCount = failedInsertedCollectionPairs.Count;
                        }

                        List<ElementPair> failedUpdatePairs = ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(deletedPairs, false);

                        // This holds the size of deletedPairs itself, or zero when the list is
                        // null or empty, and is the first argument of the update message.
                        int deletedFailedItems = 0;
                        if (!CollectionUtils.IsNullOrEmptyIList(deletedPairs))
                        {
                            deletedFailedItems = deletedPairs.Count;
                        }


                        // Any failed pair sends the run down this branch. It refreshes COData from
                        // allPairs, saves the failed pairs in a second transaction and commits the
                        // group with collapsTransactions false, rather than true as on the other
                        // paths.
                        if (!CollectionUtils.IsNullOrEmptyIList(failedInsertedCollectionPairs) || !CollectionUtils.IsNullOrEmptyIList(failedUpdatePairs))
                        {
                            var allfailedPairs = new List<ElementPair>();

                            if (!CollectionUtils.IsNullOrEmptyIList(failedInsertedCollectionPairs))
                            {
                                allfailedPairs.AddRange(failedInsertedCollectionPairs);
                            }

                            if (!CollectionUtils.IsNullOrEmptyIList(failedUpdatePairs))
                            {
                                allfailedPairs.AddRange(failedUpdatePairs);
                            }


                            bidData.COData.UpdateInsertedElementPairs(allPairs);
                            if (!CollectionUtils.IsNullOrEmptyIList(bidData.COData.InsertedPairs))
                            {
                                // Recollects the cutting elements for the inserted pairs now held
                                // in COData after the update from allPairs.
                                bidData.COData.CollectCuttingElementsForInsertedDampers(bidData.COData.InsertedPairs);
                            }


                            if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                            {
                                bidData.COData.DocManager.DocH.StartTransaction(this.Text, new FailureHandlingPreprocessor(bidData.COData.DocManager.DocH.UiApp), null);
                            }

                            // Runs after the model changes are committed, so the saved state
                            // reflects post-commit validity.
                            DampersCollection.SaveElementPairs(bidData.COData.DocManager.DocH.CurrentProjectDocument, allfailedPairs);

                            if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                            {
                                bidData.COData.DocManager.DocH.CommitTransaction(throwEx: false, closeProggersive: false);
                            }

                            if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                            {
                                bidData.COData.DocManager.DocH.CommitTransactionGroup(collapsTransactions: false);
                            }

                            bidData.UpdateDataTableAfterInsert(allPairs);


                            // Builds at most two lines. For example, 2 updated and 3 inserted give
                            // an update line and an insert line joined by a newline; zero for both
                            // shows the no-dampers warning instead.
                            string m = "";

                            if (successfulUpDatedAccesories != 0)
                            {
                                m += String.Format(Localization.GetString("messageUpdatedFireDampers"), deletedFailedItems, successfulUpDatedAccesories);
                            }

                            if (successfulInserdAccesories != 0)
                            {
                                if (!string.IsNullOrWhiteSpace(m))
                                {
                                    m += "\n";
                                }

                                m += String.Format(Localization.GetString("messageInsertFireDampers"), failedInsertedCount, successfulInserdAccesories);
                            }

                            if (string.IsNullOrWhiteSpace(m))
                            {
                                MessageBoxUtilities.ShowMessage1(Localization.GetString("messageNoFireDampersWereUpdated"), MessageBoxIcon.Warning, true, false);
                            }
                            else
                            {
                                ProgressUtilities.Hide();
                                MessageBox.Show(m, AppDomainUtils.ConfigAppDomain.GetComponentName(),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {

                            // No failures: the table is refreshed, the transaction and group are
                            // committed with the group collapsed, and no summary message is shown.
                            if (!CollectionUtils.IsNullOrEmptyIList(allPairs))
                            {
                                bidData.UpdateDataTableAfterInsert(allPairs);
                            }

                            if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                            {
                                bidData.COData.DocManager.DocH.CommitTransaction(true, false);
                            }

                            if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                            {
                                bidData.COData.DocManager.DocH.CommitTransactionGroup(collapsTransactions: true);

                            }
                        }
                    }
                    else
                    {
                        // Nothing to process: the already opened transaction and group are still
                        // committed so neither is left open.
                        if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                        {
                            bidData.COData.DocManager.DocH.CommitTransaction(throwEx: false, closeProggersive: false);
                        }

                        if (FormDialogType == FormDialogType.BasedOnTransactionGroup)
                        {
                            bidData.COData.DocManager.DocH.CommitTransactionGroup(collapsTransactions: true);
                        }
                    }

                    ProgressUtilities.Hide();

                    // The logger is shown before Dispose is called, and the order must stay that
                    // way.
                    Logger.ShowLoggerWithElementSelection(Localization.GetString("commandInsertDuctAccesories"), DataGridViewSelectionChangedEvents.LoggerDataGrid_SelectionChanged);
                    Logger.Dispose();

                }

            }
        }

        /// <summary>
        /// Returns true only when a family symbol is found, a curve piece is found and an accessory
        /// is created. The symbol comes from the mapping, the host element and the cutting
        /// element's profile shape.
        /// </summary>
        private bool InsertDamper(ref MepCurvesAndLocationSplidDataDictionary splitedMepCurvesInfoDictionary, ref ElementPair pair)
        {
            FamilySymbol familySym = bidData.MappingConfig.GetFamilySymbolByConfig(bidData.COData.DocManager.DocH.CurrentProjectDocument, pair.HostElement.oElement, pair.CuttingElement.ProfileShape);

            if (familySym != null)
            {
                // Looked up by the cutting element's GUID and the insert point rather than by the
                // stored curve, because earlier inserts in this run may already have split that
                // curve.
                MepCurveAndLocation pipeAndLocation = splitedMepCurvesInfoDictionary.GetPipeForSplitByOriginalPipeGuidAndPoint(pair.CuttingElement.GUID, pair.CalculatedInsertPoint.GetXYZ());

                if (pipeAndLocation!=null)
                {
                    MEPCurve mepCurveAfterSplit = null;
                    FamilyInstance accessory = EvmeVik.Revit.Extentions.MEP.DuctAccesories.Utilities.InsertAccesory(bidData.COData.DocManager.DocH.CurrentProjectDocument, familySym, pair.CalculatedInsertPoint.GetXYZ(),
                                        pipeAndLocation.MepCurve, ref mepCurveAfterSplit);

                    if (mepCurveAfterSplit!=null)
                    {
                        // Records the new piece under the original GUID so later pairs on the same
                        // original curve can find it. This happens even if no accessory is
                        // returned.
                        splitedMepCurvesInfoDictionary.AddNewSplitPartByOriginalGuid(pair.CuttingElement.GUID, mepCurveAfterSplit);
                    }

                    if (accessory!=null)
                    {
                        pair.oElement = accessory;
                        // Marks the pair as up to date and refreshes its identity and location
                        // from the new instance, so the table and the saved pairs refer to it.
                        pair.ChangeTypes = new List<ElementChangeType>() { ElementChangeType.None };
                        pair.InsertedPoint = new XYZPoint(LocationUtils.GetLocationPointPoint(accessory));
                        pair.GUID = accessory.UniqueId;
                        pair.FamilyAndType = ElementInfoUtils.GetFamilyAndTypeName(accessory, true);
                        pair.Id = accessory.Id.IntegerValue;

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one entry per pair whose cutting element is an MEPCurve, so a curve cut by two
        /// pairs appears twice. Any exception, such as from reading a location line, yields null,
        /// which the caller treats as nothing to process.
        /// </summary>
        private MepCurvesAndLocationSplidDataDictionary CollectInitalMEPCurvesBeforSplit(List<ElementPair> pairs)
        {
            MepCurvesAndLocationSplidDataDictionary mepCurvesAndLocationSplidDataDictionary = null;
            try
            {
                List<MepCurveAndLocation> origianMepCurvesAndLocationNotSplitedInfo = new List<MepCurveAndLocation>();

                foreach (var pair in pairs)
                {
                    if (pair != null && pair.CuttingElement != null && pair.CuttingElement.oElement != null && pair.CuttingElement.oElement is MEPCurve)
                    {
                        var mepCurveAndLocation = new MepCurveAndLocation(pair.CuttingElement.oElement as MEPCurve, pair.CuttingElement.LocationLine.GetGeometryLine());
                        origianMepCurvesAndLocationNotSplitedInfo.Add(mepCurveAndLocation);
                    }
                }

                mepCurvesAndLocationSplidDataDictionary = new MepCurvesAndLocationSplidDataDictionary(origianMepCurvesAndLocationNotSplitedInfo);
            }
            catch
            {

            }

            return mepCurvesAndLocationSplidDataDictionary;
        }

        /// <summary>
        /// Writes into the static fields so the next instance in this process restores them. If
        /// reading the splitter throws, its previous value is kept.
        /// </summary>
        private void SavePosition()
        {
            _locationX = this.Location.X;
            _locationY = this.Location.Y;
            height = this.Height;
            width = this.Width;

            try
            {
                _splitterDistance = bidData.splitContainerTreeAndDataGridView.SplitterDistance;
            }
            catch
            {

            }
        }

        /// <summary>
        /// A saved X of 0 counts as never saved, so a window closed at exactly X 0 reopens at (100,
        /// 100) with its designer size.
        /// </summary>
        private void SetPosition()
        {
            if (_locationX != 0)
            {
                this.Location = new System.Drawing.Point(_locationX, _locationY);
                this.Size = new System.Drawing.Size(width, height);

                try
                {
                    // Applied after the size is restored. If setting it throws, the splitter keeps
                    // its layout default.
                    bidData.splitContainerTreeAndDataGridView.SplitterDistance = _splitterDistance;
                }
                catch
                {

                }
            }
            else
            {
                this.Location = new System.Drawing.Point(100, 100);
            }
        }

        /// <summary>
        /// Implements the IF1Help entry point and ignores its arguments.
        /// </summary>
        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            AppDomainUtils.ConfigAppDomain.ShowHelp();
        }

        /// <summary>
        /// Protected virtual, so a derived form can change what happens once the form is visible.
        /// The first two steps each swallow their exceptions, while ColorCells runs outside any try
        /// block.
        /// </summary>
        protected virtual void FormInsertModifyDampers_Shown(object sender, EventArgs e)
        {
            try
            {
                if (this.bidData.CommandsController != null)
                {
                    // Turns off every command in the controller once the form is visible.
                    this.bidData.CommandsController.EnableAllCommands(false);
                }
            }
            catch
            {

            }

            try
            {
                if (this.bidData._elementViewControl != null)
                {
                    // Calls SelectElementsInProject with false on the element view control once
                    // the form is shown.
                    this.bidData._elementViewControl.SelectElementsInProject(false);
                }
            }
            catch
            {

            }

            this.bidData.ColorCells();
        }
    }
}
