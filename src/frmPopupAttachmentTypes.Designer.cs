namespace Document
{
    partial class frmPopupAttachmentTypes
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPopupAttachmentTypes));
            this.xtlAttachementTypes = new DevExpress.XtraTreeList.TreeList();
            this.gcAttachmentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gcSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiChk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcAttachementType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.xtlAttachementTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtlAttachementTypes
            // 
            this.xtlAttachementTypes.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.xtlAttachementTypes.Appearance.HeaderPanel.Options.UseFont = true;
            this.xtlAttachementTypes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.gcAttachmentID,
            this.gcSelect,
            this.gcAttachementType});
            this.xtlAttachementTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.xtlAttachementTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xtlAttachementTypes.Location = new System.Drawing.Point(0, 0);
            this.xtlAttachementTypes.Name = "xtlAttachementTypes";
            this.xtlAttachementTypes.OptionsLayout.AddNewColumns = false;
            this.xtlAttachementTypes.OptionsMenu.EnableColumnMenu = false;
            this.xtlAttachementTypes.OptionsMenu.EnableFooterMenu = false;
            this.xtlAttachementTypes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlAttachementTypes.OptionsView.ShowFocusedFrame = false;
            this.xtlAttachementTypes.OptionsView.ShowRoot = false;
            this.xtlAttachementTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChk});
            this.xtlAttachementTypes.Size = new System.Drawing.Size(284, 297);
            this.xtlAttachementTypes.TabIndex = 67;
            // 
            // gcAttachmentID
            // 
            this.gcAttachmentID.Caption = "ATTACHMENT_TYPE_ID";
            this.gcAttachmentID.FieldName = "OBJECT_SUB_TYPE_ID";
            this.gcAttachmentID.Name = "gcAttachmentID";
            // 
            // gcSelect
            // 
            this.gcSelect.Caption = "Select";
            this.gcSelect.ColumnEdit = this.rpiChk;
            this.gcSelect.FieldName = "IS_SELECTED";
            this.gcSelect.Name = "gcSelect";
            this.gcSelect.Visible = true;
            this.gcSelect.VisibleIndex = 0;
            this.gcSelect.Width = 54;
            // 
            // rpiChk
            // 
            this.rpiChk.AutoHeight = false;
            this.rpiChk.Caption = "Check";
            this.rpiChk.Name = "rpiChk";
            this.rpiChk.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            this.rpiChk.ValueChecked = 1;
            this.rpiChk.ValueUnchecked = 0;
            // 
            // gcAttachementType
            // 
            this.gcAttachementType.Caption = "Attachement Type";
            this.gcAttachementType.FieldName = "OBJECT_SUB_TYPE";
            this.gcAttachementType.Name = "gcAttachementType";
            this.gcAttachementType.Visible = true;
            this.gcAttachementType.VisibleIndex = 1;
            this.gcAttachementType.Width = 212;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Location = new System.Drawing.Point(0, 299);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(283, 33);
            this.panel1.TabIndex = 68;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnApply.Location = new System.Drawing.Point(121, 5);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(201, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmPopupAttachmentTypes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(284, 334);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.xtlAttachementTypes);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPopupAttachmentTypes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attachment Types";
            this.Load += new System.EventHandler(this.frmPopupAttachmentTypes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlAttachementTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTreeList.TreeList xtlAttachementTypes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcAttachmentID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChk;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcAttachementType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
    }
}
