/*
 * Dialog for checking out a batch of documents at once. On load it gathers each document's
 * details, its resolved link location and the user's default paths. It then chooses a check-out
 * path for each row through a chain of fallbacks and binds the rows to a tree list with tick
 * boxes, either flat or, in task mode, nested under the tasks the documents are linked to. The
 * user can tick rows and apply a folder and comment to the ticked ones. OK then drops unticked
 * rows, warns about obsolete documents, runs the document tools' check-out, lists failed rows in a
 * help grid and opens the checked-out files by extension, according to the user's stored
 * preferences. The handlers share the DataSet oDS, whose first table Load extends with helper
 * columns such as ICHK, CAN_OVERRIDE and PATH_EXISTS, so Load must complete before the other
 * handlers work on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTreeList.Columns;
using System.IO;
using System.Globalization;
using System.Text;
using Utilities;
using Shared;
using System.ServiceProcess;
using WMsg;
using Workflow;

namespace Document
{
    /// <summary>
    /// Dialog that owns the batch check-out. Its handlers read and write oDS, and the field iTemp
    /// tells them whether Load has finished preparing that data.
    /// </summary>
    public class frmMultipleCheckOut : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared tools object received from the caller and passed by ref into the helpers built
        /// here. It supplies data access through GetData, error logging, the application name for
        /// message boxes, the login name, and the local folders used as fallback paths.
        /// </summary>
        public Tools oTools;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.TextBox txtCHKOutPath;
        private System.Windows.Forms.Button btnASFiles;
        private System.Windows.Forms.TextBox txtCHKOutCmnts;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraTreeList.TreeList xtlDocChkOut;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocDec;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPath;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcComments;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChk;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repIChkDoc;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Xref;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_NAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn LINK_TYPE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Key_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWatchFile;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rchkWatchFile;
        private System.Windows.Forms.CheckBox chkbxWatchFile;
        /// <summary>
        /// Ids of the documents to check out. ShowDocDetails walks this list in order and fetches
        /// details for each id, so an empty list leaves oDS without document rows and Load binds
        /// nothing.
        /// </summary>
        public List<int> iDocIDList = new List<int>();
        /// <summary>
        /// Working data for the dialog. After Load, table 0 has one row per document plus the
        /// helper columns Load adds; in task mode Load replaces its tables with the joined task
        /// table. CheckOut renames table 0 to DOC_DETAILS before handing the set to the document
        /// tools.
        /// </summary>
        public DataSet oDS = new DataSet();
        /// <summary>
        /// Filled by GetDefaultPath: table 0 holds the user's DEFAULT_CHECK_OUT_PATH, and table 1
        /// holds the system CHECKOUT_TO_SOURCE flag that Load reads.
        /// </summary>
        private DataSet oDsPath = new DataSet();
        /// <summary>
        /// Accumulates what FindPathofXref leaves for each document. Load matches rows of its table
        /// 1 by ORIGINAL_F_NAME and reads the resolved SOURCE_LOCATION from them.
        /// </summary>
        private DataSet oDsLocationPath = new DataSet();
        /// <summary>
        /// Result flag for the caller. CheckOut sets it to 1 only when the document tools'
        /// check-out left no row with CAN_CHECKOUT = 0.
        /// </summary>
        public int miOperationStatus = 0;
        /// <summary>
        /// -1 while Load is running or after it failed, 0 once Load completed.
        /// chkSelectAll_CheckedChanged does nothing while it is -1, so Load can tick the select-all
        /// box before the ICHK column exists without the handler writing to it.
        /// </summary>
        private int iTemp = -1;
        string sFolderName = string.Empty;
        /// <summary>
        /// True only when the task constructor was used. It switches Load to the task join and tree
        /// hierarchy, and makes btnOK_Click delete unticked rows itself.
        /// </summary>
        bool bISTask_chout = false;
        /// <summary>
        /// Link-type selector set by the caller through CheckOutMode. Load rewrites it in place
        /// into a comma list of LINK_TYPE values, so reading CheckOutMode after Load returns the
        /// translated list, not the value that was set.
        /// </summary>
        private string sCheckOutMode = string.Empty;
        public string CheckOutMode
        {
            get { return sCheckOutMode; }
            set { sCheckOutMode = value; }
        }
        /// <summary>
        /// Comma separated task ids from the task constructor. Load passes them through ToIdList
        /// before putting them into the task query.
        /// </summary>
        string sTaskIDS = string.Empty;
        /// <summary>
        /// FILE_COMPOSITION of the row Load is working on. 0 gives the row the default path plus
        /// its file name; 1 treats it as a container whose path loses a trailing .zip.
        /// </summary>
        int iDocObjType = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Signature of ShowDocDetails. Load calls it through an instance of this delegate, which
        /// runs synchronously on the UI thread.
        /// </summary>
        public delegate int Mydelegate();

        /// <summary>
        /// Ids only: oDS stays the empty set created with the field, and ShowDocDetails fills it.
        /// </summary>
        public frmMultipleCheckOut(ref  Tools roTools, ref List<int> riDocList)
        {
            oTools = roTools;
            iDocIDList = riDocList;
            InitializeComponent();
        }

        /// <summary>
        /// Uses the caller's dataset object as oDS, so the details ShowDocDetails merges and the
        /// columns Load adds appear in the caller's object too. Load adds columns with Columns.Add,
        /// which throws if a column of the same name is already present, so the set passed in must
        /// not carry those helper columns.
        /// </summary>
        public frmMultipleCheckOut(ref  Tools roTools, ref List<int> riDocList, ref DataSet roDs)
        {
            oTools = roTools;
            iDocIDList = riDocList;
            oDS = roDs;
            InitializeComponent();
        }

        /// <summary>
        /// Task mode. The flag's value is copied once, so later changes to the caller's variable
        /// have no effect here. sTaskids is kept as given and cleaned by ToIdList when the query is
        /// built.
        /// </summary>
        public frmMultipleCheckOut(ref  Tools roTools, ref List<int> riDocList, ref bool rbISTask_chout, string sTaskids)
        {
            oTools = roTools;
            bISTask_chout = rbISTask_chout;
            iDocIDList = riDocList;
            sTaskIDS = sTaskids;
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the grid. It collects details through ShowDocDetails, chooses a check-out path
        /// for each document, marks PATH_EXISTS, then binds oDS table 0 either flat or, in task
        /// mode, as a task tree. Any exception is shown and logged, leaving iTemp at -1.
        /// </summary>
        private void frmMultipleCheckOut_Load(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            iTemp = -1;
            string sDefaultCheckoutPath = string.Empty;
            string sChkOutPath = string.Empty;
            string sErrorMsg = string.Empty;
            int iDocID = 0;
            int iFolderID = 0;
            int iDocType = -1;
            int iCheckoutSource = -1;
            int iDocForminWFLocations = -1;
            bool bCanOverride = false;
            bool bParentExists = false;
            string sChkOutPath1 = string.Empty;
            string sPathErrorMsg = string.Empty;
            string sChkOutFileName = string.Empty;
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
            DocumentTools dTools = new DocumentTools(ref oTools);
            try
            {
                // ShowDocDetails shows its own message before returning -1, so a failure here
                // produces a second message from the catch below.
                Mydelegate oD = new Mydelegate(ShowDocDetails);
                iRetVal = oD();
                if (iRetVal == -1)
                    throw (new Exception("Error while collecting data."));

                // Without these tables sDefaultCheckoutPath stays empty and iCheckoutSource stays
                // -1, which turns off the default-path and source-location fallbacks below.
                if (oDsPath != null && oDsPath.Tables.Count > 0 && oDsPath.Tables[0].Rows.Count > 0)
                {
                    sDefaultCheckoutPath = oDsPath.Tables[0].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString();
                    if (oDsPath.Tables.Count > 1 && oDsPath.Tables[1].Rows.Count > 0)
                    {
                        // TryParse writes 0 when the value does not parse, so a blank
                        // CHECKOUT_TO_SOURCE disables the source fallback just as a missing table
                        // does.
                        int.TryParse(oDsPath.Tables[1].Rows[0]["CHECKOUT_TO_SOURCE"].ToString(), out iCheckoutSource);
                    }
                }
                //oDS now has all the document details and user details, now check if the user has access to check out any of these documents
                chkSelectAll.Checked = true;
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // Helper columns used by the grid and later steps. ICHK is the tick bound to
                    // tlcChk, CAN_OVERRIDE is read by ApplyToselectedFiles, CAN_CHECKOUT and
                    // REASON are read by CheckOut, PATH_EXISTS is read by the cell style handler,
                    // and TO_BE_WATCHED backs the watch-file column.
                    oDS.Tables[0].Columns.Add(new DataColumn("ICHK", typeof(int)));
                    oDS.Tables[0].Columns.Add(new DataColumn("CAN_OVERRIDE", typeof(int)));
                    oDS.Tables[0].Columns.Add(new DataColumn("CAN_CHECKOUT", typeof(int)));
                    oDS.Tables[0].Columns.Add(new DataColumn("REASON", typeof(string)));
                    oDS.Tables[0].Columns.Add(new DataColumn("PATH_EXISTS", typeof(int)));
                    oDS.Tables[0].Columns.Add(new DataColumn("TO_BE_WATCHED", typeof(int)));
                    // The default applies to rows added after this point.
                    // chkbxWatchFile_CheckStateChanged writes the value of every row whenever the
                    // watch box changes.
                    oDS.Tables[0].Columns["TO_BE_WATCHED"].DefaultValue = 1;

                    for (int iDS = 0; iDS < oDS.Tables[0].Rows.Count; iDS++)
                    {
                        // Every row starts unticked. Only rows that reach a path branch below are
                        // ticked, so a document whose validation returns neither 1 nor -1 stays
                        // unticked and keeps the path it was loaded with.
                        oDS.Tables[0].Rows[iDS]["ICHK"] = 0; //set check state of 0 for each row to indicate that it is unchecked
                        // int.TryParse sets the out value to 0 when the text does not parse. A
                        // blank GENO_KEY, ORDER_ID, IDOC_ID or INT_REV_NO therefore reaches the
                        // validation call as 0, not as the value from the previous row.
                        int.TryParse(oDS.Tables[0].Rows[iDS]["GENO_KEY"].ToString(), out iFolderID);
                        int.TryParse(oDS.Tables[0].Rows[iDS]["ORDER_ID"].ToString(), out iDocType);
                        int.TryParse(oDS.Tables[0].Rows[iDS]["IDOC_ID"].ToString(), out iDocID);
                        int.TryParse(oDS.Tables[0].Rows[iDS]["INT_REV_NO"].ToString(), out iDocForminWFLocations);
                        // Builds the configured file name for this document from its rows in oDS.
                        // An empty result means no structure applies, and the name is derived from
                        // ORIGINAL_F_NAME instead.
                        sChkOutFileName = dTools.getFileNameStructure(oDS.Tables[0].Select("IDOC_ID =" + oDS.Tables[0].Rows[iDS]["IDOC_ID"].ToString()), -2);
                        // Fallback name: the base name, then _WIP when publishing is on and
                        // IS_PUBLISHED is not 1, then the extension. For example, an unpublished
                        // plan.dwg with DocumentPublishing 1 gives plan_WIP.dwg; with publishing
                        // off it stays plan.dwg. A blank IS_PUBLISHED makes Convert.ToInt32 throw,
                        // which ends Load through the outer catch.
                        if (sChkOutFileName == string.Empty)
                            sChkOutFileName = Path.GetFileNameWithoutExtension(oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString()) + (oTools.DocumentPublishing == 1 ? (Convert.ToInt32(oDS.Tables[0].Rows[iDS]["IS_PUBLISHED"].ToString()) == 1 ? "" : "_WIP") : "") + Path.GetExtension(oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString());
                        sChkOutFileName = oTools.RemoveIllegalCharacters_In_FileNames(sChkOutFileName);
                        // Asks the document tools whether a common check-out path applies to this
                        // folder and type. The ref arguments report whether the path may be
                        // overridden and which path to use. Return -1 means failure; 1 means the
                        // row is processed below.
                        iRetVal = oDocumentTools.ValidateCommonCheckoutPath(iFolderID, iDocType, ref bCanOverride, ref bParentExists, ref sChkOutPath, ref sErrorMsg, iDocID, iDocForminWFLocations, sChkOutFileName);
                        // A failure that carries a message stops Load at the first such row. Later
                        // rows are not processed, the grid is never bound and iTemp stays -1. A
                        // failure without a message only skips this row.
                        if (iRetVal == -1)
                        {
                            if (sErrorMsg.Length > 0)
                            {
                                System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        else if (iRetVal == 1)
                        {
                            if (sChkOutPath.Length > 0)
                            {
                                // GetDirectoryName returns null for a root such as C:\, so the
                                // root itself is checked instead.
                                string sDirname = Path.GetDirectoryName(sChkOutPath);
                                if (sDirname == null || sDirname.Length <= 0) sDirname = sChkOutPath;
                                if (Directory.Exists(sDirname))
                                {
                                    string sFileName = oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString();
                                    // Appends the original file name unless the returned path
                                    // already contains it as a substring. For example, D:\Work
                                    // with a.dwg becomes D:\Work\a.dwg, while D:\Work\a.dwg is
                                    // kept as is. The test is case-sensitive.
                                    if (!sChkOutPath.Contains(sFileName))
                                        oDS.Tables[0].Rows[iDS]["COUT_PATH"] = sChkOutPath + "\\" + oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString();
                                    else
                                        oDS.Tables[0].Rows[iDS]["COUT_PATH"] = sChkOutPath;
                                    oDS.Tables[0].Rows[iDS]["ICHK"] = 1;
                                    // ApplyToselectedFiles reads this flag: a 0 lets it record a
                                    // warning when the user enters a different folder.
                                    if (bCanOverride)
                                        oDS.Tables[0].Rows[iDS]["CAN_OVERRIDE"] = 1;
                                    else
                                        oDS.Tables[0].Rows[iDS]["CAN_OVERRIDE"] = 0;
                                    oDS.AcceptChanges();
                                }
                            }
                            else
                            {
                                // No common path was returned. The row's path comes from the
                                // user's default folder, and may then be replaced by the resolved
                                // link location.
                                if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                                {
                                    int.TryParse(oDS.Tables[0].Rows[iDS]["FILE_COMPOSITION"].ToString(), out iDocObjType);
                                }
                                // The row is ticked even when no default folder is set; the
                                // fallbacks further down then supply a path.
                                oDS.Tables[0].Rows[iDS]["ICHK"] = 1;
                                // A plain file goes to the default folder under its original name,
                                // for example D:\Out\a.dwg. With no default folder, COUT_PATH
                                // keeps its loaded value.
                                if (iDocObjType == 0)
                                {
                                    if (!sDefaultCheckoutPath.Equals(string.Empty))
                                    {
                                        oDS.Tables[0].Rows[iDS]["COUT_PATH"] = sDefaultCheckoutPath + "\\" + oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString();
                                    }
                                }
                                else if (iDocObjType == 1) //If Container 
                                {
                                    // A container's path drops a trailing .zip, so D:\Out\pack.zip
                                    // becomes D:\Out\pack. EndsWith here is case-sensitive, so a
                                    // path ending in .ZIP is kept as is.
                                    if (!sDefaultCheckoutPath.Equals(string.Empty))
                                    {
                                        //Container path with .zip at the end makes code go for a toss
                                        oDS.Tables[0].Rows[iDS]["COUT_PATH"] = sDefaultCheckoutPath + "\\" + oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString();
                                        sChkOutPath1 = oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString();
                                        if (sChkOutPath1.EndsWith(".zip"))
                                            sChkOutPath1 = sChkOutPath1.Remove(sChkOutPath1.Length - 4);
                                        oDS.Tables[0].Rows[iDS]["COUT_PATH"] = sChkOutPath1;
                                    }
                                }
                                // For rows that allow linking, each row of the resolved-location
                                // table with the same ORIGINAL_F_NAME and a non-empty
                                // SOURCE_LOCATION overwrites COUT_PATH. When several rows match,
                                // the last one in table order wins.
                                if (oDsLocationPath != null && oDsLocationPath.Tables.Count > 0 && oDsLocationPath.Tables[1].Rows.Count > 0)
                                {
                                    foreach (DataRow _Drow in oDsLocationPath.Tables[1].Rows)
                                    {
                                        if (oDS.Tables[0].Rows[iDS]["ALLOW_LINKING"].ToString().Equals("1"))
                                        {
                                            if (oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString().Equals(_Drow["ORIGINAL_F_NAME"].ToString()))
                                            {
                                                //Use the resolved location of the linked file
                                                if (_Drow["SOURCE_LOCATION"] != DBNull.Value && _Drow["SOURCE_LOCATION"].ToString() != "")
                                                {
                                                    oDS.Tables[0].Rows[iDS]["COUT_PATH"] = _Drow["SOURCE_LOCATION"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Runs for every row that validated with 1, whichever branch set its
                            // path. A missing path, or one whose folder does not exist, is
                            // replaced by the document's own SOURCE_LOCATION, but only when
                            // CHECKOUT_TO_SOURCE is 1. The empty test comes first because
                            // Path.GetDirectoryName rejects an empty string.
                            if (oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString().Equals(string.Empty) || !Directory.Exists(Path.GetDirectoryName(oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString())))
                            {
                                //Fall back to the document's source location
                                if (iCheckoutSource == 1)
                                {
                                    if (oDS.Tables[0].Rows[iDS]["SOURCE_LOCATION"] != DBNull.Value && oDS.Tables[0].Rows[iDS]["SOURCE_LOCATION"].ToString() != "")
                                    {
                                        // A row whose validated path had no existing folder
                                        // reaches here unticked; taking the source location ticks
                                        // it.
                                        oDS.Tables[0].Rows[iDS]["COUT_PATH"] = oDS.Tables[0].Rows[iDS]["SOURCE_LOCATION"].ToString();
                                        oDS.Tables[0].Rows[iDS]["ICHK"] = 1;
                                    }
                                }
                            }
                            // The name structure is computed again here for the last fallback
                            // below.
                            DataRow[] Drows = oDS.Tables[0].Select("IDOC_ID =" + oDS.Tables[0].Rows[iDS]["IDOC_ID"].ToString());
                            string sFileNameString = dTools.getFileNameStructure(Drows, -2);
                            sFileNameString = oTools.RemoveIllegalCharacters_In_FileNames(sFileNameString);
                            //Fall back to the local application data folder
                            if (oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString().Equals(string.Empty) || !Directory.Exists(Path.GetDirectoryName(oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString())))
                            {
                                // Last fallback: the user's local application data folder, using
                                // the structured name when there is one and the original name
                                // otherwise. GetFullPath then normalises the result, for example
                                // collapsing .. segments.
                                if (sFileNameString == string.Empty)
                                    oDS.Tables[0].Rows[iDS]["COUT_PATH"] = oTools.LocalUserAppDataPath + "\\" + oDS.Tables[0].Rows[iDS]["ORIGINAL_F_NAME"].ToString();
                                else
                                    oDS.Tables[0].Rows[iDS]["COUT_PATH"] = oTools.LocalUserAppDataPath + "\\" + sFileNameString.ToString();
                                oDS.Tables[0].Rows[iDS]["COUT_PATH"] = Path.GetFullPath(oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString());
                                // Like the source fallback, this ticks rows that reached here
                                // unticked.
                                oDS.Tables[0].Rows[iDS]["ICHK"] = 1;
                            }
                            // PATH_EXISTS 0 makes xtlDocChkOut_NodeCellStyle paint the row light
                            // grey. The message text is the same for every such row and is shown
                            // once after the loop.
                            if (!oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString().Equals(string.Empty))
                            {
                                if (!Directory.Exists(Path.GetDirectoryName(oDS.Tables[0].Rows[iDS]["COUT_PATH"].ToString())))
                                {
                                    oDS.Tables[0].Rows[iDS]["PATH_EXISTS"] = 0;
                                    sPathErrorMsg = "Specified check out path does not exist for some of the documents.";
                                }
                                else
                                {
                                    oDS.Tables[0].Rows[iDS]["PATH_EXISTS"] = 1;
                                }
                            }
                        }
                    }
                    oDS.AcceptChanges();
                    // One message for the whole batch, however many rows lack an existing folder.
                    if (sPathErrorMsg.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sPathErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    DataTable dtDistinctfilename;
                    dtDistinctfilename = new DataTable();
                    dtDistinctfilename = new DataView(oDS.Tables[0]).ToTable(true, new string[] { "COUT_PATH" });

                    string[] sSQLs = new string[1];
                    string sSQL = string.Empty;
                    string sErr = string.Empty;
                    DataSet dsGetData = null;
                    cWorkFlow oJoin = null;
                    int iTasktemp = 0;
                    DataColumn[] orderedkeys = new DataColumn[1];
                    DataColumn[] queriedkeys = new DataColumn[1];
                    DataTable dtJoinTable = null;
                    // Task mode: fetch the task each document is linked to and join it onto the
                    // document rows.
                    if (bISTask_chout)
                    {
                        // Builds an OR chain of ids, with the first id bare and each later one
                        // prefixed. For example, ids 12, 15 and 20 give 12 OR OBJECT_ID = 15 OR
                        // OBJECT_ID = 20.
                        foreach (DataRow dr in oDS.Tables[0].Rows)
                        {
                            if (iTasktemp == 0)
                            {
                                sSQL += dr["IDOC_Id"].ToString();
                                iTasktemp = 1;
                            }
                            else
                                sSQL = sSQL + " OR OBJECT_ID = " + Convert.ToInt32(dr["IDOC_Id"]).ToString();
                        }

                        // With a check-out mode, the ids are rebuilt as a plain comma list. The
                        // table has at least one row here, so the string is never empty when its
                        // trailing comma is removed: 12,15,20, becomes 12,15,20.
                        if (bISTask_chout && sCheckOutMode.Length > 0)
                        {
                            sSQL = string.Empty;
                            foreach (DataRow dr in oDS.Tables[0].Rows)
                            {
                                sSQL = sSQL + dr["IDOC_Id"].ToString() + ",";
                            }
                            string attatch_SQL = sSQL.Remove(sSQL.Length - 1, 1);

                            // Translates the mode into LINK_TYPE values for the IN filter: 2
                            // selects 1, 1 selects 0, and 0 selects 0, 1 and 2. Any other text is
                            // left as is, and ToIdList then keeps only its numeric parts.
                            if (sCheckOutMode == "2")
                                sCheckOutMode = "1";
                            else if (sCheckOutMode == "1")
                                sCheckOutMode = "0";
                            else if (sCheckOutMode == "0")
                                sCheckOutMode = "0,1,2";

                            // CROSS APPLY with TOP 1 yields at most one task per document, and a
                            // document with no matching task link yields no row. The CASE labels
                            // LINK_TYPE 0 as Link and 1 as Refer; other values give NULL.
                            sSQLs[0] = "*,SELECT TSK.TASK_ID,TSK.LINK_TYPE,TSK.IDOC_ID ,TSK.TASK_NAME FROM DOC_INFO CROSS APPLY( SELECT TOP 1  WBS_OBJECTS.TASK_ID,case WBS_OBJECTS.LINK_TYPE WHEN 0 THEN 'Link'WHEN 1 THEN 'Refer'  END LINK_TYPE, WBS_OBJECTS.OBJECT_ID as IDOC_Id ,WBS_DETAILS.TASK_NAME from WBS_OBJECTS INNER JOIN WBS_DETAILS on WBS_DETAILS.task_id=WBS_OBJECTS.TASK_ID where  LINK_TYPE IN(" + ToIdList(sCheckOutMode) + ") AND WBS_OBJECTS.TASK_ID in(" + ToIdList(sTaskIDS) + ") AND WBS_OBJECTS.OBJECT_TYPE=0 AND WBS_OBJECTS.OBJECT_ID = DOC_INFO.IDOC_ID) AS TSK WHERE DOC_INFO.IDOC_ID IN(" + attatch_SQL + ")";
                        }
                        else
                        {
                            // Without a mode there is no link-type or task filter. The id chain
                            // built above serves both the OBJECT_ID test and the IN list.
                            sSQLs[0] = "*,SELECT TSK.TASK_ID,TSK.LINK_TYPE,TSK.IDOC_ID ,TSK.TASK_NAME FROM DOC_INFO CROSS APPLY( SELECT TOP 1 WBS_OBJECTS.TASK_ID, CASE WBS_OBJECTS.LINK_TYPE WHEN 0 THEN 'Link'WHEN 1 THEN 'Refer'  END LINK_TYPE,  WBS_OBJECTS.OBJECT_ID as IDOC_Id ,WBS_DETAILS.TASK_NAME from WBS_OBJECTS INNER JOIN WBS_DETAILS on WBS_DETAILS.task_id=WBS_OBJECTS.TASK_ID where  WBS_OBJECTS.OBJECT_TYPE=0 AND (OBJECT_ID =" + sSQL + ")) AS TSK WHERE DOC_INFO.IDOC_ID IN(" + sSQL + ")";
                        }
                        // A failed query ends Load through the outer catch, which shows the
                        // returned error text.
                        iRetVal = oTools.GetData(oTools.Native, sSQLs, ref dsGetData, ref sErr);
                        if (iRetVal != 1)
                            throw new Exception(sErr);
                        // The join keys on both sides are the IDOC_Id columns.
                        // DataColumnCollection lookup falls back to a case-insensitive match, so
                        // columns named IDOC_ID are found too.
                        orderedkeys[0] = dsGetData.Tables[0].Columns["IDOC_Id"];
                        queriedkeys[0] = oDS.Tables[0].Columns["IDOC_Id"];
                        oJoin = new cWorkFlow(ref oTools);
                        try
                        {
                            if (oDS != null && oDS.Tables.Count > 0)
                            {
                                // Both join inputs get the same en-US locale, so they are compared
                                // under one culture. Failures here are ignored and the join is
                                // attempted anyway.
                                oDS.Tables[0].Locale = CultureInfo.GetCultureInfo("en-US");
                                if (oDS.Tables.Count > 1) oDS.Tables[1].Locale = CultureInfo.GetCultureInfo("en-US");
                            }
                            if (dsGetData != null && dsGetData.Tables.Count > 0) dsGetData.Tables[0].Locale = CultureInfo.GetCultureInfo("en-US");
                        }
                        catch
                        {
                        }
                        // oJoin.Join combines the document rows with the task rows on IDOC_Id. The
                        // result becomes the only table of oDS below.
                        dtJoinTable = oJoin.Join(oDS.Tables[0], dsGetData.Tables[0], queriedkeys, orderedkeys);
                        dtJoinTable.TableName = "Ts_Table0";
                        // To remove duplicates from datatable
                        try
                        {
                            // Removes rows that repeat the same IDOC_ID, TASK_ID, LINK_TYPE and
                            // TASK_NAME. Single quotes in text values are doubled for the Select
                            // filter, so O'Neil is matched as 'O''Neil'. A blank TASK_ID makes
                            // Convert.ToInt32 throw; that is logged, and the remaining rows are
                            // kept as they are.
                            int iDocID1 = -1, iTaskIdD1 = -1;
                            string sLinkType = string.Empty, sTaskName = string.Empty;
                            for (int i = 0; i < dtJoinTable.Rows.Count; i++)
                            {
                                iDocID1 = Convert.ToInt32(dtJoinTable.Rows[i]["IDOC_ID"].ToString());
                                iTaskIdD1 = Convert.ToInt32(dtJoinTable.Rows[i]["TASK_ID"].ToString());
                                sLinkType = dtJoinTable.Rows[i]["LINK_TYPE"].ToString();
                                sTaskName = dtJoinTable.Rows[i]["TASK_NAME"].ToString();
                                DataRow[] Drows = dtJoinTable.Select("IDOC_ID=" + iDocID1 + " AND " + "TASK_ID=" + iTaskIdD1 + " AND " + "LINK_TYPE='" + sLinkType.Replace("'", "''") + "'" + " AND " + "TASK_NAME='" + sTaskName.Replace("'", "''") + "'");

                                if (Drows.Length > 1)
                                {
                                    dtJoinTable.Rows.RemoveAt(i);
                                    dtJoinTable.AcceptChanges();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                            }
                            catch
                            {
                            }
                        }
                        // From here oDS holds just the joined table, and the earlier tables are
                        // dropped. Everything later, including CheckOut, works on the joined rows.
                        oDS.Tables.Clear();
                        oDS.Tables.Add(dtJoinTable);

                        oDS.Tables[0].Columns.Add("CHCK_OUT", typeof(int));
                        oDS.AcceptChanges();

                        // Shows the task name and link type next to the document columns, then
                        // rebinds. With KeyFieldName Key_ID and ParentFieldName TASK_Id, the tree
                        // list nests each row under the row whose Key_ID equals its TASK_Id.
                        TASK_NAME.VisibleIndex = 4;
                        LINK_TYPE.VisibleIndex = 5;
                        xtlDocChkOut.KeyFieldName = null;
                        xtlDocChkOut.DataSource = oDS.Tables[0].DefaultView;
                        xtlDocChkOut.KeyFieldName = "Key_ID";
                        xtlDocChkOut.ParentFieldName = "TASK_Id";
                    }
                    else
                    {
                        // Flat mode still adds the task columns so the grid columns bound to
                        // LINK_TYPE and TASK_NAME find a field; they stay empty. CHCK_OUT is added
                        // in both modes.
                        oDS.Tables[0].Columns.Add("CHCK_OUT", typeof(int));
                        oDS.Tables[0].Columns.Add("LINK_TYPE", typeof(string));
                        oDS.Tables[0].Columns.Add("TASK_NAME", typeof(string));
                        xtlDocChkOut.KeyFieldName = null;
                        xtlDocChkOut.DataSource = oDS.Tables[0].DefaultView;
                        // With no key field and a null root value, each row is shown at top level,
                        // and focus goes to the first node.
                        xtlDocChkOut.RootValue = null;

                        oDS.AcceptChanges();
                        xtlDocChkOut.FocusedNode = xtlDocChkOut.Nodes.FirstNode;
                    }
                    //To display the watch file checkbox only if the file watcher service is running
                    ServiceController sc = null;
                    // The watch column and box appear only when the named file watcher service is
                    // running. If the service is not installed, reading Status throws
                    // InvalidOperationException, which is logged and leaves them hidden.
                    sc = new ServiceController("Wrench File Watcher");
                    if (sc != null)
                    {
                        try
                        {
                            if (sc.Status == ServiceControllerStatus.Running)
                            {
                                tlcWatchFile.Visible = true;
                                tlcWatchFile.VisibleIndex = 1;
                                chkbxWatchFile.Visible = true;
                                // Checking the box raises chkbxWatchFile_CheckStateChanged when
                                // the state actually changes, which sets TO_BE_WATCHED to 1 on
                                // every row.
                                chkbxWatchFile.CheckState = CheckState.Checked;
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, "frmMultipleCheckOut_Load", "" + this.Name + "", "Document");
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // Reached only when nothing above threw or returned early. From now on the
                // select-all box acts on the rows.
                iTemp = 0;
            }
            catch (Exception ex)
            {
                // Shows the exception text and logs the full trace. An exception from the logger
                // itself is swallowed.
                if (!ex.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
        }

        //Keeps only the numeric entries of a comma separated id list
        private static string ToIdList(string sIds)
        {
            // Splits on commas, trims each entry, and keeps entries that parse as int, printed
            // back in normal form. For example, " 3, x ,07," gives 3,7, and null gives an empty
            // string. The output therefore contains only digits, minus signs and commas.
            List<string> lstIds = new List<string>();
            foreach (string sId in (sIds ?? string.Empty).Split(','))
            {
                int iId;
                if (int.TryParse(sId.Trim(), out iId))
                    lstIds.Add(iId.ToString());
            }
            return string.Join(",", lstIds.ToArray());
        }

        /// <summary>
        /// Finds where a document's file should be checked out to and writes that path into
        /// oDsLocation table 1, row 0, column SOURCE_LOCATION. Preference order: a recorded link
        /// location, then the document's own SOURCE_LOCATION, then the user's default check-out
        /// path plus the file name, and finally the application folder plus the file name. The
        /// first three count only if the folder above them exists. Returns -1 only when an
        /// exception is caught.
        /// </summary>
        private int FindPathofXref(int iDocID, string sOriginalFileName, int iRevNo, ref DataSet oDsLocation, ref string sErr )
        {
            int iRetVal = -1;
            string sPath = "";
            string[] sSQL = new string[3];
            string sPathofXRef = string.Empty;
            string sTmpPath = string.Empty;
            string sFolderofXref = string.Empty;

            // Puts up a status message and switches to the wait cursor; this method does not set
            // the cursor back.
            oTools.Msg("Reading document details...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                //Location where the file was last referenced as a link
                sSQL[0] = " *,SELECT TOP 1 LINK_FILE_LOCATION FROM " +
                          " DOC_INFO_LINKS_LOCATIONS DILL INNER JOIN DOC_INFO_LINKS DIL " +
                          " ON DILL.IDOC_ID=DIL.IDOC_ID AND DILL.INT_REV_NO=DIL.INT_REV_NO " +
                          " WHERE X_IDOC_ID = " + iDocID.ToString() + " AND X_INT_REV_NO =" + iRevNo.ToString() +
                          " AND DILL.LINK_FILE_LOCATION <>'' AND LINK_FILE_NAME= N'" + oTools.CompileSQL(sOriginalFileName) + "'";

                //To get ORIGINAL_F_NAME from DOC_INFO
                sSQL[1] = "*,SELECT  SOURCE_LOCATION ,ORIGINAL_F_NAME FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE IDOC_ID =" + iDocID.ToString();

                //To get DEFAULTCHECKOUTPATH And COMMONXREFLOCATION from user_mstr
                sSQL[2] = "*, Select DEFAULT_CHECK_OUT_PATH, COMMON_XREF_LOCATION From USER_MSTR Where LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // Three result tables come back. Table 0 is the link location recorded for this id
                // and revision as a link file named sOriginalFileName. Table 1 is the document's
                // SOURCE_LOCATION and ORIGINAL_F_NAME. Table 2 is the user's default check-out and
                // common link locations. Text values go through CompileSQL before being placed in
                // quotes.
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsLocation, ref sErr);

                if (iRetVal == 1)
                {
                    if (oDsLocation != null && oDsLocation.Tables.Count > 0)
                    {
                        //The file is referenced as a link
                        if (oDsLocation.Tables[0].Rows.Count > 0)
                        {
                            // A recorded link location wins when its folder exists. It is copied
                            // into table 1 so the caller finds every result in the same place.
                            // Table 1 must have a row here, or the assignment throws and the
                            // method returns -1.
                            sPathofXRef = oDsLocation.Tables[0].Rows[0]["LINK_FILE_LOCATION"].ToString();
                            sFolderofXref = Path.GetDirectoryName(sPathofXRef.Trim());
                            if ((Directory.Exists(sFolderofXref)))
                            {
                                sPath = oDsLocation.Tables[0].Rows[0]["LINK_FILE_LOCATION"].ToString().Trim();
                                oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sPath;
                                return 1;
                            }
                            else
                            {
                                if (oDsLocation.Tables[1].Rows.Count > 0)
                                {
                                    // A document whose ORIGINAL_F_NAME equals its own id as text,
                                    // for example id 42 named 42, is left unchanged, and the
                                    // method still returns 1.
                                    if (oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim() != iDocID.ToString())
                                    {
                                        //Doc Source Location<>NULL
                                        if (oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] != DBNull.Value && oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString() != "")
                                        {
                                            // Second choice: the document's SOURCE_LOCATION, kept
                                            // as is when its folder exists.
                                            sPathofXRef = oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                                            sFolderofXref = Path.GetDirectoryName(sPathofXRef.Trim());
                                            if ((Directory.Exists(sFolderofXref)))
                                            {
                                                oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sPathofXRef;
                                                return 1;
                                            }
                                            else
                                            {
                                                //Fall back to the user's default check out path
                                                if (oDsLocation.Tables[2].Rows.Count > 0)
                                                {
                                                    // Third choice: the user's default path.
                                                    // GetDirectoryName is applied to the default path
                                                    // itself, so for D:\Checkout it is D:\ that must
                                                    // exist. The result for a file a.dwg is then
                                                    // D:\Checkout\a.dwg.
                                                    if (oDsLocation.Tables[2].Rows[0]["DEFAULT_CHECK_OUT_PATH"] != DBNull.Value && oDsLocation.Tables[2].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString() != "")
                                                    {
                                                        sPathofXRef = oDsLocation.Tables[2].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString().Trim();
                                                        sFolderofXref = Path.GetDirectoryName(sPathofXRef.Trim());
                                                        if ((Directory.Exists(sFolderofXref)))
                                                        {
                                                            oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sPathofXRef + "\\" + oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                                                            return 1;
                                                        }
                                                        else
                                                        {
                                                            // Last choice: the application folder plus the file
                                                            // name, used without checking that the folder
                                                            // exists.
                                                            sTmpPath = oTools.ApplicationPath + "\\" + oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                                                            oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sTmpPath;
                                                            return 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An empty default path goes straight to the
                                                        // application folder.
                                                        sTmpPath = oTools.ApplicationPath + "\\" + oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                                                        oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sTmpPath;
                                                        return 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else //not an XREF , it is a main document
                        {
                            // No link location is recorded, so the same chain runs, starting at
                            // the document's SOURCE_LOCATION.
                            if (oDsLocation.Tables[1].Rows.Count > 0)
                            {
                                if (oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim() != iDocID.ToString())
                                {
                                    //Doc Source Location<>NULL
                                    if (oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] != DBNull.Value && oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString() != "")
                                    {
                                        sPathofXRef = oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                                        sFolderofXref = Path.GetDirectoryName(sPathofXRef.Trim());
                                        if ((Directory.Exists(sFolderofXref)))
                                        {
                                            oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sPathofXRef;
                                            return 1;
                                        }
                                        else
                                        {
                                            //Fall back to the user's default check out path
                                            if (oDsLocation.Tables[2].Rows.Count > 0)
                                            {
                                                // Same default-path rule as in the link branch: the
                                                // folder above the default folder must exist.
                                                if (oDsLocation.Tables[2].Rows[0]["DEFAULT_CHECK_OUT_PATH"] != DBNull.Value && oDsLocation.Tables[2].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString() != string.Empty)
                                                {
                                                    sPathofXRef = oDsLocation.Tables[2].Rows[0]["DEFAULT_CHECK_OUT_PATH"].ToString().Trim();
                                                    sFolderofXref = Path.GetDirectoryName(sPathofXRef.Trim());
                                                    if ((Directory.Exists(sFolderofXref)))
                                                    {
                                                        oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sPathofXRef + "\\" + oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                                                        return 1;
                                                    }
                                                    else
                                                    {
                                                        sTmpPath = oTools.ApplicationPath + "\\" + oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                                                        oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sTmpPath;
                                                        return 1;
                                                    }
                                                }
                                                else
                                                {
                                                    sTmpPath = oTools.ApplicationPath + "\\" + oDsLocation.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                                                    oDsLocation.Tables[1].Rows[0]["SOURCE_LOCATION"] = sTmpPath;
                                                    return 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when no branch above returned, for example for a link row whose folder
                // is missing and whose document has no SOURCE_LOCATION. Table 1 is then left as
                // loaded.
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
                // After logging, -1 tells ShowDocDetails to abort the whole batch.
                return -1;
            }
            finally
            {
            }
        }// FindPathofXref

        /// <summary>
        /// Loads the user's default check-out path and common link location into table 0, and the
        /// system CHECKOUT_TO_SOURCE setting into table 1, with one GetData call, and returns its
        /// result code. On an exception, sErr gets the message and -1 is returned.
        /// </summary>
        private int GetDefaultPath(ref DataSet oDsDefaultPath, ref string sErr)
        {
            string[] sSQL = new string[2];
            int iRetVal = -1;
            try
            {
                sSQL[0] = "*, Select DEFAULT_CHECK_OUT_PATH, COMMON_XREF_LOCATION From USER_MSTR Where LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                sSQL[1] = "*, SELECT CHECKOUT_TO_SOURCE FROM SYS_CONFIG";
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsDefaultPath, ref sErr);
             }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Collects what Load needs. For each id in iDocIDList it merges the document details into
        /// oDS and the resolved location into oDsLocationPath, then merges the default path
        /// settings into oDsPath. The first failing id throws out of the ForEach lambda, so no
        /// later id is processed; the exception is shown and logged, and -1 is returned. Returns 1
        /// when every step succeeded.
        /// </summary>
        private int ShowDocDetails()
        {
            string sErr = string.Empty;
            string sOriginalFile = string.Empty;
            int iRevNo = -1;
            DocumentTools dTools = new DocumentTools(ref oTools);
            DataSet oDSLocal = new DataSet();
            DataSet oDsDefaultPathLocal = new DataSet();
            DataSet oDsLocationPathLocal = new DataSet();
            try
            {
                // Try to get the document details along with the user details in one action
                iDocIDList.ForEach( iDOC_ID =>
                {
                    // A result below 1 counts as failure, and sErr from the call becomes the
                    // exception message.
                    if (dTools.Get_DocumentDetails(iDOC_ID, ref oDSLocal, ref sErr) < 1)
                    {
                        throw (new Exception(sErr));
                    }

                    // Merge adds this document's tables to oDS. Rows are matched by primary key
                    // where the tables define one, and appended otherwise.
                    oDS.Merge(oDSLocal);
                    
                    //setting the path to doc_info_links/xref location, else get the common_xref_path

                    sOriginalFile = oDSLocal.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    // Reads row 0 of the set just returned for this id. A blank INT_REV_NO makes
                    // Convert.ToInt32 throw, which aborts the batch.
                    iRevNo = Convert.ToInt32(oDSLocal.Tables[0].Rows[0]["INT_REV_NO"].ToString());

                    //oDsLocationPath.Tables[0].Rows[0]["LINK_FILE_LOCATION"] gives XREF location
                    //oDsLocationPath.Tables[1].Rows[0]["SOURCE_LOCATION"] gives DOC_INFO's source location
                    if (FindPathofXref(iDOC_ID, sOriginalFile, iRevNo, ref oDsLocationPathLocal, ref sErr) < 0)
                    {
                        throw (new Exception(sErr));
                    }
                    oDsLocationPath.Merge(oDsLocationPathLocal);
                });


                // User defaults are fetched once, after all documents. A result of 0 or less
                // aborts with sErr.
                if (GetDefaultPath(ref oDsDefaultPathLocal, ref sErr) > 0)
                {
                    oDsPath.Merge(oDsDefaultPathLocal);
                }
                else
                    throw (new Exception(sErr));

                return 1;
            }
            catch (Exception ex)
            {
                if (!ex.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
                // Load treats -1 as failure and throws its own exception.
                return -1;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Writes ICHK = 1 or 0 on every row of oDS table 0 to match the select-all box, and the
        /// tree list shows the change through its binding. Errors, such as ICHK not existing yet,
        /// are swallowed.
        /// </summary>
        private void setCheckForTreeList(ref CheckBox oCk, ref  DevExpress.XtraTreeList.TreeList oXtl)
        {

            try
            {
                if (oCk.Checked)
                {
                    foreach (DataRow Dr in oDS.Tables[0].Rows)
                    {
                        Dr["ICHK"] = 1;
                    }
                }
                else
                {

                    foreach (DataRow Dr in oDS.Tables[0].Rows)
                    {

                        Dr["ICHK"] = 0;
                    }
                }
            }
            catch
            {
            }
        }

        //Select a folder for checking out the files
        public void SelectFile()
        {
            // Lets the user pick a folder for txtCHKOutPath. A chosen folder clears the box first,
            // so the extension test below passes and the folder is written in.
            string myFileNames = string.Empty;
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                myFileNames = dlg.SelectedPath.ToString().Trim();
            }

            if (!myFileNames.Equals(string.Empty))
            {
                txtCHKOutPath.Text = string.Empty;
            }

            if (Path.GetExtension(txtCHKOutPath.Text).Equals(string.Empty))
            {
                txtCHKOutPath.Text = myFileNames;
                // Setting Text from code clears TextBoxBase.Modified, so it is set again here.
                // ApplyToselectedFiles uses the flag to decide whether to warn, and btnOK_Click
                // uses it to decide whether to prompt.
                txtCHKOutPath.Modified = true;
            }
        }

        //Apply the settings to the documents selected in the tree list control
        private void ApplyToselectedFiles()
        {
            // Applies the folder and comment boxes to each ticked row. The new path keeps the
            // row's file name and replaces its folder. Rows with CAN_OVERRIDE 0 whose path would
            // change are listed, with a reason, in a grid shown after the loop.
            int iDocObject = 0;
            int iCheckPathOverride = 0;
            int iCnt = 0;
            // This local iTemp hides the form field of the same name and holds the current row's
            // ICHK.
            int iTemp = 0;
            bool bTxtEnteredYet = false;
            string sTempPath = string.Empty;
            DataTable dt = new DataTable();
            DataSet oDsTemp = new DataSet();
            DataRow dr = null;
            try
            {
                dt.Columns.Add(new DataColumn("IDOC_ID", typeof(int)));
                dt.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                dt.Columns.Add(new DataColumn("DOC_NAME", typeof(string)));
                dt.Columns.Add(new DataColumn("REASON", typeof(string)));
                dt.AcceptChanges();

                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // The warning needs a box the user changed that is not blank. Text put there
                    // by selecting a row does not count, because setting Text clears Modified.
                    if (txtCHKOutPath.Modified && txtCHKOutPath.Text.Trim().Length > 0)
                        bTxtEnteredYet = true;
                    foreach (DataRow Dr in oDS.Tables[0].Rows)
                    {
                        iCheckPathOverride = -1;
                        // CAN_OVERRIDE is blank for rows where Load never set it; those get -1 and
                        // produce no warning.
                        if (Dr["CAN_OVERRIDE"].ToString().Length > 0)
                            iCheckPathOverride = Convert.ToInt32(Dr["CAN_OVERRIDE"].ToString());
                        int.TryParse(Dr["ICHK"].ToString(), out iTemp);
                        if (iTemp == 1)
                        {
                            //We just need the file name from the image's original COUT_PATH, hence the code
                            if (bTxtEnteredYet && iCheckPathOverride == 0)
                            {
                                // Builds the path the row would get and compares it with the
                                // current one. For example, D:\Out\a.dwg with a box holding E:\New
                                // gives E:\New\a.dwg, which differs, so a warning row is added.
                                sTempPath = txtCHKOutPath.Text.ToString().Trim() + "\\" + Path.GetFileName(Dr["COUT_PATH"].ToString());
                                if (Dr["COUT_PATH"].ToString() != sTempPath)
                                {
                                    dr = dt.NewRow();
                                    dr["DOC_NO"] = Dr["DOC_NO"].ToString();
                                    dr["DOC_NAME"] = Dr["DOC_DESCRIPTION"].ToString();
                                    dr["REASON"] = "Document cannot override the check out path as per genealogy settings";
                                    dt.Rows.Add(dr);
                                    iDocObject = iDocObject + 1;
                                }
                            }
                            // A blank comment box keeps each row's existing comment.
                            if (!(txtCHKOutCmnts.Text.ToString().Trim().Equals(string.Empty)))
                            {
                                Dr["COUT_COMMENT"] = txtCHKOutCmnts.Text.ToString().Trim();
                            }
                            // FILE_COMPOSITION decides the path form below: 0 for a file, 1 for a
                            // container.
                            if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                            {
                                int.TryParse(Dr["FILE_COMPOSITION"].ToString(), out iCnt);
                            }
                            oDS.AcceptChanges();
                            if (!(txtCHKOutPath.Text.ToString().Trim().Equals(string.Empty)))
                            {
                                // Only 0 and 1 are handled; other values leave the path unchanged.
                                if (iCnt == 0)
                                {
                                    Dr["COUT_PATH"] = txtCHKOutPath.Text.ToString().Trim() + "\\" + Path.GetFileName(Dr["COUT_PATH"].ToString());
                                }
                                else if (iCnt == 1)
                                {
                                    string DocPath;
                                    // A container's path drops a trailing .zip, as in Load:
                                    // E:\New\pack.zip becomes E:\New\pack.
                                    Dr["COUT_PATH"] = txtCHKOutPath.Text.ToString().Trim() + "\\" + Path.GetFileName(Dr["COUT_PATH"].ToString());
                                    DocPath = Dr["COUT_PATH"].ToString();
                                    if (DocPath.EndsWith(".zip"))
                                    {
                                        DocPath = DocPath.Remove(DocPath.Length - 4);
                                    }
                                    Dr["COUT_PATH"] = DocPath;
                                }
                                oDS.AcceptChanges();
                            }
                        }
                    }//foreach ends
                }
                oDS.AcceptChanges();
                // Renames the columns so the help grid shows readable headers. The original names
                // are used above, so the renaming must come after the loop.
                dt.Columns["DOC_NO"].ColumnName = "Document Number";
                dt.Columns["DOC_NAME"].ColumnName = "Document Description";
                dt.Columns["REASON"].ColumnName = "Error Description";
                dt.AcceptChanges();
                // Merging the renamed table gives the help grid a data set whose first table is
                // the warning list.
                oDsTemp.Merge(dt);
                oDsTemp.AcceptChanges();
                // The grid is shown only when at least one warning was counted.
                if (iDocObject > 0)
                {
                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                    {
                        frmHelpGrid hG = new frmHelpGrid("Please see the Error Description column of the following documents to view the errors / warnings of the multiple document operation.", oDsTemp, "IDOC_ID");
                        hG.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        //Checks out the selected documents and opens them
        private void CheckOut()
        {
            // A log file that cannot be written is skipped, so the check-out still runs.
            try
            {
                // Start marker with the window title and local time. The matching end time is
                // appended after the check-out completes or fails.
                System.IO.File.AppendAllText(Application.StartupPath + "\\\\DocumentWorkspaceCheckOut.txt", "\r\nFORM NAME : frmMultipleCheckOut " + "\r\n" + "EVENT : CheckOut " + "\r\n" + "OBJECT NAME : " + this.Text + "  " + "\r\n" + "Start Time : " + DateTime.Now.ToString() + "\r\n");
            }
            catch { }

            string sErrSting = string.Empty;
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            string sError = string.Empty;
            DataSet dsGetData = new DataSet();
            DataSet oDsData = new DataSet();
            DataTable dt = new DataTable();
            DataRow dr = null;
            DataRow[] Drx = null;
            DataRow[] Drow = null;
            try
            {
                dt.Columns.Add(new DataColumn("IDOC_ID", typeof(int)));
                dt.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                dt.Columns.Add(new DataColumn("DOC_NAME", typeof(string)));
                dt.Columns.Add(new DataColumn("REASON", typeof(string)));
                dt.AcceptChanges();

                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // To check document status before checkout,
                    // If the Document Status is obsolete,
                    // Giving confirmation to user.
                    oDS.Tables[0].TableName = "DOC_DETAILS";
                    foreach (DataRow Dr in oDS.Tables["DOC_DETAILS"].Rows)
                    {
                        // Unchecked rows are skipped here, since they are only deleted after this
                        // check. For example, " < D-1 > ,  < D-2 > , " becomes
                        // " < D-1 > ,  < D-2 >" once the trailing ", " is cut.
                        if (!Dr["ICHK"].ToString().Equals("0") && Dr["COUT_PATH"].ToString().Equals(string.Empty))
                        {
                            sErrSting = sErrSting + " < " + Dr["DOC_NO"].ToString() + " > , ";
                        }
                    }
                    if (!sErrSting.Equals(string.Empty))
                    {
                        sErrSting = sErrSting.Substring(0, sErrSting.Length - 2);
                        // Throwing here stops before any row is deleted or checked out; the catch
                        // at the end of the method shows this text.
                        throw new Exception("Check out path not entered for the following documents:" + sErrSting);
                    }
                    // Unticked rows are deleted only now. Because the set was accepted, Delete
                    // just marks them and AcceptChanges removes them, so CheckObsoleteDocuments
                    // and the document tools see ticked rows only.
                    Drx = oDS.Tables["DOC_DETAILS"].Select("ICHK = 0");

                    if (Drx != null)
                    {
                        for (int iCounter = 0; iCounter < Drx.Length; iCounter++)
                        {
                            Drx[iCounter].Delete();
                        }
                    }
                    oDS.AcceptChanges();
                    #region "In case of Obsolete
                    try
                    {
                        // This local iTemp hides the form field and holds only the obsolete-check
                        // result.
                        int iTemp = -1;
                        string sError1 = string.Empty;
                        if (oDS != null && oDS.Tables.Count > 0 &&
                            oDS.Tables["DOC_DETAILS"].Rows.Count > 0)
                        {
                            Utilities.DocumentTools sTools = new Utilities.DocumentTools(ref oTools);
                            // Returns 1 with text when obsolete documents are among the rows. The
                            // message is informational only, and the check-out continues. Any
                            // exception is logged and ignored.
                            iTemp = sTools.CheckObsoleteDocuments(oDS, ref sError1);
                            if (iTemp == 1)
                            {
                                //Show the Confirm Message with Obsolet Document Warning
                                if (sError1.Length > 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(sError1, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                }
                            }
                            sTools = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        {
                        }
                    }
                    #endregion

                    // The document tools check out the whole set. Afterwards this method reads
                    // CAN_CHECKOUT and REASON from the rows, where 0 marks a document that was not
                    // checked out; a return of 0 skips the report.
                    if (oDocumentTools.CheckOut(ref oDS, ref sError) != 0)
                    {
                        oDS.Tables["DOC_DETAILS"].DefaultView.Sort = "CAN_CHECKOUT ASC";
                        if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables["DOC_DETAILS"].Rows.Count > 0)
                        {
                            // Each row with CAN_CHECKOUT 0 becomes an entry of the error grid,
                            // with its REASON. When there is none, message M_3906 is shown and
                            // miOperationStatus becomes 1.
                            Drow = oDS.Tables["DOC_DETAILS"].Select("CAN_CHECKOUT= 0");
                            if (Drow.Length != 0)
                            {
                                foreach (DataRow DrN in Drow)
                                {
                                    dr = dt.NewRow();
                                    dr["IDOC_ID"] = Convert.ToUInt32(DrN["IDOC_ID"].ToString());
                                    dr["DOC_NO"] = DrN["DOC_NO"].ToString();
                                    dr["DOC_NAME"] = DrN["DOC_DESCRIPTION"].ToString();
                                    dr["REASON"] = DrN["REASON"].ToString();
                                    dt.Rows.Add(dr);
                                }
                            }
                            else
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3906"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                miOperationStatus = 1;
                            }

                            dt.Columns["DOC_NO"].ColumnName = "Document Number";
                            dt.Columns["DOC_NAME"].ColumnName = "Document Description";
                            dt.Columns["REASON"].ColumnName = "Error Description";
                            dt.AcceptChanges();
                            oDsData.Merge(dt);
                            oDsData.AcceptChanges();
                            // The grid opens modally, so the files below are opened only after the
                            // user closes it.
                            if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                            {
                                frmHelpGrid hG = new frmHelpGrid("Please see the Error Description column of the following documents to view the errors / warnings of the multiple document operation.", oDsData, "IDOC_ID");
                                hG.ShowDialog();
                            }
                        }
                    }
                }

                // To open multiple files from different apps specified in UserCache
                Drx = oDS.Tables["DOC_DETAILS"].Select("CAN_CHECKOUT= 1");
                // Files are opened only for rows that were checked out, those with CAN_CHECKOUT 1.
                if (Drx != null && Drx.Length != 0)
                {
                    string Ext = string.Empty;
                    string Dir = string.Empty;
                    for (int iCounter = 0; iCounter < Drx.Length; iCounter++)
                    {
                        // The lists are created anew for each row, so at most one of them holds a
                        // path, and each Open call below receives that single path.
                        ArrayList excelList = new ArrayList();
                        ArrayList wordList = new ArrayList();
                        ArrayList autocadList = new ArrayList();
                        ArrayList pptList = new ArrayList();
                        ArrayList microstationList = new ArrayList();
                        ArrayList visioList = new ArrayList();
                        ArrayList solidWorksList = new ArrayList();
                        ArrayList otherList = new ArrayList();
                        // Rows with a null or empty path are skipped, so nothing is opened for
                        // them.
                        if (Drx[iCounter]["COUT_PATH"] != null
                            && Drx[iCounter]["COUT_PATH"] != DBNull.Value
                            && !Drx[iCounter]["COUT_PATH"].ToString().Equals(string.Empty))
                        {
                            Dir = System.Convert.ToString(Drx[iCounter]["COUT_PATH"]);
                            // The upper-cased extension chooses the list. For example, a.Xlsx
                            // gives .XLSX and goes to the spreadsheet list; a path with no
                            // extension is not opened; an unknown extension goes to the other
                            // list.
                            Ext = Path.GetExtension(Dir).Trim().ToUpper();

                            if (Ext.Length > 0)
                            {
                                switch (Ext)
                                {
                                    case ".XLS":
                                    case ".XLSX":
                                        excelList.Add(Dir);
                                        break;
                                    case ".DOC":
                                    case ".DOCX":
                                        wordList.Add(Dir);
                                        break;
                                    case ".PPT":
                                    case ".PPTX":
                                        pptList.Add(Dir);
                                        break;
                                    case ".VSD":
                                    case ".VSDX":
                                        visioList.Add(Dir);
                                        break;
                                    case ".DWG":
                                        autocadList.Add(Dir);
                                        break;
                                    case ".SLDPRT":
                                    case ".SLDASM":
                                    case ".SLDDRW":
                                        solidWorksList.Add(Dir);
                                        break;
                                    case ".DGN":
                                        microstationList.Add(Dir);
                                        break;
                                    default:
                                        otherList.Add(Dir);
                                        break;
                                }
                            }
                        }

                        DataSet oDsApps = new DataSet();
                        // Opening preferences are read again for each document. When the query
                        // fails or returns nothing, this document's file is not opened.
                        if (GetOpeningDetails(ref oDsApps, ref sError) > 0)
                        {
                            int iOpenExcel = 0;
                            int iOpenWord = 0;
                            int iOpenMicrostation = 0;
                            int iOpenPPT = 0;
                            int iOpenSolidWorks = 0;
                            int iOpenVisio = 0;
                            int iOpenOtherApps = 0;
                            int iOpenAutocad = 0;

                            // Each OPEN_* row supplies its CHECK_STATE. A missing row, or a value
                            // that does not parse, leaves the flag at 0, so that file type is not
                            // opened.
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_AUTOCAD'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_AUTOCAD'")[0]["CHECK_STATE"]), out iOpenAutocad);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_EXCEL'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_EXCEL'")[0]["CHECK_STATE"]), out iOpenExcel);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_MICROSTATION'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_MICROSTATION'")[0]["CHECK_STATE"]), out iOpenMicrostation);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_OTHERAPPS'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_OTHERAPPS'")[0]["CHECK_STATE"]), out iOpenOtherApps);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_PPT'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_PPT'")[0]["CHECK_STATE"]), out iOpenPPT);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_SOLIDWORKS'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_SOLIDWORKS'")[0]["CHECK_STATE"]), out iOpenSolidWorks);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_VISIO'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_VISIO'")[0]["CHECK_STATE"]), out iOpenVisio);
                            if (oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_WORD'").Length != 0)
                                int.TryParse(Convert.ToString(oDsApps.Tables[0].Select("APPLICATIONS = 'OPEN_WORD'")[0]["CHECK_STATE"]), out iOpenWord);

                            // A single checked-out document is opened whatever the preferences
                            // say. With two or more, only the types whose flag is above 0 are
                            // opened.
                            if (Drx.Length == 1)
                            {
                                iOpenAutocad = 1;
                                iOpenExcel = 1;
                                iOpenMicrostation = 1;
                                iOpenOtherApps = 1;
                                iOpenPPT = 1;
                                iOpenSolidWorks = 1;
                                iOpenVisio = 1;
                                iOpenWord = 1;
                            }
                            if (excelList.Count > 0 && iOpenExcel > 0) OpenExcelFiles(excelList, sError);
                            if (wordList.Count > 0 && iOpenWord > 0) OpenWordFiles(wordList, sError);
                            if (autocadList.Count > 0 && iOpenAutocad > 0) OpenAutocadFiles(autocadList, sError);
                            if (microstationList.Count > 0 && iOpenMicrostation > 0) OpenMicrostationFiles(microstationList, sError);
                            if (solidWorksList.Count > 0 && iOpenSolidWorks > 0) OpenSolidWorksFiles(solidWorksList, sError);
                            if (pptList.Count > 0 && iOpenPPT > 0) OpenPowerPointFiles(pptList, sError);
                            if (visioList.Count > 0 && iOpenVisio > 0) OpenVisioFiles(visioList, sError);
                            if (otherList.Count > 0 && iOpenOtherApps > 0) OpenOtherFiles(otherList, sError);
                        }

                    }//for loop
                }
            }
            catch (Exception ex)
            {
                if (!ex.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
            finally
            {
                Drx = null;
            }

            try
            {
                // End marker for the log entry started at the top; as with the start, write
                // failures are ignored.
                System.IO.File.AppendAllText(Application.StartupPath + "\\\\DocumentWorkspaceCheckOut.txt", "End Time : " + DateTime.Now.ToString() + "\r\n");
            }
            catch { }

        }

        #region Retreive Opening Details

        /// <summary>
        /// Reads the user's open-after-check-out preferences. UNPIVOT turns the single USER_CACHE
        /// row into one row per column, so OPEN_EXCEL = 1 becomes APPLICATIONS OPEN_EXCEL with
        /// CHECK_STATE 1; columns holding NULL give no row. Returns 1 on success, and -1 with sErr
        /// set when the query fails or yields no row.
        /// </summary>
        private int GetOpeningDetails(ref DataSet roDs, ref string sErr)
        {
            string[] sSQL = new string[1];
            System.Text.StringBuilder sbTmpQry = new System.Text.StringBuilder();
            // roDs is replaced by a new set, so whatever the caller passed is dropped.
            roDs = new DataSet();

            int iRetVal = -1;
            try
            {
                sbTmpQry.Append("*,SELECT ");
                sbTmpQry.Append("USER_CACHE AS APPLICATIONS, CHECK_STATE ");
                sbTmpQry.Append("FROM ");
                sbTmpQry.Append("(SELECT  ");
                sbTmpQry.Append("OPEN_AUTOCAD , ");
                sbTmpQry.Append("OPEN_EXCEL , ");
                sbTmpQry.Append("OPEN_MICROSTATION , ");
                sbTmpQry.Append("OPEN_PPT , ");
                sbTmpQry.Append("OPEN_SOLIDWORKS , ");
                sbTmpQry.Append("OPEN_VISIO , ");
                sbTmpQry.Append("OPEN_WORD , ");
                sbTmpQry.Append("OPEN_OTHERAPPS  ");
                // The login name goes through CompileSQL before being quoted, and the N prefix
                // makes it a Unicode literal.
                sbTmpQry.Append("FROM USER_CACHE WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' ");
                sbTmpQry.Append(") AS OPEN_APPLICATIONS ");
                sbTmpQry.Append("UNPIVOT ");
                sbTmpQry.Append("( CHECK_STATE FOR USER_CACHE IN ( ");
                sbTmpQry.Append("OPEN_AUTOCAD, ");
                sbTmpQry.Append("OPEN_EXCEL, ");
                sbTmpQry.Append("OPEN_MICROSTATION, ");
                sbTmpQry.Append("OPEN_PPT, ");
                sbTmpQry.Append("OPEN_SOLIDWORKS, ");
                sbTmpQry.Append("OPEN_VISIO, ");
                sbTmpQry.Append("OPEN_WORD, ");
                sbTmpQry.Append("OPEN_OTHERAPPS) ");
                sbTmpQry.Append(") AS OA ");

                sSQL[0] = sbTmpQry.ToString();

                iRetVal = oTools.GetData(oTools.Native, sSQL, ref roDs, ref sErr);
                if (iRetVal == 1)
                    iRetVal = 1;
                else
                    throw (new Exception(sErr));
               
                // No row means there is no USER_CACHE entry for this login, or all eight flags are
                // NULL; either case is reported as failure.
                if (!((roDs != null) && (roDs.Tables.Count >= 1)) || roDs.Tables[0].Rows.Count < 1)
                    throw (new Exception("Invalid Dataset."));

            }
            catch (Exception ex)
            {
                // Errors are returned through sErr only; they are not logged or shown.
                sErr = ex.Message;
                iRetVal = -1;
            }
            return iRetVal;
        }

        #endregion

        #region Open Check Out Files

        /// <summary>
        /// Starts the spreadsheet application through the link object, then opens each .XLS or
        /// .XLSX path in it. A path the link reports as Failed goes to Process.Start, so the shell
        /// opens it with the program associated with its extension. If the application does not
        /// start, no file is opened. An exception stops the loop, and the remaining files are
        /// skipped.
        /// </summary>
        private int OpenExcelFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            string sFileName = string.Empty;
            AppLink.WrenchExcelLink excelLink = new AppLink.WrenchExcelLink();
            try
            {
                if (excelLink.StartExcel(AppLink.WrenchExcelLink.ShowMode.Show, ref sErr) == AppLink.WrenchExcelLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".XLS" || Path.GetExtension(sFileName).Trim().ToUpper() == ".XLSX")
                            {
                                if (excelLink.OpenWorkbook(sFileName, ref sErr) == AppLink.WrenchExcelLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same pattern as OpenExcelFiles, for .DOC and .DOCX paths through the word-processor
        /// link.
        /// </summary>
        private int OpenWordFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            AppLink.WrenchWordLink wordLink = new AppLink.WrenchWordLink();
            string sFileName = string.Empty;
            try
            {
                if (wordLink.StartWord(AppLink.WrenchWordLink.ShowMode.Show, ref sErr) == AppLink.WrenchWordLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".DOC" || Path.GetExtension(sFileName).Trim().ToUpper() == ".DOCX")
                            {
                                if (wordLink.OpenDocument(sFileName, ref sErr) == AppLink.WrenchWordLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same pattern, for .DWG paths; this link object is created with the shared tools.
        /// </summary>
        private int OpenAutocadFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            AppLink.WrenchAutoCADLink autoLink = new AppLink.WrenchAutoCADLink(ref oTools);
            string sFileName = string.Empty;
            try
            {
                if (autoLink.StartAutoCAD(AppLink.WrenchAutoCADLink.ShowMode.Show, ref sErr) == AppLink.WrenchAutoCADLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".DWG")
                            {
                                if (autoLink.OpenFile(sFileName, ref sErr) == AppLink.WrenchAutoCADLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same pattern, for .SLDPRT, .SLDASM and .SLDDRW paths; this link also takes the shared
        /// tools.
        /// </summary>
        private int OpenSolidWorksFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            AppLink.WrenchSolidWorksLink solWorLink = new AppLink.WrenchSolidWorksLink(ref oTools);
            string sFileName = string.Empty;
            try
            {
                if (solWorLink.StartSolidWorks(AppLink.WrenchSolidWorksLink.ShowMode.Show, ref sErr) == AppLink.WrenchSolidWorksLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".SLDPRT" || Path.GetExtension(sFileName).Trim().ToUpper() == ".SLDASM" || Path.GetExtension(sFileName).Trim().ToUpper() == ".SLDDRW")
                            {
                                if (solWorLink.OpenFile(sFileName, ref sErr) == AppLink.WrenchSolidWorksLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same pattern, for .DGN paths.
        /// </summary>
        private int OpenMicrostationFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            AppLink.WrenchMicrostationLink msLink = new AppLink.WrenchMicrostationLink();
            string sFileName = string.Empty;
            try
            {
                if (msLink.StartMStation(AppLink.WrenchMicrostationLink.ShowMode.Show, ref sErr) == AppLink.WrenchMicrostationLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".DGN")
                            {
                                if (msLink.OpenFile(sFileName, ref sErr) == AppLink.WrenchMicrostationLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same pattern, for .PPT and .PPTX paths.
        /// </summary>
        private int OpenPowerPointFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            AppLink.WrenchPPTLink pptLink = new AppLink.WrenchPPTLink();
            string sFileName = string.Empty;
            try
            {
                if (pptLink.StartPPT(AppLink.WrenchPPTLink.ShowMode.Show, ref sErr) == AppLink.WrenchPPTLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".PPT" || Path.GetExtension(sFileName).Trim().ToUpper() == ".PPTX")
                            {
                                if (pptLink.OpenPresentation(sFileName, ref sErr) == AppLink.WrenchPPTLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same pattern, for .VSD and .VSDX paths.
        /// </summary>
        private int OpenVisioFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            AppLink.WrenchVisioLink visioLink = new AppLink.WrenchVisioLink();
            string sFileName = string.Empty;
            try
            {
                if (visioLink.StartVisio(AppLink.WrenchVisioLink.ShowMode.Show, ref sErr) == AppLink.WrenchVisioLink.ReturnCodes.Success)
                {
                    for (int i = 0; i < FilesList.Count; i++)
                    {
                        sFileName = FilesList[i].ToString();
                        if (sFileName.Length > 0)
                        {
                            if (Path.GetExtension(sFileName).Trim().ToUpper() == ".VSD" || Path.GetExtension(sFileName).Trim().ToUpper() == ".VSDX")
                            {
                                if (visioLink.OpenDocument(sFileName, ref sErr) == AppLink.WrenchVisioLink.ReturnCodes.Failed)
                                    System.Diagnostics.Process.Start(sFileName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// No application is started first. Each non-empty path goes straight to Process.Start, so
        /// the shell opens it with its associated program, and an exception stops the remaining
        /// paths.
        /// </summary>
        private int OpenOtherFiles(ArrayList FilesList, string sErr)
        {
            int iRetVal = -1;
            string sPath = string.Empty;
            try
            {
                for (int i = 0; i < FilesList.Count; i++)
                {
                    sPath = FilesList[i].ToString();
                    if (sPath.Length > 0)
                    {
                        System.Diagnostics.Process.Start(sPath);
                    }
                }
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        #endregion

        /// <summary>
        /// Ignored until Load has finished and set iTemp to 0; after that it applies the box to
        /// every row's ICHK.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (iTemp == -1)
                return;
            setCheckForTreeList(ref chkSelectAll, ref xtlDocChkOut);
        }

        private void btnSelectPath_Click(object sender, System.EventArgs e)
        {
            SelectFile();
        }

        /// <summary>
        /// After applying, both Modified flags are cleared, so btnOK_Click does not ask to apply
        /// the same values again. Refresh redraws the grid with the new paths and comments.
        /// </summary>
        private void btnASFiles_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ApplyToselectedFiles();
            txtCHKOutCmnts.Modified = false;
            txtCHKOutPath.Modified = false;
            xtlDocChkOut.Refresh();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the first selected row's comment and full path into the boxes. Setting Text from
        /// code clears Modified, so showing a row's values does not count as a pending change.
        /// </summary>
        private void xtlDocChkOut_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlDocChkOut.Selection.Count > 0)
                {
                    txtCHKOutCmnts.Text = xtlDocChkOut.Selection[0]["COUT_COMMENT"].ToString();
                    txtCHKOutPath.Text = xtlDocChkOut.Selection[0]["COUT_PATH"].ToString();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same copy as on selection change, run when a node changes.
        /// </summary>
        private void xtlDocChkOut_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            try
            {
                if (xtlDocChkOut.Selection.Count > 0)
                {
                    txtCHKOutCmnts.Text = xtlDocChkOut.Selection[0]["COUT_COMMENT"].ToString();
                    txtCHKOutPath.Text = xtlDocChkOut.Selection[0]["COUT_PATH"].ToString();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// On click, the path box gets only the folder of the row's path, for example D:\Out for
        /// D:\Out\a.dwg. Applying that folder unchanged rebuilds the same path.
        /// </summary>
        private void xtlDocChkOut_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlDocChkOut.Selection.Count > 0)
                {
                    txtCHKOutCmnts.Text = xtlDocChkOut.Selection[0]["COUT_COMMENT"].ToString();
                    txtCHKOutPath.Text = Path.GetDirectoryName(xtlDocChkOut.Selection[0]["COUT_PATH"].ToString());
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// OK applies pending box edits if the user agrees, removes unticked rows in task mode,
        /// runs CheckOut when any rows remain, records the rows as recent items and closes. An
        /// exception is shown and logged, and the form stays open.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            string sError = string.Empty;
            try
            {
                // If pending properties are not applied, prompt user
                if (txtCHKOutCmnts.Modified || txtCHKOutPath.Modified)
                {
                    // A Yes answer to message M_545 runs the same code as the apply button.
                    if (System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_545"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        btnASFiles_Click(sender, e);
                    }
                }
                if (bISTask_chout == true)
                {
                    // Rows were accepted in Load, so Delete only marks them and the loop over Rows
                    // is not disturbed; AcceptChanges then removes them. A DBNull ICHK makes
                    // Convert.ToInt32 throw, which ends OK in the catch.
                    foreach (DataRow dr in oDS.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(dr["ICHK"]) == 0)
                        {
                            dr.Delete();
                        }
                    }
                    oDS.AcceptChanges();
                }
                // CheckOut runs on whatever rows are left; in flat mode it removes the unticked
                // ones itself.
                if (oDS.Tables[0].Rows.Count > 0)
                {
                    // Check Out the documents with user responses
                    CheckOut();
                }

                // Save Recent Docs
                oTools.saveRecentItems(oDS, 1, 1, null, null, oTools.LoginName, ref sError);
                // Close the window
                Close();
            }
            catch (Exception ex)
            {
                if (!ex.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "" + this.Name + "", " Document");
                }
                catch
                {
                }
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void txtCHKOutCmnts_Enter(object sender, System.EventArgs e)
        {
        }

        private void txtCHKOutCmnts_ModifiedChanged(object sender, System.EventArgs e)
        {
        }

        private void repIChkDoc_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Paints rows whose PATH_EXISTS is 0 light grey; rows where it was never set keep the
        /// default look. Errors, such as a node without that field, are swallowed.
        /// </summary>
        private void xtlDocChkOut_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            int iTemp = -1;
            try
            {
                if (e.Node.GetValue("PATH_EXISTS").ToString().Length > 0)
                {
                    int.TryParse(e.Node.GetValue("PATH_EXISTS").ToString(), out iTemp);
                    if (iTemp == 0)
                    {
                        e.Appearance.BackColor = System.Drawing.Color.LightGray;
                    }
                }
            }
            catch
            {
            }
        }

        private void rchkWatchFile_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the watch box state to TO_BE_WATCHED on every row, accepting the changes after
        /// each row.
        /// </summary>
        private void chkbxWatchFile_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                    {
                        if (chkbxWatchFile.Checked)
                        {
                            oDS.Tables[0].Rows[i]["TO_BE_WATCHED"] = 1;
                        }
                        else
                        {
                            oDS.Tables[0].Rows[i]["TO_BE_WATCHED"] = 0;
                        }
                        oDS.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkbxWatchFile_CheckStateChanged", "" + this.Name + "", "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Keeps the watch box in step with the per-row watch ticks.
        /// </summary>
        private void rchkWatchFile_CheckStateChanged(object sender, EventArgs e)
        {
            DataRow[] Drows = null;
            try
            {
                //end edits BEFORE reaching into the events
                xtlDocChkOut.PostEditor();
                // PostEditor above pushes the cell's new value into the row first, so the count
                // below includes the click that raised this event.
                oDS.AcceptChanges();

                Drows = oDS.Tables[0].Select("TO_BE_WATCHED=1");
                // None ticked clears the box, and all ticked checks it; a mix leaves it as it is.
                // Setting CheckState raises chkbxWatchFile_CheckStateChanged, which rewrites every
                // row to the value the rows already share.
                if (Drows.Length == 0) //0 documents are to be watched
                {
                    chkbxWatchFile.CheckState = CheckState.Unchecked;
                }
                else if (oDS.Tables[0].Rows.Count == Drows.Length)//all rows are to be set for watching
                {
                    chkbxWatchFile.CheckState = CheckState.Checked;
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rchkWatchFile_Click", "" + this.Name + "", "Document");
                }
                catch
                {
                }
            }
            finally
            {
                Drows = null;
            }
        }

        /// <summary>
        /// Disposes the component container, then the form's controls through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls. tlcChk binds ICHK and tlcWatchFile binds TO_BE_WATCHED, both
        /// through check editors that store 1 and 0. txtCHKOutPath is read-only, so only SelectFile
        /// and the grid handlers change it. The Xref column shows LINK_NAME.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMultipleCheckOut));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnASFiles = new System.Windows.Forms.Button();
            this.txtCHKOutCmnts = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.txtCHKOutPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.xtlDocChkOut = new DevExpress.XtraTreeList.TreeList();
            this.TASK_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcChk = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repIChkDoc = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcWatchFile = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rchkWatchFile = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcDocNum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocDec = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcComments = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Xref = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TASK_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.LINK_TYPE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Key_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.chkbxWatchFile = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocChkOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repIChkDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkWatchFile)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnASFiles);
            this.groupBox1.Controls.Add(this.txtCHKOutCmnts);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnSelectPath);
            this.groupBox1.Controls.Add(this.txtCHKOutPath);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnASFiles
            // 
            resources.ApplyResources(this.btnASFiles, "btnASFiles");
            this.btnASFiles.Name = "btnASFiles";
            this.btnASFiles.UseVisualStyleBackColor = true;
            this.btnASFiles.Click += new System.EventHandler(this.btnASFiles_Click);
            // 
            // txtCHKOutCmnts
            // 
            resources.ApplyResources(this.txtCHKOutCmnts, "txtCHKOutCmnts");
            this.txtCHKOutCmnts.Name = "txtCHKOutCmnts";
            this.txtCHKOutCmnts.ModifiedChanged += new System.EventHandler(this.txtCHKOutCmnts_ModifiedChanged);
            this.txtCHKOutCmnts.Enter += new System.EventHandler(this.txtCHKOutCmnts_Enter);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnSelectPath
            // 
            resources.ApplyResources(this.btnSelectPath, "btnSelectPath");
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // txtCHKOutPath
            // 
            resources.ApplyResources(this.txtCHKOutPath, "txtCHKOutPath");
            this.txtCHKOutPath.Name = "txtCHKOutPath";
            this.txtCHKOutPath.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // xtlDocChkOut
            // 
            this.xtlDocChkOut.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.TASK_ID,
            this.tlcChk,
            this.tlcWatchFile,
            this.tlcDocNum,
            this.tlcDocID,
            this.tlcDocDec,
            this.tlcPath,
            this.tlcComments,
            this.Xref,
            this.TASK_NAME,
            this.LINK_TYPE,
            this.Key_ID});
            resources.ApplyResources(this.xtlDocChkOut, "xtlDocChkOut");
            this.xtlDocChkOut.Name = "xtlDocChkOut";
            this.xtlDocChkOut.OptionsMenu.EnableColumnMenu = false;
            this.xtlDocChkOut.OptionsMenu.EnableFooterMenu = false;
            this.xtlDocChkOut.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDocChkOut.OptionsView.ShowRoot = false;
            this.xtlDocChkOut.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repIChkDoc,
            this.rchkWatchFile});
            this.xtlDocChkOut.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlDocChkOut_NodeCellStyle);
            this.xtlDocChkOut.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.xtlDocChkOut_NodeChanged);
            this.xtlDocChkOut.SelectionChanged += new System.EventHandler(this.xtlDocChkOut_SelectionChanged);
            this.xtlDocChkOut.Click += new System.EventHandler(this.xtlDocChkOut_Click);
            // 
            // TASK_ID
            // 
            resources.ApplyResources(this.TASK_ID, "TASK_ID");
            this.TASK_ID.FieldName = "TASK_ID";
            this.TASK_ID.Name = "TASK_ID";
            // 
            // tlcChk
            // 
            resources.ApplyResources(this.tlcChk, "tlcChk");
            this.tlcChk.ColumnEdit = this.repIChkDoc;
            this.tlcChk.FieldName = "ICHK";
            this.tlcChk.Name = "tlcChk";
            this.tlcChk.OptionsColumn.AllowMove = false;
            this.tlcChk.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcChk.OptionsColumn.AllowSize = false;
            this.tlcChk.OptionsColumn.FixedWidth = true;
            this.tlcChk.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repIChkDoc
            // 
            this.repIChkDoc.Name = "repIChkDoc";
            this.repIChkDoc.ValueChecked = 1;
            this.repIChkDoc.ValueUnchecked = 0;
            this.repIChkDoc.Click += new System.EventHandler(this.repIChkDoc_Click);
            // 
            // tlcWatchFile
            // 
            resources.ApplyResources(this.tlcWatchFile, "tlcWatchFile");
            this.tlcWatchFile.ColumnEdit = this.rchkWatchFile;
            this.tlcWatchFile.FieldName = "TO_BE_WATCHED";
            this.tlcWatchFile.Name = "tlcWatchFile";
            this.tlcWatchFile.OptionsColumn.AllowMove = false;
            this.tlcWatchFile.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rchkWatchFile
            // 
            resources.ApplyResources(this.rchkWatchFile, "rchkWatchFile");
            this.rchkWatchFile.Name = "rchkWatchFile";
            this.rchkWatchFile.ValueChecked = 1;
            this.rchkWatchFile.ValueUnchecked = 0;
            this.rchkWatchFile.CheckStateChanged += new System.EventHandler(this.rchkWatchFile_CheckStateChanged);
            this.rchkWatchFile.Click += new System.EventHandler(this.rchkWatchFile_Click);
            // 
            // tlcDocNum
            // 
            resources.ApplyResources(this.tlcDocNum, "tlcDocNum");
            this.tlcDocNum.FieldName = "DOC_NO";
            this.tlcDocNum.Name = "tlcDocNum";
            this.tlcDocNum.OptionsColumn.AllowEdit = false;
            this.tlcDocNum.OptionsColumn.AllowMove = false;
            this.tlcDocNum.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNum.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocID
            // 
            resources.ApplyResources(this.tlcDocID, "tlcDocID");
            this.tlcDocID.FieldName = "IDOC_ID";
            this.tlcDocID.Name = "tlcDocID";
            this.tlcDocID.OptionsColumn.AllowEdit = false;
            this.tlcDocID.OptionsColumn.AllowMove = false;
            this.tlcDocID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocDec
            // 
            resources.ApplyResources(this.tlcDocDec, "tlcDocDec");
            this.tlcDocDec.FieldName = "DOC_DESCRIPTION";
            this.tlcDocDec.Name = "tlcDocDec";
            this.tlcDocDec.OptionsColumn.AllowEdit = false;
            this.tlcDocDec.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocDec.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPath
            // 
            resources.ApplyResources(this.tlcPath, "tlcPath");
            this.tlcPath.FieldName = "COUT_PATH";
            this.tlcPath.Name = "tlcPath";
            this.tlcPath.OptionsColumn.AllowEdit = false;
            this.tlcPath.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPath.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcComments
            // 
            resources.ApplyResources(this.tlcComments, "tlcComments");
            this.tlcComments.FieldName = "COUT_COMMENT";
            this.tlcComments.Name = "tlcComments";
            this.tlcComments.OptionsColumn.AllowEdit = false;
            this.tlcComments.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcComments.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // Xref
            // 
            resources.ApplyResources(this.Xref, "Xref");
            this.Xref.FieldName = "LINK_NAME";
            this.Xref.Name = "Xref";
            // 
            // TASK_NAME
            // 
            resources.ApplyResources(this.TASK_NAME, "TASK_NAME");
            this.TASK_NAME.FieldName = "TASK_NAME";
            this.TASK_NAME.Name = "TASK_NAME";
            // 
            // LINK_TYPE
            // 
            resources.ApplyResources(this.LINK_TYPE, "LINK_TYPE");
            this.LINK_TYPE.FieldName = "LINK_TYPE";
            this.LINK_TYPE.Name = "LINK_TYPE";
            // 
            // Key_ID
            // 
            resources.ApplyResources(this.Key_ID, "Key_ID");
            this.Key_ID.FieldName = "Key_ID";
            this.Key_ID.Name = "Key_ID";
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // chkbxWatchFile
            // 
            resources.ApplyResources(this.chkbxWatchFile, "chkbxWatchFile");
            this.chkbxWatchFile.Name = "chkbxWatchFile";
            this.chkbxWatchFile.UseVisualStyleBackColor = true;
            this.chkbxWatchFile.CheckStateChanged += new System.EventHandler(this.chkbxWatchFile_CheckStateChanged);
            // 
            // frmMultipleCheckOut
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkbxWatchFile);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.xtlDocChkOut);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMultipleCheckOut";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmMultipleCheckOut_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocChkOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repIChkDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rchkWatchFile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
