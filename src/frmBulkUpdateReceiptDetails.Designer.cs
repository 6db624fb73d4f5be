namespace Document
{
    partial class frmBulkUpdateReceiptDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkUpdateReceiptDetails));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelectTask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChkSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcTaskId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcInternalStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiInternalStatusCode = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcInternalStatusDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevision_Required = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRevReq = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcExpReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiReceiptDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.grdBulkUpdateDetails = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDocIntSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcInternalStatusDesciption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpRecDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExtAgencyTransNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExtAgencyTransRcptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiTransmittalDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcInternalStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcInternalStatusDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisionRequired = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkSelect = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnBulkUpdate = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.chkSelect1 = new System.Windows.Forms.CheckBox();
            this.gcSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternalStatusCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRevReq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiReceiptDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiReceiptDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdBulkUpdateDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTransmittalDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTransmittalDate.VistaTimeProperties)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelectTask,
            this.gcTaskId,
            this.gcTaskName,
            this.gcInternalStatus,
            this.gcInternalStatusDesc,
            this.gcRevision_Required,
            this.gcExpReceiptDate});
            this.gridView2.GridControl = this.grdBulkUpdateDetails;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            // 
            // gcSelectTask
            // 
            resources.ApplyResources(this.gcSelectTask, "gcSelectTask");
            this.gcSelectTask.ColumnEdit = this.rpiChkSelect;
            this.gcSelectTask.FieldName = "ICHK";
            this.gcSelectTask.Name = "gcSelectTask";
            this.gcSelectTask.OptionsFilter.AllowAutoFilter = false;
            this.gcSelectTask.OptionsFilter.AllowFilter = false;
            // 
            // rpiChkSelect
            // 
            resources.ApplyResources(this.rpiChkSelect, "rpiChkSelect");
            this.rpiChkSelect.Name = "rpiChkSelect";
            this.rpiChkSelect.ValueChecked = 1;
            this.rpiChkSelect.ValueUnchecked = 0;
            this.rpiChkSelect.CheckStateChanged += new System.EventHandler(this.rpiChkSelect_CheckStateChanged);
            // 
            // gcTaskId
            // 
            resources.ApplyResources(this.gcTaskId, "gcTaskId");
            this.gcTaskId.FieldName = "TASK_ID";
            this.gcTaskId.Name = "gcTaskId";
            this.gcTaskId.OptionsColumn.AllowEdit = false;
            this.gcTaskId.OptionsColumn.ShowInCustomizationForm = false;
            this.gcTaskId.OptionsFilter.AllowAutoFilter = false;
            this.gcTaskId.OptionsFilter.AllowFilter = false;
            // 
            // gcTaskName
            // 
            resources.ApplyResources(this.gcTaskName, "gcTaskName");
            this.gcTaskName.FieldName = "TASK_NAME";
            this.gcTaskName.MinWidth = 100;
            this.gcTaskName.Name = "gcTaskName";
            this.gcTaskName.OptionsColumn.AllowEdit = false;
            this.gcTaskName.OptionsFilter.AllowAutoFilter = false;
            this.gcTaskName.OptionsFilter.AllowFilter = false;
            // 
            // gcInternalStatus
            // 
            resources.ApplyResources(this.gcInternalStatus, "gcInternalStatus");
            this.gcInternalStatus.ColumnEdit = this.rpiInternalStatusCode;
            this.gcInternalStatus.FieldName = "INT_APPR_STATUS_CODE";
            this.gcInternalStatus.MinWidth = 100;
            this.gcInternalStatus.Name = "gcInternalStatus";
            this.gcInternalStatus.OptionsColumn.ReadOnly = true;
            this.gcInternalStatus.OptionsFilter.AllowAutoFilter = false;
            this.gcInternalStatus.OptionsFilter.AllowFilter = false;
            // 
            // rpiInternalStatusCode
            // 
            resources.ApplyResources(this.rpiInternalStatusCode, "rpiInternalStatusCode");
            this.rpiInternalStatusCode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiInternalStatusCode.Name = "rpiInternalStatusCode";
            this.rpiInternalStatusCode.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiInternalStatusCode_ButtonClick);
            // 
            // gcInternalStatusDesc
            // 
            resources.ApplyResources(this.gcInternalStatusDesc, "gcInternalStatusDesc");
            this.gcInternalStatusDesc.FieldName = "INTR_STAT_DESC";
            this.gcInternalStatusDesc.MinWidth = 100;
            this.gcInternalStatusDesc.Name = "gcInternalStatusDesc";
            this.gcInternalStatusDesc.OptionsColumn.AllowEdit = false;
            // 
            // gcRevision_Required
            // 
            resources.ApplyResources(this.gcRevision_Required, "gcRevision_Required");
            this.gcRevision_Required.ColumnEdit = this.rpiRevReq;
            this.gcRevision_Required.FieldName = "REVISION_REQUIRED";
            this.gcRevision_Required.Name = "gcRevision_Required";
            this.gcRevision_Required.OptionsFilter.AllowAutoFilter = false;
            this.gcRevision_Required.OptionsFilter.AllowFilter = false;
            // 
            // rpiRevReq
            // 
            resources.ApplyResources(this.rpiRevReq, "rpiRevReq");
            this.rpiRevReq.Name = "rpiRevReq";
            this.rpiRevReq.ValueChecked = 1;
            this.rpiRevReq.ValueUnchecked = 0;
            // 
            // gcExpReceiptDate
            // 
            resources.ApplyResources(this.gcExpReceiptDate, "gcExpReceiptDate");
            this.gcExpReceiptDate.ColumnEdit = this.rpiReceiptDate;
            this.gcExpReceiptDate.FieldName = "EXPECTED_RCPT_DATE";
            this.gcExpReceiptDate.Name = "gcExpReceiptDate";
            // 
            // rpiReceiptDate
            // 
            resources.ApplyResources(this.rpiReceiptDate, "rpiReceiptDate");
            this.rpiReceiptDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiReceiptDate.Buttons"))))});
            this.rpiReceiptDate.Name = "rpiReceiptDate";
            this.rpiReceiptDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // grdBulkUpdateDetails
            // 
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Level1";
            gridLevelNode2.LevelTemplate = this.gridView3;
            gridLevelNode2.RelationName = "Level2";
            this.grdBulkUpdateDetails.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            resources.ApplyResources(this.grdBulkUpdateDetails, "grdBulkUpdateDetails");
            this.grdBulkUpdateDetails.MainView = this.gridView1;
            this.grdBulkUpdateDetails.Name = "grdBulkUpdateDetails";
            this.grdBulkUpdateDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkSelect,
            this.rpiRevReq,
            this.rpiTransmittalDate,
            this.rpiInternalStatusCode,
            this.rpiReceiptDate});
            this.grdBulkUpdateDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3,
            this.gridView1,
            this.gridView2});
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDocIntSelect,
            this.gcDocumentNumber,
            this.gcDocDescription,
            this.gcIntStatusCode,
            this.gcInternalStatusDesciption,
            this.gcRevReq,
            this.gcExpRecDate});
            this.gridView3.GridControl = this.grdBulkUpdateDetails;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // gcDocIntSelect
            // 
            resources.ApplyResources(this.gcDocIntSelect, "gcDocIntSelect");
            this.gcDocIntSelect.ColumnEdit = this.rpiChkSelect;
            this.gcDocIntSelect.FieldName = "ICHK";
            this.gcDocIntSelect.Name = "gcDocIntSelect";
            this.gcDocIntSelect.OptionsFilter.AllowAutoFilter = false;
            this.gcDocIntSelect.OptionsFilter.AllowFilter = false;
            // 
            // gcDocumentNumber
            // 
            resources.ApplyResources(this.gcDocumentNumber, "gcDocumentNumber");
            this.gcDocumentNumber.FieldName = "DOC_NO";
            this.gcDocumentNumber.Name = "gcDocumentNumber";
            this.gcDocumentNumber.OptionsColumn.AllowEdit = false;
            this.gcDocumentNumber.OptionsFilter.AllowAutoFilter = false;
            this.gcDocumentNumber.OptionsFilter.AllowFilter = false;
            // 
            // gcDocDescription
            // 
            resources.ApplyResources(this.gcDocDescription, "gcDocDescription");
            this.gcDocDescription.FieldName = "DOC_DESCRIPTION";
            this.gcDocDescription.Name = "gcDocDescription";
            this.gcDocDescription.OptionsColumn.AllowEdit = false;
            this.gcDocDescription.OptionsFilter.AllowAutoFilter = false;
            this.gcDocDescription.OptionsFilter.AllowFilter = false;
            // 
            // gcIntStatusCode
            // 
            resources.ApplyResources(this.gcIntStatusCode, "gcIntStatusCode");
            this.gcIntStatusCode.ColumnEdit = this.rpiInternalStatusCode;
            this.gcIntStatusCode.FieldName = "INT_APPR_STATUS_CODE";
            this.gcIntStatusCode.Name = "gcIntStatusCode";
            this.gcIntStatusCode.OptionsColumn.ReadOnly = true;
            this.gcIntStatusCode.OptionsFilter.AllowAutoFilter = false;
            this.gcIntStatusCode.OptionsFilter.AllowFilter = false;
            // 
            // gcInternalStatusDesciption
            // 
            resources.ApplyResources(this.gcInternalStatusDesciption, "gcInternalStatusDesciption");
            this.gcInternalStatusDesciption.FieldName = "INTR_STAT_DESC";
            this.gcInternalStatusDesciption.Name = "gcInternalStatusDesciption";
            this.gcInternalStatusDesciption.OptionsColumn.AllowEdit = false;
            this.gcInternalStatusDesciption.OptionsFilter.AllowAutoFilter = false;
            this.gcInternalStatusDesciption.OptionsFilter.AllowFilter = false;
            // 
            // gcRevReq
            // 
            resources.ApplyResources(this.gcRevReq, "gcRevReq");
            this.gcRevReq.ColumnEdit = this.rpiRevReq;
            this.gcRevReq.FieldName = "REVISION_REQUIRED";
            this.gcRevReq.Name = "gcRevReq";
            this.gcRevReq.OptionsFilter.AllowAutoFilter = false;
            this.gcRevReq.OptionsFilter.AllowFilter = false;
            // 
            // gcExpRecDate
            // 
            resources.ApplyResources(this.gcExpRecDate, "gcExpRecDate");
            this.gcExpRecDate.ColumnEdit = this.rpiReceiptDate;
            this.gcExpRecDate.FieldName = "EXPECTED_RCPT_DATE";
            this.gcExpRecDate.Name = "gcExpRecDate";
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSel,
            this.gcDocNo,
            this.gcDocDesc,
            this.gcExtAgencyTransNo,
            this.gcExtAgencyTransRcptDate,
            this.gcInternalStatusCode,
            this.gcInternalStatusDescr,
            this.gcRevisionRequired});
            this.gridView1.GridControl = this.grdBulkUpdateDetails;
            this.gridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcSel
            // 
            resources.ApplyResources(this.gcSel, "gcSel");
            this.gcSel.ColumnEdit = this.rpiChkSelect;
            this.gcSel.FieldName = "ICHK";
            this.gcSel.Name = "gcSel";
            // 
            // gcDocNo
            // 
            resources.ApplyResources(this.gcDocNo, "gcDocNo");
            this.gcDocNo.FieldName = "DOC_NO";
            this.gcDocNo.MinWidth = 125;
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowEdit = false;
            this.gcDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocNo.OptionsFilter.AllowAutoFilter = false;
            this.gcDocNo.OptionsFilter.AllowFilter = false;
            // 
            // gcDocDesc
            // 
            resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
            this.gcDocDesc.FieldName = "DOC_DESCRIPTION";
            this.gcDocDesc.MinWidth = 110;
            this.gcDocDesc.Name = "gcDocDesc";
            this.gcDocDesc.OptionsColumn.AllowEdit = false;
            this.gcDocDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocDesc.OptionsFilter.AllowAutoFilter = false;
            this.gcDocDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcExtAgencyTransNo
            // 
            resources.ApplyResources(this.gcExtAgencyTransNo, "gcExtAgencyTransNo");
            this.gcExtAgencyTransNo.FieldName = "EXT_AGENCY_TRN_NO";
            this.gcExtAgencyTransNo.MinWidth = 100;
            this.gcExtAgencyTransNo.Name = "gcExtAgencyTransNo";
            this.gcExtAgencyTransNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExtAgencyTransNo.OptionsFilter.AllowAutoFilter = false;
            this.gcExtAgencyTransNo.OptionsFilter.AllowFilter = false;
            // 
            // gcExtAgencyTransRcptDate
            // 
            resources.ApplyResources(this.gcExtAgencyTransRcptDate, "gcExtAgencyTransRcptDate");
            this.gcExtAgencyTransRcptDate.ColumnEdit = this.rpiTransmittalDate;
            this.gcExtAgencyTransRcptDate.FieldName = "EXT_AGENCY_TRN_RCPT_DATE";
            this.gcExtAgencyTransRcptDate.MinWidth = 100;
            this.gcExtAgencyTransRcptDate.Name = "gcExtAgencyTransRcptDate";
            this.gcExtAgencyTransRcptDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExtAgencyTransRcptDate.OptionsFilter.AllowAutoFilter = false;
            this.gcExtAgencyTransRcptDate.OptionsFilter.AllowFilter = false;
            // 
            // rpiTransmittalDate
            // 
            resources.ApplyResources(this.rpiTransmittalDate, "rpiTransmittalDate");
            this.rpiTransmittalDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiTransmittalDate.Buttons"))))});
            this.rpiTransmittalDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiTransmittalDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiTransmittalDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiTransmittalDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiTransmittalDate.Mask.EditMask = resources.GetString("rpiTransmittalDate.Mask.EditMask");
            this.rpiTransmittalDate.Name = "rpiTransmittalDate";
            this.rpiTransmittalDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiTransmittalDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiTransmittalDate_EditValueChanging);
            this.rpiTransmittalDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiTransmittalDate_ParseEditValue);
            // 
            // gcInternalStatusCode
            // 
            resources.ApplyResources(this.gcInternalStatusCode, "gcInternalStatusCode");
            this.gcInternalStatusCode.FieldName = "INT_APPR_STATUS_CODE";
            this.gcInternalStatusCode.MinWidth = 110;
            this.gcInternalStatusCode.Name = "gcInternalStatusCode";
            this.gcInternalStatusCode.OptionsColumn.AllowEdit = false;
            this.gcInternalStatusCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcInternalStatusCode.OptionsFilter.AllowAutoFilter = false;
            this.gcInternalStatusCode.OptionsFilter.AllowFilter = false;
            // 
            // gcInternalStatusDescr
            // 
            resources.ApplyResources(this.gcInternalStatusDescr, "gcInternalStatusDescr");
            this.gcInternalStatusDescr.FieldName = "INTR_STAT_DESC";
            this.gcInternalStatusDescr.MinWidth = 110;
            this.gcInternalStatusDescr.Name = "gcInternalStatusDescr";
            this.gcInternalStatusDescr.OptionsColumn.AllowEdit = false;
            this.gcInternalStatusDescr.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcInternalStatusDescr.OptionsFilter.AllowAutoFilter = false;
            this.gcInternalStatusDescr.OptionsFilter.AllowFilter = false;
            // 
            // gcRevisionRequired
            // 
            resources.ApplyResources(this.gcRevisionRequired, "gcRevisionRequired");
            this.gcRevisionRequired.ColumnEdit = this.rpiRevReq;
            this.gcRevisionRequired.FieldName = "REVISION_REQUIRED";
            this.gcRevisionRequired.MinWidth = 80;
            this.gcRevisionRequired.Name = "gcRevisionRequired";
            this.gcRevisionRequired.OptionsColumn.AllowEdit = false;
            this.gcRevisionRequired.OptionsColumn.ShowInCustomizationForm = false;
            this.gcRevisionRequired.OptionsFilter.AllowAutoFilter = false;
            this.gcRevisionRequired.OptionsFilter.AllowFilter = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkSelect);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.grdBulkUpdateDetails);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.chkSelect1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // chkSelect
            // 
            resources.ApplyResources(this.chkSelect, "chkSelect");
            this.chkSelect.Name = "chkSelect";
            this.chkSelect.UseVisualStyleBackColor = true;
            this.chkSelect.CheckedChanged += new System.EventHandler(this.chkSelect_CheckedChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnBulkUpdate});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbtnBulkUpdate
            // 
            resources.ApplyResources(this.tsbtnBulkUpdate, "tsbtnBulkUpdate");
            this.tsbtnBulkUpdate.Name = "tsbtnBulkUpdate";
            this.tsbtnBulkUpdate.Click += new System.EventHandler(this.tsbtnBulkUpdate_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // chkSelect1
            // 
            resources.ApplyResources(this.chkSelect1, "chkSelect1");
            this.chkSelect1.Name = "chkSelect1";
            this.chkSelect1.UseVisualStyleBackColor = true;
            // 
            // gcSelect
            // 
            resources.ApplyResources(this.gcSelect, "gcSelect");
            this.gcSelect.ColumnEdit = this.rpiChkSelect;
            this.gcSelect.FieldName = "ICHK";
            this.gcSelect.Name = "gcSelect";
            this.gcSelect.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcSelect.OptionsFilter.AllowAutoFilter = false;
            this.gcSelect.OptionsFilter.AllowFilter = false;
            // 
            // frmBulkUpdateReceiptDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmBulkUpdateReceiptDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmBulkUpdateReceiptDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternalStatusCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRevReq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiReceiptDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiReceiptDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdBulkUpdateDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTransmittalDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTransmittalDate)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.Columns.GridColumn gcExtAgencyTransRcptDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiTransmittalDate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkSelect;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtnBulkUpdate;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.GridControl grdBulkUpdateDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelectTask;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskId;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiInternalStatusCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalStatusDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevision_Required;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiRevReq;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpReceiptDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiReceiptDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocIntSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntStatusCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalStatusDesciption;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevReq;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpRecDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcSel;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcExtAgencyTransNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalStatusCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalStatusDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisionRequired;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.CheckBox chkSelect1;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelect;
    }
}
