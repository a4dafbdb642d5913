/*
 * Builds and drives an element grid for a Revit project. UpdateTree groups the rows of
 * BidDataHolder.DT into the tree and records each node's rows in TreeRows. ShowNode copies the
 * rows under the selected node into a clone of the table, filters and binds it, then sets column
 * visibility, captions, sort and cell colours. _newOldRows links each shown copy to its source
 * row, so edits and deletes reach DT as well as the model. Model changes run through TaskExecutor
 * inside the single _transaction: committed in a try, with a rollback call in the finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.ElementExtentions;
using EvmeVik.ElementUtils;
using EvmeVik.Revit.Extentions.BIDGUI.BidDataFormInfoPersistance;
using EvmeVik.Revit.Extentions.BIDGUI.CommandManager;
using EvmeVik.Revit.Extentions.BIDGUI.CommandsController;
using EvmeVik.Revit.Extentions.BIDGUI.ElementViewController;
using EvmeVik.Revit.Extentions.BIDGUI.Utils;
using EvmeVik.Revit.Extentions.Utilities;

namespace EvmeVik.Revit.Extentions.BIDGUI.UserControls
{
    /// <summary>
    /// The element grid: a tree on the left groups the elements of BidDataHolder by the grouping
    /// fields (or by ITreeViewController), the grid on the right shows the rows of the selected
    /// node with their parameters, which can be edited. Below are the buttons to choose categories,
    /// parameters and grouping, and OK and Cancel.
    /// </summary>
    public class UcBidData : UserControl
    {
        public TableLayoutPanel tableLayoutPanelMainControl;
        public TableLayoutPanel tableLayoutPanelDynamic;
        public Panel panelMenu;
        public SplitContainer splitContainerTreeAndDataGridView;
        public TreeView treeView;
        public DataGridView dataGridView;
        public Button ButtonSelectCategories;
        public Button buttonSelectParameters;
        public Button buttonConfigureGrouping;
        public Button buttonOK;
        public Button ButtonCancel;

        /// <summary>
        /// Shown grid row to the table row it was copied from.
        /// </summary>
        public Dictionary<DataRow, DataRow> _newOldRows = new Dictionary<DataRow, DataRow>();

        /// <summary>
        /// Created in InitializeCommandsManager, where it adds the select and show commands to
        /// CommandsController.
        /// </summary>
        public ElementViewControl _elementViewControl;

        /// <summary>
        /// When false, ColorCells leaves the cells as they are.
        /// </summary>
        protected bool performColoring = true;

        /// <summary>
        /// Plain delegate fields, not events, so the host can replace them with = as well as add
        /// with +=. DeleteSelectedRows raises the three delete hooks, and the configuration buttons
        /// raise AfterConfigure.
        /// </summary>
        public EventHandler BeforeDelete;
        public EventHandler AfterDelete;
        public EventHandler AfterDeletedAllOfSelected;
        public EventHandler AfterConfigure;

        /// <summary>
        /// Raised by the OK and Cancel buttons only; closing or saving is left to the handlers.
        /// </summary>
        public event EventHandler OKClick;
        public event EventHandler CancelClick;

        /// <summary>
        /// The one transaction handle; each StartTransaction replaces it, and EndTransaction acts
        /// on the latest.
        /// </summary>
        private Transaction _transaction;
        /// <summary>
        /// Limits ShowNode to these elements; ShowOnly sets it, and selecting a tree node clears
        /// it.
        /// </summary>
        private List<ElementInfoCS> _viewOnlyElements;
        private CheckBox _checkBoxSectionBox;
        private string _sectionBoxDomainName;

        /// <summary>
        /// InitializeComponent creates FilterAndSortControl, which ShowNode uses. GroupFields
        /// starts empty, so until grouping is loaded UpdateTree puts every row directly under the
        /// root.
        /// </summary>
        public UcBidData()
        {
            BidDataHolder = new BidData();
            TreeRows = new Dictionary<TreeNode, List<DataRow>>();
            GroupFields = new List<string>();
            ExecuteUpdater = true;
            InitializeComponent();
        }

        /// <summary>
        /// While its DT is null, UpdateTree builds only a root and ShowNode unbinds the grid.
        /// </summary>
        public BidData BidDataHolder { get; set; }

        public BidDataCommandsController CommandsController { get; set; }

        public FormContentController FormContentController { get; set; }

        public FilterAndSortControl FilterAndSortControl { get; private set; }

        /// <summary>
        /// Must be set before InitializeCommandsManager, because ElementViewControl receives its
        /// value at that moment.
        /// </summary>
        public DocumentContainer DocumentHolder { get; set; }

        /// <summary>
        /// When set, FillTree receives the whole table rather than the filtered row list, and
        /// GroupFields no longer shapes the tree.
        /// </summary>
        public ITreeViewController ITreeViewController { get; set; }

        /// <summary>
        /// The fields the tree groups by, outermost first.
        /// </summary>
        public List<string> GroupFields { get; set; }

        /// <summary>
        /// Tree node to the table rows it holds.
        /// </summary>
        public Dictionary<TreeNode, List<DataRow>> TreeRows { get; set; }

        /// <summary>
        /// Null or empty gives the localized "All elements" caption.
        /// </summary>
        public string TreeViewRootName { get; set; }

        public bool AllowMultiCategory { get; set; }

        /// <summary>
        /// Set when the user starts editing a cell; a value change writes to the model only then.
        /// </summary>
        public bool AllowCellValueChanged { get; set; }

        /// <summary>
        /// Whether the tool's updater may run while the grid changes the model.
        /// </summary>
        public bool ExecuteUpdater { get; set; }

        /// <summary>
        /// The domain passed to TaskExecutor for edits and deletes.
        /// </summary>
        public string ModelessDomainName { get; set; }

        public string LibraryLocation { get; set; }

        public DataGridView DGV
        {
            get { return dataGridView; }
        }

        #region Set up

        /// <summary>
        /// Creates the commands, the context menu and the side menu of the grid.
        /// </summary>
        public virtual void InitializeCommandsManager(BidDataCommandsController predefinedCommandsController)
        {
            // A derived controller passed in adds its own commands through its
            // AddCommandsToCommandManager.
            CommandsController = predefinedCommandsController ?? new BidDataCommandsController(this);
            CommandsController.CreateSideMenuPlaceHolder();
            CommandsController.CreateContextMenu();
            CommandsController.RegisterExecutors(new List<CommandExecutor> { new ToolStripMenuItemCommandExecutor() });
            CommandsController.AddCommandsToCommandManager();
            // This creates items for the grid's own commands only; the element view's commands are
            // added just below.
            CommandsController.CreateContextMenuItems();
            _elementViewControl = new ElementViewControl(this, BidData.ElementColumnName, DocumentHolder);
            _elementViewControl.InitializeConroller();
            // This calls CreateContextMenuItems again, which now also creates items for the select
            // and show commands. It then attaches every item to its command through the menu item
            // executor.
            CommandsController.AssignMenuStripItemInstancesToCommandUiInstances();
            // Items are inserted by name, so a command whose name is not in the order stays out of
            // the menu.
            CommandsController.InsertToolStripItemsToContextMenu(CommandsController.contextMenuStrip, GlobalConstants.GetMainElementContextMenuCommandsOrder(true));
            // Each command with a context item gets a second, side menu item. Both items attach to
            // the same Command, so Enabled and Visible change both.
            CommandsController.CreateMenuStripItemsFromContexMenuItems();
            CommandsController.AssignMenuStripInstancesToCommandUiInstances();
            CommandsController.InsertMenuStripItemsToMenuStripControl(GetMenuCommandsOrder());
            // Names in HiddenCommands that have no command yet are skipped. A hidden command hides
            // its items in both menus.
            CommandsController.HideCommands();
        }

        /// <summary>
        /// The commands of the side menu, in order; a tool's grid gives those of its own commands.
        /// </summary>
        protected virtual List<string> GetMenuCommandsOrder() => GlobalConstants.GetMainElementCommandsOrderWithElementViewControl();

        /// <summary>
        /// Loads the saved parameter columns and grouping of this grid (the defaults of
        /// BidDataHolder when nothing is saved) and shows the buttons to change them. The files
        /// are kept in the tool's settings folder.
        /// </summary>
        public void InitializeContentControllers(bool showSelectCategories, bool showSelectParameters, bool showConfigureGrouping, string parametersFileName, string groupingFileName, string categoriesFileName = "")
        {
            FormContentController = new FormContentController(this, parametersFileName, groupingFileName, categoriesFileName);
            FormContentController.LoadSettings();
            // Hiding a button only removes the way to change that setting; what LoadSettings read
            // still applies.
            ButtonSelectCategories.Visible = showSelectCategories;
            buttonSelectParameters.Visible = showSelectParameters;
            buttonConfigureGrouping.Visible = showConfigureGrouping;
        }

        /// <summary>
        /// Offers a check box that makes the section box of the active 3D view follow the elements
        /// selected in the grid; the view is changed through the modeless domain's task queue.
        /// </summary>
        public void InitializeDynamicSectionBox(string modelessDomainName, bool showControl)
        {
            // The domain is stored before the checks, so a second call changes it without adding
            // another check box.
            _sectionBoxDomainName = modelessDomainName;
            if (_checkBoxSectionBox != null || !showControl)
                return;
            _checkBoxSectionBox = new CheckBox
            {
                Name = "checkBoxSectionBox",
                Text = Localization.GetString("checkBoxDynamicSectionBox", "Section box"),
                AutoSize = true,
                Anchor = AnchorStyles.Left
            };
            // This adds one column after the six built in InitializeComponent, so the box lands in
            // column 6, next to Cancel.
            tableLayoutPanelDynamic.ColumnCount += 1;
            tableLayoutPanelDynamic.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanelDynamic.Controls.Add(_checkBoxSectionBox, tableLayoutPanelDynamic.ColumnCount - 1, 0);
            // Runs on every selection change, but the task is queued only while the box is
            // checked.
            dataGridView.SelectionChanged += (s, e) =>
            {
                if (_checkBoxSectionBox.Checked)
                    TaskExecutor.ExecuteTaskModalOrModless(SetSectionBoxToSelection, _sectionBoxDomainName);
            };
        }

        private void SetSectionBoxToSelection()
        {
            // Nothing happens without a document holder or when the active view is not a 3D view.
            if (DocumentHolder == null || !(DocumentHolder.ActiveUiDocument.ActiveView is View3D view))
                return;
            // These are the model bounding boxes (null view) of the selected elements; elements
            // without one are skipped.
            List<BoundingBoxXYZ> boxes = BidDataUtils.GetSelectedElements(dataGridView)
                .Select(x => x.get_BoundingBox(null))
                .Where(x => x != null)
                .ToList();
            if (boxes.Count == 0)
                return;
            // The union of all boxes grows by margin on each side. Example: boxes spanning X 2 to
            // 4 and 7 to 10 give a section box from X 1 to 11.
            const double margin = 1.0;
            var box = new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(x => x.Min.X) - margin, boxes.Min(x => x.Min.Y) - margin, boxes.Min(x => x.Min.Z) - margin),
                Max = new XYZ(boxes.Max(x => x.Max.X) + margin, boxes.Max(x => x.Max.Y) + margin, boxes.Max(x => x.Max.Z) + margin)
            };
            // The commit is in the try. If SetSectionBox throws, the finally rolls back; after a
            // successful commit, that rollback call does nothing.
            StartTransaction(Localization.GetString("checkBoxDynamicSectionBox", "Section box"));
            try
            {
                view.SetSectionBox(box);
                EndTransaction(false, false);
            }
            finally
            {
                EndTransaction(true, false);
            }
        }

        #endregion

        #region Tree and grid

        /// <summary>
        /// Rebuilds the tree from the table and shows the rows of its root.
        /// </summary>
        public void UpdateTree()
        {
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            // A new map is needed, since the old keys are nodes that were just cleared.
            TreeRows = new Dictionary<TreeNode, List<DataRow>>();
            var root = new TreeNode(string.IsNullOrEmpty(TreeViewRootName) ? Localization.GetString("globalCaptionAllElements", "All elements") : TreeViewRootName);
            treeView.Nodes.Add(root);
            if (BidDataHolder.DT != null)
            {
                // Rows marked deleted or detached never enter the tree.
                List<DataRow> rows = BidDataHolder.DT.Rows.Cast<DataRow>()
                    .Where(x => x.RowState != DataRowState.Deleted && x.RowState != DataRowState.Detached)
                    .ToList();
                // The custom controller gets the whole table, not this filtered list.
                if (ITreeViewController != null)
                    ITreeViewController.FillTree(root, BidDataHolder.DT, TreeRows);
                else
                    FillTreeByGroupFields(root, rows, 0);
            }
            // Sorts every level, but only when a sorter such as NodeSorter is set. Without one,
            // grouping nodes keep the order in which their values first appear in the rows.
            if (treeView.TreeViewNodeSorter != null)
                treeView.Sort();
            root.Expand();
            treeView.EndUpdate();
            // Setting SelectedNode raises AfterSelect, which clears _viewOnlyElements, so after a
            // rebuild the grid shows all rows of the root.
            treeView.SelectedNode = root;
            ShowNode(root);
        }

        /// <summary>
        /// Recurses once per grouping level. The field list is rebuilt on each call and skips
        /// fields the table lacks. Only nodes past the last field hold rows: with GroupFields
        /// Level, Category, a row with Level L1 and Category Walls lands under root &gt; L1 &gt;
        /// Walls. With no usable field, the root holds every row.
        /// </summary>
        private void FillTreeByGroupFields(TreeNode node, List<DataRow> rows, int level)
        {
            List<string> fields = (GroupFields ?? new List<string>()).Where(x => BidDataHolder.DT.Columns.Contains(x)).ToList();
            if (level >= fields.Count)
            {
                TreeRows[node] = rows;
                return;
            }
            foreach (IGrouping<string, DataRow> group in rows.GroupBy(x => x[fields[level]] is DBNull ? string.Empty : x[fields[level]].ToString()))
            {
                var child = new TreeNode(string.IsNullOrEmpty(group.Key) ? Localization.GetString("globalCaptionNone", "<none>") : group.Key);
                node.Nodes.Add(child);
                FillTreeByGroupFields(child, group.ToList(), level + 1);
            }
        }

        /// <summary>
        /// Public and null-tolerant, so code can call it directly to reshow the selected node
        /// without any element limit.
        /// </summary>
        public void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _viewOnlyElements = null;
            ShowNode(e != null && e.Node != null ? e.Node : treeView.SelectedNode);
        }

        /// <summary>
        /// Shows only the rows of these elements under the selected node (all rows for null).
        /// </summary>
        internal void ShowOnly(List<ElementInfoCS> viewOnlyElements)
        {
            _viewOnlyElements = viewOnlyElements;
            ShowNode(treeView.SelectedNode);
        }

        private void ShowNode(TreeNode node)
        {
            // A missing table or node unbinds the grid.
            if (BidDataHolder.DT == null || node == null)
            {
                dataGridView.DataSource = null;
                return;
            }
            // Clone copies the columns only, and the rows are copies made by ViewGridRows. Sorting
            // and filtering the grid therefore leave DT untouched, and _newOldRows leads back to
            // it.
            DataTable table = BidDataHolder.DT.Clone();
            _newOldRows = new Dictionary<DataRow, DataRow>();
            ViewGridRows(table, node, _viewOnlyElements);
            // Filters after copying, so the rows it drops also leave _newOldRows.
            FilterAndSortControl.ApplyFilter(table, _newOldRows);
            // Grid columns exist only once the table is bound, so the steps below come after this.
            // Colouring runs last, after the sort has set the row order.
            dataGridView.DataSource = table;
            SetColumnsVisibility();
            SetGridMultiLanguage();
            FilterAndSortControl.ApplySort();
            ColorCells();
        }

        /// <summary>
        /// Copies the rows of the node and of the nodes below it into t; with viewOnlyElements,
        /// only rows of those elements.
        /// </summary>
        public virtual void ViewGridRows(DataTable t, TreeNode node, List<ElementInfoCS> viewOnlyElements)
        {
            // Children are handled first, depth-first, so a node's own rows come after those of
            // its descendants.
            foreach (TreeNode childNode in node.Nodes)
                ViewGridRows(t, childNode, viewOnlyElements);
            // Nodes without an entry, such as inner grouping nodes, contribute only through their
            // children.
            if (!TreeRows.ContainsKey(node))
                return;
            foreach (DataRow treeRow in TreeRows[node])
            {
                if (treeRow.RowState == DataRowState.Deleted || treeRow.RowState == DataRowState.Detached)
                    continue;
                // An empty list limits nothing, the same as null.
                if (viewOnlyElements != null && viewOnlyElements.Count > 0 && CheckIfRowShouldBeOmmited(treeRow, viewOnlyElements))
                    continue;
                // Values are copied column by column, by name; in ShowNode, t is a clone of DT, so
                // every name exists in both.
                DataRow row = t.NewRow();
                foreach (DataColumn column in t.Columns)
                    row[column.ColumnName] = treeRow[column.ColumnName];
                _newOldRows.Add(row, treeRow);
                t.Rows.Add(row);
            }
        }

        /// <summary>
        /// True when the row's element is not one of viewOnlyElements.
        /// </summary>
        protected virtual bool CheckIfRowShouldBeOmmited(DataRow row, List<ElementInfoCS> viewOnlyElements)
        {
            ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(row);
            // While a limit is set, rows without element info are always dropped; Contains
            // compares with ElementInfoCS's Equals.
            return info == null || !viewOnlyElements.Contains(info);
        }

        private void SetColumnsVisibility()
        {
            var parameterColumns = new HashSet<string>(BidDataHolder.SelectedParameters.Select(x => x.Name));
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                string name = column.Name;
                // Internal columns and HiddenColumns stay hidden even when they are also grouping
                // or parameter columns.
                bool hidden = name == BidData.ElementColumnName || name == BidData.ParameterInfoListColumnName || name == BidData.RowGuidColumnName || BidDataHolder.HiddenColumns.Contains(name);
                column.Visible = !hidden && ((GroupFields != null && GroupFields.Contains(name)) || parameterColumns.Contains(name) || BidDataHolder.AdditionalVisibleColumns.Contains(name));
                // Every column, hidden ones too, sorts by header click.
                column.SortMode = DataGridViewColumnSortMode.Automatic;
                // Grouping columns move to the front in GroupFields order: Level, Category get
                // display indices 0 and 1. Math.Min keeps each index within the column count.
                if (GroupFields != null && GroupFields.Contains(name))
                    column.DisplayIndex = Math.Min(GroupFields.IndexOf(name), dataGridView.Columns.Count - 1);
            }
        }

        /// <summary>
        /// Column captions in the current language.
        /// </summary>
        public virtual void SetGridMultiLanguage()
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                // Only grouping field captions are localized, with the name as fallback; parameter
                // columns keep their names.
                if (GlobalConstantsBid.BidGroupingParameters.Contains(column.Name))
                    column.HeaderText = Localization.GetString(column.Name, column.Name);
            }
        }

        /// <summary>
        /// Colours the cells by what they hold: grouping fields, parameters of the type, shared
        /// parameters, read-only values, and elements without the parameter.
        /// </summary>
        public virtual void ColorCells()
        {
            if (!performColoring || dataGridView.Columns.Count == 0)
                return;
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                // A row without the info list counts as having no parameters, so each of its
                // parameter cells is marked missing.
                var parameters = row.Cells[BidData.ParameterInfoListColumnName].Value as List<ParameterInfo> ?? new List<ParameterInfo>();
                ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(row);
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    DataGridViewCell cell = row.Cells[column.Index];
                    // The first match wins: grouping field, then selected parameter, then
                    // read-only column. Other cells keep their style and editability.
                    if (GroupFields != null && GroupFields.Contains(column.Name))
                    {
                        cell.Style.BackColor = GlobalColorValues.GroupingParameter;
                        cell.ReadOnly = true;
                    }
                    else if (BidDataHolder.SelectedParameters.Any(x => x.Name == column.Name))
                    {
                        ParameterInfo parameter = parameters.FirstOrDefault(x => x.Name == column.Name);
                        if (parameter == null)
                        {
                            cell.Style.BackColor = GlobalColorValues.Color_noParameter;
                            cell.ReadOnly = true;
                        }
                        else if (parameter.IsReadOnly || (info != null && info.ReadOnly))
                        {
                            cell.Style.BackColor = GlobalColorValues.Color_readOnlyValue;
                            cell.ReadOnly = true;
                        }
                        else
                        {
                            // Shared wins over instance, and instance over type. ReadOnly is set
                            // false explicitly, so colouring decides editability for every
                            // parameter cell.
                            cell.Style.BackColor = parameter.IsShared ? GlobalColorValues.Color_sharedParameter : parameter.Instance ? GlobalColorValues.Color_instanceParameter : GlobalColorValues.Color_typeParameter;
                            cell.ReadOnly = false;
                        }
                    }
                    else if (BidDataHolder.ReadOnlyColumnsColumns.Contains(column.Name))
                    {
                        cell.Style.BackColor = GlobalColorValues.Color_readOnlyValue;
                        cell.ReadOnly = true;
                    }
                }
            }
        }

        #endregion

        #region Editing

        protected virtual void dataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancels editing of locked cells and of columns that are not selected parameters.
            string columnName = dataGridView.Columns[e.ColumnIndex].Name;
            e.Cancel = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly
                || !BidDataHolder.SelectedParameters.Any(x => x.Name == columnName);
            // Only an edit that passes this check lets CellValueChanged write to the model; values
            // set from code leave the flag false.
            if (!e.Cancel)
                AllowCellValueChanged = true;
        }

        /// <summary>
        /// A number parameter accepts only a text that starts with a number.
        /// </summary>
        protected virtual void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string columnName = dataGridView.Columns[e.ColumnIndex].Name;
            ParameterInfo parameter = BidDataHolder.SelectedParameters.FirstOrDefault(x => x.Name == columnName);
            // The check applies only to number parameters, during a user edit.
            if (parameter == null || !AllowCellValueChanged || (parameter.StorageType != StorageType.Double && parameter.StorageType != StorageType.Integer))
                return;
            string text = e.FormattedValue != null ? e.FormattedValue.ToString() : string.Empty;
            // Empty text passes, and so does "3.5"; "abc" cancels validation and keeps the cell in
            // edit.
            e.Cancel = text.Length > 0 && !FormGetValue.StartsWithNumber(text);
        }

        /// <summary>
        /// A value the user typed is written to the element's parameter.
        /// </summary>
        protected virtual void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells (index -1) and changes made from code are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !AllowCellValueChanged)
                return;
            // The flag is cleared first, so this edit writes once and the next change needs a new
            // CellBeginEdit.
            AllowCellValueChanged = false;
            DataGridViewRow row = dataGridView.Rows[e.RowIndex];
            string columnName = dataGridView.Columns[e.ColumnIndex].Name;
            object value = row.Cells[e.ColumnIndex].Value;
            // The table is updated here, then the model through TaskExecutor, in a transaction of
            // its own.
            BidDataUtils.UpdateValueInDataTableAndTreeRowsCollection(BidDataHolder.DT, row, columnName, value, ref _newOldRows);
            TaskExecutor.ExecuteTaskModalOrModless(() => SetParameterValues(new List<DataGridViewRow> { row }, columnName, value), ModelessDomainName);
        }

        protected virtual void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Runs only when the first selected cell is editable.
            if (dataGridView.SelectedCells.Count > 0 && !dataGridView.SelectedCells[0].ReadOnly)
                menuItemChangeValue_Click(sender, e);
        }

        public void menuItemChangeValue_Click(object sender, EventArgs e)
        {
            TaskExecutor.ExecuteTaskModalOrModless(() => menuItemChangeValue_ClickTask(sender, e), ModelessDomainName);
        }

        /// <summary>
        /// Asks for one value and writes it to the parameter of the first selected column in
        /// every selected row.
        /// </summary>
        public virtual void menuItemChangeValue_ClickTask(object sender, EventArgs e)
        {
            List<DataGridViewColumn> columns = dataGridView.GetSelectedColumns();
            if (columns.Count == 0)
                return;
            string columnName = columns[0].Name;
            ParameterInfo parameter = BidDataHolder.SelectedParameters.FirstOrDefault(x => x.Name == columnName);
            if (parameter == null)
                return;
            // The first selected cell of that column supplies the dialog's caption and starting
            // text.
            DataGridViewCell cell = dataGridView.SelectedCells.Cast<DataGridViewCell>().First(x => x.OwningColumn.Name == columnName);
            // Double storage uses the length spec; any other storage uses the text spec.
            var form = new FormGetValue(Localization.GetString("ChangeValueForm", "Change value"), cell, parameter.StorageType, DocumentHolder.CurrentProjectDocument.GetUnits(), parameter.StorageType == StorageType.Double ? SpecTypeId.Length : SpecTypeId.String.Text);
            if (form.ShowDialog() != DialogResult.OK)
                return;
            // Rows whose cell in this column is locked are skipped.
            List<DataGridViewRow> rows = dataGridView.GetSelectedRows().Where(x => !x.Cells[columnName].ReadOnly).ToList();
            // Kept false so that setting Value below does not send each row through
            // CellValueChanged; all rows are written together in one transaction.
            AllowCellValueChanged = false;
            foreach (DataGridViewRow row in rows)
            {
                // The dialog's text is stored as typed, in both the grid and the table.
                row.Cells[columnName].Value = form.ReturnValueObject;
                BidDataUtils.UpdateValueInDataTableAndTreeRowsCollection(BidDataHolder.DT, row, columnName, form.ReturnValueObject, ref _newOldRows);
            }
            SetParameterValues(rows, columnName, form.ReturnValueObject);
        }

        private void SetParameterValues(List<DataGridViewRow> rows, string columnName, object value)
        {
            // One transaction covers all rows; it commits in the try and rolls back through the
            // finally on failure.
            StartTransaction(Localization.GetString("menuItemChangeValue", "Change value"));
            try
            {
                foreach (DataGridViewRow row in rows)
                {
                    var parameters = row.Cells[BidData.ParameterInfoListColumnName].Value as List<ParameterInfo>;
                    ParameterInfo parameter = parameters?.FirstOrDefault(x => x.Name == columnName);
                    // Rows without the parameter, or whose P is null, are skipped.
                    if (parameter != null && parameter.P != null)
                        ParameterUtilsAc.SetParameterValueNonApi(DocumentHolder.CurrentProjectDocument, parameter.P, value);
                }
                EndTransaction(false, false);
            }
            finally
            {
                EndTransaction(true, false);
            }
        }

        #endregion

        #region Deleting

        public void menuItemDeleteElements_Click(object sender, EventArgs e)
        {
            TaskExecutor.ExecuteTaskModalOrModless(() => DeleteSelectedRows(sender, e), ModelessDomainName);
        }

        /// <summary>
        /// Deletes the elements of the selected rows and the rows.
        /// </summary>
        private void DeleteSelectedRows(object sender, EventArgs e)
        {
            List<DataGridViewRow> rows = dataGridView.GetSelectedRows();
            // With no rows nothing runs, not even BeforeDelete or AfterDelete.
            if (rows.Count == 0)
                return;
            StartTransaction(Localization.GetString("menuItemDeleteElements", "Delete"));
            try
            {
                BeforeDelete?.Invoke(sender, e);
                var elements = new ElementSet();
                foreach (DataGridViewRow row in rows)
                    ExtractElementForDelete(elements, row);
                // FilterElementsForDelete may narrow or replace the set before anything is
                // deleted.
                if (BidDataHolder.FilterElementsForDelete != null)
                    elements = BidDataHolder.FilterElementsForDelete(elements);
                DeleteElements(elements);
                foreach (DataGridViewRow row in rows)
                {
                    // The bound item is the shown copy; _newOldRows leads to its source row in DT,
                    // which is then marked deleted.
                    DataRow shown = (row.DataBoundItem as DataRowView)?.Row;
                    if (shown != null && _newOldRows.TryGetValue(shown, out DataRow source))
                        source.Delete();
                }
                // AcceptChanges removes the marked rows from DT before the tree is rebuilt.
                BidDataHolder.DT.AcceptChanges();
                AfterDeletedAllOfSelected?.Invoke(sender, e);
                EndTransaction(false, false);
                // Runs after the commit, so the rebuilt tree and grid no longer list the deleted
                // rows.
                UpdateTree();
            }
            finally
            {
                // Rolls back only when the commit was not reached. AfterDelete runs even after a
                // failure.
                EndTransaction(true, false);
                AfterDelete?.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Adds the row's element to the set when it belongs to the current project.
        /// </summary>
        protected void ExtractElementForDelete(ElementSet elements, DataGridViewRow row)
        {
            // Rows without element info or an element add nothing.
            ElementInfoCS info = BidDataUtils.GetElementInfoFromDataGridRow(row, DocumentHolder.CurrentProjectDocument, true);
            if (info != null && info.Element != null)
                elements.Insert(info.Element);
        }

        public void DeleteElements(ElementSet elements)
        {
            // A null or empty set leads to no Delete call.
            if (elements == null || elements.Size == 0)
                return;
            var ids = new List<ElementId>();
            foreach (Element element in elements)
                ids.Add(element.Id);
            DocumentHolder.CurrentProjectDocument.Delete(ids);
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Starts a transaction of the grid on the current project.
        /// </summary>
        public void StartTransaction(string name)
        {
            _transaction = new Transaction(DocumentHolder.CurrentProjectDocument, name);
            _transaction.Start();
        }

        /// <summary>
        /// Commits (or with rollBack undoes) the grid's transaction if it is still open; with
        /// regenerate the document is regenerated after a commit.
        /// </summary>
        public void EndTransaction(bool rollBack, bool regenerate)
        {
            // Does nothing when no transaction was started or it is already committed or rolled
            // back. This lets callers commit in the try and call rollback in the finally.
            if (_transaction == null || _transaction.GetStatus() != TransactionStatus.Started)
                return;
            if (rollBack)
            {
                _transaction.RollBack();
                return;
            }
            _transaction.Commit();
            if (regenerate)
                DocumentHolder.CurrentProjectDocument.Regenerate();
        }

        #endregion

        #region Buttons

        public virtual void buttonConfigureGrouping_Click(object sender, EventArgs e)
        {
            if (!FormContentController.InvokeGroupingSelection(((Control)sender).Text, null, false))
                return;
            // Filter text and sort are read, and the visible elements remembered, before the
            // rebuild, because UpdateTree shows all rows of the root.
            FilterAndSortControl.CollectUiData();
            FilterAndSortControl.TemporaryStoreVisibleElements();
            UpdateTree();
            // Limits the new grid to the elements seen before.
            FilterAndSortControl.TemporaryRestoreSeenElements();
            AfterConfigure?.Invoke(sender, e);
            // SetUiData rewrites the filter text only when it differs, since a text change would
            // call ShowOnly(null) and drop that limit; it then re-sorts.
            FilterAndSortControl.SetUiData();
        }

        private void buttonSelectParameters_Click(object sender, EventArgs e)
        {
            if (!FormContentController.InvokeParametersSelection(((Control)sender).Text))
                return;
            // The table is rebuilt for the new parameter columns before the tree.
            BidDataHolder.BuildTable(false);
            UpdateTree();
            AfterConfigure?.Invoke(sender, e);
        }

        private void ButtonSelectCategories_Click(object sender, EventArgs e)
        {
            if (!FormContentController.InvokeCategoriesSelection(((Control)sender).Text))
                return;
            // Only the tree is rebuilt here; the table is not.
            UpdateTree();
            AfterConfigure?.Invoke(sender, e);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            OKClick?.Invoke(sender, e);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            CancelClick?.Invoke(sender, e);
        }

        #endregion

        /// <summary>
        /// Main table rows: 0 stays empty, 1 holds the menu panel with the filter box on its right,
        /// 2 the tree and grid, 3 the buttons. In the button row, empty column 3 takes the spare
        /// width and pushes OK and Cancel to the right. DataError is cancelled so a bad value shows
        /// no default error dialog, and the commands are enabled only while cells are selected.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanelMainControl = new TableLayoutPanel { Name = "tableLayoutPanelMainControl", Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4 };
            tableLayoutPanelMainControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanelMainControl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanelMainControl.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanelMainControl.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanelMainControl.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            panelMenu = new Panel { Name = "panelMenu", Dock = DockStyle.Fill, AutoSize = true };
            FilterAndSortControl = new FilterAndSortControl(this) { Dock = DockStyle.Right };
            panelMenu.Controls.Add(FilterAndSortControl);

            treeView = new TreeView { Name = "treeView", Dock = DockStyle.Fill, HideSelection = false };
            treeView.AfterSelect += treeView_AfterSelect;
            dataGridView = new DataGridView
            {
                Name = "dataGridView",
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect
            };
            dataGridView.CellBeginEdit += (s, e) => dataGridView_CellBeginEdit(s, e);
            dataGridView.CellValidating += (s, e) => dataGridView_CellValidating(s, e);
            dataGridView.CellValueChanged += (s, e) => dataGridView_CellValueChanged(s, e);
            dataGridView.CellDoubleClick += (s, e) => dataGridView_CellDoubleClick(s, e);
            dataGridView.DataError += (s, e) => e.Cancel = true;
            // The commands (disabled when a form shows) act on the selected rows: enabled while any are.
            dataGridView.SelectionChanged += (s, e) => CommandsController?.EnableAllCommands(dataGridView.SelectedCells.Count > 0);

            splitContainerTreeAndDataGridView = new SplitContainer { Name = "splitContainerTreeAndDataGridView", Dock = DockStyle.Fill };
            splitContainerTreeAndDataGridView.Panel1.Controls.Add(treeView);
            splitContainerTreeAndDataGridView.Panel2.Controls.Add(dataGridView);

            ButtonSelectCategories = CreateButton("ButtonSelectCategories", Localization.GetString("buttonSelectCategories", "Categories..."), ButtonSelectCategories_Click);
            buttonSelectParameters = CreateButton("buttonSelectParameters", Localization.GetString("buttonSelectParameters", "Parameters..."), buttonSelectParameters_Click);
            buttonConfigureGrouping = CreateButton("buttonConfigureGrouping", Localization.GetString("buttonConfigureGrouping", "Grouping..."), (s, e) => buttonConfigureGrouping_Click(s, e));
            buttonOK = CreateButton("buttonOK", Localization.GetString("buttonOK", "OK"), buttonOK_Click);
            ButtonCancel = CreateButton("ButtonCancel", Localization.GetString("buttonCancel", "Cancel"), ButtonCancel_Click);

            tableLayoutPanelDynamic = new TableLayoutPanel { Name = "tableLayoutPanelDynamic", Dock = DockStyle.Fill, AutoSize = true, RowCount = 1, ColumnCount = 6 };
            tableLayoutPanelDynamic.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            for (int i = 0; i < 6; i++)
                tableLayoutPanelDynamic.ColumnStyles.Add(i == 3 ? new ColumnStyle(SizeType.Percent, 100f) : new ColumnStyle());
            tableLayoutPanelDynamic.Controls.Add(ButtonSelectCategories, 0, 0);
            tableLayoutPanelDynamic.Controls.Add(buttonSelectParameters, 1, 0);
            tableLayoutPanelDynamic.Controls.Add(buttonConfigureGrouping, 2, 0);
            tableLayoutPanelDynamic.Controls.Add(buttonOK, 4, 0);
            tableLayoutPanelDynamic.Controls.Add(ButtonCancel, 5, 0);

            tableLayoutPanelMainControl.Controls.Add(panelMenu, 0, 1);
            tableLayoutPanelMainControl.Controls.Add(splitContainerTreeAndDataGridView, 0, 2);
            tableLayoutPanelMainControl.Controls.Add(tableLayoutPanelDynamic, 0, 3);
            Controls.Add(tableLayoutPanelMainControl);
            Name = "UcBidData";
            Size = new Size(900, 400);
        }

        /// <summary>
        /// AutoSize lets the localized caption set the width.
        /// </summary>
        private static Button CreateButton(string name, string text, EventHandler click)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }
    }
}
