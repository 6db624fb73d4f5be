using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;

using Utilities;
using Shared;
using DevExpress.XtraEditors.Controls;
using WSecurity;
using DevExpress.XtraGrid.Columns;
namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        public bool bAddTaskRelatedDoc = false;
        public DataSet oDsRevMapping = new DataSet();
        public DataSet oDsMatchingTasks = new DataSet();
        //D2148
        public bool bNewDocForReleaseTransmittal = false;
        public int iOrderIdFromTransmittal = -1;
        string[] sFiles = null;
        string[] sAttchFiles = null;
        int iGenoKey = -1;
        // The sFilepath is a common message for showing combined error messages of Files Re-names.
        //          For example:
        //          When we choose like 100 files and if any of the 30 files are already in the 
        //          File Share System then all the 30 files which are in the system will be displayed
        //          as the message every time we add the Docs..., so the above 30 rows will be added 
        //          to the string and shown to the user at the end of entire Docs. 
        public string sFilePath = string.Empty;

        //to save the custom property of doc .. later inherit under task
        public DataSet oDsMapFields = new DataSet();
        private bool _bWBSBulkAddRlatedItmUI = false;
        /// <summary>
        /// Stays -1 when CONFIG_DOC returns no row; an unparsable value makes TryParse set it to 0.
        /// </summary>
        int iAllowCheck = -1;
        private DataSet oDs_MatchingTasks = new DataSet();
        private int iUniqueID = 0;
        /// <summary>
        /// Filled by LoadCharDetails. Errors there are swallowed, so it may stay empty.
        /// </summary>
        private DataSet oDsChar = new DataSet();
        /// <summary>
        /// Variable to count the total no. of additions whether successful ot not
        /// </summary>
        private int iNoOFDocs = 1;

        private DataSet oDsPrsnlFldr = new DataSet();

        /// <summary>
        /// This variable will be set to true if the user selects for adding document with advanced options
        /// </summary>
        private bool bAdvanced = false;

        /// <summary>
        /// D0458 Has information about the Document num generation rule set to the Type of Document
        /// </summary>
        private DataSet oDsADNumbering = new DataSet();

        /// <summary>
        /// Basic Document No Settings
        /// </summary>
        private string sBasicValue = string.Empty;

        /// <summary>
        /// To Indicate Whether the Form is closed or not
        /// </summary>
        private bool bFormClosed = false;
        //D0324
        System.IO.DirectoryInfo dInfo = null;
        System.IO.FileInfo[] ofile = null;
        System.IO.DirectoryInfo[] ofolder = null;

        private int iSelectedMatch = -1;
        OleDbConnection oOledbExcelConnection = null;
        OleDbDataAdapter oOledbExelAdapter = null;
        /// <summary>
        /// In bulk-attach mode, CLIENT_DOC_NO, VENDOR_DOC_NO and SHEET_NO in the first table are
        /// renamed to TASK_CLIENT_NO, TASK_VENDOR_NO and TASK_SHEET_NO, but only when that table
        /// has rows. Code reading the old names afterwards will not find them.
        /// </summary>
        DataSet oDsTasksDocuments = new DataSet();

        private DataSet oDsCustomLov = null;
        private DataSet oDsCustomLovValues = null;

        /// <summary>
        /// Starts at -2 and is exposed through OrderID.
        /// </summary>
        int iOrderId = -2;
        int iLineItemID = -1;
        string sOrderNo = string.Empty;
        int iOrderRevID = 0;
        string sOrderRevNo = string.Empty;
        int iIntRevno = 0;
        string sprojectName = string.Empty;
        int iTaskID = -1;
        int iTaskRevNo = 0;
        int iGeno_Type = 0;
        int iFolderID = -1;
        int iIsFromTaskDetails = -1;
        int iAttach = -1;
        int iNCounter = 0;
        int iCalledFromWS = 0;
        int iCalledFromDocDetails = 0;
        string sParentDocNumber = string.Empty;
        /// <summary>
        /// Starts at 2 and is exposed through DragDropOption.
        /// </summary>
        private int iMailDragDropOption = 2;
        private bool bisFromExplorer = false;
        public bool bFromTaskRelatedItem = false;
        private bool bVendorOriginUser = false;
        private int iSelectedTemplateID = -1;

        private int iCalledForTemplate = -1;
        string sSelectedGenealogyDesc = string.Empty;
        int iSelectedGenealogyKey = -1;
        string sSelectedOrderDesc = string.Empty;
        int iSelectedOrderID = -1;
        private bool bForMultipleTemplate = false;
        public bool bUpdated = false;
        string[] sGroupColumnsNoraml = null;
        string[] sGroupColumnsCustom = null;
        private int iSelectedAreaCodeID = -1;
        string sOrderDesc = string.Empty;
        private string[] sAdvanceTaskId = new string[1];
        int iTemplateID = 0;
        int iCanChangeNumbLogic = 0;
        /// <summary>
        /// When true, OnLoad asks NumberGen for one number per grid row using iTemplateID and the
        /// first row's PROJECT_ID. DOCUMENT_NO is written only when the generated count matches the
        /// row count exactly, e.g. 5 numbers for 5 rows; otherwise the rows are left as they were.
        /// </summary>
        private bool bNumberingTemplate = false;
        private DataSet oDsNumOptions = new DataSet();
        //RefTypeChange
        public int iExGenoKey = 0;

        public int iGeno_Key = 0;
        //doc refer for submittal
        public bool bisFromSubmittal = false;
        //Custom Inherit
        public int iTaskIdtoInheritCustomProp = 0;
        public string sGenealogyString = "";
        public int iExInternalrevNo = 0;
        public int iExRevId = 0;
        public string sExplExternalRevNo = string.Empty;
        //pdf
        public int iExGeno_Type = 0;
        public string sExWorkflowname = string.Empty;
        public int iExWorkflowid = 0;
        public int iExAddasReleased = 0;
        public int iExStartWorkFlow = 0;
        public int iExMailDirection = 0;

        // Send to Multi Gereno Grid :DefaultCategory
        string sDefaultCorresPondence = string.Empty;
        int iDefaultGeno_key = 0;
        int iDefaultCorrespondence_type = 0;

        DataSet oDsUpdateFlagTemp = new DataSet();
        int iDefaultRevID = 0;
        int iDefaultInTRevNo = 0;
        string sDefaultRevNo = string.Empty;
        string strPFName = string.Empty;
        string sCoresType = string.Empty;
        int iRevNoNotformTask = 0;
        string connString = "";
        DataRelation oDrTaskRelation = null;
        DataRelation oDrGenealogyRelation = null;
        DataSet oDsGobal = new DataSet();
        private int iCurClassId = -1;
        private int icurCharId = -1;
        private GridColumn GridCol = null;
        private List<GridColumn> GridColCollection = new List<GridColumn>();
        private DataSet oDsCustomChar = new DataSet();



        /// <summary>
        /// EnableColumnsForBulkAttach resets this to 0, matching the button caption "Switch to
        /// Custom Attributes View".
        /// </summary>
        private int iUpdateCustomMode = 0;//0-fre1, 1-cust
        private DataSet oDsDocuments = new DataSet();
        /// <summary>
        /// Must contain a "Documents" table before OnLoad runs, because OnLoad indexes
        /// Tables["Documents"] without a check; any exception there is only logged, so the rest of
        /// the setup is skipped silently.
        /// </summary>
        private DataSet oDsGrid = new DataSet();
        DataRow[] oDrRevMapping = null;
        private DataSet oDsCopy = new DataSet();
        private DataSet oDsWbs = new DataSet();
        private DataSet oDsTransDocs = null;
        private DataSet oDsReference = new DataSet();
        private DataSet oDsRevSeries = new DataSet();
        private DataSet oDsRef = new DataSet();
        /// <summary>
        /// Filled from a copy of the first successful template generation only while it is null or
        /// has no tables, so an earlier result is never overwritten.
        /// </summary>
        private DataSet oDsUpdateFlag = new DataSet();
        private DataSet oDsRevisionSeriesMapping = new DataSet();
        private int iInsideTask = 0;
        private int iAlreadyAddedCustom = 0;
        private DataSet oDsRoutingSettings = new DataSet();
        private DataSet oDsRevTemp = new DataSet();
        private DataSet oDsMails = new DataSet();
        private DataSet oDsCorporateDocs = new DataSet();
        /// <summary>
        /// When true, OnLoad merges the corporate document details and hides the file path column.
        /// </summary>
        private bool blCorporate = false;
        private DataSet oDsCustom = null;
        private int iCorrespondenceOlny = 1;
        /// <summary>
        /// When true, Load hides the matching-tasks item and disables the template item.
        /// </summary>
        private bool bForTask = false;
        private DataSet oDsPFProperties2Inherit = null;
        private bool bInherit_PFRules_OnGenoChange = false;
        private int ExplicitGenoChangeCount = -1; /* -1 = Actual Explicit Change, 
                                                     0 = InitialReadingComplete
                                                     1,2,3,4... = Implicit Changes */
        private DataTable oDtAutoLinkDetails = new DataTable();
        private DataSet oDsWrenchLOVLoad = new DataSet();
        private bool bRefreshExplorerData = false;
        private bool bStartAddDocument = false;
        private DataSet _oDsNucleusDocument = null;
        private DataSet _oDsDocs = null;
        private DataSet _oDsWfUsers = null;
        /// <summary>
        /// Set to 1 only by the submittal constructor. Load adds the submittal rows and OnLoad
        /// hides the file columns and template items when it is 1. EnableColumnsForBulkAttach shows
        /// the file path column for any value other than -1.
        /// </summary>
        public int iCallFromSubmittal = -1;
        public int iSubmittalId = -1;
        public DataSet oDsSubmittal = null;
        private DataSet oDsCommonExcel = new DataSet();
        /// <summary>
        /// Switches EnableColumnsForBulkAttach between the task-matching column layout and the
        /// plain layout. When true, oDsTasksDocuments must already hold a table.
        /// </summary>
        public bool bBulkAttachDocsToMultyTasks = false;
        /// <summary>
        /// Together with the login name, picks the cached link or reference choice from
        /// wbsAttachementLinkReferType.xml on load.
        /// </summary>
        public int iWbsId = 0;
        /// <summary>
        /// Filled by GetLovMasterDetails, which swallows failures, so this may stay empty.
        /// </summary>
        private DataSet oDsLovMaster = new DataSet();
        private bool bAddtoWrenchClick = false;
        int iCreateTempGenoKey = -1;

        double lDirectorySize = 0;
        private List<string> lRiestrictedFields = new List<string>();
        int iViewFileId = 0;
        bool bCompleteFileUpload = false;

    }
}
