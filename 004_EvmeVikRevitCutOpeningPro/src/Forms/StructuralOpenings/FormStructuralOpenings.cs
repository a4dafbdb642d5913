/*
 * Hosts a data-grid control (bidData) in a form that inserts, updates, joins and unjoins
 * structural openings for window and door pairs in the current Revit project. A click handler
 * collects grid rows and hands a worker method to TaskExecutor. Each worker turns rows into
 * ElementPair objects and edits the document through bidData.COData.DocManager.DocH. It then
 * checks the pairs again after commit, refreshes the grid and saves the pairs back. In
 * ExternalEventRequest mode the workers open and close their own transactions and transaction
 * group. Window position, size and splitter distance are kept in static fields, so they carry over
 * to the next instance of the form.
 */
using Ac.Mui;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2.SideBar;
using EvmeVik.Revit.CutOpeningPro.FailureHandling;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.OpeningUtils;
using EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using EvmeVik.Utilities;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Pair = EvmeVik.Revit.CutOpeningPro.Models.Pair;

namespace EvmeVik.Revit.CutOpeningPro.Forms.StructuralOpenings
{
    public class FormStructuralOpenings : System.Windows.Forms.Form, EvmeVik.Revit.Extentions.Utilities.IF1Help
    {
        #region Public Fields

        /// <summary>
        /// Decides whether the worker methods manage transactions themselves. Only
        /// ExternalEventRequest makes them start and close the transaction group and transactions;
        /// in any other mode they edit the document without opening or closing any.
        /// </summary>
        public EvmeVik.Global.FormDialogType FormDialogType = Global.FormDialogType.ExternalEventRequest;

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// These statics outlive the form instance, so a reopened form goes back to where the last
        /// one was closed. _locationX equal to 0 means no position has been saved yet.
        /// </summary>
        private static int _locationX = 0;
        private static int _locationY = 0;
        /// <summary>
        /// Written by SavePosition and read by SetPosition, which restores them only when
        /// _locationX is non-zero.
        /// </summary>
        public static int height;
        public static int width;
        /// <summary>
        /// Holds the splitter distance of bidData between the tree and the grid, saved on closing
        /// and restored on load.
        /// </summary>
        private static int _splitterDistance;
        private System.ComponentModel.IContainer components;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Builds the designer layout first, so bidData exists before its CancelClick event is
        /// subscribed.
        /// </summary>
        public FormStructuralOpenings()
        {
            InitializeComponent();

            // The cancel handler is attached only outside the designer, so the cancel button
            // closes the form with DialogResult.Cancel at run time.
            if (!DesignMode)
            {
                bidData.CancelClick += bidData_CancelClick;
            }
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Proceeds over the selected rows when raised from a drop-down menu item, otherwise over
        /// all cutting-element rows. The work is then handed to the task executor.
        /// </summary>
        public virtual void buttonProceed_Click(object sender, EventArgs e)
        {
            List<DataGridViewRow> rowsToProceed = null;

            // A ToolStripDropDownItem sender limits the run to the selected rows; a button or a
            // null sender takes every cutting-element row in the grid.
            if (sender != null && sender is ToolStripDropDownItem)
            {
                rowsToProceed = bidData.CollectSelectedCuttingElementRows();
            }
            else
            {
                rowsToProceed = bidData.CollectCuttingElementRows();
            }

            if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
            {
                // The worker is passed as a lambda together with the modeless domain name, so the
                // executor decides how and where InsertModifyOpening runs. An empty or null row
                // list starts nothing.
                TaskExecutor.ExecuteTaskModalOrModless(() => InsertModifyOpening(rowsToProceed, false), StructuralOpeningsShowManger.ModelessDomainName);
            }
        }

        /// <summary>
        /// Inserts or updates openings for the given rows, then optionally auto-joins them and
        /// reports counts in a message box. In ExternalEventRequest mode it opens a transaction
        /// group and a first transaction. Every early exit closes both with the flag true; the
        /// success path commits with false and reopens short transactions for saving and joining.
        /// </summary>
        private void InsertModifyOpening(List<DataGridViewRow> rowsToProceed, bool p)
        {
            if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
            {
                // The group is opened before the transaction so the later transactions of this
                // run, including those of AutoJoinOpenings, all sit inside it until the group is
                // committed.
                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.StartTransactionGroup(AppDomainUtils.ConfigAppDomain.GetComponentDisplayName());
                }

                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.StartTransaction(Text, new FailureHandlingPreprocessor(bidData.COData.DocManager.DocH.UiApp));
                }

                // The opening families must be loaded before any pair can be inserted. If none
                // loaded, the transaction and group are closed with true and the progress window
                // is hidden before returning.
                bool anyFamilyLoaded = CutDocumentManager.LoadWindowDoorOpeningFamilies(bidData.COData.DocManager.DocH.CurrentProjectDocument);

                if (!anyFamilyLoaded)
                {
                    if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                    {
                        bidData.COData.DocManager.DocH.CommitTransaction(true);
                    }

                    if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                    {
                        bidData.COData.DocManager.DocH.CommitTransactionGroup(true);
                    }
                    ProgressUtilities.Hide();
                    return;
                }

                // These counters feed the final message: inserts, updates, unjoin requests, and
                // unjoin results whose original pair has no element.
                int insertOpeningCount = 0;
                int updateOpeningCount = 0;

                int unjoinCount = 0;
                int errorUnJoinedPairCount = 0;

                // Rows are converted to ElementPair objects. An empty result skips all processing
                // and only closes the transaction and group.
                List<Pair.ElementPair> elementPairsToProceed = rowsToProceed.ExtractElementPairs();

                if (!CollectionUtils.IsNullOrEmptyIList(elementPairsToProceed))
                {
                    #region Get Family Symbol

                    FamilySymbol selectedFamilySymbol = null;

                    // A family symbol is needed only to create new openings, so the user is
                    // prompted only if at least one pair is in the Add state. Cancelling the
                    // prompt returns null, which closes the transaction and group with true and
                    // ends the run.
                    if (elementPairsToProceed.Any(x => x.PairStateType == Enums.ElementChangeType.Add))
                    {
                        selectedFamilySymbol = ModelDataAnalyzerOld.PromptToSelectFamilySymbolForStructuralOpening(bidData.COData.DocManager.DocH.UiApp);
                        if (selectedFamilySymbol == null)
                        {
                            if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                            {
                                bidData.COData.DocManager.DocH.CommitTransaction(true);
                                bidData.COData.DocManager.DocH.CommitTransactionGroup(true);
                            }
                            return;
                        }
                    }

                    #endregion Get Family Symbol

                    #region Insert / Modify Element Pairs

                    // updatedOrInsertedPairs1 collects every pair that changed in the document.
                    // inserted and updated split the changes for the later checks and the message
                    // counts.
                    var updatedOrInsertedPairs1 = new List<Pair.ElementPair>();
                    var inserted = new List<Pair.ElementPair>();
                    var updated = new List<Pair.ElementPair>();

                    ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), true);

                    ProgressUtilities.InitCounter(rowsToProceed.Count, false);

                    // Pairs are handled one by one with a progress step per pair. A null pair is
                    // skipped but still advances the counter.
                    for (int i = 0; i < elementPairsToProceed.Count; i++)
                    {
                        ProgressUtilities.SetStatus(string.Format(Localization.GetString("messageProcessingElements"), i + 1, rowsToProceed.Count));


                        if (elementPairsToProceed[i] != null)
                        {
                            // Unjoin pairs are split into their resulting pairs. A result in the
                            // Delete state is put into updated; any other result is counted as an
                            // inserted opening. For example, an unjoin returning two openings and
                            // one deleted joint opening adds 2 to insertOpeningCount and 1 to
                            // updated.
                            if (elementPairsToProceed[i].PairStateType == Enums.ElementChangeType.Unjoin)
                            {
                                unjoinCount++;

                                var result = JoineryUtils.UnjoinStructuralOpening(bidData.COData, elementPairsToProceed[i]);

                                if (!CollectionUtils.IsNullOrEmptyIList(result))
                                {
                                    // This test runs after UnjoinStructuralOpening has returned,
                                    // so it counts pairs that are left with no element once the
                                    // unjoin is done. That count is the first number in the unjoin
                                    // message.
                                    if (elementPairsToProceed[i].oElement == null)
                                    {
                                        errorUnJoinedPairCount++;
                                    }

                                    updatedOrInsertedPairs1.AddRange(result);

                                    foreach (var item in result)
                                    {
                                        if (item.PairStateType == Enums.ElementChangeType.Delete)
                                        {
                                            updated.Add(item);
                                        }
                                        else
                                        {
                                            insertOpeningCount++;
                                            inserted.Add(item);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Enums.ElementChangeTypeResult resultChangeType = Enums.ElementChangeTypeResult.None;
                                // resultChangeType is set through ref by
                                // InsertUpdateStructuralOpening. Only Inserted and Updated raise a
                                // counter, while a successful result with any other value is still
                                // added to updatedOrInsertedPairs1.
                                var result = elementPairsToProceed[i].InsertUpdateStructuralOpening(bidData.COData, selectedFamilySymbol, ref resultChangeType);
                                if (result)
                                {
                                    updatedOrInsertedPairs1.Add(elementPairsToProceed[i]);

                                    switch (resultChangeType)
                                    {
                                        case Enums.ElementChangeTypeResult.Inserted:
                                            insertOpeningCount++;
                                            inserted.Add(elementPairsToProceed[i]);
                                            break;

                                        case Enums.ElementChangeTypeResult.Updated:
                                            updateOpeningCount++;
                                            updated.Add(elementPairsToProceed[i]);
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        ProgressUtilities.IncrementProgressCounter(false);
                    }

                    // When nothing was inserted or updated, the else branch closes the transaction
                    // and group with true and no message is shown.
                    if (!CollectionUtils.IsNullOrEmptyIList(updated) || !CollectionUtils.IsNullOrEmptyIList(inserted))
                    {
                        // The model is regenerated before bottom offsets are calculated, so the
                        // offsets are read from the current geometry of the new or changed
                        // openings.
                        bidData.COData.DocManager.DocH.RegenerateWithRefreshActiveView();

                        // The null-conditional chain compared with true treats a missing config,
                        // missing settings or a false flag all as off.
                        if (bidData?.COData?.StructuralOpeningsInsertionConfig?.ExpansionSettings?.ExtendOpeningToStructuralWallsBase == true)
                        {
                            updatedOrInsertedPairs1.ForEach(x => x.CalculateAndSetBottomOffset(x.oElement));
                        }

                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            // The edit transaction is committed here, before the after-commit
                            // checks below run on the pairs.
                            bidData.COData.DocManager.DocH.CommitTransaction(false);
                        }

                        var inserted1 = ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(updatedOrInsertedPairs1, false);
                        var updated1 = ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(inserted, false);
                        // insertedCorrected is the first number in the insert message. It stays 0
                        // when the inserted list is empty.
                        int insertedCorrected = 0;

                        if (!CollectionUtils.IsNullOrEmptyIList(inserted))
                        {
                            insertedCorrected = updated1.Count;
                        }

                        ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(updated, false);

                        // updatedCorected is the first number in the update message. It stays 0
                        // when the updated list is empty.
                        int updatedCorected = 0;

                        if (!CollectionUtils.IsNullOrEmptyIList(updated))
                        {
                            updatedCorected = updated.Count;
                        }
                        if (!CollectionUtils.IsNullOrEmpty(inserted1))
                        {
                            // Errors from FindStructuralChanges are ignored, so the grid update,
                            // save and registration below still run even if one pair fails.
                            try
                            {
                                inserted1.ForEach(x => x.FindStructuralChanges(bidData.COData.DocManager));
                            }
                            catch { }

                            bidData.UpdateDataTableAfterInsert(inserted1);


                            // A new transaction is opened only to save pairs and register them
                            // with COData. The earlier edit transaction is already committed at
                            // this point.
                            if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                            {
                                bidData.COData.DocManager.DocH.StartTransaction(Text, new FailureHandlingPreprocessor(bidData.COData.DocManager.DocH.UiApp));
                            }

                            // Only pairs still in the None state after the checks are saved to the
                            // document.
                            if (inserted1.Any(x => x.PairStateType == Enums.ElementChangeType.None))
                            {
                                var result21 = StructuralElementPairCollection.SaveElementPairs(bidData.COData.DocManager.DocH.CurrentProjectDocument, inserted1.FindAll(x => x.PairStateType == Enums.ElementChangeType.None));
                            }

                            bidData.COData.UpdateInsertedElementPairs(inserted1);

                            if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                            {
                                bidData.COData.DocManager.DocH.CommitTransaction(false);
                            }
                        }

                        int autoJoinedCount = 0;

                        // With door and window joins allowed, a single pass handles both
                        // categories together. Otherwise windows and doors get separate passes, so
                        // each pass only groups openings of its own category, and the two counts
                        // are added.
                        if (bidData?.COData?.StructuralOpeningsInsertionConfig?.JoinerySettings?.AutoJoinStructuralOpenings == true)
                        {
                            if (bidData.COData.StructuralOpeningsInsertionConfig.JoinerySettings.AllowJoinBetweenDoorAndWindowOpenings)
                            {
                                autoJoinedCount = AutoJoinOpenings(new List<int>() { (int)BuiltInCategory.OST_Windows, (int)BuiltInCategory.OST_Doors });
                            }
                            else
                            {
                                autoJoinedCount = AutoJoinOpenings(new List<int>() { (int)BuiltInCategory.OST_Windows });
                                autoJoinedCount += AutoJoinOpenings(new List<int>() { (int)BuiltInCategory.OST_Doors });
                            }
                        }

                        // The group is committed only after auto-join, because AutoJoinOpenings
                        // opens and commits its own transactions inside this group.
                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.CommitTransactionGroup(false);
                        }
                        ProgressUtilities.Hide();

                        // Message parts are joined with newlines in a fixed order: updated,
                        // inserted, unjoined, joined. For example, 2 updates and 3 inserts with no
                        // unjoin or join give two lines. A run with all counters zero shows the
                        // no-openings message instead.
                        string message = "";
                        if (updateOpeningCount != 0)
                        {
                            message += string.Format(Localization.GetString("messageUpdatedOpenings"), updatedCorected, updateOpeningCount);
                        }

                        if (insertOpeningCount != 0)
                        {
                            if (!string.IsNullOrWhiteSpace(message))
                                message += "\n";

                            message += string.Format(Localization.GetString("messageInsertOpenings"), insertedCorrected, insertOpeningCount);
                        }
                        if (unjoinCount != 0)
                        {
                            if (!string.IsNullOrWhiteSpace(message))
                                message += "\n";
                            message += string.Format(Localization.GetString("messageUnjoinedOpenings"), errorUnJoinedPairCount, unjoinCount);
                        }
                        if (autoJoinedCount != 0)
                        {
                            if (!string.IsNullOrWhiteSpace(message))
                                message += "\n";
                            message += string.Format(Localization.GetString("messageJoinedOpenings"), autoJoinedCount);
                        }

                        if (string.IsNullOrWhiteSpace(message))
                        {
                            message = Localization.GetString("messageNoOpeningWereUpdated");
                            MessageBoxUtilities.ShowMessage1(message, MessageBoxIcon.Information, true, false);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(message, AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.CommitTransaction(true);
                        }

                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.CommitTransactionGroup(true);
                        }
                    }
                    #endregion Insert / Modify Element Pairs
                }
                else if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.CommitTransaction(true);
                    bidData.COData.DocManager.DocH.CommitTransactionGroup(true);
                }
                // Also reached when no pairs were extracted, so the progress window is hidden on
                // that path too.
                ProgressUtilities.Hide();
            }
        }

        /// <summary>
        /// Joins inserted window or door openings of the given categories that lie on the same
        /// host. It returns how many joined pairs this pass produced, and it opens, commits and
        /// reopens transactions itself in ExternalEventRequest mode. Any exception is caught,
        /// closes the transaction with true and returns the count reached so far.
        /// </summary>
        private int AutoJoinOpenings(List<int> autoJoinOpeneingCategories)
        {
            int autojoinedcount = 0;
            try
            {
                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.StartTransaction(Text, new FailureHandlingPreprocessor(bidData.COData.DocManager.DocH.UiApp));
                }

                // Each inserted pair that still resolves to a window or door in one of the
                // categories gets fresh orientation and joinery data before grouping.
                foreach (var elementPair in bidData?.COData?.InsertedPairs)
                {
                    if (bidData.COData.DocManager.DocH.GetWindowDoor(elementPair) != null &&
                        autoJoinOpeneingCategories.Any(x => x == elementPair.oElement.Category.Id.IntegerValue))
                    {
                        // The width vector is the instance HandOrientation, and the height vector
                        // is the cross product of HandOrientation and FacingOrientation. That
                        // product is perpendicular to both, so it gives the third axis of the
                        // opening.
                        elementPair.WidthVector = new EvmeVik.ElementUtils.StorageClasses.XYZPoint((elementPair.oElement as FamilyInstance)?.HandOrientation);
                        elementPair.HeightVector = new EvmeVik.ElementUtils.StorageClasses.XYZPoint(VectorUtils.GetCrossProduct(
                            (elementPair.oElement as FamilyInstance)?.HandOrientation, (elementPair.oElement as FamilyInstance)?.FacingOrientation));

                        // The join distance and auto-join flag come from the structural openings
                        // config. Sub-pairs get the same settings so the grouping step reads
                        // consistent values.
                        elementPair.JoinerySettings = new DTOs.JoineryData(0, bidData.COData.StructuralOpeningsInsertionConfig.JoinerySettings.AutoJoinDistance,
                            bidData.COData.StructuralOpeningsInsertionConfig.JoinerySettings.AutoJoinStructuralOpenings);

                        if (!CollectionUtils.IsNullOrEmpty(elementPair.SubElementPairs))
                        {
                            foreach (var subPair in elementPair.SubElementPairs)
                            {
                                subPair.JoinerySettings = new DTOs.JoineryData(0, bidData.COData.StructuralOpeningsInsertionConfig.JoinerySettings.AutoJoinDistance,
                                    bidData.COData.StructuralOpeningsInsertionConfig.JoinerySettings.AutoJoinStructuralOpenings);
                            }
                        }
                    }
                }
                // The same window/door and category filter is applied again, so only the pairs
                // prepared above are passed to the grouping join.
                var x1 = bidData.COData.InsertedPairs.FindAll(x =>
                        bidData.COData.DocManager.DocH.GetWindowDoor(x) != null &&
                        autoJoinOpeneingCategories.Any(catId => catId == x.oElement.Category.Id.IntegerValue));

                // Returns the new cutter pairs made by joining openings grouped by host. An empty
                // result closes the transaction with true and the method returns 0.
                var cutters = JoineryUtilsByConfig.AutoJointOpeningsWithGroupingByHost(JoineryType.AutoStruct,
                    bidData.COData.DocManager, x1);

                if (!CollectionUtils.IsNullOrEmpty(cutters))
                {
                    if (bidData?.COData?.StructuralOpeningsInsertionConfig?.ExpansionSettings?.ExtendOpeningToStructuralWallsBase == true)
                    {
                        cutters.ForEach(x => x.CalculateAndSetBottomOffset(x.oElement));
                    }

                    if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                    {
                        bidData.COData.DocManager.DocH.CommitTransaction(false);
                    }

                    // The checks run after the commit, and only the pairs that come back are added
                    // to the grid, saved and counted.
                    var updated = ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(cutters, false);

                    if (!CollectionUtils.IsNullOrEmpty(updated))
                    {
                        // Bottom offsets are set again on the checked pairs, in addition to the
                        // pass on the cutters before the commit.
                        if (bidData?.COData?.StructuralOpeningsInsertionConfig?.ExpansionSettings?.ExtendOpeningToStructuralWallsBase == true)
                        {
                            updated.ForEach(x => x.CalculateAndSetBottomOffset(x.oElement));
                        }

                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.StartTransaction(Text, new FailureHandlingPreprocessor(bidData.COData.DocManager.DocH.UiApp));
                        }

                        // Grid, document and COData are updated in that order. The save runs
                        // inside the transaction opened just before it.
                        bidData.UpdateDataTableAfterInsert(updated);

                        var result21 = StructuralElementPairCollection.SaveElementPairs(bidData.COData.DocManager.DocH.CurrentProjectDocument, updated);

                        bidData.COData.UpdateInsertedElementPairs(updated);
                        autojoinedcount = updated.Count;
                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.CommitTransaction(false);
                        }

                        // When the check reports that another join pass is needed, the method
                        // calls itself with the same categories. The recursive pass opens and
                        // commits its own transactions.
                        if (JoineryUtilsByConfig.CheckIfAdditionalJoinLoopIsNeeded(
                            bidData.COData.InsertedPairs.FindAll(x =>
                                bidData.COData.DocManager.DocH.GetWindowDoor(x) != null &&
                                autoJoinOpeneingCategories.Any(catId => catId == x.oElement.Category.Id.IntegerValue))))
                        {
                            AutoJoinOpenings(autoJoinOpeneingCategories);
                        }
                    }
                }
                else
                {
                    if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                    {
                        bidData.COData.DocManager.DocH.CommitTransaction(true);
                    }
                }
            }
            catch
            {
                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.CommitTransaction(true);
                }
            }
            return autojoinedcount;
        }

        /// <summary>
        /// Rebuilds the pair list from the document. InsertedPairs is cleared first so
        /// ExtractStructuralPairs fills it from scratch. The change state of each pair is then
        /// worked out, and the element table and tree are rebuilt from the new list.
        /// </summary>
        public virtual void buttonRecheck_Click(object sender, EventArgs e)
        {
            bidData.COData.InsertedPairs = null;

            if (bidData.COData.ExtractStructuralPairs())
            {
                if (!CollectionUtils.IsNullOrEmpty(bidData.COData.InsertedPairs))
                {
                    bidData.COData.DefineStructuralOpeningsElementChanges(bidData.COData.InsertedPairs);
                }

                // update element Collection

                if (!CollectionUtils.IsNullOrEmptyIList(bidData.COData.InsertedPairs))
                {
                    // The grid and tree are rebuilt only when pairs exist, so after an extraction
                    // that yields none, the previous table stays on screen.
                    bidData.BidDataHolder.AllElements = bidData.COData.InsertedPairs.ConvertElementPairsToElementInfoCSList(bidData.COData.DocManager.DocH.CurrentProjectDocument);
                    bidData.BidDataHolder.BuildTable(false, false);

                    bidData.UpdateTree();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Wired to the CancelClick event of bidData in the constructor. It closes the form with
        /// DialogResult.Cancel.
        /// </summary>
        public void bidData_CancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Restores the saved position on Load, before the form is shown.
        /// </summary>
        private void FormInsertModifyOpenings_Load(object sender, EventArgs e)
        {
            SetPosition();
        }

        /// <summary>
        /// Stores position, size and splitter distance in the static fields for the next instance.
        /// </summary>
        private void FormInsertModifyOpenings_FormClosing(object sender, FormClosingEventArgs e)
        {
            SavePosition();
        }

        /// <summary>
        /// Joins the window and door openings of the selected pairs. Selected rows are widened to
        /// every cutting row that shares their pair GUIDs, so selecting one row of a pair includes
        /// the whole pair. Any exception only hides the progress window.
        /// </summary>
        public void JoinOpenings_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> rowsToProceed = bidData.dataGridView.GetSelectedRows();

                if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                {
                    var rowPairGuids = TableBuilderExtensions.GetDistinctPairGuids(rowsToProceed);

                    rowsToProceed = bidData.CollectCuttingElementRowsByPairGuids(rowPairGuids);

                    if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                    {
                        List<ElementInfoCS> elementInfoCsList = rowsToProceed.GetGridViewRowsElementInfos();

                        if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                        {
                            // Only rows whose element is a window or a door and that carry an
                            // ElementPair in AdditionalData are passed on to the join.
                            var pairs = elementInfoCsList
                                .FindAll(x =>
                                    x.AdditionalData != null &&
                                    (x.Element?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Windows ||
                                    x.Element?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_Doors))
                                .Select(x => x.AdditionalData)
                                .Cast<Pair.ElementPair>()
                                .ToList();

                            if (!CollectionUtils.IsNullOrEmpty(pairs))
                            {
                                TaskExecutor.ExecuteTaskModalOrModless(() => JoinOpenings_Task(pairs), StructuralOpeningsShowManger.ModelessDomainName);
                            }
                        }
                    }
                }
            }
            catch
            {
                ProgressUtilities.Hide();
            }
        }

        /// <summary>
        /// Joins the given pairs into one joined pair within one transaction, then regenerates and
        /// commits. The joined pair is registered, shown and saved only when it has a valid
        /// element. Errors after the commit are ignored, and the progress window is hidden either
        /// way.
        /// </summary>
        private void JoinOpenings_Task(List<Pair.ElementPair> pairs)
        {
            if (!CollectionUtils.IsNullOrEmpty(pairs))
            {
                ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), true);

                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    // These transactions are opened with a null failure preprocessor, unlike the
                    // insert and auto-join paths, which pass a FailureHandlingPreprocessor.
                    bidData.COData.DocManager.DocH.StartTransaction(Text, null);
                }
                var joinedPair = JoineryUtils.JoinWindowDoorOpenings(bidData.COData.DocManager, pairs);
                bidData.COData.DocManager.DocH.RegenerateWithRefreshActiveView();

                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.CommitTransaction(false);
                }

                try
                {
                    // A null element or InvalidElementId means the join produced nothing, so
                    // nothing is registered or saved.
                    if (joinedPair.oElement != null && joinedPair.oElement.Id != ElementId.InvalidElementId)
                    {
                        List<Pair.ElementPair> jIns = new List<Pair.ElementPair>() { joinedPair };

                        bidData.COData.UpdateInsertedElementPairs(jIns);

                        bidData.UpdateDataTableAfterInsert(jIns);

                        // The save gets its own transaction because the join transaction is
                        // already committed at this point.
                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.StartTransaction(Text, null);
                        }

                        var result21 = StructuralElementPairCollection.SaveElementPairs(bidData.COData.DocManager.DocH.CurrentProjectDocument, jIns);

                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.CommitTransaction(false);
                        }
                    }
                }
                catch
                {
                }
                ProgressUtilities.Hide();
            }
        }

        /// <summary>
        /// Unjoins the selected joined openings. Rows are widened to whole pairs by GUID, as in
        /// JoinOpenings_Click. Only pairs with a non-empty SubElementPairs list are taken, since
        /// only joined openings have parts to split.
        /// </summary>
        public void UnjointOpenings_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewRow> rowsToProceed = bidData.dataGridView.GetSelectedRows();

                if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                {
                    var rowPairGuids = TableBuilderExtensions.GetDistinctPairGuids(rowsToProceed);

                    rowsToProceed = bidData.CollectCuttingElementRowsByPairGuids(rowPairGuids);

                    if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                    {
                        List<ElementInfoCS> elementInfoCsList = rowsToProceed.GetGridViewRowsElementInfos();

                        if (!CollectionUtils.IsNullOrEmpty(rowsToProceed))
                        {
                            var pairs = elementInfoCsList
                                .Where(x => x.AdditionalData != null && !CollectionUtils.IsNullOrEmptyIList((x.AdditionalData as Pair.ElementPair).SubElementPairs))
                                .Select(x => x.AdditionalData)
                                .Cast<Pair.ElementPair>()
                                .ToList();

                            if (!CollectionUtils.IsNullOrEmpty(pairs))
                            {
                                TaskExecutor.ExecuteTaskModalOrModless(() => UnjoinOpenings_Task(pairs), StructuralOpeningsShowManger.ModelessDomainName);
                            }
                        }
                    }
                }
            }
            catch
            {
                ProgressUtilities.Hide();
            }
        }

        /// <summary>
        /// Unjoins the pairs in one transaction, then regenerates and commits. Only the pairs that
        /// pass the after-commit check are registered with COData, shown in the grid and saved in a
        /// second transaction. Errors in that second stage are ignored.
        /// </summary>
        private void UnjoinOpenings_Task(List<Pair.ElementPair> pairs)
        {
            if (!CollectionUtils.IsNullOrEmpty(pairs))
            {
                ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), true);

                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.StartTransaction(Text, null);
                }
                var joinedPair = JoineryUtils.UnjoinStructuralOpenings(bidData.COData, pairs);
                bidData.COData.DocManager.DocH.RegenerateWithRefreshActiveView();

                if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                {
                    bidData.COData.DocManager.DocH.CommitTransaction(false);
                }

                try
                {
                    var updated = EvmeVik.Revit.CutOpeningPro.Services.ModelAnylyzerForElementPair.ModelDataAnalyzerOld.CheckPairsForInvalidAfterTransactionCommit(joinedPair, false);
                    if (!CollectionUtils.IsNullOrEmpty(updated))
                    {
                        bidData.COData.UpdateInsertedElementPairs(updated);

                        bidData.UpdateDataTableAfterInsert(updated);

                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.StartTransaction(Text, null);
                        }

                        var result21 = StructuralElementPairCollection.SaveElementPairs(bidData.COData.DocManager.DocH.CurrentProjectDocument, updated);
                        if (FormDialogType == Global.FormDialogType.ExternalEventRequest)
                        {
                            bidData.COData.DocManager.DocH.CommitTransaction(false);
                        }
                    }
                }
                catch
                {
                }
                ProgressUtilities.Hide();
            }
        }

        /// <summary>
        /// Reading the splitter distance is guarded, so a failure there does not stop the position
        /// and size from being saved.
        /// </summary>
        private void SavePosition()
        {
            _locationX = Location.X;
            _locationY = Location.Y;
            height = Height;
            width = Width;
            try
            {
                _splitterDistance = bidData.splitContainerTreeAndDataGridView.SplitterDistance;
            }
            catch { }
        }

        /// <summary>
        /// A saved position restores location, size and splitter distance. With no saved position
        /// (_locationX is 0) the form opens at 100,100 with its designer size. A form closed at
        /// exactly X = 0 is treated as never saved.
        /// </summary>
        private void SetPosition()
        {
            if (_locationX != 0)
            {
                Location = new System.Drawing.Point(_locationX, _locationY);
                // Size is restored together with location, which is also why the legend width
                // adjustment runs only when no position was saved.
                this.Size = new System.Drawing.Size(width, height);

                try
                {
                    bidData.splitContainerTreeAndDataGridView.SplitterDistance = _splitterDistance;
                }
                catch { }
            }
            else
            {
                Location = new System.Drawing.Point(100, 100);
            }
        }

        /// <summary>
        /// Help requests from this form are handled by showing the component help of the configured
        /// app domain.
        /// </summary>
        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            AppDomainUtils.ConfigAppDomain.ShowHelp();
        }

        /// <summary>
        /// Runs when the form is first shown. All commands of the data control are disabled and
        /// SelectElementsInProject is called with false. Each step has its own try, so a failure in
        /// one still lets the other and ColorCells run.
        /// </summary>
        protected virtual void FormHtmlReader_Shown(object sender, EventArgs e)
        {
            try
            {
                if (bidData.CommandsController != null)
                {
                    bidData.CommandsController.EnableAllCommands(false);
                }
            }
            catch
            {
            }

            try
            {
                if (bidData._elementViewControl != null)
                {
                    bidData._elementViewControl.SelectElementsInProject(false);
                }
            }
            catch { }
            // ColorCells is outside any try block, so an exception here reaches the Shown event.
            bidData.ColorCells();
        }

        /// <summary>
        /// Adds a color legend to the first cell of the main table layout of bidData. On a first
        /// opening it widens the form so every legend entry fits. A missing panel skips everything,
        /// and exceptions are ignored.
        /// </summary>
        internal void InitializeColorLegendControl()
        {
            try
            {
                var ctrl = EvmeVik.Utilities.GuiControlUtils.GetControlByName(bidData, "tableLayoutPanelMainControl") as System.Windows.Forms.TableLayoutPanel;

                if (ctrl != null)
                {
                    var colorsLegend = new ColorsLegendBase();

                    colorsLegend.Dock = DockStyle.Fill;
                    colorsLegend.InitializeDefaultColors();
                    colorsLegend.InitializeAdditionalColors(GlobalParametersOpenings.LegendColorValues());

                    ctrl.Controls.Add(colorsLegend, 0, 0);

                    // The width is adjusted only when no saved position exists, so a size the user
                    // restored is not overridden.
                    if (_locationX == 0 && colorsLegend.flowLayoutPanelColorValues.Controls.Count > 0)
                    {
                        var wi = colorsLegend.flowLayoutPanelColorValues.Width;
                        int w = 0;

                        // Each legend entry counts its width plus 6 pixels of spacing. For
                        // example, three entries of 110 give 348. Against a 300-pixel panel the
                        // form grows by 48 pixels.
                        for (int i = 0; i < colorsLegend.flowLayoutPanelColorValues.Controls.Count; i++)
                        {
                            w += colorsLegend.flowLayoutPanelColorValues.Controls[i].Width + 6;
                        }

                        if (w > wi)
                        {
                            this.Width = this.Width - wi + w;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region

        /// <summary>
        /// Designer layout: bidData fills the form inside a 6-pixel padding. Load, Shown and
        /// FormClosing are wired to position restore, command setup and position save.
        /// StartPosition is Manual, so the Location values set here and in SetPosition take effect.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStructuralOpenings));
            this.bidData = new EvmeVik.Revit.CutOpeningPro.Forms.Controllers.UcBidDataCO();
            this.SuspendLayout();
            // 
            // bidData
            // 
            this.bidData.AllowMultiCategory = true;
            this.bidData.COData = null;
            this.bidData.CONFIG = null;
            this.bidData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bidData.DocumentHolder = null;
            this.bidData.GroupFields = null;
            this.bidData.ITreeViewController = null;
            this.bidData.Location = new System.Drawing.Point(6, 6);
            this.bidData.Margin = new System.Windows.Forms.Padding(15);
            this.bidData.Name = "bidData";
            this.bidData.Size = new System.Drawing.Size(919, 340);
            this.bidData.TabIndex = 0;
            this.bidData.TreeRows = null;
            this.bidData.TreeViewRootName = null;
            // 
            // FormStructuralOpenings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(931, 352);
            this.Controls.Add(this.bidData);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(100, 100);
            this.MinimumSize = new System.Drawing.Size(603, 184);
            this.Name = "FormStructuralOpenings";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Insert/Modify Openings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormInsertModifyOpenings_FormClosing);
            this.Load += new System.EventHandler(this.FormInsertModifyOpenings_Load);
            this.Shown += new System.EventHandler(this.FormHtmlReader_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The hosted data control. Grid rows, the tree, the legend and every document access go
        /// through it, via bidData.COData.DocManager.DocH.
        /// </summary>
        public EvmeVik.Revit.CutOpeningPro.Forms.Controllers.UcBidDataCO bidData;
        #endregion
    }
}
