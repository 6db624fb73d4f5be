namespace Document
{
    partial class frmBulknumberingOption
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulknumberingOption));
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.navBulkUpdate = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarNumberOptions = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarNumberingGroup = new DevExpress.XtraNavBar.NavBarGroup();
            this.navDocNoOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarClientDocNo = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarVenderDocNo = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemGenTempltOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemBulkImprtOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemReplaceOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemStageSelection = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
            this.navGenerateCustomOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarUpdateTemplateOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbnUpdatetoWrench = new System.Windows.Forms.ToolStripButton();
            this.tbnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbCloseProject = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimize = new System.Windows.Forms.ToolStripButton();
            this.grdItems = new DevExpress.XtraGrid.GridControl();
            this.gvItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSRLNO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.COMMENTS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riErrorsWarnings = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcDocNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ritxtDocumentNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ritxtClientdocno = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcVenDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riVenederDocno = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rinumSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcProNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocgen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocGenID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdTaskId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWarning = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gctaskCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcsStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSendDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAstartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAendDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGroupCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDorginCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcArCD = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCuDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntFDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnSelectGenealogy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribtnCommonSelector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.navBulkUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarNumberOptions)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riErrorsWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDocumentNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtClientdocno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riVenederDocno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rinumSheetNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectGenealogy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnCommonSelector)).BeginInit();
            this.SuspendLayout();
            // 
            // navBulkUpdate
            // 
            this.navBulkUpdate.ActiveGroup = null;
            this.navBulkUpdate.ContentButtonHint = null;
            resources.ApplyResources(this.navBulkUpdate, "navBulkUpdate");
            this.navBulkUpdate.Name = "navBulkUpdate";
            this.navBulkUpdate.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            // 
            // navBarNumberOptions
            // 
            this.navBarNumberOptions.ActiveGroup = this.navBarNumberingGroup;
            this.navBarNumberOptions.ContentButtonHint = null;
            resources.ApplyResources(this.navBarNumberOptions, "navBarNumberOptions");
            this.navBarNumberOptions.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarNumberingGroup});
            this.navBarNumberOptions.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItemGenTempltOptions,
            this.navBarItemBulkImprtOptions,
            this.navBarItemReplaceOptions,
            this.navBarItemStageSelection,
            this.navBarItem2,
            this.navGenerateCustomOptions,
            this.navBarUpdateTemplateOptions,
            this.navDocNoOptions,
            this.navBarClientDocNo,
            this.navBarVenderDocNo});
            this.navBarNumberOptions.Name = "navBarNumberOptions";
            this.navBarNumberOptions.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth1")));
            this.navBarNumberOptions.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // navBarNumberingGroup
            // 
            resources.ApplyResources(this.navBarNumberingGroup, "navBarNumberingGroup");
            this.navBarNumberingGroup.Expanded = true;
            this.navBarNumberingGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsList;
            this.navBarNumberingGroup.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navDocNoOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarClientDocNo),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarVenderDocNo)});
            this.navBarNumberingGroup.Name = "navBarNumberingGroup";
            // 
            // navDocNoOptions
            // 
            this.navDocNoOptions.CanDrag = false;
            resources.ApplyResources(this.navDocNoOptions, "navDocNoOptions");
            this.navDocNoOptions.Name = "navDocNoOptions";
            this.navDocNoOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navDocNoOptions_LinkClicked);
            // 
            // navBarClientDocNo
            // 
            resources.ApplyResources(this.navBarClientDocNo, "navBarClientDocNo");
            this.navBarClientDocNo.Name = "navBarClientDocNo";
            this.navBarClientDocNo.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarClientDocNo_LinkClicked);
            // 
            // navBarVenderDocNo
            // 
            resources.ApplyResources(this.navBarVenderDocNo, "navBarVenderDocNo");
            this.navBarVenderDocNo.Name = "navBarVenderDocNo";
            this.navBarVenderDocNo.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarVenderDocNo_LinkClicked);
            // 
            // navBarItemGenTempltOptions
            // 
            this.navBarItemGenTempltOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemGenTempltOptions, "navBarItemGenTempltOptions");
            this.navBarItemGenTempltOptions.Name = "navBarItemGenTempltOptions";
            // 
            // navBarItemBulkImprtOptions
            // 
            this.navBarItemBulkImprtOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemBulkImprtOptions, "navBarItemBulkImprtOptions");
            this.navBarItemBulkImprtOptions.Name = "navBarItemBulkImprtOptions";
            // 
            // navBarItemReplaceOptions
            // 
            this.navBarItemReplaceOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemReplaceOptions, "navBarItemReplaceOptions");
            this.navBarItemReplaceOptions.Name = "navBarItemReplaceOptions";
            this.navBarItemReplaceOptions.SmallImage = global::Document.Properties.Resources.Replace;
            // 
            // navBarItemStageSelection
            // 
            resources.ApplyResources(this.navBarItemStageSelection, "navBarItemStageSelection");
            this.navBarItemStageSelection.Name = "navBarItemStageSelection";
            this.navBarItemStageSelection.SmallImage = global::Document.Properties.Resources.WorkFlow;
            // 
            // navBarItem2
            // 
            resources.ApplyResources(this.navBarItem2, "navBarItem2");
            this.navBarItem2.Name = "navBarItem2";
            // 
            // navGenerateCustomOptions
            // 
            this.navGenerateCustomOptions.CanDrag = false;
            resources.ApplyResources(this.navGenerateCustomOptions, "navGenerateCustomOptions");
            this.navGenerateCustomOptions.Name = "navGenerateCustomOptions";
            // 
            // navBarUpdateTemplateOptions
            // 
            this.navBarUpdateTemplateOptions.CanDrag = false;
            resources.ApplyResources(this.navBarUpdateTemplateOptions, "navBarUpdateTemplateOptions");
            this.navBarUpdateTemplateOptions.Name = "navBarUpdateTemplateOptions";
            this.navBarUpdateTemplateOptions.SmallImage = global::Document.Properties.Resources.mnuDCR_Image;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnUpdatetoWrench,
            this.tbnClose,
            this.tsbCloseProject,
            this.tsbRestore,
            this.tsbMinimize});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tbnUpdatetoWrench
            // 
            this.tbnUpdatetoWrench.Image = global::Document.Properties.Resources.Fast_Track;
            resources.ApplyResources(this.tbnUpdatetoWrench, "tbnUpdatetoWrench");
            this.tbnUpdatetoWrench.Name = "tbnUpdatetoWrench";
            this.tbnUpdatetoWrench.Click += new System.EventHandler(this.tbnUpdatetoWrench_Click);
            // 
            // tbnClose
            // 
            resources.ApplyResources(this.tbnClose, "tbnClose");
            this.tbnClose.Name = "tbnClose";
            this.tbnClose.Click += new System.EventHandler(this.tbnClose_Click);
            // 
            // tsbCloseProject
            // 
            this.tsbCloseProject.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbCloseProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbCloseProject, "tsbCloseProject");
            this.tsbCloseProject.Name = "tsbCloseProject";
            // 
            // tsbRestore
            // 
            this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRestore, "tsbRestore");
            this.tsbRestore.Name = "tsbRestore";
            // 
            // tsbMinimize
            // 
            this.tsbMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMinimize, "tsbMinimize");
            this.tsbMinimize.Name = "tsbMinimize";
            // 
            // grdItems
            // 
            resources.ApplyResources(this.grdItems, "grdItems");
            this.grdItems.MainView = this.gvItems;
            this.grdItems.Name = "grdItems";
            this.grdItems.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ribtnSelectGenealogy,
            this.ribtnCommonSelector,
            this.rinumSheetNo,
            this.ritxtDocumentNumber,
            this.ritxtClientdocno,
            this.riVenederDocno,
            this.riErrorsWarnings});
            this.grdItems.ToolTipController = this.toolTipController1;
            this.grdItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvItems});
            // 
            // gvItems
            // 
            this.gvItems.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSRLNO,
            this.COMMENTS,
            this.gcDocNumber,
            this.gcTaskName,
            this.gcClientDoc,
            this.gcVenDoc,
            this.gcSheetNo,
            this.gcProNo,
            this.gcProDesc,
            this.gcDocgen,
            this.gcDocGenID,
            this.grdTaskId,
            this.gcWarning,
            this.gctaskCode,
            this.gcRevNo,
            this.gcsStartDate,
            this.gcSendDate,
            this.gcAstartDate,
            this.gcAendDate,
            this.gcGroupCode,
            this.gcDorginCode,
            this.gcOrginName,
            this.gcArCD,
            this.gcAppCode,
            this.gcCuDate,
            this.gcIntDate,
            this.gcIntFDate});
            this.gvItems.CustomizationFormBounds = new System.Drawing.Rectangle(727, 420, 208, 156);
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.White;
            styleFormatCondition1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            styleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Gray;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Appearance.Options.UseFont = true;
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition1.Value1 = "Not Applicable";
            this.gvItems.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gvItems.GridControl = this.grdItems;
            this.gvItems.Name = "gvItems";
            this.gvItems.OptionsCustomization.AllowSort = false;
            this.gvItems.OptionsMenu.EnableColumnMenu = false;
            this.gvItems.OptionsSelection.MultiSelect = true;
            this.gvItems.OptionsView.ColumnAutoWidth = false;
            this.gvItems.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvItems_SelectionChanged);
            this.gvItems.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvItems_FocusedRowChanged);
            this.gvItems.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvItems_FocusedColumnChanged);
            // 
            // gcSRLNO
            // 
            resources.ApplyResources(this.gcSRLNO, "gcSRLNO");
            this.gcSRLNO.FieldName = "SRLNO";
            this.gcSRLNO.Name = "gcSRLNO";
            // 
            // COMMENTS
            // 
            resources.ApplyResources(this.COMMENTS, "COMMENTS");
            this.COMMENTS.ColumnEdit = this.riErrorsWarnings;
            this.COMMENTS.FieldName = "COMMENTS";
            this.COMMENTS.Name = "COMMENTS";
            this.COMMENTS.OptionsColumn.AllowMove = false;
            this.COMMENTS.OptionsFilter.AllowFilter = false;
            // 
            // riErrorsWarnings
            // 
            resources.ApplyResources(this.riErrorsWarnings, "riErrorsWarnings");
            this.riErrorsWarnings.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riErrorsWarnings.Buttons"))))});
            this.riErrorsWarnings.Name = "riErrorsWarnings";
            this.riErrorsWarnings.ReadOnly = true;
            this.riErrorsWarnings.ShowIcon = false;
            // 
            // gcDocNumber
            // 
            resources.ApplyResources(this.gcDocNumber, "gcDocNumber");
            this.gcDocNumber.ColumnEdit = this.ritxtDocumentNumber;
            this.gcDocNumber.FieldName = "DOC_NO";
            this.gcDocNumber.Name = "gcDocNumber";
            this.gcDocNumber.OptionsColumn.AllowMove = false;
            this.gcDocNumber.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDocNumber.OptionsFilter.AllowFilter = false;
            // 
            // ritxtDocumentNumber
            // 
            resources.ApplyResources(this.ritxtDocumentNumber, "ritxtDocumentNumber");
            this.ritxtDocumentNumber.MaxLength = 100;
            this.ritxtDocumentNumber.Name = "ritxtDocumentNumber";
            this.ritxtDocumentNumber.Leave += new System.EventHandler(this.ritxtDocumentNumber_Leave);
            // 
            // gcTaskName
            // 
            resources.ApplyResources(this.gcTaskName, "gcTaskName");
            this.gcTaskName.FieldName = "TASK_NAME";
            this.gcTaskName.Name = "gcTaskName";
            this.gcTaskName.OptionsColumn.AllowEdit = false;
            this.gcTaskName.OptionsFilter.AllowFilter = false;
            // 
            // gcClientDoc
            // 
            resources.ApplyResources(this.gcClientDoc, "gcClientDoc");
            this.gcClientDoc.ColumnEdit = this.ritxtClientdocno;
            this.gcClientDoc.FieldName = "CLIENT_DOC_NO";
            this.gcClientDoc.Name = "gcClientDoc";
            this.gcClientDoc.OptionsColumn.AllowMove = false;
            this.gcClientDoc.OptionsFilter.AllowFilter = false;
            // 
            // ritxtClientdocno
            // 
            resources.ApplyResources(this.ritxtClientdocno, "ritxtClientdocno");
            this.ritxtClientdocno.MaxLength = 100;
            this.ritxtClientdocno.Name = "ritxtClientdocno";
            // 
            // gcVenDoc
            // 
            resources.ApplyResources(this.gcVenDoc, "gcVenDoc");
            this.gcVenDoc.ColumnEdit = this.riVenederDocno;
            this.gcVenDoc.FieldName = "VENDOR_DOC_NO";
            this.gcVenDoc.Name = "gcVenDoc";
            this.gcVenDoc.OptionsColumn.AllowMove = false;
            this.gcVenDoc.OptionsFilter.AllowFilter = false;
            // 
            // riVenederDocno
            // 
            resources.ApplyResources(this.riVenederDocno, "riVenederDocno");
            this.riVenederDocno.MaxLength = 100;
            this.riVenederDocno.Name = "riVenederDocno";
            // 
            // gcSheetNo
            // 
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.ColumnEdit = this.rinumSheetNo;
            this.gcSheetNo.FieldName = "SHEET_VALUE";
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.OptionsColumn.AllowMove = false;
            this.gcSheetNo.OptionsFilter.AllowFilter = false;
            // 
            // rinumSheetNo
            // 
            resources.ApplyResources(this.rinumSheetNo, "rinumSheetNo");
            this.rinumSheetNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rinumSheetNo.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.rinumSheetNo.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rinumSheetNo.Name = "rinumSheetNo";
            // 
            // gcProNo
            // 
            resources.ApplyResources(this.gcProNo, "gcProNo");
            this.gcProNo.FieldName = "PROJECT_NO";
            this.gcProNo.Name = "gcProNo";
            this.gcProNo.OptionsColumn.AllowMove = false;
            this.gcProNo.OptionsColumn.ReadOnly = true;
            this.gcProNo.OptionsFilter.AllowFilter = false;
            // 
            // gcProDesc
            // 
            resources.ApplyResources(this.gcProDesc, "gcProDesc");
            this.gcProDesc.FieldName = "PROJECT_DESC";
            this.gcProDesc.Name = "gcProDesc";
            this.gcProDesc.OptionsColumn.ReadOnly = true;
            this.gcProDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcDocgen
            // 
            resources.ApplyResources(this.gcDocgen, "gcDocgen");
            this.gcDocgen.FieldName = "DOC_GENEALOGY_STRING";
            this.gcDocgen.Name = "gcDocgen";
            this.gcDocgen.OptionsColumn.AllowEdit = false;
            this.gcDocgen.OptionsColumn.AllowMove = false;
            this.gcDocgen.OptionsColumn.ReadOnly = true;
            this.gcDocgen.OptionsColumn.ShowInCustomizationForm = false;
            this.gcDocgen.OptionsFilter.AllowFilter = false;
            // 
            // gcDocGenID
            // 
            resources.ApplyResources(this.gcDocGenID, "gcDocGenID");
            this.gcDocGenID.FieldName = "DOC_GENO_KEY";
            this.gcDocGenID.Name = "gcDocGenID";
            // 
            // grdTaskId
            // 
            this.grdTaskId.FieldName = "TASK_ID";
            this.grdTaskId.Name = "grdTaskId";
            // 
            // gcWarning
            // 
            resources.ApplyResources(this.gcWarning, "gcWarning");
            this.gcWarning.ColumnEdit = this.riErrorsWarnings;
            this.gcWarning.FieldName = "IS_WARNING";
            this.gcWarning.Name = "gcWarning";
            this.gcWarning.OptionsColumn.AllowMove = false;
            this.gcWarning.OptionsColumn.ReadOnly = true;
            this.gcWarning.OptionsFilter.AllowAutoFilter = false;
            this.gcWarning.OptionsFilter.AllowFilter = false;
            // 
            // gctaskCode
            // 
            resources.ApplyResources(this.gctaskCode, "gctaskCode");
            this.gctaskCode.FieldName = "TASK_CODE";
            this.gctaskCode.Name = "gctaskCode";
            this.gctaskCode.OptionsColumn.AllowEdit = false;
            this.gctaskCode.OptionsFilter.AllowFilter = false;
            // 
            // gcRevNo
            // 
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.FieldName = "TASK_REVNO";
            this.gcRevNo.Name = "gcRevNo";
            this.gcRevNo.OptionsColumn.AllowEdit = false;
            this.gcRevNo.OptionsFilter.AllowFilter = false;
            // 
            // gcsStartDate
            // 
            resources.ApplyResources(this.gcsStartDate, "gcsStartDate");
            this.gcsStartDate.FieldName = "SCH_START_DATE";
            this.gcsStartDate.Name = "gcsStartDate";
            this.gcsStartDate.OptionsColumn.AllowEdit = false;
            this.gcsStartDate.OptionsFilter.AllowFilter = false;
            // 
            // gcSendDate
            // 
            resources.ApplyResources(this.gcSendDate, "gcSendDate");
            this.gcSendDate.FieldName = "SCH_FINISH_DATE";
            this.gcSendDate.Name = "gcSendDate";
            this.gcSendDate.OptionsColumn.AllowEdit = false;
            this.gcSendDate.OptionsFilter.AllowFilter = false;
            // 
            // gcAstartDate
            // 
            resources.ApplyResources(this.gcAstartDate, "gcAstartDate");
            this.gcAstartDate.FieldName = "ACT_START_DATE";
            this.gcAstartDate.Name = "gcAstartDate";
            this.gcAstartDate.OptionsColumn.AllowEdit = false;
            this.gcAstartDate.OptionsFilter.AllowFilter = false;
            // 
            // gcAendDate
            // 
            resources.ApplyResources(this.gcAendDate, "gcAendDate");
            this.gcAendDate.FieldName = "ACT_FINISH_DATE";
            this.gcAendDate.Name = "gcAendDate";
            this.gcAendDate.OptionsColumn.AllowEdit = false;
            this.gcAendDate.OptionsFilter.AllowFilter = false;
            // 
            // gcGroupCode
            // 
            resources.ApplyResources(this.gcGroupCode, "gcGroupCode");
            this.gcGroupCode.FieldName = "GROUP_CODE";
            this.gcGroupCode.Name = "gcGroupCode";
            this.gcGroupCode.OptionsColumn.AllowEdit = false;
            this.gcGroupCode.OptionsFilter.AllowFilter = false;
            // 
            // gcDorginCode
            // 
            resources.ApplyResources(this.gcDorginCode, "gcDorginCode");
            this.gcDorginCode.FieldName = "DOC_ORG_DESC";
            this.gcDorginCode.Name = "gcDorginCode";
            this.gcDorginCode.OptionsColumn.AllowEdit = false;
            this.gcDorginCode.OptionsFilter.AllowFilter = false;
            // 
            // gcOrginName
            // 
            resources.ApplyResources(this.gcOrginName, "gcOrginName");
            this.gcOrginName.FieldName = "ORIGIN_NAME";
            this.gcOrginName.Name = "gcOrginName";
            this.gcOrginName.OptionsColumn.AllowEdit = false;
            this.gcOrginName.OptionsFilter.AllowFilter = false;
            // 
            // gcArCD
            // 
            resources.ApplyResources(this.gcArCD, "gcArCD");
            this.gcArCD.FieldName = "APR_REQ_DESC";
            this.gcArCD.Name = "gcArCD";
            this.gcArCD.OptionsColumn.AllowEdit = false;
            this.gcArCD.OptionsFilter.AllowFilter = false;
            // 
            // gcAppCode
            // 
            resources.ApplyResources(this.gcAppCode, "gcAppCode");
            this.gcAppCode.FieldName = "APP_STATUS_CODE";
            this.gcAppCode.Name = "gcAppCode";
            this.gcAppCode.OptionsColumn.AllowEdit = false;
            this.gcAppCode.OptionsFilter.AllowFilter = false;
            // 
            // gcCuDate
            // 
            resources.ApplyResources(this.gcCuDate, "gcCuDate");
            this.gcCuDate.FieldName = "RECIVE_BACK_ON";
            this.gcCuDate.Name = "gcCuDate";
            this.gcCuDate.OptionsColumn.AllowEdit = false;
            this.gcCuDate.OptionsFilter.AllowFilter = false;
            // 
            // gcIntDate
            // 
            resources.ApplyResources(this.gcIntDate, "gcIntDate");
            this.gcIntDate.FieldName = "INTR_START_DATE";
            this.gcIntDate.Name = "gcIntDate";
            this.gcIntDate.OptionsColumn.AllowEdit = false;
            this.gcIntDate.OptionsFilter.AllowFilter = false;
            // 
            // gcIntFDate
            // 
            resources.ApplyResources(this.gcIntFDate, "gcIntFDate");
            this.gcIntFDate.FieldName = "INTR_FINISH_DATE";
            this.gcIntFDate.Name = "gcIntFDate";
            this.gcIntFDate.OptionsColumn.AllowEdit = false;
            this.gcIntFDate.OptionsFilter.AllowFilter = false;
            // 
            // ribtnSelectGenealogy
            // 
            resources.ApplyResources(this.ribtnSelectGenealogy, "ribtnSelectGenealogy");
            this.ribtnSelectGenealogy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnSelectGenealogy.Name = "ribtnSelectGenealogy";
            this.ribtnSelectGenealogy.ReadOnly = true;
            this.ribtnSelectGenealogy.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // ribtnCommonSelector
            // 
            resources.ApplyResources(this.ribtnCommonSelector, "ribtnCommonSelector");
            this.ribtnCommonSelector.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnCommonSelector.Name = "ribtnCommonSelector";
            this.ribtnCommonSelector.ReadOnly = true;
            // 
            // btnValidate
            // 
            this.btnValidate.BackColor = System.Drawing.SystemColors.Control;
            this.btnValidate.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // frmBulknumberingOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grdItems);
            this.Controls.Add(this.navBarNumberOptions);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBulknumberingOption";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBulknumberingOption_FormClosing);
            this.Load += new System.EventHandler(this.frmBulknumberingOption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.navBulkUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarNumberOptions)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riErrorsWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDocumentNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtClientdocno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riVenederDocno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rinumSheetNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectGenealogy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnCommonSelector)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraNavBar.NavBarControl navBulkUpdate;
        private DevExpress.XtraNavBar.NavBarControl navBarNumberOptions;
        private DevExpress.XtraNavBar.NavBarGroup navBarNumberingGroup;
        private DevExpress.XtraNavBar.NavBarItem navDocNoOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemGenTempltOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemBulkImprtOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemReplaceOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemStageSelection;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private DevExpress.XtraNavBar.NavBarItem navGenerateCustomOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarUpdateTemplateOptions;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbnUpdatetoWrench;
        private System.Windows.Forms.ToolStripButton tbnClose;
        private System.Windows.Forms.ToolStripButton tsbCloseProject;
        private System.Windows.Forms.ToolStripButton tsbRestore;
        private System.Windows.Forms.ToolStripButton tsbMinimize;
        private DevExpress.XtraGrid.GridControl grdItems;
        private DevExpress.XtraGrid.Views.Grid.GridView gvItems;
        private DevExpress.XtraGrid.Columns.GridColumn gcSRLNO;
        private DevExpress.XtraGrid.Columns.GridColumn COMMENTS;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocgen;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocGenID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientDoc;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtClientdocno;
        private DevExpress.XtraGrid.Columns.GridColumn gcVenDoc;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riVenederDocno;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rinumSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcProNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnCommonSelector;
        private DevExpress.XtraGrid.Columns.GridColumn gcProDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn grdTaskId;
        private DevExpress.XtraGrid.Columns.GridColumn gcWarning;
        private DevExpress.XtraNavBar.NavBarItem navBarClientDocNo;
        private DevExpress.XtraNavBar.NavBarItem navBarVenderDocNo;
        public System.Windows.Forms.Button btnValidate;
        public System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.Columns.GridColumn gctaskCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcsStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcSendDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcAstartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcAendDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcGroupCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcDorginCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrginName;
        private DevExpress.XtraGrid.Columns.GridColumn gcArCD;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcCuDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntFDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit riErrorsWarnings;
        private DevExpress.Utils.ToolTipController toolTipController1;
    }
}
