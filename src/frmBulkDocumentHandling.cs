/*
 * Partial Windows Forms class for bulk document handling. It declares the form's control fields:
 * navigation bars, a toolbar, two grids with their columns and repository editors, file dialogs
 * and background workers. It also exposes public properties that callers use to set state on the
 * form, such as file lists, the access mode, Outlook mail data and flags about where the form was
 * opened from. Localise hands the form instance to CGuiApi.CustomiseUI and ignores any exception
 * it throws. Get_WF_Name reads a genealogy key's workflow team name, team id, add-as-released flag
 * and start-workflow flag through oTools, so oTools must be assigned before it is called.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Shared;
using WBizLogics;
using DocumentTools;
using Lassalle.Flow;
using DevExpress.XtraNavBar;
using Workflow;
using System.IO;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Reflection;



namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {

        /// <summary>
        /// Public DateTime fields that other classes can read or assign directly. DateTime is a
        /// value type, so each one holds DateTime.MinValue until something assigns it, and code
        /// reading them must be ready for that value.
        /// </summary>
        public DateTime odttimeExpRecBackDate;
        public DateTime odttimeLetterDate;
        public DateTime odttimeReceiptDate;
        public DateTime odttimeIssueDate;
        public DateTime odttimeExpRplyDate;
        public DateTime odttimeCustomDate;
        public DateTime odttimeEndOfLife;
        /// <summary>
        /// Backing field for EAddFileType. As an enum field it holds the member whose underlying
        /// value is zero until a caller sets the property.
        /// </summary>
        private Enumerators.AddFileType eAddFileType;
        /// <summary>
        /// Shared Tools instance, assigned through the OTools property. Get_WF_Name calls
        /// oTools.GetData, oTools.Native and oTools.ErrorLog on it, so it has to be set before that
        /// method runs. If it is null, the NullReferenceException is caught, and the logging
        /// attempt in the catch block fails silently.
        /// </summary>
        private Tools oTools;
        private int iFocusedGenoKey = -1;
        /// <summary>
        /// Single backing field for both AccessMode and ECallFrom. A value written through either
        /// property is what the other one returns.
        /// </summary>
        CEnum.MultipleDocumentAccessMode eCallFrom;
        public string sDOcOriginType;
        public int iDOcOriginType;
        /// <summary>
        /// Starts as null. Code that uses it has to assign it or check for null first.
        /// </summary>
        private Workflow.cWorkFlow oWF = null;
        /// <summary>
        /// Field initialisers run before the constructor body, so an AddFlow instance already
        /// exists by the time any constructor code uses afWorkFlow.
        /// </summary>
        private AddFlow afWorkFlow = new AddFlow();
        public LinkCreationData oLinkCreationData;
        /// <summary>
        /// Designer control fields from here on: navigation bar groups and items, toolbar buttons,
        /// grids with their views and columns, and repository editors. Reference-type fields are
        /// null until assigned, so none of these can be used before the form's controls have been
        /// created.
        /// </summary>
        private NavBarControl navBarControl1;
        private NavBarControl navBarControl2;
        private NavBarGroup navBarGroupRoutingOptions;
        private NavBarItem navBarItemStageSelection;
        private NavBarGroup navBarGroup1;
        private NavBarItem navBarItemSelectFiles;
        private NavBarItem navBarItemGenOptions;
        private NavBarItem navBarItemNumbOptions;
        private NavBarItem navBarItemWFOptions;
        private NavBarItem navBarItemProperties;
        private NavBarGroup navItemTaskProperties;
        private NavBarItem navBarItemRelation;
        private NavBarGroup navBarGroup2;
        private NavBarItem navBarItemGenTemplt;
        private NavBarItem navBarItemBulkImprt;
        private NavBarItem navBarItem2;
        private ToolStrip toolStrip1;
        private ToolStripButton tbnAddtoWrench;
        private ToolStripButton tbnUpdateCustom;
        private ToolStripButton tbnClose;
        private Panel panel1;
        /// <summary>
        /// Task grid. It carries the gvTaskrelDocuments and gvTask views declared below, and its
        /// columns are the gc fields that follow up to gvTask.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdTask;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTaskrelDocuments;
        private DevExpress.XtraGrid.Columns.GridColumn gcComments;
        private DevExpress.XtraGrid.Columns.GridColumn gcFile_path;
        private DevExpress.XtraGrid.Columns.GridColumn gcRelation;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riTcmbRelation;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentGenealogy;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riTbtnGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riTbtndocgen;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcVendorDocumentNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riTtSheet;
        private DevExpress.XtraGrid.Columns.GridColumn gcNoofsheets;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetSize;
        private DevExpress.XtraGrid.Columns.GridColumn gcProjectNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcProjectID;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkflowName;
        private DevExpress.XtraGrid.Columns.GridColumn gcRouterequired;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riTchkrouterequired;
        private DevExpress.XtraGrid.Columns.GridColumn gcNextstageName;
        private DevExpress.XtraGrid.Columns.GridColumn gcNextStageID;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessage;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTask;
        private DevExpress.XtraGrid.Columns.GridColumn gcWBS_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gcTASK_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gcSerialNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcTASK_NAME;
        /// <summary>
        /// Documents grid and its gvDocuments view. The gc columns and ri/rpi repository editors
        /// declared after it are the cells and in-place editors of this grid.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdDocuments;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDocuments;
        private DevExpress.XtraGrid.Columns.GridColumn gcSRLNO;
        private DevExpress.XtraGrid.Columns.GridColumn COMMENTS;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit ricboComments;
        private DevExpress.XtraGrid.Columns.GridColumn gcFilepath;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocgen;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocGenID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocID;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcClientDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gcVenDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcLcsStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnLcsStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rinumSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcNoSheets;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rinumNoofSheets;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetSizeDesc;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSheetSize;
        private DevExpress.XtraGrid.Columns.GridColumn gcProNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnProjectSelector;
        private DevExpress.XtraGrid.Columns.GridColumn gcProDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcProId;
        private DevExpress.XtraGrid.Columns.GridColumn gcWOrkFname;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnWorkflowSelector;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkFid;
        private DevExpress.XtraGrid.Columns.GridColumn gcValueCh;
        private DevExpress.XtraGrid.Columns.GridColumn gcLcsStCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserrevid;
        private DevExpress.XtraGrid.Columns.GridColumn gcAddAsrel;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkAddAsRelease;
        private DevExpress.XtraGrid.Columns.GridColumn gcShSID;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectDocumentNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectFile;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcExpectedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcreplyreq;
        private DevExpress.XtraGrid.Columns.GridColumn gcreplyedby;
        private DevExpress.XtraGrid.Columns.GridColumn gcletterdate;
        private DevExpress.XtraGrid.Columns.GridColumn gcReceiptDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcCorrespondenceRefNo;
        private RepositoryItemComboBox ricboRevisionNumber;
        private RepositoryItemImageComboBox ricboRevNumber;
        private GridColumn gcRevid;
        private GridColumn gcLcsRevid;
        private RepositoryItemComboBox ricboLCSrevNo;
        private RepositoryItemLookUpEdit riLcsRevNo;
        private RepositoryItemDateEdit ridtpExpectedreplydate;
        private RepositoryItemCheckEdit richkreplyrequired;
        private RepositoryItemButtonEdit ribtntoberplyby;
        private RepositoryItemDateEdit ridtpletterdate;
        private RepositoryItemDateEdit rireceiptdate;
        private RepositoryItemButtonEdit ribtncorresRefNo;
        private RepositoryItemComboBox ricboCorresponType;
        private GridColumn gcCorrespondenceType;
        private GridColumn gcToreplybyUname;
        private RepositoryItemLookUpEdit ricbSheetSize;
        private RepositoryItemComboBox ricboUserRevNo;
        private RepositoryItemCheckEdit richkroutrequired;
        private GridColumn gcRouteReq;
        private GridColumn gcworkflowMessage;
        private GridColumn gcWorklfowStage;
        private GridColumn gcWorkflowstageid;
        private RepositoryItemButtonEdit ribtnworkstageselection;
        private RepositoryItemLookUpEdit riTLTaskSheetsize;
        private RepositoryItemButtonEdit riTbtnnextStge;
        private GridColumn gcTaskName;
        private RepositoryItemComboBox riTcmbRevision;
        private RepositoryItemButtonEdit riTbtnWorkflowName;
        private GridColumn gcRevIntID;
        private RepositoryItemComboBox ricboLcsUserRevNo;
        private ContextMenuStrip mnuManage;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripButton tsbCloseProject;
        private ToolStripButton tsbRestore;
        private ToolStripButton tsbMinimize;
        private GridColumn gcDocType;
        private GridColumn gctDocumenttype;
        private OpenFileDialog oSelectExcel;
        private GridColumn gcreplyExpectedby;
        private GridColumn gcreplyExpectedUsername;
        private RepositoryItemButtonEdit ribLoVcombo;
        private RepositoryItemSpinEdit riNumericText;
        private RepositoryItemDateEdit riCustomDate;
        private RepositoryItemButtonEdit riTbtnCustproperties;
        private RepositoryItemSpinEdit ritnumCustProperties;
        private RepositoryItemDateEdit riTdtpCustprperties;
        private RepositoryItemButtonEdit ribtnReplayExpectedFrom;
        private ImageList imlView;
        private RepositoryItemCheckEdit richkprojectIn;
        private GridColumn gcProjectIndepent;
        private TextBox txttemp;
        private CheckBox chkAddRelSelectall;
        private GridColumn gcGenealogy;
        private GridColumn gcGenokey;
        private RepositoryItemTextEdit ritxtDocumentNumber;
        private RepositoryItemTextEdit ritxtDocDesc;
        private RepositoryItemTextEdit ritxtClientdocno;
        private RepositoryItemTextEdit riVenederDocno;
        private RepositoryItemTextEdit ritxtDocumentDesc;
        private RepositoryItemTextEdit ritxtClientDocumentNumber;
        private RepositoryItemTextEdit ritxtVenderDocumentNumber;
        private RepositoryItemTextEdit ritxtMessageforroute;
        private RepositoryItemButtonEdit richFileSelection;
        private OpenFileDialog ofADSimple;
        private RepositoryItemButtonEdit ritaskfilepath;
        private GridColumn gcfilename;
        private RepositoryItemTextEdit ritDocNumber;
        private GridColumn gcExpectedReplyDate;
        private GridColumn gcReceiptDate_new;
        private GridColumn gcTobeRepliedBY;
        private RepositoryItemDateEdit RPIExpectedReplydate;
        private RepositoryItemDateEdit RPIReceiptDate;
        private RepositoryItemButtonEdit RPIbtnTobeRepliedBy;
        private GridColumn gcTobeRepliedBYUserName;
        private RepositoryItemTextEdit repExternalAgncyTransmNumber;
        private GridColumn gcExtAgncyTransmNum;
        private GridColumn gcExtAgncyRecptDate;
        private GridColumn gcEndOfLife;
        private RepositoryItemDateEdit RPIEndOfLife;
        private RepositoryItemMemoExEdit rpMemoExEditComment;
        private RepositoryItemMemoExEdit rpiMemoExEditDocNo;
        private RepositoryItemMemoExEdit rpiMemoExEditDocumentDesc;
        private ToolStripMenuItem chooseColumnToolStripMenuItem;
        private RepositoryItemTextEdit rpitxtSheetNo;
        private RepositoryItemMemoExEdit rptCustomText;
        private GridColumn gCAgeingDaysPriority;
        private RepositoryItemImageComboBox rImgCBAgeingDaysPriority;
        private RepositoryItemComboBox rpiComboAuto;
        private ToolStripDropDownButton tlmView;
        private ToolStripMenuItem tsiNormalView;
        private ToolStripMenuItem tsiCustomAttributeView;
        private ToolStripMenuItem tsiAdvancedView;
        private ToolStripMenuItem tsiChooseColumns;
        private ToolStripMenuItem tsiSaveView;
        private GridColumn gcExist;
        private RepositoryItemCheckEdit rpiExist;
        private ImageList imageList;
        private ToolStripMenuItem freezeToolStripMenuItem;
        private ToolStripMenuItem unfreezeToolStripMenuItem;
        private DevExpress.Utils.ToolTipController toolTipController;
        private Label lblCount;
        private NavBarItem nbiManageTemplate;
        private GridColumn gcDocOriginName;
        private RepositoryItemButtonEdit rpiOriginName;
        private GridColumn gcTDocOriginName;
        private RepositoryItemButtonEdit riTOriginName;
        private GridColumn gcDocOrginType;
        private GridColumn gcTDocOrginType;
        private NavBarGroupControlContainer navBarGroupControlContainer1;
        private Button btnSearch;
        private LinkLabel lnkDefineRule;
        private CheckBox chkExistingDocs;
        private ComboBox cmbMatch;
        private NavBarGroup navBarGroup3;
        private GridColumn gcTaskN;
        private RepositoryItemButtonEdit rpiTaskName;
        private GridColumn gcMatch;
        private GridColumn gcRelationDoc;
        private RepositoryItemComboBox rpiRelation;
        private CheckBox chkSelectAll;
        private GridColumn gcIchk;
        private RepositoryItemCheckEdit rpiIchk;
        private GridColumn grcTaskDocNo;
        private GridColumn grcClient;
        private GridColumn grcVendor;
        private GridColumn grcSheet;
        private ToolStripButton tsbSelectAll;
        private ToolStripButton tsbDeselectAll;
        private NavBarItem navBarCustomProperties;
        private NavBarItem nbiTemplate;
        private GridColumn gcTemplate;
        private RepositoryItemButtonEdit rpiTemplate;
        private GridColumn grcFileID;
        private NavBarGroup navBarGroup4;
        private NavBarItem nbiDocWithoutFile;
        private NavBarGroupControlContainer navBarGroupControlContainer2;
        private GroupBox groupBox1;
        private Label lblNoOfFiles;
        private Button btnOK;
        private NumericUpDown nmNoOfFiles;
        private GridColumn gcAreaCodeID;
        private GridColumn gcAreaCode;
        private RepositoryItemButtonEdit rpiAreaCode;
        private GridColumn gcAreaDesc;
        private GridColumn gcArea_Code;
        private RepositoryItemButtonEdit rpiArea_Code;
        private GridColumn gcArea_Desc;
        private GridColumn gcArea_id;
        private GridColumn gc_ExtAgncyTransmNum;
        private RepositoryItemTextEdit rpiExternalAgncyTransmNumber;
        private GridColumn gc_ExtAgncyRecptDate;
        private RepositoryItemDateEdit repExternalAgncyTransRectDate;
        private GridColumn gcSystemID;
        private GridColumn gcSystemCode;
        private RepositoryItemButtonEdit rpiSystemCode;
        private GridColumn gcSystemDesc;
        private GridColumn gcSystem_Code;
        private GridColumn gcSystem_Desc;
        private GridColumn gcSysytem_ID;
        private RepositoryItemButtonEdit rpiSystem_Code;
        private NavBarGroup navBarGroup5;
        private NavBarGroupControlContainer navBarGroupControlContainer3;
        private GroupBox groupBox2;
        private Button btnPersonalFolder;
        private TextBox txtPersonalFolder;
        private Button btnOkPersonalFolder;
        private NavBarItem nbiPersonalFolder;
        private CheckBox chkPersonalFolder;
        private GridColumn gcPersonalFolderName;
        private GridColumn gcPersonalFolder_Name;
        private GridColumn gcApprovalRequirementDesc;
        private RepositoryItemButtonEdit rpiApprovalRequirementDesc;
        private GridColumn gcApprovalRequirementCode;
        private RepositoryItemTextEdit rpiText;
        private FlowLayoutPanel flpForFileUploadProgress;
        private Label lblFileUploadProgress;
        private ProgressBar pbFileUpload;
        /// <summary>
        /// BackgroundWorker runs DoWork on a thread-pool thread. Any update to these grids, labels
        /// or the progress bar from that work has to go through ProgressChanged, RunWorkerCompleted
        /// or a control Invoke, not be made directly from DoWork.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwFileUpload;
        private System.ComponentModel.BackgroundWorker bgwAddDocument;
        private GridColumn gcBypassOnStartWF;
        private System.ComponentModel.BackgroundWorker bgwFileUploadExcel;
        private Panel panel2;
        private Panel panel3;
        private NavBarItem nbiMatchingTasks;
        private RepositoryItemComboBox rpiComboWrench;
        private GroupBox groupBox3;
        private RadioButton rdoRefType;
        private RadioButton rdoLinkType;
        private Button btn_type_apply;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskGen;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnTSKSelectGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcAddAsOldRevision;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpCmbAddAsOldRevision;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisedOn;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiRevisedOn;
        /// <summary>
        /// A fourth BackgroundWorker, with the same threading rule as the three declared above.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgw_FileUploadExcelAssoDocuments;
        private ToolStripButton toolStripButton1;

        /// <summary>
        /// Reads and writes the same eCallFrom field as ECallFrom, so the two properties are
        /// interchangeable ways to get or set the access mode.
        /// </summary>
        public CEnum.MultipleDocumentAccessMode AccessMode
        {
            get { return eCallFrom; }
            set
            {
                eCallFrom = value;
            }
        }

        /// <summary>
        /// Exposes the oDsUpdateFlagTemp DataSet, which is a different field from the oDsUpdateFlag
        /// behind UpdateFlag. DataSet is a reference type, so the getter hands out the form's own
        /// instance, and any change a caller makes to its tables is seen by the form.
        /// </summary>
        public System.Data.DataSet MapFields
        {
            get { return oDsUpdateFlagTemp; }
            set
            {
                oDsUpdateFlagTemp = value;
            }
        }

        /// <summary>
        /// Returns and stores the oDsUpdateFlag reference itself. The setter keeps the caller's
        /// DataSet object, so later changes the caller makes to it stay visible through this
        /// property.
        /// </summary>
        public System.Data.DataSet UpdateFlag
        {
            get { return oDsUpdateFlag; }
            set
            {
                oDsUpdateFlag = value;
            }
        }

        /// <summary>
        /// Setter for the oTools field that Get_WF_Name depends on. Assign it before any code path
        /// reaches a database call.
        /// </summary>
        public Tools OTools
        {
            get { return oTools; }
            set
            {
                oTools = value;
            }
        }
        /// <summary>
        /// Second accessor over eCallFrom, identical in behaviour to AccessMode.
        /// </summary>
        public CEnum.MultipleDocumentAccessMode ECallFrom
        {
            get { return eCallFrom; }
            set
            {
                eCallFrom = value;
            }
        }

        /// <summary>
        /// Arrays are reference types. The setter stores the caller's array without copying it, so
        /// changing elements in the caller's array also changes what sFiles holds.
        /// </summary>
        public string[] SFiles
        {
            get { return sFiles; }
            set
            {
                sFiles = value;
            }
        }
        /// <summary>
        /// Stores and returns the sAttchFiles array reference. As with SFiles, the caller and the
        /// form share one array instance.
        /// </summary>
        public string[] SAttachments
        {
            get { return sAttchFiles; }
            set
            {
                sAttchFiles = value;
            }
        }

        /// <summary>
        /// Gets and sets iGenoKey directly, with no range check. Any int, including negative
        /// values, is accepted.
        /// </summary>
        public int IGenoKey
        {
            get { return iGenoKey; }
            set
            {
                iGenoKey = value;
            }
        }

        /// <summary>
        /// Property named IAttcah that reads and writes the iAttach field.
        /// </summary>
        public int IAttcah
        {
            get { return iAttach; }
            set
            {
                iAttach = value;
            }
        }

        /// <summary>
        /// used to identify form initiated from Task Details form for editing
        /// </summary>
        public int IsFromTaskDetails
        {
            // The value is an int, so callers compare it with numbers rather than testing it as a
            // bool.
            get { return iIsFromTaskDetails; }
            set
            {
                iIsFromTaskDetails = value;
            }
        }

        /// <summary>
        /// used to find whether the form is initiated from File Explorer for Add or Add As Relates
        /// </summary>
        public Enumerators.AddFileType EAddFileType
        {
            // Plain get and set over eAddFileType, with no validation of the enum value assigned.
            get { return eAddFileType; }
            set
            {
                eAddFileType = value;
            }
        }

        /// <summary>
        /// Returns and stores the oDsMails DataSet reference. The form and the caller share the
        /// same object.
        /// </summary>
        public System.Data.DataSet OutlookMailData
        {
            get { return oDsMails; }
            set
            {
                oDsMails = value;
            }
        }

        /// <summary>
        /// Reads and writes the bisFromExplorer field, so code elsewhere that tests bisFromExplorer
        /// sees whatever was set through IsFromOutLook.
        /// </summary>
        public bool IsFromOutLook
        {
            get { return bisFromExplorer; }
            set { bisFromExplorer = value; }
        }

        public string OrderDesc
        {
            get { return sOrderDesc; }
            set { sOrderDesc = value; }
        }

        /// <summary>
        /// Plain string accessor over sParentDocNumber. Null is accepted and stored as is.
        /// </summary>
        public string ParentDocNumber
        {
            get { return sParentDocNumber; }
            set { sParentDocNumber = value; }
        }

        /// <summary>
        /// Used to identify Add related items from WBS. false --> no WBS Add related items, true --> during WBS add related items.
        /// </summary>
        public bool bWBSBulkAddRlatedItmUI
        {
            // Getter and setter pass straight through to _bWBSBulkAddRlatedItmUI. That field is a
            // bool, so it reads false until set.
            get { return _bWBSBulkAddRlatedItmUI; }
            set { _bWBSBulkAddRlatedItmUI = value; }
        }

        #region Initialization
        /// <summary>
        /// Sends the form to CGuiApi.CustomiseUI, keyed by the executing assembly's name. Any
        /// exception from that call is caught and discarded, so a failure here never reaches the
        /// caller.
        /// </summary>
        private void Localise()
        {
            CGuiApi oGuiApi = new CGuiApi();
            System.Windows.Forms.Form oParentForm = null;
            string sErrorMsg = string.Empty;

            try
            {
                // `this` cannot be passed by ref inside a class, so it is first copied into a
                // local variable that can be handed to CustomiseUI as a ref argument.
                oParentForm = this;
                // Assembly.GetExecutingAssembly().GetName().Name gives the simple name of the
                // assembly that holds this form, without version or culture. That name is the
                // first argument to CustomiseUI.
                if (oGuiApi.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref oParentForm, ref sErrorMsg) == 1)
                {
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Looks up the DP_LEVEL_DOC row for genealogy key iDoc_Gen, left-joined to WF_TEAM_MST on
        /// the workflow team id, and copies values from the first returned row into the ref
        /// arguments. It returns 1 when a row is found. It returns -1 when no row comes back, when
        /// GetData reports failure, or when any exception occurs. Each ref argument is overwritten
        /// only when its column has a value, so callers should preset defaults. Example: a row with
        /// WF_TEAM_NAME "Review", WF_TEAM_ID 7, ADD_AS_RELEASED 1 and START_WORKFLOW null sets
        /// srWF_Name to "Review", iWF_id to 7 and iAddAsReleased to 1, leaves iStartWF unchanged,
        /// and returns 1.
        /// </summary>
        private int Get_WF_Name(int iDoc_Gen, ref string srWF_Name, ref int iWF_id, ref int iAddAsReleased, ref int iStartWF)
        {
            // Starts at -1, so every path that does not reach the success assignment below,
            // including the catch, reports failure.
            Int32 iRetVal = -1;
            DataSet ds = new DataSet();
            try
            {
                String sErrorMsg = string.Empty;
                // The whole statement is passed as a single element of the column-name array that
                // oTools.GetData takes. The key is appended with iDoc_Gen.ToString(), so the query
                // always filters on exactly one integer GENO_KEY value.
                string[] strColNames = { "*, SELECT WF_TEAM_NAME,WM.WF_TEAM_ID,ADD_AS_RELEASED,START_WORKFLOW FROM DP_LEVEL_DOC DP LEFT JOIN  WF_TEAM_MST WM ON WM.WF_TEAM_ID=DP.WORK_FLOW_TEAM_ID  WHERE GENO_KEY =" + iDoc_Gen.ToString() };
                // A GetData result below 1 is treated as failure. The error text becomes an
                // exception, which moves control to the catch block, where it is logged and -1 is
                // returned.
                if (oTools.GetData(oTools.Native, strColNames, ref ds, ref sErrorMsg) < 1)
                    throw new Exception(sErrorMsg);

                // Nested guards mean a null DataSet, a DataSet with no tables, or a first table
                // with no rows all skip the assignments and leave iRetVal at -1.
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Only the first row is used if the key matches several. Because of
                            // the LEFT JOIN, a document level with no linked team gives DBNull
                            // here, and ToString turns that into an empty string, so srWF_Name
                            // becomes empty rather than null.
                            srWF_Name = ds.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();

                            // A DBNull team id converts to an empty string and is skipped, which
                            // leaves the caller's iWF_id untouched. A non-numeric value makes
                            // Convert.ToInt32 throw, which sends control to the catch block.
                            if (ds.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                            {
                                iWF_id = Convert.ToInt32(ds.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
                            }
                            // Same rule as the team id: only a non-empty ADD_AS_RELEASED is
                            // converted. By that point srWF_Name, and possibly iWF_id, have
                            // already been written, so a conversion failure here leaves them
                            // changed even though the method returns -1.
                            if (ds.Tables[0].Rows[0]["ADD_AS_RELEASED"].ToString() != string.Empty)
                            {
                                iAddAsReleased = Convert.ToInt32(ds.Tables[0].Rows[0]["ADD_AS_RELEASED"].ToString());
                            }
                            // The DBNull test and the length test both reject a missing
                            // START_WORKFLOW value before conversion. A null column therefore
                            // leaves iStartWF as the caller passed it.
                            if (ds.Tables[0].Rows[0]["START_WORKFLOW"] != DBNull.Value && ds.Tables[0].Rows[0]["START_WORKFLOW"].ToString().Length > 0)
                            {
                                iStartWF = Convert.ToInt32(ds.Tables[0].Rows[0]["START_WORKFLOW"].ToString());
                            }
                            // Success is recorded only after all four columns have been read
                            // without an exception. A row whose team columns are all null still
                            // returns 1.
                            iRetVal = 1;
                        }
                    }
                }

                return iRetVal;

            }
            catch (Exception ex)
            {
                // The logging call has its own try/catch, so an error while writing the log, such
                // as oTools being null, cannot escape Get_WF_Name. The method still returns
                // normally with -1.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }

                // iRetVal is returned from the catch rather than a fresh -1. Because the success
                // assignment is the last step in the try, its value here is always the initial -1.
                return iRetVal;
            }
            finally
            {
                ds = null;
            }
        }
    }
}
