namespace Document
{
    partial class frmFileTypeCustomizeModule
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileTypeCustomizeModule));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAttachmentTypes = new DevExpress.XtraGrid.GridControl();
            this.cmnuCopyAttachmentSettings = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmCopySettingsTo = new System.Windows.Forms.ToolStripMenuItem();
            this.gvClasses = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdColAttachmentTypeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAttachmentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtlExplorer = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentGenoyKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelCodeDispString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoCorres = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGenoCorresSource = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.imgImages16 = new System.Windows.Forms.ImageList(this.components);
            this.imgImages32 = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.xtlObjectType = new DevExpress.XtraTreeList.TreeList();
            this.tlcrow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkExtendToChild = new System.Windows.Forms.CheckBox();
            this.chkApplySettingsToAllObject = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.xtlResitrictedFileTypes = new DevExpress.XtraTreeList.TreeList();
            this.gcFileTypeID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gcIsRestricted = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiChk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcFileType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gcDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gcDefaultValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnInheritFromParent = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAttachmentTypes)).BeginInit();
            this.cmnuCopyAttachmentSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvClasses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlResitrictedFileTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView3.DetailHeight = 600;
            this.gridView3.GridControl = this.grdAttachmentTypes;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsCustomization.AllowFilter = false;
            this.gridView3.OptionsMenu.EnableColumnMenu = false;
            this.gridView3.OptionsMenu.EnableFooterMenu = false;
            this.gridView3.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView3.OptionsSelection.MultiSelect = true;
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.OptionsView.ShowIndicator = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "CHAR_ID";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "CHAR_NAME";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // grdAttachmentTypes
            // 
            resources.ApplyResources(this.grdAttachmentTypes, "grdAttachmentTypes");
            this.grdAttachmentTypes.ContextMenuStrip = this.cmnuCopyAttachmentSettings;
            gridLevelNode1.LevelTemplate = this.gridView3;
            gridLevelNode1.RelationName = "ClassChar";
            this.grdAttachmentTypes.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdAttachmentTypes.MainView = this.gvClasses;
            this.grdAttachmentTypes.Name = "grdAttachmentTypes";
            this.grdAttachmentTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvClasses,
            this.gridView3});
            this.grdAttachmentTypes.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdAttachmentTypes_MouseClick);
            // 
            // cmnuCopyAttachmentSettings
            // 
            this.cmnuCopyAttachmentSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCopySettingsTo});
            this.cmnuCopyAttachmentSettings.Name = "cmnuRevisionDetails";
            resources.ApplyResources(this.cmnuCopyAttachmentSettings, "cmnuCopyAttachmentSettings");
            // 
            // tsmCopySettingsTo
            // 
            this.tsmCopySettingsTo.Name = "tsmCopySettingsTo";
            resources.ApplyResources(this.tsmCopySettingsTo, "tsmCopySettingsTo");
            this.tsmCopySettingsTo.Click += new System.EventHandler(this.tsmCopySettingsTo_Click);
            // 
            // gvClasses
            // 
            this.gvClasses.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("gvClasses.Appearance.Row.Font")));
            this.gvClasses.Appearance.Row.Options.UseFont = true;
            this.gvClasses.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdColAttachmentTypeID,
            this.grdAttachmentType});
            this.gvClasses.DetailHeight = 600;
            this.gvClasses.GridControl = this.grdAttachmentTypes;
            this.gvClasses.Name = "gvClasses";
            this.gvClasses.OptionsCustomization.AllowColumnMoving = false;
            this.gvClasses.OptionsCustomization.AllowFilter = false;
            this.gvClasses.OptionsCustomization.AllowSort = false;
            this.gvClasses.OptionsDetail.ShowDetailTabs = false;
            this.gvClasses.OptionsMenu.EnableColumnMenu = false;
            this.gvClasses.OptionsMenu.EnableFooterMenu = false;
            this.gvClasses.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvClasses.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvClasses.OptionsSelection.MultiSelect = true;
            this.gvClasses.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvClasses.OptionsView.ShowGroupPanel = false;
            this.gvClasses.OptionsView.ShowIndicator = false;
            this.gvClasses.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvClasses_SelectionChanged);
            // 
            // grdColAttachmentTypeID
            // 
            resources.ApplyResources(this.grdColAttachmentTypeID, "grdColAttachmentTypeID");
            this.grdColAttachmentTypeID.FieldName = "OBJECT_SUB_TYPE_ID";
            this.grdColAttachmentTypeID.Name = "grdColAttachmentTypeID";
            this.grdColAttachmentTypeID.OptionsColumn.AllowEdit = false;
            this.grdColAttachmentTypeID.OptionsColumn.AllowFocus = false;
            this.grdColAttachmentTypeID.OptionsColumn.AllowMove = false;
            this.grdColAttachmentTypeID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdAttachmentType
            // 
            this.grdAttachmentType.AppearanceCell.Options.UseFont = true;
            this.grdAttachmentType.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("grdAttachmentType.AppearanceHeader.Font")));
            this.grdAttachmentType.AppearanceHeader.Options.UseFont = true;
            resources.ApplyResources(this.grdAttachmentType, "grdAttachmentType");
            this.grdAttachmentType.FieldName = "OBJECT_SUB_TYPE";
            this.grdAttachmentType.Name = "grdAttachmentType";
            this.grdAttachmentType.OptionsColumn.AllowEdit = false;
            this.grdAttachmentType.OptionsColumn.AllowFocus = false;
            this.grdAttachmentType.OptionsColumn.AllowMove = false;
            this.grdAttachmentType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xtlExplorer
            // 
            this.xtlExplorer.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenoKey,
            this.tlcParentGenoyKey,
            this.tlcLevelNumber,
            this.tlcObject,
            this.tlcLevelCode,
            this.tlcLevelDescr,
            this.treeListColumn10,
            this.tlcLevelCodeDispString,
            this.tlcGenoCorres,
            this.tlcGenoCorresSource});
            resources.ApplyResources(this.xtlExplorer, "xtlExplorer");
            this.xtlExplorer.Name = "xtlExplorer";
            this.xtlExplorer.OptionsBehavior.Editable = false;
            this.xtlExplorer.OptionsView.ShowColumns = false;
            this.xtlExplorer.OptionsView.ShowHorzLines = false;
            this.xtlExplorer.OptionsView.ShowIndicator = false;
            this.xtlExplorer.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlExplorer_FocusedNodeChanged);
            this.xtlExplorer.SelectionChanged += new System.EventHandler(this.xtlExplorer_SelectionChanged);
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentGenoyKey
            // 
            resources.ApplyResources(this.tlcParentGenoyKey, "tlcParentGenoyKey");
            this.tlcParentGenoyKey.FieldName = "PARENT_GENO_KEY";
            this.tlcParentGenoyKey.Name = "tlcParentGenoyKey";
            this.tlcParentGenoyKey.OptionsColumn.AllowEdit = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowFocus = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentGenoyKey.OptionsColumn.ReadOnly = true;
            this.tlcParentGenoyKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelNumber
            // 
            resources.ApplyResources(this.tlcLevelNumber, "tlcLevelNumber");
            this.tlcLevelNumber.FieldName = "LEVEL_NUMBER";
            this.tlcLevelNumber.Name = "tlcLevelNumber";
            // 
            // tlcObject
            // 
            resources.ApplyResources(this.tlcObject, "tlcObject");
            this.tlcObject.FieldName = "OBJECT";
            this.tlcObject.Name = "tlcObject";
            // 
            // tlcLevelCode
            // 
            resources.ApplyResources(this.tlcLevelCode, "tlcLevelCode");
            this.tlcLevelCode.FieldName = "LEVEL_CODE";
            this.tlcLevelCode.Name = "tlcLevelCode";
            this.tlcLevelCode.OptionsColumn.AllowEdit = false;
            this.tlcLevelCode.OptionsColumn.AllowFocus = false;
            this.tlcLevelCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevelCode.OptionsColumn.ReadOnly = true;
            this.tlcLevelCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelDescr
            // 
            resources.ApplyResources(this.tlcLevelDescr, "tlcLevelDescr");
            this.tlcLevelDescr.FieldName = "LEVEL_DESCRIPTION";
            this.tlcLevelDescr.Name = "tlcLevelDescr";
            // 
            // treeListColumn10
            // 
            resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
            this.treeListColumn10.FieldName = "IDOC_ID";
            this.treeListColumn10.Name = "treeListColumn10";
            // 
            // tlcLevelCodeDispString
            // 
            resources.ApplyResources(this.tlcLevelCodeDispString, "tlcLevelCodeDispString");
            this.tlcLevelCodeDispString.FieldName = "LVL_CODE_DISP_STRING";
            this.tlcLevelCodeDispString.Name = "tlcLevelCodeDispString";
            this.tlcLevelCodeDispString.OptionsColumn.AllowEdit = false;
            this.tlcLevelCodeDispString.OptionsColumn.AllowFocus = false;
            this.tlcLevelCodeDispString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevelCodeDispString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGenoCorres
            // 
            resources.ApplyResources(this.tlcGenoCorres, "tlcGenoCorres");
            this.tlcGenoCorres.FieldName = "GENO_CORRES";
            this.tlcGenoCorres.Name = "tlcGenoCorres";
            // 
            // tlcGenoCorresSource
            // 
            resources.ApplyResources(this.tlcGenoCorresSource, "tlcGenoCorresSource");
            this.tlcGenoCorresSource.FieldName = "CORR_SOURCE";
            this.tlcGenoCorresSource.Name = "tlcGenoCorresSource";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboObjectType);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboObjectType
            // 
            this.cboObjectType.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("cboObjectType.AutoCompleteCustomSource"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource1"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource2"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource3"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource4")});
            this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboObjectType, "cboObjectType");
            this.cboObjectType.Name = "cboObjectType";
            this.cboObjectType.SelectedIndexChanged += new System.EventHandler(this.cboObjectType_SelectedIndexChanged);
            // 
            // imgImages16
            // 
            this.imgImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages16.ImageStream")));
            this.imgImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages16.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages16.Images.SetKeyName(1, "Documents.ico");
            this.imgImages16.Images.SetKeyName(2, "Task-01.png");
            this.imgImages16.Images.SetKeyName(3, "Part.ico");
            this.imgImages16.Images.SetKeyName(4, "CR.ico");
            this.imgImages16.Images.SetKeyName(5, "CN.ico");
            this.imgImages16.Images.SetKeyName(6, "Projects.ico");
            this.imgImages16.Images.SetKeyName(7, "WBS.ico");
            this.imgImages16.Images.SetKeyName(8, "BOM.ico");
            this.imgImages16.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages16.Images.SetKeyName(10, "MOM.ico");
            this.imgImages16.Images.SetKeyName(11, "close.ico");
            this.imgImages16.Images.SetKeyName(12, "Open.ico");
            this.imgImages16.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages16.Images.SetKeyName(14, "desktop.ico");
            this.imgImages16.Images.SetKeyName(15, "mail.ico");
            this.imgImages16.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages16.Images.SetKeyName(17, "Search.ico");
            this.imgImages16.Images.SetKeyName(18, "Transmittal.ico");
            this.imgImages16.Images.SetKeyName(19, "mydocument.gif");
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "Documents.ico");
            this.imgImages32.Images.SetKeyName(2, "Task-01.png");
            this.imgImages32.Images.SetKeyName(3, "Part.ico");
            this.imgImages32.Images.SetKeyName(4, "CR.ico");
            this.imgImages32.Images.SetKeyName(5, "CN.ico");
            this.imgImages32.Images.SetKeyName(6, "Projects.ico");
            this.imgImages32.Images.SetKeyName(7, "WBS.ico");
            this.imgImages32.Images.SetKeyName(8, "BOM.ico");
            this.imgImages32.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages32.Images.SetKeyName(10, "MOM.ico");
            this.imgImages32.Images.SetKeyName(11, "close.ico");
            this.imgImages32.Images.SetKeyName(12, "Open.ico");
            this.imgImages32.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages32.Images.SetKeyName(14, "desktop.ico");
            this.imgImages32.Images.SetKeyName(15, "mail.ico");
            this.imgImages32.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages32.Images.SetKeyName(17, "Search.ico");
            this.imgImages32.Images.SetKeyName(18, "Transmittal.ico");
            this.imgImages32.Images.SetKeyName(19, "mydocument.gif");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // xtlObjectType
            // 
            this.xtlObjectType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcrow,
            this.tlcID,
            this.tlcDesc});
            resources.ApplyResources(this.xtlObjectType, "xtlObjectType");
            this.xtlObjectType.Name = "xtlObjectType";
            this.xtlObjectType.OptionsBehavior.Editable = false;
            this.xtlObjectType.OptionsMenu.EnableColumnMenu = false;
            this.xtlObjectType.OptionsMenu.EnableFooterMenu = false;
            this.xtlObjectType.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlObjectType.OptionsView.ShowIndicator = false;
            this.xtlObjectType.OptionsView.ShowRoot = false;
            // 
            // tlcrow
            // 
            this.tlcrow.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("tlcrow.AppearanceHeader.Font")));
            this.tlcrow.AppearanceHeader.Options.UseFont = true;
            resources.ApplyResources(this.tlcrow, "tlcrow");
            this.tlcrow.FieldName = "ROW_STATUS";
            this.tlcrow.Name = "tlcrow";
            // 
            // tlcID
            // 
            this.tlcID.FieldName = "ID";
            this.tlcID.Name = "tlcID";
            this.tlcID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDesc
            // 
            this.tlcDesc.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("tlcDesc.AppearanceHeader.Font")));
            this.tlcDesc.AppearanceHeader.Options.UseFont = true;
            resources.ApplyResources(this.tlcDesc, "tlcDesc");
            this.tlcDesc.FieldName = "DESCR";
            this.tlcDesc.Name = "tlcDesc";
            this.tlcDesc.OptionsColumn.AllowFocus = false;
            this.tlcDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkExtendToChild
            // 
            resources.ApplyResources(this.chkExtendToChild, "chkExtendToChild");
            this.chkExtendToChild.Name = "chkExtendToChild";
            this.chkExtendToChild.UseVisualStyleBackColor = true;
            // 
            // chkApplySettingsToAllObject
            // 
            resources.ApplyResources(this.chkApplySettingsToAllObject, "chkApplySettingsToAllObject");
            this.chkApplySettingsToAllObject.Name = "chkApplySettingsToAllObject";
            this.chkApplySettingsToAllObject.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // xtlResitrictedFileTypes
            // 
            resources.ApplyResources(this.xtlResitrictedFileTypes, "xtlResitrictedFileTypes");
            this.xtlResitrictedFileTypes.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("xtlResitrictedFileTypes.Appearance.HeaderPanel.Font")));
            this.xtlResitrictedFileTypes.Appearance.HeaderPanel.Options.UseFont = true;
            this.xtlResitrictedFileTypes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.gcFileTypeID,
            this.gcIsRestricted,
            this.gcFileType,
            this.gcDesc,
            this.gcDefaultValue});
            this.xtlResitrictedFileTypes.Name = "xtlResitrictedFileTypes";
            this.xtlResitrictedFileTypes.OptionsLayout.AddNewColumns = false;
            this.xtlResitrictedFileTypes.OptionsMenu.EnableColumnMenu = false;
            this.xtlResitrictedFileTypes.OptionsMenu.EnableFooterMenu = false;
            this.xtlResitrictedFileTypes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlResitrictedFileTypes.OptionsView.ShowFocusedFrame = false;
            this.xtlResitrictedFileTypes.OptionsView.ShowRoot = false;
            this.xtlResitrictedFileTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChk});
            this.xtlResitrictedFileTypes.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlResitrictedFileTypes_FocusedNodeChanged);
            this.xtlResitrictedFileTypes.ShownEditor += new System.EventHandler(this.xtlResitrictedFileTypes_ShownEditor);
            // 
            // gcFileTypeID
            // 
            resources.ApplyResources(this.gcFileTypeID, "gcFileTypeID");
            this.gcFileTypeID.FieldName = "RESTRICTED_FILE_TYPE_ID";
            this.gcFileTypeID.Name = "gcFileTypeID";
            this.gcFileTypeID.OptionsColumn.AllowSort = false;
            // 
            // gcIsRestricted
            // 
            resources.ApplyResources(this.gcIsRestricted, "gcIsRestricted");
            this.gcIsRestricted.ColumnEdit = this.rpiChk;
            this.gcIsRestricted.FieldName = "IS_RESTRICTED";
            this.gcIsRestricted.Name = "gcIsRestricted";
            this.gcIsRestricted.OptionsColumn.AllowSort = false;
            // 
            // rpiChk
            // 
            this.rpiChk.AllowGrayed = true;
            resources.ApplyResources(this.rpiChk, "rpiChk");
            this.rpiChk.Name = "rpiChk";
            this.rpiChk.ValueChecked = 1;
            this.rpiChk.ValueGrayed = 2;
            this.rpiChk.ValueUnchecked = 0;
            this.rpiChk.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiChk_EditValueChanging);
            // 
            // gcFileType
            // 
            resources.ApplyResources(this.gcFileType, "gcFileType");
            this.gcFileType.FieldName = "FILE_TYPE";
            this.gcFileType.Name = "gcFileType";
            this.gcFileType.OptionsColumn.AllowEdit = false;
            this.gcFileType.OptionsColumn.AllowSort = false;
            // 
            // gcDesc
            // 
            resources.ApplyResources(this.gcDesc, "gcDesc");
            this.gcDesc.FieldName = "DESCRIPTION";
            this.gcDesc.Name = "gcDesc";
            this.gcDesc.OptionsColumn.AllowEdit = false;
            this.gcDesc.OptionsColumn.AllowSort = false;
            // 
            // gcDefaultValue
            // 
            resources.ApplyResources(this.gcDefaultValue, "gcDefaultValue");
            this.gcDefaultValue.FieldName = "DEFAULTVALUE";
            this.gcDefaultValue.Name = "gcDefaultValue";
            this.gcDefaultValue.OptionsColumn.AllowEdit = false;
            this.gcDefaultValue.OptionsColumn.AllowSort = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.btnInheritFromParent);
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.chkApplySettingsToAllObject);
            this.panel1.Controls.Add(this.chkExtendToChild);
            this.panel1.Name = "panel1";
            // 
            // btnInheritFromParent
            // 
            resources.ApplyResources(this.btnInheritFromParent, "btnInheritFromParent");
            this.btnInheritFromParent.Name = "btnInheritFromParent";
            this.btnInheritFromParent.UseVisualStyleBackColor = true;
            this.btnInheritFromParent.Click += new System.EventHandler(this.btnInheritFromParent_Click);
            // 
            // frmFileTypeCustomizeModule
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.xtlResitrictedFileTypes);
            this.Controls.Add(this.grdAttachmentTypes);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.xtlExplorer);
            this.Controls.Add(this.xtlObjectType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileTypeCustomizeModule";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmFileTypeCustomizeModule_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAttachmentTypes)).EndInit();
            this.cmnuCopyAttachmentSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvClasses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlResitrictedFileTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList xtlExplorer;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentGenoyKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboObjectType;
        public System.Windows.Forms.ImageList imgImages16;
        public System.Windows.Forms.ImageList imgImages32;
        private DevExpress.XtraGrid.GridControl grdAttachmentTypes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Views.Grid.GridView gvClasses;
        private DevExpress.XtraGrid.Columns.GridColumn grdColAttachmentTypeID;
        private DevExpress.XtraGrid.Columns.GridColumn grdAttachmentType;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraTreeList.TreeList xtlObjectType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcrow;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelCodeDispString;
        private System.Windows.Forms.CheckBox chkExtendToChild;
        private System.Windows.Forms.CheckBox chkApplySettingsToAllObject;
        private System.Windows.Forms.Button btnApply;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraTreeList.TreeList xtlResitrictedFileTypes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcFileTypeID;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChk;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcIsRestricted;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcFileType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcDesc;
        private System.Windows.Forms.ContextMenuStrip cmnuCopyAttachmentSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmCopySettingsTo;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcDefaultValue;
        private System.Windows.Forms.Button btnInheritFromParent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoCorres;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoCorresSource;
    }
}
