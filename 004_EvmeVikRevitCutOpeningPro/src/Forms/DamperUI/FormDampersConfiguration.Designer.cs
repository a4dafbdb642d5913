namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{

    /// <summary>
    /// The dampers configuration form.
    /// </summary>
    partial class FormDampersConfiguration
    {
        #region Fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public EvmeVik.Revit.CutOpeningPro.Forms.Controllers.UcBidDataDampersConfiguration bidData;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::EvmeVik.Revit.CutOpeningPro.Forms.DamperUI.FormDampersConfiguration));
            this.bidData = new EvmeVik.Revit.CutOpeningPro.Forms.Controllers.UcBidDataDampersConfiguration();
            this.SuspendLayout();
            // 
            // bidData
            // 
            this.bidData.AllowMultiCategory = true;
            this.bidData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bidData.DocumentHolder = null;
            this.bidData.GroupFields = null;
            this.bidData.ITreeViewController = null;
            this.bidData.Location = new System.Drawing.Point(6, 6);
            this.bidData.MappingColumnsData = null;
            this.bidData.Margin = new System.Windows.Forms.Padding(15);
            this.bidData.Name = "bidData";
            this.bidData.Size = new System.Drawing.Size(1052, 340);
            this.bidData.TabIndex = 0;
            this.bidData.TreeRows = null;
            this.bidData.TreeViewRootName = null;
            // 
            // FormDampersConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1064, 352);
            this.Controls.Add(this.bidData);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(100, 100);
            this.MinimumSize = new System.Drawing.Size(603, 184);
            this.Name = "FormDampersConfiguration";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Insert/Modify Openings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDampersConfiguration_FormClosing);
            this.Load += new System.EventHandler(this.FormDampersConfiguration_Load);
            this.Shown += new System.EventHandler(this.FormDampersConfiguration_Shown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
