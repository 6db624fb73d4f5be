namespace Document
{
    partial class frmSearchView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchView));
            this.tpPrivate = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPrivate = new System.Windows.Forms.TextBox();
            this.xtlPrivate = new DevExpress.XtraTreeList.TreeList();
            this.tlcViewName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.tcSearch = new System.Windows.Forms.TabControl();
            this.tpPublic = new System.Windows.Forms.TabPage();
            this.txtPublic = new System.Windows.Forms.TextBox();
            this.xtlPublic = new DevExpress.XtraTreeList.TreeList();
            this.tlcViewNamePublic = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnReplace = new System.Windows.Forms.Button();
            this.tpPrivate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPrivate)).BeginInit();
            this.tcSearch.SuspendLayout();
            this.tpPublic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPublic)).BeginInit();
            this.SuspendLayout();
            // 
            // tpPrivate
            // 
            this.tpPrivate.Controls.Add(this.label2);
            this.tpPrivate.Controls.Add(this.txtPrivate);
            this.tpPrivate.Controls.Add(this.xtlPrivate);
            resources.ApplyResources(this.tpPrivate, "tpPrivate");
            this.tpPrivate.Name = "tpPrivate";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtPrivate
            // 
            resources.ApplyResources(this.txtPrivate, "txtPrivate");
            this.txtPrivate.Name = "txtPrivate";
            // 
            // xtlPrivate
            // 
            this.xtlPrivate.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcViewName});
            resources.ApplyResources(this.xtlPrivate, "xtlPrivate");
            this.xtlPrivate.Name = "xtlPrivate";
            this.xtlPrivate.OptionsBehavior.Editable = false;
            this.xtlPrivate.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlPrivate.OptionsView.ShowFocusedFrame = false;
            this.xtlPrivate.OptionsView.ShowRoot = false;
            this.xtlPrivate.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlPrivate_FocusedNodeChanged);
            this.xtlPrivate.SelectionChanged += new System.EventHandler(this.xtlPrivate_SelectionChanged);
            // 
            // tlcViewName
            // 
            resources.ApplyResources(this.tlcViewName, "tlcViewName");
            this.tlcViewName.FieldName = "VIEW_NAME";
            this.tlcViewName.Name = "tlcViewName";
            this.tlcViewName.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tcSearch
            // 
            resources.ApplyResources(this.tcSearch, "tcSearch");
            this.tcSearch.Controls.Add(this.tpPublic);
            this.tcSearch.Controls.Add(this.tpPrivate);
            this.tcSearch.Name = "tcSearch";
            this.tcSearch.SelectedIndex = 0;
            // 
            // tpPublic
            // 
            this.tpPublic.Controls.Add(this.label1);
            this.tpPublic.Controls.Add(this.txtPublic);
            this.tpPublic.Controls.Add(this.xtlPublic);
            resources.ApplyResources(this.tpPublic, "tpPublic");
            this.tpPublic.Name = "tpPublic";
            // 
            // txtPublic
            // 
            resources.ApplyResources(this.txtPublic, "txtPublic");
            this.txtPublic.Name = "txtPublic";
            // 
            // xtlPublic
            // 
            this.xtlPublic.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcViewNamePublic,
            this.treeListColumn1});
            resources.ApplyResources(this.xtlPublic, "xtlPublic");
            this.xtlPublic.Name = "xtlPublic";
            this.xtlPublic.OptionsBehavior.Editable = false;
            this.xtlPublic.OptionsMenu.EnableColumnMenu = false;
            this.xtlPublic.OptionsMenu.EnableFooterMenu = false;
            this.xtlPublic.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlPublic.OptionsView.ShowFocusedFrame = false;
            this.xtlPublic.OptionsView.ShowRoot = false;
            this.xtlPublic.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlPublic_FocusedNodeChanged);
            this.xtlPublic.SelectionChanged += new System.EventHandler(this.xtlPublic_SelectionChanged);
            // 
            // tlcViewNamePublic
            // 
            resources.ApplyResources(this.tlcViewNamePublic, "tlcViewNamePublic");
            this.tlcViewNamePublic.FieldName = "VIEW_NAME";
            this.tlcViewNamePublic.Name = "tlcViewNamePublic";
            this.tlcViewNamePublic.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcViewNamePublic.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "FILE_ID";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "FILE_ID";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // btnReplace
            // 
            resources.ApplyResources(this.btnReplace, "btnReplace");
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // frmSearchView
            // 
            this.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.tcSearch);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearchView";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearchView_FormClosing);
            this.Load += new System.EventHandler(this.frmSearchView_Load);
            this.tpPrivate.ResumeLayout(false);
            this.tpPrivate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPrivate)).EndInit();
            this.tcSearch.ResumeLayout(false);
            this.tpPublic.ResumeLayout(false);
            this.tpPublic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPublic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tpPrivate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPrivate;
        private DevExpress.XtraTreeList.TreeList xtlPrivate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcViewName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tcSearch;
        private System.Windows.Forms.TabPage tpPublic;
        private System.Windows.Forms.TextBox txtPublic;
        private DevExpress.XtraTreeList.TreeList xtlPublic;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcViewNamePublic;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private System.Windows.Forms.Button btnReplace;
    }
}
