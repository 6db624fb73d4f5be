namespace Document
{
    partial class frmPendingReplRequests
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPendingReplRequests));
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdReplicationDetails = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcReplicationStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVersionNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocLastEditedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReqRaisedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReqRaisedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcServerDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReplicationTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcErrorDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcNoOfSheets = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnReplicate = new System.Windows.Forms.Button();
            this.btnExportToXL = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpSearch = new System.Windows.Forms.GroupBox();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.lblToDate = new System.Windows.Forms.Label();
            this.lblFromDate = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customViewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReplicationDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.gpSearch.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView2;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            // 
            // grdReplicationDetails
            // 
            resources.ApplyResources(this.grdReplicationDetails, "grdReplicationDetails");
            this.grdReplicationDetails.MainView = this.gridView1;
            this.grdReplicationDetails.Name = "grdReplicationDetails";
            this.grdReplicationDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcReplicationStatus,
            this.gcDocNo,
            this.gcDocDesc,
            this.gcRevNo,
            this.gcVersionNo,
            this.gcSheetNo,
            this.gcOrderID,
            this.gcOrderDesc,
            this.gcDocCreatedOn,
            this.gcDocLastEditedOn,
            this.gcReqRaisedOn,
            this.gcReqRaisedBy,
            this.gcServerDesc,
            this.gcReplicationTo,
            this.gcErrorDetails,
            this.gcDocType,
            this.gcNoOfSheets});
            this.gridView1.GridControl = this.grdReplicationDetails;
            this.gridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            // 
            // gcReplicationStatus
            // 
            resources.ApplyResources(this.gcReplicationStatus, "gcReplicationStatus");
            this.gcReplicationStatus.FieldName = "REPLICATION_STATUS";
            this.gcReplicationStatus.MinWidth = 110;
            this.gcReplicationStatus.Name = "gcReplicationStatus";
            this.gcReplicationStatus.OptionsColumn.AllowEdit = false;
            this.gcReplicationStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocNo
            // 
            resources.ApplyResources(this.gcDocNo, "gcDocNo");
            this.gcDocNo.FieldName = "DOC_NO";
            this.gcDocNo.MinWidth = 110;
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowEdit = false;
            this.gcDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocDesc
            // 
            resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
            this.gcDocDesc.FieldName = "DOC_DESCRIPTION";
            this.gcDocDesc.MinWidth = 110;
            this.gcDocDesc.Name = "gcDocDesc";
            this.gcDocDesc.OptionsColumn.AllowEdit = false;
            this.gcDocDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcRevNo
            // 
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.FieldName = "REV_NO_VALUE";
            this.gcRevNo.MinWidth = 110;
            this.gcRevNo.Name = "gcRevNo";
            this.gcRevNo.OptionsColumn.AllowEdit = false;
            this.gcRevNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcVersionNo
            // 
            resources.ApplyResources(this.gcVersionNo, "gcVersionNo");
            this.gcVersionNo.FieldName = "VERSION_NO";
            this.gcVersionNo.MinWidth = 110;
            this.gcVersionNo.Name = "gcVersionNo";
            this.gcVersionNo.OptionsColumn.AllowEdit = false;
            this.gcVersionNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcSheetNo
            // 
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.MinWidth = 100;
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.OptionsColumn.AllowEdit = false;
            // 
            // gcOrderID
            // 
            resources.ApplyResources(this.gcOrderID, "gcOrderID");
            this.gcOrderID.FieldName = "ORDER_NO";
            this.gcOrderID.MinWidth = 110;
            this.gcOrderID.Name = "gcOrderID";
            this.gcOrderID.OptionsColumn.AllowEdit = false;
            this.gcOrderID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcOrderDesc
            // 
            resources.ApplyResources(this.gcOrderDesc, "gcOrderDesc");
            this.gcOrderDesc.FieldName = "ORDER_DESC";
            this.gcOrderDesc.MinWidth = 110;
            this.gcOrderDesc.Name = "gcOrderDesc";
            this.gcOrderDesc.OptionsColumn.AllowEdit = false;
            this.gcOrderDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocCreatedOn
            // 
            resources.ApplyResources(this.gcDocCreatedOn, "gcDocCreatedOn");
            this.gcDocCreatedOn.FieldName = "CREATED_ON";
            this.gcDocCreatedOn.MinWidth = 110;
            this.gcDocCreatedOn.Name = "gcDocCreatedOn";
            this.gcDocCreatedOn.OptionsColumn.AllowEdit = false;
            this.gcDocCreatedOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocLastEditedOn
            // 
            resources.ApplyResources(this.gcDocLastEditedOn, "gcDocLastEditedOn");
            this.gcDocLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.gcDocLastEditedOn.MinWidth = 110;
            this.gcDocLastEditedOn.Name = "gcDocLastEditedOn";
            this.gcDocLastEditedOn.OptionsColumn.AllowEdit = false;
            this.gcDocLastEditedOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcReqRaisedOn
            // 
            resources.ApplyResources(this.gcReqRaisedOn, "gcReqRaisedOn");
            this.gcReqRaisedOn.FieldName = "LAST_ACCESSED";
            this.gcReqRaisedOn.MinWidth = 110;
            this.gcReqRaisedOn.Name = "gcReqRaisedOn";
            this.gcReqRaisedOn.OptionsColumn.AllowEdit = false;
            this.gcReqRaisedOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcReqRaisedBy
            // 
            resources.ApplyResources(this.gcReqRaisedBy, "gcReqRaisedBy");
            this.gcReqRaisedBy.FieldName = "RAISED_BY";
            this.gcReqRaisedBy.MinWidth = 110;
            this.gcReqRaisedBy.Name = "gcReqRaisedBy";
            this.gcReqRaisedBy.OptionsColumn.AllowEdit = false;
            this.gcReqRaisedBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcReqRaisedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcServerDesc
            // 
            resources.ApplyResources(this.gcServerDesc, "gcServerDesc");
            this.gcServerDesc.FieldName = "SERVER_DESC";
            this.gcServerDesc.MinWidth = 110;
            this.gcServerDesc.Name = "gcServerDesc";
            this.gcServerDesc.OptionsColumn.AllowEdit = false;
            this.gcServerDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcReplicationTo
            // 
            resources.ApplyResources(this.gcReplicationTo, "gcReplicationTo");
            this.gcReplicationTo.FieldName = "TOSERVER";
            this.gcReplicationTo.Name = "gcReplicationTo";
            this.gcReplicationTo.OptionsColumn.AllowEdit = false;
            // 
            // gcErrorDetails
            // 
            resources.ApplyResources(this.gcErrorDetails, "gcErrorDetails");
            this.gcErrorDetails.FieldName = "ERROR_DETAILS";
            this.gcErrorDetails.MinWidth = 110;
            this.gcErrorDetails.Name = "gcErrorDetails";
            this.gcErrorDetails.OptionsColumn.AllowEdit = false;
            this.gcErrorDetails.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcDocType
            // 
            resources.ApplyResources(this.gcDocType, "gcDocType");
            this.gcDocType.FieldName = "DOCUMENT_TYPE";
            this.gcDocType.Name = "gcDocType";
            this.gcDocType.OptionsColumn.AllowEdit = false;
            this.gcDocType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcNoOfSheets
            // 
            resources.ApplyResources(this.gcNoOfSheets, "gcNoOfSheets");
            this.gcNoOfSheets.FieldName = "NO_OF_SHEETS";
            this.gcNoOfSheets.Name = "gcNoOfSheets";
            this.gcNoOfSheets.OptionsColumn.AllowEdit = false;
            // 
            // btnReplicate
            // 
            resources.ApplyResources(this.btnReplicate, "btnReplicate");
            this.btnReplicate.Name = "btnReplicate";
            this.btnReplicate.UseVisualStyleBackColor = true;
            this.btnReplicate.Click += new System.EventHandler(this.btnReplicate_Click);
            // 
            // btnExportToXL
            // 
            resources.ApplyResources(this.btnExportToXL, "btnExportToXL");
            this.btnExportToXL.Name = "btnExportToXL";
            this.btnExportToXL.UseVisualStyleBackColor = true;
            this.btnExportToXL.Click += new System.EventHandler(this.btnExportToXL_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gpSearch
            // 
            this.gpSearch.Controls.Add(this.dtpToDate);
            this.gpSearch.Controls.Add(this.dtpFromDate);
            this.gpSearch.Controls.Add(this.lblToDate);
            this.gpSearch.Controls.Add(this.lblFromDate);
            this.gpSearch.Controls.Add(this.btnSearch);
            resources.ApplyResources(this.gpSearch, "gpSearch");
            this.gpSearch.Name = "gpSearch";
            this.gpSearch.TabStop = false;
            // 
            // dtpToDate
            // 
            resources.ApplyResources(this.dtpToDate, "dtpToDate");
            this.dtpToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpToDate.Name = "dtpToDate";
            // 
            // dtpFromDate
            // 
            resources.ApplyResources(this.dtpFromDate, "dtpFromDate");
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFromDate.Name = "dtpFromDate";
            // 
            // lblToDate
            // 
            resources.ApplyResources(this.lblToDate, "lblToDate");
            this.lblToDate.Name = "lblToDate";
            // 
            // lblFromDate
            // 
            resources.ApplyResources(this.lblFromDate, "lblFromDate");
            this.lblFromDate.Name = "lblFromDate";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customViewsToolStripMenuItem,
            this.defaultViewToolStripMenuItem});
            this.viewToolStripMenuItem.Image = global::Document.Properties.Resources.add_existing16x16;
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            // 
            // customViewsToolStripMenuItem
            // 
            this.customViewsToolStripMenuItem.Name = "customViewsToolStripMenuItem";
            resources.ApplyResources(this.customViewsToolStripMenuItem, "customViewsToolStripMenuItem");
            this.customViewsToolStripMenuItem.Click += new System.EventHandler(this.customViewsToolStripMenuItem_Click);
            // 
            // defaultViewToolStripMenuItem
            // 
            resources.ApplyResources(this.defaultViewToolStripMenuItem, "defaultViewToolStripMenuItem");
            this.defaultViewToolStripMenuItem.Name = "defaultViewToolStripMenuItem";
            this.defaultViewToolStripMenuItem.Click += new System.EventHandler(this.defaultViewToolStripMenuItem_Click);
            // 
            // frmPendingReplRequests
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.gpSearch);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExportToXL);
            this.Controls.Add(this.btnReplicate);
            this.Controls.Add(this.grdReplicationDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPendingReplRequests";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmPendingReplRequests_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReplicationDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.gpSearch.ResumeLayout(false);
            this.gpSearch.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.GridControl grdReplicationDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Button btnReplicate;
        private System.Windows.Forms.Button btnExportToXL;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcVersionNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocLastEditedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcReqRaisedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcReqRaisedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderID;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcServerDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcErrorDetails;
        private DevExpress.XtraGrid.Columns.GridColumn gcReplicationStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcReplicationTo;
        
        private DevExpress.XtraGrid.Columns.GridColumn gcDocType;
        private DevExpress.XtraGrid.Columns.GridColumn gcNoOfSheets;
        private System.Windows.Forms.GroupBox gpSearch;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.Label lblToDate;
        private System.Windows.Forms.Label lblFromDate;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customViewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultViewToolStripMenuItem;









    }
}
