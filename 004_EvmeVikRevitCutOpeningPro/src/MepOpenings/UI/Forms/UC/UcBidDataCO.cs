/*
 * Shows host and cutting element rows of MEP opening pairs in a grid and tree, and writes the
 * user's opening edits back to the pairs and the Revit document. Each grid or table row carries an
 * ElementInfoCS in column "AGAElementHid", and that object's AdditionalData is the ElementPair.
 * Edits go from CellBeginEdit (which sets AllowCellValueChanged) through CellValidating to
 * CellValueChanged, or through the double-click and change-value dialogs. They end in
 * SetOpeningValueByDgvRownAndColumnName, RecalcualteElevation or the dimension task, each of which
 * updates the pair, calls COData.UpdateInsertedElementPairs and saves with
 * ElementPairCollection.SaveElementPairsWithUpdateExisting inside a transaction. AnalyzeXMLData,
 * UpdateDataTableAfterInsert and AddNewElementPairRowsForDataTable keep BidDataHolder.DT in step
 * with the pairs, and _newOldRows links each displayed row to its source tree row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementExtentions.StorageClasses;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
using EvmeVik.Revit.CutOpeningPro.Forms.MenuControllers;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.Models;
using EvmeVik.Revit.CutOpeningPro.Models.CuttingElements;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.CutOpeningPro.Models.HostElements;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.UC;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Services.TableBuilderHelper;
using EvmeVik.Revit.CutOpeningPro.Utils;
using EvmeVik.Revit.Extentions;
using EvmeVik.Revit.Extentions.BIDGUI;
using EvmeVik.Revit.Extentions.BIDGUI.BidDataFormInfoPersistance;
using EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder;
using EvmeVik.Revit.Extentions.BIDGUI.CommandManager;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;
using EvmeVik.Revit.Extentions.BIDGUI.ElementViewController;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Revit.Extentions.Common.Controls;
using EvmeVik.Revit.Extentions.Common.Enums;
using EvmeVik.Revit.Extentions.Migrate2013.Schedules;
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Revit.UnitUtilities;
using EvmeVik.Utilities;
using Ac.Mui;
using Ac.ProgressBar;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.UI.Forms.UC
{
  /// <summary>
  /// Specialises the shared element grid control for openings. COData and CONFIG have no defaults
  /// and must be assigned by the owner. AnalyzeXMLData stops quietly when COData is null, but most
  /// edit paths dereference _coData directly.
  /// </summary>
  public class UcBidDataCO : UcBidData
  {
    /// <summary>
    /// Stays null until CreateShowOpeningHostCheckBox runs; ViewGridRows treats a null box the same
    /// as a checked one, so host rows are shown.
    /// </summary>
    public CheckBox checkBoxShowHost;
    public TreeViewContexMenu TreeViewMenu;
    /// <summary>
    /// Holds the read and inserted pairs, the work mode and CoCore. Every committed edit in this
    /// control calls its UpdateInsertedElementPairs so the analyzer stays in step with the grid.
    /// </summary>
    private ModelDataAnalyzer _coData;
    /// <summary>
    /// Read only by AnalyzeXMLData, which checks it for null before filtering fittings or filling
    /// missing opening data.
    /// </summary>
    private ConfigurationVM _config;

    /// <summary>
    /// Plain pass-through to _coData with no validation, so assigning null makes AnalyzeXMLData
    /// return without doing anything.
    /// </summary>
    public ModelDataAnalyzer COData
    {
      get
      {
        return this._coData;
      }
      set
      {
        this._coData = value;
      }
    }

    /// <summary>
    /// Plain pass-through to _config; a null configuration skips fitting filtering and missing-data
    /// assignment during XML import.
    /// </summary>
    public ConfigurationVM CONFIG
    {
      get
      {
        return this._config;
      }
      set
      {
        this._config = value;
      }
    }

    public UcBidDataCO()
    {
      // In the designer the constructor stops here, so the custom node sorter is installed only at
      // run time.
      if (this.DesignMode)
        return;
      // From here on the tree orders its nodes through NodeSorter rather than by text.
      this.treeView.TreeViewNodeSorter = (IComparer) new NodeSorter();
    }

    public override void InitializeCommandsManager(
      BidDataCommandsController predefinedCommandsController)
    {
      // With no controller supplied, a default element-commands controller is built around this
      // control; otherwise the caller's controller is used as given.
      if (predefinedCommandsController == null)
        this.CommandsController = (BidDataCommandsController) new BidDataCommandsController_Elements((UcBidData) this);
      else
        this.CommandsController = predefinedCommandsController;
      // The order of the following calls matters. The context menu has to exist before its items
      // are created, those items must exist before they are linked to command UI instances and
      // inserted, and the menu strip items are built from the context menu items, so they come
      // after.
      this.CommandsController.CreateSideMenuPlaceHolder();
      this.CommandsController.CreateContextMenu();
      this.CommandsController.RegisterExecutors(new List<CommandExecutor>()
      {
        (CommandExecutor) new ToolStripMenuItemCommandExecutor()
      });
      this.CommandsController.AddCommandsToCommandManager();
      this.CommandsController.CreateContextMenuItems();
      // The element view control is bound to the "AGAElementHid" column and the document holder.
      // It is initialised before the menu items are assigned to command UI instances.
      this._elementViewControl = new ElementViewControl((UcBidData) this, "AGAElementHid", this.DocumentHolder);
      this._elementViewControl.InitializeConroller();
      this.CommandsController.AssignMenuStripItemInstancesToCommandUiInstances();
      this.CommandsController.InsertToolStripItemsToContextMenu(this.CommandsController.contextMenuStrip, EvmeVik.Revit.Extentions.BIDGUI.GlobalConstants.GetMainElementContextMenuCommandsOrder(true));
      this.CommandsController.CreateMenuStripItemsFromContexMenuItems();
      this.CommandsController.AssignMenuStripInstancesToCommandUiInstances();
      // Only a supplied controller of type BidDataMenuCommands_StructuralOpenings gets the
      // structural-openings command order; the default controller and any other supplied one get
      // the general order.
      if (predefinedCommandsController != null && predefinedCommandsController is BidDataMenuCommands_StructuralOpenings)
        this.CommandsController.InsertMenuStripItemsToMenuStripControl(GlobalParametersOpenings.GetMainElementCommandsOrderForStructuralOpeningsWithElementViewControl());
      else
        this.CommandsController.InsertMenuStripItemsToMenuStripControl(GlobalParametersOpenings.GetMainElementCommandsOrderWithElementViewControl());
      // Runs last, after every context and menu strip item exists, so that hiding covers all of
      // them.
      this.CommandsController.HideCommands();
    }

    /// <summary>Задаёт заголовки колонок</summary>
    public override void SetGridMultiLanguage()
    {
      // The base call localises the common columns first. Each opening-specific column is then
      // localised with its own column name as the key, and a column that is absent is skipped. The
      // empty catch means that an error on one header leaves the remaining headers unlocalised.
      base.SetGridMultiLanguage();
      try
      {
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningShape"))
          this.dataGridView.Columns["globalCaptionOpeningShape"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionOpeningShape");
        if (this.dataGridView.Columns.Contains("globalCaptionCutOffset"))
          this.dataGridView.Columns["globalCaptionCutOffset"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionCutOffset");
        if (this.dataGridView.Columns.Contains("globalCaptionDepthOffset"))
          this.dataGridView.Columns["globalCaptionDepthOffset"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionDepthOffset");
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalTopCutOffset"))
          this.dataGridView.Columns["globalCaptionAdditionalTopCutOffset"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionAdditionalTopCutOffset");
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalBottomCutOffset"))
          this.dataGridView.Columns["globalCaptionAdditionalBottomCutOffset"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionAdditionalBottomCutOffset");
        if (this.dataGridView.Columns.Contains("globalCalculatedElevation"))
          this.dataGridView.Columns["globalCalculatedElevation"].HeaderText = Ac.Mui.Localization.GetString("globalCalculatedElevation");
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningLevel"))
          this.dataGridView.Columns["globalCaptionOpeningLevel"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionOpeningLevel");
        if (this.dataGridView.Columns.Contains("globalCaptionMarking"))
          this.dataGridView.Columns["globalCaptionMarking"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionMarking");
        if (this.dataGridView.Columns.Contains("globalElevationCalculationType"))
          this.dataGridView.Columns["globalElevationCalculationType"].HeaderText = Ac.Mui.Localization.GetString("globalElevationCalculationType");
        if (this.dataGridView.Columns.Contains("globalElevationCalculationPosition"))
          this.dataGridView.Columns["globalElevationCalculationPosition"].HeaderText = Ac.Mui.Localization.GetString("globalElevationCalculationPosition");
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningDimensionsType"))
          this.dataGridView.Columns["globalCaptionOpeningDimensionsType"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionOpeningDimensionsType");
        if (this.dataGridView.Columns.Contains("globalCaptionDiameterConstant"))
          this.dataGridView.Columns["globalCaptionDiameterConstant"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionDiameterConstant");
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningWidth"))
          this.dataGridView.Columns["globalCaptionOpeningWidth"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionOpeningWidth");
        // The last column check is written as an early return, so a missing height column simply
        // ends the method.
        if (!this.dataGridView.Columns.Contains("globalCaptionOpeningHeight"))
          return;
        this.dataGridView.Columns["globalCaptionOpeningHeight"].HeaderText = Ac.Mui.Localization.GetString("globalCaptionOpeningHeight");
      }
      catch
      {
      }
    }

    /// <summary>Раскрашивает ячейки дата-грида</summary>
    public override void ColorCells()
    {
      // Nothing is coloured while performColoring is off or while the grid has no rows or no
      // columns.
      if (!this.performColoring || this.dataGridView.Rows == null || (this.dataGridView.Rows.Count <= 0 || this.dataGridView.Columns == null) || this.dataGridView.Columns.Count <= 0)
        return;
      foreach (DataGridViewRow row in (IEnumerable) this.dataGridView.Rows)
      {
        // Each row has its own try, so an exception part-way through stops colouring the rest of
        // that row but not the following rows.
        try
        {
          // A row without a parameter list gets an empty one. Such a row is then treated as having
          // no parameter for every column and falls into the opening or "no parameter" branches
          // below.
          List<ParameterInfo> source = row.Cells["ParameterInfoList"].Value as List<ParameterInfo>;
          if (source == null)
            source = new List<ParameterInfo>();
          // Rows whose "AGAElementHid" cell holds no ElementInfoCS fail the check below and keep
          // their current colours.
          ElementInfoCS infoCs = row.Cells["AGAElementHid"].Value as ElementInfoCS;
          if (source != null)
          {
            if (infoCs != null)
            {
              foreach (DataGridViewColumn dataGridViewColumn in (IEnumerable) this.dataGridView.Columns)
              {
                DataGridViewColumn dgvColumn = dataGridViewColumn;
                // Set on every pass so that a header click does not sort the bound rows
                // automatically; sorting stays under the control's own handling.
                dgvColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                // Visible, non-grouping columns go through one of three paths: the row has no
                // parameter of that name, the whole element is read-only, or the parameter's own
                // flags decide. Grouping columns are handled in the two else-if branches further
                // down, and hidden non-grouping columns are left as they are.
                if (!this.BidDataHolder.HiddenColumns.Any<string>((Func<string, bool>) (hC => hC == dgvColumn.Name)) && !this.GroupFields.Any<string>((Func<string, bool>) (gF => gF == dgvColumn.Name)))
                {
                  if (!source.Any<ParameterInfo>((Func<ParameterInfo, bool>) (pI => pI.Name == dgvColumn.Name)))
                  {
                    // Columns that the row does not carry as parameters and that are not
                    // user-selected parameters, on a cutting-element row, are the opening columns.
                    // They are handled here, and the continue below skips the generic "no
                    // parameter" colouring for them.
                    if (!this.BidDataHolder.SelectedParameters.Any<ParameterInfo>((Func<ParameterInfo, bool>) (pI => pI.Name == dgvColumn.Name)) && infoCs.AdditionalElement is CuttingElement)
                    {
                      // This read-only colour can be overridden below for the depth, size and
                      // diameter columns, which set both colour and ReadOnly again.
                      if (this.BidDataHolder.ReadOnlyColumnsColumns.Any<string>((Func<string, bool>) (rC => rC == dgvColumn.Name)))
                      {
                        row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_readOnlyValue;
                        row.Cells[dgvColumn.Name].ReadOnly = true;
                      }
                      try
                      {
                        // Depth offset is editable only when the cutting element is in the Beams
                        // category; for every other category the cell is locked with the "no
                        // parameter" colour.
                        if (dgvColumn.Name == "globalCaptionDepthOffset")
                        {
                          if ((infoCs.AdditionalElement as CuttingElement).ElementCategory == ElementCategory.Beams)
                          {
                            row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_instanceParameter;
                            row.Cells[dgvColumn.Name].ReadOnly = false;
                          }
                          else
                          {
                            row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_noParameter;
                            row.Cells[dgvColumn.Name].ReadOnly = true;
                          }
                        }
                        else if (dgvColumn.Name == "globalCaptionAdditionalTopCutOffset" || dgvColumn.Name == "globalCaptionAdditionalBottomCutOffset" || dgvColumn.Name == "globalCaptionOpeningWidth" || dgvColumn.Name == "globalCaptionOpeningHeight" || dgvColumn.Name == "globalCaptionDiameterConstant")
                        {
                          // The pair's stored shape is the default, but a shape text in the bound
                          // row that parses wins, so an unsaved shape change in the grid already
                          // controls which size cells are open. Example: the pair is Rectangle and
                          // the row shows the Round description, so the Round branch runs.
                          OpeningShape openingShape = (infoCs.AdditionalData as ElementPair).CurrentElementForm;
                          try
                          {
                            DataRowView dataBoundItem = row.DataBoundItem as DataRowView;
                            if (dataBoundItem != null && dataBoundItem.Row != null && (dataBoundItem.Row["globalCaptionOpeningShape"] != null && !string.IsNullOrWhiteSpace(dataBoundItem.Row["globalCaptionOpeningShape"].ToString())))
                            {
                              OpeningShape result = OpeningShape.Rectangle;
                              if (GlobalParametersOpenings.EnumTryParse<OpeningShape>(dataBoundItem.Row["globalCaptionOpeningShape"].ToString(), out result))
                                openingShape = result;
                            }
                          }
                          catch
                          {
                          }
                          // For Round shapes only the diameter cell is editable. The top and
                          // bottom offsets, width and height are cleared to an empty string and
                          // locked, and the cleared value goes into the bound row.
                          if (openingShape == OpeningShape.Round)
                          {
                            if (dgvColumn.Name == "globalCaptionDiameterConstant")
                            {
                              row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_instanceParameter;
                              row.Cells[dgvColumn.Name].ReadOnly = false;
                            }
                            else
                            {
                              row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_noParameter;
                              row.Cells[dgvColumn.Name].Value = (object) "";
                              row.Cells[dgvColumn.Name].ReadOnly = true;
                            }
                          }
                          else if (openingShape == OpeningShape.Rectangle)
                          {
                            if (dgvColumn.Name == "globalCaptionDiameterConstant")
                            {
                              row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_noParameter;
                              row.Cells[dgvColumn.Name].Value = (object) "";
                              row.Cells[dgvColumn.Name].ReadOnly = true;
                            }
                            else
                            {
                              row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_instanceParameter;
                              row.Cells[dgvColumn.Name].ReadOnly = false;
                            }
                          }
                        }
                      }
                      catch
                      {
                      }
                      continue;
                    }
                    // Remaining columns without a parameter are either bid-grouping columns, shown
                    // as read-only values, or columns that really have no parameter for this
                    // element; both kinds are locked.
                    if (GlobalConstantsBid.BidGroupingParameters.Contains(dgvColumn.Name))
                    {
                      row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_readOnlyValue;
                      row.Cells[dgvColumn.Name].ReadOnly = true;
                    }
                    else
                    {
                      row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_noParameter;
                      row.Cells[dgvColumn.Name].ReadOnly = true;
                    }
                  }
                  else if (infoCs.ReadOnly)
                  {
                    row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_readOnlyValue;
                    row.Cells[dgvColumn.Name].ReadOnly = true;
                  }
                  else
                  {
                    // Matches on name only and takes the first hit, so a duplicate name in the
                    // row's list is coloured by its first entry.
                    ParameterInfo parameterInfo = Enumerable.Where<ParameterInfo>((IEnumerable<ParameterInfo>) source, (Func<ParameterInfo, bool>) (pIQ => pIQ.Name == dgvColumn.Name)).FirstOrDefault<ParameterInfo>();
                    if (parameterInfo != null)
                    {
                      // The checks run in priority order: read-only, virtual, the type caption or
                      // the element-type parameter lock the cell; otherwise a shared parameter
                      // gets the shared colour; otherwise a type parameter gets the type colour.
                      // An editable instance parameter keeps its default colour, and ReadOnly is
                      // not reset here.
                      if (parameterInfo.IsReadOnly || parameterInfo.Virtual || parameterInfo.mlCode == "globalCaptionType" || parameterInfo.BuiltinParam == BuiltInParameter.ELEM_TYPE_PARAM)
                      {
                        row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_readOnlyValue;
                        row.Cells[dgvColumn.Name].ReadOnly = true;
                      }
                      else if (parameterInfo.IsShared)
                        row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_sharedParameter;
                      else if (!parameterInfo.Instance)
                        row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_typeParameter;
                      // When schedule colouring is on (controller present, static _isChecked set
                      // and a field list loaded), a parameter whose id matches no valid
                      // schedulable field is recoloured. This replaces the colour chosen above but
                      // leaves ReadOnly as it was.
                      if (this.BidDataHolder.ScheduleColorController != null && SchedulableFieldColorController._isChecked && this.BidDataHolder.ScheduleColorController.SchedulableFields != null && !this.BidDataHolder.ScheduleColorController.SchedulableFields.Any<SchedulableField>((Func<SchedulableField, bool>) (x => x.ParameterId != ElementId.InvalidElementId && x.ParameterId.IntegerValue == parameterInfo.ParameterId)))
                        row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_NotSchedulableField;
                    }
                  }
                }
                else if (this.BidDataHolder.ScheduleColorController != null && SchedulableFieldColorController._isChecked && (this.BidDataHolder.ScheduleColorController.SchedulableFields != null && this.GroupFields.Any<string>((Func<string, bool>) (gF => gF == dgvColumn.Name))))
                {
                  // The predefined bid-grouping parameter infos are built on first need and cached
                  // on BidDataHolder; CollectExportParameters reuses the same cache.
                  if (this.BidDataHolder.BidDataPredefinedParameters == null)
                    this.BidDataHolder.BidDataPredefinedParameters = BidDataBidGroupingConstants.GetBidGroupingParameterInfos(this.BidDataHolder.AddBidGoupingParameters);
                  ParameterInfo parameterInfo = Enumerable.Where<ParameterInfo>((IEnumerable<ParameterInfo>) this.BidDataHolder.BidDataPredefinedParameters, (Func<ParameterInfo, bool>) (pIQ => pIQ.Name == dgvColumn.Name)).FirstOrDefault<ParameterInfo>();
                  if (parameterInfo != null)
                  {
                    // A grouping parameter is either not schedulable at all, or schedulable but
                    // listed in ScheduleNoFiltersparameters. Each case gets its own colour, and a
                    // schedulable, filterable field keeps its current colour.
                    if (!this.BidDataHolder.ScheduleColorController.SchedulableFields.Any<SchedulableField>((Func<SchedulableField, bool>) (x => x.ParameterId != ElementId.InvalidElementId && x.ParameterId.IntegerValue == parameterInfo.ParameterId)))
                      row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.Color_NotSchedulableField;
                    else if (GlobalConstantsBid.ScheduleNoFiltersparameters.Contains(parameterInfo.ParameterId))
                      row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.NotFilterableSchedulaleFieldColor;
                  }
                }
                else if (this.GroupFields.Any<string>((Func<string, bool>) (gF => gF == dgvColumn.Name)))
                {
                  // Without schedule colouring, grouping cells on cutting-element rows are
                  // coloured by the pair's change state through GetDataGridViewGroupingColor. Host
                  // rows and others get the plain grouping colour.
                  if (infoCs != null && infoCs.AdditionalElement != null && infoCs.AdditionalElement is CuttingElement)
                    row.Cells[dgvColumn.Name].Style.BackColor = ElementChangeTypeUtils.GetDataGridViewGroupingColor((infoCs.AdditionalData as ElementPair).PairStateType);
                  else
                    row.Cells[dgvColumn.Name].Style.BackColor = GlobalColorValues.GroupingParameter;
                }
              }
            }
          }
        }
        catch
        {
        }
      }
    }

    public void CreateShowOpeningHostCheckBox()
    {
      try
      {
        // The check box goes into the panel named "tableLayoutPanelDynamic"; if no such
        // TableLayoutPanel is found, nothing is added.
        if (!(GuiControlUtils.GetControlByName((Control) this, "tableLayoutPanelDynamic") is TableLayoutPanel tableLayoutPanel))
          return;
        // Layout is suspended while a new auto-sized column is appended, so the panel lays out
        // once, after the box is placed.
        tableLayoutPanel.SuspendLayout();
        tableLayoutPanel.ColumnCount += 1;
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.checkBoxShowHost = new CheckBox()
        {
          Name = "checkBoxShowHost",
          Text = Ac.Mui.Localization.GetString("checkBoxShowHost"),
          AutoSize = true,
          Anchor = AnchorStyles.Left
        };
        this.checkBoxShowHost.BringToFront();
        // Starts checked, matching the default full view in which host rows are shown.
        this.checkBoxShowHost.Checked = true;
        this.checkBoxShowHost.CheckedChanged += new EventHandler(this.checkBoxShowHost_CheckedChanged);
        // Placed in the newly added last column, first row.
        tableLayoutPanel.Controls.Add((Control) this.checkBoxShowHost, tableLayoutPanel.ColumnCount - 1, 0);
        tableLayoutPanel.ResumeLayout();
        tableLayoutPanel.PerformLayout();
      }
      catch (Exception ex)
      {
      }
    }

    private void checkBoxShowHost_CheckedChanged(object sender, EventArgs e)
    {
      // Rebuilds the grid by replaying the tree selection handler for the currently selected node;
      // the null sender is passed on as is.
      this.treeView_AfterSelect((object) null, new TreeViewEventArgs(this.treeView.SelectedNode));
    }

    /// <summary>Устанавливает строки дата-грида</summary>
    public override void ViewGridRows(
      DataTable t,
      TreeNode node,
      List<ElementInfoCS> viewOnlyElements)
    {
      // With no check box, or with it checked, the base method shows every row. Otherwise the
      // branch below builds the rows itself and leaves out host rows.
      if (this.checkBoxShowHost == null || this.checkBoxShowHost != null && this.checkBoxShowHost.Checked)
      {
        base.ViewGridRows(t, node, viewOnlyElements);
      }
      else
      {
        // Child nodes are visited first, so rows from deeper nodes are added to the table before
        // the rows of the current node.
        foreach (TreeNode childNode in node.Nodes)
          this.ViewGridRows(t, childNode, viewOnlyElements);
        if (this.TreeRows.ContainsKey(node))
        {
          foreach (DataRow treeRow in this.TreeRows[node])
          {
            // Deleted and detached tree rows are skipped, because their column values can no
            // longer be read.
            if (treeRow.RowState != DataRowState.Deleted && treeRow.RowState != DataRowState.Detached)
            {
              ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(treeRow, (Document) null, false);
              if (info != null)
              {
                // A row is kept when it has no additional element or its additional element is a
                // CuttingElement, so host-element rows disappear while the check box is cleared.
                if (info.AdditionalElement == null || info.AdditionalElement is CuttingElement)
                {
                  // The viewOnlyElements filter applies only when that list has items; a null or
                  // empty list shows every cutting row of the node.
                  if (CollectionUtils.IsNullOrEmpty<ElementInfoCS>((ICollection<ElementInfoCS>) viewOnlyElements) || !this.CheckIfRowShouldBeOmmited(treeRow, viewOnlyElements))
                  {
                    // The copy goes column by column, by name from the tree row, so every column
                    // of t must also exist in the tree row.
                    DataRow row = t.NewRow();
                    foreach (DataColumn column in t.Columns)
                      row[column.ColumnName] = treeRow[column.ColumnName];
                    // Links the displayed row to its source tree row. The delete handlers and
                    // UpdateValueInDataTableAndTreeRowsCollection use this map to reach the tree
                    // row.
                    this._newOldRows.Add(row, treeRow);
                    t.Rows.Add(row);
                  }
                }
              }
            }
          }
        }
      }
    }

    protected override bool CheckIfRowShouldBeOmmited(
      DataRow row,
      List<ElementInfoCS> viewOnlyElements)
    {
      try
      {
        // A row is omitted when no view-only element's pair equals the row's pair by
        // ElementPairUtils.IsEqual. If the lookup throws, for example because the row holds no
        // ElementInfoCS, the method returns false and the row is kept.
        if (!viewOnlyElements.Any<ElementInfoCS>((Func<ElementInfoCS, bool>) (x => ElementPairUtils.IsEqual(x.AdditionalData as ElementPair, (row["AGAElementHid"] as ElementInfoCS).AdditionalData as ElementPair))))
          return true;
      }
      catch
      {
      }
      return false;
    }

    protected override void dataGridView_CellBeginEdit(
      object sender,
      DataGridViewCellCancelEventArgs e)
    {
      // With nothing selected, neither the checks nor the base handler run, and the flag below is
      // still set.
      if (this.dataGridView.SelectedCells.Count > 0)
      {
        string columnName = this.dataGridView.Columns[e.ColumnIndex].Name;
        // Opening columns may be edited only with exactly one selected element, only when the
        // column is not listed as read-only, and only when that element is not linked from another
        // document.
        if (GlobalParametersOpenings.AdditionalHtmlOpeningColumns().ToList<string>().Any<string>((Func<string, bool>) (c => c == columnName)))
        {
          List<Element> selectedElements = BidDataUtils.GetSelectedElements(this.dataGridView);
          if (selectedElements == null || selectedElements.Count != 1)
            e.Cancel = true;
          else if (this.BidDataHolder.ReadOnlyColumnsColumns.Any<string>((Func<string, bool>) (rC => rC == columnName)) || selectedElements.Any<Element>((Func<Element, bool>) (x => selectedElements[0].IsElementLinked(this.DocumentHolder.CurrentProjectDocument))))
            e.Cancel = true;
        }
        else
          base.dataGridView_CellBeginEdit(sender, e);
      }
      // AllowCellValueChanged is the switch that lets CellValueChanged act on the next value
      // change; it is set only when the edit is allowed to start.
      if (e.Cancel)
        return;
      this.AllowCellValueChanged = true;
    }

    protected override void dataGridView_CellValidating(
      object sender,
      DataGridViewCellValidatingEventArgs e)
    {
      // Opening columns use their own check, every other column is validated by the base class,
      // and opening columns not in the length list (shape, marking and so on) pass without any
      // check.
      string columnName = this.dataGridView.Columns[e.ColumnIndex].Name;
      if (GlobalParametersOpenings.AdditionalHtmlOpeningColumns().ToList<string>().Any<string>((Func<string, bool>) (c => c == columnName)))
      {
        if (columnName == "globalCaptionCutOffset" || columnName == "globalCaptionDepthOffset" || (columnName == "globalCaptionAdditionalTopCutOffset" || columnName == "globalCaptionAdditionalBottomCutOffset") || (columnName == "globalCaptionDiameterConstant" || columnName == "globalCaptionOpeningWidth" || columnName == "globalCaptionOpeningHeight"))
        {
          // The conversion reports through the ref flag whether the text could be read as a
          // length; a null value is checked as "0". When the flag comes back false the edit is
          // cancelled and the editor stays open.
          bool invariantCulture = true;
          string visibleStringValue = "0";
          if (e.FormattedValue != null)
            visibleStringValue = e.FormattedValue.ToString();
          MyUnit.ConvertLengthToApiFromVisibleStringValue(visibleStringValue, this.BidDataHolder.DocumentHolder.CurrentProjectDocument, ref invariantCulture);
          e.Cancel = !invariantCulture;
        }
      }
      else
        base.dataGridView_CellValidating(sender, e);
    }

    protected override void dataGridView_CellDoubleClick(
      object sender,
      DataGridViewCellEventArgs e)
    {
      // Dispatches on the selected cell's column, not on e, because menuItemChangeValue_ClickTask
      // calls this handler with null event arguments.
      switch (this.dataGridView.SelectedCells[0].OwningColumn.Name)
      {
        case "globalCaptionOpeningShape":
          ElementInfoCS shapeElementInfo = BidDataUtils.GetElementInfoFromDataGridRow(this.dataGridView.SelectedCells[0].OwningRow, (Document) null, false);
          // Rows already recognised as openings are not offered the shape dialog.
          if (CommonOpening.IsOpening(shapeElementInfo))
            break;
          if (shapeElementInfo != null && shapeElementInfo.AdditionalElement != null && shapeElementInfo.AdditionalElement is CuttingElement)
          {
            // A pair whose shape is locked, or that is joined, only gets an information message
            // and keeps its shape.
            if ((shapeElementInfo.AdditionalData as ElementPair).LockOpeningShape || (shapeElementInfo.AdditionalData as ElementPair).IsJoined)
            {
              MessageBoxUtilities.ShowMessage1(Ac.Mui.Localization.GetString("messageFormShapeIsLocked"), MessageBoxIcon.Asterisk);
              break;
            }
            this.InvokeChangeValueForOpeningShape(shapeElementInfo, this.dataGridView.SelectedCells[0].Value.ToString());
            // After the dialog the edit is ended and the cells are recoloured, so the size columns
            // follow the new shape as described in ColorCells.
            this.dataGridView.EndEdit();
            this.ColorCells();
            break;
          }
          break;
        case "globalCaptionOpeningDimensionsType":
          ElementInfoCS dimensionsElementInfo = BidDataUtils.GetElementInfoFromDataGridRow(this.dataGridView.SelectedCells[0].OwningRow, (Document) null, false);
          // As for shape: existing openings are skipped, and only cutting-element rows open the
          // size-type dialog, with no lock check.
          if (CommonOpening.IsOpening(dimensionsElementInfo))
            break;
          if (dimensionsElementInfo != null && dimensionsElementInfo.AdditionalElement != null && dimensionsElementInfo.AdditionalElement is CuttingElement)
          {
            this.InvokeChangeValueForOpeningDimensionType(dimensionsElementInfo, this.dataGridView.SelectedCells[0].Value.ToString());
            this.dataGridView.EndEdit();
            this.ColorCells();
            break;
          }
          break;
        case "globalElevationCalculationType":
          // Elevation system and position are offered for any cutting-element row. No opening
          // check is made and no recolouring follows.
          ElementInfoCS elevationSystemElementInfo = BidDataUtils.GetElementInfoFromDataGridRow(this.dataGridView.SelectedCells[0].OwningRow, (Document) null, false);
          if (elevationSystemElementInfo != null && elevationSystemElementInfo.AdditionalElement != null && elevationSystemElementInfo.AdditionalElement is CuttingElement)
          {
            this.InvokeChangeValueForOpeningElevationSystem(elevationSystemElementInfo, this.dataGridView.SelectedCells[0].Value.ToString());
            this.dataGridView.EndEdit();
            break;
          }
          break;
        case "globalElevationCalculationPosition":
          ElementInfoCS elevationPositionElementInfo = BidDataUtils.GetElementInfoFromDataGridRow(this.dataGridView.SelectedCells[0].OwningRow, (Document) null, false);
          if (elevationPositionElementInfo != null && elevationPositionElementInfo.AdditionalElement != null && elevationPositionElementInfo.AdditionalElement is CuttingElement)
          {
            this.InvokeChangeValueForOpeningElevationPosition(elevationPositionElementInfo, this.dataGridView.SelectedCells[0].Value.ToString());
            this.dataGridView.EndEdit();
            break;
          }
          break;
        case "globalCaptionMarking":
        case "globalCaptionCutOffset":
        case "globalCaptionDepthOffset":
        case "globalCaptionAdditionalTopCutOffset":
        case "globalCaptionAdditionalBottomCutOffset":
          // Marking and offset cells go to the generic change-value command unless ColorCells has
          // locked them.
          if (this.dataGridView.SelectedCells[0].ReadOnly)
            break;
          this.menuItemChangeValue_Click(sender, (EventArgs) e);
          break;
        default:
          // All other columns keep the base double-click behaviour.
          base.dataGridView_CellDoubleClick(sender, e);
          break;
      }
    }

    protected override void dataGridView_CellValueChanged(
      object sender,
      DataGridViewCellEventArgs e)
    {
      try
      {
        // Header events, with a negative index, are ignored; the empty outer catch swallows any
        // failure in this handler.
        if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
        {
          string columnName = this.dataGridView.Columns[e.ColumnIndex].Name;
          bool flag = false;
          // The three dimension columns named by b_ParameterName, D_ParameterName and
          // h_ParameterName are treated as live Revit parameters only when the row's pair already
          // has an oElement; otherwise they fall through to the generic or opening handling.
          if (GlobalParametersOpenings.b_ParameterName == columnName || GlobalParametersOpenings.D_ParameterName == columnName || GlobalParametersOpenings.h_ParameterName == columnName)
          {
            try
            {
              ElementInfoCS dataBoundItem = this.dataGridView.Rows[e.RowIndex].Cells["AGAElementHid"].Value as ElementInfoCS;
              if (dataBoundItem != null && dataBoundItem.AdditionalData != null && dataBoundItem.AdditionalData is ElementPair)
                flag = (dataBoundItem.AdditionalData as ElementPair).oElement != null;
            }
            catch
            {
            }
          }
          if (GlobalParametersOpenings.AdditionalHtmlOpeningColumns().ToList<string>().Any<string>((Func<string, bool>) (c => c == columnName)))
          {
            // Only a change armed by CellBeginEdit is processed, and the flag is cleared
            // afterwards, so values written by code later do not reach the document.
            if (this.AllowCellValueChanged)
            {
              if (flag)
                base.dataGridView_CellValueChanged(sender, e);
              // The value is captured here so the queued task writes exactly what was edited. The
              // table and tree copies are updated right after the task is handed to TaskExecutor.
              object value = this.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
              TaskExecutor.ExecuteTaskModalOrModless((Action) (() => this.CellValueChangedTask(this.dataGridView.Rows[e.RowIndex], columnName, value)), this.ModelessDomainName);
              BidDataUtils.UpdateValueInDataTableAndTreeRowsCollection(this.BidDataHolder.DT, this.dataGridView.Rows[e.RowIndex], columnName, value, ref this._newOldRows);
              this.AllowCellValueChanged = false;
            }
          }
          else if (flag)
          {
            // A change to a dimension parameter of an existing opening is ignored unless
            // CellBeginEdit armed it.
            if (!this.AllowCellValueChanged)
              return;
            try
            {
              if (e.RowIndex >= 0)
              {
                if (e.ColumnIndex >= 0)
                {
                  List<ElementAndParameterInfoList> parametersDataGrid = BidDataUtils.GetSelectedElementsAndReadParameters(this.dataGridView);
                  // Proceeds only when the selection resolves to exactly one element with a
                  // non-empty parameter list, and only when that list contains the edited column's
                  // parameter.
                  if (parametersDataGrid != null && parametersDataGrid.Count == 1 && (parametersDataGrid[0].ParameterInfoList != null && parametersDataGrid[0].ParameterInfoList.Count > 0))
                  {
                    string name = this.dataGridView.Columns[e.ColumnIndex].Name;
                    ParameterInfo parameterFromList = parametersDataGrid[0].GetParameterFromList(name, StorageType.None);
                    if (parameterFromList != null)
                    {
                      // The list is narrowed to the one edited parameter, which is the shape
                      // dataGridView_DimmensionCellValueChanged_Task requires.
                      parametersDataGrid[0].ParameterInfoList = new List<ParameterInfo>()
                      {
                        parameterFromList
                      };
                      TaskExecutor.ExecuteTaskModalOrModless((Action) (() => this.dataGridView_DimmensionCellValueChanged_Task(parametersDataGrid, e)), this.ModelessDomainName);
                    }
                  }
                }
              }
            }
            catch
            {
            }
            this.AllowCellValueChanged = false;
          }
          else
            base.dataGridView_CellValueChanged(sender, e);
        }
      }
      catch
      {
      }
    }

    private void dataGridView_DimmensionCellValueChanged_Task(
      List<ElementAndParameterInfoList> elementsAndParameters,
      DataGridViewCellEventArgs e)
    {
      try
      {
        // Expects exactly one element carrying exactly one parameter, as built by
        // dataGridView_CellValueChanged; any other input does nothing.
        if (elementsAndParameters != null && elementsAndParameters.Count == 1 && (elementsAndParameters[0].ParameterInfoList != null && elementsAndParameters[0].ParameterInfoList.Count == 1))
        {
          ParameterInfo parameterInfo = elementsAndParameters[0].ParameterInfoList[0];
          if (parameterInfo != null)
          {
            this.StartTransaction(Ac.Mui.Localization.GetString("menuItemChangeValue"));
            // The value is read from the grid cell when the task runs, not when it was queued.
            // When the value cannot be set, the commit below is skipped.
            if (ParameterUtilsAc.SetParameterValueNonApi(this.DocumentHolder.CurrentProjectDocument, parameterInfo.P, this.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
            {
              // Regenerates before the pair is refreshed, so that InsertUpdatePair sees the
              // parameter change in the model.
              this.DocumentHolder.RegenerateWithRefreshActiveView();
              ElementInfoCS elementInfoCs = this.dataGridView.Rows[e.RowIndex].Cells["AGAElementHid"].Value as ElementInfoCS;
              if (elementInfoCs != null && elementInfoCs.AdditionalData != null && elementInfoCs.AdditionalData is ElementPair)
              {
                ElementPair additionalData = elementInfoCs.AdditionalData as ElementPair;
                ElementChangeType pairStateType = additionalData.PairStateType;
                // The pair is marked ChangeDimension only for this update. If InsertUpdatePair
                // does not report Updated, the previous state is put back and nothing is saved.
                additionalData.PairStateType = ElementChangeType.ChangeDimension;
                ElementChangeTypeResult result = ElementChangeTypeResult.None;
                additionalData.InsertUpdatePair(this.COData.CoCore, false, ref result, false);
                if (result == ElementChangeTypeResult.Updated)
                {
                  // On success the table rows are refreshed first, then the pair is saved to the
                  // document, and only then is the analyzer updated.
                  this.UpdateDataTableAfterInsert(new List<ElementPair>()
                  {
                    additionalData
                  });
                  ElementPairCollection.SaveElementPairsWithUpdateExisting(this.COData.CoCore.DocH.CurrentProjectDocument, new List<ElementPair>()
                  {
                    additionalData
                  });
                  this.COData.UpdateInsertedElementPairs(new List<ElementPair>()
                  {
                    additionalData
                  });
                }
                else
                  additionalData.PairStateType = pairStateType;
              }
              this.EndTransaction(false, false);
            }
          }
        }
      }
      catch
      {
      }
      finally
      {
        // Makes sure EndTransaction is reached with true as its first argument on every path,
        // including the path where setting the value failed and the commit above never ran.
        this.EndTransaction(true, false);
      }
    }

    private void CellValueChangedTask(
      DataGridViewRow dgvRow,
      string columnName,
      object value)
    {
      // A single transaction covers the whole edit. The pair is saved only if
      // SetOpeningValueByDgvRownAndColumnName reported at least one changed pair; an exception
      // ends the transaction with true instead of committing.
      this.StartTransaction(Ac.Mui.Localization.GetString("ChangeValueForm"));
      try
      {
        List<ElementPair> updatedPairs = new List<ElementPair>();
        this.SetOpeningValueByDgvRownAndColumnName(dgvRow, columnName, value, ref updatedPairs);
        if (!CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) updatedPairs))
        {
          this._coData.UpdateInsertedElementPairs(updatedPairs);
          ElementPairCollection.SaveElementPairsWithUpdateExisting(this.BidDataHolder.DocumentHolder.CurrentProjectDocument, updatedPairs);
        }
        this.EndTransaction(false, false);
      }
      catch
      {
        this.EndTransaction(true, false);
      }
    }

    private void InvokeChangeValueForOpeningShape(
      ElementInfoCS elementInfo,
      string currentValue = "")
    {
      FormGetValueComboBox formGetValueComboBox = new FormGetValueComboBox(Ac.Mui.Localization.GetString("ChangeValueForm"), typeof (string));
      DataTable dataTable = new DataTable();
      dataTable.Columns.Add("Key");
      dataTable.Columns.Add("Value");
      // The offered shapes depend on the cutting element's category. The "by element" entry is
      // added only when there is a real choice, that is, more than one shape.
      List<OpeningShape> availableShapesForElementCategory = GlobalParametersOpenings.GetAvailableShapesForElementCategory((elementInfo.AdditionalData as ElementPair).CuttingElement.ElementCategory);
      if (availableShapesForElementCategory.Count > 1)
        dataTable.Rows.Add((object) Ac.Mui.Localization.GetString("globalCaptionByElement"), (object) Ac.Mui.Localization.GetString("globalCaptionByElement"));
      foreach (OpeningShape openingShape in availableShapesForElementCategory)
        dataTable.Rows.Add((object) EnumHelper.GetDescription((Enum) openingShape), (object) EnumHelper.GetDescription((Enum) openingShape));
      // Key and Value are both the description text, so SelectedValue below is matched against the
      // current cell text or the Rectangle description.
      formGetValueComboBox.comboBoxValues.DataSource = (object) dataTable.DefaultView;
      formGetValueComboBox.comboBoxValues.DisplayMember = "Value";
      formGetValueComboBox.comboBoxValues.ValueMember = "Key";
      if (string.IsNullOrEmpty(currentValue))
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) EnumHelper.GetDescription((Enum) OpeningShape.Rectangle);
      else
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) currentValue;
      formGetValueComboBox.Width = 250;
      formGetValueComboBox.FormBorderStyle = FormBorderStyle.FixedSingle;
      formGetValueComboBox.labelValue.Text = "Value";
      formGetValueComboBox.labelValueSelectComboBox.Text = Ac.Mui.Localization.GetString("labelShapeType");
      formGetValueComboBox.labelValue.Visible = false;
      formGetValueComboBox.tbValue.Visible = false;
      formGetValueComboBox.checkBoxValue.Visible = false;
      formGetValueComboBox.Height = 123;
      if (formGetValueComboBox.ShowDialog() != DialogResult.OK)
        return;
      // Only the grid cells and the main table change here. The pair's shape is read back from the
      // row later by RefillElementPairValuesByDataGridRow.
      if (!formGetValueComboBox.comboBoxValues.Text.Equals(Ac.Mui.Localization.GetString("globalCaptionByElement")))
      {
        string text = formGetValueComboBox.comboBoxValues.Text;
        foreach (DataGridViewCell selectedCell in this.dataGridView.SelectedCells)
        {
          try
          {
            selectedCell.Value = (object) text;
            // Every selected cell gets the chosen text, and the main table row is found through
            // the row's "COPseudoUID" value. Choosing Round also clears that row's additional top
            // and bottom offsets.
            BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, selectedCell.OwningColumn.Name, (object) text, selectedCell.OwningRow.Cells["COPseudoUID"].Value.ToString());
            if (selectedCell.Value.ToString() == EnumHelper.GetDescription((Enum) OpeningShape.Round))
              this.ResetAdditionalOffsets(selectedCell);
          }
          catch
          {
          }
        }
      }
      else
      {
        // "By element" sets each selected cell to the clicked row's pair ElementForm, even when
        // other rows are selected. Offsets are cleared only on a change from Rectangle to Round,
        // for example a cell showing Rectangle whose element form is Round.
        foreach (DataGridViewCell selectedCell in this.dataGridView.SelectedCells)
        {
          try
          {
            string str = selectedCell.Value.ToString();
            selectedCell.Value = (object) EnumHelper.GetDescription((Enum) (elementInfo.AdditionalData as ElementPair).ElementForm);
            BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, selectedCell.OwningColumn.Name, selectedCell.Value, selectedCell.OwningRow.Cells["COPseudoUID"].Value.ToString());
            if ((elementInfo.AdditionalData as ElementPair).ElementForm == OpeningShape.Round && str == EnumHelper.GetDescription((Enum) OpeningShape.Rectangle))
              this.ResetAdditionalOffsets(selectedCell);
          }
          catch
          {
          }
        }
      }
    }

    private void InvokeChangeValueForOpeningDimensionType(
      ElementInfoCS elementInfo,
      string currentValue = "")
    {
      FormGetValueComboBox formGetValueComboBox = new FormGetValueComboBox(Ac.Mui.Localization.GetString("ChangeValueForm"), typeof (string));
      DataTable dataTable = new DataTable();
      dataTable.Columns.Add("Key");
      dataTable.Columns.Add("Value");
      ElementPair elementPair = elementInfo.AdditionalData as ElementPair;
      // Every OpeningSizeType value is offered; with no current text, ByOffset is preselected.
      foreach (OpeningSizeType enumDescription in Enum.GetValues(typeof (OpeningSizeType)))
        dataTable.Rows.Add((object) EnumHelper.GetDescription((Enum) enumDescription), (object) EnumHelper.GetDescription((Enum) enumDescription));
      formGetValueComboBox.comboBoxValues.DataSource = (object) dataTable.DefaultView;
      formGetValueComboBox.comboBoxValues.DisplayMember = "Value";
      formGetValueComboBox.comboBoxValues.ValueMember = "Key";
      if (string.IsNullOrEmpty(currentValue))
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) EnumHelper.GetDescription((Enum) OpeningSizeType.ByOffset);
      else
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) currentValue;
      formGetValueComboBox.Width = 250;
      formGetValueComboBox.FormBorderStyle = FormBorderStyle.FixedSingle;
      formGetValueComboBox.labelValue.Text = "Value";
      formGetValueComboBox.labelValueSelectComboBox.Text = Ac.Mui.Localization.GetString("globalCaptionOpeningDimensionsType");
      formGetValueComboBox.labelValue.Visible = false;
      formGetValueComboBox.tbValue.Visible = false;
      formGetValueComboBox.checkBoxValue.Visible = false;
      formGetValueComboBox.Height = 123;
      if (formGetValueComboBox.ShowDialog() != DialogResult.OK)
        return;
      string text = formGetValueComboBox.comboBoxValues.Text;
      foreach (DataGridViewCell selectedCell in this.dataGridView.SelectedCells)
      {
        try
        {
          selectedCell.Value = (object) text;
          BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, selectedCell.OwningColumn.Name, (object) text, selectedCell.OwningRow.Cells["COPseudoUID"].Value.ToString());
        }
        catch
        {
        }
      }
      // Without read pairs only the grid and table are updated, and the pair keeps its old size
      // type.
      if (CollectionUtils.IsNullOrEmptyIList((IList) this.COData.ReadPairs))
        return;
      OpeningSizeType result1 = elementPair.OpeningDimensionsType;
      if (!GlobalParametersOpenings.EnumTryParse<OpeningSizeType>(text, out result1))
        return;
      // The clicked row's pair gets the parsed type, and its entry in ReadPairs is replaced
      // through UpdateElementPairEntries.
      elementPair.OpeningDimensionsType = result1;
      List<ElementPair> pairs1 = this.COData.ReadPairs;
      ElementPairUtils.UpdateElementPairEntries(new List<ElementPair>()
      {
        elementPair
      }, ref pairs1);
      // The visible opening columns follow the read pairs. If all are ByOffset, the ByOffset set
      // is used; if all are DefinedSize, the DefinedSize set; a mix gets the full set. If the new
      // set has as many columns as before, the tree is not rebuilt.
      int count = this.BidDataHolder.AdditionalVisibleColumns.Count;
      if (pairs1.All<ElementPair>((Func<ElementPair, bool>) (x => x.OpeningDimensionsType == OpeningSizeType.ByOffset)))
        this.BidDataHolder.AdditionalVisibleColumns = GlobalParametersOpenings.AdditionalHtmlOpeningColumnsByOffset();
      else if (pairs1.All<ElementPair>((Func<ElementPair, bool>) (x => x.OpeningDimensionsType == OpeningSizeType.DefinedSize)))
        this.BidDataHolder.AdditionalVisibleColumns = GlobalParametersOpenings.AdditionalHtmlOpeningColumnsDefinedSize();
      else
        this.BidDataHolder.AdditionalVisibleColumns = GlobalParametersOpenings.AdditionalHtmlOpeningColumns();
      if (count == this.BidDataHolder.AdditionalVisibleColumns.Count)
        return;
      this.UpdateTree();
    }

    private void ResetAdditionalOffsets(DataGridViewCell cell)
    {
      try
      {
        // The main table is always cleared, but grid cells are cleared only for columns the grid
        // actually shows.
        BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, "globalCaptionAdditionalTopCutOffset", (object) "", cell.OwningRow.Cells["COPseudoUID"].Value.ToString());
        BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, "globalCaptionAdditionalBottomCutOffset", (object) "", cell.OwningRow.Cells["COPseudoUID"].Value.ToString());
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalTopCutOffset"))
          cell.OwningRow.Cells["globalCaptionAdditionalTopCutOffset"].Value = (object) "";
        if (!this.dataGridView.Columns.Contains("globalCaptionAdditionalBottomCutOffset"))
          return;
        cell.OwningRow.Cells["globalCaptionAdditionalBottomCutOffset"].Value = (object) "";
      }
      catch
      {
      }
    }

    private void InvokeChangeValueForOpeningElevationSystem(
      ElementInfoCS elementInfo,
      string currentValue = "")
    {
      FormGetValueComboBox formGetValueComboBox = new FormGetValueComboBox(Ac.Mui.Localization.GetString("ChangeValueForm"), typeof (string));
      DataTable dataTable = new DataTable();
      dataTable.Columns.Add("Key");
      dataTable.Columns.Add("Value");
      ElementPair pair = elementInfo.AdditionalData as ElementPair;
      // Every CalculationSystem value is offered, with Project preselected when the cell is empty.
      foreach (CalculationSystem calculationSystem in Enum.GetValues(typeof (CalculationSystem)))
        dataTable.Rows.Add((object) EnumHelper.GetDescription((Enum) calculationSystem), (object) EnumHelper.GetDescription((Enum) calculationSystem));
      formGetValueComboBox.comboBoxValues.DataSource = (object) dataTable.DefaultView;
      formGetValueComboBox.comboBoxValues.DisplayMember = "Value";
      formGetValueComboBox.comboBoxValues.ValueMember = "Key";
      if (string.IsNullOrEmpty(currentValue))
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) EnumHelper.GetDescription((Enum) CalculationSystem.Project);
      else
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) currentValue;
      formGetValueComboBox.Width = 250;
      formGetValueComboBox.FormBorderStyle = FormBorderStyle.FixedSingle;
      formGetValueComboBox.labelValue.Text = "Value";
      formGetValueComboBox.labelValueSelectComboBox.Text = Ac.Mui.Localization.GetString("globalElevationCalculationType");
      formGetValueComboBox.labelValue.Visible = false;
      formGetValueComboBox.tbValue.Visible = false;
      formGetValueComboBox.checkBoxValue.Visible = false;
      formGetValueComboBox.Height = 123;
      if (formGetValueComboBox.ShowDialog() != DialogResult.OK)
        return;
      string text = formGetValueComboBox.comboBoxValues.Text;
      foreach (DataGridViewCell selectedCell in this.dataGridView.SelectedCells)
      {
        try
        {
          selectedCell.Value = (object) text;
          BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, selectedCell.OwningColumn.Name, (object) text, selectedCell.OwningRow.Cells["COPseudoUID"].Value.ToString());
          // For each selected cell, elevation is recalculated only when the clicked row's pair
          // element is a valid opening. That same pair is used with each selected cell's own row.
          if (GlobalParametersOpenings.IsAnyValidOpening(pair.oElement))
            TaskExecutor.ExecuteTaskModalOrModless((Action) (() => this.RecalcualteElevation(selectedCell.OwningRow, pair)), this.ModelessDomainName);
        }
        catch
        {
        }
      }
    }

    private void InvokeChangeValueForOpeningElevationPosition(
      ElementInfoCS elementInfo,
      string currentValue = "")
    {
      FormGetValueComboBox formGetValueComboBox = new FormGetValueComboBox(Ac.Mui.Localization.GetString("ChangeValueForm"), typeof (string));
      DataTable dataTable = new DataTable();
      dataTable.Columns.Add("Key");
      dataTable.Columns.Add("Value");
      ElementPair pair = elementInfo.AdditionalData as ElementPair;
      // Every CalculationType value is offered, with Bottom preselected when the cell is empty.
      foreach (CalculationType calculationType in Enum.GetValues(typeof (CalculationType)))
        dataTable.Rows.Add((object) EnumHelper.GetDescription((Enum) calculationType), (object) EnumHelper.GetDescription((Enum) calculationType));
      formGetValueComboBox.comboBoxValues.DataSource = (object) dataTable.DefaultView;
      formGetValueComboBox.comboBoxValues.DisplayMember = "Value";
      formGetValueComboBox.comboBoxValues.ValueMember = "Key";
      if (string.IsNullOrEmpty(currentValue))
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) EnumHelper.GetDescription((Enum) CalculationType.Bottom);
      else
        formGetValueComboBox.comboBoxValues.SelectedValue = (object) currentValue;
      formGetValueComboBox.Width = 250;
      formGetValueComboBox.FormBorderStyle = FormBorderStyle.FixedSingle;
      formGetValueComboBox.labelValue.Text = "Value";
      formGetValueComboBox.labelValueSelectComboBox.Text = Ac.Mui.Localization.GetString("globalElevationCalculationPosition");
      formGetValueComboBox.labelValue.Visible = false;
      formGetValueComboBox.tbValue.Visible = false;
      formGetValueComboBox.checkBoxValue.Visible = false;
      formGetValueComboBox.Height = 123;
      if (formGetValueComboBox.ShowDialog() != DialogResult.OK)
        return;
      string text = formGetValueComboBox.comboBoxValues.Text;
      foreach (DataGridViewCell selectedCell in this.dataGridView.SelectedCells)
      {
        try
        {
          selectedCell.Value = (object) text;
          BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, selectedCell.OwningColumn.Name, (object) text, selectedCell.OwningRow.Cells["COPseudoUID"].Value.ToString());
          // Same pattern as the elevation-system dialog: the value is written to the grid and
          // table, then the elevation is recalculated per selected row against the clicked pair.
          if (GlobalParametersOpenings.IsAnyValidOpening(pair.oElement))
            TaskExecutor.ExecuteTaskModalOrModless((Action) (() => this.RecalcualteElevation(selectedCell.OwningRow, pair)), this.ModelessDomainName);
        }
        catch
        {
        }
      }
    }

    private void RecalcualteElevation(DataGridViewRow row, ElementPair pair)
    {
      try
      {
        // Nothing happens, and no transaction starts, unless the calculated-elevation column is
        // shown.
        if (this.dataGridView.Columns.Contains("globalCalculatedElevation"))
        {
          this.StartTransaction(Ac.Mui.Localization.GetString("messageUpdatingElevation"));
          if (this.dataGridView.Columns.Contains("globalElevationCalculationType"))
          {
            // System and position are taken from the row only when their columns exist and the
            // text parses; otherwise the pair keeps its stored values.
            CalculationSystem result = pair.ElevationSystem;
            if (GlobalParametersOpenings.EnumTryParse<CalculationSystem>(DgvUtils.GetRowValue<string>(row, "globalElevationCalculationType"), out result))
              pair.ElevationSystem = result;
          }
          if (this.dataGridView.Columns.Contains("globalElevationCalculationPosition"))
          {
            CalculationType result = pair.ElevationPosition;
            if (GlobalParametersOpenings.EnumTryParse<CalculationType>(DgvUtils.GetRowValue<string>(row, "globalElevationCalculationPosition"), out result))
              pair.ElevationPosition = result;
          }
          string openingTypeSymbol;
          // Returns the elevation in internal length units and puts the level name into
          // openingTypeSymbol. The length is shown in the document's display units, and both
          // values are mirrored into the main table by "COPseudoUID".
          double num = pair.CalculateElevation(this.BidDataHolder.DocumentHolder.UiApp, out openingTypeSymbol);
          row.Cells["globalCalculatedElevation"].Value = (object) MyUnit.ConvertLengthFromApiToVisibleStringValue(num, this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
          BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, "globalCalculatedElevation", row.Cells["globalCalculatedElevation"].Value, row.Cells["COPseudoUID"].Value.ToString());
          row.Cells["globalCaptionOpeningLevel"].Value = (object) openingTypeSymbol;
          BidDataUtils.UpdateValueInMainTableByRowGuid(this.BidDataHolder.DT, "globalCaptionOpeningLevel", row.Cells["globalCaptionOpeningLevel"].Value, row.Cells["COPseudoUID"].Value.ToString());
          // Updates the analyzer and saves the pair in the same transaction as the recalculation,
          // then commits; the finally block covers failures.
          this._coData.UpdateInsertedElementPairs(new List<ElementPair>()
          {
            pair
          });
          ElementPairCollection.SaveElementPairsWithUpdateExisting(this.BidDataHolder.DocumentHolder.CurrentProjectDocument, new List<ElementPair>()
          {
            pair
          });
          this.EndTransaction(false, false);
        }
      }
      catch (Exception ex)
      {
      }
      finally
      {
        this.EndTransaction(true, false);
      }
    }

    internal void AnalyzeXMLData(string xmlFile, bool justRead)
    {
      // A null analyzer or a missing file ends the import without any message. Only a file that
      // yields no pairs shows the could-not-open message.
      if (this.COData == null || !InputOutputUtilities.FileExists(xmlFile))
        return;
      List<ElementPair> pairs1 = ElementPairCollection.OpenXmlFile(xmlFile);
      if (!CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) pairs1))
      {
        // When the configuration turns off openings for fittings, pairs with fitting or combined
        // cutting elements are removed. If none remain, the method ends quietly.
        if (this._config != null && this._config.MainSettings != null && !this._config.MainSettings.CreateOpeningsForFittings)
          pairs1.RemoveAll((Predicate<ElementPair>) (x => GlobalParametersOpenings.IsFittingCuttingElement(x.CuttingElement.oElement) || x.CuttingElement is CombinedCuttingElement));
        if (!CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) pairs1))
        {
          this.COData.ReadPairs = pairs1;
          // After this filter, ReadPairsAlreadyInProject is examined for changes, and ReadPairs
          // feeds the table.
          this.COData.FilterReadPairsByAlreadyInsertedForXMLRead();
          // Only in PRO mode: pairs already in the project get missing data, their elements are
          // collected and changes are detected. If any pair changed, those pairs become
          // InsertedPairs, the import switches to UpdateFromXmlImport, and justRead is forced off
          // so the table is rebuilt.
          if (GlobalParametersOpenings.PRO && !CollectionUtils.IsNullOrEmptyIList((IList) this.COData.ReadPairsAlreadyInProject))
          {
            this._config?.AssignMissingOpeningsData(this.COData.ReadPairsAlreadyInProject);
            this.COData.CoCore.BimParser.CollectElementsForElementPairs(this.COData.ReadPairsAlreadyInProject, true);
            this.COData.DefineElementChanges(this._config, this.COData.ReadPairsAlreadyInProject);
            if (Enumerable.Any<ElementPair>((IEnumerable<ElementPair>) this.COData.ReadPairsAlreadyInProject, (Func<ElementPair, bool>) (x => x.AnyChange)))
            {
              this.COData.InsertedPairs = this.COData.ReadPairsAlreadyInProject.FindAll((Predicate<ElementPair>) (x => x.AnyChange));
              justRead = false;
              this.COData.Mode = WorkMode.UpdateFromXmlImport;
            }
          }
          // With no remaining read pairs, an Insert-mode import stops here; an update import goes
          // on to show the changed pairs.
          if (!CollectionUtils.IsNullOrEmptyIList((IList) this.COData.ReadPairs))
          {
            if (GlobalParametersOpenings.PRO && this._config != null)
              this._config.AssignMissingOpeningsData(this.COData.ReadPairs);
          }
          else if (this.COData.Mode == WorkMode.Insert)
            return;
          List<ParameterInfo> additionalParameters = new List<ParameterInfo>();
          List<ElementInfoCS> listInfoCsFromXml = this.COData.AnalyzeReadPairsFromXML(ref additionalParameters);
          // When building, AllElements is replaced by the inserted pairs. The XML element infos
          // are then appended, so in just-read mode they are added to the existing AllElements.
          if (!justRead && !CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) this.COData.InsertedPairs))
            this.BidDataHolder.AllElements = ElementPairUtils.ConvertElementPairsToElementInfoCSList(this.COData.InsertedPairs, this.COData.CoCore.DocH.CurrentProjectDocument);
          if (!CollectionUtils.IsNullOrEmpty<ElementInfoCS>((ICollection<ElementInfoCS>) listInfoCsFromXml))
            this.BidDataHolder.AllElements.AddRange((IEnumerable<ElementInfoCS>) listInfoCsFromXml);
          // The table is built before the exported parameter columns are added, and the tree is
          // refreshed last so that it sees those columns.
          if (!justRead)
            this.BidDataHolder.BuildTable(false, false);
          if (!CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) additionalParameters))
            this.AddExportedParametersColumns(additionalParameters);
          if (!justRead)
            this.UpdateTree();
        }
      }
      else
        MessageBoxUtilities.ShowMessage1(Ac.Mui.Localization.GetString("messageCouldNotOpenXmlFile"), MessageBoxIcon.Exclamation);
    }

    private void AddExportedParametersColumns(List<ParameterInfo> exportedParameters)
    {
      if (CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) exportedParameters))
        return;
      foreach (ParameterInfo exportedPI in exportedParameters)
      {
        // Each exported parameter is registered once in AllParameters, with equality by IsEqual.
        // Bid-grouping names are left out.
        if (!GlobalConstantsBid.BidGroupingParameters.Contains(exportedPI.Name) && !Enumerable.Any<ParameterInfo>((IEnumerable<ParameterInfo>) this.BidDataHolder.AllParameters, (Func<ParameterInfo, bool>) (pI => pI.IsEqual(exportedPI))))
          this.BidDataHolder.AllParameters.Add(exportedPI);
      }
      // With no table yet, only the registration above takes effect.
      if (this.BidDataHolder.DT == null)
        return;
      TableBuilder.CreateTableColumns(exportedParameters, this.BidDataHolder.DT);
      // Each row takes its values from its own parameter list, matched by name. Doubles with a
      // display unit are stored as document-formatted strings; any other value is stored raw. A
      // failing row is skipped.
      foreach (DataRow row1 in (InternalDataCollectionBase) this.BidDataHolder.DT.Rows)
      {
        try
        {
          List<ParameterInfo> source = row1["ParameterInfoList"] as List<ParameterInfo>;
          if (!CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) source))
          {
            foreach (ParameterInfo pi in exportedParameters)
            {
              if (pi != null && !GlobalConstantsBid.BidGroupingParameters.Contains(pi.Name))
              {
                ParameterInfo parameterInfo = source.Find((Predicate<ParameterInfo>) (x => x.Name == pi.Name));
                if (parameterInfo != null)
                {
                  if (parameterInfo.StorageType == StorageType.Double && MyUnit.HasDisplayUnitType(parameterInfo.UnitType))
                  {
                    string visibleValue = MyUnit.ConvertFromApiToVisibleStringValue(parameterInfo.ApiValueDouble, this.BidDataHolder.DocumentHolder.CurrentProjectDocument, parameterInfo.P);
                    TableBuilder.AddValue(row1, pi.Name, (object) visibleValue);
                  }
                  else
                    TableBuilder.AddValue(row1, pi.Name, (object) parameterInfo.Value);
                }
              }
            }
          }
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Collects cutting elements rows based on pair guids from the grid
    /// </summary>
    public List<DataGridViewRow> CollectCuttingElementRows()
    {
      try
      {
        // Uses every distinct pair guid in the grid. On an exception the result is null, unlike
        // CollectSelectedCuttingElementRows, which returns an empty list.
        List<string> pairGuids = this.dataGridView.GetDistinctPairGuids();
        return this.CollectCuttingElementRowsByPairGuids(pairGuids);
      }
      catch
      {
      }
      return (List<DataGridViewRow>) null;
    }

    /// <summary>
    /// Collects cutting elements rows based on pair guids from the selected rows
    /// </summary>
    public List<DataGridViewRow> CollectSelectedCuttingElementRows()
    {
      List<DataGridViewRow> gridViewRowList = new List<DataGridViewRow>();
      try
      {
        // An empty selection or an exception gives an empty list.
        List<DataGridViewRow> selectedRows = DgvUtils.GetSelectedRows(this.dataGridView);
        if (!CollectionUtils.IsNullOrEmpty<DataGridViewRow>((ICollection<DataGridViewRow>) selectedRows))
        {
          List<string> pairGuids = selectedRows.GetDistinctPairGuids();
          return this.CollectCuttingElementRowsByPairGuids(pairGuids);
        }
      }
      catch
      {
      }
      return gridViewRowList;
    }

    public List<DataGridViewRow> CollectCuttingElementRowsByPairGuids(
      List<string> pairGuids)
    {
      List<DataGridViewRow> gridViewRowList = new List<DataGridViewRow>();
      if (!CollectionUtils.IsNullOrEmpty<string>((ICollection<string>) pairGuids))
      {
        foreach (string guid in pairGuids)
        {
          // For each guid, the rows sharing it in the pair-guid column are gathered. At most one
          // row per guid is kept: the one whose element is a CuttingElement or
          // CombinedCuttingElement. Example: a guid with a host row and a cutting row gives only
          // the cutting row.
          List<DataGridViewRow> rowsByColumnsAndValue = this.dataGridView.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, guid);
          if (!CollectionUtils.IsNullOrEmpty<DataGridViewRow>((ICollection<DataGridViewRow>) rowsByColumnsAndValue))
          {
            DataGridViewRow interferenceElementRow = TableBuilderExtensions.GetInterferenceElementRow(rowsByColumnsAndValue, new List<Type>()
            {
              typeof (CuttingElement),
              typeof (CombinedCuttingElement)
            });
            if (interferenceElementRow != null)
              gridViewRowList.Add(interferenceElementRow);
          }
        }
      }
      return gridViewRowList;
    }

    internal void UpdateDataTableAfterInsert(List<ElementPair> updatedPairs)
    {
      if (CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) updatedPairs))
        return;
      for (int index = 0; index < updatedPairs.Count; ++index)
      {
        // Rows are matched to a pair through its guid in the pair-guid column; a pair has at most
        // a host row and a cutting row.
        List<DataRow> rowsByColumnsAndValue1 = this.BidDataHolder.DT.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, updatedPairs[index].PairGuid);
        if (!CollectionUtils.IsNullOrEmpty<DataRow>((ICollection<DataRow>) rowsByColumnsAndValue1))
        {
          // Deleted pairs, including deleted linked windows, lose all their rows. Rows that cannot
          // be removed are skipped.
          if (updatedPairs[index].PairStateType == ElementChangeType.Delete || updatedPairs[index].PairStateType == ElementChangeType.DeletedLinkedWindow)
          {
            foreach (DataRow row in rowsByColumnsAndValue1)
            {
              try
              {
                this.BidDataHolder.DT.Rows.Remove(row);
              }
              catch
              {
              }
            }
          }
          else
            UcBidDataCO.UpdatePairDataTableRows(updatedPairs[index], rowsByColumnsAndValue1);
        }
        else if (!CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) updatedPairs[index].SubElementPairs))
        {
          foreach (ElementPair subElementPair in updatedPairs[index].SubElementPairs)
          {
            List<DataRow> rowsByColumnsAndValue2 = this.BidDataHolder.DT.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, subElementPair.PairGuid);
            if (!CollectionUtils.IsNullOrEmpty<DataRow>((ICollection<DataRow>) rowsByColumnsAndValue2))
            {
              foreach (DataRow row in rowsByColumnsAndValue2)
              {
                try
                {
                  this.BidDataHolder.DT.Rows.Remove(row);
                }
                catch
                {
                }
              }
            }
          }
          if (!CollectionUtils.IsNullOrEmpty<DataRow>((ICollection<DataRow>) rowsByColumnsAndValue1))
            UcBidDataCO.UpdatePairDataTableRows(updatedPairs[index], rowsByColumnsAndValue1);
          else
            this.AddNewElementPairRowsForDataTable(updatedPairs[index]);
        }
        else if (updatedPairs[index].PairStateType != ElementChangeType.Delete)
          this.AddNewElementPairRowsForDataTable(updatedPairs[index]);
      }
      // Accepting changes commits the removals and additions, then the tree is rebuilt from the
      // updated table.
      this.BidDataHolder.DT.AcceptChanges();
      this.UpdateTree();
    }

    public void AddNewElementPairsRowsForDataTable(List<ElementPair> elementPairs)
    {
      // A null list adds nothing, but the table is still accepted and the tree rebuilt.
      elementPairs?.ForEach(new Action<ElementPair>(this.AddNewElementPairRowsForDataTable));
      this.BidDataHolder.DT.AcceptChanges();
      this.UpdateTree();
    }

    public void AddNewElementPairRowsForDataTable(ElementPair elementPair)
    {
      // Adds up to two rows, host then cutting element. Both share the pair guid but each gets its
      // own random "COPseudoUID", the key the edit methods use to update the main table. A null
      // info skips that row.
      ElementInfoCS hostElementInfo = ElementPairUtils.GetPairsHostElementInfo(elementPair);
      if (hostElementInfo != null)
      {
        DataRow row = this.BidDataHolder.DT.NewRow();
        row["COPseudoUID"] = (object) Guid.NewGuid().ToString();
        row[GlobalParametersOpenings.ColumnName_PairGuid] = (object) elementPair.PairGuid;
        TableBuilder.AddBidGroupingValuesToRow(hostElementInfo, ref row);
        TableBuilder.AddMissingValues(this.BidDataHolder.SelectedParameters, row);
        row["AGAElementHid"] = (object) hostElementInfo;
        this.BidDataHolder.DT.Rows.Add(row);
      }
      ElementInfoCS cuttingElementInfo = ElementPairUtils.GetPairsCuttingElementInfo(elementPair);
      if (cuttingElementInfo == null)
        return;
      DataRow row1 = this.BidDataHolder.DT.NewRow();
      row1["COPseudoUID"] = (object) Guid.NewGuid().ToString();
      row1[GlobalParametersOpenings.ColumnName_PairGuid] = (object) elementPair.PairGuid;
      TableBuilder.AddBidGroupingValuesToRow(cuttingElementInfo, ref row1);
      TableBuilder.AddMissingValues(this.BidDataHolder.SelectedParameters, row1);
      // Opening data columns are filled only for cutting elements that are valid or structural
      // openings and not windows or doors. General data comes first, then modify data, then the
      // refill from the opening itself.
      if (!ElementPair.IsWindowDoor(cuttingElementInfo.Element) && (GlobalParametersOpenings.IsAnyValidOpening(cuttingElementInfo.Element) || cuttingElementInfo.Element.IsStructuralOpening()))
      {
        TableBuilderExtensions.FillGeneralOpeningsData(this._coData.CoCore.DocH.CurrentProjectDocument, row1, elementPair);
        TableBuilderExtensions.FillModifyOpeningData(this._coData.CoCore.DocH.CurrentProjectDocument, row1, elementPair);
        TableBuilderExtensions.RefillModifyOpeningsDataByOpening(row1, elementPair);
      }
      row1["AGAElementHid"] = (object) cuttingElementInfo;
      this.BidDataHolder.DT.Rows.Add(row1);
    }

    private static void UpdatePairDataTableRows(ElementPair updatedPair, List<DataRow> pairRows)
    {
      if (updatedPair.PairStateType == ElementChangeType.Delete && updatedPair.PairStateType == ElementChangeType.DeletedLinkedWindow)
        return;
      // Both the cutting row and the host row must be found; if either is missing, the rows are
      // left as they are.
      DataRow cuttingElementRow = TableBuilderExtensions.GetInterferenceElementRow(pairRows, new List<Type>()
      {
        typeof (CuttingElement),
        typeof (CombinedCuttingElement)
      });
      DataRow hostElementRow = TableBuilderExtensions.GetInterferenceElementRow(pairRows, new List<Type>()
      {
        typeof (HostElement)
      });
      if (cuttingElementRow == null || hostElementRow == null)
        return;
      // The host row keeps its ElementInfoCS but now points to the updated pair.
      ElementInfoCS hostElementInfo = BidDataUtils.GetElementInfoFromDataGridRow(hostElementRow, (Document) null, false);
      hostElementInfo.AdditionalData = updatedPair;
      hostElementRow["AGAElementHid"] = (object) hostElementInfo;
      // The cutting row gets a fresh ElementInfoCS built from the pair's element. Its
      // AdditionalElement is the CuttingElement, which ColorCells relies on to treat it as an
      // opening row.
      ElementInfoCS cuttingElementInfo = new ElementInfoCS(updatedPair.oElement, true);
      cuttingElementInfo.AdditionalData = updatedPair;
      cuttingElementInfo.AdditionalElement = updatedPair.CuttingElement;
      TableBuilder.AddBidGroupingValuesToRow(cuttingElementInfo, ref cuttingElementRow);
      // Read parameters are refilled from the default initial opening parameter set, then the
      // opening-specific columns are refilled from the pair.
      TableBuilder.RefillReadParametersForDataRow(cuttingElementRow, cuttingElementInfo, GlobalParametersOpenings.DefaultInitialOpeningsParameters());
      TableBuilderExtensions.RefillModifyOpeningsDataByOpening(cuttingElementRow, updatedPair);
      cuttingElementRow["AGAElementHid"] = (object) cuttingElementInfo;
    }

    public ElementPair RefillElementPairValuesByDataGridRow(
      DataGridViewRow cuttingElementRow,
      ElementInfoCS elementInfo)
    {
      try
      {
        // Returns null when the row's info carries no ElementPair, or when copying or collecting
        // throws.
        if (elementInfo.AdditionalData is ElementPair elementPair)
        {
          this.RefillElementPairValuesByDataGridRow(cuttingElementRow, elementPair);
          this.CollectExportParameters(cuttingElementRow, elementInfo, elementPair);
          return elementPair;
        }
      }
      catch
      {
      }
      return (ElementPair) null;
    }

    private void CollectExportParameters(
      DataGridViewRow cuttingElementRow,
      ElementInfoCS elementInfo,
      ElementPair pair)
    {
      // A null row or info skips all collection, including grouping fields.
      if (cuttingElementRow == null || elementInfo == null)
        return;
      pair.CuttingElement.CollectAdditionalParametersWhichStartWith();
      pair.CollectApprovalParameters();
      pair.CuttingElement.CollectBidGroupingParameters(elementInfo);
      // When the user selected parameters, ExportParameters is rebuilt from the row's matching
      // parameters. Doubles are refreshed from the cutting element's current parameter value, and
      // every exported entry is marked Virtual.
      if (!CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) this.BidDataHolder.SelectedParameters))
      {
        pair.CuttingElement.ExportParameters = new List<ParameterInfo>();
        List<ParameterInfo> source = cuttingElementRow.Cells["ParameterInfoList"].Value as List<ParameterInfo>;
        foreach (ParameterInfo selectedParameter in this.BidDataHolder.SelectedParameters)
        {
          ParameterInfo itemToCheck = source?.Find((Predicate<ParameterInfo>) (p => selectedParameter.IsEqual(p)));
          if (itemToCheck != null)
          {
            if (itemToCheck.StorageType == StorageType.Double)
            {
              Parameter parameter = ParameterInfo.GetParameter(pair.CuttingElement.oElement, itemToCheck);
              if (parameter != null)
                itemToCheck.ApiValueDouble = parameter.GetParameterValueAsDoubleNotNullable();
            }
            itemToCheck.Virtual = true;
            pair.CuttingElement.ExportParameters.Add(itemToCheck);
          }
        }
      }
      // Grouping fields are appended using the cached predefined infos. Each gets the row's cell
      // text, or an empty string for DBNull or a missing column.
      if (CollectionUtils.IsNullOrEmpty<string>((ICollection<string>) this.GroupFields))
        return;
      if (pair.CuttingElement.ExportParameters == null)
        pair.CuttingElement.ExportParameters = new List<ParameterInfo>();
      if (CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) this.BidDataHolder.BidDataPredefinedParameters))
        this.BidDataHolder.BidDataPredefinedParameters = BidDataBidGroupingConstants.GetBidGroupingParameterInfos(this.BidDataHolder.AddBidGoupingParameters);
      foreach (string groupField in this.GroupFields)
      {
        ParameterInfo parameterInfo = this.BidDataHolder.BidDataPredefinedParameters.Find((Predicate<ParameterInfo>) (pI => pI.Name == groupField));
        if (parameterInfo != null)
        {
          parameterInfo.Value = "";
          try
          {
            if (!(cuttingElementRow.Cells[groupField].Value is DBNull))
              parameterInfo.Value = cuttingElementRow.Cells[groupField].Value.ToString();
          }
          catch
          {
          }
          pair.CuttingElement.ExportParameters.Add(parameterInfo);
        }
      }
    }

    public void RefillElementPairValuesByDataGridRow(
      DataGridViewRow cuttingElementRow,
      ElementPair pair)
    {
      try
      {
        // Each pair property is set only when the grid shows its column. Lengths are converted
        // from display text to internal units, and enum values are replaced only when the text
        // parses. An exception stops the rest quietly, so properties set before it stay changed.
        if (pair == null)
          return;
        if (this.dataGridView.Columns.Contains("globalCaptionCutOffset"))
          pair.CutOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionCutOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionDepthOffset"))
          pair.DepthOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionDepthOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalTopCutOffset"))
          pair.AdditionalTopCutOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionAdditionalTopCutOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalBottomCutOffset"))
          pair.AdditionalBottomCutOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionAdditionalBottomCutOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionMarking"))
          pair.MarkingValue = DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionMarking");
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningShape"))
        {
          OpeningShape result = pair.CurrentElementForm;
          if (GlobalParametersOpenings.EnumTryParse<OpeningShape>(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningShape"), out result))
            pair.CurrentElementForm = result;
        }
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningDimensionsType"))
        {
          OpeningSizeType result = pair.OpeningDimensionsType;
          if (GlobalParametersOpenings.EnumTryParse<OpeningSizeType>(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningDimensionsType"), out result))
            pair.OpeningDimensionsType = result;
        }
        if (this.dataGridView.Columns.Contains("globalCaptionDiameterConstant"))
          pair.OpeningDiameterConst = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionDiameterConstant"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningWidth"))
          pair.OpeningWidthConst = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningWidth"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningHeight"))
          pair.OpeningHeightConst = MyUnit.ConvertLengthToApiFromVisibleStringValue(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningHeight"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalElevationCalculationType"))
        {
          CalculationSystem result = pair.ElevationSystem;
          if (GlobalParametersOpenings.EnumTryParse<CalculationSystem>(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalElevationCalculationType"), out result))
            pair.ElevationSystem = result;
        }
        if (!this.dataGridView.Columns.Contains("globalElevationCalculationPosition"))
          return;
        CalculationType result1 = pair.ElevationPosition;
        if (GlobalParametersOpenings.EnumTryParse<CalculationType>(DgvUtils.GetRowValue<string>(cuttingElementRow, "globalElevationCalculationPosition"), out result1))
          pair.ElevationPosition = result1;
      }
      catch
      {
      }
    }

    public ElementPair RefillElementPairValuesByDataGridRow(
      DataRow cuttingElementRow,
      ElementInfoCS elementInfo)
    {
      try
      {
        if (elementInfo.AdditionalData is ElementPair elementPair)
        {
          // Same as the grid-row overload, but the values come from a bound DataRow.
          this.RefillElementPairValuesByDataGridRow(cuttingElementRow, elementPair);
          this.CollectExportParameters(cuttingElementRow, elementInfo, elementPair);
          return elementPair;
        }
      }
      catch
      {
      }
      return (ElementPair) null;
    }

    public void RefillElementPairValuesByDataGridRow(
      DataRow cuttingElementRow,
      ElementPair pair)
    {
      try
      {
        if (pair == null)
          return;
        // Reads from the DataRow, but the column checks still ask the grid, so a column shown in
        // the grid and missing from the row makes the read fail and stops the copy there.
        if (this.dataGridView.Columns.Contains("globalCaptionCutOffset"))
          pair.CutOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionCutOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionDepthOffset"))
          pair.DepthOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionDepthOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalTopCutOffset"))
          pair.AdditionalTopCutOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionAdditionalTopCutOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionAdditionalBottomCutOffset"))
          pair.AdditionalBottomCutOffset = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionAdditionalBottomCutOffset"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionMarking"))
          pair.MarkingValue = DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionMarking");
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningShape"))
        {
          OpeningShape result = pair.CurrentElementForm;
          if (GlobalParametersOpenings.EnumTryParse<OpeningShape>(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningShape"), out result))
            pair.CurrentElementForm = result;
        }
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningDimensionsType"))
        {
          OpeningSizeType result = pair.OpeningDimensionsType;
          if (GlobalParametersOpenings.EnumTryParse<OpeningSizeType>(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningDimensionsType"), out result))
            pair.OpeningDimensionsType = result;
        }
        if (this.dataGridView.Columns.Contains("globalCaptionDiameterConstant"))
          pair.OpeningDiameterConst = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionDiameterConstant"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningWidth"))
          pair.OpeningWidthConst = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningWidth"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalCaptionOpeningHeight"))
          pair.OpeningHeightConst = MyUnit.ConvertLengthToApiFromVisibleStringValue(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalCaptionOpeningHeight"), this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (this.dataGridView.Columns.Contains("globalElevationCalculationType"))
        {
          CalculationSystem result = pair.ElevationSystem;
          if (GlobalParametersOpenings.EnumTryParse<CalculationSystem>(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalElevationCalculationType"), out result))
            pair.ElevationSystem = result;
        }
        if (!this.dataGridView.Columns.Contains("globalElevationCalculationPosition"))
          return;
        CalculationType result1 = pair.ElevationPosition;
        if (GlobalParametersOpenings.EnumTryParse<CalculationType>(DtUtilities.GetRowValue<string>(cuttingElementRow, "globalElevationCalculationPosition"), out result1))
          pair.ElevationPosition = result1;
      }
      catch
      {
      }
    }

    private void CollectExportParameters(
      DataRow cuttingElementRow,
      ElementInfoCS elementInfo,
      ElementPair pair)
    {
      if (cuttingElementRow != null && elementInfo != null)
      {
        pair.CuttingElement.CollectAdditionalParametersWhichStartWith();
        pair.CollectApprovalParameters();
        pair.CuttingElement.CollectBidGroupingParameters(elementInfo);
        if (!CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) this.BidDataHolder.SelectedParameters))
        {
          pair.CuttingElement.ExportParameters = new List<ParameterInfo>();
          // Unlike the grid-row version, a missing or empty parameter list leaves ExportParameters
          // empty. Doubles are read from the pair's own element here.
          if (cuttingElementRow["ParameterInfoList"] is List<ParameterInfo> source && !CollectionUtils.IsNullOrEmptyIList((IList) source))
          {
            foreach (ParameterInfo selectedParameter in this.BidDataHolder.SelectedParameters)
            {
              ParameterInfo itemToCheck = source.Find((Predicate<ParameterInfo>) (p => selectedParameter.IsEqual(p)));
              if (itemToCheck != null)
              {
                if (itemToCheck.StorageType == StorageType.Double)
                {
                  Parameter parameter = ParameterInfo.GetParameter(pair.oElement, itemToCheck);
                  if (parameter != null)
                    itemToCheck.ApiValueDouble = parameter.GetParameterValueAsDoubleNotNullable();
                }
                itemToCheck.Virtual = true;
                pair.CuttingElement.ExportParameters.Add(itemToCheck);
              }
            }
          }
        }
      }
      // Grouping fields are added even when the row or info was null, using the same cached
      // predefined infos.
      if (!CollectionUtils.IsNullOrEmpty<string>((ICollection<string>) this.GroupFields))
      {
        if (CollectionUtils.IsNullOrEmpty<ParameterInfo>((ICollection<ParameterInfo>) this.BidDataHolder.BidDataPredefinedParameters))
          this.BidDataHolder.BidDataPredefinedParameters = BidDataBidGroupingConstants.GetBidGroupingParameterInfos(this.BidDataHolder.AddBidGoupingParameters);
        foreach (string groupField in this.GroupFields)
        {
          ParameterInfo parameterInfo = this.BidDataHolder.BidDataPredefinedParameters.Find((Predicate<ParameterInfo>) (pI => pI.Name == groupField));
          if (parameterInfo != null)
          {
            parameterInfo.Value = "";
            try
            {
              if (!(cuttingElementRow[groupField] is DBNull))
                parameterInfo.Value = cuttingElementRow[groupField].ToString();
            }
            catch
            {
            }
            pair.CuttingElement.ExportParameters.Add(parameterInfo);
          }
        }
      }
      if (pair.oElement == null)
        return;
      // Identity-data parameters returned by GetParametersInGroupWhichStartWith are also exported,
      // unless an export entry already has that name or the name is one of the reserved dimension
      // names.
      List<Parameter> parametersInGroupWhichStartWith = pair.oElement.GetParametersInGroupWhichStartWith(GroupTypeId.IdentityData);
      if (CollectionUtils.IsNullOrEmptyIList((IList) parametersInGroupWhichStartWith))
        return;
      List<string> reservedDimensionsNames = GlobalParametersOpenings.GetReservedDimensionsNames();
      foreach (Parameter p in parametersInGroupWhichStartWith)
      {
        if (pair.CuttingElement.ExportParameters.All<ParameterInfo>((Func<ParameterInfo, bool>) (x => x.Name != p.Definition.Name)) && reservedDimensionsNames.All<string>((Func<string, bool>) (x => x != p.Definition.Name)))
        {
          ParameterInfo parameterInfo = new ParameterInfo(p, true);
          pair.CuttingElement.ExportParameters.Add(parameterInfo);
        }
      }
    }

    public override void buttonConfigureGrouping_Click(object sender, EventArgs e)
    {
      List<Field> fields = (List<Field>) null;
      // Extra visible opening columns that the grid shows are offered as groupable fields under
      // "Selected Parameters". With none, null is passed and only the standard fields are offered.
      if (this.BidDataHolder != null && !CollectionUtils.IsNullOrEmptyIList((IList) this.BidDataHolder.AdditionalVisibleColumns))
      {
        fields = new List<Field>();
        foreach (string additionalVisibleColumn in this.BidDataHolder.AdditionalVisibleColumns)
        {
          if (this.dataGridView.Columns.Contains(additionalVisibleColumn))
          {
            fields.Add(new Field()
            {
              Caption = Ac.Mui.Localization.GetString(additionalVisibleColumn),
              Name = additionalVisibleColumn,
              mlCode = additionalVisibleColumn,
              GroupCollection = new List<string>()
              {
                "Selected Parameters"
              }
            });
          }
        }
      }
      // If the grouping dialog is not confirmed, the filter and sort state is left untouched.
      if (!FormContentController.InvokeGroupingSelection(((Control) sender).Text, fields, false))
        return;
      // UI state and the visible elements are saved before the tree rebuild and restored after it,
      // so filters survive regrouping. AfterConfigure runs before the UI data is written back.
      this.FilterAndSortControl.CollectUiData();
      this.FilterAndSortControl.TemporaryStoreVisibleElements();
      this.UpdateTree();
      this.FilterAndSortControl.TemporaryRestoreSeenElements();
      if (this.AfterConfigure != null)
        this.AfterConfigure(sender, e);
      this.FilterAndSortControl.SetUiData();
    }

    internal void DeleletePairsFromDataTableAfterInsert(
      List<ElementPair> inserted)
    {
      if (CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) inserted))
        return;
      // The table is accepted and the tree rebuilt only if at least one row was actually removed.
      bool flag = false;
      for (int index = 0; index < inserted.Count; ++index)
      {
        List<DataRow> rowsByColumnsAndValue = this.BidDataHolder.DT.FindRowsByColumnsAndValue(GlobalParametersOpenings.ColumnName_PairGuid, inserted[index].PairGuid);
        if (!CollectionUtils.IsNullOrEmpty<DataRow>((ICollection<DataRow>) rowsByColumnsAndValue))
        {
          foreach (DataRow row in rowsByColumnsAndValue)
          {
            try
            {
              this.BidDataHolder.DT.Rows.Remove(row);
              flag = true;
            }
            catch
            {
            }
          }
        }
      }
      if (!flag)
        return;
      this.BidDataHolder.DT.AcceptChanges();
      this.UpdateTree();
    }

    public void menuItemDeleteOpeningRows_Click(object sender, EventArgs e)
    {
      // The whole deletion runs through TaskExecutor in the modeless domain.
      TaskExecutor.ExecuteTaskModalOrModless((Action) (() => this.menuItemDeleteOpeningRows_ClickTask(sender, e)), this.ModelessDomainName);
    }

    private void menuItemDeleteOpeningRows_ClickTask(object sender, EventArgs e)
    {
      // With no selected rows, the progress display is hidden and no transaction starts.
      if (this.dataGridView.SelectedRows.Count <= 0)
      {
        ProgressUtilities.Hide();
        return;
      }
      try
      {
        this.StartTransaction(sender.ToString());
        if (this.BeforeDelete != null)
          this.BeforeDelete(sender, e);
        // The bound rows are gathered before any deletion, so the loop below works on a fixed list
        // while rows are being deleted.
        List<DataRow> dataRowList = new List<DataRow>(this.dataGridView.SelectedRows.Count);
        ElementSet elements = new ElementSet();
        foreach (DataGridViewRow selectedRow in (IEnumerable) this.dataGridView.SelectedRows)
        {
          dataRowList.Add(((DataRowView) selectedRow.DataBoundItem).Row);
          // Revit elements to delete are taken only from rows whose grid has the "AGAElementHid"
          // column.
          if (selectedRow.DataGridView.Columns.Contains("AGAElementHid"))
            this.ExtractElementForDelete(elements, selectedRow);
        }
        DataTable dataSource = (DataTable) this.dataGridView.DataSource;
        Progress.Show(Ac.Mui.Localization.GetString("messageBoxCaptionDeletingElements"), true);
        Progress.ProgressMargue();
        // Both counts equal the number of selected rows and do not change in the loop, so every
        // progress comment shows the same pair of numbers.
        int count1 = dataRowList.Count;
        int count2 = dataRowList.Count;
        for (int index = 0; index < dataRowList.Count; ++index)
        {
          Progress.SetComment(string.Format(Ac.Mui.Localization.GetString("messageDeletingElement"), (object) count1.ToString(), (object) count2));
          // Each displayed row is deleted together with its tree row from _newOldRows. A row
          // missing from the map makes the indexer throw, which skips the remaining deletions, the
          // element deletion and the commit.
          DataRow dataRow = this._newOldRows[dataRowList[index]];
          this._newOldRows.Remove(dataRowList[index]);
          dataRow.Delete();
          dataRowList[index].Delete();
          // AfterDelete is raised after the last row here, and again in the finally block.
          if (count1 - 1 == index && this.AfterDelete != null && this.AfterDelete != null)
            this.AfterDelete(sender, e);
        }
        if (elements != null && elements.Size > 0)
        {
          // Revit elements are deleted after the rows, narrowed first by FilterElementsForDelete
          // when that callback is set.
          if (this.BidDataHolder.FilterElementsForDelete != null)
            elements = this.BidDataHolder.FilterElementsForDelete(elements);
          this.DeleteElements(elements);
        }
        if (this.AfterDeletedAllOfSelected != null)
          this.AfterDeletedAllOfSelected(sender, e);
        ProgressUtilities.Hide();
        this.UpdateTree();
        this.EndTransaction(false, false);
      }
      catch
      {
      }
      finally
      {
        this.EndTransaction(true, false);
        if (this.AfterDelete != null)
          this.AfterDelete(sender, e);
      }
      ProgressUtilities.Hide();
    }

    public override void menuItemChangeValue_ClickTask(object sender, EventArgs e)
    {
      // The first selected column decides the behaviour. Columns that are not opening columns use
      // the base change-value command.
      List<DataGridViewColumn> selectedColumns = this.dataGridView.GetSelectedColumns();
      if (selectedColumns == null || selectedColumns.Count <= 0)
        return;
      string columnName = selectedColumns[0].Name;
      if (string.IsNullOrWhiteSpace(columnName) || !Enumerable.Contains<string>((IEnumerable<string>) GlobalParametersOpenings.AdditionalHtmlOpeningColumns(), columnName))
      {
        base.menuItemChangeValue_ClickTask(sender, e);
      }
      else
      {
        // Shape and elevation columns reuse the double-click dialogs; that handler reads the
        // selected cell and ignores the null arguments.
        if (columnName == "globalCaptionOpeningShape" || columnName == "globalElevationCalculationType" || columnName == "globalElevationCalculationPosition")
        {
          this.dataGridView_CellDoubleClick(sender, (DataGridViewCellEventArgs) null);
        }
        else
        {
          // ExecuteUpdater is turned off for the whole edit and restored after the finally block.
          this.ExecuteUpdater = false;
          try
          {
            // One cutting-element row per selected pair, so a pair selected through both its host
            // and cutting rows is changed once.
            List<DataGridViewRow> cuttingElementRows = this.CollectSelectedCuttingElementRows();
            if (!CollectionUtils.IsNullOrEmpty<DataGridViewRow>((ICollection<DataGridViewRow>) cuttingElementRows))
            {
              // Marking is asked for as text; every other column here is asked for as a length in
              // the document's units.
              FormGetValue formGetValue = new FormGetValue(Ac.Mui.Localization.GetString("ChangeValueForm"), this.dataGridView.SelectedCells[0], columnName == "globalCaptionMarking" ? StorageType.String : StorageType.Double, this.DocumentHolder.CurrentProjectDocument.GetUnits(), columnName == "globalCaptionMarking" ? SpecTypeId.String.Text : SpecTypeId.Length);
              if (((System.Windows.Forms.Form) formGetValue).ShowDialog() == DialogResult.OK)
              {
                // Disarms CellValueChanged so that the cell writes below do not start a second
                // document update.
                this.AllowCellValueChanged = false;
                // A grid sender, whose text contains "datagrid", gets the localised transaction
                // name; a menu sender gives its own text.
                this.StartTransaction(!sender.ToString().ToLower().Contains("datagrid") ? sender.ToString() : Ac.Mui.Localization.GetString("ChangeValueForm"));
                List<ElementPair> updatedPairs = new List<ElementPair>();
                foreach (DataGridViewRow dgvRow in cuttingElementRows)
                {
                  try
                  {
                    // The returned display string goes back into the cell, the main table and the
                    // tree row, so all three show the normalised value.
                    string openingValueByDgvRownAndColumnName = this.SetOpeningValueByDgvRownAndColumnName(dgvRow, columnName, formGetValue.ReturnValueObject, ref updatedPairs);
                    dgvRow.Cells[columnName].Value = (object) openingValueByDgvRownAndColumnName;
                    BidDataUtils.UpdateValueInDataTableAndTreeRowsCollection(this.BidDataHolder.DT, dgvRow, columnName, (object) openingValueByDgvRownAndColumnName, ref this._newOldRows);
                  }
                  catch
                  {
                  }
                }
                if (sender.ToString().ToLower().Contains("datagrid"))
                {
                  try
                  {
                    (sender as DataGridView).EndEdit();
                  }
                  catch
                  {
                  }
                }
                if (!CollectionUtils.IsNullOrEmpty<ElementPair>((ICollection<ElementPair>) updatedPairs))
                {
                  this._coData.UpdateInsertedElementPairs(updatedPairs);
                  ElementPairCollection.SaveElementPairsWithUpdateExisting(this.BidDataHolder.DocumentHolder.CurrentProjectDocument, updatedPairs);
                }
                this.EndTransaction(false, false);
              }
            }
          }
          catch (Exception ex)
          {
          }
          finally
          {
            this.EndTransaction(true, false);
          }
          this.AllowCellValueChanged = true;
          this.ExecuteUpdater = true;
        }
      }
    }

    private string SetOpeningValueByDgvRownAndColumnName(
      DataGridViewRow dgvRow,
      string columnName,
      object value,
      ref List<ElementPair> updatedPairs)
    {
      // A null list is replaced, so callers may pass null by reference.
      if (updatedPairs == null)
        updatedPairs = new List<ElementPair>();
      ElementInfoCS elementInfoFromDataGridRow = BidDataUtils.GetElementInfoFromDataGridRow(dgvRow, (Document) null, false);
      ElementPair additionalData = elementInfoFromDataGridRow.AdditionalData as ElementPair;
      string str = string.Empty;
      // The marking is taken with an as-cast, so a value that is not a string gives null. Only
      // opening rows get the pair updated and the marking assigned in the model.
      if (columnName == "globalCaptionMarking")
      {
        str = value as string;
        if (CommonOpening.IsOpening(elementInfoFromDataGridRow))
        {
          additionalData.MarkingValue = str;
          additionalData.AssignMarkingValue(this.BidDataHolder.DocumentHolder.UiApp);
          updatedPairs.Add(additionalData);
        }
      }
      else
      {
        // The value is cast to string and converted to internal units. Only the four offset
        // columns update the pair and apply the change; diameter, width and height come back only
        // as a normalised display string.
        double num1 = MyUnit.ConvertLengthToApiFromVisibleStringValue((string) value, this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
        if (CommonOpening.IsOpening(elementInfoFromDataGridRow))
        {
          switch (columnName)
          {
            case "globalCaptionCutOffset":
              additionalData.CutOffset = num1;
              additionalData.SetCutOffset();
              updatedPairs.Add(additionalData);
              break;
            case "globalCaptionDepthOffset":
              additionalData.DepthOffset = num1;
              additionalData.SetDepthOffset();
              updatedPairs.Add(additionalData);
              break;
            case "globalCaptionAdditionalTopCutOffset":
              additionalData.AdditionalTopCutOffset = num1;
              additionalData.SetAdditionalTopCutOffset();
              updatedPairs.Add(additionalData);
              break;
            case "globalCaptionAdditionalBottomCutOffset":
              additionalData.AdditionalBottomCutOffset = num1;
              additionalData.SetAdditionalBottomCutOffser();
              updatedPairs.Add(additionalData);
              break;
          }
        }
        // The returned text is the same length reformatted in the document's display units.
        // Example: "300" in millimetres is converted to internal units and back to the document's
        // format for 300 mm.
        str = MyUnit.ConvertLengthFromApiToVisibleStringValue(num1, this.BidDataHolder.DocumentHolder.CurrentProjectDocument);
      }
      return str;
    }

    private void menuItemDeleteStructuralOpeningRows_ClickTask(
      object sender,
      EventArgs e)
    {
      // Same flow as menuItemDeleteOpeningRows_ClickTask, except that the Revit elements come from
      // the pairs' oElement values and no FilterElementsForDelete is applied.
      if (this.dataGridView.SelectedRows.Count <= 0)
      {
        ProgressUtilities.Hide();
      }
      else
      {
        try
        {
          this.StartTransaction(sender.ToString());
          if (this.BeforeDelete != null)
            this.BeforeDelete(sender, e);
          List<DataRow> dataRowList = new List<DataRow>(this.dataGridView.SelectedRows.Count);
          List<DataGridViewRow> rows = new List<DataGridViewRow>();
          foreach (DataGridViewRow selectedRow in (IEnumerable) this.dataGridView.SelectedRows)
          {
            rows.Add(selectedRow);
            dataRowList.Add(((DataRowView) selectedRow.DataBoundItem).Row);
          }
          ElementSet elementSet = new ElementSet();
          // Pairs are extracted from the selected grid rows, and each pair's element is added to
          // the delete set.
          List<ElementPair> elementPairs = TableBuilderExtensions.ExtractElementPairs(rows);
          if (!CollectionUtils.IsNullOrEmptyIList((IList) elementPairs))
          {
            foreach (ElementPair elementPair in elementPairs)
              elementSet.Insert(elementPair.oElement);
          }
          DataTable dataSource = (DataTable) this.dataGridView.DataSource;
          Progress.Show(Ac.Mui.Localization.GetString("messageBoxCaptionDeletingElements"), true);
          Progress.ProgressMargue();
          int count1 = dataRowList.Count;
          int count2 = dataRowList.Count;
          for (int index = 0; index < dataRowList.Count; ++index)
          {
            Progress.SetComment(string.Format(Ac.Mui.Localization.GetString("messageDeletingElement"), (object) count1.ToString(), (object) count2));
            // As in the opening delete, a row missing from _newOldRows throws and skips the
            // remaining deletions and the commit.
            DataRow dataRow = this._newOldRows[dataRowList[index]];
            this._newOldRows.Remove(dataRowList[index]);
            dataRow.Delete();
            dataRowList[index].Delete();
            if (count1 - 1 == index && this.AfterDelete != null && this.AfterDelete != null)
              this.AfterDelete(sender, e);
          }
          if (elementSet != null && elementSet.Size > 0)
            this.DeleteElements(elementSet);
          if (this.AfterDeletedAllOfSelected != null)
            this.AfterDeletedAllOfSelected(sender, e);
          ProgressUtilities.Hide();
          this.UpdateTree();
          this.EndTransaction(false, false);
        }
        catch
        {
        }
        finally
        {
          this.EndTransaction(true, false);
          if (this.AfterDelete != null)
            this.AfterDelete(sender, e);
        }
        ProgressUtilities.Hide();
      }
    }
  }
}
