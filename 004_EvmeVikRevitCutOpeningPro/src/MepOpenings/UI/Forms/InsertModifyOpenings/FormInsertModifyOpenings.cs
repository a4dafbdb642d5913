/*
 * Hosts a grid of element pairs (each a cutting element with its opening) and applies the rows a
 * user picks to the active Revit model. Button handlers collect grid rows and pass the work to
 * TaskExecutor.ExecuteTaskModalOrModless under InsertModifyOpeningsShowManger.ModelessDomainName.
 * The worker methods run inside Revit transactions: first the model changes are made, then pairs
 * are re-checked for validity after commit, and the survivors get derived parameters, grid updates
 * and storage in a second transaction. Insertion, updating, auto-joining, joining and unjoining
 * are delegated to collaborators injected through the constructor. Static fields carry the window
 * position, size and splitter distance from one instance to the next, and a separate path writes
 * unchanged pairs to an XML file.
 */
using EvmeVik.ElementExtentions;
using EvmeVik.Geometry;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.FailureHandling;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningsUpdater;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.UC;
using UcBidDataCO = EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.UC.UcBidDataCO;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Persistance.MepOpeningFamilies;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Revit.Extentions.Common.Controls.Modify2.SideBar;
using EvmeVik.Revit.Extentions.Common.Forms;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using Ac.Mui;
using Ac.ProgressBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvmeVik.ElementUtils;
using EvmeVik.ElementUtils.StorageClasses;
using EvmeVik.Revit.CutOpeningPro.OpeningUtils;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Utilities.AppDomainUtils;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Repository.Data.Factory.Interfaces;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings
{
	/// <summary>
	/// The designer sets bidData.COData and bidData.CONFIG to null, so the caller must assign them
	/// before any button is used, because every handler dereferences bidData.COData.
	/// </summary>
	public class FormInsertModifyOpenings : Form, EvmeVik.Revit.Extentions.Utilities.IF1Help
	{
		/// <summary>
		/// Created only when InitializeXMLFileBrowseControl runs with initializeBrowse true.
		/// buttonSelectNewFile_Click reads its SelectedPath.
		/// </summary>
		private UCSelectedFile _ucFileSelection;

		/// <summary>
		/// Created together with _ucFileSelection. When present, InsertModifyOpening pushes its
		/// family configuration into global constants and saves it before any row is processed.
		/// </summary>
		private UCSelectedFamily _ucFamilySelectionSelection;

		/// <summary>
		/// Turns a pair in Add state into a placed instance plus its final dimensions and shape.
		/// </summary>
		private IValueProvider<ElementPair, OpeningCreationResult> _openingInserter;

		/// <summary>
		/// Builds a fresh updater at the start of every InsertModifyOpening run from the undo flag
		/// and the current work mode.
		/// </summary>
		private IFactory<IOpeningUpdateProvider, OpeningUpdaterFactoryArgs> _openingsUpdaterFactory;

		/// <summary>
		/// Holds the updater built for the current or last run. Pairs that are neither deleted,
		/// inserted nor unjoined go through it.
		/// </summary>
		private IValueProvider<ElementPair, IOpeningUpdateResult> _openingsUpdater;

		/// <summary>
		/// Used only by AutoJoinOpenings, after the main insertion pass and inside the same
		/// transaction group.
		/// </summary>
		private IOpeningProcessorChain _autoOpeningJoiner;

		/// <summary>
		/// Called without a null check in JoinOpenings_Task, so it must be supplied for the join
		/// command.
		/// </summary>
		private IOpeningProcessorChain _openingsJoiner;

		/// <summary>
		/// Used both by the unjoin command and for rows in Unjoin state inside the insert/modify
		/// loop. Both call sites tolerate null.
		/// </summary>
		private IOpeningProcessorChain _openingsUnjoiner;

		/// <summary>
		/// Static, so it is shared by every instance. Zero means no position was saved yet:
		/// SetPosition then uses the default spot, and InitializeXMLFileBrowseControl may widen the
		/// form.
		/// </summary>
		private static int _locationX;

		private static int _locationY;

		/// <summary>
		/// Written in SavePosition when the form closes and reapplied in SetPosition on the next
		/// load.
		/// </summary>
		public static int height;

		public static int width;

		/// <summary>
		/// Splitter position of the grid's tree/table split, kept across instances like the
		/// location fields.
		/// </summary>
		private static int _splitterDistance;

		private IContainer components;

		/// <summary>
		/// The grid control that owns the data (COData, CONFIG, the data table). Nearly every
		/// method reads or updates the model through it.
		/// </summary>
		public UcBidDataCO bidData;

		public FormInsertModifyOpenings(IValueProvider<ElementPair, OpeningCreationResult> openingInserter, IOpeningProcessorChain autoOpeningJoiner, IOpeningProcessorChain openingsJoiner, IOpeningProcessorChain openingsUnjoiner, IFactory<IOpeningUpdateProvider, OpeningUpdaterFactoryArgs> openingsUpdaterFactory)
		{
			InitializeComponent();
			// The cancel handler is attached only outside the designer.
			if (!base.DesignMode)
			{
				bidData.CancelClick += bidData_CancelClick;
			}
			_openingInserter = openingInserter;
			 _autoOpeningJoiner = autoOpeningJoiner;
            this._openingsJoiner = openingsJoiner;
            this._openingsUnjoiner = openingsUnjoiner;
			 _openingsUpdaterFactory = openingsUpdaterFactory;
        }

		/// <summary>
		/// A call from a ToolStripDropDownItem, such as a context menu entry, processes only the
		/// selected cutting-element rows. The main button and a null sender process all of them.
		/// Nothing is queued when no rows are found.
		/// </summary>
		public virtual void buttonAgreeAndProceed_Click(object sender, EventArgs e)
		{
			List<DataGridViewRow> rowsToProceed = null;
			if (sender != null && sender is ToolStripDropDownItem)
			{
				rowsToProceed = bidData.CollectSelectedCuttingElementRows();
			}
			else
			{
				rowsToProceed = bidData.CollectCuttingElementRows();
			}
			if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(rowsToProceed))
			{
				TaskExecutor.ExecuteTaskModalOrModless(delegate
				{
					InsertModifyOpening(rowsToProceed);
				}, InsertModifyOpeningsShowManger.ModelessDomainName);
			}
		}

		/// <summary>
		/// Always uses the selected rows and passes undo true, which reaches the updater factory
		/// through OpeningUpdaterFactoryArgs.
		/// </summary>
		public virtual void buttonUndoAndProceed_Click(object sender, EventArgs e)
		{
			List<DataGridViewRow> rowsToProceed = bidData.CollectSelectedCuttingElementRows();
			if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(rowsToProceed))
			{
				TaskExecutor.ExecuteTaskModalOrModless(delegate
				{
					InsertModifyOpening(rowsToProceed, undo: true);
				}, InsertModifyOpeningsShowManger.ModelessDomainName);
			}
		}

		/// <summary>
		/// Runs one batch inside a transaction group. The main transaction adds, updates, deletes
		/// or unjoins openings per row; after commit, surviving pairs get parameters and storage in
		/// a second transaction; auto-join runs; and the group commits. A summary message is then
		/// shown. Empty input does nothing.
		/// </summary>
		private void InsertModifyOpening(List<DataGridViewRow> rowsToProceed, bool undo = false)
		{
			if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(rowsToProceed))
			{
				// Rebuilt on every run so that a change of mode or undo flag between runs is
				// picked up.
				_openingsUpdater = _openingsUpdaterFactory.Construct(new OpeningUpdaterFactoryArgs(undo, bidData.COData.Mode));
				if (_ucFamilySelectionSelection != null)
				{
					_ucFamilySelectionSelection.OpeningsFamilyConfig.AssignGlobalConstants();
					_ucFamilySelectionSelection.OpeningsFamilyConfig.SaveConfig();
				}
				// The cnt* values count pairs by the state they were attempted in. The *Total
				// values computed after commit count pairs still valid, and the summary message
				// receives both. cntUnjoinedReal counts unjoins whose source pair ended without an
				// opening element, and cntLinked counts rows skipped because the opening lives in
				// a linked document.
				int cntInserted = 0;
				int cntUpdated = 0;
				int cntUnjoined = 0;
				int cntUnjoinedReal = 0;
				int cntLinked = 0;
				// The group wraps the main transaction, the follow-up transaction and every
				// auto-join transaction, so they are committed as one unit at the end.
				bidData.COData.CoCore.DocH.StartTransactionGroup(ConfigAppDomain.GetComponentDisplayName());
				bidData.COData.CoCore.DocH.StartTransaction(base.Text, new FailureHandlingPreprocessor(bidData.COData.CoCore.DocH.UiApp));
				// When the opening families cannot be loaded, the else branch commits the
				// transaction and the group with failures marked, and no message is shown.
				if (CutDocumentManager.LoadOpeningFamilies(bidData.COData.CoCore.DocH.CurrentProjectDocument))
				{
					ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), showCancelButton: true);
					Progress.ShowCancelButton();
					ProgressUtilities.InitCounter(rowsToProceed.Count);
					// collectedPairsForSave gathers every pair whose parameters and stored data
					// need writing after commit. insertedPairs feeds the inserted total.
					// deletedPairs receives both deleted and updated pairs, and its count feeds
					// the updated message. exportedPairs holds XML-import pairs that later get
					// approval and export parameters.
					List<ElementPair> collectedPairsForSave = new List<ElementPair>();
					List<ElementPair> insertedPairs = new List<ElementPair>();
					List<ElementPair> deletedPairs = new List<ElementPair>();
					List<ElementPair> exportedPairs = new List<ElementPair>();
					for (int i = 0; i < rowsToProceed.Count; i++)
					{
						// Cancellation is checked both before and after each row, so a cancel
						// stops the loop at the next boundary and the work already done is still
						// committed below.
						if (ProgressUtilities.WasTerminatedByUser())
						{
							break;
						}
						ProgressUtilities.SetStatus(string.Format(Localization.GetString("messageProcessingElements"), i + 1, rowsToProceed.Count));
						try
						{
							ElementInfoCS groupRowInfo = BidDataUtils.GetElementInfoFromDataGridRow(rowsToProceed[i]);
							// Rows whose AdditionalData is not an ElementPair are passed over
							// without counting, but the progress counter still advances.
							if (groupRowInfo != null && groupRowInfo.AdditionalData != null && groupRowInfo.AdditionalData is ElementPair)
							{
								ElementPair works = groupRowInfo.AdditionalData as ElementPair;
								// In Revision and UpdateFromXmlImport modes, the pair is used
								// exactly as stored. Other modes rebuild it from the row's cells
								// so user edits in the grid take effect, falling back to the
								// stored pair when the rebuild returns null.
								if (groupRowInfo != null && groupRowInfo.AdditionalData != null && bidData.COData.Mode != WorkMode.Revision && bidData.COData.Mode != WorkMode.UpdateFromXmlImport)
								{
									ElementPair refilledDataFromDgv = bidData.RefillElementPairValuesByDataGridRow(rowsToProceed[i], groupRowInfo);
									if (refilledDataFromDgv != null)
									{
										works = refilledDataFromDgv;
									}
								}
								if (works != null)
								{
									// A pair whose opening element belongs to a linked document
									// cannot be changed here and is only counted, unless it has
									// Exported status. The continue also skips the progress
									// increment for that row.
									if (works.OpeningStatus != OpeningType.Exported && works.oElement != null && bidData.COData.CoCore.DocH.IsElementLinked(works.oElement))
									{
										cntLinked++;
										continue;
									}
									bidData.CONFIG?.AssignMissingOpeningsData(works);
									// The unjoiner returns the resulting pairs. Those in Delete
									// state are recorded as deletions, and the rest count as
									// insertions. The source pair is saved as well, so its stored
									// data reflects the unjoin.
									if (works.PairStateType == ElementChangeType.Unjoin)
									{
										cntUnjoined++;
										List<ElementPair> result = _openingsUnjoiner?.ProcessOpenings(new List<ElementPair> { works }, null);
										if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(result))
										{
											if (works.oElement == null)
											{
												cntUnjoinedReal++;
											}
											collectedPairsForSave.AddRange(result);
											collectedPairsForSave.Add(works);
											foreach (ElementPair item in result)
											{
												if (item.PairStateType == ElementChangeType.Delete)
												{
													deletedPairs.Add(item);
													continue;
												}
												cntInserted++;
												insertedPairs.Add(item);
											}
										}
									}
									else
									{
										try
										{
											// Add counts as an insertion. Every other state,
											// including Delete and NotFoundStructuralHost, counts
											// as an update.
											switch (works.PairStateType)
											{
											case ElementChangeType.Add:
												cntInserted++;
												break;
											case ElementChangeType.Delete:
											case ElementChangeType.NotFoundStructuralHost:
												cntUpdated++;
												break;
											default:
												cntUpdated++;
												break;
											}
										}
										catch
										{
										}
										// The three "gone" states are all normalised to Delete,
										// the opening element is removed from the model, and the
										// pair is kept so its stored record is updated.
										if (works.PairStateType == ElementChangeType.Delete || works.PairStateType == ElementChangeType.NotFoundStructuralHost || works.PairStateType == ElementChangeType.CuttingElementNotFound)
										{
											works.PairStateType = ElementChangeType.Delete;
											DocumentUtils.DeleteElement(works.oElement);
											collectedPairsForSave.Add(works);
											deletedPairs.Add(works);
										}
										else if (works.PairStateType == ElementChangeType.Add && _openingInserter != null)
										{
											// Exported pairs have FamilyAndType cleared before
											// insertion.
											if (works.OpeningStatus == OpeningType.Exported)
											{
												works.FamilyAndType = null;
											}
											OpeningCreationResult openingInsertionResult = _openingInserter?.Provide(works);
											// Only valid results are recorded. A failed insertion
											// still raises cntInserted but not cntInsertedTotal,
											// so the message shows fewer placed than attempted.
											if (openingInsertionResult != null && openingInsertionResult.IsValid())
											{
												// Round results may carry the diameter in either H
												// or W. The larger value becomes the outer diameter
												// and DimOD, and the smaller becomes the inner
												// diameter. Example: H 0.3, W 0.5 gives outer 0.5
												// and inner 0.3.
												if (openingInsertionResult.DimAndShape.Shape == OpeningShape.Round)
												{
													List<double> dimValues = new List<double> { openingInsertionResult.DimAndShape.H, openingInsertionResult.DimAndShape.W };
													works.InsertedDimentions.HeightOrOuterDiameter = dimValues.Max((double x) => x);
													works.InsertedDimentions.WidthOrInnerDiameter = dimValues.Min((double x) => x);
													works.InsertedDimentions.DimOD = dimValues.Max((double x) => x);
												}
												else
												{
													works.InsertedDimentions.HeightOrOuterDiameter = openingInsertionResult.DimAndShape.H;
													works.InsertedDimentions.WidthOrInnerDiameter = openingInsertionResult.DimAndShape.W;
												}
												works.InsertedDimentions.Depth = openingInsertionResult.DimAndShape.Depth;
												works.InsertedDimentions.PartialDepthCutout = openingInsertionResult.DimAndShape.PartialDepthCutout;
												works.Depth = openingInsertionResult.DimAndShape.Depth;
												// The new instance is assigned before
												// AssignOpeningInfoAfterInsertion, which works on
												// the pair's opening element.
												works.oElement = openingInsertionResult.Instance;
												works.AssignOpeningInfoAfterInsertion(bidData.COData.CoCore.DocH);
												insertedPairs.Add(works);
												collectedPairsForSave.Add(works);
											}
										}
										else
										{
											// A null result leaves the pair out of every list, so
											// it is neither saved nor counted in the totals.
											IOpeningUpdateResult openingUpdateResult = _openingsUpdater.Provide(works);
											if (openingUpdateResult != null)
											{
												// The state is tested again after Provide, and the
												// same three states lead to deletion as in the first
												// branch.
												if (works.PairStateType == ElementChangeType.Delete || works.PairStateType == ElementChangeType.NotFoundStructuralHost || works.PairStateType == ElementChangeType.CuttingElementNotFound)
												{
													works.PairStateType = ElementChangeType.Delete;
													DocumentUtils.DeleteElement(works.oElement);
													collectedPairsForSave.Add(works);
													deletedPairs.Add(works);
												}
												else
												{
													// From here on, the pair returned by the updater
													// replaces the one read from the grid.
													works = openingUpdateResult.Pair;
													// Only in XML-import mode, exported or reinserted
													// pairs are switched to Added and queued for the
													// approval and export parameter pass after commit.
													if (works.OpeningStatus == OpeningType.Exported || works.PairStateTypeInSession == ElementChangeType.Reinserted)
													{
														if (bidData.COData.Mode == WorkMode.UpdateFromXmlImport)
														{
															works.OpeningStatus = OpeningType.Added;
															exportedPairs.Add(works);
														}
													}
													collectedPairsForSave.Add(works);
													// Updated pairs are also added to deletedPairs, so
													// cntDeltedTotal counts deletions and updates
													// together.
													deletedPairs.Add(works);
												}
											}
										}
									}
								}
							}
						}
						catch (Exception)
						{
						}
						// Rows that throw fall through to here as well, so one failing row never
						// stops the batch.
						ProgressUtilities.IncrementProgressCounter(showCancelButton: false);
						if (ProgressUtilities.WasTerminatedByUser())
						{
							break;
						}
					}
					// Regeneration before commit lets the model settle before the validity checks
					// that follow.
					bidData.COData.CoCore.DocH.RegenerateWithRefreshActiveView();
					bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
					// Pairs whose elements did not survive the commit are dropped. Only
					// validResins gets the parameter, grid and storage pass below.
					List<ElementPair> validResins = ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(collectedPairsForSave, endActiveTransaction: true);
					List<ElementPair> insertedPairsValid = ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(insertedPairs, endActiveTransaction: true);
					int cntInsertedTotal = 0;
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(insertedPairs))
					{
						cntInsertedTotal = insertedPairsValid.Count;
					}
					// The deletion total is taken from the full deletedPairs count, not from the
					// result of this check.
					ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(deletedPairs, endActiveTransaction: false);
					int cntDeltedTotal = 0;
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(deletedPairs))
					{
						cntDeltedTotal = deletedPairs.Count;
					}
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(validResins))
					{
						// A second transaction is needed because the commit above ended the first,
						// and the parameter writes and pair storage change the document.
						bidData.COData.CoCore.DocH.StartTransaction(base.Text, new FailureHandlingPreprocessor(bidData.COData.CoCore.DocH.UiApp));
						foreach (ElementPair works in validResins)
						{
							try
							{
								// Pairs without a live element are skipped, and an error on one
								// pair does not stop the others.
								if (works != null && works.oElement != null && works.oElement.Id != ElementId.InvalidElementId)
								{
									works.CalculateElevation(bidData.COData.CoCore.DocH.UiApp, out var _, false);
									works.AssignDateCreated(bidData.COData.CoCore.DocH.UiApp);
									works.AssignUserName(bidData.COData.CoCore.DocH.UiApp);
									works.AssignShapeValue(bidData.COData.CoCore.DocH.UiApp);
								}
							}
							catch
							{
							}
						}
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(exportedPairs))
						{
							foreach (ElementPair mark in exportedPairs)
							{
								// The ClearApprovalParameters setting decides whether approval
								// values are reset or filled.
								if (bidData.CONFIG.MainSettings.ClearApprovalParameters)
								{
									mark.ResetApprovalParameters();
								}
								else
								{
									mark.AssignApprovalParameters();
								}
								// Reinserted pairs only have their session state cleared and get
								// no export parameters.
								if (mark.PairStateTypeInSession == ElementChangeType.Reinserted)
								{
									mark.PairStateTypeInSession = ElementChangeType.None;
									continue;
								}
								// The status is switched to Exported only while
								// AssignExportParameters runs and then restored, so the pair keeps
								// the Added status set during the loop.
								OpeningType tmpOpeningStatus = mark.OpeningStatus;
								mark.OpeningStatus = OpeningType.Exported;
								mark.AssignExportParameters(bidData.COData.CoCore.DocH);
								mark.OpeningStatus = tmpOpeningStatus;
							}
						}
						// Grid, document storage and the in-memory inserted list are all updated
						// from the same validated list before the commit.
						bidData.UpdateDataTableAfterInsert(validResins);
						ElementPairCollection.SaveElementPairsWithUpdateExisting(bidData.COData.CoCore.DocH.CurrentProjectDocument, validResins);
						bidData.COData.UpdateInsertedElementPairs(validResins);
						bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
					}
					ProgressUtilities.HideCancel();
					// Auto-join runs after the cancel button is hidden and before the group
					// commits, so its transactions belong to the same group.
					int cntJoined = AutoJoinOpenings();
					bidData.COData.CoCore.DocH.CommitTransactionGroup(markFailures: false);
					// In Insert mode, processed rows leave the grid and the read pairs are
					// filtered against those already inserted.
					if (bidData.COData.Mode == WorkMode.Insert)
					{
						bidData.COData.FilterReadPairsByAlreadyInsertedForXMLRead();
						bidData.DeleletePairsFromDataTableAfterInsert(validResins);
					}
					ProgressUtilities.Hide();
					// The message parts are joined with line breaks only between non-empty parts,
					// in the order updated, inserted, unjoined, joined, linked.
					string message = "";
					if (cntUpdated != 0)
					{
						message += string.Format(Localization.GetString("messageUpdatedOpenings"), cntDeltedTotal, cntUpdated);
					}
					if (cntInserted != 0)
					{
						if (!string.IsNullOrWhiteSpace(message))
						{
							message += "\n";
						}
						message += string.Format(Localization.GetString("messageInsertOpenings"), cntInsertedTotal, cntInserted);
					}
					if (cntUnjoined != 0)
					{
						if (!string.IsNullOrWhiteSpace(message))
						{
							message += "\n";
						}
						message += string.Format(Localization.GetString("messageUnjoinedOpenings"), cntUnjoinedReal, cntUnjoined);
					}
					if (cntJoined != 0)
					{
						if (!string.IsNullOrWhiteSpace(message))
						{
							message += "\n";
						}
						message += string.Format(Localization.GetString("messageJoinedOpenings"), cntJoined);
					}
					if (cntLinked != 0)
					{
						if (!string.IsNullOrWhiteSpace(message))
						{
							message += "\n";
						}
						message += string.Format(Localization.GetString("messageLinkedPairsFound"), cntLinked);
					}
					if (string.IsNullOrWhiteSpace(message))
					{
						message = Localization.GetString("messageNoOpeningWereUpdated");
						MessageBoxUtilities.ShowMessage1(message, MessageBoxIcon.Asterisk);
					}
					else
					{
						MessageBoxUtilities.ShowMessage1(message, MessageBoxIcon.Asterisk);
					}
					// When the grid's table is null or empty after the run, the user is asked to
					// pick a new file, and any answer other than OK closes the form.
					if (bidData.BidDataHolder != null && ((bidData.BidDataHolder.DT != null && bidData.BidDataHolder.DT.Rows.Count == 0) || bidData.BidDataHolder.DT == null) && MessageBox.Show(Localization.GetString("messageNoNewOpeningsPleaseSelectNewFile"), CurrentPackage.Component.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
					{
						Close();
					}
				}
				else
				{
					bidData.COData.CoCore.DocH.CommitTransaction(markFailures: true, clearHandlers: false);
					bidData.COData.CoCore.DocH.CommitTransactionGroup(markFailures: true);
				}
			}
		}

		/// <summary>
		/// Gathers joinery settings for every inserted pair, runs the auto joiner on those marked
		/// AutoJoin, and then handles the survivors in a separate transaction. It repeats itself
		/// while CheckIfAdditionalJoinLoopIsNeeded reports more work. The value returned is this
		/// level's survivor count, because the recursive call's return value is not added.
		/// </summary>
		private int AutoJoinOpenings()
		{
			int result = 0;
			try
			{
				if (bidData.CONFIG != null)
				{
					bidData?.COData?.InsertedPairs?.ForEach(delegate(ElementPair x)
					{
						bidData.CONFIG.CollectJoineryDataForElementPair(x);
					});
					// Without a CONFIG, or without pairs marked AutoJoin, no transaction is opened
					// and 0 is returned.
					List<ElementPair> connectionPairs = bidData?.COData?.InsertedPairs?.FindAll((ElementPair x) => x.JoinerySettings != null && x.JoinerySettings.AutoJoin);
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(connectionPairs))
					{
						bidData.COData.CoCore.DocH.StartTransaction(base.Text, new FailureHandlingPreprocessor(bidData.COData.CoCore.DocH.UiApp));
						ProgressUtilities.SetStatus(Localization.GetString("messageAutoJoiningOpenings"));
						List<ElementPair> returnPairs = _autoOpeningJoiner?.ProcessOpenings(connectionPairs, bidData?.COData?.InsertedPairs);
						// An empty joiner result commits with failures marked and returns 0.
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(returnPairs))
						{
							bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
							List<ElementPair> cheked = ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(returnPairs, endActiveTransaction: false);
							if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(cheked))
							{
								// Elevation writes change the document, so a new transaction is
								// opened after the validity check.
								bidData.COData.CoCore.DocH.StartTransaction(base.Text, new FailureHandlingPreprocessor(bidData.COData.CoCore.DocH.UiApp));
								cheked.ForEach(delegate(ElementPair x)
								{
									x.CalculateElevation(bidData.COData.CoCore.DocH.UiApp, justCalculate: false);
								});
								bidData.UpdateDataTableAfterInsert(cheked);
								ElementPairCollection.SaveElementPairsWithUpdateExisting(bidData.COData.CoCore.DocH.CurrentProjectDocument, cheked);
								bidData.COData.UpdateInsertedElementPairs(cheked);
								result = cheked.Count;
								bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
								// The recursive pass reads the updated InsertedPairs, which
								// include the pairs just joined.
								if (JoineryUtilsByConfig.CheckIfAdditionalJoinLoopIsNeeded(bidData.COData.InsertedPairs))
								{
									AutoJoinOpenings();
								}
							}
						}
						else
						{
							bidData.COData.CoCore.DocH.CommitTransaction(markFailures: true, clearHandlers: false);
						}
					}
				}
			}
			catch
			{
				// Any exception commits the open transaction with failures marked and returns the
				// count reached so far.
				bidData.COData.CoCore.DocH.CommitTransaction(markFailures: true, clearHandlers: false);
			}
			return result;
		}

		public void JoinOpenings_Click(object sender, EventArgs e)
		{
			try
			{
				// The selection is widened to every cutting-element row sharing a selected pair
				// GUID, so selecting any row of a pair selects the whole pair.
				List<DataGridViewRow> seletedElements = DgvUtils.GetSelectedRows(bidData.dataGridView);
				if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(seletedElements))
				{
					List<string> distinctPairGuids = seletedElements.GetDistinctPairGuids();
					seletedElements = bidData.CollectCuttingElementRowsByPairGuids(distinctPairGuids);
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(seletedElements))
					{
						List<ElementInfoCS> elementRowsInfos = BidDataUtils.GetGridViewRowsElementInfos(seletedElements);
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(seletedElements))
						{
							// Only pairs whose opening element has category id -2000151 are passed
							// to the joiner.
							List<ElementPair> ePairs = elementRowsInfos.Where((ElementInfoCS x) => x.AdditionalData != null && (x.AdditionalData as ElementPair)?.oElement?.Category?.Id.IntegerValue == -2000151).Select((ElementInfoCS x) => x.AdditionalData).Cast<ElementPair>().ToList();
							if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(ePairs))
							{
								TaskExecutor.ExecuteTaskModalOrModless(delegate
								{
									JoinOpenings_Task(ePairs);
								}, InsertModifyOpeningsShowManger.ModelessDomainName);
							}
						}
					}
				}
			}
			catch
			{
				// An exception only hides the progress window. No message is shown.
				ProgressUtilities.Hide();
			}
		}

		/// <summary>
		/// Joins inside one transaction and regenerates before commit. Pairs that survive are added
		/// to InsertedPairs and the grid, and source pairs left without an opening element are
		/// removed from the grid. The complete InsertedPairs list is then saved in a new
		/// transaction.
		/// </summary>
		private void JoinOpenings_Task(List<ElementPair> pairs)
		{
			if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(pairs))
			{
				ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), showCancelButton: true);
				bidData.COData.CoCore.DocH.StartTransaction(base.Text, new FailureHandlingPreprocessor(bidData.COData.CoCore.DocH.UiApp));
				List<ElementPair> returnPairs = _openingsJoiner.ProcessOpenings(pairs, bidData.COData.InsertedPairs);
				bidData.COData.CoCore.DocH.RegenerateWithRefreshActiveView();
				bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
				try
				{
					List<ElementPair> cheked = ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(returnPairs, endActiveTransaction: false);
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(cheked))
					{
						List<ElementPair> noValidPairs = pairs.FindAll((ElementPair x) => x.oElement == null);
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(noValidPairs))
						{
							bidData.DeleletePairsFromDataTableAfterInsert(noValidPairs);
						}
						bidData.COData.InsertedPairs.AddRange(cheked);
						bidData.AddNewElementPairsRowsForDataTable(cheked);
						bidData.COData.CoCore.DocH.StartTransaction(base.Text);
						// SavePairs writes the whole InsertedPairs list, not just the joined
						// pairs.
						ElementPairCollection.SavePairs(bidData.COData.CoCore.DocH.CurrentProjectDocument, bidData.COData.InsertedPairs);
						bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
					}
				}
				catch
				{
					// A failure after the join commit rolls back only a transaction that is still
					// open. The join itself stays committed.
					if (bidData.COData.CoCore.DocH.Transaction != null && bidData.COData.CoCore.DocH.Transaction.HasStarted())
					{
						bidData.COData.CoCore.DocH.Transaction.RollBack();
					}
				}
				ProgressUtilities.Hide();
			}
		}

		/// <summary>
		/// Only pairs that have sub-pairs, meaning joined openings, are offered to the unjoiner.
		/// The finally block hides progress on every exit path.
		/// </summary>
		public void UnjointOpenings_Click(object sender, EventArgs e)
		{
			try
			{
				List<DataGridViewRow> seletedElements = DgvUtils.GetSelectedRows(bidData.dataGridView);
				if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(seletedElements))
				{
					List<string> distinctPairGuids = seletedElements.GetDistinctPairGuids();
					seletedElements = bidData.CollectCuttingElementRowsByPairGuids(distinctPairGuids);
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(seletedElements))
					{
						List<ElementInfoCS> elementRowsInfos = BidDataUtils.GetGridViewRowsElementInfos(seletedElements);
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(seletedElements))
						{
							List<ElementPair> ePairs = elementRowsInfos.Where((ElementInfoCS x) => x.AdditionalData != null && !EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty((x.AdditionalData as ElementPair)?.SubElementPairs)).Select((ElementInfoCS x) => x.AdditionalData).Cast<ElementPair>().ToList();
							if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(ePairs))
							{
								TaskExecutor.ExecuteTaskModalOrModless(delegate
								{
									UnjoinOpenings_Task(ePairs);
								}, InsertModifyOpeningsShowManger.ModelessDomainName);
							}
						}
					}
				}
			}
			finally
			{
				ProgressUtilities.Hide();
			}
		}

		/// <summary>
		/// Works like JoinOpenings_Task, with two differences: an empty unjoiner result commits
		/// with failures marked and stops early, and elevations of the resulting pairs are written
		/// in their own transaction before the grid and storage are updated.
		/// </summary>
		private void UnjoinOpenings_Task(List<ElementPair> pairs)
		{
			if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(pairs))
			{
				ProgressUtilities.Show(Localization.GetString("messageProcesingFormTitle"), showCancelButton: true);
				bidData.COData.CoCore.DocH.StartTransaction(base.Text, new FailureHandlingPreprocessor(bidData.COData.CoCore.DocH.UiApp));
				List<ElementPair> returnPairs = _openingsUnjoiner?.ProcessOpenings(pairs, bidData.COData.InsertedPairs);
				if (EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(returnPairs))
				{
					bidData.COData.CoCore.DocH.CommitTransaction(markFailures: true, clearHandlers: false);
					ProgressUtilities.Hide();
					return;
				}
				bidData.COData.CoCore.DocH.RegenerateWithRefreshActiveView();
				bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
				try
				{
					List<ElementPair> cheked = ElementPairUtils.CheckPairsForInvalidAfterTransactionCommit(returnPairs, endActiveTransaction: false);
					if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(cheked))
					{
						bidData.COData.CoCore.DocH.StartTransaction(base.Text);
						cheked.ForEach(delegate(ElementPair x)
						{
							x.CalculateElevation(bidData.COData.CoCore.DocH.UiApp, justCalculate: false);
						});
						bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
						List<ElementPair> noValidPairs = pairs.FindAll((ElementPair x) => x.oElement == null);
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(noValidPairs))
						{
							bidData.DeleletePairsFromDataTableAfterInsert(noValidPairs);
						}
						bidData.COData.InsertedPairs.AddRange(cheked);
						bidData.AddNewElementPairsRowsForDataTable(cheked);
						bidData.COData.CoCore.DocH.StartTransaction(base.Text);
						ElementPairCollection.SavePairs(bidData.COData.CoCore.DocH.CurrentProjectDocument, bidData.COData.InsertedPairs);
						bidData.COData.CoCore.DocH.CommitTransaction(markFailures: false, clearHandlers: false);
					}
				}
				catch
				{
					if (bidData.COData.CoCore.DocH.Transaction != null && bidData.COData.CoCore.DocH.Transaction.HasStarted())
					{
						bidData.COData.CoCore.DocH.Transaction.RollBack();
					}
				}
				ProgressUtilities.Hide();
			}
		}

		/// <summary>
		/// Closing here raises FormClosing, so the window position is still saved.
		/// </summary>
		public void bidData_CancelClick(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void FormInsertModifyOpenings_Load(object sender, EventArgs e)
		{
			SetPosition();
		}

		private void FormInsertModifyOpenings_FormClosing(object sender, FormClosingEventArgs e)
		{
			SavePosition();
		}

		/// <summary>
		/// Adds a colour legend to the bidData panel named tableLayoutPanelMainControl, and nothing
		/// is added when that panel is missing. With initializeBrowse, it builds a two-column
		/// layout: the XML file picker and the family picker stack in the first column, and the
		/// legend spans both rows of the second. Any exception is ignored.
		/// </summary>
		public void InitializeXMLFileBrowseControl(SelectedOpeningFamilyNames openingsFamilyConfig, bool initializeBrowse, string initialPath = "")
		{
			try
			{
				if (!(GuiControlUtils.GetControlByName(bidData, "tableLayoutPanelMainControl") is TableLayoutPanel rootPanel))
				{
					return;
				}
				ColorsLegendBase colorLegend = new ColorsLegendBase
				{
					Dock = DockStyle.Fill
				};
				colorLegend.InitializeDefaultColors();
				colorLegend.InitializeAdditionalColors(GlobalParametersOpenings.LegendColorValues());
				if (initializeBrowse)
				{
					TableLayoutPanel panelAdditionalMenu = new TableLayoutPanel
					{
						Name = "tableLayoutBrowseAndLegend",
						ColumnCount = 2
					};
					panelAdditionalMenu.ColumnStyles.Add(new ColumnStyle());
					panelAdditionalMenu.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
					panelAdditionalMenu.RowCount = 2;
					panelAdditionalMenu.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
					panelAdditionalMenu.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
					panelAdditionalMenu.Dock = DockStyle.Fill;
					_ucFileSelection = new UCSelectedFile();
					_ucFileSelection.AfterSelect += buttonSelectNewFile_Click;
					_ucFileSelection.Filter = "XML files (*.xml)|*.xml";
					_ucFileSelection.SetInitialPath(initialPath);
					_ucFileSelection.buttonSelectNewFile.Text = Localization.GetString("buttonBrowse");
					_ucFamilySelectionSelection = new UCSelectedFamily(openingsFamilyConfig);
					_ucFamilySelectionSelection.FillComboboxesWithFamilies();
					panelAdditionalMenu.Controls.Add(_ucFileSelection, 0, 0);
					panelAdditionalMenu.Controls.Add(_ucFamilySelectionSelection, 0, 1);
					panelAdditionalMenu.Controls.Add(colorLegend, 1, 0);
					panelAdditionalMenu.SetRowSpan(colorLegend, 2);
					rootPanel.Controls.Add(panelAdditionalMenu, 0, 0);
				}
				else
				{
					rootPanel.Controls.Add(colorLegend, 0, 0);
				}
				// Only on first use (no saved position), the form is widened so the first three
				// legend entries fit. Each entry's width is summed plus 6 px. Example: a 200 px
				// panel with three 80 px entries needs 258 px, so the form grows by 58.
				if (initializeBrowse && _locationX == 0 && colorLegend.flowLayoutPanelColorValues.Controls.Count > 0)
				{
					int dgvWidth2 = colorLegend.flowLayoutPanelColorValues.Width;
					int widthControls = 0;
					for (int i = 0; i < colorLegend.flowLayoutPanelColorValues.Controls.Count; i++)
					{
						widthControls += colorLegend.flowLayoutPanelColorValues.Controls[i].Width + 6;
						if (initializeBrowse && i == 2)
						{
							break;
						}
					}
					if (widthControls > dgvWidth2)
					{
						base.Width = base.Width - dgvWidth2 + widthControls;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public void buttonSelectNewFile_Click(object sender, EventArgs e)
		{
			// Loading the file replaces the read pairs. When none are found, the user is asked
			// again, and any answer other than OK closes the form.
			bidData.AnalyzeXMLData(_ucFileSelection.SelectedPath, justRead: false);
			if (EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(bidData.COData.ReadPairs) && MessageBox.Show(Localization.GetString("messageNoNewOpeningsPleaseSelectNewFile"), CurrentPackage.Component.DisplayName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK)
			{
				Close();
			}
		}

		/// <summary>
		/// Export starts only when at least one inserted pair is in None state, meaning in sync
		/// with the model. Otherwise the message adds a line for pairs still waiting for insertion
		/// and a line for pairs that need an update.
		/// </summary>
		public virtual void buttonExport_Click(object sender, EventArgs e)
		{
			try
			{
				if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmptyIList(bidData.COData.InsertedPairs) && bidData.COData.InsertedPairs.Any((ElementPair x) => x.PairStateType == ElementChangeType.None))
				{
					ExportExistingPairs();
					return;
				}
				string message = Localization.GetString("messageNoValidOpeningsFound");
				if (bidData.COData.InsertedPairs.Any((ElementPair x) => x.PairStateType == ElementChangeType.Add))
				{
					message = message + "\n" + Localization.GetString("messagePleaseInsertNewOpening");
				}
				if (bidData.COData.InsertedPairs.Any((ElementPair x) => x.UpdateRequiredForOpening))
				{
					message = message + "\n" + Localization.GetString("messagePleaseFixExistingOpening");
				}
				MessageBox.Show(message, CurrentPackage.Component.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// Writes one pair per distinct pair GUID in the grid, taken from its cutting-element row
		/// and rebuilt from the grid cells, and only for pairs in None state. Each written pair is
		/// marked Add and Exported for the file, and its original state and status are restored
		/// from stateTempStorage after serialisation.
		/// </summary>
		private void ExportExistingPairs()
		{
			try
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog
				{
					DefaultExt = "xml",
					Filter = "XML files (*.xml)|*.xml"
				};
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				ProgressUtilities.Show(Text, showCancelButton: true);
				ProgressUtilities.SetStatus(Localization.GetString("messageProcesingFormTitle"));
				List<string> distincts = bidData.DGV.GetDistinctPairGuids();
				List<ElementPair> pairsForXml = new List<ElementPair>();
				Dictionary<string, Tuple<ElementChangeType, OpeningType>> stateTempStorage = new Dictionary<string, Tuple<ElementChangeType, OpeningType>>();
				if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(distincts))
				{
					ProgressUtilities.InitCounter(distincts.Count);
					foreach (string pGuid in distincts)
					{
						List<DataRow> rows = bidData.BidDataHolder.DT.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, pGuid);
						if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(rows))
						{
							// Of all rows sharing the GUID, only the one holding a CuttingElement
							// or CombinedCuttingElement is used.
							DataRow bitRow = rows.GetInterferenceElementRow(new List<Type> { typeof(CuttingElement), typeof(CombinedCuttingElement) });
							if (bitRow != null)
							{
								ElementInfoCS elementInfo = BidDataUtils.GetElementInfoFromDataGridRow(bitRow);
								if (elementInfo != null && elementInfo.AdditionalData != null && (elementInfo.AdditionalData as ElementPair).PairStateType == ElementChangeType.None)
								{
									ElementPair ePair = bidData.RefillElementPairValuesByDataGridRow(bitRow, elementInfo);
									if (ePair != null)
									{
										stateTempStorage.Add(ePair.PairGuid, new Tuple<ElementChangeType, OpeningType>(ePair.PairStateType, ePair.OpeningStatus));
										ePair.PairStateType = ElementChangeType.Add;
										ePair.OpeningStatus = OpeningType.Exported;
										// When the host comes from a linked document, the opening
										// point is transformed into main-document coordinates. For
										// a joined pair that has a location line but no host line
										// yet, the cutting element's line is transformed and
										// stored as well.
										if (ePair.HostElement != null && ePair.HostElement.DocInfo != null && ePair.HostElement.DocInfo.LinkDocInst != null)
										{
											XYZ point = LocationUtils.GetLocationPointPoint(ePair.oElement);
											point = ePair.HostElement.DocInfo.OfPointInMainDocument(point, true);
											ePair.InsertedPoint = new XYZPoint(point);
											if (ePair.IsJoined && ePair.CuttingElement != null && ePair.CuttingElement.LocationLineInHost == null && ePair.CuttingElement.LocationLine != null)
											{
												Curve translatedCurve = bidData.COData.CoCore.BimParser.TransformPairLcFunc(ePair, ePair.CuttingElement.LocationLine.GetGeometryLine());
												ePair.CuttingElement.LocationLineInHost = new LinePoints(translatedCurve.GetEndPoint(0), translatedCurve.GetEndPoint(1));
											}
										}
										pairsForXml.Add(ePair);
									}
								}
							}
						}
						ProgressUtilities.IncrementProgressCounter(showCancelButton: false);
					}
				}
				ProgressUtilities.Hide();
				if (!EvmeVik.Utilities.CollectionUtils.IsNullOrEmpty(pairsForXml))
				{
					try
					{
						ApplicationData.SerializeXml(new ElementPairCollection(pairsForXml), saveFileDialog.FileName);
						try
						{
							foreach (ElementPair item in pairsForXml)
							{
								if (stateTempStorage.ContainsKey(item.PairGuid))
								{
									item.PairStateType = stateTempStorage[item.PairGuid].Item1;
									item.OpeningStatus = stateTempStorage[item.PairGuid].Item2;
								}
							}
						}
						catch
						{
						}
						MaximizeBox = true;
						MessageBox.Show(string.Format(Localization.GetString("messageSaveSuccessful"), saveFileDialog.FileName), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					catch (Exception ex2)
					{
						Progress.Hide();
						MessageBox.Show(ex2.Message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				Focus();
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// A failure reading the splitter is ignored, and the location and size are still kept.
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
			catch
			{
			}
		}

		/// <summary>
		/// A stored X of 0 counts as "never saved", so the form then opens at (100, 100) with its
		/// designer size. StartPosition is Manual, so the location assigned here is honoured.
		/// </summary>
		private void SetPosition()
		{
			if (_locationX != 0)
			{
				base.Location = new System.Drawing.Point(_locationX, _locationY);
				base.Size = new System.Drawing.Size(width, height);
				try
				{
					bidData.splitContainerTreeAndDataGridView.SplitterDistance = _splitterDistance;
				}
				catch
				{
				}
			}
			else
			{
				base.Location = new System.Drawing.Point(100, 100);
			}
		}

		public void OpenHelp(object sender, HelpEventArgs hlpevent)
		{
			ConfigAppDomain.ShowHelp();
		}

		/// <summary>
		/// On first show, the grid's commands are disabled, project selection is turned off, and
		/// the cells are coloured. The first two steps are guarded separately so that one failing
		/// does not block the other, while ColorCells is not guarded.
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
			catch
			{
			}
			bidData.ColorCells();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup: bidData fills the form, and COData, CONFIG and the document holder start
		/// as null until the caller assigns them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.InsertModifyOpenings.FormInsertModifyOpenings));
			this.bidData = new EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.UC.UcBidDataCO();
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
			// FormInsertModifyOpenings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(931, 352);
			this.Controls.Add(this.bidData);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(100, 100);
			this.MinimumSize = new System.Drawing.Size(603, 184);
			this.Name = "FormInsertModifyOpenings";
			this.Padding = new System.Windows.Forms.Padding(6);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Insert/Modify Openings";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormInsertModifyOpenings_FormClosing);
			this.Load += new System.EventHandler(this.FormInsertModifyOpenings_Load);
			this.Shown += new System.EventHandler(this.FormHtmlReader_Shown);
			this.ResumeLayout(false);

		}
	}
}
