namespace Document
{
    partial class frmConsolidatedComment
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConsolidatedComment));
            this.grdConsComent = new DevExpress.XtraGrid.GridControl();
            this.gvcConsComment = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCheck = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcContent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVersionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcINTREV = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAttach = new System.Windows.Forms.Button();
            this.btnAttachReviewedFile = new System.Windows.Forms.Button();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.chkShowRevs = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdConsComent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvcConsComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // grdConsComent
            // 
            this.grdConsComent.Location = new System.Drawing.Point(5, 25);
            this.grdConsComent.MainView = this.gvcConsComment;
            this.grdConsComent.Name = "grdConsComent";
            this.grdConsComent.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCheckEdit});
            this.grdConsComent.Size = new System.Drawing.Size(540, 289);
            this.grdConsComent.TabIndex = 0;
            this.grdConsComent.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvcConsComment});
            // 
            // gvcConsComment
            // 
            this.gvcConsComment.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCheck,
            this.gcUserName,
            this.gcContent,
            this.gcDocumentNumber,
            this.gcDocumentDescription,
            this.gcFileName,
            this.gcCreatedBy,
            this.gcRevisionNumber,
            this.gcVersionNumber,
            this.gcINTREV});
            this.gvcConsComment.GridControl = this.grdConsComent;
            this.gvcConsComment.GroupCount = 1;
            this.gvcConsComment.Name = "gvcConsComment";
            this.gvcConsComment.OptionsSelection.MultiSelect = true;
            this.gvcConsComment.OptionsView.ColumnAutoWidth = false;
            this.gvcConsComment.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcVersionNumber, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcINTREV, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gvcConsComment.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gvcConsComment_ValidateRow);
            // 
            // gcCheck
            // 
            this.gcCheck.Caption = "Select";
            this.gcCheck.ColumnEdit = this.rpiCheckEdit;
            this.gcCheck.FieldName = "ICHK";
            this.gcCheck.Name = "gcCheck";
            this.gcCheck.Visible = true;
            this.gcCheck.VisibleIndex = 0;
            this.gcCheck.Width = 60;
            // 
            // rpiCheckEdit
            // 
            this.rpiCheckEdit.AutoHeight = false;
            this.rpiCheckEdit.Name = "rpiCheckEdit";
            this.rpiCheckEdit.ValueChecked = "1";
            this.rpiCheckEdit.ValueUnchecked = "0";
            // 
            // gcUserName
            // 
            this.gcUserName.Caption = "User Name";
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowEdit = false;
            this.gcUserName.Visible = true;
            this.gcUserName.VisibleIndex = 2;
            this.gcUserName.Width = 115;
            // 
            // gcContent
            // 
            this.gcContent.Caption = "Content";
            this.gcContent.FieldName = "CONTENT";
            this.gcContent.Name = "gcContent";
            this.gcContent.Width = 85;
            // 
            // gcDocumentNumber
            // 
            this.gcDocumentNumber.Caption = "Document Number";
            this.gcDocumentNumber.FieldName = "DOC_NO";
            this.gcDocumentNumber.Name = "gcDocumentNumber";
            this.gcDocumentNumber.OptionsColumn.AllowEdit = false;
            this.gcDocumentNumber.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDocumentNumber.Width = 100;
            // 
            // gcDocumentDescription
            // 
            this.gcDocumentDescription.Caption = "Document description";
            this.gcDocumentDescription.FieldName = "DESCRIPTION";
            this.gcDocumentDescription.Name = "gcDocumentDescription";
            this.gcDocumentDescription.OptionsColumn.AllowEdit = false;
            this.gcDocumentDescription.Width = 125;
            // 
            // gcFileName
            // 
            this.gcFileName.Caption = "File Name";
            this.gcFileName.FieldName = "ORIGINAL_F_NAME";
            this.gcFileName.Name = "gcFileName";
            this.gcFileName.OptionsColumn.AllowEdit = false;
            this.gcFileName.Visible = true;
            this.gcFileName.VisibleIndex = 3;
            this.gcFileName.Width = 359;
            // 
            // gcCreatedBy
            // 
            this.gcCreatedBy.Caption = "Created By";
            this.gcCreatedBy.FieldName = "CREATED_BY";
            this.gcCreatedBy.Name = "gcCreatedBy";
            this.gcCreatedBy.OptionsColumn.AllowEdit = false;
            this.gcCreatedBy.Width = 100;
            // 
            // gcRevisionNumber
            // 
            this.gcRevisionNumber.Caption = "Internal Revision Number";
            this.gcRevisionNumber.FieldName = "LINK_OBJECT_INT_REV_NO";
            this.gcRevisionNumber.Name = "gcRevisionNumber";
            this.gcRevisionNumber.OptionsColumn.AllowEdit = false;
            this.gcRevisionNumber.Visible = true;
            this.gcRevisionNumber.VisibleIndex = 1;
            this.gcRevisionNumber.Width = 100;
            // 
            // gcVersionNumber
            // 
            this.gcVersionNumber.Caption = "Version Number";
            this.gcVersionNumber.FieldName = "LINK_OBJECT_VER_NO";
            this.gcVersionNumber.Name = "gcVersionNumber";
            this.gcVersionNumber.Width = 67;
            // 
            // gcINTREV
            // 
            this.gcINTREV.Caption = "gridColumn1";
            this.gcINTREV.FieldName = "INT_REV_NO";
            this.gcINTREV.Name = "gcINTREV";
            this.gcINTREV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(2, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select the files for consolidation";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(470, 320);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(400, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(66, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "View";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAttach
            // 
            this.btnAttach.Location = new System.Drawing.Point(313, 320);
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Size = new System.Drawing.Size(83, 23);
            this.btnAttach.TabIndex = 4;
            this.btnAttach.Text = "Attach";
            this.btnAttach.UseVisualStyleBackColor = true;
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            // 
            // btnAttachReviewedFile
            // 
            this.btnAttachReviewedFile.Location = new System.Drawing.Point(172, 320);
            this.btnAttachReviewedFile.Name = "btnAttachReviewedFile";
            this.btnAttachReviewedFile.Size = new System.Drawing.Size(137, 23);
            this.btnAttachReviewedFile.TabIndex = 5;
            this.btnAttachReviewedFile.Text = "Attach Reviewed File";
            this.btnAttachReviewedFile.UseVisualStyleBackColor = true;
            this.btnAttachReviewedFile.Visible = false;
            this.btnAttachReviewedFile.Click += new System.EventHandler(this.btnAttachReviewedFile_Click);
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(12, 323);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(114, 17);
            this.chkSelectAll.TabIndex = 6;
            this.chkSelectAll.Text = "Select/Deselect All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // chkShowRevs
            // 
            this.chkShowRevs.AutoSize = true;
            this.chkShowRevs.Location = new System.Drawing.Point(435, 8);
            this.chkShowRevs.Name = "chkShowRevs";
            this.chkShowRevs.Size = new System.Drawing.Size(110, 17);
            this.chkShowRevs.TabIndex = 7;
            this.chkShowRevs.Text = "Show all revisions";
            this.chkShowRevs.UseVisualStyleBackColor = true;
            this.chkShowRevs.CheckStateChanged += new System.EventHandler(this.chkShowRevs_CheckStateChanged);
            // 
            // frmConsolidatedComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 349);
            this.Controls.Add(this.chkShowRevs);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnAttachReviewedFile);
            this.Controls.Add(this.btnAttach);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grdConsComent);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConsolidatedComment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Consolidated Comment";
            this.Load += new System.EventHandler(this.frmConsolidatedComment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdConsComent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvcConsComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl grdConsComent;
        private DevExpress.XtraGrid.Views.Grid.GridView gvcConsComment;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheck;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcContent;
        private DevExpress.XtraGrid.Columns.GridColumn gcVersionNumber;
        private System.Windows.Forms.Button btnAttach;
        private System.Windows.Forms.Button btnAttachReviewedFile;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.CheckBox chkShowRevs;
        private DevExpress.XtraGrid.Columns.GridColumn gcINTREV;
    }
}
