/*
 * Hosts a grid for inserting or modifying openings and keeps the three opening processor chains
 * handed to its constructor. FormClosing saves the location, size and splitter distance into
 * static fields, and Load restores them on the next instance. Shown disables the grid's commands,
 * clears the project selection and colours the cells. The grid's cancel event closes the form with
 * DialogResult.Cancel.
 */
namespace EvmeVik.Revit.CutOpeningPro.Forms.OpeningInterferenceReader
{
    using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;
    using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningJoining.Chain;
    using EvmeVik.Revit.Extentions.Common.Forms;
    using EvmeVik.Revit.Extentions.Utilities;
    using EvmeVik.Utilities.AppDomainUtils;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The insert/modify openings form.
    /// </summary>
    public partial class FormInsertModifyOpenings : System.Windows.Forms.Form, IF1Help
    {
        /// <summary>
        /// The _uc file selection.
        /// </summary>
        private UCSelectedFile _ucFileSelection;

        /// <summary>
        /// The _uc family selection selection.
        /// </summary>
        private UCSelectedFamily _ucFamilySelectionSelection;

        #region Private Fields

        /// <summary>
        /// Static fields belong to this class alone, so this placement is not shared with other
        /// forms; 0 means nothing saved yet.
        /// </summary>
        private static int _locationX;

        private static int _locationY;

        public static int height;
        public static int width;
        /// <summary>
        /// Stored exactly as passed to the constructor.
        /// </summary>
        private IOpeningProcessorChain _autoOpeningJoiner;
        private IOpeningProcessorChain _openingsJoiner;
        private IOpeningProcessorChain _openingsUnjoiner;
        private static int _splitterDistance;

        #endregion

        #region Constructors and Destructors

        public FormInsertModifyOpenings(IOpeningProcessorChain autoOpeningJoiner, IOpeningProcessorChain openingsJoiner, IOpeningProcessorChain openingsUnjoiner)
        {
            // bidData must exist before its CancelClick event is subscribed just below.
            this.InitializeComponent();

            if (this.DesignMode == false)
            {
                this.bidData.CancelClick += this.bidData_CancelClick;
            }
            this._autoOpeningJoiner = autoOpeningJoiner;
            this._openingsJoiner = openingsJoiner;
            this._openingsUnjoiner = openingsUnjoiner;
        }

        #endregion

        #region Public Methods and Operators

        public virtual void buttonAgreeAndProceed_Click(object sender, EventArgs e)
        {
        }

        public virtual void buttonUndoAndProceed_Click(object sender, EventArgs e)
        {
        }

        public void JoinOpenings_Click(object sender, EventArgs e)
        {
        }

        public void UnjointOpenings_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// DialogResult is set before Close so the caller sees Cancel.
        /// </summary>
        public void bidData_CancelClick(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void FormInsertModifyOpenings_Load(object sender, EventArgs e)
        {
            this.SetPosition();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Saving on every close lets the next instance reopen where this one was.
        /// </summary>
        private void FormInsertModifyOpenings_FormClosing(object sender, FormClosingEventArgs e)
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
                // An error reading the splitter is swallowed, and the previously saved distance
                // stays.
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
            // Example: an instance closed at (250, 80) with size 931×391 makes the next Load
            // restore exactly that; one closed at X = 0 gives (100, 100) and the designer size.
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
        /// <summary>
        /// Each of the first two grid calls has its own empty catch, so one failing does not skip
        /// the other; exceptions from ColorCells are not caught here.
        /// </summary>
        protected virtual void FormHtmlReader_Shown(object sender, EventArgs e)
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
