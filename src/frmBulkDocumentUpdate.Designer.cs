namespace Document
{
    partial class frmBulkDocumentUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkDocumentUpdate));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.navBulkUpdate = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navAddMoreDoc = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemGenOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBaritemDocPropertiesOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemCorrsOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemAdvanceOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemApprstatcodeOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarObsoleteOperation = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarCustomProperties = new DevExpress.XtraNavBar.NavBarItem();
            this.navItemFileProperties = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemReplaceOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarUpdateTemplateOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemGenTempltOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemBulkImprtOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navGenerateCustomOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemStageSelection = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbnUpdatetoWrench = new System.Windows.Forms.ToolStripButton();
            this.tbnUpdateCustom = new System.Windows.Forms.ToolStripButton();
            this.tlmView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsiNormalView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiCustomAttributeView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiSaveView = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbCloseProject = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimize = new System.Windows.Forms.ToolStripButton();
            this.pnlCommon = new System.Windows.Forms.Panel();
            this.grdDocuments = new DevExpress.XtraGrid.GridControl();
            this.mnuManage = new System.Windows.Forms.ContextMenuStrip();
            this.Mnucopy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnupaste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnudelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuChooseColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.gvDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSRLNO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.COMMENTS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpMemoExEditComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcFilepath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocgen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnSelectGenealogy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcDocGenID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ritxtClientdocno = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcVenDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riVenederDocno = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcLcsStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiLCS = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpitxtSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcNoSheets = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rinumNoofSheets = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcSheetSizeDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEndOfLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIEndOfLife = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcProNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnCommonSelector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcProDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWOrkFname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnWorkflowSelector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcWorkFid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValueCh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLcsStCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserrevid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAddAsrel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.richkCommon = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcShSID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCorrespondenceType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcletterdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDateCommon = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcreplyreq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribYesorNoCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcExpectedReplyDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTobeRepliedBYUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceiptDate_new = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpectedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcToreplybyUname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcreplyedby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcreplyExpectedUsername = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLcsRevid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevIntID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcreplyExpectedby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProjectIndepent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.richkprojectIn = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcfilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTobeRepliedBY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppstatcodeint = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppstatDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpreDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcExagencytransNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripExtAgencyTransmNum = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcExagencyTransRedate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppstatCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppstacodeClient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppStatDescommon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientRef = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceBackOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAppReDescsecond = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAutoCadSpace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClient_Comm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientPur = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUpdateTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSelection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.richkSelection = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcObsoleteBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObsoleteOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevokedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevokedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObsoleteComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObsolete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.richkObsolete = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcAddAsFolder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiAddAsFolder = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcReplaceFilePath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riSelectFile = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcDocOriginType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoCMBOriginType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcDocOriginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiOriginName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcAreaCodeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAreaCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiAreaCode = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcAreaDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSystemID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSystemCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSystemCode = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcSystemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rinumSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.ridtpExpectedreplydate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.richkreplyrequired = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ridtpletterdate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rireceiptdate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.ricbSheetSize = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.ritxtDocumentNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtDocDesc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.RPIExpectedReplydate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.RPIReceiptDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riCustomDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riNumericText = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.ribLoVcombo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiMemoExEditDocNo = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiMemoExEditDocumentDesc = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiComboAuto = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rpiComboWrench = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.pnlSelectAll = new System.Windows.Forms.Panel();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.chkAddRelSelectall = new System.Windows.Forms.CheckBox();
            this.txtTemp = new System.Windows.Forms.TextBox();
            this.ofAd = new System.Windows.Forms.OpenFileDialog();
            this.oSelectExcel = new System.Windows.Forms.OpenFileDialog();
            this.fbdSelectFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdSelectFile = new System.Windows.Forms.OpenFileDialog();
            this.imageList = new System.Windows.Forms.ImageList();
            ((System.ComponentModel.ISupportInitialize)(this.navBulkUpdate)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.pnlCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocuments)).BeginInit();
            this.mnuManage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpMemoExEditComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectGenealogy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtClientdocno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riVenederDocno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiLCS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitxtSheetNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rinumNoofSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIEndOfLife)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIEndOfLife.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnCommonSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnWorkflowSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateCommon.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribYesorNoCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkprojectIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripExtAgencyTransmNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkObsolete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAddAsFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSelectFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoCMBOriginType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOriginName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAreaCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSystemCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rinumSheetNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpExpectedreplydate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpExpectedreplydate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkreplyrequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpletterdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpletterdate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rireceiptdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rireceiptdate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbSheetSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDocumentNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDocDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplydate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplydate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumericText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribLoVcombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMemoExEditDocNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMemoExEditDocumentDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).BeginInit();
            this.pnlSelectAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // navBulkUpdate
            // 
            this.navBulkUpdate.ActiveGroup = this.navBarGroup1;
            this.navBulkUpdate.ContentButtonHint = null;
            resources.ApplyResources(this.navBulkUpdate, "navBulkUpdate");
            this.navBulkUpdate.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navItemFileProperties,
            this.navBarGroup2});
            this.navBulkUpdate.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItemGenOptions,
            this.navBarItemCorrsOptions,
            this.navBarItemAdvanceOptions,
            this.navBaritemDocPropertiesOptions,
            this.navBarItemGenTempltOptions,
            this.navBarItemBulkImprtOptions,
            this.navBarItemReplaceOptions,
            this.navBarItemStageSelection,
            this.navBarItem2,
            this.navGenerateCustomOptions,
            this.navBarItemApprstatcodeOptions,
            this.navBarUpdateTemplateOptions,
            this.navAddMoreDoc,
            this.navBarObsoleteOperation,
            this.navBarCustomProperties});
            this.navBulkUpdate.Name = "navBulkUpdate";
            this.navBulkUpdate.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBulkUpdate.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // navBarGroup1
            // 
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navAddMoreDoc),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemGenOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBaritemDocPropertiesOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemCorrsOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemAdvanceOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemApprstatcodeOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarObsoleteOperation),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCustomProperties)});
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navAddMoreDoc
            // 
            this.navAddMoreDoc.CanDrag = false;
            resources.ApplyResources(this.navAddMoreDoc, "navAddMoreDoc");
            this.navAddMoreDoc.Name = "navAddMoreDoc";
            this.navAddMoreDoc.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navAddMoreDoc_LinkClicked);
            // 
            // navBarItemGenOptions
            // 
            this.navBarItemGenOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemGenOptions, "navBarItemGenOptions");
            this.navBarItemGenOptions.Name = "navBarItemGenOptions";
            this.navBarItemGenOptions.Visible = false;
            this.navBarItemGenOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemGenOptions_LinkClicked);
            // 
            // navBaritemDocPropertiesOptions
            // 
            this.navBaritemDocPropertiesOptions.CanDrag = false;
            resources.ApplyResources(this.navBaritemDocPropertiesOptions, "navBaritemDocPropertiesOptions");
            this.navBaritemDocPropertiesOptions.Name = "navBaritemDocPropertiesOptions";
            this.navBaritemDocPropertiesOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBaritemDocPropertiesOptions_LinkClicked);
            // 
            // navBarItemCorrsOptions
            // 
            this.navBarItemCorrsOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemCorrsOptions, "navBarItemCorrsOptions");
            this.navBarItemCorrsOptions.Name = "navBarItemCorrsOptions";
            this.navBarItemCorrsOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemCorrsOptions_LinkClicked);
            // 
            // navBarItemAdvanceOptions
            // 
            this.navBarItemAdvanceOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemAdvanceOptions, "navBarItemAdvanceOptions");
            this.navBarItemAdvanceOptions.Name = "navBarItemAdvanceOptions";
            this.navBarItemAdvanceOptions.SmallImage = global::Document.Properties.Resources.UPRECEIPTDET;
            this.navBarItemAdvanceOptions.Visible = false;
            this.navBarItemAdvanceOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemAdvanceOptions_LinkClicked);
            // 
            // navBarItemApprstatcodeOptions
            // 
            this.navBarItemApprstatcodeOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemApprstatcodeOptions, "navBarItemApprstatcodeOptions");
            this.navBarItemApprstatcodeOptions.Name = "navBarItemApprstatcodeOptions";
            this.navBarItemApprstatcodeOptions.Visible = false;
            this.navBarItemApprstatcodeOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemApprstatcodeOptions_LinkClicked);
            // 
            // navBarObsoleteOperation
            // 
            resources.ApplyResources(this.navBarObsoleteOperation, "navBarObsoleteOperation");
            this.navBarObsoleteOperation.Name = "navBarObsoleteOperation";
            this.navBarObsoleteOperation.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarObsoleteOperation_LinkClicked);
            // 
            // navBarCustomProperties
            // 
            resources.ApplyResources(this.navBarCustomProperties, "navBarCustomProperties");
            this.navBarCustomProperties.Name = "navBarCustomProperties";
            this.navBarCustomProperties.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarCustomProperties_LinkClicked);
            // 
            // navItemFileProperties
            // 
            resources.ApplyResources(this.navItemFileProperties, "navItemFileProperties");
            this.navItemFileProperties.Expanded = true;
            this.navItemFileProperties.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navItemFileProperties.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemReplaceOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarUpdateTemplateOptions)});
            this.navItemFileProperties.Name = "navItemFileProperties";
            // 
            // navBarItemReplaceOptions
            // 
            this.navBarItemReplaceOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemReplaceOptions, "navBarItemReplaceOptions");
            this.navBarItemReplaceOptions.Name = "navBarItemReplaceOptions";
            this.navBarItemReplaceOptions.SmallImage = global::Document.Properties.Resources.Replace;
            this.navBarItemReplaceOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemReplaceOptions_LinkClicked);
            // 
            // navBarUpdateTemplateOptions
            // 
            this.navBarUpdateTemplateOptions.CanDrag = false;
            resources.ApplyResources(this.navBarUpdateTemplateOptions, "navBarUpdateTemplateOptions");
            this.navBarUpdateTemplateOptions.Name = "navBarUpdateTemplateOptions";
            this.navBarUpdateTemplateOptions.SmallImage = global::Document.Properties.Resources.mnuDCR_Image;
            this.navBarUpdateTemplateOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarUpdateTemplateOptions_LinkClicked);
            // 
            // navBarGroup2
            // 
            resources.ApplyResources(this.navBarGroup2, "navBarGroup2");
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemGenTempltOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemBulkImprtOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navGenerateCustomOptions)});
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // navBarItemGenTempltOptions
            // 
            this.navBarItemGenTempltOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemGenTempltOptions, "navBarItemGenTempltOptions");
            this.navBarItemGenTempltOptions.Name = "navBarItemGenTempltOptions";
            this.navBarItemGenTempltOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemGenTempltOptions_LinkClicked);
            // 
            // navBarItemBulkImprtOptions
            // 
            this.navBarItemBulkImprtOptions.CanDrag = false;
            resources.ApplyResources(this.navBarItemBulkImprtOptions, "navBarItemBulkImprtOptions");
            this.navBarItemBulkImprtOptions.Name = "navBarItemBulkImprtOptions";
            this.navBarItemBulkImprtOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemBulkImprtOptions_LinkClicked);
            // 
            // navGenerateCustomOptions
            // 
            this.navGenerateCustomOptions.CanDrag = false;
            resources.ApplyResources(this.navGenerateCustomOptions, "navGenerateCustomOptions");
            this.navGenerateCustomOptions.Name = "navGenerateCustomOptions";
            this.navGenerateCustomOptions.Visible = false;
            this.navGenerateCustomOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navGenerateCustomOptions_LinkClicked);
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
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnUpdatetoWrench,
            this.tbnUpdateCustom,
            this.tlmView,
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
            // tbnUpdateCustom
            // 
            resources.ApplyResources(this.tbnUpdateCustom, "tbnUpdateCustom");
            this.tbnUpdateCustom.Name = "tbnUpdateCustom";
            this.tbnUpdateCustom.Click += new System.EventHandler(this.tbnUpdateCustom_Click);
            // 
            // tlmView
            // 
            this.tlmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiNormalView,
            this.tsiCustomAttributeView,
            this.tsiAdvancedView,
            this.tsiChooseColumns,
            this.tsiSaveView});
            resources.ApplyResources(this.tlmView, "tlmView");
            this.tlmView.Name = "tlmView";
            // 
            // tsiNormalView
            // 
            this.tsiNormalView.Name = "tsiNormalView";
            resources.ApplyResources(this.tsiNormalView, "tsiNormalView");
            // 
            // tsiCustomAttributeView
            // 
            this.tsiCustomAttributeView.Name = "tsiCustomAttributeView";
            resources.ApplyResources(this.tsiCustomAttributeView, "tsiCustomAttributeView");
            // 
            // tsiAdvancedView
            // 
            this.tsiAdvancedView.Name = "tsiAdvancedView";
            resources.ApplyResources(this.tsiAdvancedView, "tsiAdvancedView");
            // 
            // tsiChooseColumns
            // 
            this.tsiChooseColumns.Name = "tsiChooseColumns";
            resources.ApplyResources(this.tsiChooseColumns, "tsiChooseColumns");
            this.tsiChooseColumns.Click += new System.EventHandler(this.tsiChooseColumns_Click);
            // 
            // tsiSaveView
            // 
            this.tsiSaveView.Name = "tsiSaveView";
            resources.ApplyResources(this.tsiSaveView, "tsiSaveView");
            this.tsiSaveView.Click += new System.EventHandler(this.tsiSaveView_Click);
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
            this.tsbCloseProject.Click += new System.EventHandler(this.tsbCloseProject_Click);
            // 
            // tsbRestore
            // 
            this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRestore, "tsbRestore");
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // tsbMinimize
            // 
            this.tsbMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMinimize, "tsbMinimize");
            this.tsbMinimize.Name = "tsbMinimize";
            this.tsbMinimize.Click += new System.EventHandler(this.tsbMinimize_Click);
            // 
            // pnlCommon
            // 
            this.pnlCommon.Controls.Add(this.grdDocuments);
            this.pnlCommon.Controls.Add(this.pnlSelectAll);
            this.pnlCommon.Controls.Add(this.chkAddRelSelectall);
            resources.ApplyResources(this.pnlCommon, "pnlCommon");
            this.pnlCommon.Name = "pnlCommon";
            // 
            // grdDocuments
            // 
            this.grdDocuments.ContextMenuStrip = this.mnuManage;
            resources.ApplyResources(this.grdDocuments, "grdDocuments");
            gridLevelNode1.RelationName = "Level1";
            this.grdDocuments.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdDocuments.MainView = this.gvDocuments;
            this.grdDocuments.Name = "grdDocuments";
            this.grdDocuments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ribtnSelectGenealogy,
            this.ribtnCommonSelector,
            this.ribtnWorkflowSelector,
            this.rinumSheetNo,
            this.rinumNoofSheets,
            this.richkCommon,
            this.rpiCombo,
            this.ridtpExpectedreplydate,
            this.richkreplyrequired,
            this.ridtpletterdate,
            this.rireceiptdate,
            this.ricbSheetSize,
            this.richkprojectIn,
            this.ritxtDocumentNumber,
            this.ritxtDocDesc,
            this.ritxtClientdocno,
            this.riVenederDocno,
            this.RPIExpectedReplydate,
            this.RPIReceiptDate,
            this.rpiDateCommon,
            this.riCustomDate,
            this.riNumericText,
            this.ribLoVcombo,
            this.ribYesorNoCombo,
            this.richkSelection,
            this.ripExtAgencyTransmNum,
            this.RPIEndOfLife,
            this.richkObsolete,
            this.rpMemoExEditComment,
            this.rpiMemoExEditDocNo,
            this.rpiMemoExEditDocumentDesc,
            this.rpitxtSheetNo,
            this.riSelectFile,
            this.rpiAddAsFolder,
            this.rpiOriginName,
            this.rpiComboAuto,
            this.rpiAreaCode,
            this.rpiLCS,
            this.rpiSystemCode,
            this.rpiText,
            this.rpiDate,
            this.rpoCMBOriginType,
            this.rpiComboWrench});
            this.grdDocuments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDocuments});
            this.grdDocuments.Click += new System.EventHandler(this.grdDocuments_Click);
            // 
            // mnuManage
            // 
            this.mnuManage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnucopy,
            this.Mnupaste,
            this.Mnudelete,
            this.mnuChooseColumn});
            this.mnuManage.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuManage, "mnuManage");
            this.mnuManage.Opening += new System.ComponentModel.CancelEventHandler(this.mnuManage_Opening);
            // 
            // Mnucopy
            // 
            this.Mnucopy.Name = "Mnucopy";
            resources.ApplyResources(this.Mnucopy, "Mnucopy");
            this.Mnucopy.Click += new System.EventHandler(this.Mnucopy_Click);
            // 
            // Mnupaste
            // 
            this.Mnupaste.Name = "Mnupaste";
            resources.ApplyResources(this.Mnupaste, "Mnupaste");
            this.Mnupaste.Click += new System.EventHandler(this.Mnupaste_Click);
            // 
            // Mnudelete
            // 
            this.Mnudelete.Name = "Mnudelete";
            resources.ApplyResources(this.Mnudelete, "Mnudelete");
            this.Mnudelete.Click += new System.EventHandler(this.Mnudelete_Click);
            // 
            // mnuChooseColumn
            // 
            this.mnuChooseColumn.Name = "mnuChooseColumn";
            resources.ApplyResources(this.mnuChooseColumn, "mnuChooseColumn");
            this.mnuChooseColumn.Click += new System.EventHandler(this.mnuChooseColumn_Click);
            // 
            // gvDocuments
            // 
            this.gvDocuments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSRLNO,
            this.COMMENTS,
            this.gcFilepath,
            this.gcDocgen,
            this.gcDocGenID,
            this.gcDocID,
            this.gcDocNumber,
            this.gcDocDesc,
            this.gcClientDoc,
            this.gcVenDoc,
            this.gcRevNo,
            this.gcLcsStatus,
            this.gcUserRevNo,
            this.gcSheetNo,
            this.gcNoSheets,
            this.gcSheetSizeDesc,
            this.gcEndOfLife,
            this.gcProNo,
            this.gcProDesc,
            this.gcProId,
            this.gcWOrkFname,
            this.gcWorkFid,
            this.gcValueCh,
            this.gcLcsStCode,
            this.gcUserrevid,
            this.gcAddAsrel,
            this.gcShSID,
            this.gcCorrespondenceType,
            this.gcletterdate,
            this.gcreplyreq,
            this.gcExpectedReplyDate,
            this.gcTobeRepliedBYUserName,
            this.gcReceiptDate_new,
            this.gcExpectedDate,
            this.gcToreplybyUname,
            this.gcreplyedby,
            this.gcreplyExpectedUsername,
            this.gcReceiptDate,
            this.gcRevid,
            this.gcLcsRevid,
            this.gcRevIntID,
            this.gcDocType,
            this.gcreplyExpectedby,
            this.gcProjectIndepent,
            this.gcfilename,
            this.gcTobeRepliedBY,
            this.gcAppstatcodeint,
            this.gcAppstatDesc,
            this.gcExpreDate,
            this.gcExagencytransNo,
            this.gcExagencyTransRedate,
            this.gcAppstatCode,
            this.gcAppstacodeClient,
            this.gcAppStatDescommon,
            this.gcClientRef,
            this.gcReceBackOn,
            this.gcAppReDescsecond,
            this.gcRevReq,
            this.gcTemplate,
            this.gcAutoCadSpace,
            this.gcClient_Comm,
            this.gcClientPur,
            this.gcUpdateTemplate,
            this.gcSelection,
            this.gcObsoleteBy,
            this.gcObsoleteOn,
            this.gcRevokedOn,
            this.gcRevokedBy,
            this.gcObsoleteComments,
            this.gcObsolete,
            this.gcAddAsFolder,
            this.gcReplaceFilePath,
            this.gcDocOriginType,
            this.gcDocOriginName,
            this.gcAreaCodeID,
            this.gcAreaCode,
            this.gcAreaDescription,
            this.gcSystemID,
            this.gcSystemCode,
            this.gcSystemDesc});
            this.gvDocuments.CustomizationFormBounds = new System.Drawing.Rectangle(727, 420, 208, 156);
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.White;
            styleFormatCondition1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            styleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.Gray;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Appearance.Options.UseFont = true;
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition1.Value1 = "Not Applicable";
            this.gvDocuments.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gvDocuments.GridControl = this.grdDocuments;
            this.gvDocuments.Name = "gvDocuments";
            this.gvDocuments.OptionsMenu.EnableColumnMenu = false;
            this.gvDocuments.OptionsSelection.MultiSelect = true;
            this.gvDocuments.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gvDocuments.OptionsView.ColumnAutoWidth = false;
            this.gvDocuments.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gvDocuments_CustomDrawColumnHeader);
            this.gvDocuments.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvDocuments_SelectionChanged);
            this.gvDocuments.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDocuments_FocusedRowChanged);
            this.gvDocuments.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvDocuments_FocusedColumnChanged);
            this.gvDocuments.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvDocuments_CellValueChanged);
            this.gvDocuments.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvDocuments_MouseUp);
            // 
            // gcSRLNO
            // 
            resources.ApplyResources(this.gcSRLNO, "gcSRLNO");
            this.gcSRLNO.FieldName = "SRLNO";
            this.gcSRLNO.Name = "gcSRLNO";
            this.gcSRLNO.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcSRLNO.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSRLNO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // COMMENTS
            // 
            resources.ApplyResources(this.COMMENTS, "COMMENTS");
            this.COMMENTS.ColumnEdit = this.rpMemoExEditComment;
            this.COMMENTS.FieldName = "COMMENTS";
            this.COMMENTS.Name = "COMMENTS";
            this.COMMENTS.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.COMMENTS.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.COMMENTS.OptionsFilter.AllowFilter = false;
            // 
            // rpMemoExEditComment
            // 
            resources.ApplyResources(this.rpMemoExEditComment, "rpMemoExEditComment");
            this.rpMemoExEditComment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpMemoExEditComment.Buttons"))))});
            this.rpMemoExEditComment.Name = "rpMemoExEditComment";
            this.rpMemoExEditComment.ReadOnly = true;
            this.rpMemoExEditComment.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.rpMemoExEditComment.ShowIcon = false;
            // 
            // gcFilepath
            // 
            resources.ApplyResources(this.gcFilepath, "gcFilepath");
            this.gcFilepath.FieldName = "ORIGINAL_F_NAME";
            this.gcFilepath.Name = "gcFilepath";
            this.gcFilepath.OptionsColumn.AllowEdit = false;
            this.gcFilepath.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcFilepath.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcFilepath.OptionsColumn.ReadOnly = true;
            this.gcFilepath.OptionsFilter.AllowFilter = false;
            // 
            // gcDocgen
            // 
            resources.ApplyResources(this.gcDocgen, "gcDocgen");
            this.gcDocgen.ColumnEdit = this.ribtnSelectGenealogy;
            this.gcDocgen.FieldName = "DOCUMENT_GENEALOGY";
            this.gcDocgen.Name = "gcDocgen";
            this.gcDocgen.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocgen.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocgen.OptionsColumn.ReadOnly = true;
            this.gcDocgen.OptionsFilter.AllowFilter = false;
            // 
            // ribtnSelectGenealogy
            // 
            resources.ApplyResources(this.ribtnSelectGenealogy, "ribtnSelectGenealogy");
            this.ribtnSelectGenealogy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnSelectGenealogy.Name = "ribtnSelectGenealogy";
            this.ribtnSelectGenealogy.ReadOnly = true;
            this.ribtnSelectGenealogy.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ribtnSelectGenealogy.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribtnSelectGenealogy_ButtonClick);
            // 
            // gcDocGenID
            // 
            resources.ApplyResources(this.gcDocGenID, "gcDocGenID");
            this.gcDocGenID.FieldName = "DOCUMENT_GENEALOGYID";
            this.gcDocGenID.Name = "gcDocGenID";
            this.gcDocGenID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocGenID.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocGenID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDocID
            // 
            resources.ApplyResources(this.gcDocID, "gcDocID");
            this.gcDocID.FieldName = "IDOC_ID";
            this.gcDocID.Name = "gcDocID";
            this.gcDocID.OptionsColumn.AllowMove = false;
            this.gcDocID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDocNumber
            // 
            resources.ApplyResources(this.gcDocNumber, "gcDocNumber");
            this.gcDocNumber.FieldName = "DOCUMENT_NO";
            this.gcDocNumber.Name = "gcDocNumber";
            this.gcDocNumber.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocNumber.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocNumber.OptionsFilter.AllowFilter = false;
            // 
            // gcDocDesc
            // 
            resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
            this.gcDocDesc.FieldName = "DOCUMENT_DESC";
            this.gcDocDesc.Name = "gcDocDesc";
            this.gcDocDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcClientDoc
            // 
            resources.ApplyResources(this.gcClientDoc, "gcClientDoc");
            this.gcClientDoc.ColumnEdit = this.ritxtClientdocno;
            this.gcClientDoc.FieldName = "CLIENT_DOC_NO";
            this.gcClientDoc.Name = "gcClientDoc";
            this.gcClientDoc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcClientDoc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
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
            this.gcVenDoc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcVenDoc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcVenDoc.OptionsFilter.AllowFilter = false;
            // 
            // riVenederDocno
            // 
            resources.ApplyResources(this.riVenederDocno, "riVenederDocno");
            this.riVenederDocno.MaxLength = 100;
            this.riVenederDocno.Name = "riVenederDocno";
            // 
            // gcRevNo
            // 
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.ColumnEdit = this.rpiCombo;
            this.gcRevNo.FieldName = "REV_NO";
            this.gcRevNo.Name = "gcRevNo";
            this.gcRevNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcRevNo.OptionsFilter.AllowFilter = false;
            // 
            // rpiCombo
            // 
            resources.ApplyResources(this.rpiCombo, "rpiCombo");
            this.rpiCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons"))))});
            this.rpiCombo.Name = "rpiCombo";
            this.rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiCombo.SelectedValueChanged += new System.EventHandler(this.rpiCombo_SelectedValueChanged);
            this.rpiCombo.Leave += new System.EventHandler(this.rpiCombo_Leave);
            // 
            // gcLcsStatus
            // 
            resources.ApplyResources(this.gcLcsStatus, "gcLcsStatus");
            this.gcLcsStatus.ColumnEdit = this.rpiLCS;
            this.gcLcsStatus.FieldName = "LCS_STATUS";
            this.gcLcsStatus.Name = "gcLcsStatus";
            this.gcLcsStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcLcsStatus.OptionsColumn.AllowIncrementalSearch = false;
            this.gcLcsStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcLcsStatus.OptionsColumn.ReadOnly = true;
            this.gcLcsStatus.OptionsFilter.AllowFilter = false;
            // 
            // rpiLCS
            // 
            resources.ApplyResources(this.rpiLCS, "rpiLCS");
            this.rpiLCS.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiLCS.Name = "rpiLCS";
            this.rpiLCS.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiLCS_ButtonClick_1);
            // 
            // gcUserRevNo
            // 
            resources.ApplyResources(this.gcUserRevNo, "gcUserRevNo");
            this.gcUserRevNo.ColumnEdit = this.rpiCombo;
            this.gcUserRevNo.FieldName = "REV_NO_VALUE";
            this.gcUserRevNo.Name = "gcUserRevNo";
            this.gcUserRevNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcUserRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcUserRevNo.OptionsFilter.AllowFilter = false;
            // 
            // gcSheetNo
            // 
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.ColumnEdit = this.rpitxtSheetNo;
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcSheetNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSheetNo.OptionsFilter.AllowFilter = false;
            // 
            // rpitxtSheetNo
            // 
            resources.ApplyResources(this.rpitxtSheetNo, "rpitxtSheetNo");
            this.rpitxtSheetNo.MaxLength = 15;
            this.rpitxtSheetNo.Name = "rpitxtSheetNo";
            // 
            // gcNoSheets
            // 
            resources.ApplyResources(this.gcNoSheets, "gcNoSheets");
            this.gcNoSheets.ColumnEdit = this.rinumNoofSheets;
            this.gcNoSheets.FieldName = "NO_OF_SHEETS";
            this.gcNoSheets.Name = "gcNoSheets";
            this.gcNoSheets.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcNoSheets.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcNoSheets.OptionsFilter.AllowFilter = false;
            // 
            // rinumNoofSheets
            // 
            resources.ApplyResources(this.rinumNoofSheets, "rinumNoofSheets");
            this.rinumNoofSheets.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rinumNoofSheets.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.rinumNoofSheets.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rinumNoofSheets.Name = "rinumNoofSheets";
            // 
            // gcSheetSizeDesc
            // 
            resources.ApplyResources(this.gcSheetSizeDesc, "gcSheetSizeDesc");
            this.gcSheetSizeDesc.ColumnEdit = this.rpiCombo;
            this.gcSheetSizeDesc.FieldName = "SHEET_SIZE";
            this.gcSheetSizeDesc.Name = "gcSheetSizeDesc";
            this.gcSheetSizeDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcSheetSizeDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSheetSizeDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcEndOfLife
            // 
            resources.ApplyResources(this.gcEndOfLife, "gcEndOfLife");
            this.gcEndOfLife.ColumnEdit = this.RPIEndOfLife;
            this.gcEndOfLife.FieldName = "END_OF_LIFE";
            this.gcEndOfLife.Name = "gcEndOfLife";
            this.gcEndOfLife.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcEndOfLife.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // RPIEndOfLife
            // 
            resources.ApplyResources(this.RPIEndOfLife, "RPIEndOfLife");
            this.RPIEndOfLife.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIEndOfLife.Buttons"))))});
            this.RPIEndOfLife.Mask.EditMask = resources.GetString("RPIEndOfLife.Mask.EditMask");
            this.RPIEndOfLife.Name = "RPIEndOfLife";
            this.RPIEndOfLife.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIEndOfLife.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.RPIEndOfLife_EditValueChanging);
            this.RPIEndOfLife.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIEndOfLife_ParseEditValue);
            // 
            // gcProNo
            // 
            resources.ApplyResources(this.gcProNo, "gcProNo");
            this.gcProNo.ColumnEdit = this.ribtnCommonSelector;
            this.gcProNo.FieldName = "PROJECT_NO";
            this.gcProNo.Name = "gcProNo";
            this.gcProNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcProNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcProNo.OptionsColumn.ReadOnly = true;
            this.gcProNo.OptionsFilter.AllowFilter = false;
            // 
            // ribtnCommonSelector
            // 
            resources.ApplyResources(this.ribtnCommonSelector, "ribtnCommonSelector");
            this.ribtnCommonSelector.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ribtnCommonSelector.Buttons"))))});
            this.ribtnCommonSelector.Name = "ribtnCommonSelector";
            this.ribtnCommonSelector.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribtnCommonSelector_ButtonClick);
            // 
            // gcProDesc
            // 
            resources.ApplyResources(this.gcProDesc, "gcProDesc");
            this.gcProDesc.ColumnEdit = this.ribtnCommonSelector;
            this.gcProDesc.FieldName = "PROJECT_DESC";
            this.gcProDesc.Name = "gcProDesc";
            this.gcProDesc.OptionsColumn.ReadOnly = true;
            this.gcProDesc.OptionsColumn.ShowInCustomizationForm = false;
            this.gcProDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcProId
            // 
            resources.ApplyResources(this.gcProId, "gcProId");
            this.gcProId.FieldName = "PROJECT_ID";
            this.gcProId.Name = "gcProId";
            this.gcProId.OptionsColumn.ShowInCustomizationForm = false;
            this.gcProId.OptionsFilter.AllowFilter = false;
            // 
            // gcWOrkFname
            // 
            resources.ApplyResources(this.gcWOrkFname, "gcWOrkFname");
            this.gcWOrkFname.ColumnEdit = this.ribtnWorkflowSelector;
            this.gcWOrkFname.FieldName = "WF_TEAM_NAME";
            this.gcWOrkFname.Name = "gcWOrkFname";
            this.gcWOrkFname.OptionsColumn.AllowMove = false;
            this.gcWOrkFname.OptionsColumn.ReadOnly = true;
            this.gcWOrkFname.OptionsColumn.ShowInCustomizationForm = false;
            this.gcWOrkFname.OptionsFilter.AllowFilter = false;
            // 
            // ribtnWorkflowSelector
            // 
            resources.ApplyResources(this.ribtnWorkflowSelector, "ribtnWorkflowSelector");
            this.ribtnWorkflowSelector.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnWorkflowSelector.Name = "ribtnWorkflowSelector";
            this.ribtnWorkflowSelector.ReadOnly = true;
            this.ribtnWorkflowSelector.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // gcWorkFid
            // 
            resources.ApplyResources(this.gcWorkFid, "gcWorkFid");
            this.gcWorkFid.FieldName = "WF_TEAM_ID";
            this.gcWorkFid.Name = "gcWorkFid";
            this.gcWorkFid.OptionsColumn.ShowInCustomizationForm = false;
            this.gcWorkFid.OptionsFilter.AllowFilter = false;
            // 
            // gcValueCh
            // 
            resources.ApplyResources(this.gcValueCh, "gcValueCh");
            this.gcValueCh.FieldName = "VALUE_CHANGED";
            this.gcValueCh.Name = "gcValueCh";
            this.gcValueCh.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLcsStCode
            // 
            resources.ApplyResources(this.gcLcsStCode, "gcLcsStCode");
            this.gcLcsStCode.FieldName = "LCS_CODE";
            this.gcLcsStCode.Name = "gcLcsStCode";
            this.gcLcsStCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUserrevid
            // 
            resources.ApplyResources(this.gcUserrevid, "gcUserrevid");
            this.gcUserrevid.FieldName = "USER_INT_REV_ID";
            this.gcUserrevid.Name = "gcUserrevid";
            this.gcUserrevid.OptionsColumn.ShowInCustomizationForm = false;
            this.gcUserrevid.OptionsFilter.AllowFilter = false;
            // 
            // gcAddAsrel
            // 
            resources.ApplyResources(this.gcAddAsrel, "gcAddAsrel");
            this.gcAddAsrel.ColumnEdit = this.richkCommon;
            this.gcAddAsrel.FieldName = "ADD_AS_RELEASED";
            this.gcAddAsrel.Name = "gcAddAsrel";
            this.gcAddAsrel.OptionsColumn.AllowMove = false;
            this.gcAddAsrel.OptionsColumn.ShowInCustomizationForm = false;
            this.gcAddAsrel.OptionsFilter.AllowFilter = false;
            // 
            // richkCommon
            // 
            resources.ApplyResources(this.richkCommon, "richkCommon");
            this.richkCommon.Name = "richkCommon";
            this.richkCommon.ValueChecked = 1;
            this.richkCommon.ValueUnchecked = 0;
            // 
            // gcShSID
            // 
            resources.ApplyResources(this.gcShSID, "gcShSID");
            this.gcShSID.FieldName = "SHEETSIZE_ID";
            this.gcShSID.Name = "gcShSID";
            this.gcShSID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCorrespondenceType
            // 
            resources.ApplyResources(this.gcCorrespondenceType, "gcCorrespondenceType");
            this.gcCorrespondenceType.FieldName = "CORRESPONDENCE_TYPE";
            this.gcCorrespondenceType.Name = "gcCorrespondenceType";
            this.gcCorrespondenceType.OptionsColumn.AllowEdit = false;
            this.gcCorrespondenceType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcCorrespondenceType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcCorrespondenceType.OptionsFilter.AllowFilter = false;
            // 
            // gcletterdate
            // 
            resources.ApplyResources(this.gcletterdate, "gcletterdate");
            this.gcletterdate.ColumnEdit = this.rpiDateCommon;
            this.gcletterdate.FieldName = "LETTER_DATE";
            this.gcletterdate.Name = "gcletterdate";
            this.gcletterdate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcletterdate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcletterdate.OptionsFilter.AllowFilter = false;
            // 
            // rpiDateCommon
            // 
            resources.ApplyResources(this.rpiDateCommon, "rpiDateCommon");
            this.rpiDateCommon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDateCommon.Buttons"))))});
            this.rpiDateCommon.Mask.EditMask = resources.GetString("rpiDateCommon.Mask.EditMask");
            this.rpiDateCommon.Name = "rpiDateCommon";
            this.rpiDateCommon.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDateCommon.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiDateCommon_EditValueChanging);
            this.rpiDateCommon.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDateCommon_ParseEditValue);
            // 
            // gcreplyreq
            // 
            resources.ApplyResources(this.gcreplyreq, "gcreplyreq");
            this.gcreplyreq.ColumnEdit = this.ribYesorNoCombo;
            this.gcreplyreq.FieldName = "REPLY_CAPTION";
            this.gcreplyreq.Name = "gcreplyreq";
            this.gcreplyreq.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcreplyreq.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcreplyreq.OptionsFilter.AllowFilter = false;
            // 
            // ribYesorNoCombo
            // 
            resources.ApplyResources(this.ribYesorNoCombo, "ribYesorNoCombo");
            this.ribYesorNoCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ribYesorNoCombo.Buttons"))))});
            this.ribYesorNoCombo.Items.AddRange(new object[] {
            resources.GetString("ribYesorNoCombo.Items"),
            resources.GetString("ribYesorNoCombo.Items1")});
            this.ribYesorNoCombo.Name = "ribYesorNoCombo";
            this.ribYesorNoCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ribYesorNoCombo.Leave += new System.EventHandler(this.ribYesorNoCombo_Leave);
            // 
            // gcExpectedReplyDate
            // 
            resources.ApplyResources(this.gcExpectedReplyDate, "gcExpectedReplyDate");
            this.gcExpectedReplyDate.ColumnEdit = this.rpiDateCommon;
            this.gcExpectedReplyDate.FieldName = "EXPECTED_REPLY_DATE";
            this.gcExpectedReplyDate.Name = "gcExpectedReplyDate";
            this.gcExpectedReplyDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExpectedReplyDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcExpectedReplyDate.OptionsFilter.AllowFilter = false;
            // 
            // gcTobeRepliedBYUserName
            // 
            resources.ApplyResources(this.gcTobeRepliedBYUserName, "gcTobeRepliedBYUserName");
            this.gcTobeRepliedBYUserName.ColumnEdit = this.ribtnCommonSelector;
            this.gcTobeRepliedBYUserName.FieldName = "TO_BE_REPLIED_BY_USERNAME";
            this.gcTobeRepliedBYUserName.Name = "gcTobeRepliedBYUserName";
            this.gcTobeRepliedBYUserName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTobeRepliedBYUserName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcTobeRepliedBYUserName.OptionsFilter.AllowFilter = false;
            // 
            // gcReceiptDate_new
            // 
            resources.ApplyResources(this.gcReceiptDate_new, "gcReceiptDate_new");
            this.gcReceiptDate_new.ColumnEdit = this.rpiDateCommon;
            this.gcReceiptDate_new.FieldName = "CORR_RECEIPT_DATE";
            this.gcReceiptDate_new.Name = "gcReceiptDate_new";
            this.gcReceiptDate_new.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcReceiptDate_new.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcReceiptDate_new.OptionsFilter.AllowFilter = false;
            // 
            // gcExpectedDate
            // 
            resources.ApplyResources(this.gcExpectedDate, "gcExpectedDate");
            this.gcExpectedDate.ColumnEdit = this.rpiDateCommon;
            this.gcExpectedDate.FieldName = "EXPECTED_REV_DATE";
            this.gcExpectedDate.Name = "gcExpectedDate";
            this.gcExpectedDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExpectedDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcExpectedDate.OptionsFilter.AllowFilter = false;
            // 
            // gcToreplybyUname
            // 
            resources.ApplyResources(this.gcToreplybyUname, "gcToreplybyUname");
            this.gcToreplybyUname.ColumnEdit = this.ribtnCommonSelector;
            this.gcToreplybyUname.FieldName = "TOBEREPLY_BY_USER_NAME";
            this.gcToreplybyUname.Name = "gcToreplybyUname";
            this.gcToreplybyUname.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcToreplybyUname.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcToreplybyUname.OptionsFilter.AllowAutoFilter = false;
            this.gcToreplybyUname.OptionsFilter.AllowFilter = false;
            // 
            // gcreplyedby
            // 
            resources.ApplyResources(this.gcreplyedby, "gcreplyedby");
            this.gcreplyedby.ColumnEdit = this.ribtnCommonSelector;
            this.gcreplyedby.FieldName = "TOBEREPLY_BY";
            this.gcreplyedby.Name = "gcreplyedby";
            this.gcreplyedby.OptionsColumn.AllowMove = false;
            this.gcreplyedby.OptionsColumn.ShowInCustomizationForm = false;
            this.gcreplyedby.OptionsFilter.AllowFilter = false;
            // 
            // gcreplyExpectedUsername
            // 
            resources.ApplyResources(this.gcreplyExpectedUsername, "gcreplyExpectedUsername");
            this.gcreplyExpectedUsername.ColumnEdit = this.ribtnCommonSelector;
            this.gcreplyExpectedUsername.FieldName = "REPLY_EXPECTED_FROM_USER_NAME";
            this.gcreplyExpectedUsername.Name = "gcreplyExpectedUsername";
            this.gcreplyExpectedUsername.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcreplyExpectedUsername.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcreplyExpectedUsername.OptionsFilter.AllowAutoFilter = false;
            this.gcreplyExpectedUsername.OptionsFilter.AllowFilter = false;
            // 
            // gcReceiptDate
            // 
            resources.ApplyResources(this.gcReceiptDate, "gcReceiptDate");
            this.gcReceiptDate.ColumnEdit = this.rpiDateCommon;
            this.gcReceiptDate.FieldName = "CORR_ISSUE_DATE";
            this.gcReceiptDate.Name = "gcReceiptDate";
            this.gcReceiptDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcReceiptDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcReceiptDate.OptionsFilter.AllowAutoFilter = false;
            this.gcReceiptDate.OptionsFilter.AllowFilter = false;
            // 
            // gcRevid
            // 
            resources.ApplyResources(this.gcRevid, "gcRevid");
            this.gcRevid.FieldName = "REV_ID";
            this.gcRevid.Name = "gcRevid";
            this.gcRevid.OptionsColumn.ShowInCustomizationForm = false;
            this.gcRevid.OptionsFilter.AllowFilter = false;
            // 
            // gcLcsRevid
            // 
            resources.ApplyResources(this.gcLcsRevid, "gcLcsRevid");
            this.gcLcsRevid.FieldName = "LCS_REV_ID";
            this.gcLcsRevid.Name = "gcLcsRevid";
            this.gcLcsRevid.OptionsColumn.ShowInCustomizationForm = false;
            this.gcLcsRevid.OptionsFilter.AllowFilter = false;
            // 
            // gcRevIntID
            // 
            resources.ApplyResources(this.gcRevIntID, "gcRevIntID");
            this.gcRevIntID.FieldName = "REV_NO_INDEX";
            this.gcRevIntID.Name = "gcRevIntID";
            this.gcRevIntID.OptionsColumn.ShowInCustomizationForm = false;
            this.gcRevIntID.OptionsFilter.AllowFilter = false;
            // 
            // gcDocType
            // 
            resources.ApplyResources(this.gcDocType, "gcDocType");
            this.gcDocType.FieldName = "DOCUMENT_TYPE";
            this.gcDocType.Name = "gcDocType";
            this.gcDocType.OptionsColumn.AllowEdit = false;
            this.gcDocType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocType.OptionsFilter.AllowFilter = false;
            // 
            // gcreplyExpectedby
            // 
            resources.ApplyResources(this.gcreplyExpectedby, "gcreplyExpectedby");
            this.gcreplyExpectedby.ColumnEdit = this.ribtnCommonSelector;
            this.gcreplyExpectedby.FieldName = "REPLY_EXPECTED_FROM";
            this.gcreplyExpectedby.Name = "gcreplyExpectedby";
            this.gcreplyExpectedby.OptionsColumn.AllowEdit = false;
            this.gcreplyExpectedby.OptionsColumn.AllowMove = false;
            this.gcreplyExpectedby.OptionsColumn.ShowInCustomizationForm = false;
            this.gcreplyExpectedby.OptionsFilter.AllowFilter = false;
            // 
            // gcProjectIndepent
            // 
            resources.ApplyResources(this.gcProjectIndepent, "gcProjectIndepent");
            this.gcProjectIndepent.ColumnEdit = this.richkprojectIn;
            this.gcProjectIndepent.FieldName = "PRO_INI";
            this.gcProjectIndepent.Name = "gcProjectIndepent";
            this.gcProjectIndepent.OptionsColumn.AllowMove = false;
            this.gcProjectIndepent.OptionsColumn.ShowInCustomizationForm = false;
            this.gcProjectIndepent.OptionsFilter.AllowFilter = false;
            // 
            // richkprojectIn
            // 
            resources.ApplyResources(this.richkprojectIn, "richkprojectIn");
            this.richkprojectIn.Name = "richkprojectIn";
            this.richkprojectIn.ValueChecked = 1;
            this.richkprojectIn.ValueUnchecked = 0;
            this.richkprojectIn.CheckStateChanged += new System.EventHandler(this.richkprojectIn_CheckStateChanged);
            // 
            // gcfilename
            // 
            resources.ApplyResources(this.gcfilename, "gcfilename");
            this.gcfilename.FieldName = "FILE_NAME";
            this.gcfilename.Name = "gcfilename";
            this.gcfilename.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcTobeRepliedBY
            // 
            resources.ApplyResources(this.gcTobeRepliedBY, "gcTobeRepliedBY");
            this.gcTobeRepliedBY.ColumnEdit = this.ribtnCommonSelector;
            this.gcTobeRepliedBY.FieldName = "TO_BE_REPLIED_BY";
            this.gcTobeRepliedBY.Name = "gcTobeRepliedBY";
            this.gcTobeRepliedBY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcAppstatcodeint
            // 
            resources.ApplyResources(this.gcAppstatcodeint, "gcAppstatcodeint");
            this.gcAppstatcodeint.ColumnEdit = this.ribtnCommonSelector;
            this.gcAppstatcodeint.FieldName = "INT_APPR_STATUS_CODE";
            this.gcAppstatcodeint.Name = "gcAppstatcodeint";
            this.gcAppstatcodeint.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstatcodeint.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstatcodeint.OptionsFilter.AllowFilter = false;
            // 
            // gcAppstatDesc
            // 
            resources.ApplyResources(this.gcAppstatDesc, "gcAppstatDesc");
            this.gcAppstatDesc.FieldName = "INTR_STAT_DESC";
            this.gcAppstatDesc.Name = "gcAppstatDesc";
            this.gcAppstatDesc.OptionsColumn.AllowEdit = false;
            this.gcAppstatDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstatDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstatDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcExpreDate
            // 
            resources.ApplyResources(this.gcExpreDate, "gcExpreDate");
            this.gcExpreDate.ColumnEdit = this.rpiDate;
            this.gcExpreDate.FieldName = "EXPECTED_RCPT_DATE";
            this.gcExpreDate.Name = "gcExpreDate";
            this.gcExpreDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExpreDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcExpreDate.OptionsFilter.AllowFilter = false;
            // 
            // rpiDate
            // 
            resources.ApplyResources(this.rpiDate, "rpiDate");
            this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
            this.rpiDate.Mask.EditMask = resources.GetString("rpiDate.Mask.EditMask");
            this.rpiDate.Name = "rpiDate";
            this.rpiDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiDate_EditValueChanging);
            this.rpiDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDate_ParseEditValue);
            // 
            // gcExagencytransNo
            // 
            resources.ApplyResources(this.gcExagencytransNo, "gcExagencytransNo");
            this.gcExagencytransNo.ColumnEdit = this.ripExtAgencyTransmNum;
            this.gcExagencytransNo.FieldName = "EXT_AGENCY_TRN_NO";
            this.gcExagencytransNo.Name = "gcExagencytransNo";
            this.gcExagencytransNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExagencytransNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcExagencytransNo.OptionsFilter.AllowFilter = false;
            // 
            // ripExtAgencyTransmNum
            // 
            resources.ApplyResources(this.ripExtAgencyTransmNum, "ripExtAgencyTransmNum");
            this.ripExtAgencyTransmNum.MaxLength = 250;
            this.ripExtAgencyTransmNum.Name = "ripExtAgencyTransmNum";
            // 
            // gcExagencyTransRedate
            // 
            resources.ApplyResources(this.gcExagencyTransRedate, "gcExagencyTransRedate");
            this.gcExagencyTransRedate.ColumnEdit = this.rpiDate;
            this.gcExagencyTransRedate.FieldName = "EXT_AGENCY_TRN_RCPT_DATE";
            this.gcExagencyTransRedate.Name = "gcExagencyTransRedate";
            this.gcExagencyTransRedate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcExagencyTransRedate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcExagencyTransRedate.OptionsFilter.AllowFilter = false;
            // 
            // gcAppstatCode
            // 
            resources.ApplyResources(this.gcAppstatCode, "gcAppstatCode");
            this.gcAppstatCode.ColumnEdit = this.ribtnCommonSelector;
            this.gcAppstatCode.FieldName = "APP_STAT_CODE";
            this.gcAppstatCode.Name = "gcAppstatCode";
            this.gcAppstatCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstatCode.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstatCode.OptionsFilter.AllowFilter = false;
            // 
            // gcAppstacodeClient
            // 
            resources.ApplyResources(this.gcAppstacodeClient, "gcAppstacodeClient");
            this.gcAppstacodeClient.FieldName = "CLIENT_CODE";
            this.gcAppstacodeClient.Name = "gcAppstacodeClient";
            this.gcAppstacodeClient.OptionsColumn.AllowEdit = false;
            this.gcAppstacodeClient.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstacodeClient.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppstacodeClient.OptionsColumn.ReadOnly = true;
            this.gcAppstacodeClient.OptionsFilter.AllowFilter = false;
            // 
            // gcAppStatDescommon
            // 
            resources.ApplyResources(this.gcAppStatDescommon, "gcAppStatDescommon");
            this.gcAppStatDescommon.FieldName = "DESCRIPTION";
            this.gcAppStatDescommon.Name = "gcAppStatDescommon";
            this.gcAppStatDescommon.OptionsColumn.AllowEdit = false;
            this.gcAppStatDescommon.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppStatDescommon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppStatDescommon.OptionsColumn.ReadOnly = true;
            this.gcAppStatDescommon.OptionsFilter.AllowFilter = false;
            // 
            // gcClientRef
            // 
            resources.ApplyResources(this.gcClientRef, "gcClientRef");
            this.gcClientRef.FieldName = "CLIENT_REF";
            this.gcClientRef.Name = "gcClientRef";
            this.gcClientRef.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcClientRef.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcClientRef.OptionsFilter.AllowFilter = false;
            // 
            // gcReceBackOn
            // 
            resources.ApplyResources(this.gcReceBackOn, "gcReceBackOn");
            this.gcReceBackOn.ColumnEdit = this.rpiDateCommon;
            this.gcReceBackOn.FieldName = "RECIVE_BACK_ON";
            this.gcReceBackOn.Name = "gcReceBackOn";
            this.gcReceBackOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcReceBackOn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcReceBackOn.OptionsFilter.AllowFilter = false;
            // 
            // gcAppReDescsecond
            // 
            resources.ApplyResources(this.gcAppReDescsecond, "gcAppReDescsecond");
            this.gcAppReDescsecond.ColumnEdit = this.ribtnCommonSelector;
            this.gcAppReDescsecond.FieldName = "APR_REQ_DESC";
            this.gcAppReDescsecond.Name = "gcAppReDescsecond";
            this.gcAppReDescsecond.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppReDescsecond.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAppReDescsecond.OptionsFilter.AllowFilter = false;
            // 
            // gcRevReq
            // 
            resources.ApplyResources(this.gcRevReq, "gcRevReq");
            this.gcRevReq.ColumnEdit = this.richkCommon;
            this.gcRevReq.FieldName = "REV_REQ";
            this.gcRevReq.Name = "gcRevReq";
            this.gcRevReq.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcRevReq.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcRevReq.OptionsFilter.AllowFilter = false;
            // 
            // gcTemplate
            // 
            resources.ApplyResources(this.gcTemplate, "gcTemplate");
            this.gcTemplate.ColumnEdit = this.ribtnCommonSelector;
            this.gcTemplate.FieldName = "TEMPLATE_NAME";
            this.gcTemplate.Name = "gcTemplate";
            this.gcTemplate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTemplate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcTemplate.OptionsFilter.AllowFilter = false;
            // 
            // gcAutoCadSpace
            // 
            resources.ApplyResources(this.gcAutoCadSpace, "gcAutoCadSpace");
            this.gcAutoCadSpace.ColumnEdit = this.rpiCombo;
            this.gcAutoCadSpace.FieldName = "AUTOCAD_SPACE_DESC";
            this.gcAutoCadSpace.Name = "gcAutoCadSpace";
            this.gcAutoCadSpace.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAutoCadSpace.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcAutoCadSpace.OptionsFilter.AllowFilter = false;
            // 
            // gcClient_Comm
            // 
            resources.ApplyResources(this.gcClient_Comm, "gcClient_Comm");
            this.gcClient_Comm.ColumnEdit = this.ribtnCommonSelector;
            this.gcClient_Comm.FieldName = "CLIENT_COMMENTS";
            this.gcClient_Comm.Name = "gcClient_Comm";
            this.gcClient_Comm.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcClient_Comm.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcClient_Comm.OptionsFilter.AllowFilter = false;
            // 
            // gcClientPur
            // 
            resources.ApplyResources(this.gcClientPur, "gcClientPur");
            this.gcClientPur.ColumnEdit = this.ribtnCommonSelector;
            this.gcClientPur.FieldName = "CLIENT_PURPOSE";
            this.gcClientPur.Name = "gcClientPur";
            this.gcClientPur.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcClientPur.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcClientPur.OptionsFilter.AllowFilter = false;
            // 
            // gcUpdateTemplate
            // 
            resources.ApplyResources(this.gcUpdateTemplate, "gcUpdateTemplate");
            this.gcUpdateTemplate.ColumnEdit = this.richkCommon;
            this.gcUpdateTemplate.FieldName = "NEED_UPDATE_TEMPLATE";
            this.gcUpdateTemplate.Name = "gcUpdateTemplate";
            this.gcUpdateTemplate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcUpdateTemplate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcUpdateTemplate.OptionsFilter.AllowFilter = false;
            // 
            // gcSelection
            // 
            this.gcSelection.ColumnEdit = this.richkSelection;
            this.gcSelection.FieldName = "SELECTED";
            this.gcSelection.Name = "gcSelection";
            this.gcSelection.OptionsColumn.AllowMove = false;
            this.gcSelection.OptionsColumn.AllowSize = false;
            this.gcSelection.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gcSelection.OptionsColumn.ShowCaption = false;
            this.gcSelection.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gcSelection, "gcSelection");
            // 
            // richkSelection
            // 
            resources.ApplyResources(this.richkSelection, "richkSelection");
            this.richkSelection.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.richkSelection.Name = "richkSelection";
            this.richkSelection.ValueChecked = 1;
            this.richkSelection.ValueUnchecked = 0;
            this.richkSelection.CheckStateChanged += new System.EventHandler(this.richkSelection_CheckStateChanged);
            this.richkSelection.EditValueChanged += new System.EventHandler(this.richkSelection_EditValueChanged);
            // 
            // gcObsoleteBy
            // 
            resources.ApplyResources(this.gcObsoleteBy, "gcObsoleteBy");
            this.gcObsoleteBy.FieldName = "OBSOLETE_BY";
            this.gcObsoleteBy.Name = "gcObsoleteBy";
            this.gcObsoleteBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcObsoleteOn
            // 
            resources.ApplyResources(this.gcObsoleteOn, "gcObsoleteOn");
            this.gcObsoleteOn.FieldName = "OBSOLETE_ON";
            this.gcObsoleteOn.Name = "gcObsoleteOn";
            this.gcObsoleteOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRevokedOn
            // 
            resources.ApplyResources(this.gcRevokedOn, "gcRevokedOn");
            this.gcRevokedOn.FieldName = "REVOKED_ON";
            this.gcRevokedOn.Name = "gcRevokedOn";
            this.gcRevokedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRevokedBy
            // 
            resources.ApplyResources(this.gcRevokedBy, "gcRevokedBy");
            this.gcRevokedBy.FieldName = "REVOKED_BY";
            this.gcRevokedBy.Name = "gcRevokedBy";
            this.gcRevokedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcObsoleteComments
            // 
            resources.ApplyResources(this.gcObsoleteComments, "gcObsoleteComments");
            this.gcObsoleteComments.FieldName = "OBSOLETE_COMMENTS";
            this.gcObsoleteComments.Name = "gcObsoleteComments";
            this.gcObsoleteComments.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcObsolete
            // 
            resources.ApplyResources(this.gcObsolete, "gcObsolete");
            this.gcObsolete.ColumnEdit = this.richkObsolete;
            this.gcObsolete.FieldName = "IS_OBSOLETE";
            this.gcObsolete.Name = "gcObsolete";
            this.gcObsolete.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcObsolete.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcObsolete.OptionsFilter.AllowFilter = false;
            // 
            // richkObsolete
            // 
            resources.ApplyResources(this.richkObsolete, "richkObsolete");
            this.richkObsolete.Name = "richkObsolete";
            this.richkObsolete.ValueChecked = 1;
            this.richkObsolete.ValueUnchecked = 0;
            this.richkObsolete.CheckStateChanged += new System.EventHandler(this.richkObsolete_CheckStateChanged);
            // 
            // gcAddAsFolder
            // 
            resources.ApplyResources(this.gcAddAsFolder, "gcAddAsFolder");
            this.gcAddAsFolder.ColumnEdit = this.rpiAddAsFolder;
            this.gcAddAsFolder.FieldName = "FILE_COMPOSITION";
            this.gcAddAsFolder.Name = "gcAddAsFolder";
            this.gcAddAsFolder.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcAddAsFolder.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // rpiAddAsFolder
            // 
            resources.ApplyResources(this.rpiAddAsFolder, "rpiAddAsFolder");
            this.rpiAddAsFolder.Name = "rpiAddAsFolder";
            this.rpiAddAsFolder.ValueChecked = 1;
            this.rpiAddAsFolder.ValueUnchecked = 0;
            this.rpiAddAsFolder.CheckStateChanged += new System.EventHandler(this.rpiAddAsFolder_CheckStateChanged);
            // 
            // gcReplaceFilePath
            // 
            resources.ApplyResources(this.gcReplaceFilePath, "gcReplaceFilePath");
            this.gcReplaceFilePath.ColumnEdit = this.riSelectFile;
            this.gcReplaceFilePath.FieldName = "REPLACE_FILE_NAME";
            this.gcReplaceFilePath.Name = "gcReplaceFilePath";
            this.gcReplaceFilePath.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcReplaceFilePath.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcReplaceFilePath.OptionsColumn.ReadOnly = true;
            // 
            // riSelectFile
            // 
            resources.ApplyResources(this.riSelectFile, "riSelectFile");
            this.riSelectFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riSelectFile.Buttons"))))});
            this.riSelectFile.Name = "riSelectFile";
            this.riSelectFile.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.riSelectFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riSelectFile_ButtonClick);
            // 
            // gcDocOriginType
            // 
            resources.ApplyResources(this.gcDocOriginType, "gcDocOriginType");
            this.gcDocOriginType.ColumnEdit = this.rpoCMBOriginType;
            this.gcDocOriginType.FieldName = "DOC_ORIGIN_TYPE_DESCR";
            this.gcDocOriginType.Name = "gcDocOriginType";
            // 
            // rpoCMBOriginType
            // 
            resources.ApplyResources(this.rpoCMBOriginType, "rpoCMBOriginType");
            this.rpoCMBOriginType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoCMBOriginType.Buttons"))))});
            this.rpoCMBOriginType.Items.AddRange(new object[] {
            resources.GetString("rpoCMBOriginType.Items"),
            resources.GetString("rpoCMBOriginType.Items1"),
            resources.GetString("rpoCMBOriginType.Items2"),
            resources.GetString("rpoCMBOriginType.Items3")});
            this.rpoCMBOriginType.Name = "rpoCMBOriginType";
            this.rpoCMBOriginType.SelectedValueChanged += new System.EventHandler(this.rpoCMBOriginType_SelectedValueChanged);
            // 
            // gcDocOriginName
            // 
            resources.ApplyResources(this.gcDocOriginName, "gcDocOriginName");
            this.gcDocOriginName.ColumnEdit = this.rpiOriginName;
            this.gcDocOriginName.FieldName = "DOC_ORIGIN_NAME";
            this.gcDocOriginName.Name = "gcDocOriginName";
            this.gcDocOriginName.OptionsColumn.ReadOnly = true;
            // 
            // rpiOriginName
            // 
            resources.ApplyResources(this.rpiOriginName, "rpiOriginName");
            this.rpiOriginName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiOriginName.Buttons"))))});
            this.rpiOriginName.Name = "rpiOriginName";
            this.rpiOriginName.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiOriginName_ButtonPressed);
            // 
            // gcAreaCodeID
            // 
            resources.ApplyResources(this.gcAreaCodeID, "gcAreaCodeID");
            this.gcAreaCodeID.FieldName = "AREACODE_ID";
            this.gcAreaCodeID.Name = "gcAreaCodeID";
            this.gcAreaCodeID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcAreaCode
            // 
            resources.ApplyResources(this.gcAreaCode, "gcAreaCode");
            this.gcAreaCode.ColumnEdit = this.rpiAreaCode;
            this.gcAreaCode.FieldName = "AREA_CODE";
            this.gcAreaCode.Name = "gcAreaCode";
            this.gcAreaCode.OptionsColumn.ReadOnly = true;
            this.gcAreaCode.OptionsFilter.AllowFilter = false;
            // 
            // rpiAreaCode
            // 
            resources.ApplyResources(this.rpiAreaCode, "rpiAreaCode");
            this.rpiAreaCode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiAreaCode.Buttons"))))});
            this.rpiAreaCode.Name = "rpiAreaCode";
            this.rpiAreaCode.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiAreaCode_ButtonClick);
            // 
            // gcAreaDescription
            // 
            resources.ApplyResources(this.gcAreaDescription, "gcAreaDescription");
            this.gcAreaDescription.FieldName = "AREA_DESCRIPTION";
            this.gcAreaDescription.Name = "gcAreaDescription";
            this.gcAreaDescription.OptionsColumn.ReadOnly = true;
            this.gcAreaDescription.OptionsFilter.AllowFilter = false;
            // 
            // gcSystemID
            // 
            resources.ApplyResources(this.gcSystemID, "gcSystemID");
            this.gcSystemID.FieldName = "SYSTEM_ID";
            this.gcSystemID.Name = "gcSystemID";
            this.gcSystemID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSystemCode
            // 
            resources.ApplyResources(this.gcSystemCode, "gcSystemCode");
            this.gcSystemCode.ColumnEdit = this.rpiSystemCode;
            this.gcSystemCode.FieldName = "SYSTEM_CODE";
            this.gcSystemCode.Name = "gcSystemCode";
            this.gcSystemCode.OptionsColumn.ReadOnly = true;
            this.gcSystemCode.OptionsFilter.AllowFilter = false;
            // 
            // rpiSystemCode
            // 
            resources.ApplyResources(this.rpiSystemCode, "rpiSystemCode");
            this.rpiSystemCode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiSystemCode.Buttons"))))});
            this.rpiSystemCode.Name = "rpiSystemCode";
            this.rpiSystemCode.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiSystemCode_ButtonClick);
            // 
            // gcSystemDesc
            // 
            resources.ApplyResources(this.gcSystemDesc, "gcSystemDesc");
            this.gcSystemDesc.FieldName = "ORDER_SYSTEM_DESCRIPTION";
            this.gcSystemDesc.Name = "gcSystemDesc";
            this.gcSystemDesc.OptionsColumn.ReadOnly = true;
            this.gcSystemDesc.OptionsFilter.AllowFilter = false;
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
            // ridtpExpectedreplydate
            // 
            resources.ApplyResources(this.ridtpExpectedreplydate, "ridtpExpectedreplydate");
            this.ridtpExpectedreplydate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridtpExpectedreplydate.Buttons"))))});
            this.ridtpExpectedreplydate.Mask.EditMask = resources.GetString("ridtpExpectedreplydate.Mask.EditMask");
            this.ridtpExpectedreplydate.Name = "ridtpExpectedreplydate";
            this.ridtpExpectedreplydate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridtpExpectedreplydate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridtpExpectedreplydate_ParseEditValue);
            // 
            // richkreplyrequired
            // 
            resources.ApplyResources(this.richkreplyrequired, "richkreplyrequired");
            this.richkreplyrequired.Name = "richkreplyrequired";
            this.richkreplyrequired.ValueChecked = 1;
            this.richkreplyrequired.ValueUnchecked = 0;
            // 
            // ridtpletterdate
            // 
            resources.ApplyResources(this.ridtpletterdate, "ridtpletterdate");
            this.ridtpletterdate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ridtpletterdate.Buttons"))))});
            this.ridtpletterdate.Mask.EditMask = resources.GetString("ridtpletterdate.Mask.EditMask");
            this.ridtpletterdate.Name = "ridtpletterdate";
            this.ridtpletterdate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ridtpletterdate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ridtpletterdate_ParseEditValue);
            // 
            // rireceiptdate
            // 
            resources.ApplyResources(this.rireceiptdate, "rireceiptdate");
            this.rireceiptdate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rireceiptdate.Buttons"))))});
            this.rireceiptdate.Mask.EditMask = resources.GetString("rireceiptdate.Mask.EditMask");
            this.rireceiptdate.Name = "rireceiptdate";
            this.rireceiptdate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rireceiptdate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rireceiptdate_ParseEditValue);
            // 
            // ricbSheetSize
            // 
            resources.ApplyResources(this.ricbSheetSize, "ricbSheetSize");
            this.ricbSheetSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricbSheetSize.Buttons"))))});
            this.ricbSheetSize.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("ricbSheetSize.Columns"), resources.GetString("ricbSheetSize.Columns1"))});
            this.ricbSheetSize.DisplayMember = "SHT_DESC";
            this.ricbSheetSize.Name = "ricbSheetSize";
            this.ricbSheetSize.ShowFooter = false;
            this.ricbSheetSize.ShowHeader = false;
            this.ricbSheetSize.ValueMember = "SHT_SIZE";
            // 
            // ritxtDocumentNumber
            // 
            resources.ApplyResources(this.ritxtDocumentNumber, "ritxtDocumentNumber");
            this.ritxtDocumentNumber.MaxLength = 100;
            this.ritxtDocumentNumber.Name = "ritxtDocumentNumber";
            // 
            // ritxtDocDesc
            // 
            resources.ApplyResources(this.ritxtDocDesc, "ritxtDocDesc");
            this.ritxtDocDesc.MaxLength = 255;
            this.ritxtDocDesc.Name = "ritxtDocDesc";
            // 
            // RPIExpectedReplydate
            // 
            resources.ApplyResources(this.RPIExpectedReplydate, "RPIExpectedReplydate");
            this.RPIExpectedReplydate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIExpectedReplydate.Buttons"))))});
            this.RPIExpectedReplydate.Name = "RPIExpectedReplydate";
            this.RPIExpectedReplydate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIExpectedReplydate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIExpectedReplydate_ParseEditValue);
            // 
            // RPIReceiptDate
            // 
            resources.ApplyResources(this.RPIReceiptDate, "RPIReceiptDate");
            this.RPIReceiptDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RPIReceiptDate.Buttons"))))});
            this.RPIReceiptDate.Name = "RPIReceiptDate";
            this.RPIReceiptDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.RPIReceiptDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RPIReceiptDate_ParseEditValue);
            // 
            // riCustomDate
            // 
            resources.ApplyResources(this.riCustomDate, "riCustomDate");
            this.riCustomDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCustomDate.Buttons"))))});
            this.riCustomDate.Mask.EditMask = resources.GetString("riCustomDate.Mask.EditMask");
            this.riCustomDate.Name = "riCustomDate";
            this.riCustomDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riCustomDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.riCustomDate_EditValueChanging);
            this.riCustomDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.riCustomDate_ParseEditValue);
            this.riCustomDate.Leave += new System.EventHandler(this.riCustomDate_Leave);
            // 
            // riNumericText
            // 
            resources.ApplyResources(this.riNumericText, "riNumericText");
            this.riNumericText.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riNumericText.Name = "riNumericText";
            // 
            // ribLoVcombo
            // 
            resources.ApplyResources(this.ribLoVcombo, "ribLoVcombo");
            this.ribLoVcombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribLoVcombo.Name = "ribLoVcombo";
            this.ribLoVcombo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribLoVcombo_ButtonClick);
            // 
            // rpiMemoExEditDocNo
            // 
            resources.ApplyResources(this.rpiMemoExEditDocNo, "rpiMemoExEditDocNo");
            this.rpiMemoExEditDocNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiMemoExEditDocNo.Buttons"))))});
            this.rpiMemoExEditDocNo.MaxLength = 100;
            this.rpiMemoExEditDocNo.Name = "rpiMemoExEditDocNo";
            this.rpiMemoExEditDocNo.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.rpiMemoExEditDocNo.ShowIcon = false;
            // 
            // rpiMemoExEditDocumentDesc
            // 
            resources.ApplyResources(this.rpiMemoExEditDocumentDesc, "rpiMemoExEditDocumentDesc");
            this.rpiMemoExEditDocumentDesc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiMemoExEditDocumentDesc.Buttons"))))});
            this.rpiMemoExEditDocumentDesc.MaxLength = 255;
            this.rpiMemoExEditDocumentDesc.Name = "rpiMemoExEditDocumentDesc";
            this.rpiMemoExEditDocumentDesc.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.rpiMemoExEditDocumentDesc.ShowIcon = false;
            // 
            // rpiComboAuto
            // 
            resources.ApplyResources(this.rpiComboAuto, "rpiComboAuto");
            this.rpiComboAuto.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboAuto.Buttons"))))});
            this.rpiComboAuto.Name = "rpiComboAuto";
            this.rpiComboAuto.SelectedValueChanged += new System.EventHandler(this.rpiComboAuto_SelectedValueChanged);
            this.rpiComboAuto.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboAuto_QueryPopUp);
            this.rpiComboAuto.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboAuto_ButtonClick);
            // 
            // rpiText
            // 
            resources.ApplyResources(this.rpiText, "rpiText");
            this.rpiText.Name = "rpiText";
            // 
            // rpiComboWrench
            // 
            resources.ApplyResources(this.rpiComboWrench, "rpiComboWrench");
            this.rpiComboWrench.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons"))))});
            this.rpiComboWrench.Name = "rpiComboWrench";
            this.rpiComboWrench.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.rpiComboWrench.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiComboWrench.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboWrench_QueryPopUp);
            this.rpiComboWrench.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboWrench_ButtonClick);
            this.rpiComboWrench.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboWrench_KeyDown);
            // 
            // pnlSelectAll
            // 
            this.pnlSelectAll.Controls.Add(this.chkSelectAll);
            this.pnlSelectAll.Controls.Add(this.lblMsg);
            resources.ApplyResources(this.pnlSelectAll, "pnlSelectAll");
            this.pnlSelectAll.Name = "pnlSelectAll";
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // chkAddRelSelectall
            // 
            resources.ApplyResources(this.chkAddRelSelectall, "chkAddRelSelectall");
            this.chkAddRelSelectall.Name = "chkAddRelSelectall";
            this.chkAddRelSelectall.UseVisualStyleBackColor = true;
            // 
            // txtTemp
            // 
            resources.ApplyResources(this.txtTemp, "txtTemp");
            this.txtTemp.Name = "txtTemp";
            // 
            // oSelectExcel
            // 
            resources.ApplyResources(this.oSelectExcel, "oSelectExcel");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "tick_New.png");
            // 
            // frmBulkDocumentUpdate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlCommon);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.navBulkUpdate);
            this.Controls.Add(this.txtTemp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmBulkDocumentUpdate";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBulkDocumentUpdate_FormClosing);
            this.Load += new System.EventHandler(this.frmBulkDocumentUpdate_Load);
            this.Resize += new System.EventHandler(this.frmBulkDocumentUpdate_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.navBulkUpdate)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlCommon.ResumeLayout(false);
            this.pnlCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocuments)).EndInit();
            this.mnuManage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpMemoExEditComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectGenealogy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtClientdocno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riVenederDocno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiLCS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpitxtSheetNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rinumNoofSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIEndOfLife.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIEndOfLife)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnCommonSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnWorkflowSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateCommon.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribYesorNoCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkprojectIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripExtAgencyTransmNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkObsolete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAddAsFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSelectFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoCMBOriginType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOriginName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAreaCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSystemCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rinumSheetNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpExpectedreplydate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpExpectedreplydate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkreplyrequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpletterdate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ridtpletterdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rireceiptdate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rireceiptdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbSheetSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDocumentNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDocDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplydate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplydate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCustomDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumericText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribLoVcombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMemoExEditDocNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMemoExEditDocumentDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).EndInit();
            this.pnlSelectAll.ResumeLayout(false);
            this.pnlSelectAll.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraNavBar.NavBarControl navBulkUpdate;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarItem navBarItemGenOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemCorrsOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemAdvanceOptions;
        private DevExpress.XtraNavBar.NavBarItem navBaritemDocPropertiesOptions;
        private DevExpress.XtraNavBar.NavBarGroup navItemFileProperties;
        private DevExpress.XtraNavBar.NavBarItem navBarItemReplaceOptions;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem navBarItemGenTempltOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemBulkImprtOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItemStageSelection;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbnClose;
        private System.Windows.Forms.ToolStripDropDownButton tlmView;
        private System.Windows.Forms.ToolStripMenuItem tsiNormalView;
        private System.Windows.Forms.ToolStripMenuItem tsiCustomAttributeView;
        private System.Windows.Forms.ToolStripMenuItem tsiAdvancedView;
        private System.Windows.Forms.ToolStripMenuItem tsiChooseColumns;
        private System.Windows.Forms.ToolStripButton tbnUpdatetoWrench;
        private System.Windows.Forms.ToolStripButton tbnUpdateCustom;
        private System.Windows.Forms.ToolStripMenuItem tsiSaveView;
        private System.Windows.Forms.Panel pnlCommon;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.TextBox txtTemp;
        private System.Windows.Forms.Label lblMsg;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDocuments;
        private DevExpress.XtraGrid.Columns.GridColumn gcFilepath;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocgen;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocGenID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gcVenDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcLcsStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcNoSheets;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetSizeDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcEndOfLife;
        private DevExpress.XtraGrid.Columns.GridColumn gcProNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcProDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcProId;
        private DevExpress.XtraGrid.Columns.GridColumn gcWOrkFname;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkFid;
        private DevExpress.XtraGrid.Columns.GridColumn gcValueCh;
        private DevExpress.XtraGrid.Columns.GridColumn gcLcsStCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserrevid;
        private DevExpress.XtraGrid.Columns.GridColumn gcAddAsrel;
        private DevExpress.XtraGrid.Columns.GridColumn gcShSID;
        private DevExpress.XtraGrid.Columns.GridColumn gcCorrespondenceType;
        private DevExpress.XtraGrid.Columns.GridColumn gcreplyreq;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpectedReplyDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcTobeRepliedBYUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcletterdate;
        private DevExpress.XtraGrid.Columns.GridColumn gcReceiptDate_new;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpectedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcToreplybyUname;
        private DevExpress.XtraGrid.Columns.GridColumn gcreplyedby;
        private DevExpress.XtraGrid.Columns.GridColumn gcreplyExpectedUsername;
        private DevExpress.XtraGrid.Columns.GridColumn gcReceiptDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevid;
        private DevExpress.XtraGrid.Columns.GridColumn gcLcsRevid;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevIntID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocType;
        private DevExpress.XtraGrid.Columns.GridColumn gcreplyExpectedby;
        private DevExpress.XtraGrid.Columns.GridColumn gcProjectIndepent;
        private DevExpress.XtraGrid.Columns.GridColumn gcfilename;
        private DevExpress.XtraGrid.Columns.GridColumn gcTobeRepliedBY;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppstatcodeint;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppstatDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpreDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcExagencytransNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcExagencyTransRedate;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppstatCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppstacodeClient;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppStatDescommon;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientRef;
        private DevExpress.XtraGrid.Columns.GridColumn gcReceBackOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcAppReDescsecond;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevReq;
        private DevExpress.XtraGrid.Columns.GridColumn gcTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn gcAutoCadSpace;
        private DevExpress.XtraGrid.Columns.GridColumn gcClient_Comm;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientPur;
        private DevExpress.XtraGrid.Columns.GridColumn gcUpdateTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelection;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectGenealogy;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rinumSheetNo;
        private System.Windows.Forms.CheckBox chkAddRelSelectall;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rinumNoofSheets;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnCommonSelector;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkCommon;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridtpExpectedreplydate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkreplyrequired;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ridtpletterdate;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnWorkflowSelector;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rireceiptdate;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit ricbSheetSize;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkprojectIn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDocumentNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDocDesc;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtClientdocno;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riVenederDocno;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit RPIExpectedReplydate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit RPIReceiptDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDateCommon;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit riCustomDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riNumericText;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribLoVcombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ribYesorNoCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkSelection;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ripExtAgencyTransmNum;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit RPIEndOfLife;
        private DevExpress.XtraGrid.Columns.GridColumn gcObsoleteBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcObsoleteOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevokedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevokedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcObsoleteComments;
        private DevExpress.XtraGrid.Columns.GridColumn gcObsolete;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkObsolete;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpMemoExEditComment;
        private System.Windows.Forms.ContextMenuStrip mnuManage;
        private System.Windows.Forms.ToolStripMenuItem Mnucopy;
        private System.Windows.Forms.ToolStripMenuItem Mnupaste;
        private System.Windows.Forms.ToolStripMenuItem Mnudelete;
        private DevExpress.XtraGrid.Columns.GridColumn COMMENTS;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiMemoExEditDocNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiMemoExEditDocumentDesc;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpitxtSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcSRLNO;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riSelectFile;
        private System.Windows.Forms.OpenFileDialog ofAd;
        private System.Windows.Forms.OpenFileDialog oSelectExcel;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiAddAsFolder;
        private DevExpress.XtraGrid.Columns.GridColumn gcAddAsFolder;
        private DevExpress.XtraGrid.Columns.GridColumn gcReplaceFilePath;
        private System.Windows.Forms.FolderBrowserDialog fbdSelectFolder;
        private System.Windows.Forms.OpenFileDialog ofdSelectFile;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocOriginType;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocOriginName;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpoCMBOriginType;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiOriginName;
        private DevExpress.XtraNavBar.NavBarItem navGenerateCustomOptions;
        private DevExpress.XtraGrid.Columns.GridColumn gcAreaCodeID;
        private DevExpress.XtraGrid.Columns.GridColumn gcAreaCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiAreaCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboAuto;
        private DevExpress.XtraGrid.Columns.GridColumn gcAreaDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcSystemID;
        private DevExpress.XtraGrid.Columns.GridColumn gcSystemCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiSystemCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSystemDesc;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiLCS;
        private System.Windows.Forms.Panel pnlSelectAll;
        private DevExpress.XtraGrid.GridControl grdDocuments;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboWrench;
        private DevExpress.XtraNavBar.NavBarItem navBarItemApprstatcodeOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarUpdateTemplateOptions;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
        private DevExpress.XtraNavBar.NavBarItem navAddMoreDoc;
        private DevExpress.XtraNavBar.NavBarItem navBarObsoleteOperation;
        private DevExpress.XtraNavBar.NavBarItem navBarCustomProperties;
        private System.Windows.Forms.ToolStripMenuItem mnuChooseColumn;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private System.Windows.Forms.ToolStripButton tsbCloseProject;
        private System.Windows.Forms.ToolStripButton tsbRestore;
        private System.Windows.Forms.ToolStripButton tsbMinimize;
    }
}
