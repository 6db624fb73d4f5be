/*
 * Declares the state of a document workspace window: a Windows Forms form that implements
 * IDocumentWorkspace and holds DevExpress grid columns, navigation bar items, tool strip and
 * context menu items, data sets, counters and flags. The constructor calls InitializeComponent
 * first and then stores the document id, the Tools object and the two NavBarControl references the
 * caller passes in. Four public properties read and write private fields directly, with no checks.
 * Several other values are public fields, so other classes can change them without going through
 * any property.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;

using Shared;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Utilities;
using Workflow;


namespace Document
{
    public partial class frmDocumentWorkspace : System.Windows.Forms.Form,IDocumentWorkspace
    {
        #region Class Variables
        /// <summary>
        /// The constructor does not assign this field, so it stays null until another member sets
        /// it.
        /// </summary>
        private Nucleus_GateWay.cSecurity oNucSecurity = null;
        /// <summary>
        /// Separate from iActiveView further down; both start at 0 and changing one does not change
        /// the other.
        /// </summary>
        private int viActiveView = 0;
        private int iLoadedFor = 0;
        private int iMenuID = 0;
        private int iType = 0;
        private int iCurrentView = 0;
        private int iTotalDocs = 0;
        private NavBarControl monbCtrl;
        private NavBarControl nbcContainer;
        /// <summary>
        /// Fields with no access modifier are private in C#, so these four are as hidden as the
        /// ones marked private.
        /// </summary>
        int iCalledForRcpt = 0;
        int iObjectID = 0;
        int iRoutingID = 0;
        bool bFromView = false;
        private int iAsyncCallCount = 0;
        /// <summary>
        /// Created by its initializer before the constructor body runs, so other classes can read
        /// this public data set at any time; it starts with no tables.
        /// </summary>
        public DataSet oDsDocWKSpace = new DataSet();
        /// <summary>
        /// The form starts with this flag set to true and the counter on the line above at zero.
        /// </summary>
        private bool bIsASncCallCompleted = true;
        /// <summary>
        /// Fixed at two elements, both null until assigned; an index other than 0 or 1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string[] sTsqlCopy = new string[2];
        public object[] objCmnu = null;
        private int iReloadData = 0;
        public NavBarGroup monbgDetail;
        private int rwhndLFocused = 0;
        private DevExpress.XtraNavBar.NavBarGroup monbgTW;
        private int iCanShow = 0;
        private int iViewFileId = 0;
        private int iIsWFPane = 0;
        private WSecurity.CSecurity oCsecurity = null;
        private bool bSecurity = false;
        private bool bShift = false;
        private Shared.Tools oTools = null;
        /// <summary>
        /// Unlike oDsDocWKSpace, this public data set starts as null, so reading its Tables before
        /// something assigns it throws NullReferenceException.
        /// </summary>
        public DataSet oDsDocuments = null;
        /// <summary>
        /// Starts at -1, and the constructor always replaces it with viDocId after
        /// InitializeComponent returns.
        /// </summary>
        private int iDocId = -1;
        private int iWSPreview = -1;        
        private bool bTrnsDetPresent = false;
        private DataSet oDsDocListSearch = new DataSet();
        private DataSet oDsSearch_WorkSpace = new DataSet();
        private string sProjectid = string.Empty;
        private string sPrevSearchWord = string.Empty;
        private string sPrevSearchKey = string.Empty;
        private Image oBullet;
        private int iActiveView = 0;
        private bool bSend = false;
        private bool bIsCloseRoute = false;
        public frmBulkDocumentUpdate oEditMultipleDocument = null;
        private Image oBlankImage = null;
        private int iSend = 0;
        /// <summary>
        /// None of these navigation bar items has an initializer, and the constructor does not
        /// assign them, so each is null until some member sets it.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem monbiRoute;
        private DevExpress.XtraNavBar.NavBarItem monbiRouteAll;
        private DevExpress.XtraNavBar.NavBarItem monbiAcknowledge;
        private DevExpress.XtraNavBar.NavBarItem monbiRegret;
        private DevExpress.XtraNavBar.NavBarItem monbiShowDetails;
        private DevExpress.XtraNavBar.NavBarItem monbiSendToPFolder;
        private DevExpress.XtraNavBar.NavBarItem monbiAttachment;
        private DevExpress.XtraNavBar.NavBarItem monbiMarkup;
        private DevExpress.XtraNavBar.NavBarItem monbiCopySpector;
        private DevExpress.XtraNavBar.NavBarItem monbiSpectorFile;
        private DevExpress.XtraNavBar.NavBarItem monbiCommentFile;
        private DevExpress.XtraNavBar.NavBarItem monbiSquadCheckFile;
        private DevExpress.XtraNavBar.NavBarItem monbiUpdateAppCode;
        private DevExpress.XtraNavBar.NavBarItem monbiCheckOut;
        private DevExpress.XtraNavBar.NavBarItem monbiCheckIn;
        private DevExpress.XtraNavBar.NavBarItem monbiReplace;
        private DevExpress.XtraNavBar.NavBarItem monbiCopy;
        private DevExpress.XtraNavBar.NavBarItem monbiView;
        private DevExpress.XtraNavBar.NavBarItem monbiOpenWith;
        private DevExpress.XtraNavBar.NavBarItem monbiUpdateReceiptDetails;
        private DevExpress.XtraNavBar.NavBarItem monbiUpdateDocProperties;
        private DevExpress.XtraNavBar.NavBarItem monbiLegends;
        private DevExpress.XtraNavBar.NavBarItem monbiAddReplyNew;
        private DevExpress.XtraNavBar.NavBarItem monbiAddReplyExisting;
        private DevExpress.XtraNavBar.NavBarItem monbiShowWFDoc;
        private DevExpress.XtraNavBar.NavBarItem monbiSendACopy;
        private DevExpress.XtraNavBar.NavBarItem monbiHold;
        private DevExpress.XtraNavBar.NavBarItem monbiResume;
        private DevExpress.XtraNavBar.NavBarItem monbiExplandAll;
        private DevExpress.XtraNavBar.NavBarItem monbiCollapseAll;
        private DevExpress.XtraNavBar.NavBarItem monbiTimesheetdoc;        
        private DevExpress.XtraNavBar.NavBarItem monbiClose;
        private DevExpress.XtraNavBar.NavBarItem monbiPerentage;
        private DevExpress.XtraNavBar.NavBarItem monbiReAssign;
        private DevExpress.XtraNavBar.NavBarItem monbiComplete;
        private System.Windows.Forms.Label lbTotalTask;
        private Label lblSelectedView;
        private DevExpress.XtraNavBar.NavBarItem monbiSendMail;
        private DevExpress.XtraNavBar.NavBarItem monbiOpenCheckoutDoc;
        private DevExpress.XtraNavBar.NavBarItem monbiInternalResponse;
        /// <summary>
        /// Plain pass-through to iSelectedFolderId, which starts at -1; any int is accepted,
        /// including negative values.
        /// </summary>
        public int SelectedFolderId
        {
            get
            {
                return iSelectedFolderId;
            }
            set
            {
                iSelectedFolderId = value;
            }
        }
        /// <summary>
        /// Reads and writes bOnLoad, which starts as false; setting it has no other effect here.
        /// </summary>
        public bool OnLoad
        {
            get
            {
                return bOnLoad;
            }
            set
            {
                bOnLoad = value;
            }
        }

        /// <summary>
        /// Pass-through to iNewFolderId, which starts at -1; no range check is made on set.
        /// </summary>
        public int NewFolderId
        {
            get
            {
                return iNewFolderId;
            }
            set
            {
                iNewFolderId = value;
            }
        }
        /// <summary>
        /// Pass-through to iDisplayWorkflowPane, which starts at 0; any int value is stored as
        /// given.
        /// </summary>
        public int DisplayWorkflowPane
        {
            get
            {
                return iDisplayWorkflowPane;
            }
            set
            {
                iDisplayWorkflowPane = value;
            }
        }
        private DataSet oDsDocSearch = new DataSet();
        private int iAdvancedView = 0;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn;
        /// <summary>
        /// Starts as null, so adding columns needs a new list to be assigned first, or Add throws
        /// NullReferenceException.
        /// </summary>
        private List<DevExpress.XtraGrid.Columns.GridColumn> grdlstcl = null;
        private string sWhereCondition = string.Empty;
        private frmSaveView oSaveView = null;
        /// <summary>
        /// A second GridViewRefreshHelper field, gridViewRefreshHelper, is declared separately
        /// below; the two start as null and are independent.
        /// </summary>
        private GridViewRefreshHelper oGridFocusedRow = null;
        private frmWorkspacePreview ofWFPreview = null;
        /// <summary>
        /// Starts at FAIL, so the field reports failure until some member assigns another return
        /// code.
        /// </summary>
        private NucleusEnumerators.ReturnCode_Nucleus eSuccess = NucleusEnumerators.ReturnCode_Nucleus.FAIL;
        /// <summary>
        /// Built by its field initializer, so this repository item already exists when the
        /// constructor calls InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riCommaSeperatedNumericValue = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        /// <summary>
        /// Public and starts at -2, a different sentinel from the -1 used by the folder and
        /// document id fields in this class.
        /// </summary>
        public int iWsOrderId = -2;
        public string sWsOrderNo = string.Empty;
        public System.Data.DataSet oDsSelectedDocs = null;
        /// <summary>
        /// Public and starts at -1; other classes can read or overwrite it directly.
        /// </summary>
        public int iInitialCount = -1;
        public bool bTimerTickedWhenNotActive = false;
        /// <summary>
        /// Int32 is the same type as int; the field starts at -1.
        /// </summary>
        private Int32 iSingleRowHandle = -1;
        /// <summary>
        /// Public split distance that starts at 320 and can be changed by other classes without any
        /// check.
        /// </summary>
        public int iSpltDistance = 320;
        /// <summary>
        /// These six strings start empty rather than null, so calling string members on them is
        /// valid before they are assigned.
        /// </summary>
        private string sMainPage = string.Empty;
        private string sSubPage = string.Empty;
        private string sSpliterDis = string.Empty;
        private string sNavBarStatus = string.Empty;
        private string sWFZoom = string.Empty;
        private string sInternalSpliterDistance = string.Empty;
        /// <summary>
        /// Backing field for OnLoad; declaring it after the property is valid in C#, since member
        /// order does not affect visibility.
        /// </summary>
        private bool bOnLoad = false;
        private DataSet oDsCustomChar = new DataSet();        
        /// <summary>
        /// No initializer, so this array is null until assigned; reading its Length before that
        /// throws NullReferenceException.
        /// </summary>
        private int[] rwhndLSelected;
        private MouseEventArgs oMEA;
        private GridHitInfo downHitInfo = null;
        /// <summary>
        /// Backing fields for SelectedFolderId, NewFolderId and DisplayWorkflowPane; their
        /// initializers run before the constructor body, so the properties return -1, -1 and 0
        /// until set.
        /// </summary>
        private int iSelectedFolderId = -1;
        private int iNewFolderId = -1;
        private int iDisplayWorkflowPane = 0;
        /// <summary>
        /// Independent of oGridFocusedRow above; both start as null.
        /// </summary>
        private GridViewRefreshHelper gridViewRefreshHelper = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip tsFindTask;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imlTrans;
        private DevExpress.XtraGrid.GridControl grdDocuments;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn61;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn grdDocRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridLCSRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcSentDateStr;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn45;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn46;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn47;
        private DevExpress.XtraGrid.Columns.GridColumn grdColPurpose;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn34;
        private DevExpress.XtraGrid.Columns.GridColumn gridColDocTrans;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageTransDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn77;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn78;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private ToolStripDropDownButton tsmView;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderId;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderName;
        private ContextMenuStrip cmnuDocuments;
        private ToolStripMenuItem showWorkflowToolStripMenuItem;
        private ToolStripMenuItem tsmDAcknowledge;
        private ToolStripMenuItem tsmDRegret;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmIDocAttachments;
        private ToolStripMenuItem markupsToolStripMenuItem;
        private ToolStripMenuItem commentsToolStripMenuItem;
        private ToolStripMenuItem squardCheckToolStripMenuItem;
        private ToolStripMenuItem tsmDocBulkCopySpector;
        private ToolStripMenuItem tsmSpectorFile;
        private ToolStripMenuItem tsmTimesheet;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem showDetailsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem checkInToolStripMenuItem;
        private ToolStripMenuItem checkOutToolStripMenuItem;
        private ToolStripMenuItem replaceMainDoc;
        private ToolStripMenuItem cmnuApproveStatusCodeDoc;
        private DevExpress.Utils.ToolTipController toolTipController;
        private ToolStripMenuItem tsmCustomViews;
        private ToolStripMenuItem tsmChooseColumns;
        private ToolStripMenuItem tsmNormal;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbClose;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riImgeIcons;
        private ImageList imgIcons;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileIcons;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentGenealogy;
        private ToolStripMenuItem tsmUpdateReceiptDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit ripPurpose;
        private DevExpress.XtraGrid.Columns.GridColumn gcAttachments;
        private DevExpress.XtraGrid.Columns.GridColumn gcSendTo;
        private DevExpress.XtraGrid.Columns.GridColumn gcLifeCycleStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcVersionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetSize;
        private DevExpress.XtraGrid.Columns.GridColumn gcPercentageCompleted;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileType;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcVendorDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalApprovalStatusCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcInternalstatusDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcExternalAgencyTransmittalNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcExternalAgencyTransmittalReceiptDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovalStatusCodeInt;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovalStatusCodeClient;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovalStatusDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpectedReceiptDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckOutBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckOutOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckOutPC;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckOutPath;
        private DevExpress.XtraGrid.Columns.GridColumn gcLastEditedCheckedInBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcLastEditedCheckedInOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcPublish;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcReleasedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcReleasedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCorrespondenceType;
        private DevExpress.XtraGrid.Columns.GridColumn gcReplyRequired;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpectedReplyReceivedBackDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcReplyExpectedFrom;
        private DevExpress.XtraGrid.Columns.GridColumn gcToBeRepliedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcActualReplyDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcLetterDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcIssueReceiptDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicSentTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicAttachment;
        private DevExpress.XtraGrid.Columns.GridColumn gcPreviousTransmittalNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcPreviousTransmittalReleasedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcReceivedBackedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentTransmittalNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentTransmittalReleasedDate;
        private ToolStripMenuItem tsmAdvancedView;
        private ToolStripDropDownButton tsmOptions;
        private ToolStripMenuItem tsmMarkAsRead;
        private ToolStripMenuItem tsmMarkAsUnread;
        private DevExpress.XtraGrid.Columns.GridColumn gcIsRead;
        private ToolStripMenuItem cMnuMarkAsRead;
        private ToolStripMenuItem cMnuMarkAsUnRead;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem updateDocumentPropertiesToolStripMenuItem;
        private DevExpress.XtraGrid.Columns.GridColumn gcHasReferredDoc;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricStatus;
        /// <summary>
        /// Starts as false; no member shown here changes it.
        /// </summary>
        private bool bReduced = false;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn grdDocStatStr;
        private ToolStripMenuItem tsmSendACopy;
        private ToolStripMenuItem cMnuAdd;
        private ToolStripMenuItem cMnuNew;
        private ToolStripMenuItem cMnuExisting;
        private ToolStripMenuItem tsmCreateTransmittal;
        private ToolStripMenuItem tsmGeneralTransmittal;
        private ToolStripMenuItem tsmReleaseTransmittal;
        private ToolStripMenuItem tsmFinalRelease;
        private ToolStripMenuItem tsmShowWorkflow;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoutingComments;
        private ToolStripMenuItem tsmOpenWith;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem cmnuHold;
        private ToolStripMenuItem cmnuResume;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit ripDateEdit;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripButton tsbHelp;
        private DevExpress.XtraGrid.Columns.GridColumn gcStage;
        /// <summary>
        /// Two public int fields declared in one statement, both starting at 0.
        /// </summary>
        public int iNoraml = 0, iConfureIndex = 0;
        private SplitContainer spltMain;
        private ToolStripContainer toolStripContainer1;
        private ImageList imgUpDown;
        private Label lblDocDetails;
        private Panel pnlWF;
        private Label lblMessage;
        private DevExpress.XtraGrid.Columns.GridColumn gcOperation;
        private DevExpress.XtraGrid.Columns.GridColumn gcMergedDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        /// <summary>
        /// Public and starts at 1 rather than 0, unlike most counters in this class.
        /// </summary>
        public int iNoOfTimes = 1;
        private ToolStripMenuItem tsmCollpase;
        private ToolStripMenuItem tsmExpand;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem tsmPercentage;
        private ToolStripMenuItem tsmReAssign;
        private ToolStripMenuItem tsmClose;
        private ToolStripMenuItem fhfghfghToolStripMenuItem;
        private ToolStripMenuItem tsmDocumentOpern;
        private ToolStripMenuItem tsmWSOptions;
        private ToolStripMenuItem tsmComplete;
        private System.Windows.Forms.ImageList imgColumnHeader;
        private System.Windows.Forms.ImageList imgActionInfo;
        private ToolStripMenuItem tsmSendMail;
        /// <summary>
        /// A TimeSpan field with no initializer holds the default value, a zero duration.
        /// </summary>
        private System.TimeSpan oSpan1;
        private DevExpress.XtraGrid.Columns.GridColumn gcPlanedDate_wf;
        /// <summary>
        /// Unlike the other string fields, this one has no initializer and is null, so calling
        /// Length or other members on it before assignment throws NullReferenceException.
        /// </summary>
        private string sTmp;
        private SplitContainer SplitGrid;
        private Panel panelProgress;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private DevExpress.XtraGrid.Columns.GridColumn gcItemAvailableWith;
        private DevExpress.XtraGrid.Columns.GridColumn gcReadUnread;
        /// <summary>
        /// No access modifier, so it is private; the data set is created here and starts with no
        /// tables.
        /// </summary>
        DataSet oDsCustmNumeric = new DataSet();
        private string sErrCustNum = string.Empty;
        private DevExpress.XtraGrid.Columns.GridColumn gcPreviousTransmittalType;
        private DevExpress.XtraGrid.Columns.GridColumn gcCurrentTransmittalType;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the thread that runs the form's message
        /// loop, so its handlers can touch the form's controls without marshalling.
        /// </summary>
        private System.Windows.Forms.Timer oDocTimer;
        private ToolStripMenuItem tsmSendToPFolder;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmGoToProject;
        private ToolStripMenuItem tsmConfigure;
        private DevExpress.XtraGrid.Columns.GridColumn gcAckOn;
        private ToolStripButton tsmPreviewOnOff;
        private ToolStripSeparator toolStripSeparator15;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientReferenceNumber;
        private ToolStripMenuItem tsmOpenCheckOutFile;
        private ToolStripMenuItem tsmAddReference;
        private ToolStripMenuItem tsmNewReference;
        private ToolStripMenuItem tsmExistingReference;
        private ToolStripMenuItem tsmUpdateInternalResponse;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkflowTeam;
        private ToolStripMenuItem tsmViewComments;
        /// <summary>
        /// These data sets and the table are created by their initializers and start empty;
        /// oRowDetails starts as null and is not tied to oDtDetails until assigned.
        /// </summary>
        private DataSet oDsTemp = new DataSet();
        DataSet oDsCmuSearch = new DataSet();
        DataTable oDtDetails = new DataTable();
        DataRow oRowDetails = null;
        /// <summary>
        /// Holds the same text as the name of the cmnuDocuments context menu field declared above.
        /// </summary>
        private string sMenuName = "cmnuDocuments";
        DataSet oDsFinal = new DataSet();
        /// <summary>
        /// Holds the same text as the namespace that contains this class.
        /// </summary>
        private string sProject = "Document";
        private ToolStripMenuItem tsmCreateSpectre;
        private ToolStripMenuItem tsmAddSingleRefDoc;
        private ToolStripMenuItem tsmAddMultipleRefDoc;
        /// <summary>
        /// Starts as null; the constructor does not assign it itself.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the workspace for one document id and keeps the Tools object and the two
        /// NavBarControl references the caller supplies; the ref parameters are only read here, so
        /// the caller's variables are never reassigned.
        /// </summary>
        public frmDocumentWorkspace(int viDocId, ref Tools roTools, ref NavBarControl rmonbCtrl, ref NavBarControl rnbcContainer)
        {
            // Runs before the fields are assigned, so while InitializeComponent runs, iDocId is
            // still -1 and oTools, monbCtrl and nbcContainer are still null; any code it reaches
            // must not depend on them.
            InitializeComponent();
            this.oTools = roTools;
            // Stored without validation; a caller passing -1 leaves the field looking exactly as
            // it did before the constructor ran.
            this.iDocId = viDocId;
            // NavBarControl is a class, so these fields refer to the same controls the caller
            // holds; if the caller later assigns a different control to its own variable, these
            // fields still point to the original ones.
            this.monbCtrl = rmonbCtrl;
            this.nbcContainer = rnbcContainer;
            
        }
        #endregion
    }
}
