namespace Document
{
    partial class frmMultipleCheckoutDocuments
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMultipleCheckoutDocuments));
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.grdMultiChkOutDoc = new DevExpress.XtraGrid.GridControl();
            this.gvMultiChkOutDoc = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rchSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcDocumentNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMultiChkOutDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMultiChkOutDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkSelectAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.grdMultiChkOutDoc);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOpen);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // grdMultiChkOutDoc
            // 
            resources.ApplyResources(this.grdMultiChkOutDoc, "grdMultiChkOutDoc");
            this.grdMultiChkOutDoc.MainView = this.gvMultiChkOutDoc;
            this.grdMultiChkOutDoc.Name = "grdMultiChkOutDoc";
            this.grdMultiChkOutDoc.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rchSelect});
            this.grdMultiChkOutDoc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMultiChkOutDoc});
            // 
            // gvMultiChkOutDoc
            // 
            this.gvMultiChkOutDoc.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelect,
            this.gcDocumentNo,
            this.gcTaskname});
            this.gvMultiChkOutDoc.GridControl = this.grdMultiChkOutDoc;
            this.gvMultiChkOutDoc.Name = "gvMultiChkOutDoc";
            this.gvMultiChkOutDoc.OptionsCustomization.AllowGroup = false;
            this.gvMultiChkOutDoc.OptionsMenu.EnableColumnMenu = false;
            this.gvMultiChkOutDoc.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMultiChkOutDoc.OptionsView.ShowGroupPanel = false;
            // 
            // gcSelect
            // 
            resources.ApplyResources(this.gcSelect, "gcSelect");
            this.gcSelect.ColumnEdit = this.rchSelect;
            this.gcSelect.FieldName = "ICHK";
            this.gcSelect.Name = "gcSelect";
            this.gcSelect.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcSelect.OptionsColumn.AllowMove = false;
            this.gcSelect.OptionsFilter.AllowFilter = false;
            // 
            // rchSelect
            // 
            resources.ApplyResources(this.rchSelect, "rchSelect");
            this.rchSelect.Name = "rchSelect";
            this.rchSelect.ValueChecked = 1;
            this.rchSelect.ValueUnchecked = 0;
            this.rchSelect.CheckStateChanged += new System.EventHandler(this.rchSelect_CheckStateChanged);
            // 
            // gcDocumentNo
            // 
            resources.ApplyResources(this.gcDocumentNo, "gcDocumentNo");
            this.gcDocumentNo.FieldName = "DOC_NO";
            this.gcDocumentNo.Name = "gcDocumentNo";
            this.gcDocumentNo.OptionsColumn.AllowEdit = false;
            this.gcDocumentNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcDocumentNo.OptionsColumn.AllowMove = false;
            // 
            // gcTaskname
            // 
            resources.ApplyResources(this.gcTaskname, "gcTaskname");
            this.gcTaskname.FieldName = "TASK_NAME";
            this.gcTaskname.Name = "gcTaskname";
            this.gcTaskname.OptionsColumn.AllowEdit = false;
            this.gcTaskname.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTaskname.OptionsColumn.AllowMove = false;
            // 
            // frmMultipleCheckoutDocuments
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMultipleCheckoutDocuments";
            this.Load += new System.EventHandler(this.frmMultipleCheckoutDocuments_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMultiChkOutDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMultiChkOutDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchSelect)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.GridControl grdMultiChkOutDoc;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMultiChkOutDoc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOpen;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskname;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rchSelect;
    }
}
