using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using Document.Properties;
using WMsg;
using System.Diagnostics.Eventing.Reader;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid;
using DevExpress.Data;

namespace Document
{
    public partial class frmDocumentWorkspace : Form, IDocumentWorkspace
    {
        /// <summary>
        /// Builds the workspace layout. gridView1 is the main view, grouped by one column and
        /// sorted newest sent date first. gridView3 is a second, read-only view on the same grid.
        /// Much layout, captions and the group summary come from resources, so edits belong there
        /// as well as here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentWorkspace));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdDocuments = new DevExpress.XtraGrid.GridControl();
            this.cmnuDocuments = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showWorkflowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmShowWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.checkInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreateTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGeneralTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReleaseTransmittal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFinalRelease = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpenWith = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpenCheckOutFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendACopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPercentage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNewReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddSingleRefDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddMultipleRefDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExistingReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReAssign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWSOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuHold = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuResume = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDAcknowledge = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDRegret = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuMarkAsUnRead = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendMail = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceMainDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDocBulkCopySpector = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDocumentOpern = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSpectorFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIDocAttachments = new System.Windows.Forms.ToolStripMenuItem();
            this.commentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.squardCheckToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuApproveStatusCodeDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateInternalResponse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateReceiptDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.updateDocumentPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTimesheet = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuExisting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCollpase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewComments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreateSpectre = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGoToProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn61 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileIcons = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riImgeIcons = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgIcons = new System.Windows.Forms.ImageList(this.components);
            this.gcAttachments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicAttachment = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gcSendTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicSentTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgActionInfo = new System.Windows.Forms.ImageList(this.components);
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdDocRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridLCSRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLifeCycleStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVersionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdColPurpose = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripPurpose = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcSentDateStr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPercentageCompleted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVendorDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcInternalApprovalStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcInternalstatusDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExternalAgencyTransmittalNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExternalAgencyTransmittalReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcApprovalStatusCodeInt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovalStatusCodeClient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcApprovalStatusDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpectedReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcCheckOutBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCheckOutOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCheckOutPC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCheckOutPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastEditedCheckedInBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLastEditedCheckedInOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPublish = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPreviousTransmittalType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentTransmittalType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPreviousTransmittalNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPreviousTransmittalReleasedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceivedBackedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentTransmittalNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCurrentTransmittalReleasedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReleasedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReleasedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCorrespondenceType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReplyRequired = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcExpectedReplyReceivedBackDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReplyExpectedFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcToBeRepliedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcActualReplyDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLetterDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIssueReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpDoc = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumn45 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn46 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn47 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn34 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColDocTrans = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageTransDoc = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlTrans = new System.Windows.Forms.ImageList(this.components);
            this.gridColumn77 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn78 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsRead = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcHasReferredDoc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdDocStatStr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMergedDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.gcPlanedDate_wf = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcItemAvailableWith = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReadUnread = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAckOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClientReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkflowTeam = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imgColumnHeader = new System.Windows.Forms.ImageList(this.components);
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.fhfghfghToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.spltMain = new System.Windows.Forms.SplitContainer();
            this.SplitGrid = new System.Windows.Forms.SplitContainer();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDocDetails = new System.Windows.Forms.Label();
            this.pnlWF = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tsFindTask = new System.Windows.Forms.ToolStrip();
            this.tsmView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmCustomViews = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPreviewOnOff = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.imgUpDown = new System.Windows.Forms.ImageList(this.components);
            this.oDocTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocuments)).BeginInit();
            this.cmnuDocuments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImgeIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicAttachment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicSentTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageTransDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltMain)).BeginInit();
            this.spltMain.Panel1.SuspendLayout();
            this.spltMain.Panel2.SuspendLayout();
            this.spltMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitGrid)).BeginInit();
            this.SplitGrid.Panel1.SuspendLayout();
            this.SplitGrid.Panel2.SuspendLayout();
            this.SplitGrid.SuspendLayout();
            this.panelProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlWF.SuspendLayout();
            this.tsFindTask.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // gridView3
            // 
            this.gridView3.DetailHeight = 600;
            this.gridView3.GridControl = this.grdDocuments;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsBehavior.KeepGroupExpandedOnSorting = false;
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
            this.gridView3.DragObjectDrop += new DevExpress.XtraGrid.Views.Base.DragObjectDropEventHandler(this.gridView3_DragObjectDrop);
            this.gridView3.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView3_RowStyle);
            this.gridView3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView3_MouseUp);
            this.gridView3.DoubleClick += new System.EventHandler(this.gridView3_DoubleClick);
            // 
            // grdDocuments
            // 
            this.grdDocuments.ContextMenuStrip = this.cmnuDocuments;
            resources.ApplyResources(this.grdDocuments, "grdDocuments");
            this.grdDocuments.MainView = this.gridView1;
            this.grdDocuments.Name = "grdDocuments";
            this.grdDocuments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.rpDoc,
            this.repositoryItemImageTransDoc,
            this.riImgeIcons,
            this.ripPurpose,
            this.riicSentTo,
            this.riicAttachment,
            this.ricStatus,
            this.repositoryItemDateEdit1,
            this.ripDateEdit,
            this.repositoryItemMemoEdit1});
            this.grdDocuments.ToolTipController = this.toolTipController;
            this.grdDocuments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView3});
            this.grdDocuments.Click += new System.EventHandler(this.grdDocuments_Click);
            this.grdDocuments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDocuments_KeyDown);
            // 
            // cmnuDocuments
            // 
            this.cmnuDocuments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.showDetailsToolStripMenuItem,
            this.showWorkflowToolStripMenuItem,
            this.tsmShowWorkflow,
            this.checkInToolStripMenuItem,
            this.checkOutToolStripMenuItem,
            this.tsmCreateTransmittal,
            this.tsmConfigure,
            this.tsmOpenWith,
            this.tsmOpenCheckOutFile,
            this.tsmSendACopy,
            this.tsmClose,
            this.tsmComplete,
            this.tsmPercentage,
            this.tsmAddReference,
            this.tsmReAssign,
            this.tsmSendToPFolder,
            this.tsmWSOptions,
            this.tsmSendMail,
            this.replaceMainDoc,
            this.copyToolStripMenuItem,
            this.tsmDocBulkCopySpector,
            this.tsmDocumentOpern,
            this.cmnuApproveStatusCodeDoc,
            this.tsmUpdateInternalResponse,
            this.tsmUpdateReceiptDetails,
            this.updateDocumentPropertiesToolStripMenuItem,
            this.tsmTimesheet,
            this.cMnuAdd,
            this.tsmExpand,
            this.tsmCollpase,
            this.tsmViewComments,
            this.tsmCreateSpectre,
            this.tsmGoToProject,
            this.toolStripSeparator1,
            this.toolStripSeparator5,
            this.toolStripSeparator6,
            this.toolStripSeparator7,
            this.toolStripSeparator8,
            this.toolStripSeparator9,
            this.toolStripSeparator10,
            this.toolStripSeparator14});
            this.cmnuDocuments.Name = "cmnuDocuments";
            resources.ApplyResources(this.cmnuDocuments, "cmnuDocuments");
            this.cmnuDocuments.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuDocuments_Opening);
            this.cmnuDocuments.Click += new System.EventHandler(this.cmnuDocuments_Click);
            // 
            // viewToolStripMenuItem
            // 
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewDocumentToolStripMenuItem1_Click);
            // 
            // showDetailsToolStripMenuItem
            // 
            resources.ApplyResources(this.showDetailsToolStripMenuItem, "showDetailsToolStripMenuItem");
            this.showDetailsToolStripMenuItem.Name = "showDetailsToolStripMenuItem";
            this.showDetailsToolStripMenuItem.Click += new System.EventHandler(this.showDetailsToolStripMenuItem_Click);
            // 
            // showWorkflowToolStripMenuItem
            // 
            resources.ApplyResources(this.showWorkflowToolStripMenuItem, "showWorkflowToolStripMenuItem");
            this.showWorkflowToolStripMenuItem.Name = "showWorkflowToolStripMenuItem";
            this.showWorkflowToolStripMenuItem.Click += new System.EventHandler(this.showWorkflowToolStripMenuItem_Click);
            // 
            // tsmShowWorkflow
            // 
            resources.ApplyResources(this.tsmShowWorkflow, "tsmShowWorkflow");
            this.tsmShowWorkflow.Name = "tsmShowWorkflow";
            this.tsmShowWorkflow.Click += new System.EventHandler(this.tsmShowWorkflow_Click);
            // 
            // checkInToolStripMenuItem
            // 
            resources.ApplyResources(this.checkInToolStripMenuItem, "checkInToolStripMenuItem");
            this.checkInToolStripMenuItem.Name = "checkInToolStripMenuItem";
            this.checkInToolStripMenuItem.Click += new System.EventHandler(this.checkInDocToolStripMenutem_Click);
            // 
            // checkOutToolStripMenuItem
            // 
            resources.ApplyResources(this.checkOutToolStripMenuItem, "checkOutToolStripMenuItem");
            this.checkOutToolStripMenuItem.Name = "checkOutToolStripMenuItem";
            this.checkOutToolStripMenuItem.Click += new System.EventHandler(this.checkOutDocToolStripMenuItem_Click);
            // 
            // tsmCreateTransmittal
            // 
            this.tsmCreateTransmittal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmGeneralTransmittal,
            this.tsmReleaseTransmittal,
            this.tsmFinalRelease});
            resources.ApplyResources(this.tsmCreateTransmittal, "tsmCreateTransmittal");
            this.tsmCreateTransmittal.Name = "tsmCreateTransmittal";
            this.tsmCreateTransmittal.Click += new System.EventHandler(this.tsmCreateTransmittal_Click);
            // 
            // tsmGeneralTransmittal
            // 
            this.tsmGeneralTransmittal.Name = "tsmGeneralTransmittal";
            resources.ApplyResources(this.tsmGeneralTransmittal, "tsmGeneralTransmittal");
            this.tsmGeneralTransmittal.Click += new System.EventHandler(this.tsmGeneralTransmittal_Click);
            // 
            // tsmReleaseTransmittal
            // 
            this.tsmReleaseTransmittal.Name = "tsmReleaseTransmittal";
            resources.ApplyResources(this.tsmReleaseTransmittal, "tsmReleaseTransmittal");
            this.tsmReleaseTransmittal.Click += new System.EventHandler(this.tsmReleaseTransmittal_Click);
            // 
            // tsmFinalRelease
            // 
            this.tsmFinalRelease.Name = "tsmFinalRelease";
            resources.ApplyResources(this.tsmFinalRelease, "tsmFinalRelease");
            this.tsmFinalRelease.Click += new System.EventHandler(this.tsmFinalRelease_Click);
            // 
            // tsmConfigure
            // 
            resources.ApplyResources(this.tsmConfigure, "tsmConfigure");
            this.tsmConfigure.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tsmConfigure.Name = "tsmConfigure";
            this.tsmConfigure.Click += new System.EventHandler(this.tsmConfigure_Click);
            // 
            // tsmOpenWith
            // 
            resources.ApplyResources(this.tsmOpenWith, "tsmOpenWith");
            this.tsmOpenWith.Name = "tsmOpenWith";
            this.tsmOpenWith.Click += new System.EventHandler(this.tsmOpenWith_Click);
            // 
            // tsmOpenCheckOutFile
            // 
            resources.ApplyResources(this.tsmOpenCheckOutFile, "tsmOpenCheckOutFile");
            this.tsmOpenCheckOutFile.Name = "tsmOpenCheckOutFile";
            this.tsmOpenCheckOutFile.Click += new System.EventHandler(this.tsmOpenCheckOutFile_Click);
            // 
            // tsmSendACopy
            // 
            resources.ApplyResources(this.tsmSendACopy, "tsmSendACopy");
            this.tsmSendACopy.Name = "tsmSendACopy";
            this.tsmSendACopy.Click += new System.EventHandler(this.tsmSendACopy_Click);
            // 
            // tsmClose
            // 
            resources.ApplyResources(this.tsmClose, "tsmClose");
            this.tsmClose.Name = "tsmClose";
            this.tsmClose.Click += new System.EventHandler(this.tsmClose_Click);
            // 
            // tsmComplete
            // 
            resources.ApplyResources(this.tsmComplete, "tsmComplete");
            this.tsmComplete.Name = "tsmComplete";
            this.tsmComplete.Click += new System.EventHandler(this.tsmComplete_Click);
            // 
            // tsmPercentage
            // 
            resources.ApplyResources(this.tsmPercentage, "tsmPercentage");
            this.tsmPercentage.Name = "tsmPercentage";
            this.tsmPercentage.Click += new System.EventHandler(this.tsmPercentage_Click);
            // 
            // tsmAddReference
            // 
            this.tsmAddReference.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNewReference,
            this.tsmExistingReference});
            this.tsmAddReference.Image = global::Document.Properties.Resources.DISK04;
            this.tsmAddReference.Name = "tsmAddReference";
            resources.ApplyResources(this.tsmAddReference, "tsmAddReference");
            // 
            // tsmNewReference
            // 
            this.tsmNewReference.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddSingleRefDoc,
            this.tsmAddMultipleRefDoc});
            this.tsmNewReference.Name = "tsmNewReference";
            resources.ApplyResources(this.tsmNewReference, "tsmNewReference");
            // 
            // tsmAddSingleRefDoc
            // 
            this.tsmAddSingleRefDoc.Name = "tsmAddSingleRefDoc";
            resources.ApplyResources(this.tsmAddSingleRefDoc, "tsmAddSingleRefDoc");
            this.tsmAddSingleRefDoc.Click += new System.EventHandler(this.tsmAddSingleRefDoc_Click);
            // 
            // tsmAddMultipleRefDoc
            // 
            this.tsmAddMultipleRefDoc.Name = "tsmAddMultipleRefDoc";
            resources.ApplyResources(this.tsmAddMultipleRefDoc, "tsmAddMultipleRefDoc");
            this.tsmAddMultipleRefDoc.Click += new System.EventHandler(this.tsmAddMultipleRefDoc_Click);
            // 
            // tsmExistingReference
            // 
            this.tsmExistingReference.Name = "tsmExistingReference";
            resources.ApplyResources(this.tsmExistingReference, "tsmExistingReference");
            this.tsmExistingReference.Click += new System.EventHandler(this.tsmExistingReference_Click);
            // 
            // tsmReAssign
            // 
            resources.ApplyResources(this.tsmReAssign, "tsmReAssign");
            this.tsmReAssign.Name = "tsmReAssign";
            this.tsmReAssign.Click += new System.EventHandler(this.tsmReAssign_Click);
            // 
            // tsmSendToPFolder
            // 
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // tsmWSOptions
            // 
            this.tsmWSOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmnuHold,
            this.cmnuResume,
            this.tsmDAcknowledge,
            this.tsmDRegret,
            this.cMnuMarkAsUnRead,
            this.cMnuMarkAsRead});
            this.tsmWSOptions.Name = "tsmWSOptions";
            resources.ApplyResources(this.tsmWSOptions, "tsmWSOptions");
            // 
            // cmnuHold
            // 
            resources.ApplyResources(this.cmnuHold, "cmnuHold");
            this.cmnuHold.Name = "cmnuHold";
            this.cmnuHold.Click += new System.EventHandler(this.cmnuHold_Click);
            // 
            // cmnuResume
            // 
            resources.ApplyResources(this.cmnuResume, "cmnuResume");
            this.cmnuResume.Name = "cmnuResume";
            this.cmnuResume.Click += new System.EventHandler(this.cmnuResume_Click);
            // 
            // tsmDAcknowledge
            // 
            resources.ApplyResources(this.tsmDAcknowledge, "tsmDAcknowledge");
            this.tsmDAcknowledge.Name = "tsmDAcknowledge";
            this.tsmDAcknowledge.Click += new System.EventHandler(this.tsmDAcknowledge_Click);
            // 
            // tsmDRegret
            // 
            resources.ApplyResources(this.tsmDRegret, "tsmDRegret");
            this.tsmDRegret.Name = "tsmDRegret";
            this.tsmDRegret.Click += new System.EventHandler(this.tsmDRegret_Click);
            // 
            // cMnuMarkAsUnRead
            // 
            resources.ApplyResources(this.cMnuMarkAsUnRead, "cMnuMarkAsUnRead");
            this.cMnuMarkAsUnRead.Name = "cMnuMarkAsUnRead";
            this.cMnuMarkAsUnRead.Click += new System.EventHandler(this.cMnuMarkAsUnRead_Click_1);
            // 
            // cMnuMarkAsRead
            // 
            resources.ApplyResources(this.cMnuMarkAsRead, "cMnuMarkAsRead");
            this.cMnuMarkAsRead.Name = "cMnuMarkAsRead";
            this.cMnuMarkAsRead.Click += new System.EventHandler(this.cMnuMarkAsRead_Click_1);
            // 
            // tsmSendMail
            // 
            resources.ApplyResources(this.tsmSendMail, "tsmSendMail");
            this.tsmSendMail.Name = "tsmSendMail";
            this.tsmSendMail.Click += new System.EventHandler(this.tsmSendMail_Click);
            // 
            // replaceMainDoc
            // 
            resources.ApplyResources(this.replaceMainDoc, "replaceMainDoc");
            this.replaceMainDoc.Name = "replaceMainDoc";
            this.replaceMainDoc.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyDocumentToolStripMenuItem_Click);
            // 
            // tsmDocBulkCopySpector
            // 
            resources.ApplyResources(this.tsmDocBulkCopySpector, "tsmDocBulkCopySpector");
            this.tsmDocBulkCopySpector.Name = "tsmDocBulkCopySpector";
            this.tsmDocBulkCopySpector.Click += new System.EventHandler(this.tsmDocBulkCopySpector_Click);
            // 
            // tsmDocumentOpern
            // 
            this.tsmDocumentOpern.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSpectorFile,
            this.tsmIDocAttachments,
            this.commentsToolStripMenuItem,
            this.markupsToolStripMenuItem,
            this.squardCheckToolStripMenuItem});
            this.tsmDocumentOpern.Name = "tsmDocumentOpern";
            resources.ApplyResources(this.tsmDocumentOpern, "tsmDocumentOpern");
            // 
            // tsmSpectorFile
            // 
            resources.ApplyResources(this.tsmSpectorFile, "tsmSpectorFile");
            this.tsmSpectorFile.Name = "tsmSpectorFile";
            this.tsmSpectorFile.Click += new System.EventHandler(this.tsmSpectorFile_Click);
            // 
            // tsmIDocAttachments
            // 
            resources.ApplyResources(this.tsmIDocAttachments, "tsmIDocAttachments");
            this.tsmIDocAttachments.Name = "tsmIDocAttachments";
            this.tsmIDocAttachments.Click += new System.EventHandler(this.tsmIDocAttachments_Click);
            // 
            // commentsToolStripMenuItem
            // 
            resources.ApplyResources(this.commentsToolStripMenuItem, "commentsToolStripMenuItem");
            this.commentsToolStripMenuItem.Name = "commentsToolStripMenuItem";
            this.commentsToolStripMenuItem.Click += new System.EventHandler(this.commentsToolStripMenuItem_Click);
            // 
            // markupsToolStripMenuItem
            // 
            resources.ApplyResources(this.markupsToolStripMenuItem, "markupsToolStripMenuItem");
            this.markupsToolStripMenuItem.Name = "markupsToolStripMenuItem";
            this.markupsToolStripMenuItem.Click += new System.EventHandler(this.markupsToolStripMenuItem_Click);
            // 
            // squardCheckToolStripMenuItem
            // 
            resources.ApplyResources(this.squardCheckToolStripMenuItem, "squardCheckToolStripMenuItem");
            this.squardCheckToolStripMenuItem.Name = "squardCheckToolStripMenuItem";
            this.squardCheckToolStripMenuItem.Click += new System.EventHandler(this.squardCheckToolStripMenuItem_Click);
            // 
            // cmnuApproveStatusCodeDoc
            // 
            resources.ApplyResources(this.cmnuApproveStatusCodeDoc, "cmnuApproveStatusCodeDoc");
            this.cmnuApproveStatusCodeDoc.Name = "cmnuApproveStatusCodeDoc";
            this.cmnuApproveStatusCodeDoc.Click += new System.EventHandler(this.cmnuApproveStatusCodeDoc_Click);
            // 
            // tsmUpdateInternalResponse
            // 
            resources.ApplyResources(this.tsmUpdateInternalResponse, "tsmUpdateInternalResponse");
            this.tsmUpdateInternalResponse.Name = "tsmUpdateInternalResponse";
            this.tsmUpdateInternalResponse.Click += new System.EventHandler(this.tsmUpdateInternalResponse_Click);
            // 
            // tsmUpdateReceiptDetails
            // 
            resources.ApplyResources(this.tsmUpdateReceiptDetails, "tsmUpdateReceiptDetails");
            this.tsmUpdateReceiptDetails.Name = "tsmUpdateReceiptDetails";
            this.tsmUpdateReceiptDetails.Click += new System.EventHandler(this.tsmUpdateReceiptDetails_Click);
            // 
            // updateDocumentPropertiesToolStripMenuItem
            // 
            resources.ApplyResources(this.updateDocumentPropertiesToolStripMenuItem, "updateDocumentPropertiesToolStripMenuItem");
            this.updateDocumentPropertiesToolStripMenuItem.Name = "updateDocumentPropertiesToolStripMenuItem";
            this.updateDocumentPropertiesToolStripMenuItem.Click += new System.EventHandler(this.updateDocumentPropertiesToolStripMenuItem_Click);
            // 
            // tsmTimesheet
            // 
            resources.ApplyResources(this.tsmTimesheet, "tsmTimesheet");
            this.tsmTimesheet.Name = "tsmTimesheet";
            this.tsmTimesheet.Click += new System.EventHandler(this.tsmTimesheet_Click);
            // 
            // cMnuAdd
            // 
            this.cMnuAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMnuNew,
            this.cMnuExisting});
            this.cMnuAdd.Name = "cMnuAdd";
            resources.ApplyResources(this.cMnuAdd, "cMnuAdd");
            // 
            // cMnuNew
            // 
            resources.ApplyResources(this.cMnuNew, "cMnuNew");
            this.cMnuNew.Name = "cMnuNew";
            this.cMnuNew.Click += new System.EventHandler(this.cMnuNew_Click);
            // 
            // cMnuExisting
            // 
            resources.ApplyResources(this.cMnuExisting, "cMnuExisting");
            this.cMnuExisting.Name = "cMnuExisting";
            this.cMnuExisting.Click += new System.EventHandler(this.cMnuExisting_Click);
            // 
            // tsmExpand
            // 
            resources.ApplyResources(this.tsmExpand, "tsmExpand");
            this.tsmExpand.Name = "tsmExpand";
            this.tsmExpand.Click += new System.EventHandler(this.tsmExpand_Click);
            // 
            // tsmCollpase
            // 
            resources.ApplyResources(this.tsmCollpase, "tsmCollpase");
            this.tsmCollpase.Name = "tsmCollpase";
            this.tsmCollpase.Click += new System.EventHandler(this.tsmCollpase_Click);
            // 
            // tsmViewComments
            // 
            this.tsmViewComments.Image = global::Document.Properties.Resources.comment1;
            this.tsmViewComments.Name = "tsmViewComments";
            resources.ApplyResources(this.tsmViewComments, "tsmViewComments");
            this.tsmViewComments.Click += new System.EventHandler(this.tsmViewComments_Click);
            // 
            // tsmCreateSpectre
            // 
            this.tsmCreateSpectre.Image = global::Document.Properties.Resources.Adobe_PDF_Document_icon16x161;
            this.tsmCreateSpectre.Name = "tsmCreateSpectre";
            resources.ApplyResources(this.tsmCreateSpectre, "tsmCreateSpectre");
            this.tsmCreateSpectre.Click += new System.EventHandler(this.tsmCreateSpectre_Click);
            // 
            // tsmGoToProject
            // 
            this.tsmGoToProject.Name = "tsmGoToProject";
            resources.ApplyResources(this.tsmGoToProject, "tsmGoToProject");
            this.tsmGoToProject.Click += new System.EventHandler(this.tsmGoToProject_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn61,
            this.gcFileIcons,
            this.gcAttachments,
            this.gcSendTo,
            this.gridColumn10,
            this.gridColumn11,
            this.grdDocRevNo,
            this.gridLCSRevNo,
            this.gcLifeCycleStatus,
            this.gcVersionNumber,
            this.gcDocumentGenealogy,
            this.grdColPurpose,
            this.gcSentDateStr,
            this.gridColumn13,
            this.gcUserName,
            this.gcOrderNo,
            this.gcOrderName,
            this.gcSheetNumber,
            this.gcSheetSize,
            this.gcPercentageCompleted,
            this.gcFileName,
            this.gcFileType,
            this.gcStage,
            this.gcClientDocumentNumber,
            this.gcVendorDocumentNumber,
            this.gcInternalApprovalStatusCode,
            this.gcInternalstatusDescription,
            this.gcExternalAgencyTransmittalNumber,
            this.gcExternalAgencyTransmittalReceiptDate,
            this.gcApprovalStatusCodeInt,
            this.gcApprovalStatusCodeClient,
            this.gcApprovalStatusDescription,
            this.gcExpectedReceiptDate,
            this.gcDocumentStatus,
            this.gcCheckOutBy,
            this.gcCheckOutOn,
            this.gcCheckOutPC,
            this.gcCheckOutPath,
            this.gcLastEditedCheckedInBy,
            this.gcLastEditedCheckedInOn,
            this.gcPublish,
            this.gcCreatedBy,
            this.gcCreatedOn,
            this.gcPreviousTransmittalType,
            this.gcCurrentTransmittalType,
            this.gcPreviousTransmittalNumber,
            this.gcPreviousTransmittalReleasedDate,
            this.gcReceivedBackedOn,
            this.gcCurrentTransmittalNumber,
            this.gcCurrentTransmittalReleasedDate,
            this.gcReleasedOn,
            this.gcReleasedBy,
            this.gcCorrespondenceType,
            this.gcReplyRequired,
            this.gcExpectedReplyReceivedBackDate,
            this.gcReplyExpectedFrom,
            this.gcToBeRepliedBy,
            this.gcActualReplyDate,
            this.gcLetterDate,
            this.gcIssueReceiptDate,
            this.gridColumn9,
            this.gridColumn45,
            this.gridColumn46,
            this.gridColumn47,
            this.gridColumn34,
            this.gridColDocTrans,
            this.gridColumn77,
            this.gridColumn78,
            this.gcIsRead,
            this.gcOrderId,
            this.gcHasReferredDoc,
            this.grdDocStatStr,
            this.gcRoutingComments,
            this.gcOperation,
            this.gcMergedDetails,
            this.gcPlanedDate_wf,
            this.gcItemAvailableWith,
            this.gcReadUnread,
            this.gcAckOn,
            this.gcClientReferenceNumber,
            this.gcWorkflowTeam});
            this.gridView1.GridControl = this.grdDocuments;
            this.gridView1.GroupCount = 1;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary"))), resources.GetString("gridView1.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView1.GroupSummary2"))), resources.GetString("gridView1.GroupSummary3"))});
            this.gridView1.Images = this.imgColumnHeader;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowVertLines = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSentDateStr, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridView1.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView1_CustomDrawGroupRow);
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            this.gridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            this.gridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseMove);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // gridColumn61
            // 
            resources.ApplyResources(this.gridColumn61, "gridColumn61");
            this.gridColumn61.FieldName = "SL_NO";
            this.gridColumn61.Name = "gridColumn61";
            this.gridColumn61.OptionsColumn.AllowEdit = false;
            this.gridColumn61.OptionsColumn.AllowMove = false;
            this.gridColumn61.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn61.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcFileIcons
            // 
            resources.ApplyResources(this.gcFileIcons, "gcFileIcons");
            this.gcFileIcons.ColumnEdit = this.riImgeIcons;
            this.gcFileIcons.FieldName = "FILE_ICONS";
            this.gcFileIcons.MaxWidth = 33;
            this.gcFileIcons.Name = "gcFileIcons";
            this.gcFileIcons.OptionsColumn.AllowEdit = false;
            this.gcFileIcons.OptionsColumn.AllowFocus = false;
            this.gcFileIcons.OptionsColumn.AllowMove = false;
            this.gcFileIcons.OptionsColumn.ShowCaption = false;
            this.gcFileIcons.OptionsFilter.AllowAutoFilter = false;
            this.gcFileIcons.OptionsFilter.AllowFilter = false;
            // 
            // riImgeIcons
            // 
            resources.ApplyResources(this.riImgeIcons, "riImgeIcons");
            this.riImgeIcons.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riImgeIcons.Buttons"))))});
            this.riImgeIcons.Name = "riImgeIcons";
            this.riImgeIcons.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.riImgeIcons.SmallImages = this.imgIcons;
            // 
            // imgIcons
            // 
            this.imgIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgIcons, "imgIcons");
            this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gcAttachments
            // 
            this.gcAttachments.ColumnEdit = this.riicAttachment;
            this.gcAttachments.FieldName = "HAS_FILES_ATTACHED";
            resources.ApplyResources(this.gcAttachments, "gcAttachments");
            this.gcAttachments.MaxWidth = 33;
            this.gcAttachments.Name = "gcAttachments";
            this.gcAttachments.OptionsColumn.AllowEdit = false;
            this.gcAttachments.OptionsColumn.AllowFocus = false;
            this.gcAttachments.OptionsColumn.AllowMove = false;
            this.gcAttachments.OptionsColumn.ShowCaption = false;
            this.gcAttachments.OptionsColumn.ShowInCustomizationForm = false;
            this.gcAttachments.OptionsFilter.AllowAutoFilter = false;
            this.gcAttachments.OptionsFilter.AllowFilter = false;
            // 
            // riicAttachment
            // 
            resources.ApplyResources(this.riicAttachment, "riicAttachment");
            this.riicAttachment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicAttachment.Buttons"))))});
            this.riicAttachment.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items"), resources.GetObject("riicAttachment.Items1"), ((int)(resources.GetObject("riicAttachment.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items3"), resources.GetObject("riicAttachment.Items4"), ((int)(resources.GetObject("riicAttachment.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items6"), resources.GetObject("riicAttachment.Items7"), ((int)(resources.GetObject("riicAttachment.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items9"), resources.GetObject("riicAttachment.Items10"), ((int)(resources.GetObject("riicAttachment.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items12"), resources.GetObject("riicAttachment.Items13"), ((int)(resources.GetObject("riicAttachment.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items15"), resources.GetObject("riicAttachment.Items16"), ((int)(resources.GetObject("riicAttachment.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAttachment.Items18"), resources.GetObject("riicAttachment.Items19"), ((int)(resources.GetObject("riicAttachment.Items20"))))});
            this.riicAttachment.Name = "riicAttachment";
            this.riicAttachment.SmallImages = this.imageList1;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "check out.ico");
            this.imageList1.Images.SetKeyName(1, "folder.ico");
            this.imageList1.Images.SetKeyName(2, "tsmOptions.Image.png");
            this.imageList1.Images.SetKeyName(3, "attachment.png");
            this.imageList1.Images.SetKeyName(4, "mail-next.png");
            this.imageList1.Images.SetKeyName(5, "reference file16x16.png");
            this.imageList1.Images.SetKeyName(6, "info-icon16X16.png");
            this.imageList1.Images.SetKeyName(7, "user-info32X32.png");
            this.imageList1.Images.SetKeyName(8, "useraction 32x32.png");
            this.imageList1.Images.SetKeyName(9, "Information-icon.png");
            // 
            // gcSendTo
            // 
            resources.ApplyResources(this.gcSendTo, "gcSendTo");
            this.gcSendTo.ColumnEdit = this.riicSentTo;
            this.gcSendTo.FieldName = "SENT_TO_WS";
            this.gcSendTo.MinWidth = 16;
            this.gcSendTo.Name = "gcSendTo";
            this.gcSendTo.OptionsColumn.AllowEdit = false;
            this.gcSendTo.OptionsColumn.AllowFocus = false;
            this.gcSendTo.OptionsColumn.AllowMove = false;
            this.gcSendTo.OptionsColumn.AllowSize = false;
            this.gcSendTo.OptionsColumn.FixedWidth = true;
            this.gcSendTo.OptionsColumn.ShowInCustomizationForm = false;
            this.gcSendTo.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // riicSentTo
            // 
            resources.ApplyResources(this.riicSentTo, "riicSentTo");
            this.riicSentTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicSentTo.Buttons"))))});
            this.riicSentTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicSentTo.Items"), resources.GetObject("riicSentTo.Items1"), ((int)(resources.GetObject("riicSentTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicSentTo.Items3"), resources.GetObject("riicSentTo.Items4"), ((int)(resources.GetObject("riicSentTo.Items5"))))});
            this.riicSentTo.Name = "riicSentTo";
            this.riicSentTo.SmallImages = this.imgActionInfo;
            // 
            // imgActionInfo
            // 
            this.imgActionInfo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgActionInfo.ImageStream")));
            this.imgActionInfo.TransparentColor = System.Drawing.Color.Magenta;
            this.imgActionInfo.Images.SetKeyName(0, "");
            this.imgActionInfo.Images.SetKeyName(1, "");
            this.imgActionInfo.Images.SetKeyName(2, "");
            this.imgActionInfo.Images.SetKeyName(3, "attach.png");
            this.imgActionInfo.Images.SetKeyName(4, "Information-icon.png");
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "DOC_NO";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.AllowFocus = false;
            this.gridColumn10.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gridColumn11
            // 
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "DOC_DESCRIPTION";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // grdDocRevNo
            // 
            this.grdDocRevNo.AppearanceCell.Options.UseTextOptions = true;
            this.grdDocRevNo.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.grdDocRevNo.AppearanceHeader.Options.UseTextOptions = true;
            this.grdDocRevNo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.grdDocRevNo, "grdDocRevNo");
            this.grdDocRevNo.FieldName = "REV_NO_VALUE";
            this.grdDocRevNo.Name = "grdDocRevNo";
            this.grdDocRevNo.OptionsColumn.AllowEdit = false;
            this.grdDocRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gridLCSRevNo
            // 
            resources.ApplyResources(this.gridLCSRevNo, "gridLCSRevNo");
            this.gridLCSRevNo.FieldName = "LCS_USER_REV_NO";
            this.gridLCSRevNo.Name = "gridLCSRevNo";
            this.gridLCSRevNo.OptionsColumn.AllowEdit = false;
            this.gridLCSRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcLifeCycleStatus
            // 
            resources.ApplyResources(this.gcLifeCycleStatus, "gcLifeCycleStatus");
            this.gcLifeCycleStatus.FieldName = "STATUS_DESC";
            this.gcLifeCycleStatus.Name = "gcLifeCycleStatus";
            this.gcLifeCycleStatus.OptionsColumn.AllowEdit = false;
            this.gcLifeCycleStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcVersionNumber
            // 
            resources.ApplyResources(this.gcVersionNumber, "gcVersionNumber");
            this.gcVersionNumber.FieldName = "VERSION_NO";
            this.gcVersionNumber.Name = "gcVersionNumber";
            this.gcVersionNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcDocumentGenealogy
            // 
            resources.ApplyResources(this.gcDocumentGenealogy, "gcDocumentGenealogy");
            this.gcDocumentGenealogy.FieldName = "GENEALOGY_STRING";
            this.gcDocumentGenealogy.Name = "gcDocumentGenealogy";
            this.gcDocumentGenealogy.OptionsColumn.AllowEdit = false;
            this.gcDocumentGenealogy.OptionsColumn.AllowFocus = false;
            this.gcDocumentGenealogy.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // grdColPurpose
            // 
            resources.ApplyResources(this.grdColPurpose, "grdColPurpose");
            this.grdColPurpose.ColumnEdit = this.ripPurpose;
            this.grdColPurpose.FieldName = "REQUEST";
            this.grdColPurpose.Name = "grdColPurpose";
            this.grdColPurpose.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdColPurpose.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // ripPurpose
            // 
            resources.ApplyResources(this.ripPurpose, "ripPurpose");
            this.ripPurpose.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ripPurpose.Buttons"))))});
            this.ripPurpose.Name = "ripPurpose";
            this.ripPurpose.ReadOnly = true;
            this.ripPurpose.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.ripPurpose.ShowIcon = false;
            // 
            // gcSentDateStr
            // 
            this.gcSentDateStr.AppearanceCell.Options.UseTextOptions = true;
            this.gcSentDateStr.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcSentDateStr.AppearanceHeader.Options.UseTextOptions = true;
            this.gcSentDateStr.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcSentDateStr, "gcSentDateStr");
            this.gcSentDateStr.ColumnEdit = this.repositoryItemDateEdit1;
            this.gcSentDateStr.FieldName = "SENT_DATE";
            this.gcSentDateStr.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
            this.gcSentDateStr.Name = "gcSentDateStr";
            this.gcSentDateStr.OptionsColumn.AllowEdit = false;
            this.gcSentDateStr.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSentDateStr.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AllowFocused = false;
            resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "d";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEdit1.Mask.EditMask = resources.GetString("repositoryItemDateEdit1.Mask.EditMask");
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemDateEdit1.ShowToday = false;
            this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // gridColumn13
            // 
            this.gridColumn13.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn13.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "SENT_BY";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowEdit = false;
            // 
            // gcOrderNo
            // 
            resources.ApplyResources(this.gcOrderNo, "gcOrderNo");
            this.gcOrderNo.FieldName = "ORDER_NO";
            this.gcOrderNo.Name = "gcOrderNo";
            this.gcOrderNo.OptionsColumn.AllowEdit = false;
            // 
            // gcOrderName
            // 
            resources.ApplyResources(this.gcOrderName, "gcOrderName");
            this.gcOrderName.FieldName = "ORDER_NAME";
            this.gcOrderName.Name = "gcOrderName";
            this.gcOrderName.OptionsColumn.AllowEdit = false;
            // 
            // gcSheetNumber
            // 
            resources.ApplyResources(this.gcSheetNumber, "gcSheetNumber");
            this.gcSheetNumber.FieldName = "SHEET_NO";
            this.gcSheetNumber.Name = "gcSheetNumber";
            this.gcSheetNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcSheetSize
            // 
            resources.ApplyResources(this.gcSheetSize, "gcSheetSize");
            this.gcSheetSize.FieldName = "SHT_DESC";
            this.gcSheetSize.Name = "gcSheetSize";
            this.gcSheetSize.OptionsColumn.AllowEdit = false;
            // 
            // gcPercentageCompleted
            // 
            resources.ApplyResources(this.gcPercentageCompleted, "gcPercentageCompleted");
            this.gcPercentageCompleted.FieldName = "PERCENTAGE_COMPLETED_DOC";
            this.gcPercentageCompleted.Name = "gcPercentageCompleted";
            this.gcPercentageCompleted.OptionsColumn.AllowEdit = false;
            // 
            // gcFileName
            // 
            resources.ApplyResources(this.gcFileName, "gcFileName");
            this.gcFileName.FieldName = "ORIGINAL_F_NAME";
            this.gcFileName.Name = "gcFileName";
            this.gcFileName.OptionsColumn.AllowEdit = false;
            // 
            // gcFileType
            // 
            resources.ApplyResources(this.gcFileType, "gcFileType");
            this.gcFileType.FieldName = "FILE_TYPE";
            this.gcFileType.Name = "gcFileType";
            this.gcFileType.OptionsColumn.AllowEdit = false;
            // 
            // gcStage
            // 
            resources.ApplyResources(this.gcStage, "gcStage");
            this.gcStage.FieldName = "DISPLAY_STAGE_NAME";
            this.gcStage.Name = "gcStage";
            // 
            // gcClientDocumentNumber
            // 
            resources.ApplyResources(this.gcClientDocumentNumber, "gcClientDocumentNumber");
            this.gcClientDocumentNumber.FieldName = "CLIENT_DOC_NO";
            this.gcClientDocumentNumber.Name = "gcClientDocumentNumber";
            this.gcClientDocumentNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcVendorDocumentNumber
            // 
            resources.ApplyResources(this.gcVendorDocumentNumber, "gcVendorDocumentNumber");
            this.gcVendorDocumentNumber.FieldName = "VENDOR_DOC_NO";
            this.gcVendorDocumentNumber.Name = "gcVendorDocumentNumber";
            this.gcVendorDocumentNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcInternalApprovalStatusCode
            // 
            resources.ApplyResources(this.gcInternalApprovalStatusCode, "gcInternalApprovalStatusCode");
            this.gcInternalApprovalStatusCode.FieldName = "INT_APPR_STATUS_CODE";
            this.gcInternalApprovalStatusCode.Name = "gcInternalApprovalStatusCode";
            this.gcInternalApprovalStatusCode.OptionsColumn.AllowEdit = false;
            // 
            // gcInternalstatusDescription
            // 
            resources.ApplyResources(this.gcInternalstatusDescription, "gcInternalstatusDescription");
            this.gcInternalstatusDescription.FieldName = "INTR_STAT_DESC";
            this.gcInternalstatusDescription.Name = "gcInternalstatusDescription";
            this.gcInternalstatusDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcExternalAgencyTransmittalNumber
            // 
            resources.ApplyResources(this.gcExternalAgencyTransmittalNumber, "gcExternalAgencyTransmittalNumber");
            this.gcExternalAgencyTransmittalNumber.FieldName = "EXT_AGENCY_TRN_NO";
            this.gcExternalAgencyTransmittalNumber.Name = "gcExternalAgencyTransmittalNumber";
            this.gcExternalAgencyTransmittalNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcExternalAgencyTransmittalReceiptDate
            // 
            resources.ApplyResources(this.gcExternalAgencyTransmittalReceiptDate, "gcExternalAgencyTransmittalReceiptDate");
            this.gcExternalAgencyTransmittalReceiptDate.ColumnEdit = this.ripDateEdit;
            this.gcExternalAgencyTransmittalReceiptDate.FieldName = "EXT_AGENCY_TRN_RCPT_DATE";
            this.gcExternalAgencyTransmittalReceiptDate.Name = "gcExternalAgencyTransmittalReceiptDate";
            this.gcExternalAgencyTransmittalReceiptDate.OptionsColumn.AllowEdit = false;
            // 
            // ripDateEdit
            // 
            resources.ApplyResources(this.ripDateEdit, "ripDateEdit");
            this.ripDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ripDateEdit.Buttons"))))});
            this.ripDateEdit.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ripDateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ripDateEdit.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.ripDateEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ripDateEdit.Mask.EditMask = resources.GetString("ripDateEdit.Mask.EditMask");
            this.ripDateEdit.Name = "ripDateEdit";
            this.ripDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // gcApprovalStatusCodeInt
            // 
            resources.ApplyResources(this.gcApprovalStatusCodeInt, "gcApprovalStatusCodeInt");
            this.gcApprovalStatusCodeInt.FieldName = "APP_STAT_CODE";
            this.gcApprovalStatusCodeInt.Name = "gcApprovalStatusCodeInt";
            this.gcApprovalStatusCodeInt.OptionsColumn.AllowEdit = false;
            // 
            // gcApprovalStatusCodeClient
            // 
            resources.ApplyResources(this.gcApprovalStatusCodeClient, "gcApprovalStatusCodeClient");
            this.gcApprovalStatusCodeClient.FieldName = "CLIENT_CODE";
            this.gcApprovalStatusCodeClient.Name = "gcApprovalStatusCodeClient";
            this.gcApprovalStatusCodeClient.OptionsColumn.AllowEdit = false;
            // 
            // gcApprovalStatusDescription
            // 
            resources.ApplyResources(this.gcApprovalStatusDescription, "gcApprovalStatusDescription");
            this.gcApprovalStatusDescription.FieldName = "DESCRIPTION";
            this.gcApprovalStatusDescription.Name = "gcApprovalStatusDescription";
            this.gcApprovalStatusDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcExpectedReceiptDate
            // 
            resources.ApplyResources(this.gcExpectedReceiptDate, "gcExpectedReceiptDate");
            this.gcExpectedReceiptDate.FieldName = "EXPECTED_RCPT_DATE";
            this.gcExpectedReceiptDate.Name = "gcExpectedReceiptDate";
            this.gcExpectedReceiptDate.OptionsColumn.AllowEdit = false;
            // 
            // gcDocumentStatus
            // 
            resources.ApplyResources(this.gcDocumentStatus, "gcDocumentStatus");
            this.gcDocumentStatus.ColumnEdit = this.ricStatus;
            this.gcDocumentStatus.FieldName = "DOC_STATUS";
            this.gcDocumentStatus.Name = "gcDocumentStatus";
            this.gcDocumentStatus.OptionsColumn.AllowEdit = false;
            // 
            // ricStatus
            // 
            resources.ApplyResources(this.ricStatus, "ricStatus");
            this.ricStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricStatus.Buttons"))))});
            this.ricStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricStatus.Items"), resources.GetObject("ricStatus.Items1"), ((int)(resources.GetObject("ricStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricStatus.Items3"), resources.GetObject("ricStatus.Items4"), ((int)(resources.GetObject("ricStatus.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricStatus.Items6"), resources.GetObject("ricStatus.Items7"), ((int)(resources.GetObject("ricStatus.Items8"))))});
            this.ricStatus.Name = "ricStatus";
            // 
            // gcCheckOutBy
            // 
            resources.ApplyResources(this.gcCheckOutBy, "gcCheckOutBy");
            this.gcCheckOutBy.FieldName = "COUT_BY";
            this.gcCheckOutBy.Name = "gcCheckOutBy";
            this.gcCheckOutBy.OptionsColumn.AllowEdit = false;
            // 
            // gcCheckOutOn
            // 
            resources.ApplyResources(this.gcCheckOutOn, "gcCheckOutOn");
            this.gcCheckOutOn.FieldName = "COUT_ON";
            this.gcCheckOutOn.Name = "gcCheckOutOn";
            this.gcCheckOutOn.OptionsColumn.AllowEdit = false;
            // 
            // gcCheckOutPC
            // 
            resources.ApplyResources(this.gcCheckOutPC, "gcCheckOutPC");
            this.gcCheckOutPC.FieldName = "COUT_MCID";
            this.gcCheckOutPC.Name = "gcCheckOutPC";
            this.gcCheckOutPC.OptionsColumn.AllowEdit = false;
            // 
            // gcCheckOutPath
            // 
            resources.ApplyResources(this.gcCheckOutPath, "gcCheckOutPath");
            this.gcCheckOutPath.FieldName = "COUT_PATH";
            this.gcCheckOutPath.Name = "gcCheckOutPath";
            this.gcCheckOutPath.OptionsColumn.AllowEdit = false;
            // 
            // gcLastEditedCheckedInBy
            // 
            resources.ApplyResources(this.gcLastEditedCheckedInBy, "gcLastEditedCheckedInBy");
            this.gcLastEditedCheckedInBy.FieldName = "LAST_EDITED_BY";
            this.gcLastEditedCheckedInBy.Name = "gcLastEditedCheckedInBy";
            this.gcLastEditedCheckedInBy.OptionsColumn.AllowEdit = false;
            // 
            // gcLastEditedCheckedInOn
            // 
            resources.ApplyResources(this.gcLastEditedCheckedInOn, "gcLastEditedCheckedInOn");
            this.gcLastEditedCheckedInOn.FieldName = "LAST_EDITED_ON";
            this.gcLastEditedCheckedInOn.Name = "gcLastEditedCheckedInOn";
            this.gcLastEditedCheckedInOn.OptionsColumn.AllowEdit = false;
            // 
            // gcPublish
            // 
            resources.ApplyResources(this.gcPublish, "gcPublish");
            this.gcPublish.FieldName = "PUBLISH_TYPE_NEW";
            this.gcPublish.Name = "gcPublish";
            this.gcPublish.OptionsColumn.AllowEdit = false;
            // 
            // gcCreatedBy
            // 
            resources.ApplyResources(this.gcCreatedBy, "gcCreatedBy");
            this.gcCreatedBy.FieldName = "CREATED_BY";
            this.gcCreatedBy.Name = "gcCreatedBy";
            this.gcCreatedBy.OptionsColumn.AllowEdit = false;
            // 
            // gcCreatedOn
            // 
            resources.ApplyResources(this.gcCreatedOn, "gcCreatedOn");
            this.gcCreatedOn.FieldName = "CREATED_ON";
            this.gcCreatedOn.Name = "gcCreatedOn";
            this.gcCreatedOn.OptionsColumn.AllowEdit = false;
            // 
            // gcPreviousTransmittalType
            // 
            resources.ApplyResources(this.gcPreviousTransmittalType, "gcPreviousTransmittalType");
            this.gcPreviousTransmittalType.FieldName = "P_TRANS_TYPE_CODE";
            this.gcPreviousTransmittalType.Name = "gcPreviousTransmittalType";
            this.gcPreviousTransmittalType.OptionsColumn.AllowEdit = false;
            // 
            // gcCurrentTransmittalType
            // 
            resources.ApplyResources(this.gcCurrentTransmittalType, "gcCurrentTransmittalType");
            this.gcCurrentTransmittalType.FieldName = "C_TRANS_TYPE_CODE";
            this.gcCurrentTransmittalType.Name = "gcCurrentTransmittalType";
            this.gcCurrentTransmittalType.OptionsColumn.AllowEdit = false;
            // 
            // gcPreviousTransmittalNumber
            // 
            resources.ApplyResources(this.gcPreviousTransmittalNumber, "gcPreviousTransmittalNumber");
            this.gcPreviousTransmittalNumber.FieldName = "P_TRANS_REF_NO";
            this.gcPreviousTransmittalNumber.Name = "gcPreviousTransmittalNumber";
            this.gcPreviousTransmittalNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcPreviousTransmittalReleasedDate
            // 
            resources.ApplyResources(this.gcPreviousTransmittalReleasedDate, "gcPreviousTransmittalReleasedDate");
            this.gcPreviousTransmittalReleasedDate.FieldName = "P_RELEASED_ON";
            this.gcPreviousTransmittalReleasedDate.Name = "gcPreviousTransmittalReleasedDate";
            this.gcPreviousTransmittalReleasedDate.OptionsColumn.AllowEdit = false;
            // 
            // gcReceivedBackedOn
            // 
            resources.ApplyResources(this.gcReceivedBackedOn, "gcReceivedBackedOn");
            this.gcReceivedBackedOn.FieldName = "RECIVE_BACK_ON_STR";
            this.gcReceivedBackedOn.Name = "gcReceivedBackedOn";
            this.gcReceivedBackedOn.OptionsColumn.AllowEdit = false;
            // 
            // gcCurrentTransmittalNumber
            // 
            resources.ApplyResources(this.gcCurrentTransmittalNumber, "gcCurrentTransmittalNumber");
            this.gcCurrentTransmittalNumber.FieldName = "C_TRANS_REF_NO";
            this.gcCurrentTransmittalNumber.Name = "gcCurrentTransmittalNumber";
            this.gcCurrentTransmittalNumber.OptionsColumn.AllowEdit = false;
            // 
            // gcCurrentTransmittalReleasedDate
            // 
            resources.ApplyResources(this.gcCurrentTransmittalReleasedDate, "gcCurrentTransmittalReleasedDate");
            this.gcCurrentTransmittalReleasedDate.FieldName = "C_RELEASED_ON";
            this.gcCurrentTransmittalReleasedDate.Name = "gcCurrentTransmittalReleasedDate";
            this.gcCurrentTransmittalReleasedDate.OptionsColumn.AllowEdit = false;
            // 
            // gcReleasedOn
            // 
            resources.ApplyResources(this.gcReleasedOn, "gcReleasedOn");
            this.gcReleasedOn.FieldName = "RELEASED_ON";
            this.gcReleasedOn.Name = "gcReleasedOn";
            this.gcReleasedOn.OptionsColumn.AllowEdit = false;
            // 
            // gcReleasedBy
            // 
            resources.ApplyResources(this.gcReleasedBy, "gcReleasedBy");
            this.gcReleasedBy.FieldName = "RELEASED_BY";
            this.gcReleasedBy.Name = "gcReleasedBy";
            this.gcReleasedBy.OptionsColumn.AllowEdit = false;
            // 
            // gcCorrespondenceType
            // 
            resources.ApplyResources(this.gcCorrespondenceType, "gcCorrespondenceType");
            this.gcCorrespondenceType.FieldName = "CORRESPONDANCE_TYPE";
            this.gcCorrespondenceType.Name = "gcCorrespondenceType";
            this.gcCorrespondenceType.OptionsColumn.AllowEdit = false;
            // 
            // gcReplyRequired
            // 
            resources.ApplyResources(this.gcReplyRequired, "gcReplyRequired");
            this.gcReplyRequired.FieldName = "REPLY_REQUIRED";
            this.gcReplyRequired.Name = "gcReplyRequired";
            this.gcReplyRequired.OptionsColumn.AllowEdit = false;
            // 
            // gcExpectedReplyReceivedBackDate
            // 
            resources.ApplyResources(this.gcExpectedReplyReceivedBackDate, "gcExpectedReplyReceivedBackDate");
            this.gcExpectedReplyReceivedBackDate.FieldName = "RCV_BACK_DATE";
            this.gcExpectedReplyReceivedBackDate.Name = "gcExpectedReplyReceivedBackDate";
            this.gcExpectedReplyReceivedBackDate.OptionsColumn.AllowEdit = false;
            // 
            // gcReplyExpectedFrom
            // 
            resources.ApplyResources(this.gcReplyExpectedFrom, "gcReplyExpectedFrom");
            this.gcReplyExpectedFrom.FieldName = "REPLAY_EXPECTED_FROM";
            this.gcReplyExpectedFrom.Name = "gcReplyExpectedFrom";
            this.gcReplyExpectedFrom.OptionsColumn.AllowEdit = false;
            // 
            // gcToBeRepliedBy
            // 
            resources.ApplyResources(this.gcToBeRepliedBy, "gcToBeRepliedBy");
            this.gcToBeRepliedBy.FieldName = "TO_BE_REPLIED_BY";
            this.gcToBeRepliedBy.Name = "gcToBeRepliedBy";
            this.gcToBeRepliedBy.OptionsColumn.AllowEdit = false;
            // 
            // gcActualReplyDate
            // 
            resources.ApplyResources(this.gcActualReplyDate, "gcActualReplyDate");
            this.gcActualReplyDate.FieldName = "REPLAY_RECEIPT_DATE";
            this.gcActualReplyDate.Name = "gcActualReplyDate";
            this.gcActualReplyDate.OptionsColumn.AllowEdit = false;
            // 
            // gcLetterDate
            // 
            resources.ApplyResources(this.gcLetterDate, "gcLetterDate");
            this.gcLetterDate.FieldName = "LETTER_DATE";
            this.gcLetterDate.Name = "gcLetterDate";
            this.gcLetterDate.OptionsColumn.AllowEdit = false;
            // 
            // gcIssueReceiptDate
            // 
            resources.ApplyResources(this.gcIssueReceiptDate, "gcIssueReceiptDate");
            this.gcIssueReceiptDate.FieldName = "RECEIPT_DATE";
            this.gcIssueReceiptDate.Name = "gcIssueReceiptDate";
            this.gcIssueReceiptDate.OptionsColumn.AllowEdit = false;
            this.gcIssueReceiptDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.ColumnEdit = this.rpDoc;
            this.gridColumn9.FieldName = "COUT_STATUS";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.AllowFocus = false;
            this.gridColumn9.OptionsColumn.AllowMove = false;
            this.gridColumn9.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpDoc
            // 
            this.rpDoc.AllowFocused = false;
            resources.ApplyResources(this.rpDoc, "rpDoc");
            this.rpDoc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpDoc.Buttons"))))});
            this.rpDoc.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpDoc.Items"), resources.GetString("rpDoc.Items1"), ((int)(resources.GetObject("rpDoc.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpDoc.Items3"), resources.GetString("rpDoc.Items4"), ((int)(resources.GetObject("rpDoc.Items5"))))});
            this.rpDoc.Name = "rpDoc";
            this.rpDoc.SmallImages = this.imageList1;
            // 
            // gridColumn45
            // 
            resources.ApplyResources(this.gridColumn45, "gridColumn45");
            this.gridColumn45.FieldName = "ROUTING_ID";
            this.gridColumn45.Name = "gridColumn45";
            this.gridColumn45.OptionsColumn.AllowEdit = false;
            this.gridColumn45.OptionsColumn.AllowFocus = false;
            this.gridColumn45.OptionsColumn.AllowMove = false;
            this.gridColumn45.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn45.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn46
            // 
            resources.ApplyResources(this.gridColumn46, "gridColumn46");
            this.gridColumn46.FieldName = "ROUTING_SUB_ID";
            this.gridColumn46.Name = "gridColumn46";
            this.gridColumn46.OptionsColumn.AllowEdit = false;
            this.gridColumn46.OptionsColumn.AllowFocus = false;
            this.gridColumn46.OptionsColumn.AllowMove = false;
            this.gridColumn46.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn46.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn47
            // 
            resources.ApplyResources(this.gridColumn47, "gridColumn47");
            this.gridColumn47.FieldName = "IDOC_ID";
            this.gridColumn47.Name = "gridColumn47";
            this.gridColumn47.OptionsColumn.AllowEdit = false;
            this.gridColumn47.OptionsColumn.AllowFocus = false;
            this.gridColumn47.OptionsColumn.AllowMove = false;
            this.gridColumn47.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn47.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn34
            // 
            resources.ApplyResources(this.gridColumn34, "gridColumn34");
            this.gridColumn34.FieldName = "REV_NO";
            this.gridColumn34.Name = "gridColumn34";
            this.gridColumn34.OptionsColumn.AllowEdit = false;
            this.gridColumn34.OptionsColumn.AllowMove = false;
            this.gridColumn34.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn34.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColDocTrans
            // 
            this.gridColDocTrans.ColumnEdit = this.repositoryItemImageTransDoc;
            this.gridColDocTrans.FieldName = "IS_TRANS";
            this.gridColDocTrans.Name = "gridColDocTrans";
            this.gridColDocTrans.OptionsColumn.AllowEdit = false;
            this.gridColDocTrans.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColDocTrans.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.gridColDocTrans, "gridColDocTrans");
            // 
            // repositoryItemImageTransDoc
            // 
            resources.ApplyResources(this.repositoryItemImageTransDoc, "repositoryItemImageTransDoc");
            this.repositoryItemImageTransDoc.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageTransDoc.Buttons"))))});
            this.repositoryItemImageTransDoc.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageTransDoc.Items"), resources.GetObject("repositoryItemImageTransDoc.Items1"), ((int)(resources.GetObject("repositoryItemImageTransDoc.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageTransDoc.Items3"), resources.GetObject("repositoryItemImageTransDoc.Items4"), ((int)(resources.GetObject("repositoryItemImageTransDoc.Items5"))))});
            this.repositoryItemImageTransDoc.Name = "repositoryItemImageTransDoc";
            this.repositoryItemImageTransDoc.SmallImages = this.imlTrans;
            // 
            // imlTrans
            // 
            this.imlTrans.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTrans.ImageStream")));
            this.imlTrans.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTrans.Images.SetKeyName(0, "icons3.1.gif");
            this.imlTrans.Images.SetKeyName(1, "icons4.1.gif");
            // 
            // gridColumn77
            // 
            resources.ApplyResources(this.gridColumn77, "gridColumn77");
            this.gridColumn77.FieldName = "SEQUENCE";
            this.gridColumn77.Name = "gridColumn77";
            this.gridColumn77.OptionsColumn.AllowEdit = false;
            this.gridColumn77.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn78
            // 
            resources.ApplyResources(this.gridColumn78, "gridColumn78");
            this.gridColumn78.FieldName = "MIN_VALUE";
            this.gridColumn78.Name = "gridColumn78";
            this.gridColumn78.OptionsColumn.AllowEdit = false;
            this.gridColumn78.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIsRead
            // 
            resources.ApplyResources(this.gcIsRead, "gcIsRead");
            this.gcIsRead.FieldName = "IS_READ";
            this.gcIsRead.Name = "gcIsRead";
            this.gcIsRead.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOrderId
            // 
            resources.ApplyResources(this.gcOrderId, "gcOrderId");
            this.gcOrderId.FieldName = "ORDER_ID";
            this.gcOrderId.Name = "gcOrderId";
            this.gcOrderId.OptionsColumn.AllowEdit = false;
            this.gcOrderId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcHasReferredDoc
            // 
            this.gcHasReferredDoc.FieldName = "REFERRED_DOC_COUNT";
            this.gcHasReferredDoc.Name = "gcHasReferredDoc";
            this.gcHasReferredDoc.OptionsColumn.AllowEdit = false;
            this.gcHasReferredDoc.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.gcHasReferredDoc, "gcHasReferredDoc");
            // 
            // grdDocStatStr
            // 
            resources.ApplyResources(this.grdDocStatStr, "grdDocStatStr");
            this.grdDocStatStr.FieldName = "DOC_STATUS_STR";
            this.grdDocStatStr.Name = "grdDocStatStr";
            this.grdDocStatStr.OptionsColumn.AllowEdit = false;
            this.grdDocStatStr.OptionsColumn.AllowFocus = false;
            this.grdDocStatStr.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdDocStatStr.OptionsColumn.AllowMove = false;
            this.grdDocStatStr.OptionsColumn.ReadOnly = true;
            this.grdDocStatStr.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRoutingComments
            // 
            resources.ApplyResources(this.gcRoutingComments, "gcRoutingComments");
            this.gcRoutingComments.FieldName = "ROUTING_COMMENTS";
            this.gcRoutingComments.Name = "gcRoutingComments";
            this.gcRoutingComments.OptionsColumn.AllowEdit = false;
            // 
            // gcOperation
            // 
            resources.ApplyResources(this.gcOperation, "gcOperation");
            this.gcOperation.FieldName = "OPERATION_TYPE";
            this.gcOperation.Name = "gcOperation";
            this.gcOperation.OptionsColumn.AllowEdit = false;
            // 
            // gcMergedDetails
            // 
            resources.ApplyResources(this.gcMergedDetails, "gcMergedDetails");
            this.gcMergedDetails.ColumnEdit = this.repositoryItemMemoEdit1;
            this.gcMergedDetails.FieldName = "MERGE_MESSAGE";
            this.gcMergedDetails.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Alphabetical;
            this.gcMergedDetails.Name = "gcMergedDetails";
            this.gcMergedDetails.OptionsColumn.AllowEdit = false;
            this.gcMergedDetails.OptionsColumn.AllowFocus = false;
            this.gcMergedDetails.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // gcPlanedDate_wf
            // 
            resources.ApplyResources(this.gcPlanedDate_wf, "gcPlanedDate_wf");
            this.gcPlanedDate_wf.FieldName = "PLAN_DATE_WFRH";
            this.gcPlanedDate_wf.Name = "gcPlanedDate_wf";
            this.gcPlanedDate_wf.OptionsColumn.AllowEdit = false;
            // 
            // gcItemAvailableWith
            // 
            resources.ApplyResources(this.gcItemAvailableWith, "gcItemAvailableWith");
            this.gcItemAvailableWith.FieldName = "ITEM_AVAILABLE_WITH";
            this.gcItemAvailableWith.Name = "gcItemAvailableWith";
            this.gcItemAvailableWith.OptionsColumn.AllowEdit = false;
            // 
            // gcReadUnread
            // 
            resources.ApplyResources(this.gcReadUnread, "gcReadUnread");
            this.gcReadUnread.FieldName = "READ_UNREAD";
            this.gcReadUnread.Name = "gcReadUnread";
            this.gcReadUnread.OptionsColumn.AllowEdit = false;
            // 
            // gcAckOn
            // 
            resources.ApplyResources(this.gcAckOn, "gcAckOn");
            this.gcAckOn.FieldName = "T_ACKNOWLEDGE_ON";
            this.gcAckOn.Name = "gcAckOn";
            this.gcAckOn.OptionsColumn.AllowEdit = false;
            // 
            // gcClientReferenceNumber
            // 
            resources.ApplyResources(this.gcClientReferenceNumber, "gcClientReferenceNumber");
            this.gcClientReferenceNumber.FieldName = "CLIENT_REF";
            this.gcClientReferenceNumber.Name = "gcClientReferenceNumber";
            // 
            // gcWorkflowTeam
            // 
            resources.ApplyResources(this.gcWorkflowTeam, "gcWorkflowTeam");
            this.gcWorkflowTeam.FieldName = "WF_TEAM_NAME";
            this.gcWorkflowTeam.Name = "gcWorkflowTeam";
            this.gcWorkflowTeam.OptionsColumn.AllowEdit = false;
            // 
            // imgColumnHeader
            // 
            this.imgColumnHeader.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgColumnHeader.ImageStream")));
            this.imgColumnHeader.TransparentColor = System.Drawing.Color.Magenta;
            this.imgColumnHeader.Images.SetKeyName(0, "");
            this.imgColumnHeader.Images.SetKeyName(1, "");
            this.imgColumnHeader.Images.SetKeyName(2, "");
            this.imgColumnHeader.Images.SetKeyName(3, "");
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetString("repositoryItemImageComboBox1.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetString("repositoryItemImageComboBox1.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SmallImages = this.imageList1;
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // fhfghfghToolStripMenuItem
            // 
            this.fhfghfghToolStripMenuItem.Name = "fhfghfghToolStripMenuItem";
            resources.ApplyResources(this.fhfghfghToolStripMenuItem, "fhfghfghToolStripMenuItem");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.spltMain);
            this.panel1.Controls.Add(this.tsFindTask);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // spltMain
            // 
            resources.ApplyResources(this.spltMain, "spltMain");
            this.spltMain.Name = "spltMain";
            // 
            // spltMain.Panel1
            // 
            this.spltMain.Panel1.Controls.Add(this.SplitGrid);
            this.spltMain.Panel1.Controls.Add(this.lblDocDetails);
            this.spltMain.Panel1.SizeChanged += new System.EventHandler(this.spltMain_Panel1_SizeChanged);
            // 
            // spltMain.Panel2
            // 
            this.spltMain.Panel2.Controls.Add(this.pnlWF);
            // 
            // SplitGrid
            // 
            resources.ApplyResources(this.SplitGrid, "SplitGrid");
            this.SplitGrid.Name = "SplitGrid";
            // 
            // SplitGrid.Panel1
            // 
            this.SplitGrid.Panel1.Controls.Add(this.panelProgress);
            // 
            // SplitGrid.Panel2
            // 
            this.SplitGrid.Panel2.Controls.Add(this.grdDocuments);
            // 
            // panelProgress
            // 
            this.panelProgress.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panelProgress.Controls.Add(this.pictureBox2);
            this.panelProgress.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panelProgress, "panelProgress");
            this.panelProgress.Name = "panelProgress";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblDocDetails
            // 
            resources.ApplyResources(this.lblDocDetails, "lblDocDetails");
            this.lblDocDetails.BackColor = System.Drawing.Color.White;
            this.lblDocDetails.Name = "lblDocDetails";
            // 
            // pnlWF
            // 
            this.pnlWF.Controls.Add(this.lblMessage);
            resources.ApplyResources(this.pnlWF, "pnlWF");
            this.pnlWF.Name = "pnlWF";
            this.pnlWF.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlWF_Paint);
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // tsFindTask
            // 
            this.tsFindTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmView,
            this.tsmOptions,
            this.tsbRefresh,
            this.toolStripSeparator3,
            this.tsmPreviewOnOff,
            this.toolStripSeparator15,
            this.tsbClose,
            this.toolStripSeparator13,
            this.tsbHelp});
            resources.ApplyResources(this.tsFindTask, "tsFindTask");
            this.tsFindTask.Name = "tsFindTask";
            this.tsFindTask.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsFindTask_ItemClicked);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCustomViews,
            this.tsmChooseColumns,
            this.tsmNormal,
            this.tsmAdvancedView,
            this.toolStripSeparator11,
            this.toolStripSeparator12});
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Name = "tsmView";
            this.tsmView.DropDownOpening += new System.EventHandler(this.tsmView_DropDownOpening);
            // 
            // tsmCustomViews
            // 
            this.tsmCustomViews.Name = "tsmCustomViews";
            resources.ApplyResources(this.tsmCustomViews, "tsmCustomViews");
            this.tsmCustomViews.Click += new System.EventHandler(this.tsmCustomViews_Click);
            // 
            // tsmChooseColumns
            // 
            this.tsmChooseColumns.Name = "tsmChooseColumns";
            resources.ApplyResources(this.tsmChooseColumns, "tsmChooseColumns");
            this.tsmChooseColumns.Click += new System.EventHandler(this.tsmChooseColumns_Click);
            // 
            // tsmNormal
            // 
            resources.ApplyResources(this.tsmNormal, "tsmNormal");
            this.tsmNormal.Name = "tsmNormal";
            this.tsmNormal.Click += new System.EventHandler(this.tsmNormal_Click);
            // 
            // tsmAdvancedView
            // 
            this.tsmAdvancedView.Name = "tsmAdvancedView";
            resources.ApplyResources(this.tsmAdvancedView, "tsmAdvancedView");
            this.tsmAdvancedView.Click += new System.EventHandler(this.tsmAdvancedView_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // tsmOptions
            // 
            this.tsmOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMarkAsRead,
            this.tsmMarkAsUnread});
            resources.ApplyResources(this.tsmOptions, "tsmOptions");
            this.tsmOptions.Name = "tsmOptions";
            this.tsmOptions.DropDownOpening += new System.EventHandler(this.tsmOptions_DropDownOpening);
            // 
            // tsmMarkAsRead
            // 
            this.tsmMarkAsRead.Name = "tsmMarkAsRead";
            resources.ApplyResources(this.tsmMarkAsRead, "tsmMarkAsRead");
            this.tsmMarkAsRead.Click += new System.EventHandler(this.tsmMarkAsRead_Click_1);
            // 
            // tsmMarkAsUnread
            // 
            this.tsmMarkAsUnread.Name = "tsmMarkAsUnread";
            resources.ApplyResources(this.tsmMarkAsUnread, "tsmMarkAsUnread");
            this.tsmMarkAsUnread.Click += new System.EventHandler(this.tsmMarkAsUnread_Click_1);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = global::Document.Properties.Resources.Refresh;
            resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmPreviewOnOff
            // 
            resources.ApplyResources(this.tsmPreviewOnOff, "tsmPreviewOnOff");
            this.tsmPreviewOnOff.Name = "tsmPreviewOnOff";
            this.tsmPreviewOnOff.Click += new System.EventHandler(this.tsmPreviewOnOff_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // imgUpDown
            // 
            this.imgUpDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgUpDown.ImageStream")));
            this.imgUpDown.TransparentColor = System.Drawing.Color.Transparent;
            this.imgUpDown.Images.SetKeyName(0, "Down.BMP");
            this.imgUpDown.Images.SetKeyName(1, "UP.BMP");
            // 
            // frmDocumentWorkspace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "frmDocumentWorkspace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDocumentWorkspace_FormClosing);
            this.Load += new System.EventHandler(this.frmDocumentWorkspace_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDocumentWorkspace_KeyDown);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocuments)).EndInit();
            this.cmnuDocuments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImgeIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicAttachment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicSentTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageTransDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.spltMain.Panel1.ResumeLayout(false);
            this.spltMain.Panel1.PerformLayout();
            this.spltMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltMain)).EndInit();
            this.spltMain.ResumeLayout(false);
            this.SplitGrid.Panel1.ResumeLayout(false);
            this.SplitGrid.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitGrid)).EndInit();
            this.SplitGrid.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlWF.ResumeLayout(false);
            this.pnlWF.PerformLayout();
            this.tsFindTask.ResumeLayout(false);
            this.tsFindTask.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
