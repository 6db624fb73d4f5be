/*
 * Checks in several documents at once, either as a flat document list in a tree or, in task mode,
 * as tasks with their documents beneath them in a master-detail grid. On load, LoadDocList fetches
 * the document data into oDS. The task branch then keeps only tasks named in oDstask, and
 * SetDisplayRectLocation splits the data into a task table and a document table joined by the
 * "Document(s)" relation. The user's choices live in the rows themselves: ICHK marks a document
 * for check-in, the apply button fills CIN_COMMENT, COUT_PATH and KEEP_CHECKED_OUT, and task rows
 * carry ROUTING_REQ and the stage chosen in SelectStageToRoute. btnOK_Click hands the rows to
 * CheckIn or CheckInTask, which call DocumentTools, list failures in frmHelpGrid and set
 * miOperationStatus; the task path then updates workflow templates in Mapp_Templates and routes or
 * bypasses every task marked for routing.
 */
#region NameSpaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using Utilities;
using Shared;
using WMsg;
using Workflow;
using Lassalle.Flow;

#endregion

namespace Document
{
    public partial class frmMultipleCheckIn : Form
    {
        #region Declarations

        /// <summary>
        /// Shared tool object used for every query, error log, server date lookup and message
        /// caption in this form; each constructor keeps the caller's instance.
        /// </summary>
        public Tools oTools;
        /// <summary>
        /// Document IDs to check in. LoadDocList turns each one into a row of the DOC_INFO table it
        /// sends to Get_RelatedTasks.
        /// </summary>
        public List<int> iDocIDList = new List<int>();
        /// <summary>
        /// Task IDs. When the list is not empty, LoadDocList adds a TASK_INFO table with one row
        /// per ID.
        /// </summary>
        public List<int> iTaskList = new List<int>();
        /// <summary>
        /// Working data bound to the controls. In list mode table 0 holds one row per document. In
        /// task mode SetDisplayRectLocation leaves tasks in table 0 and their documents in table 1,
        /// joined by the "Document(s)" relation. ICHK and the other selection columns are written
        /// straight into these rows.
        /// </summary>
        public DataSet oDS = new DataSet();
        /// <summary>
        /// Starts at 0. CheckIn and CheckInTask set it to 1 on the outcomes traced there, and
        /// btnCancel_Click leaves it unchanged.
        /// </summary>
        public int miOperationStatus = 0;
        /// <summary>
        /// Set only by the task-mode constructor. btnASFiles_Click uses it to choose the
        /// ApplyToSelectedFiles overload that writes into document table 1.
        /// </summary>
        private bool bISTaskCin = false;
        /// <summary>
        /// Task rows passed to the task-mode constructor. Load reads their OBJECT_ID values as task
        /// IDs, while BypassTaskCall, RoutTask and Mapp_Templates look rows up by TASK_ID. Callers
        /// must therefore supply both columns, along with the workflow columns those methods read.
        /// </summary>
        DataSet oDstask = new DataSet();
        /// <summary>
        /// Workflow helper created by BypassTaskCall and SelectStageToRoute. RoutTask uses
        /// whichever instance was stored last, so it must not run before one of them.
        /// </summary>
        cWorkFlow oWF;
        /// <summary>
        /// AddFlow instance handed by ref to each new cWorkFlow.
        /// </summary>
        private AddFlow afWorkFlow;
        /// <summary>
        /// Routing settings returned by the frmByPass dialog. SelectStageToRoute merges them per
        /// RUN_ID, and BypassTaskCall reads them back for the matching run.
        /// </summary>
        DataSet oDsRoutingSettings = new DataSet();
        /// <summary>
        /// Task-mode switch for Load, the select-all box and btnOK_Click; it is set from the same
        /// argument as bISTaskCin.
        /// </summary>
        private bool bIstask = false;

        public delegate int Mydelegate();

        #endregion

        #region Methods

        /// <summary>
        /// List mode: only document IDs are known, iTaskList stays empty and the tree list is used.
        /// Because List&lt;int&gt; is a reference type, the field holds the caller's own list.
        /// </summary>
        public frmMultipleCheckIn(ref Tools roTools, ref List<int> riDocList)
        {
            oTools = roTools;
            iDocIDList = riDocList;
            InitializeComponent();
        }
        /// <summary>
        /// Also takes task IDs and a DataSet. oDS starts as the caller's set, and Load then passes
        /// it by ref to Get_RelatedTasks through LoadDocList.
        /// </summary>
        public frmMultipleCheckIn(ref Tools roTools, ref List<int> riDocList, ref List<int> riTaskList, ref DataSet roDs)
        {
            oTools = roTools;
            iDocIDList = riDocList;
            iTaskList = riTaskList;
            oDS = roDs;
            InitializeComponent();
        }
        /// <summary>
        /// Created in Load's task branch before SetDisplayRectLocation, which calls its
        /// SelectDistinct; calling SetDisplayRectLocation first would hit a null reference.
        /// </summary>
        cWorkFlow oCworkFlow = null;
        /// <summary>
        /// Task mode. InitializeComponent has to run before the visibility lines because it creates
        /// the controls. The tree is hidden, and the master-detail grid and both select-all boxes
        /// are shown instead.
        /// </summary>
        public frmMultipleCheckIn(ref Tools roTools, ref List<int> riDocList,ref List<int> rITaskList,ref bool rbISTaskCin,ref DataSet roDstask)
        {
            bISTaskCin = rbISTaskCin;
            oTools = roTools;
            iDocIDList = riDocList;
            oDstask = roDstask;
            iTaskList = rITaskList;
            InitializeComponent();
            xtlDocCHKIN.Visible = false;
            grdCheckIN.Visible = true;
            chkSelectAll.Visible = true;
            bIstask = rbISTaskCin;
            chkSelectAllRout.Visible = true;
           
        }

        /// <summary>
        /// Loads the data, adds the selection columns, then builds either the task grid or the flat
        /// document tree. Any exception in these steps is shown and logged, and the form stays open
        /// with whatever was bound by then.
        /// </summary>
        private void frmMultipleCheckIn_Load(object sender, EventArgs e)
        {
            int iRetVal = -1;
            try
            {
                // LoadDocList shows and logs its own error before returning -1, so a failure here
                // also produces a second message from the catch below.
                iRetVal = LoadDocList();
                if (iRetVal == -1)
                    throw new Exception("Error while collecting data.");

                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // The rows themselves are marked by the loop below, which sets ICHK to 1, so
                    // the box and the data start out agreeing that everything is selected.
                    chkSelectAll.Checked = true;

                    // These column names must not already come back from Get_RelatedTasks:
                    // DataColumnCollection.Add throws on a duplicate name, and the load then ends
                    // in the catch. ICHK and KEEP_CHECKED_OUT hold 1/0, which matches the
                    // ValueChecked/ValueUnchecked settings of the check editors bound to them.
                    oDS.Tables[0].Columns.Add(new DataColumn("ICHK", typeof(int)));
                    
                    oDS.Tables[0].Columns.Add(new DataColumn("KEEP_CHECKED_OUT", typeof(int)));

                    // CAN_CHECKIN and REASON are the result columns that CheckIn reads back after
                    // the bulk call to separate successes from failures.
                    oDS.Tables[0].Columns.Add(new DataColumn("CAN_CHECKIN", typeof(int)));
                    oDS.Tables[0].Columns.Add(new DataColumn("REASON", typeof(string)));

                    foreach (DataRow orow in oDS.Tables[0].Rows)
                    {
                        orow["ICHK"] = 1;
                        orow["KEEP_CHECKED_OUT"] = 0;
                    }

                    // Commits the defaults so that later edits start from Unchanged rows.
                    oDS.AcceptChanges();

                    #region DECLARATIONS
                    string[] sSQL = new string[1];
                    string sErrMsg = string.Empty;

                    string sellectfile = string.Empty;
                    DataSet oDSTask = null;
                    DataColumn[] odc;
                    DataColumn[] odc1;
                    DataTable oDt = null;
                    int i = 0;
                    #endregion

                    // Task mode: keep only documents whose task appears in oDstask, then reshape
                    // the data into master and detail tables.
                    if (bIstask )
                    {
                        foreach (DataRow oRow in oDS.Tables[0].Rows)
                        {
                            // Builds the tail of an OR chain for the query below. For document IDs
                            // 12, 15 and 20 the loop yields "12 OR OBJECT_ID = 15 OR OBJECT_ID =
                            // 20", which the query wraps as (OBJECT_ID = 12 OR OBJECT_ID = 15 OR
                            // OBJECT_ID = 20).
                            if (i == 0)
                            {
                                sellectfile += oRow["IDOC_Id"].ToString();  
                                i=1;
                               
                            }
                            else
                            {
                                sellectfile = sellectfile + " OR OBJECT_ID = " + Convert.ToInt32(oRow["IDOC_Id"]).ToString();

                            
                            }
                            
                        }


                        // For those documents, fetches each linked task's ID and name and the link
                        // kind. The CASE turns 0 or 1 into 'Link' or 'Refer', and any other value
                        // gives NULL. OBJECT_TYPE=0 restricts the WBS_OBJECTS rows, and OBJECT_ID
                        // is returned under the name IDOC_Id.
                        sSQL[0] = "*,Select distinct WBS_OBJECTS.TASK_ID,case WBS_OBJECTS.LINK_TYPE WHEN 0 THEN 'Link'WHEN 1 THEN 'Refer'  END LINK_TYPE,WBS_OBJECTS.OBJECT_ID as IDOC_Id ,WBS_DETAILS.TASK_NAME from WBS_OBJECTS INNER JOIN WBS_DETAILS on WBS_DETAILS.task_id=WBS_OBJECTS.TASK_ID where OBJECT_TYPE=0 AND (OBJECT_ID = "+sellectfile+")";
                       iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDSTask, ref sErrMsg);

                            // GetData reports success as 1; any other result aborts the load with
                            // its error text.
                            if (iRetVal != 1)
                                 throw new Exception(sErrMsg);

                             i = 0;
                             string filter = string.Empty ;
                             // The filter comes from oDstask, not from the query result: each
                             // row's OBJECT_ID is taken as a task ID, so rows with OBJECT_ID 7 and
                             // 9 give "TASK_ID IN(7,9)". With no rows the filter stays empty, and
                             // the Select calls below then return every row.
                             foreach (DataRow odrow in oDstask.Tables[0].Rows)
                             {
                            
                            if (i == 0)
                            {
                                filter += "TASK_ID IN(" + odrow["OBJECT_ID"]?.ToString();
                                i = 1;
                            }
                            else filter = filter + "," + odrow["OBJECT_ID"]?.ToString();
                         }
                        if(filter !=null && filter !=string.Empty)
                         filter +=")";
                         // Narrows the documents to those tasks. oDS needs a TASK_ID column from
                         // Get_RelatedTasks for this filter to evaluate.
                         DataRow[] dr = oDS.Tables[0].Select(filter);

                         // The matching rows are merged into a fresh DataSet and its Copy becomes
                         // oDS, so the previous set and its tables are dropped.
                         DataSet temp = new DataSet();
                         temp.Merge (dr);
                         oDS = null;
                         oDS = new DataSet();
                         oDS = temp.Copy();
                        

                       // Applies the same task filter to the query result and rebuilds it the same
                       // way.
                       DataRow[] dr1 = oDSTask.Tables[0].Select(filter);
                        temp = new DataSet();
                        temp.Merge(dr1);
                        oDSTask = null;
                        oDSTask = new DataSet();
                        oDSTask = temp.Copy();
                       
                          odc = new DataColumn[1];
                          odc[0] = oDSTask.Tables[0].Columns["IDOC_Id"];

                          odc1 = new DataColumn[1];
                          odc1[0] = oDS.Tables[0].Columns["IDOC_Id"];

                          // Needed by SetDisplayRectLocation below, which calls its
                          // SelectDistinct.
                          oCworkFlow = new cWorkFlow(ref oTools);

                                // Renamed Ts_Table0 because SetDisplayRectLocation removes the
                                // table from oDS by exactly that name.
                                oDt = oDS.Tables[0].Copy();
                                oDt.TableName = "Ts_Table0";
                                oDS.Tables.Clear();
                                oDS.Tables.Add(oDt);

                                oDS.Tables[0].Columns.Add("CHCKIN_SELECT",typeof(int));
                            
                            oDS.AcceptChanges();  
                            // The hidden tree is bound as well; the visible task grid gets its
                            // data source in SetDisplayRectLocation.
                            xtlDocCHKIN.DataSource = oDS.Tables[0].DefaultView;
                            xtlDocCHKIN.FocusedNode = xtlDocCHKIN.Nodes.FirstNode;
                            // Extra per-document columns, added after binding. SELECT_REPLACE
                            // starts at 0 for every row.
                            oDS.Tables[0].Columns.Add("REPLACE_FILE_NAME",typeof(string));
                            oDS.Tables[0].Columns.Add("REPLACE_COMMENT", typeof(string));
                            oDS.Tables[0].Columns.Add("SELECT_REPLACE", typeof(int));
                            oDS.AcceptChanges();
                            foreach (DataRow odrow in oDS.Tables[0].Rows)
                            {
                                
                                odrow["SELECT_REPLACE"] = 0;
                                oDS.AcceptChanges();
                                
                               

                            }
                            // Rebuilds oDS into a task table and a document table and binds the
                            // grid.
                            SetDisplayRectLocation();
                          
                        
                    }
                    else
                    {
                        // List mode. LINK_TYPE and TASK_NAME are added only when absent, because
                        // adding an existing column name throws.
                        oDS.Tables[0].Columns.Add("CHCKIN_SELECT",typeof(int));
                        if (!oDS.Tables[0].Columns.Contains("LINK_TYPE")) oDS.Tables[0].Columns.Add("LINK_TYPE", typeof(string));
                        if (!oDS.Tables[0].Columns.Contains("TASK_NAME")) oDS.Tables[0].Columns.Add("TASK_NAME", typeof(string));
                        // Removes duplicate documents: the table is copied and emptied, and each
                        // row is re-imported only if its IDOC_ID is not there yet. If document 5
                        // came back once for task 1 and once for task 2, only the task 1 row
                        // survives, since rows are walked in their original order. Without an
                        // IDOC_ID column every row is imported.
                        DataSet oDstaskdet = new DataSet();
                        oDstaskdet = oDS.Copy();
                        oDS.Tables[0].Rows.Clear();
                        foreach (DataRow odr in oDstaskdet.Tables[0].Rows)
                        {
                            if (!oDS.Tables[0].Columns.Contains("IDOC_ID") || oDS.Tables[0].Select("IDOC_ID=" + odr["IDOC_ID"].ToString()).Length == 0)
                            {
                                oDS.Tables[0].ImportRow(odr);
                            }


                        }
                        oDS.Tables[0].AcceptChanges();   
                        xtlDocCHKIN.DataSource = oDS.Tables[0].DefaultView;
                        // Each tree node is keyed by the document ID, and the first node gets
                        // focus so the form opens with a current row.
                        xtlDocCHKIN.KeyFieldName = "IDOC_Id";
                        xtlDocCHKIN.FocusedNode = xtlDocCHKIN.Nodes.FirstNode;
                    }

                    // Passes the executing module's file name, this form's Name and the form
                    // itself to the CWEIManager.
                    CWEIManager objWEIManager = new CWEIManager(ref oTools);
                    object o = this;
                    if (objWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, Name, ref o, ref sErrMsg) != 1)
                    {
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are shown and then logged. A failure of the logger itself is swallowed so
                // the dialog still opens.
                if (!ex.ToString().Equals(string.Empty))
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                                    " Document");
                }
                catch { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Reshapes oDS for the master-detail grid: table 0 becomes the task list and table 1 the
        /// documents, linked on TASK_ID and TASK_NAME by a relation named "Document(s)". That name
        /// must match the grid level's RelationName in the designer and the GetChildRows call in
        /// ripSelectAllDocOnTAsk_CheckStateChanged. Requires oCworkFlow to be set and the document
        /// table to be named Ts_Table0.
        /// </summary>
        private void SetDisplayRectLocation()
        {
            // oTempDS ends up with two tables holding the same document rows. It starts with an
            // empty table named "Tables 0"; a copy renamed "Table 1" is merged in; then the
            // document rows are merged into "Tables 0" as well. The first table feeds
            // SelectDistinct and the second becomes the detail table.
            DataSet oTempDS = new DataSet(); ;
            oTempDS.Tables.Add("Tables 0");
            DataTable oDt = new DataTable();
            DataSet oDs = new DataSet();
            oDt  = oDS.Tables[0].Copy();
            oDs.Merge(oDt);
            oDs.Tables[0].TableName = "Table 1";
            oTempDS.Merge(oDs);
            oTempDS.Tables[0].Merge(oDS.Tables[0]);

        // Distinct pairs of these two columns define the task rows.
        string[] strColArr  = new string[2];
        strColArr[0] ="TASK_ID";
        strColArr[1] ="TASK_NAME";

       DataTable OdT =new DataTable();
        // The returned table becomes the parent. The primary key set below requires each TASK_ID
        // and TASK_NAME pair to occur only once in it, or the assignment throws.
        OdT=oCworkFlow.SelectDistinct(oTempDS.Tables[0],strColArr);
        // Removes the Load-time table by the name given there and puts the task table in its place
        // as table 0.
        oDS.Tables.Remove("Ts_Table0");
        oDS.Tables.Add(OdT);
        oDS.Tables[0].TableName = "Table 0";
        oDS.AcceptChanges();

        // A Copy is needed because a DataTable can belong to only one DataSet, and oTempDS still
        // owns the original.
        oDS.Tables.Add(oTempDS.Tables[1].Copy());
        oDS.AcceptChanges();
        try
        {
            if (oDS != null && oDS.Tables.Count > 0)
            {
                // Gives both tables the same locale before the relation links them. A failure here
                // is ignored and the relation is still attempted.
                oDS.Tables[0].Locale = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                if (oDS.Tables.Count > 1)
                    oDS.Tables[1].Locale = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            }
        }
        catch { }

       // With its default arguments the relation also creates constraints. The parent key must be
       // unique, and every document's TASK_ID and TASK_NAME pair must exist among the tasks, which
       // holds because the tasks were derived from those same rows.
       DataColumn[] odc=new DataColumn[2];
        odc[0]=oDS.Tables[0].Columns["TASK_ID"];
       odc[1]=oDS.Tables[0].Columns["TASK_NAME"];
      
        oDS.Tables[0].PrimaryKey =odc;
        DataColumn[] odc1 = new DataColumn[2];
        odc1[0] = oDS.Tables[1].Columns["TASK_ID"];
         odc1[1]=oDS.Tables[1].Columns["TASK_NAME"];
        DataRelation odr = new DataRelation("Document(s)", odc, odc1);
      
        oDS.Relations.Add(odr);

        oTempDS.AcceptChanges();
        // Task-level columns for the grid. SELECT_ALL_DOC drives the document check boxes,
        // ROUTING_REQ marks tasks to route, and STAGE_ID and the *_ROUT columns hold what
        // SelectStageToRoute writes and BypassTaskCall reads.
        oDS.Tables[0].Columns.Add("SELECT_ALL_DOC", typeof(int));
        oDS.Tables[0].Columns.Add("ROUTING_REQ", typeof(int));
        oDS.Tables[0].Columns.Add("STAGE_ID", typeof(int));
        oDS.Tables[0].Columns.Add("COMMENT_ROUT", typeof(string));
        oDS.Tables[0].Columns.Add("REQ_ROUT", typeof(string));
        oDS.Tables[0].Columns.Add("ALTER_DATE_ROUT", typeof(string));
        oDS.Tables[0].Columns.Add("SUBJ_ROUT", typeof(string));
        oDS.Tables[0].Columns.Add("SELECT_STAGE_NAME", typeof(string));
        oDS.Tables[0].Columns.Add("KEEP_CHECKED_OUT", typeof(int));
        // Every task starts with all its documents selected, matching the ICHK = 1 that Load sets
        // on each document.
        if (oDS != null && oTempDS.Tables.Count > 0 && oTempDS.Tables[0].Rows.Count > 0)
        {
            foreach (DataRow odrow in oDS.Tables[0].Rows)
            {
                odrow["SELECT_ALL_DOC"] = 1;
            }
           
            
        }
        
        
        // The grid shows table 0. gridView2 reaches the documents through the relation, so the
        // detail level needs no separate source.
        grdCheckIN.DataSource = oDS.Tables[0].DefaultView;
        }
        /// <summary>
        /// Packs the ID lists into a DataSet and asks DocumentTools.Get_RelatedTasks to fill oDS.
        /// Returns 1 on success. It returns -1 after showing and logging any error, including a
        /// Get_RelatedTasks result below 1.
        /// </summary>
        private int LoadDocList()
        {

            string sErr = string.Empty;
            DocumentTools oDoctools = new DocumentTools(ref oTools);
            DataSet oDSDoc = new DataSet();
            // DOC_INFO gets one IDOC_ID row per list entry; an empty list still sends an empty
            // table.
            oDSDoc.Tables.Add("DOC_INFO");
            oDSDoc.Tables[0].Columns.Add("IDOC_ID",typeof(int));
            DataRow odrow = null;
            
            try
            {
                
                foreach (int iDocID in iDocIDList)
                {
                    odrow = oDSDoc.Tables[0].NewRow();
                    odrow["IDOC_ID"] = iDocID;
                    oDSDoc.Tables[0].Rows.Add(odrow);
                    oDSDoc.AcceptChanges();
                }
                oDSDoc.AcceptChanges();
                // TASK_INFO is added as table 1 only when task IDs were given, so the callee
                // receives either one table or two.
                if (iTaskList.Count > 0)
                {
                    oDSDoc.Tables.Add("TASK_INFO");
                    oDSDoc.Tables[1].Columns.Add("TASK_ID", typeof(int));

                    foreach (int iTaskID in iTaskList)
                    {
                        odrow = oDSDoc.Tables[1].NewRow();
                        odrow["TASK_ID"] = iTaskID;
                        oDSDoc.Tables[1].Rows.Add(odrow);
                        oDSDoc.AcceptChanges();
                    }
                    
                }
                oDSDoc.AcceptChanges();
                // oDS is passed by ref and receives the document data. A result below 1 becomes an
                // exception carrying the callee's error text.
                if (oDoctools.Get_RelatedTasks(oDSDoc, ref oDS,ref sErr) < 1)
                {
                    throw new Exception(sErr);
                }
                return 1;
            }
            catch (Exception ex)
            {
            if (!ex.ToString().Equals(string.Empty))
            { 
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            try {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                    " Document"); }  catch{         }
                return -1;
            }
            finally
            {
                
            }
        }
        /// <summary>
        /// Lets the user pick a check-in folder. Because the box is cleared first, it ends up
        /// holding the chosen folder, or stays empty when the dialog is cancelled.
        /// Path.GetExtension of the cleared text is always empty, so the final assignment always
        /// runs.
        /// </summary>
        private void SelectFile()
        {
            string sTempPath = string.Empty;
            txtChkInPath.Text = string.Empty;
            //Open the Browse Folder Dialogue Box
            FolderBrowserDialog oFolderBrowser = new FolderBrowserDialog();
            if (oFolderBrowser.ShowDialog() == DialogResult.OK)
            {
                sTempPath = oFolderBrowser.SelectedPath.ToString().Trim();
            }
            if (!sTempPath.Equals(string.Empty))
            {
                txtChkInPath.Text = string.Empty;
            }
            if (Path.GetExtension(txtChkInPath.Text).Equals(string.Empty))
                txtChkInPath.Text = sTempPath;
            
        }
        /// <summary>
        /// List-mode apply: copies the folder, the comment and the keep-checked-out choice from the
        /// inputs into every document row with ICHK = 1, not only the focused node. It runs only
        /// when the tree has a selected node. Afterwards it clears the inputs so the next batch
        /// starts blank.
        /// </summary>
        private void ApplyToSelectedFiles()
        {
            try
            {
                if (xtlDocCHKIN.Selection.Count > 0)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow odrow in oDS.Tables[0].Rows)
                        {

                            // A row with a null ICHK makes Convert.ToInt32 throw; the catch logs
                            // it, and the remaining rows are left as they were.
                            if (Convert.ToInt32(odrow["ICHK"]) == 1)
                            {
                                int iFileComposition = 0;

                                // FILE_COMPOSITION decides the file name. A missing or non-numeric
                                // value parses as 0, and values other than 0 and 1 leave both
                                // paths unchanged.
                                int.TryParse(odrow["FILE_COMPOSITION"].ToString(), out iFileComposition);

                                // Plain file: the path is the folder plus the stored original
                                // name, so D:\Work and a.dwg give D:\Work\a.dwg. CIN_PATH and
                                // COUT_PATH get the same value.
                                if (iFileComposition == 0)
                                {
                                    if (!txtChkInPath.Text.ToString().Trim().Equals(string.Empty))
                                    {
                                        odrow["CIN_PATH"] = txtChkInPath.Text.ToString().Trim() + "\\" + odrow["ORIGINAL_F_NAME"].ToString();
                                        odrow["COUT_PATH"] = txtChkInPath.Text.ToString().Trim() + "\\" + odrow["ORIGINAL_F_NAME"].ToString();
                                    }
                                }

                                // Composite file: a trailing ".zip" is cut off before joining, so
                                // plans.zip in D:\Work gives D:\Work\plans. EndsWith is
                                // case-sensitive here, so a name ending in .ZIP keeps its
                                // extension.
                                if (iFileComposition == 1)
                                {
                                    if (!txtChkInPath.Text.ToString().Trim().Equals(string.Empty))
                                    {
                                        string sFileName = string.Empty;
                                        sFileName = odrow["ORIGINAL_F_NAME"].ToString();

                                        if (sFileName.EndsWith(".zip"))
                                        {
                                            sFileName = sFileName.Remove(sFileName.Length - 4);
                                        }

                                        odrow["CIN_PATH"] = txtChkInPath.Text.ToString().Trim() + "\\" + sFileName;
                                        odrow["COUT_PATH"] = txtChkInPath.Text.ToString().Trim() + "\\" + sFileName;
                                    }
                                }


                                // An empty comment box keeps each row's existing comment. The
                                // keep-checked-out flag, by contrast, is always overwritten from
                                // the check box.
                                if (!txtChkInCmnts.Text.ToString().Trim().Equals(string.Empty))
                                {
                                    odrow["CIN_COMMENT"] = txtChkInCmnts.Text.ToString().Trim();
                                }

                                if (chkKeepChkOut.Checked)
                                {
                                    odrow["KEEP_CHECKED_OUT"] = 1;
                                }
                                else
                                {
                                    odrow["KEEP_CHECKED_OUT"] = 0;
                                }
                            }

                            oDS.AcceptChanges();
                        }


                        // The inputs are reset only when all rows were processed without an
                        // exception.
                        txtChkInCmnts.Text = "";
                        txtChkInPath.Text = "";
                        chkKeepChkOut.Checked = false;
                    }
                   
                }
            }
            catch (Exception ex)
            {
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                        " Document"); }   catch{       }
            }
            finally
            {
                
            }
        }
        /// <summary>
        /// Sets ICHK to 1 or 0 on every row of oDS table 0, following the check box's state. The
        /// body works on oDS directly, and any exception, such as a missing ICHK column, is
        /// swallowed.
        /// </summary>
        private void setCheckForTreeList(ref CheckBox oCk, ref DevExpress.XtraTreeList.TreeList oXtl)
        {
            try
            {
                if (oCk.Checked)
                {
                    foreach (DataRow odrow in oDS.Tables[0].Rows)
                    {
                        odrow["ICHK"] = 1;
                    }
                }
                else
                {
                    foreach (DataRow odrow in oDS.Tables[0].Rows)
                    {
                        odrow["ICHK"] = 0;
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// List-mode check-in. Writes start and end times to DocumentWorkspaceCheckin.txt beside
        /// the executable, keeps only rows with ICHK set, and calls BulkCheckIn. When that returns
        /// non-zero, it splits the rows by CAN_CHECKIN: successes get their workflow template data
        /// updated and failures are listed in frmHelpGrid. Errors writing the timing log are
        /// ignored.
        /// </summary>
        private void CheckIn()
        {
            try
            {
                File.AppendAllText(Application.StartupPath + "\\\\DocumentWorkspaceCheckin.txt", "\r\nFORM NAME : frmMultipleCheckin " +
                   "\r\nEVENT : CheckOut \r\nOBJECT NAME : " + this.Text + "  \r\n" +
                   "Start Time : " + DateTime.Now.ToString() + "\r\n");
            }
            catch { }

                string sErr = string.Empty;
                DocumentTools oDoctools = new DocumentTools(ref oTools);
                string sMsg = string.Empty;
                DataSet oDSResult = new DataSet();
                DataSet oDSResult2 = new DataSet();
                DataTable oDtError = new DataTable();
                DataRow oDrow = null;
                string[] sSQL = null;
                DataSet oDStemp = null;
                StringBuilder sbFiles = null;
            try
            {
                oDtError.Columns.Add(new DataColumn("IDOC_ID", typeof(int)));
                oDtError.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                oDtError.Columns.Add(new DataColumn("DOC_NAME", typeof(string)));
                oDtError.Columns.Add(new DataColumn("REASON", typeof(string)));
                oDtError.AcceptChanges();
                
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {

                    // Exclude the files that are not to be checked in.
                    oDS.Tables[0].DefaultView.RowFilter = "ICHK <> 0";
                    // ToTable copies only the rows that pass the filter. Rows with ICHK 0 are left
                    // out, and so are rows whose ICHK is null, since the comparison is not true
                    // for them. The filtered copy replaces table 0, so everything after this,
                    // including saveRecentItems in btnOK_Click, sees only the selected documents.
                    DataTable dtTemp = new DataTable();
                    dtTemp = oDS.Tables[0].DefaultView.ToTable();
                    oDS.Tables.Remove(oDS.Tables[0]);
                    oDS.Tables.Add(dtTemp);
                    oDS.AcceptChanges();
                    // sMsg goes in by ref with this message text and may come back changed by
                    // BulkCheckIn.
                    sMsg = WMsg.MsgManager.GetMessage("M_6431");
                    bool bKeepCheckOut = false;
                    // Per-row KEEP_CHECKED_OUT values travel inside oDS. This flag is the check
                    // box's state when OK is pressed, and ApplyToSelectedFiles resets the box to
                    // unchecked after copying it into rows.
                    bKeepCheckOut = chkKeepChkOut.Checked;

                    // A return of 0 skips all the reporting below; any other value means the
                    // returned rows carry results or errors to inspect.
                    int iRetVal = oDoctools.BulkCheckIn(ref oDS, bKeepCheckOut, ref sMsg,true);

                    // Show the result of the check-in operation if an error or warning is encountered.
                    if (iRetVal != 0)
                    {
                        if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                        {

                            DataRow[] orws = null;
                            // OPEN_DOCUMENTS is optional in the result. When present, a row
                            // flagged 1 falls into both this selection and the failure selection
                            // further down.
                            if (oDS.Tables[0].Columns.Contains("OPEN_DOCUMENTS"))
                            {
                                orws = oDS.Tables[0].Select("CAN_CHECKIN= 1 OR OPEN_DOCUMENTS =1");
                            }
                            else
                            {
                                orws = oDS.Tables[0].Select("CAN_CHECKIN= 1");
                            }
                            if (orws.Length > 0)
                            {           
                                // Collects the IDs as a comma list for the IN clauses below; rows
                                // 4 and 9 give "4,9".
                                sbFiles = new StringBuilder();
                                sSQL = new string[1];

                                oDStemp = new DataSet();

                                foreach (DataRow oDrow2 in orws)
                                {
                                    if (sbFiles.Length > 0)
                                        sbFiles.Append(",");
                                    sbFiles.Append(oDrow2["IDOC_ID"].ToString());
                                }

                                if (sbFiles.Length > 0)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    // Finds which of those documents have a workflow template
                                    // (TEMPLATE_ID above 0), joined to their WF_RUN row. Only
                                    // these documents go to Upd_Template.
                                    sb.Append("*, SELECT IDOC_ID as OBJECT_ID,'DOC' as OBJECT_TYPE ,WF_TEAM_ID,0 AS IS_ROUTE_REQ from DOC_INFO ");
                                    sb.Append(" LEFT JOIN WF_RUN ON OBJECT_ID=IDOC_ID AND OBJECT_TYPE='DOC' ");
                                    sb.Append(" where TEMPLATE_ID is not null and TEMPLATE_ID>0 and  IDOC_ID in(");
                                    sb.Append(sbFiles.ToString());
                                    sb.Append(")");
                                    sSQL[0] = sb.ToString();
                                    iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDStemp, ref sMsg);

                                    // A failed lookup only shows an information message; the
                                    // check-in results are still processed.
                                    if (iRetVal != 1)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else if (oDStemp != null && oDStemp.Tables.Count > 0 && oDStemp.Tables[0].Rows.Count > 0)
                                    {
                                        DataSet oDSTempTwo = new DataSet();

                                        // Mode 0 builds FIELD/VALUE rows for every document in oDS
                                        // table 0. If no table came back, an equivalent table
                                        // without LOGIN_NAME is created so the rows below have
                                        // somewhere to go.
                                        GetCheckInDetails(ref oDSTempTwo, 0);
                                        if (oDSTempTwo == null || oDSTempTwo.Tables.Count <= 0)
                                        {
                                            oDSTempTwo = new DataSet();
                                            oDSTempTwo.Tables.Add();
                                            oDSTempTwo.Tables[0].Columns.Add("IDOC_ID", System.Type.GetType("System.Int32"));
                                            oDSTempTwo.Tables[0].Columns.Add("FIELD");
                                            oDSTempTwo.Tables[0].Columns.Add("VALUE");
                                            oDSTempTwo.Tables[0].Columns.Add("OBJECT_TYPE", System.Type.GetType("System.Int32"));
                                            oDSTempTwo.Tables[0].Columns.Add("INTEGRATED_OBJECT", System.Type.GetType("System.Int32"));
                                            oDSTempTwo.AcceptChanges();
                                        }

                                        // Adds five more FIELD/VALUE rows per checked-in document,
                                        // taking COUT_BY, COUT_ON, COUT_MCID, COUT_COMMENT and
                                        // COUT_PATH from the result row.
                                        foreach (DataRow DrowSelected in orws)
                                        {
                                            DataRow Drow = oDSTempTwo.Tables[0].NewRow();
                                            Drow["IDOC_ID"] = DrowSelected["IDOC_ID"];
                                            Drow["FIELD"] = "COUT_BY";
                                            Drow["VALUE"] = DrowSelected["COUT_BY"];
                                            Drow["OBJECT_TYPE"] = 0;
                                            Drow["INTEGRATED_OBJECT"] = 0;
                                            oDSTempTwo.Tables[0].Rows.Add(Drow);

                                            Drow = oDSTempTwo.Tables[0].NewRow();
                                            Drow["IDOC_ID"] = DrowSelected["IDOC_ID"];
                                            Drow["FIELD"] = "COUT_ON";
                                            Drow["VALUE"] = DrowSelected["COUT_ON"];
                                            Drow["OBJECT_TYPE"] = 0;
                                            Drow["INTEGRATED_OBJECT"] = 0;
                                            oDSTempTwo.Tables[0].Rows.Add(Drow);

                                            Drow = oDSTempTwo.Tables[0].NewRow();
                                            Drow["IDOC_ID"] = DrowSelected["IDOC_ID"];
                                            Drow["FIELD"] = "COUT_MCID";
                                            Drow["VALUE"] = DrowSelected["COUT_MCID"];
                                            Drow["OBJECT_TYPE"] = 0;
                                            Drow["INTEGRATED_OBJECT"] = 0;
                                            oDSTempTwo.Tables[0].Rows.Add(Drow);

                                            Drow = oDSTempTwo.Tables[0].NewRow();
                                            Drow["IDOC_ID"] = DrowSelected["IDOC_ID"];
                                            Drow["FIELD"] = "COUT_COMMENT";
                                            Drow["VALUE"] = DrowSelected["COUT_COMMENT"];
                                            Drow["OBJECT_TYPE"] = 0;
                                            Drow["INTEGRATED_OBJECT"] = 0;
                                            oDSTempTwo.Tables[0].Rows.Add(Drow);

                                            Drow = oDSTempTwo.Tables[0].NewRow();
                                            Drow["IDOC_ID"] = DrowSelected["IDOC_ID"];
                                            Drow["FIELD"] = "COUT_PATH";
                                            Drow["VALUE"] = DrowSelected["COUT_PATH"];
                                            Drow["OBJECT_TYPE"] = 0;
                                            Drow["INTEGRATED_OBJECT"] = 0;
                                            oDSTempTwo.Tables[0].Rows.Add(Drow);
                                            Drow = oDSTempTwo.Tables[0].NewRow();
                                        }
                                        Utilities.DocumentTools objDocTools = new Utilities.DocumentTools(ref oTools);
                                        int iRes = -1;
                                        bool bIsBulk = false;
                                        DataSet oDsXmlmeta = null;
                                        bool bNotRelatio = false;
                                        // Updates templates for the documents found above, passing
                                        // true, an empty date string and the collected field
                                        // values.
                                        objDocTools.Upd_Template(oDStemp, true, "", oDSTempTwo, ref oDsXmlmeta, ref iRes, bIsBulk, ref bNotRelatio, (DataTable)null);
                                    }
                                }
                            }
                            //For the failed checkins a custom message is to be shown and saved in the table as well
                            if (oDS.Tables[0].Columns.Contains("OPEN_DOCUMENTS"))
                            {
                                // Failures: rows that could not be checked in, plus rows still
                                // open when that column exists.
                                orws = oDS.Tables[0].Select("CAN_CHECKIN= 0 OR OPEN_DOCUMENTS =1");
                            }
                            else
                            {
                                orws = oDS.Tables[0].Select("CAN_CHECKIN= 0");
                            }

                            if (orws.Length > 0)
                            {
                                foreach (DataRow oDrow2 in orws)
                                {
                                    oDrow = oDtError.NewRow();

                                    // Each failure becomes a row for the error grid. The ID is
                                    // converted through UInt32, so it must be a non-negative whole
                                    // number.
                                    oDrow["IDOC_ID"] = Convert.ToUInt32(oDrow2["IDOC_ID"].ToString());
                                    oDrow["DOC_NO"] = oDrow2["DOC_NO"].ToString();
                                    oDrow["DOC_NAME"] = oDrow2["DOC_DESCRIPTION"].ToString();
                                    oDrow["REASON"] = oDrow2["REASON"].ToString();
                                    oDtError.Rows.Add(oDrow);
                               }

                                //When checkin is not possible
                                miOperationStatus = 1;
                           }
                            else
                            {
                                // No failures. When the upload manager setting is 1, the user is
                                // told, then offered the update-mail user selection unless their
                                // MESSAGE_SETTING row has DOC_UPDATION_MAIL set. A missing row or
                                // unreadable value counts as 0. sSQL and sbFiles used here are
                                // created in the success block above, which runs whenever some row
                                // has CAN_CHECKIN = 1.
                                if (oTools.ShowUploadManager == 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9245") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    DataSet oDSDocs = new DataSet();
                                    DataSet oDSMailSetting = new DataSet();
                                    int iDocUpdationMail = 0;
                                    // Single quotes in the login name are doubled so the name
                                    // stays inside the N'...' literal; a null login becomes an
                                    // empty string.
                                    sSQL[0] = "*,SELECT ISNULL(DOC_UPDATION_MAIL,0)DOC_UPDATION_MAIL FROM MESSAGE_SETTING WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                                    iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDSMailSetting, ref sMsg);
                                    if (oDSMailSetting != null && oDSMailSetting.Tables.Count > 0 && oDSMailSetting.Tables[0].Rows.Count > 0)
                                        int.TryParse(oDSMailSetting.Tables[0].Rows[0]["DOC_UPDATION_MAIL"].ToString(), out iDocUpdationMail);
                                    if (iDocUpdationMail == 0)
                                    {
                                        if (sbFiles.Length > 0)
                                        {
                                            // Loads the number, description, sheet, order and
                                            // revision data of the checked-in documents for the
                                            // mail dialog.
                                            sSQL[0] = "*,SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,SHEET_NO,OM.ORDER_NO,OM.ORDER_DESCRIPTION,USER_REV_NO_VALUE FROM DOC_INFO DI LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID = OM.ORDER_ID WHERE IDOC_ID IN(" + sbFiles.ToString() + ")";
                                        }
                                        iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDSDocs, ref sMsg);
                                        if (iRetVal != 1)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        if (oDSDocs != null && oDSDocs.Tables.Count > 0 && oDSDocs.Tables[0].Rows.Count > 0)
                                        {
                                            // SL_NO numbers the rows from 1, and ICON is added
                                            // empty, both for the dialog's grid.
                                            if (!oDSDocs.Tables[0].Columns.Contains("SL_NO")) oDSDocs.Tables[0].Columns.Add("SL_NO", typeof(int));
                                            if (!oDSDocs.Tables[0].Columns.Contains("ICON")) oDSDocs.Tables[0].Columns.Add("ICON", typeof(string));
                                            for (int iRow = 0; iRow < oDSDocs.Tables[0].Rows.Count; iRow++)
                                            {
                                                oDSDocs.Tables[0].Rows[iRow]["SL_NO"] = iRow + 1;
                                            }
                                        }
                                        DataSet oDSUsers = new DataSet();
                                        string sSelectedUsers = string.Empty;
                                        string sSelectedMails = string.Empty;
                                        // An empty recipients table in the shape
                                        // frmSelectUsersAdvanced works with; the dialog fills it.
                                        oDSUsers.Tables.Add();
                                        oDSUsers.Tables[0].Columns.Add("IDOC_ID");
                                        oDSUsers.Tables[0].Columns.Add("LOGIN_NAME");
                                        oDSUsers.Tables[0].Columns.Add("_W_SEARCH_RESULT_ID");
                                        oDSUsers.Tables[0].Columns.Add("_W_SEARCH_RESULT_SEL", typeof(int));
                                        oDSUsers.Tables[0].Columns.Add("ACTION");
                                        oDSUsers.Tables[0].Columns.Add("IS_MANDATORY", typeof(int));
                                        oDSUsers.Tables[0].Columns.Add("USER_NAME");
                                        oDSUsers.Tables[0].Columns.Add("EXT_MAIL_ID");
                                        oDSUsers.Tables[0].Columns.Add("SUBJECT");
                                        oDSUsers.Tables[0].Columns.Add("MESSAGE");
                                        frmSelectUsersAdvanced oSelectUsers = new frmSelectUsersAdvanced(ref oTools, ref oDSUsers, sSelectedMails, sSelectedUsers, ref oDSDocs, Shared.NucleusEnumerators.Nucleus_Objects.Document, "Checkin");
                                        oSelectUsers.IForDocUpdationMail = 1;
                                        oSelectUsers.BShowMailConfigure = true;
                                        oSelectUsers.SObjectType = "DOC";
                                        oSelectUsers.ShowDialog();
                                    }
                                }
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3904"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                //When checkin is possible
                                miOperationStatus = 1;
                            }

                           

                            //for the error table
                            oDtError.Columns["DOC_NO"].ColumnName = "Document Number";
                            // Renames the columns to the headers shown in frmHelpGrid. IDOC_ID
                            // keeps its name because the dialog is keyed on it.
                            oDtError.Columns["DOC_NAME"].ColumnName = "Document Description";
                            oDtError.Columns["REASON"].ColumnName = "Error Description";
                            oDtError.AcceptChanges();

                                

                            // The dialog is shown only when at least one failure row exists.
                            oDSResult.Merge(oDtError);
                            oDSResult.AcceptChanges();

                            if (oDSResult != null && oDSResult.Tables.Count > 0 && oDSResult.Tables[0].Rows.Count > 0)
                            {
                                sMsg = "Please see the Error Description column of the following documents to view the errors / warnings of the multiple document operation.";
                                frmHelpGrid odlg = new frmHelpGrid(sMsg,oDSResult,"IDOC_ID");

                                odlg.ShowDialog();
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            if (!ex.ToString().Equals(string.Empty))
            { 
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            try {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                    " Document"); }  catch { }
            }
            finally
            {
            }
            try
            {
                // Closes the timing entry opened at the top of the method, after any dialogs have
                // been dismissed.
                File.AppendAllText(Application.StartupPath + "\\\\DocumentWorkspaceCheckin.txt", "End Time : " + DateTime.Now.ToString() + "\r\n");
            }
            catch { }
        }

        #endregion

        #region /* Control Events*/

        /// <summary>
        /// Folder selection only fills txtChkInPath; the rows change when btnASFiles is pressed.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            SelectFile();
        }

        /// <summary>
        /// Task mode writes into document table 1 of the master-detail set; list mode writes into
        /// table 0 behind the tree.
        /// </summary>
        private void btnASFiles_Click(object sender, EventArgs e)
        {
            if (!bISTaskCin)
            {
                ApplyToSelectedFiles();
            }
            else
            {
                ApplyToSelectedFiles(bISTaskCin);

            }
        }

        /// <summary>
        /// Task-mode apply: every document row in oDS table 1 with ICHK = 1 gets the folder plus
        /// its original name as CIN_PATH and COUT_PATH, the comment if one was typed, and the
        /// keep-checked-out flag. Unlike the list-mode version, it needs no selected node and
        /// ignores FILE_COMPOSITION. The parameter shadows the field of the same name. The inputs
        /// are cleared afterwards even if a row threw and the loop stopped early.
        /// </summary>
        private void ApplyToSelectedFiles(bool bISTaskCin)
        {
            try
            {

                foreach (DataRow odrow1 in oDS.Tables[1].Rows)
                {

                    if (Convert.ToInt32(odrow1["ICHK"]) == 1)
                    {
                        if (!txtChkInPath.Text.ToString().Trim().Equals(string.Empty))
                        {
                            odrow1["CIN_PATH"] = txtChkInPath.Text.ToString().Trim() + "\\" + odrow1["ORIGINAL_F_NAME"].ToString();
                            odrow1["COUT_PATH"] = txtChkInPath.Text.ToString().Trim() + "\\" + odrow1["ORIGINAL_F_NAME"].ToString();
                        }
                        if (!txtChkInCmnts.Text.ToString().Trim().Equals(string.Empty))
                        {
                            odrow1["CIN_COMMENT"] = txtChkInCmnts.Text.ToString().Trim();
                        }
                        if (chkKeepChkOut.Checked)
                        {
                            odrow1["KEEP_CHECKED_OUT"] = 1;
                        }
                        else
                        {
                            odrow1["KEEP_CHECKED_OUT"] = 0;
                        }
                        oDS.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                        " Document");
                }
                catch { }
            }
            txtChkInCmnts.Text = "";
            txtChkInPath.Text = "";
            chkKeepChkOut.Checked = false;
        }
        /// <summary>
        /// Task mode toggles both documents and tasks through selecttassk; list mode toggles only
        /// ICHK on the tree rows.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (bIstask == true) 
            selecttassk();
            else setCheckForTreeList(ref chkSelectAll, ref xtlDocCHKIN);
        }
        /// <summary>
        /// Applies the select-all box to both levels: ICHK on every document in table 1 and
        /// SELECT_ALL_DOC on every task in table 0. Checking also enables OK; unchecking leaves the
        /// button as it is. Before SetDisplayRectLocation has created table 1, the access throws
        /// and the empty catch absorbs it.
        /// </summary>
        private void selecttassk()
        {
            try
            {
                if (chkSelectAll.Checked)
                {
                    foreach (DataRow odrow1 in oDS.Tables[1].Rows)
                    {

                        odrow1["ICHK"] = 1;
                    }
                    foreach (DataRow odrow in oDS.Tables[0].Rows)
                    {

                        odrow["SELECT_ALL_DOC"] = 1;
                    }
                    btnOK.Enabled = true;
                    
                }
                else
                {
                    foreach (DataRow odrow1 in oDS.Tables[1].Rows)
                    {

                        odrow1["ICHK"] = 0;
                    }
                    foreach (DataRow odrow in oDS.Tables[0].Rows)
                    {

                        odrow["SELECT_ALL_DOC"] = 0;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Loads the first selected node's values into the inputs, so the user sees, and can
        /// reapply, that document's settings. The folder comes from COUT_PATH, so D:\Work\a.dwg
        /// shows D:\Work. A KEEP_CHECKED_OUT other than 1, including an unreadable one, leaves the
        /// box unchecked. Errors are only logged.
        /// </summary>
        private void xtlDocCHKIN_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlDocCHKIN.Selection.Count > 0)
                {
                    txtChkInCmnts.Text = xtlDocCHKIN.Selection[0]["CIN_COMMENT"].ToString();
                    txtChkInPath.Text = Path.GetDirectoryName(xtlDocCHKIN.Selection[0]["COUT_PATH"].ToString().Trim());

                    int iKCOut = 0;

                    int.TryParse(xtlDocCHKIN.Selection[0]["KEEP_CHECKED_OUT"].ToString(), out iKCOut);

                    if (iKCOut == 1)
                    {
                        chkKeepChkOut.Checked = true;
                    }
                    else
                    {
                        chkKeepChkOut.Checked = false;
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                        " Document");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Runs the check-in for the current mode, saves the processed rows as recent items, and
        /// closes. An exception skips Close and is swallowed, so the form then stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty ;

            try
            {
                if (bIstask == true)
                {
                    // Unticked documents are removed before CheckInTask copies table 1. Deleting
                    // inside this foreach works because earlier AcceptChanges calls left the rows
                    // Unchanged: Delete only marks them, and the AcceptChanges after the loop
                    // removes them. A row still in Added state would be removed at once and break
                    // the enumeration.
                    foreach (DataRow oDrow in oDS.Tables[1].Rows)
                    {


                        if (Convert.ToInt32(oDrow["ICHK"]) == 0)
                        {

                            oDrow.Delete();
                        }

                    }
                    oDS.AcceptChanges();
                    CheckInTask();
                }
                else
                {
                    // List mode leaves the filtering by ICHK to CheckIn.
                    oDS.AcceptChanges();
                    CheckIn();
                }
                // In list mode table 0 is by now CheckIn's filtered copy; in task mode it is the
                // task table.
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    oTools.saveRecentItems(oDS, 1, 1, null, null, oTools.LoginName,ref sErr);
                }
                this.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Task-mode check-in. Works on oDs, a merge of document table 1: it checks that the files
        /// can be written, calls DocumentTools.CheckIn and reports failures. It then runs
        /// Mapp_Templates and routes or bypasses every task with ROUTING_REQ = 1, listing tasks
        /// that reported an error.
        /// </summary>
        private void CheckInTask()
        {
            
            string sErr = string.Empty;
            DocumentTools oDoctools = new DocumentTools(ref oTools);
            string sMsg = string.Empty;
            DataSet oDSResult = new DataSet();
            DataSet oDSResult2 = new DataSet();
            DataTable oDtError = new DataTable();
            DataRow oDrow = null;
            DataSet oDs = new DataSet();
            // Check-in results such as CAN_CHECKIN and REASON are read back from oDs, not from
            // oDS, and Mapp_Templates receives the same oDs.
            oDs.Merge(oDS.Tables[1]);
            
            
            try
            {
                oDtError.Columns.Add(new DataColumn("IDOC_ID", typeof(int)));
                oDtError.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                oDtError.Columns.Add(new DataColumn("DOC_NAME", typeof(string)));
                oDtError.Columns.Add(new DataColumn("REASON", typeof(string)));
                oDtError.AcceptChanges();
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    #region CHECKPATHANDCHECKIN
                    string sPath = string.Empty;
                    sMsg = string.Empty;
                   
                        try
                        {
                            // Write check on existing check-out files: missing files are skipped,
                            // and the first file that cannot be written prompts Yes/No with No as
                            // the default. No ends the whole check-in; Yes stops checking the
                            // remaining files and carries on. An exception here is logged and the
                            // check-in still proceeds.
                            foreach (DataRow odrowcheckpath in oDs.Tables[0].Rows)
                            {
                                if (odrowcheckpath != null && odrowcheckpath["COUT_PATH"] != DBNull.Value && odrowcheckpath["COUT_PATH"].ToString().Length > 0)
                                {
                                    sPath = odrowcheckpath["COUT_PATH"].ToString();

                                    if (!File.Exists(sPath))
                                    {
                                        continue;
                                    }
                                    if (!oTools.CanWrite(sPath, ref sMsg))
                                    {
                                        if (MessageBox.Show((IWin32Window)this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7808")
                                            , 2300165, true),
                                            oTools.ApplicationName,
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button2) == DialogResult.No)
                                        {
                                            return ;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "CheckInTask",this.Name, "Document");
                        }
                        finally
                        {
                            sPath = string.Empty;
                            sMsg = string.Empty;
                        }
                    #endregion

                    sMsg = WMsg.MsgManager.GetMessage("M_6431");
                    // A return of 0 skips the failure report, but not Mapp_Templates or the
                    // routing below.
                    int iRetVal = oDoctools.CheckIn(ref oDs, ref sMsg,true);
                    
                    if (iRetVal != 0)
                    {

                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {

                            DataRow[] orws;
                            if (oDs.Tables[0].Columns.Contains("OPEN_DOCUMENTS"))
                            {
                                // Failure selection as in CheckIn. A row picked only because
                                // OPEN_DOCUMENTS = 1 while CAN_CHECKIN is 1 is still listed and
                                // sets miOperationStatus to 1. Rows with CAN_CHECKIN = 0 leave it
                                // unchanged.
                                orws = oDs.Tables[0].Select("CAN_CHECKIN= 0 OR OPEN_DOCUMENTS=1");
                            }
                            else
                            {
                                orws = oDs.Tables[0].Select("CAN_CHECKIN= 0");
                            }
                            if (orws.Length > 0)
                            {
                                foreach (DataRow oDrow2 in orws)
                                {
                                    oDrow = oDtError.NewRow();

                                    oDrow["IDOC_ID"] = Convert.ToUInt32(oDrow2["IDOC_ID"].ToString());
                                    oDrow["DOC_NO"] = oDrow2["DOC_NO"].ToString();
                                    oDrow["DOC_NAME"] = oDrow2["DOC_DESCRIPTION"].ToString();
                                    oDrow["REASON"] = oDrow2["REASON"].ToString();
                                    oDtError.Rows.Add(oDrow);
                                    if (oDrow2["CAN_CHECKIN"].ToString().Equals("1"))
                                    {
                                        miOperationStatus = 1;
                                    }
                                   
                               }
                           }
                            else
                            {
                                // With no failures, the success message gets an extra line when
                                // the upload manager setting is 1.
                                if (oTools.ShowUploadManager == 1)
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3904") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3904"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                //When checkin is possible
                                miOperationStatus = 1;
                            }

                           

                            //for the error table
                            oDtError.Columns["DOC_NO"].ColumnName = "Document Number";
                            // Header names for frmHelpGrid; IDOC_ID stays as the key column.
                            oDtError.Columns["DOC_NAME"].ColumnName = "Document Description";
                            oDtError.Columns["REASON"].ColumnName = "Error Description";
                            oDtError.AcceptChanges();

                                

                            oDSResult.Merge(oDtError);
                            oDSResult.AcceptChanges();

                            if (oDSResult != null && oDSResult.Tables.Count > 0 && oDSResult.Tables[0].Rows.Count > 0)
                            {
                                sMsg = "Please see the Error Description column of the following documents to view the errors / warnings of the multiple document operation.";
                                frmHelpGrid odlg = new frmHelpGrid(sMsg,oDSResult,"IDOC_ID");

                                odlg.ShowDialog();
                            }
                        }
                    }
                }
                // Runs on whatever the check-in returned, even when oDs was empty or the check-in
                // reported nothing.
                Mapp_Templates(oDs);

                DataTable oDtError1 = new DataTable();
                DataSet oDSResult1 = new DataSet();
                // Per-task error list for routing, filled only from messages left by
                // BypassTaskCall.
                oDtError1.Columns.Add(new DataColumn("TASK_ID", typeof(int)));
                oDtError1.Columns.Add(new DataColumn("TASK_NAME", typeof(string)));
                oDtError1.Columns.Add(new DataColumn("REASON", typeof(string)));
                oDtError1.AcceptChanges();
                int iTASKRouting = 0;
                if (oDS != null && oDS.Tables.Count > 1 && oDS.Tables[0].Rows.Count > 0)
                {

                    sMsg = string.Empty;
                    
                        if (oDS != null && oDS.Tables.Count > 1 && oDS.Tables[0].Rows.Count > 0)
                        {
                            // For each task row, a null ROUTING_REQ counts as 0, and only 1
                            // triggers BypassTaskCall. Any non-empty text left in sMsg afterwards
                            // is recorded against that task, and sMsg is reset before the next
                            // task.
                            foreach (DataRow odrowroutTask in oDS.Tables[0].Rows)
                            {
                                if(odrowroutTask["ROUTING_REQ"] !=DBNull .Value )
                                    iTASKRouting =Convert.ToInt32(odrowroutTask["ROUTING_REQ"].ToString());
                             else iTASKRouting = 0;
                                if (iTASKRouting == 1)
                                {
                                    BypassTaskCall(odrowroutTask,ref sMsg);
                                    if (sMsg != string.Empty)
                                {
                                        oDrow = oDtError1.NewRow();
                                        oDrow["TASK_ID"] = Convert.ToUInt32(odrowroutTask["TASK_ID"].ToString());
                                        oDrow["TASK_NAME"] = odrowroutTask["TASK_NAME"].ToString();
                                        oDrow["REASON"] = sMsg;
                                        oDtError1.Rows.Add(oDrow);

                                    }
                                    iTASKRouting = 0;
                                    sMsg = string.Empty;
                                }


                            }

                            oDtError1.Columns["TASK_NAME"].ColumnName = "Task name ";
                            oDtError1.Columns["REASON"].ColumnName = "Error Description";
                            oDtError1.AcceptChanges();

                            oDSResult1 = new DataSet();
                            oDSResult1.Merge(oDtError1);
                            oDSResult1.AcceptChanges();
                            // Restores the default cursor before any dialog appears.
                            this.Cursor = Cursors.Default;
                            if (oDSResult1 != null && oDSResult1.Tables.Count > 0 && oDSResult1.Tables[0].Rows.Count > 0)
                            {
                                // Listed with TASK_ID as the dialog's key column.
                                sMsg = "The following task could not be sent...";
                                frmHelpGrid odlg = new frmHelpGrid(sMsg, oDSResult1, "TASK_ID");

                                odlg.ShowDialog();
                            }
                        }
                    
                }
            }
            catch (Exception ex)
            {
            if (!ex.ToString().Equals(string.Empty))
            { 
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            try {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                    " Document"); }   catch{     }
            }
            finally
            {
            }

        }
        /// <summary>
        /// Builds the set of workflow rows whose templates must be updated after a task check-in
        /// and hands it to Upd_Template. It starts from a copy of oDstask and drops tasks that are
        /// in the grid but not marked for routing, as well as routed tasks the DOC_INFO query still
        /// returns. It queues TEMP_NEXT_STAGE_IDS rows for the remaining tasks and adds a DOC row
        /// for each checked-in document whose task was dropped. Query failures return silently.
        /// </summary>
        private void Mapp_Templates( DataSet oDsCheckinSelect)
        {
            DataSet oDStask = new DataSet();
            StringBuilder sbTasks = new StringBuilder();
            StringBuilder sbSQL = new StringBuilder();
            DataTable odt = new DataTable();
            DataTable odt1 = new DataTable();
            string[] strTablesArr = new string[1];
            int i = -1;
            string errMsg = string.Empty;
            DataSet odsTemp = new DataSet();
            DataRow[] odrs;
            DataRow odrow = null;
            ArrayList alQueries=new ArrayList ();
            ArrayList alsErrTaskId = new ArrayList();
            DataTable oDtResult = new DataTable();
            try
            {
                // oDtResult keeps the unfiltered task rows, so their ROUTING_ID, ROUTING_SUB_ID
                // and RUN_ID can still be copied to documents of tasks removed below.
                oDStask = oDstask.Copy();
                // These RowFilter assignments act on the view the task grid is bound to, so the
                // grid shows the filtered tasks until the form closes. This filter lists routed
                // tasks; tasks 3 and 8, for example, give "3,8" in sbTasks.
                oDS.Tables[0].DefaultView.RowFilter = "ROUTING_REQ=1";
                odt = oDS.Tables[0].DefaultView.ToTable();
                oDtResult = oDStask.Tables[0].Copy();
                foreach (DataRow od in odt.Rows)
                {
                    if (sbTasks.Length > 0)
                        sbTasks.Append(",");
                    sbTasks.Append(od["TASK_ID"].ToString());
                }
                oDS.Tables[0].DefaultView.RowFilter = "ROUTING_REQ<>-999";
                // Tasks in the grid with routing off or unset; each of them is removed from
                // oDStask below.
                oDS.Tables[0].DefaultView.RowFilter = "ROUTING_REQ<>1 or ROUTING_REQ is null";
                odt = oDS.Tables[0].DefaultView.ToTable();
              
                // i-- after Remove keeps the index on the row that slid into the freed slot.
                // Removing the row at index 1 from A, B, C sets i to 0, the loop's ++ brings it
                // back to 1, and C is checked next.
                for (i = 0; i < oDStask.Tables[0].Rows.Count; i++)
                {
                    odt.DefaultView.RowFilter = "TASK_ID=" + oDStask.Tables[0].Rows[i]["TASK_ID"].ToString();
                    odt1 = odt.DefaultView.ToTable();
                    if (odt1.Rows.Count >= 1)
                    {
                        oDStask.Tables[0].Rows.Remove(oDStask.Tables[0].Rows[i]);
                        i--;
                    }
                }

                if (sbTasks.Length > 0)
                {
                    // Finds which routed tasks the DOC_INFO/FILE_INDEX/WBS_OBJECTS join still
                    // returns under its COUT_BY condition; those tasks are also removed from
                    // oDStask.
                    sbSQL.Append("*, Select distinct TASK_ID  from DOC_INFO INNER JOIN FILE_INDEX FI  ");
                    sbSQL.Append("ON FI.FILE_ID = DOC_INFO.FILE_ID  inner join WBS_OBJECTS on  ");
                    sbSQL.Append("WBS_OBJECTS.OBJECT_TYPE=0 AND  WBS_OBJECTS.OBJECT_ID=DOC_INFO.IDOC_ID ");
                    sbSQL.Append("  and OBJECT_TYPE=0  and TASK_ID in(");
                    sbSQL.Append(sbTasks.ToString());

                    sbSQL.Append(") Where COUT_BY<>'' or COUT_BY is not null");
                    strTablesArr[0] = sbSQL.ToString();
                    i = oTools.GetData(oTools.Native, strTablesArr, ref odsTemp, ref errMsg);

                    // A -1 from GetData ends the method without a message; other return values go
                    // on to read odsTemp.
                    if (i == -1)
                    {
                        return;
                    }
                    for (i = 0; i < oDStask.Tables[0].Rows.Count; i++)
                    {
                        odsTemp.Tables[0].DefaultView.RowFilter = "TASK_ID=" + oDStask.Tables[0].Rows[i]["TASK_ID"].ToString();
                        odt1 = odsTemp.Tables[0].DefaultView.ToTable();
                        if (odt1.Rows.Count >= 1)
                        {
                            oDStask.Tables[0].Rows.Remove(oDStask.Tables[0].Rows[i]);
                            i--;
                        }
                    }
                }
                // Every task still left is marked IS_ROUTING_REQ = 1, while document rows added
                // later get 0. WF_ID is added only when absent, because a duplicate column name
                // throws.
                oDStask.Tables[0].Columns.Add("IS_ROUTING_REQ", Type.GetType("System.Int32"));
                if (!oDStask.Tables[0].Columns.Contains("WF_ID"))
                {
                    oDStask.Tables[0].Columns.Add("WF_ID", Type.GetType("System.Int32"));
                }
                foreach (DataRow odroww in oDStask.Tables[0].Rows)
                {
                    odroww["IS_ROUTING_REQ"] = 1;
                }
                oDStask.Tables[0].AcceptChanges();
                oDStask.Tables[0].DefaultView.RowFilter = " IS_ROUTING_REQ=1";
                odt = oDStask.Tables[0].DefaultView.ToTable();
                int iStageid = 0;
                //Update mapping table that exist.
                if (odt.Rows.Count > 0)
                {
                    foreach (DataRow od in odt.Rows)
                    {
                        iStageid = 0;
                        // A non-null STAGE_ID on the task's grid row, written by
                        // SelectStageToRoute, is used first. Otherwise the next stage is looked up
                        // from the run's SENT_TO_STAGE_ID in WF_TEAM_LINK_DET with LINK_TYPE=0,
                        // and only a single matching row is accepted. No match, or several
                        // matches, put the task on alsErrTaskId and skip it.
                        oDS.Tables[0].DefaultView.RowFilter  ="(STAGE_ID is not null Or STAGE_ID>0) and TASK_ID =" + od["TASK_ID"].ToString();
                        odt1 = oDS.Tables[0].DefaultView.ToTable();
                        if (odt1.Rows.Count > 0)
                        {
                            int.TryParse(odt1.Rows[0]["STAGE_ID"].ToString(), out iStageid);
                        }
                        else
                        {
                        sbSQL = new StringBuilder();
                        sbSQL.Append("*, select DESTINATION_STAGE_ID from WF_TEAM_LINK_DET where SOURCE_STAGE_ID=");
                        sbSQL.Append(od["SENT_TO_STAGE_ID"]);
                        sbSQL.Append(" and WF_TEAM_ID=");
                        sbSQL.Append(od["WF_TEAM_ID"]);
                        sbSQL.Append(" and LINK_TYPE=0  ");
                        strTablesArr[0] = sbSQL.ToString();
                        i = oTools.GetData(oTools.Native, strTablesArr, ref odsTemp, ref errMsg);
                        if (i == -1)
                        {
                            return;
                        }
                        if (odsTemp != null && odsTemp.Tables.Count > 0 && odsTemp.Tables[0].Rows.Count == 1)
                        {
                            int.TryParse(odsTemp.Tables[0].Rows[0]["DESTINATION_STAGE_ID"].ToString(), out iStageid);
                        }
                        else
                        {
                            alsErrTaskId.Add(od["TASK_ID"]);
                            continue;
                        }
                        }
                        // For each task, the old TEMP_NEXT_STAGE_IDS rows of its ROUTING_ID are
                        // deleted and one row with the chosen stage and RUN_ID is inserted. Both
                        // statements are only queued here and run together below, delete before
                        // insert.
                        sbSQL = new StringBuilder();
                        sbSQL.Append("delete from TEMP_NEXT_STAGE_IDS where ROUTING_ID=");
                        sbSQL.Append(od["ROUTING_ID"]);
                        alQueries.Add (sbSQL.ToString());
                        sbSQL = new StringBuilder();
                        sbSQL.Append("insert into TEMP_NEXT_STAGE_IDS (ROUTING_ID,STAGE_ID,RUN_ID) Values(");
                        sbSQL.Append(od["ROUTING_ID"]);
                        sbSQL.Append(",");
                        sbSQL.Append(iStageid);
                        sbSQL.Append(",");
                        sbSQL.Append(od["RUN_ID"]);
                        sbSQL.Append(")");
                        alQueries.Add(sbSQL.ToString()); 
                    }
                    strTablesArr = new string[alQueries.Count];
                    string[] strArrAffectedRows = new string[alQueries.Count];
                    alQueries.CopyTo(strTablesArr);
                    // A -1 from ExecuteSQL shows the error text and stops before any template
                    // update.
                    if (oTools.ExecuteSQL(oTools.Native, strTablesArr, ref strArrAffectedRows,ref errMsg) == -1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1442") + errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // Tasks without a usable next stage are removed from oDStask, so Upd_Template
                // never sees them; j-- keeps the index valid after each Remove.
                if (alsErrTaskId.Count > 0)
                {
                    for (int c = 0; c <=alsErrTaskId.Count-1; c++)
                    {
                        for (int j = 0; j <= oDStask.Tables[0].Rows.Count - 1; j++)
                        {
                            if (oDStask.Tables[0].Rows[j]["TASK_ID"].ToString().Trim() == alsErrTaskId[c].ToString().Trim())
                            {
                                oDStask.Tables[0].Rows.Remove(oDStask.Tables[0].Rows[j]);
                                j--;
                            }
                        }
                    }
                }

                // Checked-in documents take their task's ROUTING_ID, ROUTING_SUB_ID and RUN_ID
                // from the unfiltered copy. Each document whose task is no longer in oDStask is
                // added as its own row, with OBJECT_TYPE "DOC" and IS_ROUTING_REQ 0, and its ID is
                // collected for the WF_ID lookup.
                if (oDsCheckinSelect != null && oDsCheckinSelect.Tables.Count > 0 && oDsCheckinSelect.Tables[0].Rows.Count > 0)
                {
                    oDsCheckinSelect.Tables[0].DefaultView.RowFilter = " CAN_CHECKIN=1";
                    odt1 = oDsCheckinSelect.Tables[0].DefaultView.ToTable();
                    odt1.Columns.Add("ROUTING_ID", typeof(int));
                    odt1.Columns.Add("ROUTING_SUB_ID", typeof(int));
                    odt1.Columns.Add("RUN_ID", typeof(int));
                    foreach (DataRow oTaskRow in oDtResult.Rows)
                    {
                        foreach (DataRow oDocRow in odt1.Select("TASK_ID =" + oTaskRow["TASK_ID"]?.ToString()))
                        {
                            oDocRow["ROUTING_ID"] = oTaskRow["ROUTING_ID"];
                            oDocRow["ROUTING_SUB_ID"] = oTaskRow["ROUTING_SUB_ID"];
                            oDocRow["RUN_ID"] = oTaskRow["RUN_ID"];
                        }
                    }
                    odt1.AcceptChanges();
                    sbTasks = new StringBuilder();
                    foreach (DataRow oDocRow in odt1.Rows)
                    {
                        oDStask.Tables[0].DefaultView.RowFilter = "TASK_ID=" + oDocRow["TASK_ID"].ToString();
                        odt = oDStask.Tables[0].DefaultView.ToTable();
                        if (odt.Rows.Count < 1)
                        {
                            if (sbTasks.Length > 0)
                                sbTasks.Append(",");
                            sbTasks.Append(oDocRow["IDOC_ID"].ToString());
                            odrow = oDStask.Tables[0].NewRow();
                            odrow["ROUTING_ID"] = oDocRow["ROUTING_ID"];
                            odrow["ROUTING_SUB_ID"] = oDocRow["ROUTING_SUB_ID"];
                            odrow["RUN_ID"] = oDocRow["RUN_ID"];
                            odrow["OBJECT_ID"] = oDocRow["IDOC_ID"];
                            odrow["OBJECT_TYPE"] = "DOC";
                            odrow["IS_ROUTING_REQ"] = 0;
                            oDStask.Tables[0].Rows.Add(odrow);
                        }
                    }
                    oDStask.Tables[0].AcceptChanges();
                    // Looks up WF_ID for the collected document IDs and writes it onto every
                    // oDStask row with that OBJECT_ID.
                    if (sbTasks.Length > 0)
                    {
                        strTablesArr = new string[1];
                        sbSQL = new StringBuilder();
                        sbSQL.Append("*, select OBJECT_ID,WF_ID from WF_TEAM_MST  ");
                        sbSQL.Append(" inner join WBS_DETAILS on WBS_DETAILS.WF_TEAM_ID=WF_TEAM_MST.WF_TEAM_ID ");
                        sbSQL.Append(" inner join WBS_objects on WBS_objects.task_ID=WBS_DETAILS.task_ID   and  object_Type=1 and  object_id in(");
                        sbSQL.Append(sbTasks.ToString());
                        sbSQL.Append(")");
                        strTablesArr[0] = sbSQL.ToString();
                        i = oTools.GetData(oTools.Native, strTablesArr, ref odsTemp, ref errMsg);
                        if (i == -1)
                        {
                            return;
                        }
                        if (odsTemp != null && odsTemp.Tables.Count > 0 && odsTemp.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oWfRow in odsTemp.Tables[0].Rows)
                            {
                                odrs = oDStask.Tables[0].Select("OBJECT_ID=" + oWfRow["OBJECT_ID"]?.ToString());
                                foreach (DataRow oObjectRow in odrs)
                                {
                                    oObjectRow["WF_ID"] = oWfRow["WF_ID"];
                                }
                            }
                            oDStask.Tables[0].AcceptChanges();
                        }
                    }
                }
                // Template update with the server date and mode-2 details, which describe the
                // documents in oDS table 1.
                if (oDStask != null && oDStask.Tables.Count > 0 && oDStask.Tables[0].Rows.Count > 0)
                {
                    string sDate = string.Empty;
                    i = oTools.GetDate(ref sDate, ref errMsg);
                    DataSet oDsDetails = new DataSet();
                    GetCheckInDetails(ref oDsDetails, 2);
                    Utilities.DocumentTools objDocTools = new Utilities.DocumentTools(ref oTools);
                    int iRes = -1;
                    bool bIsBulk = false;
                    DataSet oDsXmlmeta = null;
                    bool bNotRelatio = false;
                    objDocTools.Upd_Template(oDStask, false, sDate, oDsDetails, ref oDsXmlmeta, ref iRes, bIsBulk, ref bNotRelatio, (DataTable)null);
                }

            }
            catch (Exception ex)
            {
            if (!ex.ToString().Equals(string.Empty))
           {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
           try {
               oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                   " Document"); }   catch{      }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Fills oDsTemp with a new table, Ts_Table0, holding FIELD/VALUE rows per document:
        /// CIN_COMMENT from the row, COUT_BY and LAST_EDITED_BY set to the current user with the
        /// login name, and LAST_EDITED_ON set to the date from oTools.GetDate. Mode 0 reads oDS
        /// table 0 and mode 2 reads table 1; any other mode leaves the table empty. Three documents
        /// give twelve rows. oDsTemp must not already hold a table named Ts_Table0, since adding a
        /// second one throws; both callers pass a fresh DataSet.
        /// </summary>
        private void GetCheckInDetails(ref DataSet oDsTemp, int iObjectType)
        {
            try
            {
                string sVal = string.Empty;
                string sErrMsg = string.Empty;
                DataTable oDT = new DataTable();
                DataRow oDRow = null;
                int iLoginInt = 0;

                oDT.TableName = "Ts_Table0";
                oDsTemp.Tables.Add(oDT);
                oDsTemp.AcceptChanges();

                oDsTemp.Tables[0].Columns.Add("IDOC_ID", Type.GetType("System.Int32"));
                oDsTemp.Tables[0].Columns.Add("FIELD");
                oDsTemp.Tables[0].Columns.Add("VALUE");
                oDsTemp.Tables[0].Columns.Add("LOGIN_NAME");
                oDsTemp.Tables[0].Columns.Add("OBJECT_TYPE", Type.GetType("System.Int32"));
                oDsTemp.Tables[0].Columns.Add("INTEGRATED_OBJECT", Type.GetType("System.Int32"));
                oDsTemp.AcceptChanges();


                // One date for all rows, fetched before the loops.
                oTools.GetDate(ref sVal, ref sErrMsg);

                if (iObjectType == 0)
                {
                    foreach (DataRow DrowValues in this.oDS.Tables[0].Rows)
                    {
                        // A non-numeric IDOC_ID becomes 0 in the output.
                        int.TryParse(DrowValues["IDOC_ID"].ToString(), out iLoginInt);

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "CIN_COMMENT";
                        oDRow["VALUE"] = DrowValues["CIN_COMMENT"];
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "COUT_BY";
                        oDRow["VALUE"] = oTools.UserName;
                        oDRow["LOGIN_NAME"] = oTools.LoginName;
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "LAST_EDITED_BY";
                        oDRow["VALUE"] = oTools.UserName;
                        oDRow["LOGIN_NAME"] = oTools.LoginName;
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "LAST_EDITED_ON";
                        oDRow["VALUE"] = sVal;
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();
                    }
                }
                else if (iObjectType == 2)
                {
                    foreach (DataRow DrowValues in this.oDS.Tables[1].Rows)
                    {
                        int.TryParse(DrowValues["IDOC_ID"].ToString(), out iLoginInt);

                        iLoginInt = 0;

                        int.TryParse(DrowValues["IDOC_ID"].ToString(), out iLoginInt);

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "CIN_COMMENT";
                        oDRow["VALUE"] = DrowValues["CIN_COMMENT"];
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "COUT_BY";
                        oDRow["VALUE"] = oTools.UserName;
                        oDRow["LOGIN_NAME"] = oTools.LoginName;
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "LAST_EDITED_BY";
                        oDRow["VALUE"] = oTools.UserName;
                        oDRow["LOGIN_NAME"] = oTools.LoginName;
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();

                        oDRow = oDsTemp.Tables[0].NewRow();
                        oDRow["IDOC_ID"] = iLoginInt;
                        oDRow["OBJECT_TYPE"] = 0;
                        oDRow["FIELD"] = "LAST_EDITED_ON";
                        oDRow["VALUE"] = sVal;
                        oDRow["INTEGRATED_OBJECT"] = 0;
                        oDsTemp.Tables[0].Rows.Add(oDRow);

                        oDsTemp.Tables[0].AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                if (!ex.ToString().Equals(string.Empty))
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                        " Document"); }  catch{      }
            }
            finally
            {

            }
        }
        /// <summary>
        /// Moves one task on in its workflow after check-in. If a stage was chosen in the grid, it
        /// bypasses to that stage inside a workflow transaction, using the chosen date, comments,
        /// request and subject. Otherwise it routes to the next stage through RoutTask. Errors come
        /// back through sErr, which CheckInTask treats as a failure when non-empty.
        /// </summary>
        private void BypassTaskCall(System.Data.DataRow oRowSelectTask,ref string sErr)
        {
            string sEMailNotifyUsers = string.Empty;
            // RoutTask uses this instance, so it has to be created before either branch reaches
            // RoutTask.
            oWF = new cWorkFlow(ref afWorkFlow, ref oTools);
            int iTaskId = Convert.ToInt32(oRowSelectTask["Task_ID"]);
            int iStageId = -1;
        
            string sDate = string.Empty;
            string sComments = string.Empty;
            string sReq = string.Empty;
            string sSubRout = string.Empty;
            bool bBreakOnErr = false;

            DataSet oDSx = new DataSet();
            int iReturnStatus = -1;

            // Starts as the task ID. ShowRunTime below is called with this value before it is
            // replaced from the query result.
            int miRunID = iTaskId;

            int irunid = -1;
            int iTeamid = -1;
            string Objecttype = string.Empty;

            // A stage counts as chosen when STAGE_ID is non-null, non-empty and not -1; only
            // SelectStageToRoute writes it.
            if (oRowSelectTask["STAGE_ID"] != DBNull.Value && oRowSelectTask["STAGE_ID"].ToString() != string.Empty && Convert.ToInt32(oRowSelectTask["STAGE_ID"]) != -1)
            {
                iStageId = Convert.ToInt32(oRowSelectTask["STAGE_ID"]);
            }
            else
            {
                int iCurrentStage = -1;
                int iNextStage = -1;
                string sRoutComments = string.Empty;
                DataSet oDVResults = new DataSet();
                // No chosen stage: the current stage comes from the task's row in oDstask. That
                // row must be present, since IS_COND is read from its first match. A null or empty
                // STAGE_ID there ends the method with an error message.
                DataRow[] oTaskRows = oDstask.Tables[0].Select("TASK_Id =" + iTaskId.ToString());
                if (oTaskRows.Length > 0)
                {
                    if (oTaskRows[0]["STAGE_ID"] != DBNull.Value && oTaskRows[0]["STAGE_ID"].ToString() != string.Empty)
                        iCurrentStage = Convert.ToInt32(oTaskRows[0]["STAGE_ID"].ToString());
                    else
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_7287");
                        return;
                    }
                }
                // Conditional stage: when exactly one candidate next stage exists, the task is
                // routed to it with the grid's routing comment; a null STAGE_ID in that row
                // becomes -1. Zero or several candidates give an error message. If the lookup
                // itself does not return 1, the method returns with whatever sErr the lookup set.
                if (Convert.ToInt32(oTaskRows[0]["IS_COND"].ToString()) == 1)
                {
                    if (oWF.GetNextStageIdsType(iTaskId, "TSK", iCurrentStage, 0, ref oDVResults, ref sErr) == 1)
                    {
                        if (oDVResults.Tables[0].Rows.Count == 1)
                        {
                            sRoutComments = oRowSelectTask["COMMENT_ROUT"].ToString();
                            if (oDVResults.Tables[0].Rows[0]["STAGE_ID"] != DBNull.Value)
                                iNextStage = Convert.ToInt32(oDVResults.Tables[0].Rows[0]["STAGE_ID"]);
                            else iNextStage = -1;

                            RoutTask(sRoutComments, oRowSelectTask, iNextStage, ref sErr);
                            return;
                        }
                        sErr = WMsg.MsgManager.GetMessage("M_6421");
                        return;
                    }
                    return;
                }
                // Unconditional stage: when the next-stage lookup succeeds with at least one
                // table, RoutTask is called with -1 and an empty comment, since sRoutComments is
                // not set on this path.
                if (oWF.GetNextStageIds(iTaskId, "TSK", iCurrentStage, ref oDVResults, ref sErr) == 1)
                {
                    if (oDVResults != null && oDVResults.Tables.Count > 0)
                    {
                        iNextStage = -1;
                        RoutTask(sRoutComments, oRowSelectTask, iNextStage, ref sErr);
                        return;
                    }
                    sErr = WMsg.MsgManager.GetMessage("M_7287");
                    return;
                }
                return;
            }

            // Bypass path: these values were written to the task row by SelectStageToRoute from
            // frmByPass.
            sDate = oRowSelectTask["ALTER_DATE_ROUT"].ToString();
            sComments = oRowSelectTask["COMMENT_ROUT"].ToString();
            sReq = oRowSelectTask["REQ_ROUT"].ToString();
            sSubRout = oRowSelectTask["SUBJ_ROUT"].ToString();

            afWorkFlow = new AddFlow();

            string[] sSQL = new string[1];
            // Reads the open routing-history rows (RH.STATUS = 0) of the task's run, with
            // SENT_TO_STAGE_ID returned as STAGE_ID. Only a -1 from GetData skips the rest.
            sSQL[0] = "*,SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, WR.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, SENT_TO_STAGE_ID STAGE_ID, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME  FROM WF_RUN WR  INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID  INNER JOIN WF_TEAM_STAGE_DET SD ON  WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID  WHERE OBJECT_ID = " + iTaskId.ToString() + " AND RH.STATUS =0 AND OBJECT_TYPE = 'TSK'";
            iReturnStatus = oTools.GetData(oTools.Native, sSQL, ref oDSx, ref sErr);
            if (iReturnStatus != -1)
            {
                DataTable oDTRunTime = new DataTable();
                Objecttype = "TSK";
                DataTable oDTMail = new DataTable();

                iReturnStatus = oWF.ShowRunTime(miRunID, Objecttype, ref oDTRunTime, ref oDTMail, ref sErr);
                if (iReturnStatus != 1)
                {
                    return;
                }

                // The first TSK row supplies the run and team IDs. With none, irunid stays -1 and
                // no routing settings match.
                DataRow[] oDRows = oDSx.Tables[0].Select("OBJECT_TYPE ='TSK'");
                if (oDRows != null && oDRows.Length > 0)
                {
                    Objecttype = oDRows[0]["OBJECT_TYPE"].ToString();

                    int.TryParse(oDRows[0]["OBJECT_ID"].ToString(), out miRunID);
                    int.TryParse(oDRows[0]["RUN_ID"].ToString(), out irunid);
                    int.TryParse(oDRows[0]["WF_TEAM_ID"].ToString(), out iTeamid);
                }
                DataSet oDsRun = new DataSet();
                // Picks this run's settings captured by SelectStageToRoute. oDsRoutingSettings
                // holds a table once that dialog has returned one, which is also the only way
                // STAGE_ID gets set.
                oDsRun.Merge(oDsRoutingSettings.Tables[0].Select("RUN_ID = " + irunid.ToString()));

                iReturnStatus = oWF.BeginTrans(ref bBreakOnErr, ref sErr);
                if (iReturnStatus != 1)
                {
                    return;
                }

                // sErr enters ByPass with this text by ref; whatever remains afterwards is what
                // CheckInTask records for the task.
                sErr = WMsg.MsgManager.GetMessage("M_5638");

                iReturnStatus = oWF.ByPass(sDate, iStageId, sComments, sReq, sSubRout, Shared.Enumerators.Workflow.WorkflowOperation.BypassTaskRouting, ref oDSx, ref oDsRun, ref sErr, ref sEMailNotifyUsers);

                // A failed ByPass is rolled back.
                if (iReturnStatus != 1)
                {
                    oWF.RollBack(ref bBreakOnErr);
                }

                iReturnStatus = oWF.Commit(ref bBreakOnErr, ref sErr);

                if (iReturnStatus != 1)
                {
                }
            }
        }
        /// <summary>
        /// Routes the task to iNextStageID with the given comments, using the task's rows from
        /// oDstask and the oWF created by BypassTaskCall.
        /// </summary>
        private void RoutTask(string sRoutingComments, System.Data.DataRow oRowSelectTask, int iNextStageID,ref string sErr)
            {
                DataSet oDSTask = new DataSet();
                int iTaskID = Convert.ToInt32(oRowSelectTask["TASK_Id"]);
                DataRow[] oDR = oDstask.Tables[0].Select("TASK_Id =" + iTaskID.ToString());
                oDSTask.Merge(oDR);

                bool b_break = false;
                oWF.RouteOperation(sRoutingComments, 0, iNextStageID, 0, oDSTask, false, true, ref b_break);

            }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Button Click

        private void repCHKFile_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void repKeepChOut_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the stage picker for the focused task row.
        /// </summary>
        private void ripbtnSelectStages_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            SelectStageToRoute();
        }

        /// <summary>
        /// Lets the user choose a target stage for the focused task with frmByPass and stores the
        /// choice on the task row: STAGE_ID, the routing comment, request, date and subject, plus
        /// the stage name for display. Tasks whose WF_TEAM_ID is missing, empty or 1 get an
        /// information message instead. With no selected row, or no oDstask row for the task,
        /// indexing [0] throws and the catch only logs.
        /// </summary>
        private void SelectStageToRoute()
        {

            try
            {
                int iIsmailconfigured = -1;
                string sErr = "";
                afWorkFlow = new AddFlow();
                // The first selected row of the focused view supplies the task, and its TASK_ID is
                // matched against OBJECT_ID in oDstask.
                int[] hj = (grdCheckIN.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                 
                
                int iTask_Id = Convert.ToInt32((grdCheckIN.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(hj[0])["TASK_ID"]);
                DataRow[] oDR = oDstask.Tables[0].Select("OBJECT_ID =" + iTask_Id.ToString());
                DataSet oDSTask = new DataSet();
                oDSTask.Merge(oDR);
                oWF = new cWorkFlow(ref afWorkFlow, ref oTools);

                if (oDR[0]["WF_TEAM_ID"] != DBNull.Value && oDR[0]["WF_TEAM_ID"].ToString() != string.Empty && Convert.ToInt32(oDR[0]["WF_TEAM_ID"]) != 1)
                {
                    Workflow.frmByPass byPass = new Workflow.frmByPass(ref oTools, ref oDSTask, true);

                    byPass.ShowDialog();

                    string sAlterDaterout = byPass.sAlterDaterout;
                    string scommentrouy = byPass.scommentrouy;
                    string sReqRout = byPass.sReqRout;
                    int istageIDRout = byPass.istageIDRout;
                    string ssubrout = byPass.ssubrout;
                    // The first result is stored as is. Later results first delete stored rows
                    // with the same RUN_ID, taken from the dialog's first row, and are then merged
                    // in, so each run keeps only its latest settings.
                    if (oDsRoutingSettings == null || oDsRoutingSettings.Tables.Count == 0)
                    {
                        oDsRoutingSettings = new DataSet();
                        oDsRoutingSettings = byPass.ODSRoutingSettring;
                    }
                    else
                    {
                        DataRow[] DrSearch = null;


                        if (byPass.ODSRoutingSettring != null && byPass.ODSRoutingSettring.Tables.Count > 0)
                        {
                            DrSearch = oDsRoutingSettings.Tables[0].Select("RUN_ID = " + byPass.ODSRoutingSettring.Tables[0].Rows[0]["RUN_ID"].ToString());
                            foreach (DataRow DrRow in DrSearch)
                            {

                                DrRow.Delete();
                                oDsRoutingSettings.AcceptChanges();
                            }
                        }
                        oDsRoutingSettings.Merge(byPass.ODSRoutingSettring);
                    }

                    DataRow oRow = (grdCheckIN.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(hj[0]);

                    DataSet oDSStageName = new DataSet();
                    string[] strTablesArr = new string[1];

                     // Looks up the name of the chosen stage within the task's workflow team. When
                     // GetData does not return 1, the displayed name is left as it was.
                     strTablesArr[0] = "*,Select STAGE_NAME from WF_TEAM_STAGE_DET where WF_TEAM_ID = " + Convert.ToInt32(oDSTask.Tables[0].Rows[0]["WF_TEAM_ID"]).ToString() + "AND STAGE_ID = " + istageIDRout.ToString(); 
                        iIsmailconfigured = oTools.GetData(oTools.Native, strTablesArr, ref oDSStageName, ref sErr);

                    if (iIsmailconfigured == 1)
                    {
                        if (oDSStageName != null && oDSStageName.Tables != null && oDSStageName.Tables.Count > 0 && oDSStageName.Tables[0].Rows.Count > 0)
                        {
                            oRow["SELECT_STAGE_NAME"] = oDSStageName.Tables[0].Rows[0][0].ToString();
                        }

                        else
                            oRow["SELECT_STAGE_NAME"] = string.Empty;
                    }

                    // BypassTaskCall reads these columns when the task is bypassed later, and
                    // Mapp_Templates takes STAGE_ID as the next stage.
                    oRow["STAGE_ID"] = istageIDRout;
                    oRow["COMMENT_ROUT"] = scommentrouy;
                    oRow["REQ_ROUT"] = sReqRout;
                    oRow["ALTER_DATE_ROUT"] = sAlterDaterout;
                    oRow["SUBJ_ROUT"] = ssubrout;
                    oDS.AcceptChanges();
                    // Refreshing and posting the editors make the grid show the new values at
                    // once.
                    grdCheckIN.RefreshDataSource();
                    grdCheckIN.Refresh();
                    gridView1.PostEditor();
                    gridView2.PostEditor();
                    oDS.AcceptChanges();

                }

                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4149"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception eop)
            {
                try {
                oTools.ErrorLog(eop.ToString(), eop.Message, " ", this.Name,
                    " Document"); }   catch{      }
            }

        }

        private void ripbtnSelectFile_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Copies a task's SELECT_ALL_DOC into the ICHK of each of its documents through the
        /// "Document(s)" relation. PostEditor first pushes the check box value into the task's
        /// DataRow; otherwise the old value would be copied. The focused view's first selected row
        /// is taken as the task.
        /// </summary>
        private void ripSelectAllDocOnTAsk_CheckStateChanged(object sender, EventArgs e)
        {
            ((grdCheckIN.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView)).PostEditor();
            
            grdCheckIN.RefreshDataSource();
            
            gridView1.RefreshData();

            try
            {
                
            
                    int[] hj = (grdCheckIN.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    gridView2.PostEditor();
                    gridView1.PostEditor();
                    gridView1.RefreshData();
                    gridView2.RefreshData();
                    oDS.AcceptChanges();
                    DataRow oRow =
                  (grdCheckIN.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(hj
                                                                                                      [0]);

                    // GetChildRows returns the documents whose TASK_ID and TASK_NAME match this
                    // task row.
                    DataRow[] hdg = oRow.GetChildRows("Document(s)");
                    foreach (DataRow Row in hdg)
                    {
                        Row["ICHK"] = Convert.ToInt32(oRow["SELECT_ALL_DOC"]);
                    }
            }

            catch (Exception ex)
            {
                try {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                    " Document"); }   catch{      }
            }

        }

        /// <summary>
        /// Pushes the routing check box value into ROUTING_REQ at once, so CheckInTask and
        /// Mapp_Templates read the current choice. AcceptChanges keeps the rows Unchanged for the
        /// deletes in btnOK_Click.
        /// </summary>
        private void ripCHKRoutRequired_CheckStateChanged(object sender, EventArgs e)
        {
            gridView2.PostEditor();
            gridView1.PostEditor();
            gridView1.RefreshData();
            gridView2.RefreshData();
            oDS.AcceptChanges();
           
           
        }

        /// <summary>
        /// Does the same for a document's ICHK check box, which btnOK_Click reads to decide which
        /// documents to delete before check-in.
        /// </summary>
        private void ripSelectFileChkIN_CheckStateChanged(object sender, EventArgs e)
        {
            gridView2.PostEditor();
            gridView1.PostEditor();
            gridView1.RefreshData();
            gridView2.RefreshData();
            oDS.AcceptChanges();
        }

        private void chkSelectAllRout_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets ROUTING_REQ on every task row to 1 or 0 from the box. Any error, for instance
        /// before the task table has that column, is only logged.
        /// </summary>
        private void chkSelectAllRout_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSelectAllRout.Checked)
                {
                    foreach (DataRow odrow in oDS.Tables[0].Rows)
                    {

                        odrow["ROUTING_REQ"] = 1;
                    }
                }
                else
                {
                    foreach (DataRow odrow in oDS.Tables[0].Rows)
                    {

                        odrow["ROUTING_REQ"] = 0;
                    }
                }
            }
            catch (Exception ex)
            {             
              try {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                    " Document"); }   catch{      }
            }
        }

        #endregion
    }
}
