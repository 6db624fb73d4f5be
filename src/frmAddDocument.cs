/*
 * Holds the state and public surface of a Windows Forms dialog, split across a partial class whose
 * members are declared here. Each of the four constructors chains down to the parameterless one,
 * which builds the controls, and then stores its optional inputs: a Shared.Tools instance, an
 * association DataSet, or BOM details with a document id. Many private fields start at -1, empty
 * strings or null DataSets and are exposed through thin get/set properties, so callers configure
 * the form before showing it and read results such as DocumentID afterwards. A static event and a
 * P/Invoke declaration for urlmon's FindMimeFromData complete the shared members.
 */
using System;
using System.IO;
using System.Data;
using System.Security;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Draw = System.Drawing;

using DevExpress;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WSecurity;
using WBizLogics;
using Utilities;
using CreatePS;
using DevExpress.Data;
using System.IO.Compression;
using HtmlAgilityPack;

using Microsoft.Win32;

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        #region Variable Declaration
        /// <summary>
        /// Set only by code not declared here; no constructor assigns iObjID or eObject.
        /// </summary>
        private int iObjID;
        private Shared.Enumerators.WorkBreakdown.ObjectType eObject;
        /// <summary>
        /// Assigned by every constructor that takes a Shared.Tools argument; a form built with the
        /// parameterless constructor keeps this null.
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>
        /// The field initializer runs for each new instance before the constructor body, so this
        /// records the moment the form object was created, not when it is shown or saved.
        /// </summary>
        public DateTime odttime = common.DateTimeOnlyNow();

        /// <summary>
        /// Like most DataSet fields below, these start as null; only oDsMapFields and
        /// oDsWrenchLOVLoad are created with the form.
        /// </summary>
        private DataSet oDsStartupData;
        private DataSet oDsMFUsers;
        private DataSet oDsBlankFiles;
        private DataSet oDsCategoryList;
        private DataSet oDsOutlookMail;
        private DataSet oDsRevisionSeriesMapping;
        private DataSet oDsLinksTypes;
        private DataSet oDsPreUsers;
        private DataSet oDsMail;
        private DataSet oDsNotification;
        /// <summary>
        /// Starts null, as does oSelectedRow; neither is sized here.
        /// </summary>
        private DataRow[] oSelectedDataRows;
        private Int32[] oSelectedRow;
        /// <summary>
        /// A separate field from the IsDocumentTask property, which reads and writes iTaskDocument
        /// instead; setting one does not change the other.
        /// </summary>
        public bool bIsDocumentTask;

        public DocumentTools.LinkCreationData oLinkCreationData;
        public DocumentTools.DocumentTaskRevsionData structDocumentTaskRevisionData;

        public FileOptions SelectedOption;
        public WBizLogics.CEnum.FileOptions USelectedFileOption;
        /// <summary>
        /// Fields given -1 here start at a value distinct from the default 0 that the remaining int
        /// fields receive. Code can therefore tell an id never assigned from one set to 0.
        /// </summary>
        private int ORGIN_TYPE = -1;
        private int iAGEINGDAYSPRIORITY = -1;
        private int iAREACODE_ID = -1;
        private int iAddAsRel;
        private int iAddDocMail;
        private int iAllowCheck;
        private int iAssociatedDocuments;
        private int iAssociationType;
        private int iBOMDocID;
        private long lFileSize;
        private int iCalledForCorrespondence;
        private int iCalledForOrder;
        private int iCalledFromAttachmentPF;
        private int iCalledFromDocDetails;
        private int iCalledFromExplore;
        private int iCalledFromMyDocWS;
        private int iCalledFromWS;
        private int iCurrentVId = -1;
        private int iDOC_GENO_Key = -1;
        private int iDefaultViewId = -1;
        private int iDefaultWorkflowTeamID = -1;
        private int iDocGenKey = -1;
        private int iDocID;
        private int iDocNumberEQLToPartNoGenoCode;
        private int iDocNumberTemplateId = -1;
        private int iDocObjectType;
        private int iFetchMode;
        private int iFolderID = -1;
        private int iFolderSubType;
        private int iFolderType;
        private int iGrandParentTempID = -1;
        private int iHideCheckOutMsg;
        private int iINTREVNO = -1;
        private int iIsCustom;
        private int iMAILDIRECTION = -1;
        private int iMAILREQUIRED;
        private int iMainDocID = -1;
        private int iMainDocIntRevNo = -1;
        private int iManualGenoSwitchCount;
        private int iNUMBEROFSHEETS;
        private int iORDERID = -1;
        private int iORDERIDFlag;
        /// <summary>
        /// OrderID wraps this field, not iORDERID or iOrderIdFromTransmittal, which are separate
        /// values with their own initial -1.
        /// </summary>
        private int iOrderID = -1;
        private int iOrderIdFromTransmittal = -1;
        private int iPFSetting;
        private int iParent_Doc_id = -1;
        private int iPersonalizeViewID = -1;
        private int iPreventWorkflow;
        private int iPrimaryGrp;
        private int iProjectDocument;
        private int iPropertyViewValue = -1;
        private int iREPLYREQUIRED = -1;
        private int iREVID = -1;
        private int iReplyWithOrgFile;
        private int iRevId = -1;
        private int iRevNo;
        private int iSHEETSIZE = -1;
        private int iSYSTEMCODE_ID = -1;
        private int iSelectedIndex = -1;
        private int iSelectedTemplateID = -1;
        private int iSelectedTemplateLogic;
        private int iTEMPLATEID = -1;
        /// <summary>
        /// The TaskID property reads and writes this field under its own spelling.
        /// </summary>
        private int iTaksID = -1;
        private int iTaskDocument;
        private int iUSER_INT_REV_NO = -1;
        private int iUSER_REV_SERICES_ID = -1;
        private int iUnguidedWFStage;
        private int iVId = -1;
        private int iViewID = -1;
        private int iViewType;
        private int iViewselectAddDoc = -1;
        private int iWFTEAMID = -1;
        private int iWf_id = -1;
        private int iWorkflowStarted = -1;
        private int iWrenchDocumentID = -1;
        private int icalledFromOutlook;
        private int iupdWeightage;
        private int x;
        private int y;
        /// <summary>
        /// String fields start as string.Empty rather than null, so reading one before it is
        /// assigned gives an empty string.
        /// </summary>
        private string ORGINNAMECODE = string.Empty;
        private string sAppRequirementCode = string.Empty;
        private string sCLIENTDOCNUMBER = string.Empty;
        private string sCORRESPONDENCEREFNUMBER = string.Empty;
        private string sClientDocNumber = string.Empty;
        private string sCopiedOutTempPath = string.Empty;
        private string sDOCDESC = string.Empty;
        private string sDOCDESCRIPTION = string.Empty;
        private string sDOCNUMBER = string.Empty;
        private string sDate = string.Empty;
        private string sDefaultWorkflowName = string.Empty;
        /// <summary>
        /// The DocumentNumber property wraps this field; sDOCNUMBER, sDocumentNumber and the public
        /// DocumentNo field are separate stores.
        /// </summary>
        private string sDocNumber = string.Empty;
        private string sDocumentNumber = string.Empty;
        private string sENDOFLIFE = string.Empty;
        private string sEXPTREPLYDATE = string.Empty;
        private string sEXTERNALAGENCYTRANSDATE = string.Empty;
        private string sEXTERNALAGENCYTRANSNO = string.Empty;
        private string sFILEEXTENSION = string.Empty;
        private string sFILEFULLNAME = string.Empty;
        private string sFILENAME = string.Empty;
        private string sFILETYPE = string.Empty;
        private string sFilePath = string.Empty;
        private string sFileType = string.Empty;
        private string sINTERNALAPPSTATUSCODE = string.Empty;
        private string sISSUERECEDATE = string.Empty;
        private string sLETTERDATE = string.Empty;
        private string sLIFECYCLESTATUS = string.Empty;
        private string sLINKNAME = string.Empty;
        private string sLocalFilePath = string.Empty;
        private string sMainClick = string.Empty;
        private string sORDERNO = string.Empty;
        private string sOrderNo = string.Empty;
        private string sOrderNum = string.Empty;
        private string sParentDocNumber = string.Empty;
        private string sPassFileType = string.Empty;
        private string sPropertyFieldName = string.Empty;
        private string sRECEIPTDATE = string.Empty;
        private string sREPLIEDRECEIVEDBY = string.Empty;
        private string sREPLYEXPECTEDFROM = string.Empty;
        private string sREVBACKDATE = string.Empty;
        private string sREVNUMBER = string.Empty;
        private string sREVREQINTERNAL = string.Empty;
        private string sReplyOrgFname = string.Empty;
        private string sSHEETNO = string.Empty;
        private string sSOURRCELOCATION = string.Empty;
        private string sSTATUSCODE = string.Empty;
        private string sSelectedTemplateName = string.Empty;
        private string sSelectedWorkFlowType = string.Empty;
        private string sTOBEREPLIEDBY = string.Empty;
        private string sTempDocNo = string.Empty;
        private string sTypedDocumentNo = string.Empty;
        private string sUSERREVNUMBER = string.Empty;
        private string sVENDERDOCNUMBER = string.Empty;
        private string sVendorDocNumber = string.Empty;
        private string sWFTEAMNAME = string.Empty;
        private string sWf_name = string.Empty;
        /// <summary>
        /// Bool fields have no initializer and start false.
        /// </summary>
        private bool bAutoChangeOpt;
        private bool bBypassOnStartWorkFlow;
        private bool bCadLibNil;
        private bool bCanSetDefTemplate;
        private bool bChance2Inherit_PFDocProp_Exist;
        private bool bClearDocNo;
        private bool bDropfromApplication;
        private bool bGUIEDORUNGUDIED;
        private bool bGenoFromPFExist;
        private bool bIsAnyDocAdd;
        private bool bIsVendorOrigin;
        private bool bNeedAutotaskLink;
        private bool bNewDocForReleaseTransmittal;
        private bool bOrderFromPFExist;
        private bool bReplyWithOrgFile;
        private bool bSelectWithOutfile;
        private bool bSelectedOptionISTemplate;
        private bool bSendMail;
        private bool bWorkInProgress;
        private DataSet oDsAddLovID;
        private DataSet oDsAllGenealogyLevels;
        private DataSet oDsBomDtl;
        private DataSet oDsCustom;
        private DataSet oDsCustomLov;
        private DataSet oDsDOCpropCommon;
        private DataSet oDsDefaultViewsList;
        private DataSet oDsDocAsso;
        private DataSet oDsDocRevSeries;
        private DataSet oDsDocumentSchema;
        private DataSet oDsFetchOptions;
        private DataSet oDsFileTransport;
        private DataSet oDsGenealogy;
        /// <summary>
        /// Created up front, so MapFields returns a usable empty DataSet before anything is
        /// assigned; the setter can still replace it with null.
        /// </summary>
        private DataSet oDsMapFields = new DataSet();
        private DataSet oDsNumOptions;
        private DataSet oDsRef;
        private DataSet oDsSelectedLOV;
        private DataSet oDsUpdateFlag;
        private DataSet oDsUserRevMapping;
        private DataSet oDsViewsCommon;
        /// <summary>
        /// One of the two DataSets allocated at construction; the rest are null until assigned.
        /// </summary>
        private DataSet oDsWrenchLOVLoad = new DataSet();
        private DataSet oDs_MatchingTasks;
        private DataTable oDtAddRes;
        private DataTable oDtGenealogyTree;
        private DataTable oDtPasteDocInfo;
        private DataTable oDtPersonalize;
        private DataTable oDtZipFiles;
        private DataRow oDrSelectedTemplateInfo;

        /// <summary>
        /// No constructor assigns this; it stays null until other code sets it.
        /// </summary>
        private Nucleus_GateWay.cSecurity oNucSecurity;
        private AddDocumentArgs oAddDocumentArgs;
        /// <summary>
        /// Being static, the event is shared by every instance of the form. A handler attached to
        /// it stays referenced until it is removed explicitly, even after the form that used it is
        /// closed.
        /// </summary>
        public static event AddDocumentEvent eAddDocumentEvent;

        /// <summary>
        /// Public fields below are configured directly by callers, with no validation; the -1
        /// initializers mark mail ids that have not been supplied.
        /// </summary>
        public int iParentCorMailId = -1;
        public int iGroupCorMailId = -1;
        public int iPartID;
        public int iDependent;
        public int iDisableFetchMode;
        public int iFetchOption;
        public int iFetch_Mode;
        public int iFetch_Option;
        public int isFirstTimeLoad;
        public int iParentAddedAsReleased;
        /// <summary>
        /// Separate from the private iWFTEAMID and sWFTEAMNAME fields; assigning this does not
        /// update them.
        /// </summary>
        public int iWFTeamID = -1;
        public string sWFTeamName = string.Empty;
        public string sTaskBasedFilePath = string.Empty;
        public string sGroupCaption = string.Empty;
        public bool bAddTaskRelatedDoc;
        public bool bFromTaskRelatedItem;
        public bool bIsClearXrefPath;
        public int AddTaskRelatedDocAttemptCount;
        public DataSet oDsPartInfo;
        public DataSet oDsDocStr;
        public DataSet oDsCorrespondence;
        public bool IsLinkCreationMode;
        public bool IsFromBOM;
        public int CalledForClientComments;
        public int LinkCorrespodence;
        public int PromptToSend;
        public int OrderRev;
        public int CalledForTask;
        public int TaskRevNo;
        public int DragDropOption;
        public int MailID = -1;
        public int ViewCategoryAndType;
        public int ViewCategoryList;
        public int Predefined_RevisionNumber = -1;
        /// <summary>
        /// This public FolderID is its own field and does not read or write the private iFolderID.
        /// </summary>
        public int FolderID = -1;
        public string DocumentNo = string.Empty;
        /// <summary>
        /// Each wrapper property below only forwards to its backing field, with no checks or side
        /// effects. Assigning null to a string property replaces the empty-string default with
        /// null.
        /// </summary>
        public string ParentDocNumber { get { return sParentDocNumber; } set { sParentDocNumber = value; } }
        public string DocumentNumber { get { return sDocNumber; } set { sDocNumber = value; } }
        public string DocumentDesc { get { return sDOCDESC; } set { sDOCDESC = value; } }
        public string DocumentSheetNumber { get { return sSHEETNO; } set { sSHEETNO = value; } }
        public string ClientDocumentNumber { get { return sClientDocNumber; } set { sClientDocNumber = value; } }
        public string VendorDocumentNumber { get { return sVendorDocNumber; } set { sVendorDocNumber = value; } }
        public string FilePath { get { return sFilePath; } set { sFilePath = value; } }
        /// <summary>
        /// Read-only; the value can only be set inside the class, through sFileType.
        /// </summary>
        public string FileType { get { return sFileType; } }
        public string OrderNo { get { return sOrderNo; } set { sOrderNo = value; } }
        public int OrderID { get { return iOrderID; } set { iOrderID = value; } }
        public int DocGenKey { get { return iDocGenKey; } set { iDocGenKey = value; } }
        /// <summary>
        /// Read-only, so callers can learn the resulting document id but not set it; it stays 0
        /// until assigned internally because iDocID has no -1 initializer.
        /// </summary>
        public int DocumentID { get { return iDocID; } }
        /// <summary>
        /// Read-only; returns -1 unless iWorkflowStarted has been assigned.
        /// </summary>
        public int WorkflowStarted { get { return iWorkflowStarted; } }
        public int DefaultWorkflowID { get { return iDefaultWorkflowTeamID; } }
        public string DefaultWorkflowName { get { return sDefaultWorkflowName; } }
        public int TaskID { get { return iTaksID; } set { iTaksID = value; } }
        /// <summary>
        /// IsTaskDocument and IsDocumentTask share iTaskDocument, so they always return the same
        /// value. Setting IsDocumentTask to 1 makes IsTaskDocument read 1 as well.
        /// </summary>
        public int IsTaskDocument { get { return iTaskDocument; } set { iTaskDocument = value; } }
        public int IsDocumentTask { get { return iTaskDocument; } set { iTaskDocument = value; } }
        public int PreventWorkflow { get { return iPreventWorkflow; } set { iPreventWorkflow = value; } }
        public int SelectedIndex { get { return iSelectedIndex; } set { iSelectedIndex = value; } }
        public int CalledForCorrespondence { get { return iCalledForCorrespondence; } set { iCalledForCorrespondence = value; } }
        public int CalledForOrder { get { return iCalledForOrder; } set { iCalledForOrder = value; } }
        public int CalledForAddAssociatedDocuments { get { return iAssociatedDocuments; } set { iAssociatedDocuments = value; } }
        public int CallingFromWorksspace { get { return iCalledFromWS; } set { iCalledFromWS = value; } }
        public int CallingFromDocDetails { get { return iCalledFromDocDetails; } set { iCalledFromDocDetails = value; } }
        public int CallingFromMyDocWorksspace { get { return iCalledFromMyDocWS; } set { iCalledFromMyDocWS = value; } }
        /// <summary>
        /// Computed on each read, not stored: it is 1 when bIsAnyDocAdd is true or iDocID is
        /// positive. For example, a new form (false, 0) gives 0, and iDocID 57 gives 1 even while
        /// bIsAnyDocAdd is false.
        /// </summary>
        public int iDocAdded { get { return bIsAnyDocAdd || iDocID > 0 ? 1 : 0; } }
        public int ProjectDocument { get { return iProjectDocument; } set { iProjectDocument = value; } }
        public int IDocNumberEQLToPartNoGenoCode { get { return iDocNumberEQLToPartNoGenoCode; } set { iDocNumberEQLToPartNoGenoCode = value; } }
        public int MailDirection { get { return iMAILDIRECTION; } set { iMAILDIRECTION = value; } }
        /// <summary>
        /// Returns -1 until a parent id is set, because iParent_Doc_id starts at -1.
        /// </summary>
        public int ParentDocId { get { return iParent_Doc_id; } set { iParent_Doc_id = value; } }
        public int updWeightage { get { return iupdWeightage; } set { iupdWeightage = value; } }
        /// <summary>
        /// Returns null until a DataSet is assigned, since oDsRef has no initializer.
        /// </summary>
        public DataSet ODsRef { get { return oDsRef; } set { oDsRef = value; } }
        public DataSet MapFields { get { return oDsMapFields; } set { oDsMapFields = value; } }
        public DataSet CategoryList { get { return oDsCategoryList; } set { oDsCategoryList = value; } }
        /// <summary>
        /// Write-only. It overwrites the same oDsDocAsso field the association constructor sets, so
        /// whichever assignment runs last wins.
        /// </summary>
        public DataSet SetXrefDataset { set { oDsDocAsso = value; } }
        #endregion

        /// <summary>
        /// Every other constructor reaches this one through this(...), so the controls are built by
        /// InitializeComponent before any of their fields are assigned.
        /// </summary>
        public frmAddDocument()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The field keeps its own copy of the value passed in, so reassigning the caller's
        /// variable afterwards does not change oTools.
        /// </summary>
        public frmAddDocument(ref Shared.Tools roTools) : this()
        {
            oTools = roTools;
        }

        /// <summary>
        /// Runs after this(ref roTools), so controls and oTools are both set before the association
        /// DataSet is stored.
        /// </summary>
        public frmAddDocument(ref Shared.Tools roTools, DataSet oDsAssociation) : this(ref roTools)
        {
            oDsDocAsso = oDsAssociation;
        }

        /// <summary>
        /// riDocID is passed by ref but only read here; its value is copied into iBOMDocID, and the
        /// caller's variable is not changed. The bool argument sets the public IsFromBOM field.
        /// </summary>
        public frmAddDocument(ref Shared.Tools roTools, DataSet roDsBomDtl, ref int riDocID, bool bIsFromBOM) : this(ref roTools)
        {
            oDsBomDtl = roDsBomDtl;
            iBOMDocID = riDocID;
            IsFromBOM = bIsFromBOM;
        }

        #region Controls
        /// <summary>
        /// Public image lists, so callers and other forms can reach them directly; nothing here
        /// assigns them.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages16;
        public System.Windows.Forms.ImageList imgImages32;
        #endregion

        #region Native
        /// <summary>
        /// Imports urlmon's FindMimeFromData, which detects a MIME type from a byte buffer, a URL,
        /// or both. The uint result is the call's HRESULT, and on success ppwzMimeOut points to a
        /// string allocated by the API that the caller must read with Marshal.PtrToStringUni and
        /// release with Marshal.FreeCoTaskMem. The string parameters are marshalled explicitly as
        /// LPWStr, so CharSet.Auto does not change how they are passed.
        /// </summary>
        [DllImport("urlmon.dll", EntryPoint = "FindMimeFromData", CharSet = CharSet.Auto)]
        private static extern uint FindMimeFromData(IntPtr pBC,
            [MarshalAs(UnmanagedType.LPWStr)] string pwzUrl,
            [MarshalAs(UnmanagedType.LPArray)] byte[] pBuffer,
            uint cbSize,
            [MarshalAs(UnmanagedType.LPWStr)] string pwzMimeProposed,
            uint dwMimeFlags,
            out IntPtr ppwzMimeOut,
            uint dwReserverd);
        #endregion
    }
}
