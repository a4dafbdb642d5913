/*
 * Hosts a docked damper-configuration grid and, on OK, turns its rows into a damper mapping that
 * is written to the current project document inside a transaction. Window placement is kept in
 * static fields shared by every instance of this form. FormClosing saves the placement and Load of
 * the next instance restores it. Shown disables the grid's commands, clears the project selection
 * and colours the cells. A failed OK, an OK with no rows or no mapping columns, and Cancel from
 * the grid all close the form with DialogResult.Cancel.
 */
using EvmeVik.Revit.Extentions.Utilities;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The dampers configuration form.
    /// </summary>
    public partial class FormDampersConfiguration : System.Windows.Forms.Form, IF1Help
    {
        #region Private Fields

        /// <summary>
        /// Static, so the placement of the last closed instance carries over to the next one opened
        /// in the same process; SetPosition reads 0 here as nothing saved.
        /// </summary>
        private static int _locationX;

        private static int _locationY;

        /// <summary>
        /// Outer size, restored by SetPosition together with the location; public and static, so
        /// any code can read or change it between openings.
        /// </summary>
        public static int height;
        public static int width;
        private static int _splitterDistance;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FormDampersConfiguration"/> class.
        /// </summary>
        public FormDampersConfiguration()
        {
            this.InitializeComponent();

            if (this.DesignMode == false)
            {
                this.bidData.CancelClick += this.bidData_CancelClick;
            }
        }

        #endregion

        #region Methods and Operators
        #region Public Methods and Operators

        /// <summary>
        /// Bid data ok click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public void bidData_OkClick(object sender, EventArgs e)
        {
            // Any exception while collecting rows or writing the mapping is swallowed and turns
            // into DialogResult.Cancel; Close below runs on every path.
            try
            {
                // A non-empty table and at least one mapping column are required; otherwise
                // nothing is written and the result is Cancel.
                if (this.bidData.BidDataHolder != null
                    && this.bidData.BidDataHolder.DT != null
                    && this.bidData.BidDataHolder.DT.Rows != null
                    && this.bidData.BidDataHolder.DT.Rows.Count > 0
                    && bidData.MappingColumnsData != null
                    && bidData.MappingColumnsData.Count > 0)
                {
                    var mappingElementInfosList = new System.Collections.Generic.List<EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingElementInfo>();

                    foreach (System.Data.DataRow dr in this.bidData.BidDataHolder.DT.Rows)
                    {
                        // Stays null until the row has at least one mapped cell, so rows without
                        // mappings add nothing to the result.
                        System.Collections.Generic.List<EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingElementInfo> 
                            mappingElementInfoList = null;
                        foreach (EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingColumnData mappingColumnData in this.bidData.MappingColumnsData)
                        {
                            // Mapping columns absent from the table are skipped rather than read
                            // through the row indexer.
                            if (this.bidData.BidDataHolder.DT.Columns.Contains(mappingColumnData.AdditionalColumn.ColumnName))
                            {
                                // The cell is read with as, so empty cells or values of other
                                // types give null and are skipped. For example, with three mapping
                                // columns where two cells hold a MappingElementInfo, the row
                                // yields a list of two, each tagged with its column name.
                                var mappingElementInfo = dr[mappingColumnData.AdditionalColumn.ColumnName] as EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingElementInfo;
                                if (mappingElementInfo != null)
                                {
                                    if (mappingElementInfoList == null)
                                    {
                                        mappingElementInfoList = new System.Collections.Generic.List<EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingElementInfo>();
                                    }
                                    mappingElementInfo.MappingColumnName = mappingColumnData.AdditionalColumn.ColumnName;
                                    mappingElementInfoList.Add(mappingElementInfo);
                                }
                            }
                        }
                        // The row's own element becomes the mapping source, whose mappedTo list
                        // holds the targets gathered above.
                        EvmeVik.ElementExtentions.ElementInfoCS elementInfo =
                            EvmeVik.Revit.Extentions.BIDGUI.Utils.BidDataUtils.GetElementInfoFromDataGridRow(dr, null, false);
                        if (mappingElementInfoList != null && elementInfo != null)
                        {
                            EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingElementInfo mappingFromElementInfo = 
                                EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingElementInfo.CreateMappingElementInfo(elementInfo);
                            if (mappingFromElementInfo != null)
                            {
                                mappingFromElementInfo.mappedTo = mappingElementInfoList;
                                mappingElementInfosList.Add(mappingFromElementInfo);
                            }
                        }
                    }
                    // The transaction is opened on BidDataHolder's DocumentHolder, while the write
                    // targets bidData.DocumentHolder's current project document; the commit is
                    // reached only if the write does not throw.
                    this.bidData.BidDataHolder.DocumentHolder.StartTransaction(
                        this.Text,
                        null,
                        null);

                    // All qualifying rows go into one MappingInfo, which holds an empty list if no
                    // row had both mapped cells and element info.
                    var map = new EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingInfo(mappingElementInfosList);
                    EvmeVik.Revit.CutOpeningPro.Persistance.DampersMapping.MappingPersistance.WriteElementPairCollectionForDocument(
                        this.bidData.DocumentHolder.CurrentProjectDocument,
                        map);

                    this.bidData.BidDataHolder.DocumentHolder.CommitTransaction(false, false);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
            catch
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }

            this.Close();
        }

        public void bidData_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void FormDampersConfiguration_Load(object sender, EventArgs e)
        {
            this.SetPosition();
        }
        #endregion

        #region Private Methods and Operators

               /// <summary>
               /// Every close, including Cancel, stores the placement for the next instance's Load.
               /// </summary>
               private void FormDampersConfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.SavePosition();
        }

        /// <summary>
        /// The save position.
        /// </summary>
        private void SavePosition()
        {
            _locationX = this.Location.X;
            _locationY = this.Location.Y;
            height = this.Height;
            width = this.Width;
            try
            {
                // Has its own empty catch, so a splitter failure neither stops the close nor
                // clears the previously saved distance.
                _splitterDistance = this.bidData.splitContainerTreeAndDataGridView.SplitterDistance;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The set position.
        /// </summary>
        private void SetPosition()
        {
            // _locationX is the only saved flag: a form last closed at X = 0 counts as never saved
            // and opens at (100, 100) with its designer size.
            if (_locationX != 0)
            {
                this.Location = new Point(_locationX, _locationY);
                this.Size = new Size(width, height);
                try
                {
                    this.bidData.splitContainerTreeAndDataGridView.SplitterDistance = _splitterDistance;
                }
                catch
                {
                }
            }
            else
            {
                this.Location = new Point(100, 100);
            }
        }
        #region IF1Help Members

        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            ConfigAppDomain.ShowHelp();
        }
        #endregion

        #endregion
        #endregion

        /// <summary>
        /// The first two grid calls each have their own empty catch, so a failure in one does not
        /// skip the other; ColorCells has no guard.
        /// </summary>
        protected virtual void FormDampersConfiguration_Shown(object sender, EventArgs e)
        {
            try
            {
                if (this.bidData.CommandsController != null)
                {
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
