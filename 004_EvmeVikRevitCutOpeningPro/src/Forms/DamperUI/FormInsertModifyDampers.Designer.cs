namespace EvmeVik.Revit.CutOpeningPro.Forms.DamperUI
{
    partial class FormInsertModifyDampers
    {
        private System.ComponentModel.IContainer components;

        public EvmeVik.Revit.CutOpeningPro.Forms.Controllers.UcBidDataDampers bidData;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInsertModifyDampers));
            this.bidData = new EvmeVik.Revit.CutOpeningPro.Forms.Controllers.UcBidDataDampers();
            this.SuspendLayout();
            // 
            // bidData
            // 
            this.bidData.AllowMultiCategory = true;
            this.bidData.COData = null;
            this.bidData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bidData.DocumentHolder = null;
            this.bidData.GroupFields = null;
            this.bidData.ITreeViewController = null;
            this.bidData.Location = new System.Drawing.Point(6, 6);
            this.bidData.MappingConfig = null;
            this.bidData.Margin = new System.Windows.Forms.Padding(15);
            this.bidData.Name = "bidData";
            this.bidData.Size = new System.Drawing.Size(919, 340);
            this.bidData.TabIndex = 0;
            this.bidData.TreeRows = null;
            this.bidData.TreeViewRootName = null;
            // 
            // FormInsertModifyDampers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(931, 352);
            this.Controls.Add(this.bidData);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(100, 100);
            this.MinimumSize = new System.Drawing.Size(603, 184);
            this.Name = "FormInsertModifyDampers";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Insert/Modify Openings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormInsertModifyDampers_FormClosing);
            this.Load += new System.EventHandler(this.FormInsertModifyDampers_Load);
            this.Shown += new System.EventHandler(this.FormInsertModifyDampers_Shown);
            this.ResumeLayout(false);

        }
    }
}
