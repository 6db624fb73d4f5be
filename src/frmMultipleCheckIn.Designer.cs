namespace Document
{
    partial class frmMultipleCheckIn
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMultipleCheckIn));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ICHK_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripSelectFileChkIN = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.DOC_NO_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DOC_DESCRIPTIONS_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LINK_TYPE_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.SELECT_FILE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.IDOC_ID_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ORGINAL_F_NAME_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TASK_NAME_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.REPLACE_COMMENS_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TASK_ID_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.KEEP_CHECKED_OUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repKeepChOut = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grdCheckIN = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TASK_NAME_PA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TASK_ID_PA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SELECT_STAGE_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripbtnSelectStages = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ripCHKRoutRequired = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.SELECT_ALL_DOC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripSelectAllDocOnTAsk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.STAGE_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.COMMENT_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.REQ_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ALTER_DATE_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SUBJ_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repCHKFile = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ripbtnSelectFile = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnASFiles = new System.Windows.Forms.Button();
            this.chkKeepChkOut = new System.Windows.Forms.CheckBox();
            this.txtChkInCmnts = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.txtChkInPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.xtlDocCHKIN = new DevExpress.XtraTreeList.TreeList();
            this.tlcIchk = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repICHK = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlciDocID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocDes = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcChkPath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcComnt = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcKFAChkout = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repICHKFOUT = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.chkSelectAllRout = new System.Windows.Forms.CheckBox();
            DevExpress.XtraGrid.Columns.GridColumn ROUTING_REQ_PA = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripSelectFileChkIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repKeepChOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCheckIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnSelectStages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripCHKRoutRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripSelectAllDocOnTAsk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCHKFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnSelectFile)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocCHKIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICHK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICHKFOUT)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ICHK_M,
            this.DOC_NO_M,
            this.DOC_DESCRIPTIONS_M,
            this.LINK_TYPE_M,
            this.SELECT_FILE,
            this.IDOC_ID_M,
            this.ORGINAL_F_NAME_M,
            this.TASK_NAME_M,
            this.REPLACE_COMMENS_M,
            this.TASK_ID_M,
            this.KEEP_CHECKED_OUT});
            this.gridView2.GridControl = this.grdCheckIN;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // ICHK_M
            // 
            resources.ApplyResources(this.ICHK_M, "ICHK_M");
            this.ICHK_M.ColumnEdit = this.ripSelectFileChkIN;
            this.ICHK_M.FieldName = "ICHK";
            this.ICHK_M.Name = "ICHK_M";
            // 
            // ripSelectFileChkIN
            // 
            resources.ApplyResources(this.ripSelectFileChkIN, "ripSelectFileChkIN");
            this.ripSelectFileChkIN.Name = "ripSelectFileChkIN";
            this.ripSelectFileChkIN.ValueChecked = 1;
            this.ripSelectFileChkIN.ValueUnchecked = 0;
            this.ripSelectFileChkIN.CheckStateChanged += new System.EventHandler(this.ripSelectFileChkIN_CheckStateChanged);
            // 
            // DOC_NO_M
            // 
            resources.ApplyResources(this.DOC_NO_M, "DOC_NO_M");
            this.DOC_NO_M.FieldName = "DOC_NO";
            this.DOC_NO_M.Name = "DOC_NO_M";
            this.DOC_NO_M.OptionsColumn.AllowEdit = false;
            // 
            // DOC_DESCRIPTIONS_M
            // 
            resources.ApplyResources(this.DOC_DESCRIPTIONS_M, "DOC_DESCRIPTIONS_M");
            this.DOC_DESCRIPTIONS_M.FieldName = "DOC_DESCRIPTION";
            this.DOC_DESCRIPTIONS_M.Name = "DOC_DESCRIPTIONS_M";
            this.DOC_DESCRIPTIONS_M.OptionsColumn.AllowEdit = false;
            // 
            // LINK_TYPE_M
            // 
            resources.ApplyResources(this.LINK_TYPE_M, "LINK_TYPE_M");
            this.LINK_TYPE_M.ColumnEdit = this.repositoryItemImageComboBox1;
            this.LINK_TYPE_M.FieldName = "LINK_TYPE";
            this.LINK_TYPE_M.Name = "LINK_TYPE_M";
            this.LINK_TYPE_M.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetObject("repositoryItemImageComboBox1.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetObject("repositoryItemImageComboBox1.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // SELECT_FILE
            // 
            resources.ApplyResources(this.SELECT_FILE, "SELECT_FILE");
            this.SELECT_FILE.FieldName = "COUT_PATH";
            this.SELECT_FILE.Name = "SELECT_FILE";
            this.SELECT_FILE.OptionsColumn.AllowEdit = false;
            // 
            // IDOC_ID_M
            // 
            resources.ApplyResources(this.IDOC_ID_M, "IDOC_ID_M");
            this.IDOC_ID_M.FieldName = "IDOC_ID_C";
            this.IDOC_ID_M.Name = "IDOC_ID_M";
            this.IDOC_ID_M.OptionsColumn.AllowEdit = false;
            this.IDOC_ID_M.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ORGINAL_F_NAME_M
            // 
            resources.ApplyResources(this.ORGINAL_F_NAME_M, "ORGINAL_F_NAME_M");
            this.ORGINAL_F_NAME_M.FieldName = "ORIGINAL_F_NAME";
            this.ORGINAL_F_NAME_M.Name = "ORGINAL_F_NAME_M";
            this.ORGINAL_F_NAME_M.OptionsColumn.AllowEdit = false;
            // 
            // TASK_NAME_M
            // 
            resources.ApplyResources(this.TASK_NAME_M, "TASK_NAME_M");
            this.TASK_NAME_M.FieldName = "TASK_NAME";
            this.TASK_NAME_M.Name = "TASK_NAME_M";
            this.TASK_NAME_M.OptionsColumn.AllowEdit = false;
            // 
            // REPLACE_COMMENS_M
            // 
            resources.ApplyResources(this.REPLACE_COMMENS_M, "REPLACE_COMMENS_M");
            this.REPLACE_COMMENS_M.FieldName = "CIN_COMMENT";
            this.REPLACE_COMMENS_M.Name = "REPLACE_COMMENS_M";
            // 
            // TASK_ID_M
            // 
            resources.ApplyResources(this.TASK_ID_M, "TASK_ID_M");
            this.TASK_ID_M.FieldName = "TASK_ID";
            this.TASK_ID_M.Name = "TASK_ID_M";
            this.TASK_ID_M.OptionsColumn.AllowEdit = false;
            this.TASK_ID_M.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // KEEP_CHECKED_OUT
            // 
            resources.ApplyResources(this.KEEP_CHECKED_OUT, "KEEP_CHECKED_OUT");
            this.KEEP_CHECKED_OUT.ColumnEdit = this.repKeepChOut;
            this.KEEP_CHECKED_OUT.FieldName = "KEEP_CHECKED_OUT";
            this.KEEP_CHECKED_OUT.Name = "KEEP_CHECKED_OUT";
            this.KEEP_CHECKED_OUT.OptionsColumn.AllowEdit = false;
            // 
            // repKeepChOut
            // 
            resources.ApplyResources(this.repKeepChOut, "repKeepChOut");
            this.repKeepChOut.Name = "repKeepChOut";
            this.repKeepChOut.ValueChecked = 1;
            this.repKeepChOut.ValueUnchecked = 0;
            this.repKeepChOut.CheckStateChanged += new System.EventHandler(this.repKeepChOut_CheckStateChanged);
            // 
            // grdCheckIN
            // 
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Document(s)";
            this.grdCheckIN.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.grdCheckIN, "grdCheckIN");
            this.grdCheckIN.MainView = this.gridView1;
            this.grdCheckIN.Name = "grdCheckIN";
            this.grdCheckIN.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repCHKFile,
            this.repKeepChOut,
            this.ripbtnSelectStages,
            this.ripbtnSelectFile,
            this.ripSelectAllDocOnTAsk,
            this.ripCHKRoutRequired,
            this.ripSelectFileChkIN,
            this.repositoryItemImageComboBox1});
            this.grdCheckIN.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.TASK_NAME_PA,
            this.TASK_ID_PA,
            this.SELECT_STAGE_NAME,
            ROUTING_REQ_PA,
            this.SELECT_ALL_DOC,
            this.STAGE_ID,
            this.COMMENT_ROUT,
            this.REQ_ROUT,
            this.ALTER_DATE_ROUT,
            this.SUBJ_ROUT});
            this.gridView1.GridControl = this.grdCheckIN;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsView.ShowChildrenInGroupPanel = true;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // TASK_NAME_PA
            // 
            resources.ApplyResources(this.TASK_NAME_PA, "TASK_NAME_PA");
            this.TASK_NAME_PA.FieldName = "TASK_NAME";
            this.TASK_NAME_PA.Name = "TASK_NAME_PA";
            this.TASK_NAME_PA.OptionsColumn.AllowEdit = false;
            this.TASK_NAME_PA.OptionsColumn.AllowMove = false;
            this.TASK_NAME_PA.OptionsColumn.AllowSize = false;
            // 
            // TASK_ID_PA
            // 
            resources.ApplyResources(this.TASK_ID_PA, "TASK_ID_PA");
            this.TASK_ID_PA.FieldName = "TASK_ID";
            this.TASK_ID_PA.Name = "TASK_ID_PA";
            this.TASK_ID_PA.OptionsColumn.AllowMove = false;
            this.TASK_ID_PA.OptionsColumn.AllowSize = false;
            // 
            // SELECT_STAGE_NAME
            // 
            resources.ApplyResources(this.SELECT_STAGE_NAME, "SELECT_STAGE_NAME");
            this.SELECT_STAGE_NAME.ColumnEdit = this.ripbtnSelectStages;
            this.SELECT_STAGE_NAME.FieldName = "SELECT_STAGE_NAME";
            this.SELECT_STAGE_NAME.Name = "SELECT_STAGE_NAME";
            this.SELECT_STAGE_NAME.OptionsColumn.AllowMove = false;
            this.SELECT_STAGE_NAME.OptionsColumn.AllowSize = false;
            // 
            // ripbtnSelectStages
            // 
            resources.ApplyResources(this.ripbtnSelectStages, "ripbtnSelectStages");
            this.ripbtnSelectStages.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ripbtnSelectStages.Name = "ripbtnSelectStages";
            this.ripbtnSelectStages.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ripbtnSelectStages_ButtonClick);
            // 
            // ROUTING_REQ_PA
            // 
            resources.ApplyResources(ROUTING_REQ_PA, "ROUTING_REQ_PA");
            ROUTING_REQ_PA.ColumnEdit = this.ripCHKRoutRequired;
            ROUTING_REQ_PA.FieldName = "ROUTING_REQ";
            ROUTING_REQ_PA.Name = "ROUTING_REQ_PA";
            ROUTING_REQ_PA.OptionsColumn.AllowMove = false;
            ROUTING_REQ_PA.OptionsColumn.AllowSize = false;
            // 
            // ripCHKRoutRequired
            // 
            resources.ApplyResources(this.ripCHKRoutRequired, "ripCHKRoutRequired");
            this.ripCHKRoutRequired.Name = "ripCHKRoutRequired";
            this.ripCHKRoutRequired.ValueChecked = 1;
            this.ripCHKRoutRequired.ValueUnchecked = 0;
            this.ripCHKRoutRequired.CheckStateChanged += new System.EventHandler(this.ripCHKRoutRequired_CheckStateChanged);
            // 
            // SELECT_ALL_DOC
            // 
            resources.ApplyResources(this.SELECT_ALL_DOC, "SELECT_ALL_DOC");
            this.SELECT_ALL_DOC.ColumnEdit = this.ripSelectAllDocOnTAsk;
            this.SELECT_ALL_DOC.FieldName = "SELECT_ALL_DOC";
            this.SELECT_ALL_DOC.Name = "SELECT_ALL_DOC";
            this.SELECT_ALL_DOC.OptionsColumn.AllowMove = false;
            this.SELECT_ALL_DOC.OptionsColumn.AllowSize = false;
            // 
            // ripSelectAllDocOnTAsk
            // 
            resources.ApplyResources(this.ripSelectAllDocOnTAsk, "ripSelectAllDocOnTAsk");
            this.ripSelectAllDocOnTAsk.Name = "ripSelectAllDocOnTAsk";
            this.ripSelectAllDocOnTAsk.ValueChecked = 1;
            this.ripSelectAllDocOnTAsk.ValueUnchecked = 0;
            this.ripSelectAllDocOnTAsk.CheckStateChanged += new System.EventHandler(this.ripSelectAllDocOnTAsk_CheckStateChanged);
            // 
            // STAGE_ID
            // 
            resources.ApplyResources(this.STAGE_ID, "STAGE_ID");
            this.STAGE_ID.FieldName = "STAGE_ID";
            this.STAGE_ID.Name = "STAGE_ID";
            this.STAGE_ID.OptionsColumn.AllowMove = false;
            this.STAGE_ID.OptionsColumn.AllowSize = false;
            // 
            // COMMENT_ROUT
            // 
            resources.ApplyResources(this.COMMENT_ROUT, "COMMENT_ROUT");
            this.COMMENT_ROUT.FieldName = "COMMENT_ROUT";
            this.COMMENT_ROUT.Name = "COMMENT_ROUT";
            this.COMMENT_ROUT.OptionsColumn.AllowMove = false;
            this.COMMENT_ROUT.OptionsColumn.AllowSize = false;
            // 
            // REQ_ROUT
            // 
            resources.ApplyResources(this.REQ_ROUT, "REQ_ROUT");
            this.REQ_ROUT.FieldName = "REQ_ROUT";
            this.REQ_ROUT.Name = "REQ_ROUT";
            this.REQ_ROUT.OptionsColumn.AllowMove = false;
            this.REQ_ROUT.OptionsColumn.AllowSize = false;
            // 
            // ALTER_DATE_ROUT
            // 
            resources.ApplyResources(this.ALTER_DATE_ROUT, "ALTER_DATE_ROUT");
            this.ALTER_DATE_ROUT.FieldName = "ALTER_DATE_ROUT";
            this.ALTER_DATE_ROUT.Name = "ALTER_DATE_ROUT";
            this.ALTER_DATE_ROUT.OptionsColumn.AllowMove = false;
            this.ALTER_DATE_ROUT.OptionsColumn.AllowSize = false;
            // 
            // SUBJ_ROUT
            // 
            resources.ApplyResources(this.SUBJ_ROUT, "SUBJ_ROUT");
            this.SUBJ_ROUT.Name = "SUBJ_ROUT";
            this.SUBJ_ROUT.OptionsColumn.AllowMove = false;
            this.SUBJ_ROUT.OptionsColumn.AllowSize = false;
            // 
            // repCHKFile
            // 
            resources.ApplyResources(this.repCHKFile, "repCHKFile");
            this.repCHKFile.Name = "repCHKFile";
            this.repCHKFile.ValueChecked = 1;
            this.repCHKFile.ValueUnchecked = 0;
            this.repCHKFile.CheckStateChanged += new System.EventHandler(this.repCHKFile_CheckStateChanged);
            // 
            // ripbtnSelectFile
            // 
            resources.ApplyResources(this.ripbtnSelectFile, "ripbtnSelectFile");
            this.ripbtnSelectFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ripbtnSelectFile.Name = "ripbtnSelectFile";
            this.ripbtnSelectFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ripbtnSelectFile_ButtonClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnASFiles);
            this.groupBox1.Controls.Add(this.chkKeepChkOut);
            this.groupBox1.Controls.Add(this.txtChkInCmnts);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnSelectFile);
            this.groupBox1.Controls.Add(this.txtChkInPath);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnASFiles
            // 
            resources.ApplyResources(this.btnASFiles, "btnASFiles");
            this.btnASFiles.Name = "btnASFiles";
            this.btnASFiles.UseVisualStyleBackColor = true;
            this.btnASFiles.Click += new System.EventHandler(this.btnASFiles_Click);
            // 
            // chkKeepChkOut
            // 
            resources.ApplyResources(this.chkKeepChkOut, "chkKeepChkOut");
            this.chkKeepChkOut.Name = "chkKeepChkOut";
            this.chkKeepChkOut.UseVisualStyleBackColor = true;
            // 
            // txtChkInCmnts
            // 
            resources.ApplyResources(this.txtChkInCmnts, "txtChkInCmnts");
            this.txtChkInCmnts.Name = "txtChkInCmnts";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnSelectFile
            // 
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // txtChkInPath
            // 
            resources.ApplyResources(this.txtChkInPath, "txtChkInPath");
            this.txtChkInPath.Name = "txtChkInPath";
            this.txtChkInPath.ReadOnly = true;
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
            // xtlDocCHKIN
            // 
            this.xtlDocCHKIN.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcIchk,
            this.tlciDocID,
            this.tlcDocNo,
            this.tlcDocDes,
            this.tlcChkPath,
            this.tlcComnt,
            this.tlcKFAChkout});
            resources.ApplyResources(this.xtlDocCHKIN, "xtlDocCHKIN");
            this.xtlDocCHKIN.Name = "xtlDocCHKIN";
            this.xtlDocCHKIN.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDocCHKIN.OptionsView.ShowRoot = false;
            this.xtlDocCHKIN.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repICHK,
            this.repICHKFOUT});
            this.xtlDocCHKIN.Click += new System.EventHandler(this.xtlDocCHKIN_Click);
            // 
            // tlcIchk
            // 
            resources.ApplyResources(this.tlcIchk, "tlcIchk");
            this.tlcIchk.ColumnEdit = this.repICHK;
            this.tlcIchk.FieldName = "ICHK";
            this.tlcIchk.Name = "tlcIchk";
            // 
            // repICHK
            // 
            resources.ApplyResources(this.repICHK, "repICHK");
            this.repICHK.Name = "repICHK";
            this.repICHK.ValueChecked = 1;
            this.repICHK.ValueUnchecked = 0;
            // 
            // tlciDocID
            // 
            resources.ApplyResources(this.tlciDocID, "tlciDocID");
            this.tlciDocID.FieldName = "IDOC_ID";
            this.tlciDocID.Name = "tlciDocID";
            this.tlciDocID.OptionsColumn.AllowEdit = false;
            this.tlciDocID.OptionsColumn.AllowMove = false;
            this.tlciDocID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlciDocID.OptionsColumn.ReadOnly = true;
            this.tlciDocID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowEdit = false;
            this.tlcDocNo.OptionsColumn.AllowMove = false;
            this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocDes
            // 
            resources.ApplyResources(this.tlcDocDes, "tlcDocDes");
            this.tlcDocDes.FieldName = "DOC_DESCRIPTION";
            this.tlcDocDes.Name = "tlcDocDes";
            this.tlcDocDes.OptionsColumn.AllowEdit = false;
            this.tlcDocDes.OptionsColumn.AllowMove = false;
            this.tlcDocDes.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocDes.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcChkPath
            // 
            resources.ApplyResources(this.tlcChkPath, "tlcChkPath");
            this.tlcChkPath.FieldName = "COUT_PATH";
            this.tlcChkPath.Name = "tlcChkPath";
            this.tlcChkPath.OptionsColumn.AllowEdit = false;
            this.tlcChkPath.OptionsColumn.AllowMove = false;
            this.tlcChkPath.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcChkPath.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcComnt
            // 
            resources.ApplyResources(this.tlcComnt, "tlcComnt");
            this.tlcComnt.FieldName = "CIN_COMMENT";
            this.tlcComnt.Name = "tlcComnt";
            this.tlcComnt.OptionsColumn.AllowEdit = false;
            this.tlcComnt.OptionsColumn.AllowMove = false;
            this.tlcComnt.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcComnt.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcKFAChkout
            // 
            resources.ApplyResources(this.tlcKFAChkout, "tlcKFAChkout");
            this.tlcKFAChkout.ColumnEdit = this.repICHKFOUT;
            this.tlcKFAChkout.FieldName = "KEEP_CHECKED_OUT";
            this.tlcKFAChkout.Name = "tlcKFAChkout";
            this.tlcKFAChkout.OptionsColumn.AllowEdit = false;
            this.tlcKFAChkout.OptionsColumn.AllowMove = false;
            this.tlcKFAChkout.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcKFAChkout.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repICHKFOUT
            // 
            resources.ApplyResources(this.repICHKFOUT, "repICHKFOUT");
            this.repICHKFOUT.Name = "repICHKFOUT";
            this.repICHKFOUT.ValueChecked = 1;
            this.repICHKFOUT.ValueUnchecked = 0;
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // chkSelectAllRout
            // 
            resources.ApplyResources(this.chkSelectAllRout, "chkSelectAllRout");
            this.chkSelectAllRout.Name = "chkSelectAllRout";
            this.chkSelectAllRout.UseVisualStyleBackColor = true;
            this.chkSelectAllRout.CheckedChanged += new System.EventHandler(this.chkSelectAllRout_CheckedChanged);
            this.chkSelectAllRout.CheckStateChanged += new System.EventHandler(this.chkSelectAllRout_CheckStateChanged);
            // 
            // frmMultipleCheckIn
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSelectAllRout);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.xtlDocCHKIN);
            this.Controls.Add(this.grdCheckIN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMultipleCheckIn";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmMultipleCheckIn_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripSelectFileChkIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repKeepChOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCheckIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnSelectStages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripCHKRoutRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripSelectAllDocOnTAsk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repCHKFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnSelectFile)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocCHKIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICHK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICHKFOUT)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnASFiles;
        private System.Windows.Forms.CheckBox chkKeepChkOut;
        private System.Windows.Forms.TextBox txtChkInCmnts;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.TextBox txtChkInPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraTreeList.TreeList xtlDocCHKIN;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIchk;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlciDocID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocDes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChkPath;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcComnt;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcKFAChkout;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repICHK;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repICHKFOUT;
        private DevExpress.XtraGrid.GridControl grdCheckIN;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn ICHK_M;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ripSelectFileChkIN;
        private DevExpress.XtraGrid.Columns.GridColumn DOC_NO_M;
        private DevExpress.XtraGrid.Columns.GridColumn DOC_DESCRIPTIONS_M;
        private DevExpress.XtraGrid.Columns.GridColumn LINK_TYPE_M;
        private DevExpress.XtraGrid.Columns.GridColumn SELECT_FILE;
        private DevExpress.XtraGrid.Columns.GridColumn IDOC_ID_M;
        private DevExpress.XtraGrid.Columns.GridColumn ORGINAL_F_NAME_M;
        private DevExpress.XtraGrid.Columns.GridColumn TASK_NAME_M;
        private DevExpress.XtraGrid.Columns.GridColumn REPLACE_COMMENS_M;
        private DevExpress.XtraGrid.Columns.GridColumn TASK_ID_M;
        private DevExpress.XtraGrid.Columns.GridColumn KEEP_CHECKED_OUT;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repKeepChOut;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn TASK_NAME_PA;
        private DevExpress.XtraGrid.Columns.GridColumn TASK_ID_PA;
        private DevExpress.XtraGrid.Columns.GridColumn SELECT_STAGE_NAME;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ripbtnSelectStages;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ripCHKRoutRequired;
        private DevExpress.XtraGrid.Columns.GridColumn SELECT_ALL_DOC;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ripSelectAllDocOnTAsk;
        private DevExpress.XtraGrid.Columns.GridColumn STAGE_ID;
        private DevExpress.XtraGrid.Columns.GridColumn COMMENT_ROUT;
        private DevExpress.XtraGrid.Columns.GridColumn REQ_ROUT;
        private DevExpress.XtraGrid.Columns.GridColumn ALTER_DATE_ROUT;
        private DevExpress.XtraGrid.Columns.GridColumn SUBJ_ROUT;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repCHKFile;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ripbtnSelectFile;
        private System.Windows.Forms.CheckBox chkSelectAllRout;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
    }
}
