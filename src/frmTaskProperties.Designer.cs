namespace Document
{
    partial class frmTaskProperties
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskProperties));
            this.txtWeightage = new System.Windows.Forms.NumericUpDown();
            this.lblweightage = new System.Windows.Forms.Label();
            this.cboRelation = new System.Windows.Forms.ComboBox();
            this.lblRelation = new System.Windows.Forms.Label();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.pnlTaskProperties = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.txtWeightage)).BeginInit();
            this.SuspendLayout();
            // 
            // txtWeightage
            // 
            resources.ApplyResources(this.txtWeightage, "txtWeightage");
            this.txtWeightage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtWeightage.Name = "txtWeightage";
            this.txtWeightage.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblweightage
            // 
            resources.ApplyResources(this.lblweightage, "lblweightage");
            this.lblweightage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblweightage.Name = "lblweightage";
            // 
            // cboRelation
            // 
            this.cboRelation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboRelation, "cboRelation");
            this.cboRelation.FormattingEnabled = true;
            this.cboRelation.Items.AddRange(new object[] {
            resources.GetString("cboRelation.Items"),
            resources.GetString("cboRelation.Items1")});
            this.cboRelation.Name = "cboRelation";
            // 
            // lblRelation
            // 
            resources.ApplyResources(this.lblRelation, "lblRelation");
            this.lblRelation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRelation.Name = "lblRelation";
            // 
            // btnOKClose
            // 
            resources.ApplyResources(this.btnOKClose, "btnOKClose");
            this.btnOKClose.Name = "btnOKClose";
            this.btnOKClose.UseVisualStyleBackColor = true;
            this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // pnlTaskProperties
            // 
            resources.ApplyResources(this.pnlTaskProperties, "pnlTaskProperties");
            this.pnlTaskProperties.Name = "pnlTaskProperties";
            // 
            // frmTaskProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOKClose);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.cboRelation);
            this.Controls.Add(this.lblRelation);
            this.Controls.Add(this.lblweightage);
            this.Controls.Add(this.txtWeightage);
            this.Controls.Add(this.pnlTaskProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTaskProperties";
            this.Load += new System.EventHandler(this.frmTaskProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtWeightage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown txtWeightage;
        private System.Windows.Forms.Label lblweightage;
        private System.Windows.Forms.ComboBox cboRelation;
        private System.Windows.Forms.Label lblRelation;
        private System.Windows.Forms.Button btnOKClose;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel pnlTaskProperties;
    }
}
