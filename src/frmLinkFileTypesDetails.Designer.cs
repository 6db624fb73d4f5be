namespace Document
{
    partial class frmLinkFileTypesDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLinkFileTypesDetails));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbxDetails = new System.Windows.Forms.GroupBox();
            this.lblFetchMode = new System.Windows.Forms.Label();
            this.cboFetchMode = new System.Windows.Forms.ComboBox();
            this.chkXrefMandatory = new System.Windows.Forms.CheckBox();
            this.chkAllowLinking = new System.Windows.Forms.CheckBox();
            this.cboAssoicatedApplication = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFileType = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtExtension = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.chkProcessAutomatically = new System.Windows.Forms.CheckBox();
            this.gbxDetails.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxDetails
            // 
            this.gbxDetails.Controls.Add(this.chkProcessAutomatically);
            this.gbxDetails.Controls.Add(this.lblFetchMode);
            this.gbxDetails.Controls.Add(this.cboFetchMode);
            this.gbxDetails.Controls.Add(this.chkXrefMandatory);
            this.gbxDetails.Controls.Add(this.chkAllowLinking);
            this.gbxDetails.Controls.Add(this.cboAssoicatedApplication);
            this.gbxDetails.Controls.Add(this.label6);
            this.gbxDetails.Controls.Add(this.txtFileType);
            this.gbxDetails.Controls.Add(this.label5);
            this.gbxDetails.Controls.Add(this.txtExtension);
            this.gbxDetails.Controls.Add(this.label4);
            resources.ApplyResources(this.gbxDetails, "gbxDetails");
            this.gbxDetails.Name = "gbxDetails";
            this.gbxDetails.TabStop = false;
            // 
            // lblFetchMode
            // 
            resources.ApplyResources(this.lblFetchMode, "lblFetchMode");
            this.lblFetchMode.Name = "lblFetchMode";
            // 
            // cboFetchMode
            // 
            this.cboFetchMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFetchMode.FormattingEnabled = true;
            this.cboFetchMode.Items.AddRange(new object[] {
            resources.GetString("cboFetchMode.Items"),
            resources.GetString("cboFetchMode.Items1")});
            resources.ApplyResources(this.cboFetchMode, "cboFetchMode");
            this.cboFetchMode.Name = "cboFetchMode";
            // 
            // chkXrefMandatory
            // 
            resources.ApplyResources(this.chkXrefMandatory, "chkXrefMandatory");
            this.chkXrefMandatory.Name = "chkXrefMandatory";
            this.chkXrefMandatory.UseVisualStyleBackColor = true;
            // 
            // chkAllowLinking
            // 
            resources.ApplyResources(this.chkAllowLinking, "chkAllowLinking");
            this.chkAllowLinking.Name = "chkAllowLinking";
            this.chkAllowLinking.UseVisualStyleBackColor = true;
            this.chkAllowLinking.CheckedChanged += new System.EventHandler(this.chkAllowLinking_CheckedChanged);
            // 
            // cboAssoicatedApplication
            // 
            this.cboAssoicatedApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAssoicatedApplication.FormattingEnabled = true;
            this.cboAssoicatedApplication.Items.AddRange(new object[] {
            resources.GetString("cboAssoicatedApplication.Items"),
            resources.GetString("cboAssoicatedApplication.Items1"),
            resources.GetString("cboAssoicatedApplication.Items2"),
            resources.GetString("cboAssoicatedApplication.Items3"),
            resources.GetString("cboAssoicatedApplication.Items4"),
            resources.GetString("cboAssoicatedApplication.Items5")});
            resources.ApplyResources(this.cboAssoicatedApplication, "cboAssoicatedApplication");
            this.cboAssoicatedApplication.Name = "cboAssoicatedApplication";
            this.cboAssoicatedApplication.SelectedIndexChanged += new System.EventHandler(this.cboAssoicatedApplication_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtFileType
            // 
            resources.ApplyResources(this.txtFileType, "txtFileType");
            this.txtFileType.Name = "txtFileType";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtExtension
            // 
            resources.ApplyResources(this.txtExtension, "txtExtension");
            this.txtExtension.Name = "txtExtension";
            this.txtExtension.TextChanged += new System.EventHandler(this.txtExtension_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gbxDetails, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnOk, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // chkProcessAutomatically
            // 
            resources.ApplyResources(this.chkProcessAutomatically, "chkProcessAutomatically");
            this.chkProcessAutomatically.Name = "chkProcessAutomatically";
            this.chkProcessAutomatically.UseVisualStyleBackColor = true;
            // 
            // frmLinkFileTypesDetails
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLinkFileTypesDetails";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLinkFileTypesDetails_FormClosing);
            this.Load += new System.EventHandler(this.frmLinkFileTypesDetails_Load);
            this.gbxDetails.ResumeLayout(false);
            this.gbxDetails.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gbxDetails;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox chkAllowLinking;
        private System.Windows.Forms.ComboBox cboAssoicatedApplication;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFileType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtExtension;
        private System.Windows.Forms.CheckBox chkXrefMandatory;
        private System.Windows.Forms.Label lblFetchMode;
        private System.Windows.Forms.ComboBox cboFetchMode;
        private System.Windows.Forms.CheckBox chkProcessAutomatically;
    }
}
