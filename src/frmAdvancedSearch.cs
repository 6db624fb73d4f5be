using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using System.Data.SqlClient;
using Utilities;
using DevExpress.XtraEditors.Controls;
using Shared;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.LookAndFeel;
using System.IO;
namespace Document
{
    public partial class frmAdvancedSearch : System.Windows.Forms.Form, IDocumentSearch
    {
        /// <summary>
        /// Each form instance gets its own Tools object. Field initializers run before any
        /// constructor body, so it exists before InitializeComponent is called.
        /// </summary>
        private Shared.Tools oTools = new Tools();
        /// <summary>
        /// Three-dimensional and null until allocated, so indexing it before then throws
        /// NullReferenceException.
        /// </summary>
        private object[, ,] objIconArray;
        /// <summary>
        /// These three private constants are the attachment-mode texts. They are compiled into each
        /// use within this class, so changing a string changes every comparison or display of it
        /// here at once.
        /// </summary>
        private const string sATTACHMENT_MODE_ELECTRONIC = "With Physical File";
        private const string sATTACHMENT_MODE_MANUVAL = "Without Physical File";
        /// <summary>
        /// The third mode is kept textually distinct from the two specific modes above, so a text
        /// match against one mode never also matches another.
        /// </summary>
        private const string sATTACHMENT_MODE_ALLTYPES = "<ALL Types>";

        /// <summary>
        /// Null until assigned. Code that draws with it has to allow for the null case.
        /// </summary>
        private System.Drawing.Image oBullet = null;
        /// <summary>
        /// Null until assigned, not an empty array. Readers must check for null before taking
        /// Length or iterating.
        /// </summary>
        private string[] sCustumFields = null;
        /// <summary>
        /// The frmSearch constructor sets this. The parameterless constructor leaves it null, so
        /// code that uses it must allow for a form created without a frmSearch.
        /// </summary>
#if OLD_SEARCH
        private frmSearch oDocumentSearch;
#endif
        /// <summary>
        /// Unlike the editor fields declared below, this repository item is created by its own
        /// initializer. It is therefore non-null from construction, before InitializeComponent
        /// runs. A spin edit's value is a decimal, and MinValue and MaxValue both left at 0 mean no
        /// bounds are applied.
        /// </summary>
        private RepositoryItemSpinEdit riCommaSeperatedNumericValue = new RepositoryItemSpinEdit();
        /// <summary>
        /// Public, so code outside this class can read or replace this DataSet at any time. It is
        /// null until assigned.
        /// </summary>
        public DataSet oDsPartInfo;
        /// <summary>
        /// Private, unlike the DataSets around it, so only this class can replace it. It is null
        /// until assigned.
        /// </summary>
        private DataSet oDs;
        /// <summary>
        /// Public and null until assigned. Outside code may swap it, so do not cache rows from it
        /// across calls without rechecking.
        /// </summary>
        public DataSet oDsSearchCopy;
        /// <summary>
        /// Public and null until assigned, like oDsPartInfo and oDsSearchCopy.
        /// </summary>
        public DataSet coDs;
        /// <summary>
        /// Null until assigned, not an empty string.
        /// </summary>
        private string sTmp = null;

        /// <summary>
        /// From here on, the control and editor fields have no initializer and are null until
        /// assigned. Both constructors call InitializeComponent before doing anything else, so the
        /// fields set there are in place once construction returns.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl panelMain;
        /// <summary>
        /// Written fully qualified here and as the short NavBarGroup below. With the
        /// DevExpress.XtraNavBar using directive, both name the same type.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarGroup nbrGPreview;
        private ToolStrip toolStrip1;
        private NavBarControl nbrDocPreview;
        private NavBarGroup nbrGDocPreview;
        private NavBarGroup nbrGDocProperties;
        /// <summary>
        /// A NavBarGroupControlContainer hosts ordinary controls inside a nav bar group. The group
        /// shows it only when its GroupStyle is set to ControlContainer.
        /// </summary>
        private NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraGrid.GridControl GCDocProperty;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDocProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraGrid.Columns.GridColumn gcField;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private RepositoryItemTextEdit RITEDocNum;
        private RepositoryItemTextEdit RITEDocDesc;
        private RepositoryItemButtonEdit RITEDocCat;
        private RepositoryItemButtonEdit RITEDocType;
        private RepositoryItemTextEdit RITEDocOrigin;
        private RepositoryItemComboBox RITEComboDocStatus;
        private RepositoryItemTextEdit RITEFileName;
        private RepositoryItemButtonEdit RITEOrderNo;
        private RepositoryItemButtonEdit RITEOrderType;
        private RepositoryItemButtonEdit RITECustName;
        private RepositoryItemButtonEdit RITECheckOutBy;
        private RepositoryItemDateEdit RITEDateChkOutStart;
        private RepositoryItemDateEdit RITEDateChkOutEnd;
        private RepositoryItemTextEdit RITEChkOutPc;
        private RepositoryItemButtonEdit RITEApprovedBy;
        private RepositoryItemDateEdit RITEApprovedStart;
        private RepositoryItemDateEdit RITEApprovedEnd;
        private RepositoryItemButtonEdit RITECreatedBy;
        private RepositoryItemDateEdit RITECreatedStart;
        private RepositoryItemDateEdit RITECreatedEnd;
        private RepositoryItemTextEdit RITEFileType;
        private RepositoryItemComboBox RITESheetSize;
        /// <summary>
        /// Spin edits return decimal values. Leaving MinValue and MaxValue both at 0 places no
        /// limit on the number entered, so a range has to be set on the item itself.
        /// </summary>
        private RepositoryItemSpinEdit RITESheetNumber;
        private RepositoryItemSpinEdit RITERevisionSeries;
        private RepositoryItemButtonEdit RITECustCode;
        private RepositoryItemTextEdit RITESheetNo;
        private RepositoryItemButtonEdit RITEDocCateCode;
        private RepositoryItemButtonEdit RITEDocTypeCode;
        private RepositoryItemTextEdit RITEDocCateT;
        private RepositoryItemTextEdit RITEDocTypeT;
        private RepositoryItemButtonEdit RITEDocOriginPick;
        private RepositoryItemDateEdit riteCommon;
        private RepositoryItemTextEdit RIITECustomerName;
        private RepositoryItemButtonEdit riiVendorCode;
        private RepositoryItemButtonEdit riiVendorName;
        private RepositoryItemComboBox RITEIsEmptyFile;
        private RepositoryItemTextEdit riiUserRevNo;
        private RepositoryItemCheckEdit richkContainsSpecter;
        private RepositoryItemCheckEdit richkContainsAttachment;
        private RepositoryItemCheckEdit richkContainsMarkup;
        private RepositoryItemCheckEdit richkContainsComment;
        private RepositoryItemButtonEdit RITEReleasedBy;
        private RepositoryItemDateEdit RITEReleasedStart;
        private RepositoryItemDateEdit RITEReleasedEnd;
        private RepositoryItemButtonEdit RITEAreaCode;
        private RepositoryItemTextEdit RITEClientDocNum;
        private RepositoryItemTextEdit RITEVendorDocNum;
        private RepositoryItemCheckEdit richkContainsSquadCheck;
        private RepositoryItemButtonEdit RITELastCheckeinBy;
        private RepositoryItemDateEdit RITELastCheckedStart;
        private RepositoryItemDateEdit RITELastCheckedEnd;
        private RepositoryItemButtonEdit rpiPartNo;
        private RepositoryItemTextEdit RITEExternalAgncyTransmNo;
        private RepositoryItemTextEdit riLCSUserRevNo;
        private RepositoryItemButtonEdit RITESystemCode;
        private RepositoryItemCheckEdit RITEchkSearchFolder;

        private DevExpress.XtraGrid.Views.Grid.GridView gridView90;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView85;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView82;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView79;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView78;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView77;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView76;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView71;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView70;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView68;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView67;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView58;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView54;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView53;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView42;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView38;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView35;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView33;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView31;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView21;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView19;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView18;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView14;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView11;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView12;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView13;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView15;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView16;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView17;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView20;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView22;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView23;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView24;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView25;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView26;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView27;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView28;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView29;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView30;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView32;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView34;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView36;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView37;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView39;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView40;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView41;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView43;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView44;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView45;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView46;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView47;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView48;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView49;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView50;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView51;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView52;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView55;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView56;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView57;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView59;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView60;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView61;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView62;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView63;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView64;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView65;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView66;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView69;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView72;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView73;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView74;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView75;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView80;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView81;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView83;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView84;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView86;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView87;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView88;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView89;
        private NavBarGroupControlContainer navBarGroupControlContainer3;
        private RepositoryItemTextEdit riTextValueGC;
        private RepositoryItemSpinEdit riNumberEditGC;
        private RepositoryItemTextEdit riTextEditGC;
        private RepositoryItemDateEdit riDateEditGC;
        private RepositoryItemButtonEdit ribtnLov;
        private DevExpress.XtraNavBar.NavBarGroup nbrGContentSearch;
        private DevExpress.XtraTab.XtraTabControl xTabSearchResults;
        private DevExpress.XtraTab.XtraTabPage xTabDocument;
        private DevExpress.XtraTab.XtraTabPage xTabAttachments;
        private DevExpress.XtraGrid.GridControl grdSR;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSR;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcLCSRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcLifeCycleStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcVersionNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileType;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckoutBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckoutOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckoutPC;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckoutPath;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckedInBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcChekedInon;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcReleasedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcReleasedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcWfCompletedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcWfCompletedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcPercentage;
        private DevExpress.XtraGrid.Columns.GridColumn gcAreaCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSystemCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSystemDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        /// <summary>
        /// GridColumn resolves to DevExpress.XtraGrid.Columns.GridColumn through the using
        /// directive. The short declarations and the fully qualified ones above are the same type.
        /// </summary>
        private GridColumn gcReplayReq;
        private GridColumn gcExpectedReceiveBackDate;
        private GridColumn gcActualReplayFrom;
        private GridColumn gridColumn4;
        private GridColumn gcActualReplay;
        private GridColumn gcLetterDate;
        private GridColumn gcReceiptDate;
        private GridColumn gcIcons;
        private ToolStripButton tsbtnSearch;
        private GridColumn gcSheetSize;
        private GridColumn grProjDesc;
        private GridColumn gcClientDoc;
        private GridColumn gcVendorNo;
        private GridColumn gcExtAgeTransNo;
        private GridColumn gcExtAgeTransRcptDate;
        private ToolStripLabel toolStripLabelSelectASerach;
        private ToolStripComboBox cboSearches;
        private ToolStripButton btnSelect;
        private ToolStripButton tsbtnSaveSearch;
        private ToolStripButton tsbtnClear;
        private ToolStripButton tsbtnStopSearch;
        /// <summary>
        /// A progress bar repository item draws its value between Minimum and Maximum, which
        /// default to 0 and 100. Values outside that range are shown at the nearest end.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar reprogressBar;
        /// <summary>
        /// An image combo box maps each item's value to an image index in its linked image list. A
        /// value with no matching item shows no image.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboIcon;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private LinkLabel lnklblMoreDtls;
        private Label label3;
        /// <summary>
        /// NumericUpDown.Value is a decimal. Assigning a value outside Minimum..Maximum throws
        /// ArgumentOutOfRangeException, so clamp before setting it from stored or computed numbers.
        /// </summary>
        private NumericUpDown nudMaxRecords;
        private Label lblMessage;
        private GridColumn gcIntApprStatusCode;
        private GridColumn gcInternalStatusDescription;
        private GridColumn gcApprovalStatusCodeInt;
        private GridColumn gcApprovalStatusCodeClient;
        private GridColumn gcApprovalStatusDescription;
        private GridColumn gcPublish;
        private GridColumn gcExpRcptDate;
        private GridColumn gcExpectedReply;
        private GridColumn gcReceipt_Date;
        private GridColumn gcToBeRepliedBY;
        private GridColumn gcAssociation;
        private GridColumn gcSelect;
        /// <summary>
        /// Controls that take images from an ImageList by index show a different picture if images
        /// are inserted, removed or reordered. Keyed lookups are not affected.
        /// </summary>
        private System.Windows.Forms.ImageList imlDocSearch;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicAssociation;
        private Panel panel5;
        /// <summary>
        /// Setting Checked in code raises CheckedChanged just as a user click does. Handlers on
        /// this box and on chkPreview therefore also run when the state is restored
        /// programmatically.
        /// </summary>
        private CheckBox chkShowCustomView;
        private CheckBox chkPreview;
        private NavBarGroupControlContainer navBarGroupControlContainer5;
        /// <summary>
        /// WebBrowser is an ActiveX-based control. It has to be created and used on the form's
        /// single-threaded apartment UI thread, and calls from worker threads must be marshalled
        /// through Invoke.
        /// </summary>
        private System.Windows.Forms.WebBrowser webPreview;
        /// <summary>
        /// Icons here are picked by index or key. Keep existing positions stable when adding
        /// file-type images.
        /// </summary>
        private ImageList imgFileTypes;
        private Panel panel8;
        private RepositoryItemDateEdit RITEMailRcvdDate;
        private RepositoryItemComboBox RITECorrespondanceType;
        private RepositoryItemCheckEdit RITEReplyRequired;
        private RepositoryItemDateEdit RITEReplyExpDateFrom;
        private RepositoryItemDateEdit RITEReplyExpDateTo;
        private RepositoryItemButtonEdit RITEReplayExpectedFrom;
        private RepositoryItemButtonEdit RITEDToBeRepliedBy;
        private RepositoryItemDateEdit RITELetterDateFrom;
        private RepositoryItemDateEdit RITELetterDateTo;
        private RepositoryItemDateEdit RITEReceiptDateFrom;
        private RepositoryItemDateEdit RITEReceiptDateTo;
        private RepositoryItemDateEdit RITEREplayDateFrom;
        private RepositoryItemDateEdit RITEREplayDateTo;
        private RepositoryItemComboBox RITERepliedCombo;
        private RepositoryItemTextEdit RITEMAIL_FROM;
        private RepositoryItemTextEdit RITEMAIL_TO;
        private RepositoryItemTextEdit RITEMAIL_CC;
        private RepositoryItemTextEdit RITEMAIL_SUBJECT;
        private RepositoryItemTextEdit RITEMAIL_BODY;
        private RepositoryItemCheckEdit richkCorrespondence;
        private RepositoryItemTextEdit RITECorrespRefNum;
        private RepositoryItemDateEdit RPIReceiptDateFrom;
        private RepositoryItemDateEdit RPIReceiptDateTo;
        private RepositoryItemDateEdit RPIExpectedReplyDateFrom;
        private RepositoryItemDateEdit RPIExpectedReplyDateTo;
        private RepositoryItemButtonEdit RPIReplyToBeRepliedBy;
        private RepositoryItemDateEdit RITEExtAgncyRecptDateFrom;
        private RepositoryItemDateEdit RITEExtAgncyRecptDateTo;
        private DevExpress.XtraGrid.GridControl grdAttachement;
        private DevExpress.XtraGrid.Views.Grid.GridView gridAssoResultView;
        private DevExpress.XtraGrid.Columns.GridColumn grdClRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdClUserRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdClFileName;
        private DevExpress.XtraGrid.Columns.GridColumn grdClAssociation;
        private DevExpress.XtraGrid.Columns.GridColumn grdClDescAssoPurpose;
        private System.Windows.Forms.TextBox txtContSearch;
        private System.Windows.Forms.Label lblCSearch;
        private System.Windows.Forms.PictureBox pbWorkInProgress;
        private System.Windows.Forms.ContextMenuStrip cmnuSearch;
        private System.Windows.Forms.ToolStripMenuItem tsmShowDetails;
        private System.Windows.Forms.ToolStripMenuItem tsmCorresReplay;
        private System.Windows.Forms.ToolStripMenuItem tsmNewCorresReplay;
        private System.Windows.Forms.ToolStripMenuItem tsmExistingCorresReply;
        private System.Windows.Forms.ToolStripMenuItem tsmUpdateDocProp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmIAttachments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmView;
        private System.Windows.Forms.ToolStripMenuItem tsmCheckIn;
        private System.Windows.Forms.ToolStripMenuItem tsmCheckOut;
        private System.Windows.Forms.ToolStripMenuItem tsmReplace;
        private System.Windows.Forms.ToolStripMenuItem tsmReleaseDocs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkCopyoutAttach;
        private System.Windows.Forms.ToolStripMenuItem tsmViewSpecter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmBulkPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmExportToExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintRequest;
        private System.Windows.Forms.ToolStripMenuItem tsmScanRequest;
        private System.Windows.Forms.ToolStripMenuItem tsmReplicationRequest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmShowWorkflow;
        private System.Windows.Forms.ToolStripMenuItem tsmAssignWorkflow;
        private System.Windows.Forms.ToolStripMenuItem tsmFlushWorkflow;
        /// <summary>
        /// As with the other image lists, any index stored in grid data or editor items must still
        /// point at the intended image after this list is edited.
        /// </summary>
        private System.Windows.Forms.ImageList imlIcons;
        private System.Windows.Forms.ImageList imlFileIcons;
        private System.Windows.Forms.ToolStripSeparator tsmViewSeperator;
        /// <summary>
        /// A check edit yields a boolean by default. A third, undetermined state appears only if
        /// grayed values are allowed on the item.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repChk;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboStatus;
        private System.Windows.Forms.ToolTip ttSearch;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicFileTypes;
        private ToolStripMenuItem tsmRemove;
        private NavBarGroup nbrGAttachSearch;
        private NavBarGroupControlContainer navBarGroupControlContainer6;
        private DevExpress.XtraGrid.GridControl grdAttachSearchOptions;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView92;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private RepositoryItemTextEdit repositoryItemTextEdit3;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemTextEdit repositoryItemTextEdit4;
        private RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private RepositoryItemButtonEdit repositoryItemButtonEdit4;
        private RepositoryItemButtonEdit repositoryItemButtonEdit5;
        private RepositoryItemButtonEdit repositoryItemButtonEdit6;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private RepositoryItemDateEdit repositoryItemDateEdit2;
        private RepositoryItemTextEdit repositoryItemTextEdit5;
        private RepositoryItemButtonEdit repositoryItemButtonEdit7;
        private RepositoryItemDateEdit repositoryItemDateEdit3;
        private RepositoryItemDateEdit repositoryItemDateEdit4;
        private RepositoryItemButtonEdit repositoryItemButtonEdit8;
        private RepositoryItemDateEdit repositoryItemDateEdit5;
        private RepositoryItemDateEdit repositoryItemDateEdit6;
        private RepositoryItemTextEdit repositoryItemTextEdit6;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private RepositoryItemButtonEdit repositoryItemButtonEdit9;
        private RepositoryItemTextEdit repositoryItemTextEdit7;
        private RepositoryItemButtonEdit repositoryItemButtonEdit10;
        private RepositoryItemButtonEdit repositoryItemButtonEdit11;
        private RepositoryItemTextEdit repositoryItemTextEdit8;
        private RepositoryItemTextEdit repositoryItemTextEdit9;
        private RepositoryItemButtonEdit repositoryItemButtonEdit12;
        private RepositoryItemDateEdit repositoryItemDateEdit7;
        private RepositoryItemTextEdit repositoryItemTextEdit10;
        private RepositoryItemButtonEdit repositoryItemButtonEdit13;
        private RepositoryItemButtonEdit repositoryItemButtonEdit14;
        private RepositoryItemComboBox repositoryItemComboBox3;
        private RepositoryItemTextEdit repositoryItemTextEdit11;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private RepositoryItemButtonEdit repositoryItemButtonEdit15;
        private RepositoryItemDateEdit repositoryItemDateEdit8;
        private RepositoryItemDateEdit repositoryItemDateEdit9;
        private RepositoryItemButtonEdit repositoryItemButtonEdit16;
        private RepositoryItemTextEdit repositoryItemTextEdit12;
        private RepositoryItemTextEdit repositoryItemTextEdit13;
        private RepositoryItemCheckEdit repositoryItemCheckEdit5;
        private RepositoryItemButtonEdit repositoryItemButtonEdit17;
        private RepositoryItemDateEdit repositoryItemDateEdit10;
        private RepositoryItemDateEdit repositoryItemDateEdit11;
        private RepositoryItemButtonEdit repositoryItemButtonEdit18;
        private RepositoryItemTextEdit repositoryItemTextEdit14;
        private RepositoryItemTextEdit repositoryItemTextEdit15;
        private RepositoryItemButtonEdit repositoryItemButtonEdit19;
        private RepositoryItemCheckEdit repositoryItemCheckEdit6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView183;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView184;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView185;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView186;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView187;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView188;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView189;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView190;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView191;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView192;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView193;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView194;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView195;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView196;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView197;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView198;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView199;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView200;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView201;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView202;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView203;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView204;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView205;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView206;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView207;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView208;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView209;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView210;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView211;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView212;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView213;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView214;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView215;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView216;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView217;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView218;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView219;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView220;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView221;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView222;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView223;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView224;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView225;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView226;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView227;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView228;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView229;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView230;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView231;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView232;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView233;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView234;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView235;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView236;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView237;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView238;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView239;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView240;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView241;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView242;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView243;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView244;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView245;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView246;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView247;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView248;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView249;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView250;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView251;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView252;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView253;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView254;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView255;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView256;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView257;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView258;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView259;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView260;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView261;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView262;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView263;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView264;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView265;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView266;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView267;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView268;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView269;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView270;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView271;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView272;
        /// <summary>
        /// Grid columns, repository items and the view for the attachment results are declared
        /// separately from those for the document results. A change to a document column does not
        /// carry over to attachments.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAttach;
        private DevExpress.XtraGrid.Columns.GridColumn gcAName;
        private DevExpress.XtraGrid.Columns.GridColumn gcAField;
        private DevExpress.XtraGrid.Columns.GridColumn gcAValue;
        private RepositoryItemComboBox rptAssoType;
        private RepositoryItemDateEdit rptDateAttachOn;
        private RepositoryItemDateEdit rptDateLastEditAttach;
        private RepositoryItemTextEdit rptAssoPurpose;
        private RepositoryItemTextEdit rptAssoFileName;
        private RepositoryItemButtonEdit rptAssoCreatedBy;
        private RepositoryItemButtonEdit rptAssoEditedBy;
        private ToolStripButton btnViews;
        private ContextMenuStrip cmnuAttachSearch;
        private ToolStripMenuItem tsmViewAsso;
        private ToolStripMenuItem tsmGoToOriginalDoc;
        private ToolStripMenuItem tsmCopyOutAsso;
        private ToolStripMenuItem tsmReplaceAsso;
        private ToolStripMenuItem tsmShowDetAsso;
        private GridColumn grdDocIdAsso;
        private GridColumn grdIdocId;
        private ToolStripMenuItem tsView;
        private ToolStripMenuItem tsDefaultView;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem tsAdvancedView;
        private ToolStripMenuItem tsResourceView;
        private ToolStripMenuItem tsChooseColumns;
        private ToolStripMenuItem tsCustomViews;
        private PictureBox pbWorkinProgress_Asso;
        private GridColumn gridColumn6;
        private NavBarControl nbrDocumentProperties;
        private RepositoryItemButtonEdit RITEObsoleteBy;
        private RepositoryItemDateEdit RITEObsoleteDateForm;
        private RepositoryItemDateEdit RITEObsoleteDateEnd;
        private RepositoryItemDateEdit RITEEndOfLifeFrom;
        private RepositoryItemDateEdit RITEEndOFLifeTo;
        private GridColumn gcObsoleteBy;
        private GridColumn gcObsoleteOn;
        private GridColumn gcRevokeBy;
        private GridColumn gcRevokeOn;
        private GridColumn gcEndOfLife;
        private TableLayoutPanel tableLayoutPanel1;
        private GridColumn grdDocNo;
        private GridColumn grdDocDesc;
        private GridColumn grdOrderNo;
        private GridColumn grdDocStatus;
        private DevExpress.Utils.ToolTipController toolTipController;
        private RepositoryItemImageComboBox riicAssociationStatus;
        private ToolStripMenuItem tsAttachView;
        private ToolStripMenuItem tsAssoDefaultView;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsAssoChooseColumns;
        private ToolStripMenuItem tsNormalSearch;
        private ToolStripMenuItem tsmOpenWith;
        private ToolStripMenuItem tsmSendMail;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsmMarkups;
        private ToolStripMenuItem tsmComments;
        private ToolStripMenuItem tsmsquadCheckComments;
        private ToolStripMenuItem tsmSpectorFile;
        private ToolStripMenuItem tsmIAttachments1;
        private ToolStripButton tsbHelp;
        private CheckBox chkSearch;
        private RepositoryItemDateEdit RITETransmittalReleasedStart;
        private RepositoryItemDateEdit RITETransmittalReleasedEnd;
        private ToolStripMenuItem tsmAddRef;
        private ToolStripMenuItem tsmiNewRef;
        private ToolStripMenuItem tsmiExstngRef;
        private ToolStripMenuItem tsmRoute;
        private ToolStripMenuItem tsmSendACopy;
        private ToolStripDropDownButton tsbExportOptions;
        private ToolStripMenuItem tsmIDPF;
        private ToolStripMenuItem tsmHTMl;
        private ToolStripMenuItem tsmEXCEL;
        private GridColumn gcCrRefNo;
        private GridColumn gcCnRefNo;
        private ToolStripButton tsmClose;
        private ToolStripMenuItem mnuSendNotification;
        private ToolStripMenuItem mnuCreateTransmittal;
        private ToolStripMenuItem tsmGeneralTrans;
        private ToolStripMenuItem tsmReleaseTrans;
        private ToolStripMenuItem tsmFinalReleaseTrans;
        private GridColumn gcWF_Team;
        private RepositoryItemButtonEdit RITE_WF_Team;
        private RepositoryItemCheckEdit richkContainsClientComment;
        private ToolStripMenuItem tsmCreatePDFrequest;
        private GridColumn gcMailFrom;
        private GridColumn gridColumn7;
        private RepositoryItemDateEdit RITEMailRcvdDateEnd;
        private ToolStripMenuItem tsmSendTo;
        private ToolStripMenuItem desktopCreateShortcutToolStripMenuItem;
        private ToolStripMenuItem personalFolderToolStripMenuItem;
        private ToolStripMenuItem tsmConfigure;
        private RepositoryItemComboBox RITEComboPersonalFolder;
        private TextBox txtDocNo;
        private RepositoryItemButtonEdit RITEbtnEdoitPersonalFolder;
        /// <summary>
        /// A split button raises ButtonClick for its main part, separately from clicks on its
        /// drop-down items. A plain drop-down button, like tsRecentSearches below, only opens its
        /// list when clicked.
        /// </summary>
        private ToolStripSplitButton tssbtnRecentSearch;
        private ToolStripDropDownButton tsRecentSearches;
        /// <summary>
        /// ShowDialog on a file dialog needs the calling thread to be in a single-threaded
        /// apartment, so it has to be shown from the UI thread.
        /// </summary>
        private OpenFileDialog ofdAD;
        private RepositoryItemButtonEdit rIBETransNo;
        private RepositoryItemButtonEdit RITEBTFullTextSearch;
        private Panel panel7;
        private Panel panel6;
        private LinkLabel lblSearchCriteria;
        private GridColumn gcReceivedBackOn;
        private ToolStripMenuItem tsmReAssign;
        private RepositoryItemButtonEdit rpiBtnOrderID;
        private RepositoryItemComboBox riteCmboContainsAttachment;
        private RepositoryItemComboBox riteCmboContainsSpecter;
        private RepositoryItemComboBox riteCmboContainsMarkUps;
        private RepositoryItemComboBox riteCmboContainsComments;
        private RepositoryItemComboBox riteCmboContainsClientComments;
        private RepositoryItemComboBox riteCmboContainsSqdCheck;
        private RepositoryItemButtonEdit RITEOrginName;
        private GridColumn gcLatestTransNo;

        private GridColumn gcClientRefNo;
        private GridColumn gcWfStage;
        private GridColumn gcWfStageResources;

        private ToolStripMenuItem tsmOpenForCommenting;
        private ToolStripMenuItem tsmAttachComments;
        private ToolStripMenuItem tsmCopyConsolidatedFile;
        private Panel panel9;
        private Panel panel11;
        private Panel panel10;
        private ToolStrip tsgrdSR;
        private ToolStripButton tsbSrExpColl;
        private Panel panel12;
        private Panel panel14;
        private Panel panel13;
        private ToolStrip toolStrip2;
        private ToolStripButton tsbAssoUpDown;
        private ImageList imgUpDown;
        private ToolStripButton toolStripButton1;
        private ToolStripMenuItem tsmiCopyOutSpecters;
        private ToolStripMenuItem tsmiCopyOutRelatedFiles;
        private ToolStripMenuItem tsmiCopyOutComments;
        private ToolStripMenuItem tsmiCopyOutSquadCheckComments;
        private ToolStripMenuItem tsmiCopyOutClientComments;
        private ToolStripMenuItem tsmBulkAttachCComment;
        private ToolStripMenuItem tsmAddSingleRefDoc;
        private ToolStripMenuItem tsmAddMultipleRefDoc;

        private ToolStripMenuItem tsmViewComments;
        private RepositoryItemDateEdit RPIExpectedReceiveBackDateStart;
        private RepositoryItemDateEdit RPIExpectedReceiveBackDateEnd;
        private GridColumn gcApprovalRequirementDescription;
        private GridColumn gcExpReceiveBackDate;
        private GridColumn gcSubmittalNumber;

        private RepositoryItemButtonEdit rpiAppReqDesc;
        private ToolStripMenuItem tsmCreateDocumentLink;
        private ToolStripMenuItem tsmOpenCheckoutFile;
        private RepositoryItemButtonEdit RITEInternalAppStatus;
        private RepositoryItemButtonEdit RITEInternalAppStatusCode;
        private ToolStripMenuItem tsmiCopyOutReferenceDocuments;
        private RepositoryItemButtonEdit RITEAppStatusCodeINTERNAL;
        private RepositoryItemDateEdit RPIExpectedReceiptDateStart;
        private RepositoryItemDateEdit RPIExpectedReceiptDateEnd;
        private RepositoryItemButtonEdit RPIFinalReleasedBy;
        private RepositoryItemDateEdit RPILastTransReleasedOnStart;
        private RepositoryItemDateEdit RPILastTransReleasedOnEnd;
        private RepositoryItemSpinEdit RPIINoOfSheets;
        private RepositoryItemComboBox RPIPriority;
        private RepositoryItemDateEdit RPIReceivedBackOnStart;
        private RepositoryItemDateEdit RPIReceivedBackOnEnd;
        private RepositoryItemDateEdit RPIReceivedOnStart;
        private RepositoryItemDateEdit RPIReceivedOnEnd;
        private RepositoryItemButtonEdit RPIRevokedBy;
        private RepositoryItemDateEdit RPIRevokedOnStart;
        private RepositoryItemDateEdit RPIRevokedOnEnd;
        private RepositoryItemDateEdit RPISentOnStart;
        private RepositoryItemDateEdit RPISentOnEnd;
        private RepositoryItemSpinEdit RPIVersionNo;
        private ToolStripMenuItem tsmCancelCommentingReview;
        private NavBarGroupControlContainer navBarGroupControlContainer2;
        private NavBarGroup nbrAdvanceSearch;
        private GridColumn gcOperator;
        private RepositoryItemComboBox rpiStringOperator;
        private RepositoryItemComboBox rpiIntOperator;
        private RepositoryItemComboBox rpiDateOperatorStart;
        private RepositoryItemComboBox rpiLovOperator;
        private RepositoryItemComboBox rpiWrenchPropLovOperator;
        /// <summary>
        /// A checked combo box edit reports its checked items as one string joined by
        /// SeparatorChar, which defaults to a comma. An item value that itself contains the
        /// separator cannot be told apart from two separate items.
        /// </summary>
        private RepositoryItemCheckedComboBoxEdit rpiDocStatusAdv;
        private RepositoryItemCheckedComboBoxEdit rpiSheetSizeAdv;
        private RepositoryItemCheckedComboBoxEdit rpiPriorityAdv;
        private RepositoryItemTextEdit rpiTextOperator;
        private RepositoryItemCheckedComboBoxEdit rpiCorrType;
        private RepositoryItemCheckedComboBoxEdit rpiAssoType;
        private RepositoryItemCheckedComboBoxEdit rpiOrigintype;
        private RepositoryItemComboBox rpiPersonalFolderOperator;
        private RepositoryItemButtonEdit rpiAppStatCodeClient;
        private RepositoryItemButtonEdit rpiAppStatDesc;
        private RepositoryItemDateEdit rpiDateStart;
        private RepositoryItemDateEdit rpiDateEnd;
        private RepositoryItemComboBox rpiDateOperatorEnd;
        private RepositoryItemComboBox rpiWrenchLovListOperator;
        private RepositoryItemCheckedComboBoxEdit rpiDocTypeAdv;
        private RepositoryItemDateEdit rpiDate;
        private GridColumn gcPrevAppStatCodeInt;
        private GridColumn gcPrevAppStatCodeClient;
        private GridColumn gcPrevAppStatCode;

        #region Search state
        private DataSet oDsLocal = new DataSet();
        private DataSet oDsAttachementOptions = new DataSet();
        private DataSet oDsContent = null;
        private DataSet oDsCustomProperties = new DataSet();
        private string sWCriteria = string.Empty;
        private string sWCustomCriteria = string.Empty;
        private string sViewColumns = string.Empty;
        private string msSQLViewJoins = string.Empty;
        private string msSQLViewFieldNames = string.Empty;
        private string sfrmWhere = string.Empty;
        private string sfrmJoin = string.Empty;
        private string sfrmJoinLov = string.Empty;
        private string sPersonalFolderId = string.Empty;
        private string sDocPersonalFolder = string.Empty;
        private string sBrowsed = string.Empty;
        private string sDefaultSearchGridViewXMLPath = string.Empty;
        private string sRecentSearchName = string.Empty;
        private string sFromModule = string.Empty;
        private GridColumn GrdChare;
        private System.Collections.Generic.List<GridColumn> grdlstcl = new System.Collections.Generic.List<GridColumn>();
        private SearchView MiCorrentView = SearchView.Normal;
        private Utilities.TransmittalTools oTransmittalTools;
        private System.Drawing.Image oBlankImage = null;
        private int iMoreresults = 0;
        private int iPageCount = 1;
        private int iSearchCount = 0;
        private int iSearchCountIncrement = 0;
        private int iSearchActive = 0;
        private int iDocSearchAsyncCallCount = 0;
        private int iRecentSearch = 0;
        private int iViewType = 0;
        private int IViewFileID = 0;
        private int iCriteria_WF_Team_Id = 0;
        private int ilsCallFromWrenchDocuments = 0;
        private bool isContentSearch = false;
        private bool isAttachSearch = false;
        private bool isDocSearchInProgress = false;
        private bool bIsMoreSearch = false;
        private bool ContrlStatus = false;
        private bool bWrongOpertor = false;
        private bool bErrorShownOnce = false;
        private bool bIsAdvanceSearch = false;
        private decimal dDefaultMaxRecords = 1000;
        private int iGeno = -1;
        private string keywordSearchCriteria = string.Empty;
        private string keywordsearchJoinOperator = "CONTAINSTABLE";
        private bool anyCriteriaIncludedInKeywordSearch = false;
        private bool anyCriteriaIncludedInNormalSearch = false;
        #endregion

        #region Set by the callers
        public int MDI_ChildMode = 0;
        public int iCalledForSerachAndSelect = 0;
        public int iCallForAddDocument = 0;
        public int iCallForBulkAttachSpector = 0;
        public int iCalledFromAddAsso = 0;
        public int iIsCallFromDashboard = 0;
        public int iIsCallFromReport = 0;
        public int iWindowCallforPart = 0;
        public int iProjectId = 0;
        public int iTaskID = 0;
        public int CallFromCorrespondence = 0;
        public bool bIsMultiple = false;
        public bool bIsSingle = false;
        public bool bAllowMultiSelection = true;
        public bool bIsWrench = false;
        public bool bFromTransmittal = false;
        public bool bFromTaskRealtedItem = false;
        public bool bIsFromTask_Corres = false;
        public bool bCalledForNonWFDocs = false;
        public bool bCalledForTransDocAdd = false;
        public Shared.Enumerators.Document.CorrespondenceDisplayMode eCorrespondenceDisplayMode = 0;
        public DataSet oDsDocInfo = null;
        public string sProjectNo = string.Empty;
        public string sOrderNumber_Supplied = string.Empty;
        public string sGenealogyString = string.Empty;
        public string sSheetNumber = string.Empty;
        public string sClientDocNumber = string.Empty;
        public string sFilterList = string.Empty;
        public string sSelectedIDocIds = string.Empty;
        public string sIEditdIdocID = string.Empty;
        public string sEditedDocNo = string.Empty;
        private string sDocumentNumber = string.Empty;
        private string sVendorDocNumber = string.Empty;
        private string sDefaultSearch = string.Empty;
        private int iDocGen = 0;
        private int iSelectedIndex = 0;

        public string DocumentNumber { get { return sDocumentNumber; } set { sDocumentNumber = value == null ? string.Empty : value; } }
        public string SVendorDocNumber { get { return sVendorDocNumber; } set { sVendorDocNumber = value == null ? string.Empty : value; } }
        public string SDefaultSearch { get { return sDefaultSearch; } set { sDefaultSearch = value; } }
        public string OrderNumber_Supplied { get { return sOrderNumber_Supplied; } set { sOrderNumber_Supplied = value == null ? string.Empty : value; } }
        public string GenealogyString { get { return sGenealogyString; } set { sGenealogyString = value == null ? string.Empty : value; } }
        public string FilterList { get { return sFilterList; } set { sFilterList = value; } }
        public int DocumentGen { get { return iDocGen; } set { iDocGen = value; } }
        public int SelectedIndex { get { return iSelectedIndex; } set { iSelectedIndex = value; } }
        public bool IsCalledForNonWFDocs { get { return bCalledForNonWFDocs; } set { bCalledForNonWFDocs = value; } }
        public bool IsCalledForAddToTrans { get { return bCalledForTransDocAdd; } set { bCalledForTransDocAdd = value; } }
        #endregion
        #region Constructors

        /// <summary>
        /// InitializeComponent must run before any other work, because the control fields are null
        /// until it has run.
        /// </summary>
        public frmAdvancedSearch()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The this() call runs first, so InitializeComponent finishes before oDocumentSearch is
        /// assigned. Any control event raised during InitializeComponent still sees oDocumentSearch
        /// as null. oFrmSearch is stored as given, with no null check.
        /// </summary>
#if OLD_SEARCH
        public frmAdvancedSearch(frmSearch oFrmSearch) : this()
        {
            // Added to populate the filter data
            oDocumentSearch = oFrmSearch;
            
        }
#endif

        public frmAdvancedSearch(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        public frmAdvancedSearch(ref Tools roTools, string sFromMod) : this(ref roTools)
        {
            sFromModule = sFromMod;
        }

        #endregion Constructors
    }
}
