namespace Document
{
    partial class frmAutolinkFiles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::Document.frmAutolinkFiles));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblInfos = new System.Windows.Forms.Label();
            this.rBtnBasicOption = new System.Windows.Forms.RadioButton();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.txtBasicText = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rBtnAdvaned = new System.Windows.Forms.RadioButton();
            this.gcAdvanced = new DevExpress.XtraGrid.GridControl();
            this.conMnuDeleteEntry = new System.Windows.Forms.ContextMenuStrip();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcObjetcts = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIobjects = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcProperties = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIproperties = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcCharectersString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIcharStringEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcInsert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIconditions = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.tlpGrid = new DevExpress.Utils.ToolTipController();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcAdvanced)).BeginInit();
            this.conMnuDeleteEntry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIobjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIproperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIcharStringEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIconditions)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblInfos);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblInfos
            // 
            resources.ApplyResources(this.lblInfos, "lblInfos");
            this.lblInfos.Name = "lblInfos";
            // 
            // rBtnBasicOption
            // 
            resources.ApplyResources(this.rBtnBasicOption, "rBtnBasicOption");
            this.rBtnBasicOption.Checked = true;
            this.rBtnBasicOption.Name = "rBtnBasicOption";
            this.rBtnBasicOption.TabStop = true;
            this.rBtnBasicOption.UseVisualStyleBackColor = true;
            this.rBtnBasicOption.CheckedChanged += new System.EventHandler(this.rBtnBasicOption_CheckedChanged);
            // 
            // lblInfo2
            // 
            resources.ApplyResources(this.lblInfo2, "lblInfo2");
            this.lblInfo2.Name = "lblInfo2";
            // 
            // txtBasicText
            // 
            resources.ApplyResources(this.txtBasicText, "txtBasicText");
            this.txtBasicText.Name = "txtBasicText";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rBtnAdvaned);
            this.groupBox3.Controls.Add(this.lblInfo2);
            this.groupBox3.Controls.Add(this.txtBasicText);
            this.groupBox3.Controls.Add(this.gcAdvanced);
            this.groupBox3.Controls.Add(this.rBtnBasicOption);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // rBtnAdvaned
            // 
            resources.ApplyResources(this.rBtnAdvaned, "rBtnAdvaned");
            this.rBtnAdvaned.Name = "rBtnAdvaned";
            this.rBtnAdvaned.UseVisualStyleBackColor = true;
            this.rBtnAdvaned.CheckedChanged += new System.EventHandler(this.rBtnAdvaned_CheckedChanged);
            // 
            // gcAdvanced
            // 
            this.gcAdvanced.ContextMenuStrip = this.conMnuDeleteEntry;
            resources.ApplyResources(this.gcAdvanced, "gcAdvanced");
            this.gcAdvanced.MainView = this.gridView1;
            this.gcAdvanced.Name = "gcAdvanced";
            this.gcAdvanced.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RPIobjects,
            this.RPIproperties,
            this.RPIcharStringEdit,
            this.RPIconditions});
            this.gcAdvanced.ToolTipController = this.tlpGrid;
            this.gcAdvanced.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // conMnuDeleteEntry
            // 
            this.conMnuDeleteEntry.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDelete});
            this.conMnuDeleteEntry.Name = "conMnuDeleteEntry";
            resources.ApplyResources(this.conMnuDeleteEntry, "conMnuDeleteEntry");
            this.conMnuDeleteEntry.Opening += new System.ComponentModel.CancelEventHandler(this.conMnuDeleteEntry_Opening);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Image = global::Document.Properties.Resources.Delete;
            this.tsmDelete.Name = "tsmDelete";
            resources.ApplyResources(this.tsmDelete, "tsmDelete");
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcObjetcts,
            this.gcProperties,
            this.gcCharectersString,
            this.gcInsert,
            this.gcCondition});
            this.gridView1.GridControl = this.gcAdvanced;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // gcObjetcts
            // 
            resources.ApplyResources(this.gcObjetcts, "gcObjetcts");
            this.gcObjetcts.ColumnEdit = this.RPIobjects;
            this.gcObjetcts.FieldName = "OBJECT";
            this.gcObjetcts.Name = "gcObjetcts";
            this.gcObjetcts.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcObjetcts.OptionsColumn.AllowMove = false;
            this.gcObjetcts.OptionsFilter.AllowAutoFilter = false;
            this.gcObjetcts.OptionsFilter.AllowFilter = false;
            // 
            // RPIobjects
            // 
            resources.ApplyResources(this.RPIobjects, "RPIobjects");
            this.RPIobjects.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIobjects.Buttons"))))});
            this.RPIobjects.Items.AddRange(new object[] {
            resources.GetString("RPIobjects.Items"),
            resources.GetString("RPIobjects.Items1"),
            resources.GetString("RPIobjects.Items2"),
            resources.GetString("RPIobjects.Items3"),
            resources.GetString("RPIobjects.Items4"),
            resources.GetString("RPIobjects.Items5"),
            resources.GetString("RPIobjects.Items6")});
            this.RPIobjects.Name = "RPIobjects";
            this.RPIobjects.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RPIobjects.SelectedIndexChanged += new System.EventHandler(this.RPIobjects_SelectedIndexChanged);
            // 
            // gcProperties
            // 
            resources.ApplyResources(this.gcProperties, "gcProperties");
            this.gcProperties.ColumnEdit = this.RPIproperties;
            this.gcProperties.FieldName = "PROPERTY";
            this.gcProperties.Name = "gcProperties";
            this.gcProperties.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcProperties.OptionsColumn.AllowMove = false;
            this.gcProperties.OptionsFilter.AllowAutoFilter = false;
            this.gcProperties.OptionsFilter.AllowFilter = false;
            // 
            // RPIproperties
            // 
            resources.ApplyResources(this.RPIproperties, "RPIproperties");
            this.RPIproperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIproperties.Buttons"))))});
            this.RPIproperties.Items.AddRange(new object[] {
            resources.GetString("RPIproperties.Items"),
            resources.GetString("RPIproperties.Items1"),
            resources.GetString("RPIproperties.Items2"),
            resources.GetString("RPIproperties.Items3"),
            resources.GetString("RPIproperties.Items4"),
            resources.GetString("RPIproperties.Items5"),
            resources.GetString("RPIproperties.Items6"),
            resources.GetString("RPIproperties.Items7"),
            resources.GetString("RPIproperties.Items8"),
            resources.GetString("RPIproperties.Items9"),
            resources.GetString("RPIproperties.Items10"),
            resources.GetString("RPIproperties.Items11"),
            resources.GetString("RPIproperties.Items12"),
            resources.GetString("RPIproperties.Items13")});
            this.RPIproperties.Name = "RPIproperties";
            // 
            // gcCharectersString
            // 
            resources.ApplyResources(this.gcCharectersString, "gcCharectersString");
            this.gcCharectersString.ColumnEdit = this.RPIcharStringEdit;
            this.gcCharectersString.FieldName = "CHAR_STRING";
            this.gcCharectersString.Name = "gcCharectersString";
            this.gcCharectersString.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCharectersString.OptionsColumn.AllowMove = false;
            this.gcCharectersString.OptionsFilter.AllowAutoFilter = false;
            this.gcCharectersString.OptionsFilter.AllowFilter = false;
            // 
            // RPIcharStringEdit
            // 
            resources.ApplyResources(this.RPIcharStringEdit, "RPIcharStringEdit");
            this.RPIcharStringEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIcharStringEdit.Buttons"))))});
            this.RPIcharStringEdit.Items.AddRange(new object[] {
            resources.GetString("RPIcharStringEdit.Items"),
            resources.GetString("RPIcharStringEdit.Items1"),
            resources.GetString("RPIcharStringEdit.Items2"),
            resources.GetString("RPIcharStringEdit.Items3"),
            resources.GetString("RPIcharStringEdit.Items4"),
            resources.GetString("RPIcharStringEdit.Items5")});
            this.RPIcharStringEdit.Name = "RPIcharStringEdit";
            this.RPIcharStringEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RPIcharStringEdit.SelectedIndexChanged += new System.EventHandler(this.RPIcharStringEdit_SelectedIndexChanged);
            // 
            // gcInsert
            // 
            resources.ApplyResources(this.gcInsert, "gcInsert");
            this.gcInsert.FieldName = "INSERT";
            this.gcInsert.Name = "gcInsert";
            this.gcInsert.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcInsert.OptionsColumn.AllowMove = false;
            this.gcInsert.OptionsFilter.AllowAutoFilter = false;
            this.gcInsert.OptionsFilter.AllowFilter = false;
            // 
            // gcCondition
            // 
            resources.ApplyResources(this.gcCondition, "gcCondition");
            this.gcCondition.ColumnEdit = this.RPIconditions;
            this.gcCondition.FieldName = "CONDITION";
            this.gcCondition.Name = "gcCondition";
            this.gcCondition.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCondition.OptionsColumn.AllowMove = false;
            this.gcCondition.OptionsFilter.AllowAutoFilter = false;
            this.gcCondition.OptionsFilter.AllowFilter = false;
            // 
            // RPIconditions
            // 
            resources.ApplyResources(this.RPIconditions, "RPIconditions");
            this.RPIconditions.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIconditions.Buttons"))))});
            this.RPIconditions.Items.AddRange(new object[] {
            resources.GetString("RPIconditions.Items"),
            resources.GetString("RPIconditions.Items1")});
            this.RPIconditions.Name = "RPIconditions";
            this.RPIconditions.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RPIconditions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RPIconditions_KeyDown);
            // 
            // tlpGrid
            // 
            this.tlpGrid.Rounded = true;
            this.tlpGrid.ShowBeak = true;
            this.tlpGrid.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.tlpGrid_GetActiveObjectInfo);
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
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmAutolinkFiles
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutolinkFiles";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAutolinkFiles_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcAdvanced)).EndInit();
            this.conMnuDeleteEntry.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIobjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIproperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIcharStringEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIconditions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblInfos;
        private System.Windows.Forms.RadioButton rBtnBasicOption;
        private System.Windows.Forms.Label lblInfo2;
        private System.Windows.Forms.TextBox txtBasicText;
        private System.Windows.Forms.GroupBox groupBox3;
        private DevExpress.XtraGrid.GridControl gcAdvanced;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjetcts;
        private DevExpress.XtraGrid.Columns.GridColumn gcProperties;
        private DevExpress.XtraGrid.Columns.GridColumn gcInsert;
        private DevExpress.XtraGrid.Columns.GridColumn gcCharectersString;
        private DevExpress.XtraGrid.Columns.GridColumn gcCondition;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RPIobjects;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RPIproperties;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RPIcharStringEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox RPIconditions;
        private System.Windows.Forms.RadioButton rBtnAdvaned;
        private System.Windows.Forms.ContextMenuStrip conMnuDeleteEntry;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
        private DevExpress.Utils.ToolTipController tlpGrid;
    }
}
