/*
 * A Windows Forms dialog that shows a main document's references in a tree and lets the user
 * fetch, review and save them, or cancel. Each constructor puts the form in one mode by setting
 * flags such as bForAdd, bFetchXref, IsFromBOM, ShowBOM and IsForCheckIN, and by deciding which
 * buttons are enabled or visible; the button handlers then branch on those flags. Fetch fills the
 * reference set from the native application. OK checks dependencies and, in add mode, saves the
 * references before setting iReturn to 1, the value the Cancelled property tests. A private group
 * of helpers finds the first-level dependent references already stored, asks the database how many
 * documents link each one, and removes the ones that no document links.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using System.Xml.Serialization;
using DevExpress.XtraNavBar;
using Shared;

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        /// <summary>
        /// Tools object passed in by every constructor; it supplies the application name for
        /// message boxes, the error log and database access.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Created on first use in DeleteOnCancel and kept for later calls, so its ShowMessage flag
        /// has to be restored after every removal.
        /// </summary>
        private DocumentTools oDocTools;

        private DataSet oDsFetchOptions = new DataSet(); //To Store Options to exclude columns
        private int iAssociatedApplication = 0;
        private int iResetSettings = 0;
        private int iParialSearchWidth = 0;
        private string sErr = string.Empty;

        private int iWFteamId = 0;
        private string sWfTeamName = string.Empty;

        private int iSAddRasterImages = 0;

        private int iLevel = 1;


        private int iApplication = -1;

        private string sGenoName = string.Empty;
        private int iGenoKey = -1;

        private string sPartNo = string.Empty;
        private int iPartId = -1;
        private int iSlNo = -1;
        private bool bIsGenalogy = false;
        private bool bIsPart = false;

        private DocumentTools.LinkCreationData oLinkCreationData;
        List<DevExpress.XtraTreeList.Nodes.TreeListNode> oSlctdNode = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
        DataSet oDsNumOptions = new DataSet();
        DataSet oDsRevisionSeriesMapping;

        private int isCirRefFound = 0;
        ArrayList objAListIcon = new ArrayList();
        DataSet oDsDrag = null;
        DataSet oDsCopy = null;

        public DataTable oDtCheckinDetails = new System.Data.DataTable();
        public DataTable oDtLinkDetails;

        /// <summary>
        /// Stays -1 until btnOK_Click finishes; Cancelled is true for any value other than 1, so
        /// closing the form any other way counts as cancelled.
        /// </summary>
        public int iReturn = -1;
        public DocumentTools.CopyPurpose SpecialCopyPurpose = Document.DocumentTools.CopyPurpose.Copy;

        WSecurity.CSecurity oCsecurity = null;
        bool bSecurity = false;

        private DataSet oDsWF_Users = new DataSet();
        private DataSet oDsXrefDetailsChld = new DataSet();
        private DataSet oDsDocDetials = new DataSet();
        DataTable oDtCanCopy = new System.Data.DataTable();
        private object[,,] objIconArray;
        string sTargetDirectory = string.Empty;
        private int iBOM_DOCID = -1;
        private int iBOM_DocRevNo = -1;
        bool IsForCheckOut = false;
        private bool bForAdd = false;
        private int loopctr = 0;

        private int iOperationCancelled = 0;
        private int iOrderID = -2;
        private int iSelectedGENO_ID = 0;
        private int iDocNoEqualPartNo = -1;
        private int iDocNoEqualPartNoPartType = -1;
        private int iDocNoEqualPartNoGenoCode = -1;
        private int iOrderRev = 0;
        private DataSet oDsXrefsCopy = new DataSet();
        public int iRevNo = -1;
        public int iRevId = -1;
        public string sSheetSize = string.Empty;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMainFilename;
        private System.Windows.Forms.Button btnFetch;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip cmuXrefs;
        private System.Windows.Forms.ToolStripMenuItem mnuAddFromWrench;
        private System.Windows.Forms.ToolStripMenuItem mnuAddFromDisk;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveXref;
        private System.Windows.Forms.OpenFileDialog ofdSD;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveXref;
        private System.Windows.Forms.CheckBox chkClearReset;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.TreeList xtlXrefs;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcSL_NO;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcIDOC_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcRevision_no;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcFileName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcFilePath;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcFileExists;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcIS_ROOT;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcWRENCH_STATUS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcIS_FIRST_LEVEL;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcRequired;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcHAS_CHILD;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcMESSAGE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcParentSLNO;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiFileExists;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiWrenchStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiRequired;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiHasXrefs;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcQuantity;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcPart_no;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repPartNo;
        private System.Windows.Forms.Button btnBuildBom;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcPartID;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiPartNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcWFTeamName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcWF_TEAM_ID;
        private System.Windows.Forms.CheckBox chkPurgeAll;
        private System.Windows.Forms.CheckBox chkAudit;
        private System.Windows.Forms.ToolStripMenuItem mnuPurge;
        private System.Windows.Forms.ToolStripMenuItem mnuAudit;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckInXref;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcCOUT_BY;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraNavBar.NavBarControl navBarOptions;
        private DevExpress.XtraNavBar.NavBarGroup nvBrOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarAddFromWrench;
        private DevExpress.XtraNavBar.NavBarItem navBarAddFromDisk;
        private DevExpress.XtraNavBar.NavBarItem navBarRemove;
        private DevExpress.XtraNavBar.NavBarItem navBarSave;
        private DevExpress.XtraNavBar.NavBarItem navBarCheckIn;
        private DevExpress.XtraNavBar.NavBarItem navBarPurge;
        private DevExpress.XtraNavBar.NavBarItem navBarAudit;
        private DevExpress.XtraNavBar.NavBarItem nbiOpenWith;
        private System.Windows.Forms.ToolStripMenuItem tsmOpenWith;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcCIRCULAR_REF;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private System.Windows.Forms.LinkLabel lnklblLinkOptions;
        private System.Windows.Forms.Label lblFetchOptionDesc;
        private System.Windows.Forms.Label lblFetchModeDesc;
        private System.Windows.Forms.Label lblFetchOption;
        private System.Windows.Forms.Label lblFetchMode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcDependent;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiDependent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcDOC_GEN;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcDOC_NO;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcDOC_DESC;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcCheck_In;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiDocGen;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheckIn;
        private System.Windows.Forms.CheckBox chkCheckIn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcSHEET_NO;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcNO_OF_SHEETS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcSHEET_SIZE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcREV_SER_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcREV_NO;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcSHEET_SIZE_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcReplace;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiReplace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuPaste;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcIcons;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboIcon;
        private System.Windows.Forms.ImageList imlFileIcons;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcISCout;
        public System.Windows.Forms.ImageList imgImages32;

        #region Constructor


        /// <summary>
        /// Add mode that reuses the caller's document details and reference set. riObjectID is read
        /// once into iBOM_DOCID, and references are loaded because bFetchXref is set to true.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet oDsDocumentDetials, DataSet roDsBomDtls, ref int riObjectID, bool rIsFromBOM, ref DataSet roDsXref)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDocDetials = oDsDocumentDetials;
            iBOM_DOCID = riObjectID;
            // The caller's DataSet is assigned by reference, so rows the form adds or changes are
            // visible to the caller after the dialog closes.
            oDsXrefs = roDsXref;
            bForAdd = true;
            oDsBomDtl = roDsBomDtls;
            bFetchXref = true;
        }

        /// <summary>
        /// BOM build mode: OK and Fetch are disabled and only Build BOM is offered. The document
        /// structure set passed in becomes the form's reference set.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet roDsBomDtls, DataSet roDsDocStr, DataSet oDsBuildBOM, ref int riObjectID, bool rIsFromBOM, ref string sErr)
        {
            InitializeComponent();
            oTools = roTools;
            iBOM_DOCID = riObjectID;
            IsFromBOM = rIsFromBOM;
            bForAdd = true;
            oDsBomDtl = roDsBomDtls;
            oDsXrefs = roDsDocStr;
            btnOK.Enabled = false;
            btnFetch.Enabled = false;
            chkClearReset.Visible = false;
            btnBuildBom.Visible = true;
        }
        /// <summary>
        /// False by default. Only the constructors that set it and the LoadXrefs property turn on
        /// loading of references.
        /// </summary>
        bool bFetchXref = false;
        private WBizLogics.CBom oCBOM = new WBizLogics.CBom();
        /// <summary>
        /// Set after a fetch runs in add mode; btnCancel_Click deletes the zip file only when this
        /// is true.
        /// </summary>
        private bool bFetchClicked = false;
        /// <summary>
        /// View mode for the BOM of one document revision. bForAdd is false, so Fetch and OK do
        /// nothing that needs add mode, and both buttons start disabled.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet roDsBomDtls, DataSet roDsDocumentDetials, int riObjectID, int riObjectRevNo, bool rShowBOM, ref string sErr)
        {
            InitializeComponent();
            oTools = roTools;
            iBOM_DOCID = riObjectID;
            iBOM_DocRevNo = riObjectRevNo;
            ShowBOM = rShowBOM;
            bForAdd = false;
            oDsBomDtl = roDsBomDtls;
            oDsDocDetials = roDsDocumentDetials;
            btnOK.Enabled = false;
            btnFetch.Enabled = false;
            chkClearReset.Visible = false;
            btnBuildBom.Visible = false;
            bFetchXref = true;
        }

        /// <summary>
        /// Starts as an empty DataSet. Constructors that receive BOM details replace it with the
        /// caller's instance.
        /// </summary>
        private DataSet oDsBomDtl = new System.Data.DataSet();
        private DataSet oDsDocStr = new System.Data.DataSet();

        /// <summary>
        /// Public so callers can read the fetched and edited references after the dialog closes.
        /// Tables used by this code are XREFVIEW, the tree rows, and FILES, which gates saving in
        /// btnOK_Click.
        /// </summary>
        public DataSet oDsXrefs = new DataSet();
        private bool IsFromBOM = false;
        private bool ShowBOM = false;
        public bool bClearXrefPath = false;
        private bool IsForCheckIN = false;
        private int iApplicationType = -1;
        private int iAddedAsReleased = 0;
        /// <summary>
        /// While this is 0, ValidateDeleteOnCancel returns false without looking at the child rows.
        /// </summary>
        private int isFirstTimeLoad = 0;

        /// <summary>
        /// Plain add mode. bFetchXref keeps its default of false, so references load only if
        /// LoadXrefs is set later.
        /// </summary>
        public frmReferenceHandler(Shared.Tools roTools, DataSet oDsDocumentDetials)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDocDetials = oDsDocumentDetials;
            bForAdd = true;
        }
        /// <summary>
        /// Add mode where the caller chooses whether references are loaded.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet oDsDocumentDetials, bool bShowXref)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDocDetials = oDsDocumentDetials;

            bForAdd = true;
            bFetchXref = bShowXref;
        }

        /// <summary>
        /// Add mode that also takes the caller's reference set, shared by reference as in the first
        /// constructor.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet oDsDocumentDetials, DataSet oDsXref, bool bShowXref)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDocDetials = oDsDocumentDetials;
            bForAdd = true;
            bFetchXref = bShowXref;
            oDsXrefs = oDsXref;
        }

        /// <summary>
        /// Add mode with the check-in flag, which is stored in IsForCheckIN for the check-in path.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet oDsDocumentDetials, bool bShowXref, bool rIsForCheckIN)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDocDetials = oDsDocumentDetials;

            bForAdd = true;
            bFetchXref = bShowXref;
            IsForCheckIN = rIsForCheckIN;
        }

        /// <summary>
        /// View mode for an action on a document (undo check-out): the document's reference
        /// structure with its check-out column, so checked-out references can be checked in first.
        /// OK goes on with the action; any other close is Cancelled.
        /// </summary>
        public frmReferenceHandler(ref Shared.Tools roTools, DataSet roDsXref, int riObjectID, int riObjectRevNo, Shared.Enumerators.DocumentActions reAction)
        {
            InitializeComponent();
            oTools = roTools;
            iBOM_DOCID = riObjectID;
            iBOM_DocRevNo = riObjectRevNo;
            ShowBOM = true;
            IsForCheckOut = true;
            bForAdd = false;
            btnFetch.Enabled = false;
            chkClearReset.Visible = false;
            btnBuildBom.Visible = false;
        }

        public DataSet oDsLinkingData = new DataSet();

        /// <summary>
        /// True unless btnOK_Click reached its end and set iReturn to 1.
        /// </summary>
        public bool Cancelled
        {
            get { return iReturn != 1; }
        }

        public int Application
        {
            get { return iApplication; }
            set { iApplication = value; }
        }

        /// <summary>
        /// Controls whether the form loads references. Set it before the form is shown if the
        /// chosen constructor left it false.
        /// </summary>
        public bool LoadXrefs
        {
            get { return bFetchXref; }
            set { bFetchXref = value; }
        }

        private string sParentAssemblyLinkedPartNo = string.Empty;
        private string sParentAssemblyLinkedPartID = string.Empty;

        public string ParentAssemblyLinkedPartNo
        {
            set { sParentAssemblyLinkedPartNo = value; }
            get { return sParentAssemblyLinkedPartNo; }
        }

        public string ParentAssemblyLinkedPartID
        {
            set { sParentAssemblyLinkedPartID = value; }
            get { return sParentAssemblyLinkedPartID; }
        }

        public DataSet oDsWFUSERS
        {
            set { oDsWF_Users = value; }
            get { return oDsWF_Users; }
        }

        /// <summary>
        /// Write-only. The value is stored in iAddedAsReleased and cannot be read back through this
        /// property.
        /// </summary>
        public int AddedAsReleased
        {
            set { iAddedAsReleased = value; }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Returns true only when the root row is not stored yet (its WRENCH_STATUS is not 1), the
        /// form is past its first load, at least one first-level dependent reference is already
        /// stored, and the user answers No to message M_3973. Every other path returns false,
        /// including a missing or empty XREFVIEW table, no root row, a stored root, and any
        /// exception. An exception also copies its message into sErr and is logged.
        /// </summary>
        private bool ValidateDeleteOnCancel(ref string sErr)
        {
            bool bValidate = false;

            try
            {
                if (this.oDsXrefs != null && this.oDsXrefs.Tables.Count > 0 && this.oDsXrefs.Tables.Contains("XREFVIEW") && this.oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                {
                    // The root is the row flagged IS_ROOT = 1. Only the first match is read.
                    DataRow[] oDrRow = this.oDsXrefs.Tables["XREFVIEW"].Select("IS_ROOT = 1");

                    if (oDrRow != null && oDrRow.Length > 0)
                    {
                        int isEvaluated = 0;
                        // TryParse leaves 0 when the value is DBNull or not a number, so a root
                        // with no status counts as not stored.
                        int.TryParse(oDrRow[0]["WRENCH_STATUS"].ToString(), out isEvaluated);

                        if (isEvaluated != 1)
                        {
                            if (this.isFirstTimeLoad == 0)
                                bValidate = false;
                            else
                            {
                                // Uses the same filter as GetChildsToDelete, so the prompt appears
                                // only when that method could find candidates to remove.
                                DataRow[] oDrFirstLevelChilds = this.oDsXrefs.Tables["XREFVIEW"].Select("IS_FIRST_LEVEL = 1 AND IS_DEPENDENT = 1 AND WRENCH_STATUS = 1");

                                if (oDrFirstLevelChilds != null && oDrFirstLevelChilds.Length > 0)
                                {
                                    // No is the default button (Button2). Answering Yes gives
                                    // false and answering No gives true.
                                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_3973"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    {
                                        bValidate = false;
                                    }
                                    else
                                    {
                                        bValidate = true;
                                    }
                                }
                                else
                                {
                                    bValidate = false;
                                }
                            }

                        }
                        else
                        {
                            bValidate = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                bValidate = false;
                sErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "ValidateDeleteOnCancel ", this.Name, "Document");
                }
                catch { }
            }

            return bValidate;
        }

        /// <summary>
        /// Removes the stored first-level dependent references that no document links. Only the
        /// docID column of the table is filled; the other columns are created so the table has the
        /// layout RemoveMultipleDoc is given. Failures are logged only and never shown to the user.
        /// </summary>
        private void DeleteOnCancel()
        {
            DataTable oDtChildsToDelete = null;
            string errMsg = string.Empty;
            bool bChildsFound = false;

            try
            {
                oDtChildsToDelete = new DataTable();
                oDtChildsToDelete.Columns.Add("docID");
                oDtChildsToDelete.Columns.Add("docNo");
                oDtChildsToDelete.Columns.Add("docDesc");
                oDtChildsToDelete.Columns.Add("createdBY");
                oDtChildsToDelete.Columns.Add("fileID");
                oDtChildsToDelete.Columns.Add("error_log");
                oDtChildsToDelete.Columns.Add("CLIENT_DOC_NO");
                oDtChildsToDelete.Columns.Add("VENDOR_DOC_NO");

                // A false result means the lookup threw, and in that case nothing is removed.
                bChildsFound = GetChildsToDelete(ref oDtChildsToDelete, ref errMsg);

                if (bChildsFound)
                {
                    if (oDtChildsToDelete.Rows.Count > 0)
                    {
                        if (this.oDocTools == null)
                            oDocTools = new DocumentTools(ref this.oTools);

                        // Turns off message boxes during the bulk removal. The finally block turns
                        // them back on even if the removal throws.
                        oDocTools.ShowMessage = false;

                        DataTable oDtDocChkOutSts = new DataTable();

                        // A return of -1 is turned into an exception so it reaches the error log
                        // in the catch block below.
                        int iRetVal = oDocTools.RemoveMultipleDoc(ref oDtChildsToDelete, true, ref sErr, ref oDtDocChkOutSts);

                        if (iRetVal == -1)
                            throw new Exception(errMsg);
                    }
                }
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "DeleteOnCancel ", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oDtChildsToDelete = null;

                if (this.oDocTools != null)
                    this.oDocTools.ShowMessage = true;
            }
        }

        /// <summary>
        /// Adds one docID row to oDtChildsToDelete for each first-level, dependent, stored
        /// reference in XREFVIEW that no document links. Returns true even when no table or no
        /// matching row exists, with nothing added in that case. It returns false and sets errMsg
        /// only when an exception is thrown. A child whose link count cannot be read
        /// (CheckIfAdopted returns false) is skipped and not queued.
        /// </summary>
        private bool GetChildsToDelete(ref DataTable oDtChildsToDelete, ref string errMsg)
        {
            bool bReturn = false;
            DataRow[] drRow = null;

            try
            {
                if (this.oDsXrefs != null && this.oDsXrefs.Tables.Count > 0 && this.oDsXrefs.Tables.Contains("XREFVIEW") && this.oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                {
                    drRow = this.oDsXrefs.Tables["XREFVIEW"].Select("IS_FIRST_LEVEL = 1 AND IS_DEPENDENT = 1 AND WRENCH_STATUS = 1");

                    if (drRow != null && drRow.Length > 0)
                    {
                        int IDOC_ID = 0;
                        int adoptedChild = 0;

                        if (oDtChildsToDelete != null)
                        {
                            for (int i = 0; i < drRow.Length; i++)
                            {
                                // A non-numeric IDOC_ID gives 0, and that 0 is still passed to the
                                // link count query.
                                int.TryParse(drRow[i]["IDOC_ID"].ToString(), out IDOC_ID);

                                if (CheckIfAdopted(IDOC_ID, out adoptedChild))
                                {
                                    // The main document is not stored yet, so any count means
                                    // other documents link the child and it is left out of the
                                    // removal list. For example, 0 is queued, 1 and 2 are skipped.
                                    if (adoptedChild < 1)
                                    {
                                        DataRow childRow = oDtChildsToDelete.NewRow();
                                        childRow["docID"] = IDOC_ID;
                                        oDtChildsToDelete.Rows.Add(childRow);
                                        // Called after each added row, so every row in the table
                                        // is in the Unchanged state when the caller receives it.
                                        oDtChildsToDelete.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                }

                bReturn = true;
            }
            catch (Exception exc)
            {
                errMsg = exc.Message;
                bReturn = false;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "GetChildsToDelete ", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                drRow = null;
            }

            return bReturn;
        }

        /// <summary>
        /// Counts the rows in DOC_INFO_LINKS that point at the child through X_IDOC_ID and whose
        /// parent exists in DOC_INFO, and returns that count in adopted_Child. For example, if two
        /// stored documents each hold one link to document 57, the count for 57 is 2. The method
        /// returns false when GetData does not return 1 or when anything throws, and true
        /// otherwise. An empty result leaves the count at 0.
        /// </summary>
        private bool CheckIfAdopted(int child_Doc_Id, out int adopted_Child)
        {
            adopted_Child = 0;
            string[] sArr = null;
            DataSet oDs = null;

            try
            {
                sArr = new string[1];
                // The child id is an int, so only digits are placed in the query text.
                sArr[0] = "*,SELECT count(*) FROM DOC_INFO_LINKS DIL INNER JOIN DOC_INFO DI ON DIL.IDOC_ID = DI.IDOC_ID WHERE DIL.X_IDOC_ID = " + child_Doc_Id.ToString();

                oDs = new DataSet();

                int iReturn = 0;
                string errMsg = string.Empty;

                iReturn = oTools.GetData(oTools.Native, sArr, ref oDs, ref errMsg);

                if (iReturn != 1)
                {
                    throw new Exception(errMsg);
                }
                else
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // The count is in the first column of the first row. If the value cannot
                        // be parsed, the count stays 0.
                        int.TryParse(Convert.ToString(oDs.Tables[0].Rows[0][0]), out adopted_Child);
                    }
                }
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "CheckIfAdopted", this.Name, "Document");
                }
                catch { }
                return false;
            }
            finally
            {
                sArr = null;
                oDs = null;
            }

            return true;
        }

        #endregion

        #region form events

        /// <summary>
        /// Runs only in add mode; in other modes the click does nothing. Any exception is shown in
        /// a message box and logged.
        /// </summary>
        private void btnFetch_Click(object sender, EventArgs e)
        {
            try
            {
                if (bForAdd)
                {
                    // The fetch stops without any message when this library file is not in the
                    // application's base directory.
                    if (!System.IO.File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll")))
                    {
                        return;
                    }

                    if (iApplicationType == 0)
                    {
                        // If the Application type is Autocad, since this is putting all xrefs into the PURGE List Check if the PURGE needs to be checked or not.
                        UpdatePurgevalueInUserMstr();
                    }

                    // Clears the global reference table only when the main file's name equals the
                    // shared main file name, so a new fetch of that file does not mix with rows
                    // from an earlier fetch.
                    if (System.IO.Path.GetFileName(this.txtMainFilename.Text.ToString()) == Shared.Tools.sXrefMainFile)
                    {
                        DocumentTools oDocumentTools = new DocumentTools(ref this.oTools);
                        oDocumentTools.ClearGlobalXrefTable();
                        oDocumentTools = null;
                    }

                    // The old zip file is deleted before the new fetch, so files from an earlier
                    // fetch are not packed again.
                    this.DeleteZipFile();
                    this.GetXrefsFromNativeApplication();
                    bFetchClicked = true;

                    // Build BOM stays visible after a fetch only when the form was opened from a
                    // BOM.
                    if (!IsFromBOM)
                        btnBuildBom.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks the dependent references, and in add mode saves the references not yet stored.
        /// iReturn becomes 1 and the dialog closes only when both pass.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Reset first so that any early return below, whether from validation or from
                // saving, leaves Cancelled true.
                iReturn = -1;
                if (ValidateDependency() != 1)
                    return;

                // Copied before saving so the caller can read the checkbox state from
                // bClearXrefPath after the form closes.
                bClearXrefPath = chkClearReset.Checked;
                // References are saved only in add mode and only when a FILES table is present.
                // Otherwise OK succeeds after the dependency check alone.
                if (bForAdd && oDsXrefs != null && oDsXrefs.Tables.Contains("FILES"))
                {
                    if (SaveXrefs() != 1)
                        return;
                }

                iReturn = 1;
                this.Close();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnOK_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the fetch options for the main file. The dialog edits the row of oDsFetchOptions
        /// itself; its mode and option are shown and copied into the document details.
        /// </summary>
        private void lnklblLinkOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmFetchOptions oFrmFetchOptions = null;
            try
            {
                // Does nothing unless a fetch options row already exists.
                if (oDsFetchOptions == null || oDsFetchOptions.Tables.Count == 0 || oDsFetchOptions.Tables[0].Rows.Count == 0)
                    return;

                oFrmFetchOptions = new frmFetchOptions(ref oTools, ref oDsFetchOptions);
                oFrmFetchOptions.StartPosition = FormStartPosition.CenterParent;
                // The dialog's result is not checked; the row is read back whichever button closed
                // it.
                oFrmFetchOptions.ShowDialog(this);

                DataRow oDrFetch = oDsFetchOptions.Tables[0].Rows[0];
                int iFetchMode = 0;
                int iFetchOption = 0;
                // Missing or non-numeric values parse as 0, which is shown as Automatic.
                Int32.TryParse(oDrFetch["FETCH_MODE"].ToString(), out iFetchMode);
                Int32.TryParse(oDrFetch["FETCH_OPTION"].ToString(), out iFetchOption);

                // For example, mode 1 with option 2 shows Express and the folders-and-files text,
                // while mode 0 shows Automatic with an empty description. Under Express, an option
                // outside the range 0 to 3 also leaves the description empty.
                lblFetchModeDesc.Text = iFetchMode == 1 ? "Express" : "Automatic";
                lblFetchOptionDesc.Text = "";
                if (iFetchMode == 1)
                {
                    if (iFetchOption == 0)
                        lblFetchOptionDesc.Text = "Consider files from the same folder only";
                    else if (iFetchOption == 1)
                        lblFetchOptionDesc.Text = "Consider files from the same folder and all its sub folders";
                    else if (iFetchOption == 2)
                        lblFetchOptionDesc.Text = "Consider files and folders from the same folder";
                    else if (iFetchOption == 3)
                        lblFetchOptionDesc.Text = "Auto link sub folder contents to its parent file based on the same name";
                }

                // The values are copied into the document details only when both columns exist.
                // AcceptChanges then marks the edited row as Unchanged.
                if (oDsDocDetials != null && oDsDocDetials.Tables.Count > 0 && oDsDocDetials.Tables[0].Rows.Count > 0 &&
                    oDsDocDetials.Tables[0].Columns.Contains("FETCH_MODE") && oDsDocDetials.Tables[0].Columns.Contains("FETCH_OPTION"))
                {
                    oDsDocDetials.Tables[0].Rows[0]["FETCH_MODE"] = iFetchMode;
                    oDsDocDetials.Tables[0].Rows[0]["FETCH_OPTION"] = iFetchOption;
                    oDsDocDetials.AcceptChanges();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "lnklblLinkOptions_LinkClicked", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // Disposed in finally, so the options form is released even if reading its results
                // throws.
                if (oFrmFetchOptions != null)
                    oFrmFetchOptions.Dispose();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Marks the operation as cancelled. iReturn is left as it was, so Cancelled stays
                // true.
                iOperationCancelled = 1;
                // Only a fetch run from this dialog creates a zip file that needs to be deleted.
                if(bFetchClicked)
                {
                    DeleteZipFile();
                }

                this.Close();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnCancel_Click", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion
    }
}
