namespace Document
{
    partial class frmMultipleOpenforComenting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMultipleOpenforComenting));
            this.chkbxWatchFile = new System.Windows.Forms.CheckBox();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.txtCHKOutPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.grdMultipleOpenForCommenting = new DevExpress.XtraGrid.GridControl();
            this.gvcMultipleOpenForCommenting = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcDocNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCommentFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCommentTo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpimemoexStatus = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiStatusCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMultipleOpenForCommenting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvcMultipleOpenForCommenting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCommentTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpimemoexStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStatusCombo)).BeginInit();
            this.SuspendLayout();
            // 
            // chkbxWatchFile
            // 
            this.chkbxWatchFile.AutoSize = true;
            this.chkbxWatchFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkbxWatchFile.Location = new System.Drawing.Point(134, 15);
            this.chkbxWatchFile.Name = "chkbxWatchFile";
            this.chkbxWatchFile.Size = new System.Drawing.Size(15, 14);
            this.chkbxWatchFile.TabIndex = 13;
            this.chkbxWatchFile.UseVisualStyleBackColor = true;
            this.chkbxWatchFile.Visible = false;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSelectAll.Location = new System.Drawing.Point(26, 15);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.chkSelectAll.TabIndex = 10;
            this.chkSelectAll.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(555, 485);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(477, 485);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSelectPath);
            this.groupBox1.Controls.Add(this.txtCHKOutPath);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(2, 403);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(628, 76);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectPath.Location = new System.Drawing.Point(593, 33);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(29, 23);
            this.btnSelectPath.TabIndex = 2;
            this.btnSelectPath.Text = "...";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // txtCHKOutPath
            // 
            this.txtCHKOutPath.Location = new System.Drawing.Point(12, 33);
            this.txtCHKOutPath.Name = "txtCHKOutPath";
            this.txtCHKOutPath.ReadOnly = true;
            this.txtCHKOutPath.Size = new System.Drawing.Size(575, 21);
            this.txtCHKOutPath.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(9, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Copy out path :";
            // 
            // grdMultipleOpenForCommenting
            // 
            this.grdMultipleOpenForCommenting.Location = new System.Drawing.Point(2, 12);
            this.grdMultipleOpenForCommenting.MainView = this.gvcMultipleOpenForCommenting;
            this.grdMultipleOpenForCommenting.Name = "grdMultipleOpenForCommenting";
            this.grdMultipleOpenForCommenting.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiSelect,
            this.rpiCommentTo,
            this.rpiStatusCombo,
            this.rpimemoexStatus});
            this.grdMultipleOpenForCommenting.Size = new System.Drawing.Size(628, 385);
            this.grdMultipleOpenForCommenting.TabIndex = 14;
            this.grdMultipleOpenForCommenting.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvcMultipleOpenForCommenting});
            // 
            // gvcMultipleOpenForCommenting
            // 
            this.gvcMultipleOpenForCommenting.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelect,
            this.gcDocNum,
            this.gcCommentFilename,
            this.gcDocType,
            this.gcStatus});
            this.gvcMultipleOpenForCommenting.GridControl = this.grdMultipleOpenForCommenting;
            this.gvcMultipleOpenForCommenting.Name = "gvcMultipleOpenForCommenting";
            // 
            // gcSelect
            // 
            this.gcSelect.Caption = "Select";
            this.gcSelect.ColumnEdit = this.rpiSelect;
            this.gcSelect.FieldName = "ICHK";
            this.gcSelect.Name = "gcSelect";
            this.gcSelect.Visible = true;
            this.gcSelect.VisibleIndex = 0;
            this.gcSelect.Width = 84;
            // 
            // rpiSelect
            // 
            this.rpiSelect.AutoHeight = false;
            this.rpiSelect.Name = "rpiSelect";
            this.rpiSelect.ValueChecked = "1";
            this.rpiSelect.ValueUnchecked = "0";
            // 
            // gcDocNum
            // 
            this.gcDocNum.Caption = "Document Number";
            this.gcDocNum.FieldName = "DOC_NUM";
            this.gcDocNum.Name = "gcDocNum";
            this.gcDocNum.Visible = true;
            this.gcDocNum.VisibleIndex = 1;
            this.gcDocNum.Width = 150;
            // 
            // gcCommentFilename
            // 
            this.gcCommentFilename.Caption = "Comment File Name";
            this.gcCommentFilename.FieldName = "COMMENT_FILE_NAME";
            this.gcCommentFilename.Name = "gcCommentFilename";
            this.gcCommentFilename.Visible = true;
            this.gcCommentFilename.VisibleIndex = 2;
            this.gcCommentFilename.Width = 192;
            // 
            // gcDocType
            // 
            this.gcDocType.Caption = "Comment To";
            this.gcDocType.ColumnEdit = this.rpiCommentTo;
            this.gcDocType.FieldName = "DOC_TYPE";
            this.gcDocType.Name = "gcDocType";
            this.gcDocType.Visible = true;
            this.gcDocType.VisibleIndex = 3;
            // 
            // rpiCommentTo
            // 
            this.rpiCommentTo.AutoHeight = false;
            this.rpiCommentTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiCommentTo.Items.AddRange(new object[] {
            "Specter",
            "Document"});
            this.rpiCommentTo.Name = "rpiCommentTo";
            // 
            // gcStatus
            // 
            this.gcStatus.Caption = "Status";
            this.gcStatus.ColumnEdit = this.rpimemoexStatus;
            this.gcStatus.FieldName = "STATUS";
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.Visible = true;
            this.gcStatus.VisibleIndex = 4;
            this.gcStatus.Width = 181;
            // 
            // rpimemoexStatus
            // 
            this.rpimemoexStatus.AutoHeight = false;
            this.rpimemoexStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpimemoexStatus.Name = "rpimemoexStatus";
            this.rpimemoexStatus.ReadOnly = true;
            this.rpimemoexStatus.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.rpimemoexStatus.ShowIcon = false;
            // 
            // rpiStatusCombo
            // 
            this.rpiStatusCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiStatusCombo.Name = "rpiStatusCombo";
            // 
            // frmMultipleOpenforComenting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 515);
            this.Controls.Add(this.grdMultipleOpenForCommenting);
            this.Controls.Add(this.chkbxWatchFile);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMultipleOpenforComenting";
            this.Text = "Multiple Commenting Manager";
            this.Load += new System.EventHandler(this.frmMultipleOpenforComenting_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMultipleOpenForCommenting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvcMultipleOpenForCommenting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCommentTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpimemoexStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStatusCombo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkbxWatchFile;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.TextBox txtCHKOutPath;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.GridControl grdMultipleOpenForCommenting;
        private DevExpress.XtraGrid.Views.Grid.GridView gvcMultipleOpenForCommenting;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNum;
        private DevExpress.XtraGrid.Columns.GridColumn gcCommentFilename;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocType;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCommentTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiStatusCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpimemoexStatus;
    }
}
