namespace Document{
    partial class frmBulkDocumentHandling
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBulkDocumentHandling));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.afWorkFlow = new Lassalle.Flow.AddFlow();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarControl2 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroupRoutingOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemStageSelection = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemSelectFiles = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemGenOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemNumbOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemWFOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemProperties = new DevExpress.XtraNavBar.NavBarItem();
            this.navItemTaskProperties = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemRelation = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemGenTemplt = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItemBulkImprt = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItem2 = new DevExpress.XtraNavBar.NavBarItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbnAddtoWrench = new System.Windows.Forms.ToolStripButton();
            this.tbnUpdateCustom = new System.Windows.Forms.ToolStripButton();
            this.tbnClose = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grdTask = new DevExpress.XtraGrid.GridControl();
            this.gvTaskrelDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFile_path = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRelation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTcmbRelation = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcDocumentGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTbtnGenealogy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTbtndocgen = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcDocumentDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVendorDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTtSheet = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcNoofsheets = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProjectNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProjectID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkflowName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRouterequired = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTchkrouterequired = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcNextstageName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcNextStageID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvTask = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcWBS_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTASK_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSerialNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTASK_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdDocuments = new DevExpress.XtraGrid.GridControl();
            this.gvDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSRLNO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.COMMENTS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricboComments = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcFilepath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocgen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnSelectGenealogy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcDocGenID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVenDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLcsStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnLcsStatus = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rinumSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcNoSheets = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rinumNoofSheets = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcSheetSizeDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnSheetSize = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcProNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnProjectSelector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcProDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWOrkFname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnWorkflowSelector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcWorkFid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValueCh = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLcsStCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserrevid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAddAsrel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.richkAddAsRelease = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcShSID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnSelectDocumentNumber = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ribtnSelectFile = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ritxtEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcExpectedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcreplyreq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcreplyedby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcletterdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCorrespondenceRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricboRevisionNumber = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ricboRevNumber = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcRevid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLcsRevid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricboLCSrevNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riLcsRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.ridtpExpectedreplydate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.richkreplyrequired = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ribtntoberplyby = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ridtpletterdate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rireceiptdate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.ribtncorresRefNo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ricboCorresponType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcCorrespondenceType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcToreplybyUname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricbSheetSize = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.ricboUserRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.richkroutrequired = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcRouteReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcworkflowMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorklfowStage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkflowstageid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnworkstageselection = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riTLTaskSheetsize = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.riTbtnnextStge = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTcmbRevision = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riTbtnWorkflowName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcRevIntID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricboLcsUserRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.mnuManage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbCloseProject = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimize = new System.Windows.Forms.ToolStripButton();
            this.gcDocType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gctDocumenttype = new DevExpress.XtraGrid.Columns.GridColumn();
            this.oSelectExcel = new System.Windows.Forms.OpenFileDialog();
            this.gcreplyExpectedby = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcreplyExpectedUsername = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribLoVcombo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.riNumericText = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riCustomDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.riTbtnCustproperties = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ritnumCustProperties = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.riTdtpCustprperties = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.ribtnReplayExpectedFrom = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.imlView = new System.Windows.Forms.ImageList(this.components);
            this.richkprojectIn = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcProjectIndepent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txttemp = new System.Windows.Forms.TextBox();
            this.chkAddRelSelectall = new System.Windows.Forms.CheckBox();
            this.gcGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGenokey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ritxtDocumentNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtDocDesc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtClientdocno = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riVenederDocno = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtDocumentDesc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtClientDocumentNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtVenderDocumentNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ritxtMessageforroute = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.richFileSelection = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ofADSimple = new System.Windows.Forms.OpenFileDialog();
            this.ritaskfilepath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcfilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ritDocNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcExpectedReplyDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceiptDate_new = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTobeRepliedBY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIExpectedReplydate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.RPIReceiptDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.RPIbtnTobeRepliedBy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcTobeRepliedBYUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repExternalAgncyTransmNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcExtAgncyTransmNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExtAgncyRecptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEndOfLife = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RPIEndOfLife = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpMemoExEditComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiMemoExEditDocNo = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiMemoExEditDocumentDesc = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.chooseColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rpitxtSheetNo = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rptCustomText = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gCAgeingDaysPriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rImgCBAgeingDaysPriority = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiComboAuto = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.tlmView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsiNormalView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiCustomAttributeView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsiSaveView = new System.Windows.Forms.ToolStripMenuItem();
            this.gcExist = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiExist = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.freezeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unfreezeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.lblCount = new System.Windows.Forms.Label();
            this.nbiManageTemplate = new DevExpress.XtraNavBar.NavBarItem();
            this.gcDocOriginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiOriginName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcTDocOriginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riTOriginName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcDocOrginType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTDocOrginType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lnkDefineRule = new System.Windows.Forms.LinkLabel();
            this.chkExistingDocs = new System.Windows.Forms.CheckBox();
            this.cmbMatch = new System.Windows.Forms.ComboBox();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.gcTaskN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiTaskName = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcMatch = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRelationDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRelation = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.gcIchk = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiIchk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grcTaskDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcClient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcVendor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcSheet = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tsbSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tsbDeselectAll = new System.Windows.Forms.ToolStripButton();
            this.navBarCustomProperties = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiTemplate = new DevExpress.XtraNavBar.NavBarItem();
            this.gcTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiTemplate = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.grcFileID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.navBarGroup4 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiDocWithoutFile = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblNoOfFiles = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.nmNoOfFiles = new System.Windows.Forms.NumericUpDown();
            this.gcAreaCodeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAreaCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiAreaCode = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcAreaDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcArea_Code = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiArea_Code = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcArea_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcArea_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_ExtAgncyTransmNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiExternalAgncyTransmNumber = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gc_ExtAgncyRecptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repExternalAgncyTransRectDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcSystemID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSystemCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSystemCode = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcSystemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSystem_Code = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSystem_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSysytem_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSystem_Code = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.navBarGroup5 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnPersonalFolder = new System.Windows.Forms.Button();
            this.txtPersonalFolder = new System.Windows.Forms.TextBox();
            this.btnOkPersonalFolder = new System.Windows.Forms.Button();
            this.nbiPersonalFolder = new DevExpress.XtraNavBar.NavBarItem();
            this.chkPersonalFolder = new System.Windows.Forms.CheckBox();
            this.gcPersonalFolderName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPersonalFolder_Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovalRequirementDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiApprovalRequirementDesc = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcApprovalRequirementCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.flpForFileUploadProgress = new System.Windows.Forms.FlowLayoutPanel();
            this.lblFileUploadProgress = new System.Windows.Forms.Label();
            this.pbFileUpload = new System.Windows.Forms.ProgressBar();
            this.bgwFileUpload = new System.ComponentModel.BackgroundWorker();
            this.bgwAddDocument = new System.ComponentModel.BackgroundWorker();
            this.gcBypassOnStartWF = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bgwFileUploadExcel = new System.ComponentModel.BackgroundWorker();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.nbiMatchingTasks = new DevExpress.XtraNavBar.NavBarItem();
            this.rpiComboWrench = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdoRefType = new System.Windows.Forms.RadioButton();
            this.rdoLinkType = new System.Windows.Forms.RadioButton();
            this.btn_type_apply = new System.Windows.Forms.Button();
            this.gcTaskGen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribtnTSKSelectGenealogy = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcAddAsOldRevision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpCmbAddAsOldRevision = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcRevisedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiRevisedOn = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.bgw_FileUploadExcelAssoDocuments = new System.ComponentModel.BackgroundWorker();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            this.grdDocuments.MainView = this.gvDocuments;
            this.gvDocuments.GridControl = this.grdDocuments;
            this.grdDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDocuments.ContextMenuStrip = this.mnuManage;
            this.grdDocuments.Name = "grdDocuments";
            this.grdDocuments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricboComments,
            this.ribtnSelectGenealogy,
            this.ribtnLcsStatus,
            this.rinumSheetNo,
            this.rinumNoofSheets,
            this.ribtnSheetSize,
            this.ribtnProjectSelector,
            this.ribtnWorkflowSelector,
            this.richkAddAsRelease,
            this.ribtnSelectDocumentNumber,
            this.ribtnSelectFile,
            this.ritxtEdit,
            this.ricboRevisionNumber,
            this.ricboRevNumber,
            this.ricboLCSrevNo,
            this.riLcsRevNo,
            this.ridtpExpectedreplydate,
            this.richkreplyrequired,
            this.ribtntoberplyby,
            this.ridtpletterdate,
            this.rireceiptdate,
            this.ribtncorresRefNo,
            this.ricboCorresponType,
            this.ricbSheetSize,
            this.ricboUserRevNo,
            this.richkroutrequired,
            this.ribtnworkstageselection,
            this.ricboLcsUserRevNo,
            this.ribLoVcombo,
            this.riNumericText,
            this.riCustomDate,
            this.ritnumCustProperties,
            this.ribtnReplayExpectedFrom,
            this.richkprojectIn,
            this.ritxtDocumentNumber,
            this.ritxtDocDesc,
            this.ritxtClientdocno,
            this.riVenederDocno,
            this.ritxtDocumentDesc,
            this.ritxtClientDocumentNumber,
            this.ritxtVenderDocumentNumber,
            this.ritxtMessageforroute,
            this.richFileSelection,
            this.ritaskfilepath,
            this.ritDocNumber,
            this.RPIExpectedReplydate,
            this.RPIReceiptDate,
            this.RPIbtnTobeRepliedBy,
            this.repExternalAgncyTransmNumber,
            this.RPIEndOfLife,
            this.rpMemoExEditComment,
            this.rpiMemoExEditDocNo,
            this.rpiMemoExEditDocumentDesc,
            this.rpitxtSheetNo,
            this.rptCustomText,
            this.rImgCBAgeingDaysPriority,
            this.rpiComboAuto,
            this.rpiExist,
            this.rpiOriginName,
            this.rpiTaskName,
            this.rpiRelation,
            this.rpiIchk,
            this.rpiTemplate,
            this.rpiAreaCode,
            this.rpiArea_Code,
            this.rpiExternalAgncyTransmNumber,
            this.repExternalAgncyTransRectDate,
            this.rpiSystemCode,
            this.rpiSystem_Code,
            this.rpiApprovalRequirementDesc,
            this.rpiText,
            this.rpiComboWrench,
            this.ribtnTSKSelectGenealogy,
            this.rpCmbAddAsOldRevision,
            this.rpiRevisedOn});
            gridLevelNode1.LevelTemplate = this.gvTaskrelDocuments;
            gridLevelNode1.RelationName = "TaskDetailsRelation";
            this.grdTask.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            this.grdTask.MainView = this.gvTask;
            this.gvTask.GridControl = this.grdTask;
            this.gvTaskrelDocuments.GridControl = this.grdTask;
            this.grdTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTask.Visible = false;
            this.grdTask.Name = "grdTask";
            this.gvTask.Name = "gvTask";
            this.gvTaskrelDocuments.Name = "gvTaskrelDocuments";
            this.gvDocuments.Name = "gvDocuments";
            this.grdTask.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riTcmbRelation,
            this.riTbtnGenealogy,
            this.riTbtndocgen,
            this.riTtSheet,
            this.riTchkrouterequired,
            this.riTLTaskSheetsize,
            this.riTbtnnextStge,
            this.riTcmbRevision,
            this.riTbtnWorkflowName,
            this.riTbtnCustproperties,
            this.riTdtpCustprperties,
            this.riTOriginName});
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
            this.gcExpectedDate,
            this.gcreplyreq,
            this.gcreplyedby,
            this.gcletterdate,
            this.gcReceiptDate,
            this.gcCorrespondenceRefNo,
            this.gcRevid,
            this.gcLcsRevid,
            this.gcCorrespondenceType,
            this.gcToreplybyUname,
            this.gcRouteReq,
            this.gcworkflowMessage,
            this.gcWorklfowStage,
            this.gcWorkflowstageid,
            this.gcTaskName,
            this.gcRevIntID,
            this.gcDocType,
            this.gctDocumenttype,
            this.gcreplyExpectedby,
            this.gcreplyExpectedUsername,
            this.gcProjectIndepent,
            this.gcGenealogy,
            this.gcGenokey,
            this.gcfilename,
            this.gcExpectedReplyDate,
            this.gcReceiptDate_new,
            this.gcTobeRepliedBY,
            this.gcTobeRepliedBYUserName,
            this.gcExtAgncyTransmNum,
            this.gcExtAgncyRecptDate,
            this.gcEndOfLife,
            this.gCAgeingDaysPriority,
            this.gcExist,
            this.gcDocOriginName,
            this.gcDocOrginType,
            this.gcTaskN,
            this.gcMatch,
            this.gcRelationDoc,
            this.gcIchk,
            this.grcTaskDocNo,
            this.grcClient,
            this.grcVendor,
            this.grcSheet,
            this.gcTemplate,
            this.grcFileID,
            this.gcAreaCodeID,
            this.gcAreaCode,
            this.gcAreaDesc,
            this.gcArea_Code,
            this.gcArea_Desc,
            this.gcArea_id,
            this.gc_ExtAgncyTransmNum,
            this.gc_ExtAgncyRecptDate,
            this.gcSystemID,
            this.gcSystemCode,
            this.gcSystemDesc,
            this.gcSystem_Code,
            this.gcSystem_Desc,
            this.gcSysytem_ID,
            this.gcPersonalFolderName,
            this.gcPersonalFolder_Name,
            this.gcApprovalRequirementDesc,
            this.gcApprovalRequirementCode,
            this.gcBypassOnStartWF,
            this.gcTaskGen,
            this.gcAddAsOldRevision,
            this.gcRevisedOn});
            this.gcSRLNO.FieldName = "SRLNO";
            this.gcSRLNO.Name = "gcSRLNO";
            resources.ApplyResources(this.gcSRLNO, "gcSRLNO");
            this.gcSRLNO.Visible = true;
            this.gcSRLNO.VisibleIndex = 0;
            this.COMMENTS.FieldName = "COMMENTS";
            this.COMMENTS.Name = "COMMENTS";
            resources.ApplyResources(this.COMMENTS, "COMMENTS");
            this.COMMENTS.ColumnEdit = this.rpMemoExEditComment;
            this.COMMENTS.Visible = true;
            this.COMMENTS.VisibleIndex = 1;
            this.gcFilepath.FieldName = "ORIGINAL_F_NAME";
            this.gcFilepath.Name = "gcFilepath";
            resources.ApplyResources(this.gcFilepath, "gcFilepath");
            this.gcFilepath.Visible = true;
            this.gcFilepath.VisibleIndex = 2;
            this.gcDocgen.FieldName = "DOCUMENT_GENEALOGY";
            this.gcDocgen.Name = "gcDocgen";
            resources.ApplyResources(this.gcDocgen, "gcDocgen");
            this.gcDocgen.ColumnEdit = this.ribtnSelectGenealogy;
            this.gcDocgen.Visible = true;
            this.gcDocgen.VisibleIndex = 3;
            this.gcDocGenID.FieldName = "DOCUMENT_GENEALOGYID";
            this.gcDocGenID.Name = "gcDocGenID";
            resources.ApplyResources(this.gcDocGenID, "gcDocGenID");
            this.gcDocID.FieldName = "IDOC_ID";
            this.gcDocID.Name = "gcDocID";
            resources.ApplyResources(this.gcDocID, "gcDocID");
            this.gcDocNumber.FieldName = "DOCUMENT_NO";
            this.gcDocNumber.Name = "gcDocNumber";
            resources.ApplyResources(this.gcDocNumber, "gcDocNumber");
            this.gcDocNumber.ColumnEdit = this.ritxtDocumentNumber;
            this.gcDocNumber.Visible = true;
            this.gcDocNumber.VisibleIndex = 4;
            this.gcDocDesc.FieldName = "DOCUMENT_DESC";
            this.gcDocDesc.Name = "gcDocDesc";
            resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
            this.gcDocDesc.Visible = true;
            this.gcDocDesc.VisibleIndex = 5;
            this.gcClientDoc.FieldName = "CLIENT_DOC_NO";
            this.gcClientDoc.Name = "gcClientDoc";
            resources.ApplyResources(this.gcClientDoc, "gcClientDoc");
            this.gcClientDoc.ColumnEdit = this.ritxtClientdocno;
            this.gcClientDoc.Visible = true;
            this.gcClientDoc.VisibleIndex = 6;
            this.gcVenDoc.FieldName = "VENDOR_DOC_NO";
            this.gcVenDoc.Name = "gcVenDoc";
            resources.ApplyResources(this.gcVenDoc, "gcVenDoc");
            this.gcVenDoc.ColumnEdit = this.riVenederDocno;
            this.gcVenDoc.Visible = true;
            this.gcVenDoc.VisibleIndex = 7;
            this.gcRevNo.FieldName = "REV_NO";
            this.gcRevNo.Name = "gcRevNo";
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.Visible = true;
            this.gcRevNo.VisibleIndex = 8;
            this.gcLcsStatus.FieldName = "LCS_STATUS";
            this.gcLcsStatus.Name = "gcLcsStatus";
            resources.ApplyResources(this.gcLcsStatus, "gcLcsStatus");
            this.gcLcsStatus.Visible = true;
            this.gcLcsStatus.VisibleIndex = 9;
            this.gcUserRevNo.FieldName = "REV_NO_VALUE";
            this.gcUserRevNo.Name = "gcUserRevNo";
            resources.ApplyResources(this.gcUserRevNo, "gcUserRevNo");
            this.gcUserRevNo.Visible = true;
            this.gcUserRevNo.VisibleIndex = 10;
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.Name = "gcSheetNo";
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.ColumnEdit = this.rpitxtSheetNo;
            this.gcSheetNo.Visible = true;
            this.gcSheetNo.VisibleIndex = 11;
            this.gcNoSheets.FieldName = "NO_OF_SHEETS";
            this.gcNoSheets.Name = "gcNoSheets";
            resources.ApplyResources(this.gcNoSheets, "gcNoSheets");
            this.gcNoSheets.ColumnEdit = this.rinumNoofSheets;
            this.gcNoSheets.Visible = true;
            this.gcNoSheets.VisibleIndex = 12;
            this.gcSheetSizeDesc.FieldName = "SHEET_SIZE";
            this.gcSheetSizeDesc.Name = "gcSheetSizeDesc";
            resources.ApplyResources(this.gcSheetSizeDesc, "gcSheetSizeDesc");
            this.gcSheetSizeDesc.Visible = true;
            this.gcSheetSizeDesc.VisibleIndex = 13;
            this.gcProNo.FieldName = "PROJECT_NO";
            this.gcProNo.Name = "gcProNo";
            resources.ApplyResources(this.gcProNo, "gcProNo");
            this.gcProNo.Visible = true;
            this.gcProNo.VisibleIndex = 14;
            this.gcProDesc.FieldName = "PROJECT_DESC";
            this.gcProDesc.Name = "gcProDesc";
            resources.ApplyResources(this.gcProDesc, "gcProDesc");
            this.gcProDesc.Visible = true;
            this.gcProDesc.VisibleIndex = 15;
            this.gcProId.FieldName = "PROJECT_ID";
            this.gcProId.Name = "gcProId";
            resources.ApplyResources(this.gcProId, "gcProId");
            this.gcWOrkFname.FieldName = "WF_TEAM_NAME";
            this.gcWOrkFname.Name = "gcWOrkFname";
            resources.ApplyResources(this.gcWOrkFname, "gcWOrkFname");
            this.gcWOrkFname.ColumnEdit = this.ribtnWorkflowSelector;
            this.gcWOrkFname.Visible = true;
            this.gcWOrkFname.VisibleIndex = 16;
            this.gcWorkFid.FieldName = "WF_TEAM_ID";
            this.gcWorkFid.Name = "gcWorkFid";
            resources.ApplyResources(this.gcWorkFid, "gcWorkFid");
            this.gcValueCh.FieldName = "VALUE_CHANGED";
            this.gcValueCh.Name = "gcValueCh";
            resources.ApplyResources(this.gcValueCh, "gcValueCh");
            this.gcValueCh.Visible = true;
            this.gcValueCh.VisibleIndex = 17;
            this.gcLcsStCode.FieldName = "LCS_CODE";
            this.gcLcsStCode.Name = "gcLcsStCode";
            resources.ApplyResources(this.gcLcsStCode, "gcLcsStCode");
            this.gcLcsStCode.Visible = true;
            this.gcLcsStCode.VisibleIndex = 18;
            this.gcUserrevid.FieldName = "USER_INT_REV_ID";
            this.gcUserrevid.Name = "gcUserrevid";
            resources.ApplyResources(this.gcUserrevid, "gcUserrevid");
            this.gcAddAsrel.FieldName = "ADD_AS_RELEASED";
            this.gcAddAsrel.Name = "gcAddAsrel";
            resources.ApplyResources(this.gcAddAsrel, "gcAddAsrel");
            this.gcAddAsrel.Visible = true;
            this.gcAddAsrel.VisibleIndex = 19;
            this.gcShSID.FieldName = "SHEETSIZE_ID";
            this.gcShSID.Name = "gcShSID";
            resources.ApplyResources(this.gcShSID, "gcShSID");
            this.gcExpectedDate.FieldName = "EXPECTED_REV_DATE";
            this.gcExpectedDate.Name = "gcExpectedDate";
            resources.ApplyResources(this.gcExpectedDate, "gcExpectedDate");
            this.gcExpectedDate.Visible = true;
            this.gcExpectedDate.VisibleIndex = 20;
            this.gcreplyreq.FieldName = "REPLY_CAPTION";
            this.gcreplyreq.Name = "gcreplyreq";
            resources.ApplyResources(this.gcreplyreq, "gcreplyreq");
            this.gcreplyreq.Visible = true;
            this.gcreplyreq.VisibleIndex = 21;
            this.gcreplyedby.FieldName = "TOBEREPLY_BY";
            this.gcreplyedby.Name = "gcreplyedby";
            resources.ApplyResources(this.gcreplyedby, "gcreplyedby");
            this.gcreplyedby.Visible = true;
            this.gcreplyedby.VisibleIndex = 22;
            this.gcletterdate.FieldName = "LETTER_DATE";
            this.gcletterdate.Name = "gcletterdate";
            resources.ApplyResources(this.gcletterdate, "gcletterdate");
            this.gcletterdate.Visible = true;
            this.gcletterdate.VisibleIndex = 23;
            this.gcReceiptDate.FieldName = "CORR_ISSUE_DATE";
            this.gcReceiptDate.Name = "gcReceiptDate";
            resources.ApplyResources(this.gcReceiptDate, "gcReceiptDate");
            this.gcReceiptDate.Visible = true;
            this.gcReceiptDate.VisibleIndex = 24;
            this.gcCorrespondenceRefNo.FieldName = "CORRESPONDENCE_REF_NO";
            this.gcCorrespondenceRefNo.Name = "gcCorrespondenceRefNo";
            resources.ApplyResources(this.gcCorrespondenceRefNo, "gcCorrespondenceRefNo");
            this.gcCorrespondenceRefNo.Visible = true;
            this.gcCorrespondenceRefNo.VisibleIndex = 25;
            this.gcRevid.FieldName = "REV_ID";
            this.gcRevid.Name = "gcRevid";
            resources.ApplyResources(this.gcRevid, "gcRevid");
            this.gcLcsRevid.FieldName = "LCS_REV_ID";
            this.gcLcsRevid.Name = "gcLcsRevid";
            resources.ApplyResources(this.gcLcsRevid, "gcLcsRevid");
            this.gcCorrespondenceType.FieldName = "CORRESPONDENCE_TYPE";
            this.gcCorrespondenceType.Name = "gcCorrespondenceType";
            resources.ApplyResources(this.gcCorrespondenceType, "gcCorrespondenceType");
            this.gcCorrespondenceType.Visible = true;
            this.gcCorrespondenceType.VisibleIndex = 26;
            this.gcToreplybyUname.FieldName = "TOBEREPLY_BY_USER_NAME";
            this.gcToreplybyUname.Name = "gcToreplybyUname";
            resources.ApplyResources(this.gcToreplybyUname, "gcToreplybyUname");
            this.gcToreplybyUname.Visible = true;
            this.gcToreplybyUname.VisibleIndex = 27;
            this.gcRouteReq.FieldName = "ROUTE_REQUIERED";
            this.gcRouteReq.Name = "gcRouteReq";
            resources.ApplyResources(this.gcRouteReq, "gcRouteReq");
            this.gcRouteReq.Visible = true;
            this.gcRouteReq.VisibleIndex = 28;
            this.gcworkflowMessage.FieldName = "WORKFLOW_MESSAGE";
            this.gcworkflowMessage.Name = "gcworkflowMessage";
            resources.ApplyResources(this.gcworkflowMessage, "gcworkflowMessage");
            this.gcworkflowMessage.Visible = true;
            this.gcworkflowMessage.VisibleIndex = 29;
            this.gcWorklfowStage.FieldName = "WORKLFOW_STAGE";
            this.gcWorklfowStage.Name = "gcWorklfowStage";
            resources.ApplyResources(this.gcWorklfowStage, "gcWorklfowStage");
            this.gcWorklfowStage.Visible = true;
            this.gcWorklfowStage.VisibleIndex = 30;
            this.gcWorkflowstageid.FieldName = "WORKFLOWSTAGEID";
            this.gcWorkflowstageid.Name = "gcWorkflowstageid";
            resources.ApplyResources(this.gcWorkflowstageid, "gcWorkflowstageid");
            this.gcTaskName.FieldName = "TASK_NAME";
            this.gcTaskName.Name = "gcTaskName";
            resources.ApplyResources(this.gcTaskName, "gcTaskName");
            this.gcTaskName.Visible = true;
            this.gcTaskName.VisibleIndex = 31;
            this.gcRevIntID.FieldName = "REV_NO_INDEX";
            this.gcRevIntID.Name = "gcRevIntID";
            resources.ApplyResources(this.gcRevIntID, "gcRevIntID");
            this.gcDocType.FieldName = "DOCUMENT_TYPE";
            this.gcDocType.Name = "gcDocType";
            resources.ApplyResources(this.gcDocType, "gcDocType");
            this.gcDocType.Visible = true;
            this.gcDocType.VisibleIndex = 32;
            this.gctDocumenttype.FieldName = "DOCUMENT_TYPE";
            this.gctDocumenttype.Name = "gctDocumenttype";
            resources.ApplyResources(this.gctDocumenttype, "gctDocumenttype");
            this.gctDocumenttype.Visible = true;
            this.gctDocumenttype.VisibleIndex = 33;
            this.gcreplyExpectedby.FieldName = "REPLY_EXPECTED_FROM";
            this.gcreplyExpectedby.Name = "gcreplyExpectedby";
            resources.ApplyResources(this.gcreplyExpectedby, "gcreplyExpectedby");
            this.gcreplyExpectedby.Visible = true;
            this.gcreplyExpectedby.VisibleIndex = 34;
            this.gcreplyExpectedUsername.FieldName = "REPLY_EXPECTED_FROM_USER_NAME";
            this.gcreplyExpectedUsername.Name = "gcreplyExpectedUsername";
            resources.ApplyResources(this.gcreplyExpectedUsername, "gcreplyExpectedUsername");
            this.gcreplyExpectedUsername.Visible = true;
            this.gcreplyExpectedUsername.VisibleIndex = 35;
            this.gcProjectIndepent.FieldName = "PRO_INI";
            this.gcProjectIndepent.Name = "gcProjectIndepent";
            resources.ApplyResources(this.gcProjectIndepent, "gcProjectIndepent");
            this.gcProjectIndepent.ColumnEdit = this.richkprojectIn;
            this.gcProjectIndepent.Visible = true;
            this.gcProjectIndepent.VisibleIndex = 36;
            this.gcGenealogy.FieldName = "GENEALOGY_STRING";
            this.gcGenealogy.Name = "gcGenealogy";
            resources.ApplyResources(this.gcGenealogy, "gcGenealogy");
            this.gcGenealogy.Visible = true;
            this.gcGenealogy.VisibleIndex = 37;
            this.gcGenokey.FieldName = "GENOKEY";
            this.gcGenokey.Name = "gcGenokey";
            resources.ApplyResources(this.gcGenokey, "gcGenokey");
            this.gcfilename.FieldName = "FILE_NAME";
            this.gcfilename.Name = "gcfilename";
            resources.ApplyResources(this.gcfilename, "gcfilename");
            this.gcfilename.Visible = true;
            this.gcfilename.VisibleIndex = 38;
            this.gcExpectedReplyDate.FieldName = "EXPECTED_REPLY_DATE";
            this.gcExpectedReplyDate.Name = "gcExpectedReplyDate";
            resources.ApplyResources(this.gcExpectedReplyDate, "gcExpectedReplyDate");
            this.gcExpectedReplyDate.Visible = true;
            this.gcExpectedReplyDate.VisibleIndex = 39;
            this.gcReceiptDate_new.FieldName = "CORR_RECEIPT_DATE";
            this.gcReceiptDate_new.Name = "gcReceiptDate_new";
            resources.ApplyResources(this.gcReceiptDate_new, "gcReceiptDate_new");
            this.gcReceiptDate_new.Visible = true;
            this.gcReceiptDate_new.VisibleIndex = 40;
            this.gcTobeRepliedBY.FieldName = "TO_BE_REPLIED_BY";
            this.gcTobeRepliedBY.Name = "gcTobeRepliedBY";
            resources.ApplyResources(this.gcTobeRepliedBY, "gcTobeRepliedBY");
            this.gcTobeRepliedBY.Visible = true;
            this.gcTobeRepliedBY.VisibleIndex = 41;
            this.gcTobeRepliedBYUserName.FieldName = "TO_BE_REPLIED_BY_USERNAME";
            this.gcTobeRepliedBYUserName.Name = "gcTobeRepliedBYUserName";
            resources.ApplyResources(this.gcTobeRepliedBYUserName, "gcTobeRepliedBYUserName");
            this.gcTobeRepliedBYUserName.Visible = true;
            this.gcTobeRepliedBYUserName.VisibleIndex = 42;
            this.gcExtAgncyTransmNum.FieldName = "EXT_AGNCY_TRANSM_NUM";
            this.gcExtAgncyTransmNum.Name = "gcExtAgncyTransmNum";
            resources.ApplyResources(this.gcExtAgncyTransmNum, "gcExtAgncyTransmNum");
            this.gcExtAgncyTransmNum.Visible = true;
            this.gcExtAgncyTransmNum.VisibleIndex = 43;
            this.gcExtAgncyRecptDate.FieldName = "EXT_AGNCY_RECPT_DATE";
            this.gcExtAgncyRecptDate.Name = "gcExtAgncyRecptDate";
            resources.ApplyResources(this.gcExtAgncyRecptDate, "gcExtAgncyRecptDate");
            this.gcExtAgncyRecptDate.Visible = true;
            this.gcExtAgncyRecptDate.VisibleIndex = 44;
            this.gcEndOfLife.FieldName = "END_OF_LIFE";
            this.gcEndOfLife.Name = "gcEndOfLife";
            resources.ApplyResources(this.gcEndOfLife, "gcEndOfLife");
            this.gcEndOfLife.ColumnEdit = this.RPIEndOfLife;
            this.gcEndOfLife.Visible = true;
            this.gcEndOfLife.VisibleIndex = 45;
            this.gCAgeingDaysPriority.FieldName = "AGEING_DAYS_PRIORITY";
            this.gCAgeingDaysPriority.Name = "gCAgeingDaysPriority";
            resources.ApplyResources(this.gCAgeingDaysPriority, "gCAgeingDaysPriority");
            this.gCAgeingDaysPriority.Visible = true;
            this.gCAgeingDaysPriority.VisibleIndex = 46;
            this.gcExist.FieldName = "EXIST";
            this.gcExist.Name = "gcExist";
            resources.ApplyResources(this.gcExist, "gcExist");
            this.gcExist.Visible = true;
            this.gcExist.VisibleIndex = 47;
            this.gcDocOriginName.FieldName = "DOC_ORIGIN_NAME";
            this.gcDocOriginName.Name = "gcDocOriginName";
            resources.ApplyResources(this.gcDocOriginName, "gcDocOriginName");
            this.gcDocOriginName.ColumnEdit = this.rpiOriginName;
            this.gcDocOriginName.Visible = true;
            this.gcDocOriginName.VisibleIndex = 48;
            this.gcDocOrginType.FieldName = "DOC_ORGIN_TYPE";
            this.gcDocOrginType.Name = "gcDocOrginType";
            resources.ApplyResources(this.gcDocOrginType, "gcDocOrginType");
            this.gcDocOrginType.Visible = true;
            this.gcDocOrginType.VisibleIndex = 49;
            this.gcTaskN.FieldName = "ASK_N";
            this.gcTaskN.Name = "gcTaskN";
            resources.ApplyResources(this.gcTaskN, "gcTaskN");
            this.gcTaskN.Visible = true;
            this.gcTaskN.VisibleIndex = 50;
            this.gcMatch.FieldName = "MATCH_EXIST";
            this.gcMatch.Name = "gcMatch";
            resources.ApplyResources(this.gcMatch, "gcMatch");
            this.gcMatch.Visible = true;
            this.gcMatch.VisibleIndex = 51;
            this.gcRelationDoc.FieldName = "RELATION";
            this.gcRelationDoc.Name = "gcRelationDoc";
            resources.ApplyResources(this.gcRelationDoc, "gcRelationDoc");
            this.gcRelationDoc.Visible = true;
            this.gcRelationDoc.VisibleIndex = 52;
            this.gcIchk.FieldName = "ICHK";
            this.gcIchk.Name = "gcIchk";
            resources.ApplyResources(this.gcIchk, "gcIchk");
            this.gcIchk.Visible = true;
            this.gcIchk.VisibleIndex = 53;
            this.grcTaskDocNo.FieldName = "TASK_DOC_NO";
            this.grcTaskDocNo.Name = "grcTaskDocNo";
            resources.ApplyResources(this.grcTaskDocNo, "grcTaskDocNo");
            this.grcTaskDocNo.Visible = true;
            this.grcTaskDocNo.VisibleIndex = 54;
            this.grcClient.FieldName = "CLIENT_DOC_NO";
            this.grcClient.Name = "grcClient";
            resources.ApplyResources(this.grcClient, "grcClient");
            this.grcClient.Visible = true;
            this.grcClient.VisibleIndex = 55;
            this.grcVendor.FieldName = "VENDOR_DOC_NO";
            this.grcVendor.Name = "grcVendor";
            resources.ApplyResources(this.grcVendor, "grcVendor");
            this.grcVendor.Visible = true;
            this.grcVendor.VisibleIndex = 56;
            this.grcSheet.FieldName = "SHEETSIZE_ID";
            this.grcSheet.Name = "grcSheet";
            resources.ApplyResources(this.grcSheet, "grcSheet");
            this.gcTemplate.FieldName = "TEMPLATE_NAME";
            this.gcTemplate.Name = "gcTemplate";
            resources.ApplyResources(this.gcTemplate, "gcTemplate");
            this.gcTemplate.Visible = true;
            this.gcTemplate.VisibleIndex = 57;
            this.grcFileID.FieldName = "FILE_ID";
            this.grcFileID.Name = "grcFileID";
            resources.ApplyResources(this.grcFileID, "grcFileID");
            this.gcAreaCodeID.FieldName = "AREACODE_ID";
            this.gcAreaCodeID.Name = "gcAreaCodeID";
            resources.ApplyResources(this.gcAreaCodeID, "gcAreaCodeID");
            this.gcAreaCode.FieldName = "AREA_CODE";
            this.gcAreaCode.Name = "gcAreaCode";
            resources.ApplyResources(this.gcAreaCode, "gcAreaCode");
            this.gcAreaCode.ColumnEdit = this.rpiAreaCode;
            this.gcAreaCode.Visible = true;
            this.gcAreaCode.VisibleIndex = 58;
            this.gcAreaDesc.FieldName = "AREA_DESCRIPTION";
            this.gcAreaDesc.Name = "gcAreaDesc";
            resources.ApplyResources(this.gcAreaDesc, "gcAreaDesc");
            this.gcAreaDesc.Visible = true;
            this.gcAreaDesc.VisibleIndex = 59;
            this.gcArea_Code.FieldName = "AREA_CODE";
            this.gcArea_Code.Name = "gcArea_Code";
            resources.ApplyResources(this.gcArea_Code, "gcArea_Code");
            this.gcArea_Code.Visible = true;
            this.gcArea_Code.VisibleIndex = 60;
            this.gcArea_Desc.FieldName = "AREA_DESCRIPTION";
            this.gcArea_Desc.Name = "gcArea_Desc";
            resources.ApplyResources(this.gcArea_Desc, "gcArea_Desc");
            this.gcArea_Desc.Visible = true;
            this.gcArea_Desc.VisibleIndex = 61;
            this.gcArea_id.FieldName = "AREA_ID";
            this.gcArea_id.Name = "gcArea_id";
            resources.ApplyResources(this.gcArea_id, "gcArea_id");
            this.gc_ExtAgncyTransmNum.FieldName = "EXT_AGNCY_TRANSM_NUM";
            this.gc_ExtAgncyTransmNum.Name = "gc_ExtAgncyTransmNum";
            resources.ApplyResources(this.gc_ExtAgncyTransmNum, "gc_ExtAgncyTransmNum");
            this.gc_ExtAgncyTransmNum.Visible = true;
            this.gc_ExtAgncyTransmNum.VisibleIndex = 62;
            this.gc_ExtAgncyRecptDate.FieldName = "EXT_AGNCY_RECPT_DATE";
            this.gc_ExtAgncyRecptDate.Name = "gc_ExtAgncyRecptDate";
            resources.ApplyResources(this.gc_ExtAgncyRecptDate, "gc_ExtAgncyRecptDate");
            this.gc_ExtAgncyRecptDate.Visible = true;
            this.gc_ExtAgncyRecptDate.VisibleIndex = 63;
            this.gcSystemID.FieldName = "SYSTEM_ID";
            this.gcSystemID.Name = "gcSystemID";
            resources.ApplyResources(this.gcSystemID, "gcSystemID");
            this.gcSystemCode.FieldName = "SYSTEM_CODE";
            this.gcSystemCode.Name = "gcSystemCode";
            resources.ApplyResources(this.gcSystemCode, "gcSystemCode");
            this.gcSystemCode.ColumnEdit = this.rpiSystemCode;
            this.gcSystemCode.Visible = true;
            this.gcSystemCode.VisibleIndex = 64;
            this.gcSystemDesc.FieldName = "ORDER_SYSTEM_DESCRIPTION";
            this.gcSystemDesc.Name = "gcSystemDesc";
            resources.ApplyResources(this.gcSystemDesc, "gcSystemDesc");
            this.gcSystemDesc.Visible = true;
            this.gcSystemDesc.VisibleIndex = 65;
            this.gcSystem_Code.FieldName = "SYSTEM_CODE";
            this.gcSystem_Code.Name = "gcSystem_Code";
            resources.ApplyResources(this.gcSystem_Code, "gcSystem_Code");
            this.gcSystem_Code.Visible = true;
            this.gcSystem_Code.VisibleIndex = 66;
            this.gcSystem_Desc.FieldName = "SYSTEM_DESC";
            this.gcSystem_Desc.Name = "gcSystem_Desc";
            resources.ApplyResources(this.gcSystem_Desc, "gcSystem_Desc");
            this.gcSystem_Desc.Visible = true;
            this.gcSystem_Desc.VisibleIndex = 67;
            this.gcSysytem_ID.FieldName = "SYSYTEM_ID";
            this.gcSysytem_ID.Name = "gcSysytem_ID";
            resources.ApplyResources(this.gcSysytem_ID, "gcSysytem_ID");
            this.gcPersonalFolderName.FieldName = "PERSONAL_FOLDER_NAME";
            this.gcPersonalFolderName.Name = "gcPersonalFolderName";
            resources.ApplyResources(this.gcPersonalFolderName, "gcPersonalFolderName");
            this.gcPersonalFolderName.Visible = true;
            this.gcPersonalFolderName.VisibleIndex = 68;
            this.gcPersonalFolder_Name.FieldName = "PERSONAL_FOLDER_NAME";
            this.gcPersonalFolder_Name.Name = "gcPersonalFolder_Name";
            resources.ApplyResources(this.gcPersonalFolder_Name, "gcPersonalFolder_Name");
            this.gcPersonalFolder_Name.Visible = true;
            this.gcPersonalFolder_Name.VisibleIndex = 69;
            this.gcApprovalRequirementDesc.FieldName = "APPROVAL_REQUIREMENT_DESC";
            this.gcApprovalRequirementDesc.Name = "gcApprovalRequirementDesc";
            resources.ApplyResources(this.gcApprovalRequirementDesc, "gcApprovalRequirementDesc");
            this.gcApprovalRequirementDesc.Visible = true;
            this.gcApprovalRequirementDesc.VisibleIndex = 70;
            this.gcApprovalRequirementCode.FieldName = "APPROVAL_REQUIREMENT_CODE";
            this.gcApprovalRequirementCode.Name = "gcApprovalRequirementCode";
            resources.ApplyResources(this.gcApprovalRequirementCode, "gcApprovalRequirementCode");
            this.gcApprovalRequirementCode.Visible = true;
            this.gcApprovalRequirementCode.VisibleIndex = 71;
            this.gcBypassOnStartWF.FieldName = "BYPASS_ON_START_WF";
            this.gcBypassOnStartWF.Name = "gcBypassOnStartWF";
            resources.ApplyResources(this.gcBypassOnStartWF, "gcBypassOnStartWF");
            this.gcBypassOnStartWF.Visible = true;
            this.gcBypassOnStartWF.VisibleIndex = 72;
            this.gcTaskGen.FieldName = "ASK_GEN";
            this.gcTaskGen.Name = "gcTaskGen";
            resources.ApplyResources(this.gcTaskGen, "gcTaskGen");
            this.gcTaskGen.Visible = true;
            this.gcTaskGen.VisibleIndex = 73;
            this.gcAddAsOldRevision.FieldName = "ADD_AS_OLD_REVISION";
            this.gcAddAsOldRevision.Name = "gcAddAsOldRevision";
            resources.ApplyResources(this.gcAddAsOldRevision, "gcAddAsOldRevision");
            this.gcAddAsOldRevision.Visible = true;
            this.gcAddAsOldRevision.VisibleIndex = 74;
            this.gcRevisedOn.FieldName = "REVISED_ON";
            this.gcRevisedOn.Name = "gcRevisedOn";
            resources.ApplyResources(this.gcRevisedOn, "gcRevisedOn");
            this.gcRevisedOn.Visible = true;
            this.gcRevisedOn.VisibleIndex = 75;
            this.gvTask.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcWBS_ID,
            this.gcTASK_ID,
            this.gcSerialNo,
            this.gcTASK_NAME});
            this.gcWBS_ID.FieldName = "WBS_ID";
            this.gcWBS_ID.Name = "gcWBS_ID";
            resources.ApplyResources(this.gcWBS_ID, "gcWBS_ID");
            this.gcTASK_ID.FieldName = "ASK_ID";
            this.gcTASK_ID.Name = "gcTASK_ID";
            resources.ApplyResources(this.gcTASK_ID, "gcTASK_ID");
            this.gcSerialNo.FieldName = "SERIAL_NO";
            this.gcSerialNo.Name = "gcSerialNo";
            resources.ApplyResources(this.gcSerialNo, "gcSerialNo");
            this.gcSerialNo.Visible = true;
            this.gcSerialNo.VisibleIndex = 0;
            this.gcTASK_NAME.FieldName = "ASK_NAME";
            this.gcTASK_NAME.Name = "gcTASK_NAME";
            resources.ApplyResources(this.gcTASK_NAME, "gcTASK_NAME");
            this.gcTASK_NAME.Visible = true;
            this.gcTASK_NAME.VisibleIndex = 1;
            this.gvTaskrelDocuments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcComments,
            this.gcFile_path,
            this.gcRelation,
            this.gcDocumentGenealogy,
            this.gcDocumentNumber,
            this.gcDocumentDescription,
            this.gcClientDocumentNumber,
            this.gcVendorDocumentNumber,
            this.gcRevisionNumber,
            this.gcSheetNumber,
            this.gcNoofsheets,
            this.gcSheetSize,
            this.gcProjectNumber,
            this.gcProjectID,
            this.gcWorkflowName,
            this.gcRouterequired,
            this.gcNextstageName,
            this.gcNextStageID,
            this.gcMessage,
            this.gcTaskID,
            this.gridColumn1,
            this.gcTDocOriginName,
            this.gcTDocOrginType});
            this.gcComments.FieldName = "COMMENTS";
            this.gcComments.Name = "gcComments";
            resources.ApplyResources(this.gcComments, "gcComments");
            this.gcComments.Visible = true;
            this.gcComments.VisibleIndex = 0;
            this.gcFile_path.FieldName = "FILE_PATH";
            this.gcFile_path.Name = "gcFile_path";
            resources.ApplyResources(this.gcFile_path, "gcFile_path");
            this.gcFile_path.Visible = true;
            this.gcFile_path.VisibleIndex = 1;
            this.gcRelation.FieldName = "RELATION";
            this.gcRelation.Name = "gcRelation";
            resources.ApplyResources(this.gcRelation, "gcRelation");
            this.gcRelation.Visible = true;
            this.gcRelation.VisibleIndex = 2;
            this.gcDocumentGenealogy.FieldName = "GENEALOGY_STRING";
            this.gcDocumentGenealogy.Name = "gcDocumentGenealogy";
            resources.ApplyResources(this.gcDocumentGenealogy, "gcDocumentGenealogy");
            this.gcDocumentGenealogy.Visible = true;
            this.gcDocumentGenealogy.VisibleIndex = 3;
            this.gcDocumentNumber.FieldName = "DOC_NO";
            this.gcDocumentNumber.Name = "gcDocumentNumber";
            resources.ApplyResources(this.gcDocumentNumber, "gcDocumentNumber");
            this.gcDocumentNumber.Visible = true;
            this.gcDocumentNumber.VisibleIndex = 4;
            this.gcDocumentDescription.FieldName = "DESCRIPTION";
            this.gcDocumentDescription.Name = "gcDocumentDescription";
            resources.ApplyResources(this.gcDocumentDescription, "gcDocumentDescription");
            this.gcDocumentDescription.Visible = true;
            this.gcDocumentDescription.VisibleIndex = 5;
            this.gcClientDocumentNumber.FieldName = "CLIENT_DOC_NO";
            this.gcClientDocumentNumber.Name = "gcClientDocumentNumber";
            resources.ApplyResources(this.gcClientDocumentNumber, "gcClientDocumentNumber");
            this.gcClientDocumentNumber.Visible = true;
            this.gcClientDocumentNumber.VisibleIndex = 6;
            this.gcVendorDocumentNumber.FieldName = "VENDOR_DOC_NO";
            this.gcVendorDocumentNumber.Name = "gcVendorDocumentNumber";
            resources.ApplyResources(this.gcVendorDocumentNumber, "gcVendorDocumentNumber");
            this.gcVendorDocumentNumber.Visible = true;
            this.gcVendorDocumentNumber.VisibleIndex = 7;
            this.gcRevisionNumber.FieldName = "LINK_OBJECT_INT_REV_NO";
            this.gcRevisionNumber.Name = "gcRevisionNumber";
            resources.ApplyResources(this.gcRevisionNumber, "gcRevisionNumber");
            this.gcRevisionNumber.Visible = true;
            this.gcRevisionNumber.VisibleIndex = 8;
            this.gcSheetNumber.FieldName = "SHEET_NO";
            this.gcSheetNumber.Name = "gcSheetNumber";
            resources.ApplyResources(this.gcSheetNumber, "gcSheetNumber");
            this.gcSheetNumber.Visible = true;
            this.gcSheetNumber.VisibleIndex = 9;
            this.gcNoofsheets.FieldName = "NO_OF_SHEETS";
            this.gcNoofsheets.Name = "gcNoofsheets";
            resources.ApplyResources(this.gcNoofsheets, "gcNoofsheets");
            this.gcNoofsheets.Visible = true;
            this.gcNoofsheets.VisibleIndex = 10;
            this.gcSheetSize.FieldName = "SHT_DESC";
            this.gcSheetSize.Name = "gcSheetSize";
            resources.ApplyResources(this.gcSheetSize, "gcSheetSize");
            this.gcSheetSize.Visible = true;
            this.gcSheetSize.VisibleIndex = 11;
            this.gcProjectNumber.FieldName = "PROJECT_NUMBER";
            this.gcProjectNumber.Name = "gcProjectNumber";
            resources.ApplyResources(this.gcProjectNumber, "gcProjectNumber");
            this.gcProjectNumber.Visible = true;
            this.gcProjectNumber.VisibleIndex = 12;
            this.gcProjectID.FieldName = "PROJECT_ID";
            this.gcProjectID.Name = "gcProjectID";
            resources.ApplyResources(this.gcProjectID, "gcProjectID");
            this.gcWorkflowName.FieldName = "WORKFLOW_NAME";
            this.gcWorkflowName.Name = "gcWorkflowName";
            resources.ApplyResources(this.gcWorkflowName, "gcWorkflowName");
            this.gcWorkflowName.Visible = true;
            this.gcWorkflowName.VisibleIndex = 13;
            this.gcRouterequired.FieldName = "ROUTEREQUIRED";
            this.gcRouterequired.Name = "gcRouterequired";
            resources.ApplyResources(this.gcRouterequired, "gcRouterequired");
            this.gcRouterequired.Visible = true;
            this.gcRouterequired.VisibleIndex = 14;
            this.gcNextstageName.FieldName = "NEXT_STAGE_NAME";
            this.gcNextstageName.Name = "gcNextstageName";
            resources.ApplyResources(this.gcNextstageName, "gcNextstageName");
            this.gcNextstageName.Visible = true;
            this.gcNextstageName.VisibleIndex = 15;
            this.gcNextStageID.FieldName = "NEXT_STAGE_ID";
            this.gcNextStageID.Name = "gcNextStageID";
            resources.ApplyResources(this.gcNextStageID, "gcNextStageID");
            this.gcMessage.FieldName = "MESSAGE";
            this.gcMessage.Name = "gcMessage";
            resources.ApplyResources(this.gcMessage, "gcMessage");
            this.gcMessage.Visible = true;
            this.gcMessage.VisibleIndex = 16;
            this.gcTaskID.FieldName = "ASK_ID";
            this.gcTaskID.Name = "gcTaskID";
            resources.ApplyResources(this.gcTaskID, "gcTaskID");
            this.gridColumn1.FieldName = "NAME";
            this.gridColumn1.Name = "gridColumn1";
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 17;
            this.gcTDocOriginName.FieldName = "DOC_ORIGIN_NAME";
            this.gcTDocOriginName.Name = "gcTDocOriginName";
            resources.ApplyResources(this.gcTDocOriginName, "gcTDocOriginName");
            this.gcTDocOriginName.Visible = true;
            this.gcTDocOriginName.VisibleIndex = 18;
            this.gcTDocOrginType.FieldName = "DOC_ORGIN_TYPE";
            this.gcTDocOrginType.Name = "gcTDocOrginType";
            resources.ApplyResources(this.gcTDocOrginType, "gcTDocOrginType");
            this.gcTDocOrginType.Visible = true;
            this.gcTDocOrginType.VisibleIndex = 19;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroupRoutingOptions,
            this.navItemTaskProperties,
            this.navBarGroup2,
            this.navBarGroup3,
            this.navBarGroup4,
            this.navBarGroup5});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItemStageSelection,
            this.navBarItemSelectFiles,
            this.navBarItemGenOptions,
            this.navBarItemNumbOptions,
            this.navBarItemWFOptions,
            this.navBarItemProperties,
            this.navBarItemRelation,
            this.navBarItemGenTemplt,
            this.navBarItemBulkImprt,
            this.navBarItem2,
            this.nbiManageTemplate,
            this.navBarCustomProperties,
            this.nbiTemplate,
            this.nbiDocWithoutFile,
            this.nbiPersonalFolder,
            this.nbiMatchingTasks});
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer2);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer3);
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.navBarControl1.Name = "navBarControl1";
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl2.Name = "navBarControl2";
            this.navBarControl2.Visible = false;
            this.navBarGroupRoutingOptions.Name = "navBarGroupRoutingOptions";
            resources.ApplyResources(this.navBarGroupRoutingOptions, "navBarGroupRoutingOptions");
            this.navBarGroupRoutingOptions.Expanded = true;
            this.navBarGroupRoutingOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemStageSelection)});
            this.navBarGroup1.Name = "navBarGroup1";
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemSelectFiles),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemGenOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemNumbOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemWFOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemProperties),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCustomProperties),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiTemplate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiManageTemplate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMatchingTasks),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDocWithoutFile),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonalFolder)});
            this.navItemTaskProperties.Name = "navItemTaskProperties";
            resources.ApplyResources(this.navItemTaskProperties, "navItemTaskProperties");
            this.navItemTaskProperties.Expanded = true;
            this.navItemTaskProperties.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemRelation)});
            this.navBarGroup2.Name = "navBarGroup2";
            resources.ApplyResources(this.navBarGroup2, "navBarGroup2");
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemGenTemplt),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemBulkImprt),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItem2)});
            this.navBarGroup3.Name = "navBarGroup3";
            resources.ApplyResources(this.navBarGroup3, "navBarGroup3");
            this.navBarGroup3.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup3.ControlContainer = this.navBarGroupControlContainer1;
            this.navBarGroup3.GroupClientHeight = 140;
            this.navBarGroup4.Name = "navBarGroup4";
            resources.ApplyResources(this.navBarGroup4, "navBarGroup4");
            this.navBarGroup4.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup4.ControlContainer = this.navBarGroupControlContainer2;
            this.navBarGroup4.GroupClientHeight = 140;
            this.navBarGroup5.Name = "navBarGroup5";
            resources.ApplyResources(this.navBarGroup5, "navBarGroup5");
            this.navBarGroup5.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup5.ControlContainer = this.navBarGroupControlContainer3;
            this.navBarGroup5.GroupClientHeight = 140;
            this.navBarItemStageSelection.Name = "navBarItemStageSelection";
            resources.ApplyResources(this.navBarItemStageSelection, "navBarItemStageSelection");
            this.navBarItemSelectFiles.Name = "navBarItemSelectFiles";
            resources.ApplyResources(this.navBarItemSelectFiles, "navBarItemSelectFiles");
            this.navBarItemGenOptions.Name = "navBarItemGenOptions";
            resources.ApplyResources(this.navBarItemGenOptions, "navBarItemGenOptions");
            this.navBarItemNumbOptions.Name = "navBarItemNumbOptions";
            resources.ApplyResources(this.navBarItemNumbOptions, "navBarItemNumbOptions");
            this.navBarItemWFOptions.Name = "navBarItemWFOptions";
            resources.ApplyResources(this.navBarItemWFOptions, "navBarItemWFOptions");
            this.navBarItemProperties.Name = "navBarItemProperties";
            resources.ApplyResources(this.navBarItemProperties, "navBarItemProperties");
            this.navBarItemRelation.Name = "navBarItemRelation";
            resources.ApplyResources(this.navBarItemRelation, "navBarItemRelation");
            this.navBarItemGenTemplt.Name = "navBarItemGenTemplt";
            resources.ApplyResources(this.navBarItemGenTemplt, "navBarItemGenTemplt");
            this.navBarItemBulkImprt.Name = "navBarItemBulkImprt";
            resources.ApplyResources(this.navBarItemBulkImprt, "navBarItemBulkImprt");
            this.navBarItem2.Name = "navBarItem2";
            resources.ApplyResources(this.navBarItem2, "navBarItem2");
            this.nbiManageTemplate.Name = "nbiManageTemplate";
            resources.ApplyResources(this.nbiManageTemplate, "nbiManageTemplate");
            this.navBarCustomProperties.Name = "navBarCustomProperties";
            resources.ApplyResources(this.navBarCustomProperties, "navBarCustomProperties");
            this.nbiTemplate.Name = "nbiTemplate";
            resources.ApplyResources(this.nbiTemplate, "nbiTemplate");
            this.nbiDocWithoutFile.Name = "nbiDocWithoutFile";
            resources.ApplyResources(this.nbiDocWithoutFile, "nbiDocWithoutFile");
            this.nbiPersonalFolder.Name = "nbiPersonalFolder";
            resources.ApplyResources(this.nbiPersonalFolder, "nbiPersonalFolder");
            this.nbiMatchingTasks.Name = "nbiMatchingTasks";
            resources.ApplyResources(this.nbiMatchingTasks, "nbiMatchingTasks");
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.navBarGroupControlContainer1.Controls.Add(this.btnSearch);
            this.navBarGroupControlContainer1.Controls.Add(this.lnkDefineRule);
            this.navBarGroupControlContainer1.Controls.Add(this.chkExistingDocs);
            this.navBarGroupControlContainer1.Controls.Add(this.cmbMatch);
            this.navBarGroupControlContainer1.Controls.Add(this.groupBox3);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.navBarGroupControlContainer2.Controls.Add(this.groupBox1);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.navBarGroupControlContainer3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.rdoRefType);
            this.groupBox3.Controls.Add(this.rdoLinkType);
            this.groupBox3.Controls.Add(this.btn_type_apply);
            this.groupBox1.Controls.Add(this.lblNoOfFiles);
            this.groupBox1.Controls.Add(this.nmNoOfFiles);
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox2.Controls.Add(this.chkPersonalFolder);
            this.groupBox2.Controls.Add(this.txtPersonalFolder);
            this.groupBox2.Controls.Add(this.btnPersonalFolder);
            this.groupBox2.Controls.Add(this.btnOkPersonalFolder);
            this.btnSearch.Name = "btnSearch";
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.lnkDefineRule.Name = "lnkDefineRule";
            resources.ApplyResources(this.lnkDefineRule, "lnkDefineRule");
            this.chkExistingDocs.Name = "chkExistingDocs";
            resources.ApplyResources(this.chkExistingDocs, "chkExistingDocs");
            this.cmbMatch.Name = "cmbMatch";
            resources.ApplyResources(this.cmbMatch, "cmbMatch");
            this.groupBox3.Name = "groupBox3";
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.rdoRefType.Name = "rdoRefType";
            resources.ApplyResources(this.rdoRefType, "rdoRefType");
            this.rdoLinkType.Name = "rdoLinkType";
            resources.ApplyResources(this.rdoLinkType, "rdoLinkType");
            this.btn_type_apply.Name = "btn_type_apply";
            resources.ApplyResources(this.btn_type_apply, "btn_type_apply");
            this.groupBox1.Name = "groupBox1";
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.lblNoOfFiles.Name = "lblNoOfFiles";
            resources.ApplyResources(this.lblNoOfFiles, "lblNoOfFiles");
            this.nmNoOfFiles.Name = "nmNoOfFiles";
            resources.ApplyResources(this.nmNoOfFiles, "nmNoOfFiles");
            this.btnOK.Name = "btnOK";
            resources.ApplyResources(this.btnOK, "btnOK");
            this.groupBox2.Name = "groupBox2";
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.chkPersonalFolder.Name = "chkPersonalFolder";
            resources.ApplyResources(this.chkPersonalFolder, "chkPersonalFolder");
            this.txtPersonalFolder.Name = "txtPersonalFolder";
            resources.ApplyResources(this.txtPersonalFolder, "txtPersonalFolder");
            this.btnPersonalFolder.Name = "btnPersonalFolder";
            resources.ApplyResources(this.btnPersonalFolder, "btnPersonalFolder");
            this.btnOkPersonalFolder.Name = "btnOkPersonalFolder";
            resources.ApplyResources(this.btnOkPersonalFolder, "btnOkPersonalFolder");
            this.chkAddRelSelectall.Name = "chkAddRelSelectall";
            resources.ApplyResources(this.chkAddRelSelectall, "chkAddRelSelectall");
            this.chkSelectAll.Name = "chkSelectAll";
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.lblCount.Name = "lblCount";
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblFileUploadProgress.Name = "lblFileUploadProgress";
            resources.ApplyResources(this.lblFileUploadProgress, "lblFileUploadProgress");
            this.pbFileUpload.Name = "pbFileUpload";
            resources.ApplyResources(this.pbFileUpload, "pbFileUpload");
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.panel1.Name = "panel1";
            this.panel2.Name = "panel2";
            this.panel3.Name = "panel3";
            this.flpForFileUploadProgress.Name = "flpForFileUploadProgress";
            this.txttemp.Name = "txttemp";
            this.afWorkFlow.Name = "afWorkFlow";
            this.panel3.Controls.Add(this.chkAddRelSelectall);
            this.panel3.Controls.Add(this.chkSelectAll);
            this.panel3.Controls.Add(this.lblCount);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Height = 28;
            this.flpForFileUploadProgress.Controls.Add(this.lblFileUploadProgress);
            this.flpForFileUploadProgress.Controls.Add(this.pbFileUpload);
            this.flpForFileUploadProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpForFileUploadProgress.Height = 26;
            this.flpForFileUploadProgress.Visible = false;
            this.panel2.Controls.Add(this.grdDocuments);
            this.panel2.Controls.Add(this.grdTask);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.flpForFileUploadProgress);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txttemp.Visible = false;
            this.afWorkFlow.Visible = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnAddtoWrench,
            this.tbnUpdateCustom,
            this.tlmView,
            this.tsbSelectAll,
            this.tsbDeselectAll,
            this.toolStripButton1,
            this.tbnClose,
            this.tsbCloseProject,
            this.tsbRestore,
            this.tsbMinimize});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsiNormalView,
            this.tsiCustomAttributeView,
            this.tsiAdvancedView,
            this.tsiChooseColumns,
            this.tsiSaveView});
            this.mnuManage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.chooseColumnToolStripMenuItem,
            this.freezeToolStripMenuItem,
            this.unfreezeToolStripMenuItem});
            this.mnuManage.Name = "mnuManage";
            this.tbnAddtoWrench.Name = "tbnAddtoWrench";
            resources.ApplyResources(this.tbnAddtoWrench, "tbnAddtoWrench");
            this.tbnUpdateCustom.Name = "tbnUpdateCustom";
            resources.ApplyResources(this.tbnUpdateCustom, "tbnUpdateCustom");
            // the button's icons of the custom attribute view (0) and the normal view (1): blank placeholders
            this.imlView.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.tlmView.Name = "tlmView";
            resources.ApplyResources(this.tlmView, "tlmView");
            this.tsbSelectAll.Name = "tsbSelectAll";
            resources.ApplyResources(this.tsbSelectAll, "tsbSelectAll");
            this.tsbDeselectAll.Name = "tsbDeselectAll";
            resources.ApplyResources(this.tsbDeselectAll, "tsbDeselectAll");
            this.toolStripButton1.Name = "toolStripButton1";
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.tbnClose.Name = "tbnClose";
            resources.ApplyResources(this.tbnClose, "tbnClose");
            this.tsbCloseProject.Name = "tsbCloseProject";
            resources.ApplyResources(this.tsbCloseProject, "tsbCloseProject");
            this.tsbRestore.Name = "tsbRestore";
            resources.ApplyResources(this.tsbRestore, "tsbRestore");
            this.tsbMinimize.Name = "tsbMinimize";
            resources.ApplyResources(this.tsbMinimize, "tsbMinimize");
            this.tsiNormalView.Name = "tsiNormalView";
            resources.ApplyResources(this.tsiNormalView, "tsiNormalView");
            this.tsiCustomAttributeView.Name = "tsiCustomAttributeView";
            resources.ApplyResources(this.tsiCustomAttributeView, "tsiCustomAttributeView");
            this.tsiAdvancedView.Name = "tsiAdvancedView";
            resources.ApplyResources(this.tsiAdvancedView, "tsiAdvancedView");
            this.tsiChooseColumns.Name = "tsiChooseColumns";
            resources.ApplyResources(this.tsiChooseColumns, "tsiChooseColumns");
            this.tsiSaveView.Name = "tsiSaveView";
            resources.ApplyResources(this.tsiSaveView, "tsiSaveView");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.chooseColumnToolStripMenuItem.Name = "chooseColumnToolStripMenuItem";
            resources.ApplyResources(this.chooseColumnToolStripMenuItem, "chooseColumnToolStripMenuItem");
            this.freezeToolStripMenuItem.Name = "freezeToolStripMenuItem";
            resources.ApplyResources(this.freezeToolStripMenuItem, "freezeToolStripMenuItem");
            this.unfreezeToolStripMenuItem.Name = "unfreezeToolStripMenuItem";
            resources.ApplyResources(this.unfreezeToolStripMenuItem, "unfreezeToolStripMenuItem");
            this.tsbCloseProject.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbCloseProject.Visible = false;
            this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRestore.Visible = false;
            this.tsbMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMinimize.Visible = false;
            this.oSelectExcel.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx";
            this.bgwFileUpload.WorkerReportsProgress = true;
            this.bgwAddDocument.WorkerReportsProgress = true;
            this.bgwFileUploadExcel.WorkerReportsProgress = true;
            this.RPIEndOfLife.EditValueChanged += this.RPIEndOfLife_EditValueChanged;
            this.RPIEndOfLife.EditValueChanging += this.RPIEndOfLife_EditValueChanging;
            this.RPIEndOfLife.Leave += this.RPIEndOfLife_Leave;
            this.RPIEndOfLife.ParseEditValue += this.RPIEndOfLife_ParseEditValue;
            this.RPIExpectedReplydate.EditValueChanging += this.RPIExpectedReplydate_EditValueChanging;
            this.RPIExpectedReplydate.ParseEditValue += this.RPIExpectedReplydate_ParseEditValue;
            this.RPIReceiptDate.EditValueChanging += this.RPIReceiptDate_EditValueChanging;
            this.RPIReceiptDate.ParseEditValue += this.RPIReceiptDate_ParseEditValue;
            this.RPIbtnTobeRepliedBy.ButtonClick += this.RPIbtnTobeRepliedBy_ButtonClick;
            this.bgwAddDocument.DoWork += this.bgwAddDocument_DoWork;
            this.bgwAddDocument.ProgressChanged += this.bgwAddDocument_ProgressChanged;
            this.bgwAddDocument.RunWorkerCompleted += this.bgwAddDocument_RunWorkerCompleted;
            this.bgwFileUploadExcel.DoWork += this.bgwFileUploadExcel_DoWork;
            this.bgwFileUploadExcel.ProgressChanged += this.bgwFileUploadExcel_ProgressChanged;
            this.bgwFileUploadExcel.RunWorkerCompleted += this.bgwFileUploadExcel_RunWorkerCompleted;
            this.bgwFileUpload.DoWork += this.bgwFileUpload_DoWork;
            this.bgwFileUpload.ProgressChanged += this.bgwFileUpload_ProgressChanged;
            this.bgwFileUpload.RunWorkerCompleted += this.bgwFileUpload_RunWorkerCompleted;
            this.btnOkPersonalFolder.Click += this.btnOkPersonalFolder_Click;
            this.btnSearch.Click += this.btnSearch_Click;
            this.btn_type_apply.Click += this.btn_type_apply_Click;
            this.chkPersonalFolder.CheckedChanged += this.chkPersonalFolder_CheckedChanged;
            this.chkSelectAll.CheckStateChanged += this.chkSelectAll_CheckStateChanged;
            this.chooseColumnToolStripMenuItem.Click += this.chooseColumnToolStripMenuItem_Click;
            this.cmbMatch.SelectedIndexChanged += this.cmbMatch_SelectedIndexChanged;
            this.Load += new System.EventHandler(this.frmBulkDocumentHandling_Load);
            this.grdDocuments.Validated += this.grdDocuments_Validated;
            this.gvDocuments.CellValueChanged += this.gvDocuments_CellValueChanged;
            this.gvDocuments.Click += this.gvDocuments_Click;
            this.gvDocuments.DoubleClick += this.gvDocuments_DoubleClick;
            this.gvDocuments.DragObjectDrop += this.gvDocuments_DragObjectDrop;
            this.gvDocuments.FocusedColumnChanged += this.gvDocuments_FocusedColumnChanged;
            this.gvDocuments.FocusedRowChanged += this.gvDocuments_FocusedRowChanged;
            this.gvDocuments.MouseDown += this.gvDocuments_MouseDown;
            this.gvDocuments.MouseUp += this.gvDocuments_MouseUp;
            this.gvDocuments.SelectionChanged += this.gvDocuments_SelectionChanged;
            this.gvTaskrelDocuments.Click += this.gvTaskrelDocuments_Click;
            this.gvTaskrelDocuments.DragObjectDrop += this.gvTaskrelDocuments_DragObjectDrop;
            this.gvTaskrelDocuments.FocusedColumnChanged += this.gvTaskrelDocuments_FocusedColumnChanged;
            this.gvTaskrelDocuments.MouseUp += this.gvTaskrelDocuments_MouseUp;
            this.gvTaskrelDocuments.SelectionChanged += this.gvTaskrelDocuments_SelectionChanged;
            this.lnkDefineRule.LinkClicked += this.lnkDefineRule_LinkClicked;
            this.navBarCustomProperties.LinkClicked += this.navBarCustomProperties_LinkClicked;
            this.navBarItemBulkImprt.LinkClicked += this.navBarItemBulkImprt_LinkClicked;
            this.navBarItemGenOptions.LinkClicked += this.navBarItemGenOptions_LinkClicked;
            this.navBarItemGenTemplt.LinkClicked += this.navBarItemGenTemplt_LinkClicked;
            this.navBarItemNumbOptions.LinkClicked += this.navBarItemNumbOptions_LinkClicked;
            this.navBarItemProperties.LinkClicked += this.navBarItemProperties_LinkClicked;
            this.navBarItemRelation.LinkClicked += this.navBarItemRelation_LinkClicked;
            this.navBarItemSelectFiles.LinkClicked += this.navBarItemSelectFiles_LinkClicked;
            this.navBarItemStageSelection.LinkClicked += this.navBarItemStageSelection_LinkClicked;
            this.navBarItemWFOptions.LinkClicked += this.navBarItemWFOptions_LinkClicked;
            this.nbiMatchingTasks.LinkClicked += this.nbiMatchingTasks_LinkClicked;
            this.nbiTemplate.LinkClicked += this.nbiTemplate_LinkClicked;
            this.panel1.Paint += this.panel1_Paint;
            this.riCustomDate.EditValueChanged += this.riCustomDate_EditValueChanged;
            this.riCustomDate.EditValueChanging += this.riCustomDate_EditValueChanging;
            this.riNumericText.EditValueChanged += this.riNumericText_EditValueChanged;
            this.riTOriginName.ButtonPressed += this.riTOriginName_ButtonPressed;
            this.riTbtnGenealogy.ButtonClick += this.riTbtnGenealogy_ButtonClick;
            this.riTbtnWorkflowName.ButtonClick += this.riTbtnWorkflowName_ButtonClick;
            this.riTbtndocgen.ButtonClick += this.riTbtndocgen_ButtonClick;
            this.riTbtnnextStge.ButtonClick += this.riTbtnnextStge_ButtonClick;
            this.riTcmbRelation.SelectedValueChanged += this.riTcmbRelation_SelectedValueChanged;
            this.riTcmbRevision.Leave += this.riTcmbRevision_Leave;
            this.riTdtpCustprperties.EditValueChanged += this.riTdtpCustprperties_EditValueChanged;
            this.ribLoVcombo.EditValueChanged += this.ribLoVcombo_EditValueChanged;
            this.ribtnLcsStatus.ButtonClick += this.ribtnLcsStatus_ButtonClick;
            this.ribtnProjectSelector.ButtonClick += this.ribtnProjectSelector_ButtonClick;
            this.ribtnSelectDocumentNumber.ButtonClick += this.ribtnSelectDocumentNumber_ButtonClick;
            this.ribtnSelectGenealogy.ButtonClick += this.ribtnSelectGenealogy_ButtonClick;
            this.ribtnSelectGenealogy.Leave += this.ribtnSelectGenealogy_Leave;
            this.ribtnWorkflowSelector.ButtonClick += this.ribtnWorkflowSelector_ButtonClick;
            this.ribtncorresRefNo.ButtonClick += this.ribtncorresRefNo_ButtonClick;
            this.ribtntoberplyby.ButtonClick += this.ribtntoberplyby_ButtonClick;
            this.ricboCorresponType.Leave += this.ricboCorresponType_Leave;
            this.ricboLcsUserRevNo.Leave += this.ricboLcsUserRevNo_Leave;
            this.ricboRevisionNumber.Leave += this.ricboRevisionNumber_Leave;
            this.richFileSelection.ButtonClick += this.richFileSelection_ButtonClick;
            this.ridtpExpectedreplydate.EditValueChanging += this.ridtpExpectedreplydate_EditValueChanging;
            this.ridtpExpectedreplydate.ParseEditValue += this.ridtpExpectedreplydate_ParseEditValue;
            this.ridtpletterdate.EditValueChanging += this.ridtpletterdate_EditValueChanging;
            this.ridtpletterdate.ParseEditValue += this.ridtpletterdate_ParseEditValue;
            this.rireceiptdate.EditValueChanging += this.rireceiptdate_EditValueChanging;
            this.ritaskfilepath.ButtonClick += this.ritaskfilepath_ButtonClick;
            this.ritnumCustProperties.EditValueChanged += this.ritnumCustProperties_EditValueChanged;
            this.rpiApprovalRequirementDesc.ButtonClick += this.rpiApprovalRequirementDesc_ButtonClick;
            this.rpiComboAuto.Click += this.rpiComboAuto_Click;
            this.rpiComboAuto.SelectedValueChanged += this.rpiComboAuto_SelectedValueChanged;
            this.rpiComboWrench.ButtonClick += this.rpiComboWrench_ButtonClick;
            this.rpiComboWrench.KeyDown += this.rpiComboWrench_KeyDown;
            this.rpiComboWrench.QueryPopUp += this.rpiComboWrench_QueryPopUp;
            this.rpiIchk.CheckedChanged += this.rpiIchk_CheckedChanged;
            this.rpiMemoExEditDocNo.Leave += this.rpiMemoExEditDocNo_Leave;
            this.rpiRelation.SelectedIndexChanged += this.rpiRelation_SelectedIndexChanged;
            this.rpiTaskName.ButtonClick += this.rpiTaskName_ButtonClick;
            this.rptCustomText.EditValueChanged += this.rptCustomText_EditValueChanged;
            this.tbnAddtoWrench.Click += this.tbnAddtoWrench_Click;
            this.tbnClose.Click += this.tbnClose_Click;
            this.tbnUpdateCustom.Click += this.tbnUpdateCustom_Click;
            this.tsbDeselectAll.Click += this.tsbDeselectAll_Click;
            this.tsbSelectAll.Click += this.tsbSelectAll_Click;
            this.tsiChooseColumns.Click += this.tsiChooseColumns_Click;
            this.tsiCustomAttributeView.Click += this.tsiCustomAttributeView_Click;
            this.tsiNormalView.Click += this.tsiNormalView_Click;
            this.tsiSaveView.Click += this.tsiSaveView_Click;
            this.txtPersonalFolder.MouseHover += this.txtPersonalFolder_MouseHover;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.navBarControl1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.txttemp);
            this.Controls.Add(this.afWorkFlow);
            this.Name = "frmBulkDocumentHandling";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
