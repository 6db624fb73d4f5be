namespace Document
{
    partial class frmFileTypeMasterEntry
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileTypeMasterEntry));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnClearSignature = new System.Windows.Forms.Button();
            this.btnBrowseSample = new System.Windows.Forms.Button();
            this.txtSignature = new System.Windows.Forms.TextBox();
            this.lblSignature = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.btncustomSelect = new System.Windows.Forms.Button();
            this.txtcustomAppName = new System.Windows.Forms.TextBox();
            this.lblcustomSelect = new System.Windows.Forms.Label();
            this.lblSelect_Viewer = new System.Windows.Forms.Label();
            this.cboSelectViewer = new System.Windows.Forms.ComboBox();
            this.chkIsWinSetting = new System.Windows.Forms.CheckBox();
            this.txtFileType = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnClearSignature);
            this.groupBox1.Controls.Add(this.btnBrowseSample);
            this.groupBox1.Controls.Add(this.txtSignature);
            this.groupBox1.Controls.Add(this.lblSignature);
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.btncustomSelect);
            this.groupBox1.Controls.Add(this.txtcustomAppName);
            this.groupBox1.Controls.Add(this.lblcustomSelect);
            this.groupBox1.Controls.Add(this.lblSelect_Viewer);
            this.groupBox1.Controls.Add(this.cboSelectViewer);
            this.groupBox1.Controls.Add(this.chkIsWinSetting);
            this.groupBox1.Controls.Add(this.txtFileType);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnClearSignature
            // 
            resources.ApplyResources(this.btnClearSignature, "btnClearSignature");
            this.btnClearSignature.Name = "btnClearSignature";
            this.btnClearSignature.UseVisualStyleBackColor = true;
            this.btnClearSignature.Click += new System.EventHandler(this.btnClearSignature_Click);
            // 
            // btnBrowseSample
            // 
            resources.ApplyResources(this.btnBrowseSample, "btnBrowseSample");
            this.btnBrowseSample.Name = "btnBrowseSample";
            this.btnBrowseSample.UseVisualStyleBackColor = true;
            this.btnBrowseSample.Click += new System.EventHandler(this.btnBrowseSample_Click);
            // 
            // txtSignature
            // 
            this.txtSignature.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtSignature, "txtSignature");
            this.txtSignature.Name = "txtSignature";
            // 
            // lblSignature
            // 
            resources.ApplyResources(this.lblSignature, "lblSignature");
            this.lblSignature.Name = "lblSignature";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btncustomSelect
            // 
            resources.ApplyResources(this.btncustomSelect, "btncustomSelect");
            this.btncustomSelect.Name = "btncustomSelect";
            this.btncustomSelect.UseVisualStyleBackColor = true;
            this.btncustomSelect.Click += new System.EventHandler(this.btncustomSelect_Click);
            // 
            // txtcustomAppName
            // 
            resources.ApplyResources(this.txtcustomAppName, "txtcustomAppName");
            this.txtcustomAppName.Name = "txtcustomAppName";
            this.txtcustomAppName.ReadOnly = true;
            // 
            // lblcustomSelect
            // 
            resources.ApplyResources(this.lblcustomSelect, "lblcustomSelect");
            this.lblcustomSelect.Name = "lblcustomSelect";
            // 
            // lblSelect_Viewer
            // 
            resources.ApplyResources(this.lblSelect_Viewer, "lblSelect_Viewer");
            this.lblSelect_Viewer.Name = "lblSelect_Viewer";
            // 
            // cboSelectViewer
            // 
            this.cboSelectViewer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSelectViewer.FormattingEnabled = true;
            resources.ApplyResources(this.cboSelectViewer, "cboSelectViewer");
            this.cboSelectViewer.Name = "cboSelectViewer";
            this.cboSelectViewer.SelectedIndexChanged += new System.EventHandler(this.cboSelectViewer_SelectedIndexChanged);
            // 
            // chkIsWinSetting
            // 
            this.chkIsWinSetting.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.chkIsWinSetting, "chkIsWinSetting");
            this.chkIsWinSetting.Name = "chkIsWinSetting";
            this.chkIsWinSetting.UseVisualStyleBackColor = true;
            // 
            // txtFileType
            // 
            this.txtFileType.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtFileType, "txtFileType");
            this.txtFileType.Name = "txtFileType";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmFileTypeMasterEntry
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileTypeMasterEntry";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFileTypeMasterEntry_FormClosing);
            this.Load += new System.EventHandler(this.frmFileTypeMasterEntry_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkIsWinSetting;
        private System.Windows.Forms.TextBox txtFileType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cboSelectViewer;
        private System.Windows.Forms.Label lblSelect_Viewer;
        private System.Windows.Forms.Button btnClearSignature;
        private System.Windows.Forms.Button btnBrowseSample;
        private System.Windows.Forms.TextBox txtSignature;
        private System.Windows.Forms.Label lblSignature;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btncustomSelect;
        private System.Windows.Forms.TextBox txtcustomAppName;
        private System.Windows.Forms.Label lblcustomSelect;
    }
}
