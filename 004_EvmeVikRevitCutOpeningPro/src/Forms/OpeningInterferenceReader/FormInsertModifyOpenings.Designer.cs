namespace EvmeVik.Revit.CutOpeningPro.Forms.OpeningInterferenceReader
{
    using EvmeVik.Revit.CutOpeningPro.Forms.Controllers;

    /// <summary>
    /// The insert/modify openings form.
    /// </summary>
    partial class FormInsertModifyOpenings
    {
        #region Fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public UcBidDataCO bidData;

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::EvmeVik.Revit.CutOpeningPro.Forms.OpeningInterferenceReader.FormInsertModifyOpenings));
            this.bidData = new UcBidDataCO();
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
        #endregion
    }

}
