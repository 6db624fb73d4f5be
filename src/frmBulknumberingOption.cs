/*
 * Bulk-assigns document, client and vendor document numbers to a set of WBS tasks in a grid,
 * checks them, and writes them back as task updates. On Load, GetTaskDetails re-reads the tasks,
 * adds working columns, numbers each row by SRLNO and keeps an untouched copy. The three nav links
 * run NumberGeneration, which opens the number generator dialog on the selected rows, merges its
 * three sets of generator records into form fields, merges the rows back and calls
 * UpdateDocuemntNotoTask. That method runs error checks, warning checks and a confirmation, then
 * ManageTask, then UpdateStatus, which compares new numbers with the copy. FormClosing asks for
 * confirmation until an update has succeeded.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using WMsg;
using EPCBL;
namespace Document
{
    public partial class frmBulknumberingOption : Form
    {
        #region "Declarations"
        /// <summary>
        /// Shared tools object handed in by reference from the caller; it provides status messages,
        /// error logging, data access and messages, and it is passed on to every helper object and
        /// to the generator dialog.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Grid source: the constructor replaces this empty dataset with the caller's one,
        /// GetTaskDetails binds Tables[0] to the grid, and every check, merge and update in this
        /// form reads or writes Tables[0].
        /// </summary>
        DataSet oDsItems = new DataSet();
        DataSet oDsUpdateFlagTemp = new DataSet();
        /// <summary>
        /// Generator records for DOC_NO, built up over every run of the generator dialog. Tables[0]
        /// rows carry ID and SLNO, Tables[1] rows carry ID, PROJECT_ID, TEMPLATE_ID, GENERATED_NO
        /// and ASSIGNED, and Tables[2] rows carry ID, SLNO and QUERY; UpdateStatus finds a row's
        /// number by matching GENERATED_NO in Tables[1].
        /// </summary>
        DataSet oDsUpdateFlag = new DataSet();
        DataSet oDsMapField = new DataSet();
        /// <summary>
        /// Written into the PROJECT_ID column of every row by GetTaskDetails, so the caller must
        /// set it before the form loads; otherwise every row gets -2.
        /// </summary>
        public int iOrderID = -2;
        /// <summary>
        /// Written into PROJECT_NO of every row on load, which the read-only gcProNo column shows;
        /// it must be set before the form loads.
        /// </summary>
        public string sOrderNo = string.Empty;
        /// <summary>
        /// Set to true only after ManageTask succeeds and UpdateStatus has run; FormClosing reads
        /// it to decide whether to warn that nothing was written.
        /// </summary>
        bool bNumberGenerated = false;
        /// <summary>
        /// When true and the update finds no warnings, UpdateDocuemntNotoTask asks for a final
        /// yes/no (M_4417) before writing. NumberGeneration sets it to false just before its own
        /// update call and leaves it false afterwards.
        /// </summary>
        public bool bShowValidation = true;
        /// <summary>
        /// Passed unchanged to the generator dialog as its bHasProjectType option.
        /// </summary>
        public bool bHasProjectType = false;
        /// <summary>
        /// Passed unchanged to the generator dialog as its bFromProjectType option.
        /// </summary>
        public bool bFromProjTask = false;
        /// <summary>
        /// Set to 1 by FormClosing when an update succeeded during this session; a public field, so
        /// the caller can read it after the form is closed.
        /// </summary>
        public int iUpdatedValues = 0;
        /// <summary>
        /// Client document number counterpart of oDsUpdateFlag, with the same three-table layout,
        /// filled from the dialog's DsClientUpdateFlag.
        /// </summary>
        DataSet oDsClientUpdateFlag = new DataSet();
        /// <summary>
        /// Vendor document number counterpart of oDsUpdateFlag, with the same three-table layout,
        /// filled from the dialog's DsVenderUpdateFlag.
        /// </summary>
        DataSet oDsVenderUpdateFlag = new DataSet();
        /// <summary>
        /// Copy of the items taken at the end of GetTaskDetails, before the user edits anything;
        /// UpdateStatus finds each task's old DOC_NO, CLIENT_DOC_NO and VENDOR_DOC_NO here by
        /// TASK_ID.
        /// </summary>
        DataSet oDsItemsOrginal = new DataSet();
        #endregion

        #region "Constructors"
        /// <summary>
        /// Only stores the tools object and the item dataset; no data is read until the Load event
        /// calls GetTaskDetails, so the public options above can still be set between construction
        /// and showing the form.
        /// </summary>
        public frmBulknumberingOption(ref Shared.Tools roTools, DataSet oDsItemDetails)
        {
            InitializeComponent();
            oTools = roTools;
            // The dataset must hold at least WBS_ID and TASK_ID in Tables[0]; GetTaskDetails reads
            // WBS_ID from the first row and TASK_ID from every row to build its query.
            oDsItems = oDsItemDetails;
        }
        #endregion

        #region "Library Functions"
        /// <summary>
        /// Gets the List of Tasks from WBS for the
        /// given tasks.
        /// </summary>
        private int GetTaskDetails(ref DataSet oDsItems, ref string rsErr)
        {
            // Stays -1 on any exception; set to 1 at the end even when the dataset is empty,
            // because an empty dataset skips the whole block without throwing.
            int iRetVal = -1;
            string[] osTemp = new string[2];
            int iTemp = 0, iSheetValue = 0;
            string sSheetValue = "0";
            string sFilterTasks = string.Empty;
            int iProjectID = -1;

            // A status text is shown and the wait cursor set; the finally block below restores the
            // cursor whatever path the method leaves by.
            oTools.Msg("Reading task details");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Project ID
                if (oDsItems != null && oDsItems.Tables.Count > 0
                    && oDsItems.Tables[0].Rows.Count > 0)
                {
                    // The WBS_ID of the first row only is used as the project ID for the whole
                    // query, so all rows are read under that one ID; a value that does not parse
                    // leaves the ID as 0.
                    int.TryParse(oDsItems.Tables[0].Rows[0]["WBS_ID"].ToString(), out iProjectID);

                    // set task_id filter, etc
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        // Task_ID filter
                        if (sFilterTasks.Length > 0)
                            sFilterTasks += ",";

                        // Builds a comma list of task IDs, e.g. rows with TASK_ID 12, 15 and 20
                        // give "12,15,20"; the comma is added before each ID after the first, so
                        // there is no trailing comma.
                        sFilterTasks += oRow["TASK_ID"].ToString();                        
                    }

                    // setup the query
                    cWorkBreakdownStructure oWg = new cWorkBreakdownStructure(ref oTools);

                    // get a schema
                    DataSet odsInput = new DataSet();
                    string sErr = string.Empty;
                    // Gets an empty filter input dataset from the WBS object; a failure throws
                    // with the returned text, which the catch below stores in rsErr and logs.
                    if (oWg.GetSchemaWBSFilter(ref odsInput, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                    {
                        throw new Exception(rsErr);
                    }

                    // setup task_id filter
                    if (sFilterTasks.Length > 0)
                    {
                        // A single condition row carries the whole task ID list, so one query
                        // fetches all listed tasks rather than one query per task.
                        DataRow oDrow = odsInput.Tables[INPUT_MAIN.TABLE_NAME].NewRow();
                        // The condition code is the IN operator, so VALUE is read as a list such
                        // as "12,15,20".
                        oDrow[INPUT_MAIN.CONDITION] = (int)(Shared.NucleusEnumerators.Task.QueryOperators.IN); // in
                        oDrow[INPUT_MAIN.VALUE] = sFilterTasks;

                        odsInput.Tables[INPUT_MAIN.TABLE_NAME].Rows.Add(oDrow);
                        // Marks the added filter row as unchanged before the dataset is handed to
                        // GetTaskList.
                        odsInput.AcceptChanges();
                    }

                    // setup query filter fields
                    if (sFilterTasks.Length > 0)
                    {
                        // The field names are split on commas below, so each name keeps its
                        // surrounding spaces and line breaks and reaches GetTaskList as written
                        // here; DOC_NO, SHEET_NO, CLIENT_DOC_NO and VENDOR_DOC_NO must stay in
                        // this list because the rest of the form reads them.
                        string sQueryFields = @"IS_CHECKEDOUT, TASK_ID, WBS_ID, TASK_REVNO, SLNO, PARENT_ID, TASK_NAME, STATUS, FORECAST_START_DATE,      
                        FORECAST_FINISH_DATE, ACT_START_DATE,CLIENT_REF, ACT_FINISH_DATE, INTR_START_DATE, INTR_FINISH_DATE,PLAN_START_DATE,PLAN_FINISH_DATE, DOC_CREATED_ON,     
                        FORCAST_DATE,  MEETING_DATE, PERCENT_COMPLETED, REMARKS, WF_TEAM_ID, PRIORITY, ACT_START_DATE_MANUAL, ACT_FINISH_DATE_MANUAL,     
                        STATUS_UPDATE_METHOD,  IS_MILESTONE, IS_CUST_SCH, IS_EXPORTABLE, IS_DOCUMENTTASK, IS_SUMMARY,   
                        CUST_WEIGHTAGE,  BUDGETED_DURATION, BUDGETED_COST, KEY_TASK_ID, BASELINE_START_DATE,  DOC_TASK,     
                        BASELINE_FINISH_DATE, BASELINE_DURATION,CHECKLIST_ID, CHECK_LIST_DESC, DOC_ORGIN_CODE,     
                        ORGIN_NAME_CODE, ORIGIN_NAME , APR_REQ_CODE,  CONSTRAINT_START, CONSTRAINT_FINISH, CONSTRAINT_CREATED_BY,      
                        DOC_NO, SHEET_NO, CLIENT_DOC_NO, VENDOR_DOC_NO, TASK_CHAR_GROUP_ID,  SYSTEM_ID, APP_STATUS_CODE,
                        EXTERNAL_APPLINK_ID, LAST_EDITED_BY, LAST_EDITED_ON, RECIVE_BACK_ON, APPROVED_BY,  APPROVED_BY    
                        ,APPROVED_ON, CLOSED_BY, CLOSED_ON, TASK_LEVEL, TASK_CODE, WORK_PERCENT,    
                        PLANNED_PERCENT, FORECAST_PERCENT, SI_NO, GROUP_CODE,  UOM, QTY, PART_NO, GROUP_DESC, PART_DESCR,    
                        SYS_PART_GENEALOGY_STRING, HAS_DOCUMENT, WF_TEAM_NAME, APR_REQ_DESC,  
                        DOC_ORG_DESC,  GENO_KEY, GENEALOGY_STRING, DOC_GENO_KEY,  DOC_GENEALOGY_STRING,     
                        PART_GENO_KEY,PART_GENEALOGY_STRING, AREACODE_ID, AREA_CODE, AREA_DESCRIPTION, NEXT_MAND_DATE,  
                        HAS_LINKED_TASK, PREDECESSORS, PRED_TASK_IDS, PRED_DETAILS,CAN_VIEW,CAN_EDIT,CANT_VIEW_ALL_CHILD,CLIENT_CODE,RULE_SET_NAME ";
                        // Reads the listed fields for the filtered tasks without lookups into
                        // oDsItems through the ref parameter; any failure result throws and the
                        // method returns -1.
                        if (oWg.GetTaskList(
                            iProjectID,												// project id
                            sQueryFields.Split(",".ToCharArray()),			// qry fields
                            false,                                                // withlookup
                            ref oDsItems,											// data
                            ref odsInput,											// select condition
                            ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                            throw new Exception(rsErr);
                    }

                    // Each working column is added only when missing, because
                    // DataColumnCollection.Add throws on a duplicate name; this lets the same
                    // dataset pass through here twice.
                    if (!oDsItems.Tables[0].Columns.Contains("IS_WARNING"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("IS_WARNING", typeof(string)));

                    if (!oDsItems.Tables[0].Columns.Contains("COMMENTS"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("COMMENTS", typeof(string)));

                    // SRLNO becomes the primary key further down, so it must be an int column that
                    // every row fills.
                    if (!oDsItems.Tables[0].Columns.Contains("SRLNO"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("SRLNO", typeof(int)));

                    // The three change flags are also reset to 0 on the copied rows in
                    // GetSelectedRows before they go to the generator dialog.
                    if (!oDsItems.Tables[0].Columns.Contains("VALUE_CHANGED"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("VALUE_CHANGED", typeof(int)));

                    if (!oDsItems.Tables[0].Columns.Contains("IS_SUCCESS"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("IS_SUCCESS", typeof(int)));

                    if (!oDsItems.Tables[0].Columns.Contains("VENDER_VALUE_CHANGED"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("VENDER_VALUE_CHANGED", typeof(int)));

                    // The *_GENERATED_NO columns hold numbers set by the generator dialog and the
                    // *_GENERATED_NO_ID columns the matching record IDs, which NumberGeneration
                    // fills in after merging.
                    if (!oDsItems.Tables[0].Columns.Contains("VENDOR_GENERATED_NO"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("VENDOR_GENERATED_NO", typeof(string)));

                    if (!oDsItems.Tables[0].Columns.Contains("VENDOR_GENERATED_NO_ID"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("VENDOR_GENERATED_NO_ID", typeof(int)));

                    if (!oDsItems.Tables[0].Columns.Contains("CLIENT_GENERATED_NO"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("CLIENT_GENERATED_NO", typeof(string)));

                    if (!oDsItems.Tables[0].Columns.Contains("CLIENT_GENERATED_NO_ID"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("CLIENT_GENERATED_NO_ID", typeof(int)));

                    if (!oDsItems.Tables[0].Columns.Contains("CLIENT_VALUE_CHANGED"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("CLIENT_VALUE_CHANGED", typeof(int)));

                    if (!oDsItems.Tables[0].Columns.Contains("GENERATED_NO"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("GENERATED_NO", typeof(string)));

                    if (!oDsItems.Tables[0].Columns.Contains("GENERATED_NO_ID"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("GENERATED_NO_ID", typeof(int)));

                    if (!oDsItems.Tables[0].Columns.Contains("PROJECT_NO"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("PROJECT_NO", typeof(string)));

                    if (!oDsItems.Tables[0].Columns.Contains("PROJECT_ID"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("PROJECT_ID", typeof(int)));

                    // Kept as a string so a sheet number that is not numeric, such as "A1",
                    // survives unchanged while numeric ones are stored in normalised form.
                    if (!oDsItems.Tables[0].Columns.Contains("SHEET_VALUE"))
                        oDsItems.Tables[0].Columns.Add(new DataColumn("SHEET_VALUE", typeof(string)));

                    // Resets every working column on every row, so values left from any earlier
                    // pass over the same dataset do not carry over.
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        iTemp = 0;
                        oRow["IS_SUCCESS"] = 0;
                        oRow["IS_WARNING"] = string.Empty;
                        oRow["COMMENTS"] = string.Empty;
                        oRow["SRLNO"] = 0;
                        oRow["VALUE_CHANGED"] = 0;
                        oRow["VENDER_VALUE_CHANGED"] = 0;
                        oRow["VENDOR_GENERATED_NO"] = string.Empty;
                        oRow["VENDOR_GENERATED_NO_ID"] = 0;
                        oRow["CLIENT_GENERATED_NO"] = string.Empty;
                        oRow["CLIENT_GENERATED_NO_ID"] = 0;
                        oRow["CLIENT_VALUE_CHANGED"] = 0;
                        oRow["GENERATED_NO"] = string.Empty;
                        oRow["GENERATED_NO_ID"] = 0;
                        // Every row gets the same project number and ID from the public fields,
                        // which the caller must set before Load.
                        oRow["PROJECT_NO"] = sOrderNo;
                        oRow["PROJECT_ID"] = iOrderID;
                        try
                        {
                            // A row without a document number loses its sheet number, so a sheet
                            // number never stands alone; ritxtDocumentNumber_Leave keeps the same
                            // rule while the user edits.
                            if (oRow["DOC_NO"].ToString().Length == 0)
                                oRow["SHEET_NO"] = string.Empty;

                            // Worked cases: SHEET_NO "007" parses to 7, so SHEET_VALUE becomes 7,
                            // stored as "7" in the string column; "A1" fails to parse, so
                            // SHEET_VALUE stays "A1"; "0" parses to 0, so SHEET_VALUE stays "0".
                            if (oRow["SHEET_NO"].ToString().Trim().Length > 0)
                            {
                                if (oRow.Table.Columns.Contains("SHEET_VALUE"))
                                {
                                    // TryParse sets iSheetValue to 0 on failure, so a value left
                                    // from the previous row cannot leak into this one.
                                    int.TryParse(oRow["SHEET_NO"].ToString(), out iSheetValue);
                                    sSheetValue = oRow["SHEET_NO"].ToString();
                                    oRow["SHEET_VALUE"] = sSheetValue;
                                    if (iSheetValue > 0)
                                    {
                                        oRow["SHEET_VALUE"] = iSheetValue;
                                    }
                                }
                            }
                        }
                        catch
                        { }
                    }

                    // Numbers rows 1..n in table order: every SRLNO was set to 0 above, so the
                    // first row sees MAX 0 and gets 1, the second sees MAX 1 and gets 2, and so
                    // on; the result is unique, as the primary key below needs.
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        int iMaxNo = 0;
                        if (oDsItems.Tables[0].Rows.Count > 0)
                        {
                            // MAX(SRLNO) is recomputed for each row, so the number given to the
                            // previous row is already counted.
                            iMaxNo = Convert.ToInt32(oDsItems.Tables[0].Compute("MAX(SRLNO)", "").ToString());

                        }
                        if (iMaxNo == 0)
                        {
                            oRow["SRLNO"] = 1;
                        }
                        else
                        {
                            oRow["SRLNO"] = iMaxNo + 1;
                        }
                        // Each row is accepted so the numbering does not show as an edit.
                        oRow.AcceptChanges();

                    }
                    oDsItems.AcceptChanges();
                    // SRLNO as primary key lets DataTable.Merge in NumberGeneration and in
                    // ritxtDocumentNumber_Leave update the matching existing row instead of
                    // appending a new one.
                    oDsItems.Tables[0].PrimaryKey = new DataColumn[] { oDsItems.Tables[0].Columns["SRLNO"] };
                    oDsItems.AcceptChanges();
                    // The grid binds to the DefaultView, and GetSelectedRows, EnableSheetNo and
                    // the Leave handler cast FocusedView.DataSource back to DataView, so the
                    // binding must stay a DataView.
                    grdItems.DataSource = oDsItems.Tables[0].DefaultView;
                    // DataSet.Copy copies data as well as schema, so later edits to the grid leave
                    // this snapshot holding the numbers the tasks had on load.
                    oDsItemsOrginal = oDsItems.Copy();
                    // Groups the grid by DOC_GENEALOGY_STRING; group rows get negative row
                    // handles, which is why GetSelectedRows skips negative handles and the tooltip
                    // handler shows group values.
                    gcDocgen.GroupIndex = 0;
                }

                // Load compares this result against CConstants.PROCESS_COMPLETED and only logs
                // when they differ.
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception exp)
            {
                // The message goes back to the caller through rsErr, and the full exception is
                // logged; a failure while logging is swallowed so it cannot hide the first error.
                rsErr = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "GetTaskDetails", "DocumentTools", " Document");
                }
                catch
                { }
                return iRetVal;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Update the List of Tasks of given Project.
        /// </summary>
        private void UpdateDocuemntNotoTask()
        {
            // Works in three passes over the grid rows: blocking errors on DOC_NO and sheet, then
            // warnings on client and vendor numbers, then one UPDATE_CURRENT request for every row
            // with a task ID; any error stops before the write, and warnings only need a yes.
            int iRetVal = -1;
            string[] osTemp = new string[1];
            string sErr = string.Empty;

            int iWbsID = 0;
            // objWbs checks reserved numbers and oDTools checks for an existing document; both
            // take the shared tools object.
            WBS objWbs = new WBS(ref oTools);
            DocumentTools oDTools = new DocumentTools(ref oTools);
            bool bIsvalidationError = false;
            bool bIsValidationWarning = false;
            DataSet odsTaskDocNos = new DataSet();
            string sReservedDocNo = string.Empty;
            string sReservedSheetNo = string.Empty;
            string sGenNo = string.Empty;
            string sClientNo = string.Empty;
            string sVendorNo = string.Empty;
            string sSheetNo = string.Empty;
            int iTaskID = -1, iCeationID = 0;
            try
            {
                oTools.Msg("Validating details...");
                Cursor.Current = Cursors.WaitCursor;
                if (oDsItems != null && oDsItems.Tables.Count > 0 && oDsItems.Tables[0].Rows.Count > 0)
                {
                    // An empty WBS_ID leaves iWbsID at 0, which then goes into the WBS_DETAILS
                    // query used by the warning pass.
                    if (oDsItems.Tables[0].Rows[0]["WBS_ID"].ToString() != string.Empty)
                    {
                        iWbsID = Convert.ToInt32(oDsItems.Tables[0].Rows[0]["WBS_ID"].ToString());
                    }
                    // Clears messages from any earlier run first, because the checks below append
                    // to COMMENTS and IS_WARNING and would otherwise pile up.
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        oRow["COMMENTS"] = "";
                        oRow["IS_WARNING"] = "";
                    }
                    // Error pass: only rows with a non-empty DOC_NO are checked; a row with no
                    // document number raises no error here.
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        iCeationID = 0;
                        sReservedDocNo = string.Empty;
                        sReservedSheetNo = string.Empty;
                        sGenNo = string.Empty;
                        sClientNo = string.Empty;
                        sSheetNo = string.Empty;
                        sVendorNo = string.Empty;
                        iTaskID = -1;
                        // The values are read fresh for each row after being cleared above, so a
                        // value cannot leak in from the previous row.
                        sGenNo = oRow["DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                            sClientNo = oRow["CLIENT_DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                            sVendorNo = oRow["VENDOR_DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("SHEET_VALUE"))
                            sSheetNo = oRow["SHEET_VALUE"].ToString();
                        // A row without TASK_ID keeps -1, which the reserved-number check receives
                        // and which the existence check below compares against.
                        if (oRow["TASK_ID"].ToString() != string.Empty)
                        {
                            iTaskID = Convert.ToInt32(oRow["TASK_ID"].ToString());
                        }

                        if (sGenNo != string.Empty)
                        {
                            // Check for Existence of Task with Same Document.
                            iRetVal = objWbs.GetReservedTaskForDocNo(sGenNo.Trim(), sSheetNo.ToString(), iTaskID, ref sReservedDocNo, ref sReservedSheetNo, ref sErr);
                            // -1 means the check itself failed and the text is recorded as an
                            // error, but the row still goes on to the later checks; above 0 means
                            // the number is reserved for another task, and continue skips the rest
                            // for this row.
                            if (iRetVal == -1)
                            {
                                oRow["COMMENTS"] = sErr;
                                bIsvalidationError = true;
                            }
                            else if (iRetVal > 0)
                            {
                                oRow["COMMENTS"] = sErr + "\nPlease assign different number.";
                                bIsvalidationError = true;
                                continue;
                            }

                            DataRow[] ORows = null;
                            // Duplicate with sheet: e.g. two rows both with DOC_NO "P-100" and
                            // SHEET_VALUE "2" make Select return 2 rows, so each of the two rows
                            // gets the in-grid duplicate error.
                            if (sSheetNo != string.Empty && sGenNo != string.Empty)
                            {

                                // Both values pass through oTools.CompileSQL before being placed
                                // in the filter text.
                                ORows = oDsItems.Tables[0].Select("DOC_NO='" + oTools.CompileSQL(sGenNo.ToString()) + "'" + "AND SHEET_VALUE='" + oTools.CompileSQL(sSheetNo.ToString()) + "'");
                                if (ORows != null && ORows.Length > 1)
                                {
                                    oRow["COMMENTS"] = oRow["COMMENTS"]?.ToString() + "Document number and sheet number is duplicated with in the grid; ";
                                    bIsvalidationError = true;
                                }
                            }
                            // Duplicate without sheet: for a row with no sheet, a match is another
                            // row with the same DOC_NO and no sheet, or any row with that DOC_NO
                            // and a sheet. E.g. "P-1" without sheet next to "P-1" sheet 2 flags
                            // the sheetless row.
                            if (sGenNo != string.Empty)
                            {
                                // This query runs for every row with a DOC_NO, but its result is
                                // only looked at when this row's sheet is empty.
                                ORows = oDsItems.Tables[0].Select("DOC_NO='" + oTools.CompileSQL(sGenNo.ToString()) + "' AND  SHEET_VALUE IS NULL ");
                                if (sSheetNo == string.Empty)
                                {
                                    DataRow[] ORows1 = oDsItems.Tables[0].Select("DOC_NO='" + oTools.CompileSQL(sGenNo.ToString()) + "'" + "AND  SHEET_VALUE IS NOT NULL ");
                                    if ((ORows != null && ORows.Length > 1) || (ORows1 != null && ORows1.Length > 0))
                                    {
                                        oRow["COMMENTS"] = oRow["COMMENTS"]?.ToString() + "Document number and sheet number is duplicated with in the grid; ";
                                        bIsvalidationError = true;
                                    }
                                }
                            }
                            // A sheet that is not numeric parses to 0, so it skips both the limit
                            // check and the sheet-aware existence check below.
                            int iSheetNo = -1;
                            int.TryParse(sSheetNo, out iSheetNo);

                            try
                            {
                                if (iSheetNo > 0)
                                {
                                    // The same 999999 upper bound is the MaxValue of the grid's
                                    // sheet spin editor; this check also covers values that
                                    // reached the row without passing through that editor.
                                    if (iSheetNo > 999999)
                                    {
                                        oRow["COMMENTS"] = oRow["COMMENTS"]?.ToString() + "Sheet number can not be greater than 999999.Please specify a valid sheet number; ";
                                        bIsvalidationError = true;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // A positive numeric sheet selects the existence overload that also
                            // takes the sheet, so "P-1" sheet 3 is checked as that pair; otherwise
                            // only the document number is checked.
                            if (iSheetNo > 0)
                            {
                                iRetVal = oDTools.IsDocumentExists(ref iCeationID, sGenNo, sSheetNo, ref sErr);
                            }
                            else
                            {
                                iRetVal = oDTools.IsDocumentExists(sGenNo, ref iCeationID, ref sErr);
                            }
                            // These two results assign COMMENTS rather than append, so any
                            // duplicate text added above for this row is replaced.
                            if (iRetVal < 0)
                            {
                                oRow["COMMENTS"] = sErr;
                                bIsvalidationError = true;
                            }
                            else if (iRetVal > 0)
                            {
                                // A match that belongs to this row's own task is not an error,
                                // e.g. task 40 whose existing document also reports 40; only a
                                // document owned by a different task blocks the number.
                                if (iCeationID != iTaskID)
                                {
                                    int iTemp = 0;
                                    int.TryParse(sSheetNo, out iTemp);

                                    // The message with the sheet number is chosen when the sheet
                                    // is non-empty and does not parse to 1 or more, e.g. "A1"; an
                                    // empty sheet or a numeric sheet such as "3" gets the message
                                    // with the document number only.
                                    if (sSheetNo != "" && iTemp < 1)
                                    {
                                        oRow["COMMENTS"] = "A Document already exists with the document number '" + (sGenNo) + "' and sheet number '" + (sSheetNo) + "'." + "\n" + "Please assign different number.";
                                        bIsvalidationError = true;
                                    }
                                    else
                                    {
                                        oRow["COMMENTS"] = "A Document already exists with the number '" + (sGenNo) + "'." + "\n" + "Please assign different number.";
                                        bIsvalidationError = true;
                                    }
                                }
                            }
                        }
                    }
                    // Any error stops the whole update before anything is written; the per-row
                    // texts stay in the COMMENTS column so the user can see which rows failed.
                    if (bIsvalidationError)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2394"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Reads the client and vendor numbers already stored for tasks of this WBS,
                    // keeping only tasks where at least one of the two is non-empty, so the
                    // warning pass can compare against them.
                    osTemp[0] = "*,SELECT CLIENT_DOC_NO,VENDOR_DOC_NO,TASK_ID FROM WBS_DETAILS WHERE  WBS_ID =" + iWbsID.ToString() + " AND ((CLIENT_DOC_NO IS NOT NULL AND CLIENT_DOC_NO !='') OR( VENDOR_DOC_NO IS NOT NULL AND VENDOR_DOC_NO!='' ))";
                    iRetVal = oTools.GetData(oTools.Native, osTemp, ref odsTaskDocNos, ref sErr);
                    // GetData must return 1; anything else throws, and the catch below only logs
                    // it, so the user gets no message box on this path.
                    if (iRetVal != 1) throw new Exception(sErr);

                    // Warning pass: unlike the error pass it runs on every row, including rows
                    // without a DOC_NO.
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        iCeationID = 0;
                        sGenNo = string.Empty;
                        sClientNo = string.Empty;
                        sSheetNo = string.Empty;
                        sGenNo = oRow["DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                            sClientNo = oRow["CLIENT_DOC_NO"].ToString();

                        if (oDsItems.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                            sVendorNo = oRow["VENDOR_DOC_NO"].ToString();

                        if (oDsItems.Tables[0].Columns.Contains("SHEET_VALUE"))
                            sSheetNo = oRow["SHEET_VALUE"].ToString();
                        iTaskID = -1;
                        if (oRow["TASK_ID"].ToString() != string.Empty)
                            iTaskID = Convert.ToInt32(oRow["TASK_ID"].ToString());

                        // The WBS comparison only runs when some task in the WBS already stores a
                        // client or vendor number.
                        if (odsTaskDocNos != null && odsTaskDocNos.Tables.Count > 0
                            && odsTaskDocNos.Tables[0].Rows.Count > 0)
                        {
                            if (sClientNo.Length > 0)
                            {
                                // The row's own task is excluded, so a task that keeps its current
                                // number gets no warning; e.g. task 40 keeping "C-9" is not
                                // flagged, but "C-9" stored on task 41 is.
                                DataRow[] ORows1 = odsTaskDocNos.Tables[0].Select("CLIENT_DOC_NO='" + oTools.CompileSQL(sClientNo) + "'" + "AND TASK_ID <>" + iTaskID.ToString());
                                if (ORows1.Length > 0)
                                {
                                    oRow["IS_WARNING"] = oRow["IS_WARNING"]?.ToString() + "Client document number is duplicated with the exisitng task in WBS; ";
                                    bIsValidationWarning = true;
                                }
                            }
                            if (sVendorNo.Length > 0)
                            {
                                DataRow[] ORows1 = odsTaskDocNos.Tables[0].Select("VENDOR_DOC_NO='" + oTools.CompileSQL(sVendorNo) + "'" + "AND TASK_ID <>" + iTaskID.ToString());
                                if (ORows1.Length > 0)
                                {
                                    oRow["IS_WARNING"] = oRow["IS_WARNING"]?.ToString() + "Vendor document number is duplicated with the exisitng task in WBS; ";
                                    bIsValidationWarning = true;
                                }
                            }
                        }
                        if (sClientNo != string.Empty)
                        {
                            // More than one match means another grid row uses the same client
                            // number, because the row itself is always one of the matches.
                            DataRow[] ORows = oDsItems.Tables[0].Select("CLIENT_DOC_NO='" + oTools.CompileSQL(sClientNo.ToString()) + "'");
                            if (ORows != null && ORows.Length > 1)
                            {
                                oRow["IS_WARNING"] = oRow["IS_WARNING"]?.ToString() + "Client document number is duplicated with in the grid; ";
                                bIsValidationWarning = true;
                            }
                        }
                        if (sVendorNo != string.Empty)
                        {
                            DataRow[] ORows = oDsItems.Tables[0].Select("VENDOR_DOC_NO='" + oTools.CompileSQL(sVendorNo.ToString()) + "'");
                            if (ORows != null && ORows.Length > 1)
                            {
                                oRow["IS_WARNING"] = oRow["IS_WARNING"]?.ToString() + "Vender document number is duplicated with in the grid; ";
                                bIsValidationWarning = true;
                            }
                        }
                    }
                    // With warnings the user must answer Yes to go on; the default button is the
                    // second one, so pressing Enter cancels.
                    if (bIsValidationWarning)
                    {
                        if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4413"), 2100053, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;
                    }
                    else
                    {

                        // Without warnings the final confirmation is shown only while
                        // bShowValidation is true; the update from NumberGeneration clears it and
                        // so writes without this prompt.
                        if (bShowValidation)
                        {
                            if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4417"), 2100053, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                return;
                        }
                    }


                    string sErr1 = string.Empty;
                    DataSet odsTasks = new DataSet();
                    DataRow oDRow = null;
                    cWorkBreakdownStructure objWg = new cWorkBreakdownStructure(ref oTools);
                    // Gets the input schema for the UPDATE_CURRENT task operation; a failure
                    // throws and is only logged.
                    if (objWg.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.UPDATE_CURRENT, ref odsTasks, ref sErr1) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                    {
                        throw new Exception(sErr1);
                    }
                    // Write pass: one detail row and one main row are added for each grid row with
                    // a task ID.
                    foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                    {
                        iCeationID = 0;
                        sGenNo = string.Empty;
                        sClientNo = string.Empty;
                        sSheetNo = string.Empty;
                        sGenNo = oRow["DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                            sClientNo = oRow["CLIENT_DOC_NO"].ToString();

                        if (oDsItems.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                            sVendorNo = oRow["VENDOR_DOC_NO"].ToString();

                        if (oDsItems.Tables[0].Columns.Contains("SHEET_VALUE"))
                            sSheetNo = oRow["SHEET_VALUE"].ToString();
                        iTaskID = -1;
                        if (oRow["TASK_ID"].ToString() != string.Empty)
                        {
                            iTaskID = Convert.ToInt32(oRow["TASK_ID"].ToString());
                        }

                        // Rows with no TASK_ID are left out of the request.
                        if (iTaskID != -1)
                        {
                            // Fill input tables
                            oDRow = odsTasks.Tables[INPUT_TASK_DETAILS.TABLE_NAME].NewRow();
                            // The detail row carries all four values keyed by task ID; SHEET_NO is
                            // taken from SHEET_VALUE, so numeric sheets are sent in their
                            // normalised form.
                            oDRow[INPUT_TASK_DETAILS.PROCESS_ID] = iTaskID;
                            oDRow[INPUT_TASK_DETAILS.DOC_NO] = sGenNo;
                            oDRow[INPUT_TASK_DETAILS.CLIENT_DOC_NO] = sClientNo;
                            oDRow[INPUT_TASK_DETAILS.VENDOR_DOC_NO] = sVendorNo;
                            oDRow[INPUT_TASK_DETAILS.SHEET_NO] = sSheetNo;
                            odsTasks.Tables[INPUT_TASK_DETAILS.TABLE_NAME].Rows.Add(oDRow);

                            // Main table
                            oDRow = odsTasks.Tables[INPUT_MAIN.TABLE_NAME].NewRow();
                            // The main row carries the same task ID as both process and task ID,
                            // pairing it with the detail row above.
                            oDRow[INPUT_MAIN.PROCESS_ID] = iTaskID;
                            oDRow[INPUT_MAIN.TASK_ID] = iTaskID;
                            odsTasks.Tables[INPUT_MAIN.TABLE_NAME].Rows.Add(oDRow);
                            odsTasks.AcceptChanges();                           
                        }
                    }
                    // When no row has a task ID nothing is sent, no message is shown and
                    // bNumberGenerated stays as it was.
                    if (odsTasks.Tables[INPUT_TASK_DETAILS.TABLE_NAME].Rows.Count > 0)
                    {
                        // On failure the same error text is written to every row, because the
                        // request covers all rows at once and no single row can be blamed.
                        if (objWg.ManageTask(Shared.NucleusEnumerators.Task.Operations.UPDATE_CURRENT, ref odsTasks, ref sErr1) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                        {
                            foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                                oRow["COMMENTS"] = sErr1;

                            MessageBox.Show(MsgManager.GetMessage("M_4383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        // Every grid row is marked as updated, including any row left out of the
                        // request for lack of a task ID.
                        foreach (DataRow oRow in oDsItems.Tables[0].Rows)
                        {
                            oRow["COMMENTS"] = "Updated Successfully.";
                            oRow["IS_WARNING"] = string.Empty;
                            oRow["IS_SUCCESS"] = 1;
                        }

                        // The generator records are reconciled only after the task update
                        // succeeded, so a failed write leaves them alone.
                        UpdateStatus();

                        MessageBox.Show(MsgManager.GetMessage("M_4372"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // From here FormClosing no longer warns that nothing was written.
                        bNumberGenerated = true;
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    // Errors are logged only; the cursor and status text are still reset by the
                    // finally block.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Update Document Number To Task ", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {
                // Calls oTools.Msg with no text to end the status message set at the start, and
                // restores the cursor.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Mark Unused Numbers as not used
        /// Mark Used Numbers as used.
        /// Updates Number Generation Table with Status 
        /// </summary>
        private void UpdateStatus()
        {
            // For each row, handles the document, client and vendor numbers in three separate
            // blocks of the same shape: a number found in the generator records has those records
            // updated and linked to the task, a replaced old number is marked deleted and a new
            // number marked used. Every failure is logged and skipped.
            int iRetVal = -1;
            // objGenerator updates generator records and object links; oPGNumGen marks single
            // numbers as used or deleted.
            NumberGenerator.NumberGen objGenerator = new NumberGenerator.NumberGen(ref oTools);
            DocumentTools oDTools = new DocumentTools(ref oTools);
            string rsErr = string.Empty;
            string sNewVal = string.Empty;
            string sNewClientVal = string.Empty;
            string sNewVendorVal = string.Empty;
            string sOldVal = string.Empty;
            string sOldClientVal = string.Empty;
            string sOldVendorVal = string.Empty;
            string sNewDocgenVal = string.Empty;
            string sNewClientDocgenVal = string.Empty;
            string sNewVendorDocgenVal = string.Empty;
            Nucleus_GateWay.cNumberGenerator oPGNumGen = new cNumberGenerator(ref oTools);
            try
            {
                string sNewID = string.Empty;
                if (oDsItems != null && oDsItems.Tables.Count > 0 && oDsItems.Tables[0].Rows.Count > 0)
                {
                    // Each row is handled alone; the string fields are cleared at the top of every
                    // pass so nothing carries over from the previous row.
                    foreach (DataRow oDestinationRow in oDsItems.Tables[0].Rows)
                    {
                        sNewVal = string.Empty;
                        sNewClientVal = string.Empty;
                        sNewVendorVal = string.Empty;
                        sOldVal = string.Empty;
                        sOldClientVal = string.Empty;
                        sOldVendorVal = string.Empty;
                        sNewDocgenVal = string.Empty;
                        sNewClientDocgenVal = string.Empty;
                        sNewVendorDocgenVal = string.Empty;
                        int iTaskID = -1;
                        sNewVal = oDestinationRow["DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                            sNewClientVal = oDestinationRow["CLIENT_DOC_NO"].ToString();
                        if (oDsItems.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                            sNewVendorVal = oDestinationRow["VENDOR_DOC_NO"].ToString();

                        // Old values come from the snapshot taken on load, matched by TASK_ID; a
                        // row with no task ID or no match keeps empty old values and is treated as
                        // a first assignment.
                        if (oDsItemsOrginal != null && oDsItemsOrginal.Tables.Count > 0 && oDsItemsOrginal.Tables[0].Rows.Count > 0)
                        {
                            if (oDestinationRow["TASK_ID"].ToString().Trim().Length > 0)
                            {
                                iTaskID = Convert.ToInt32(oDestinationRow["TASK_ID"].ToString());
                                DataRow[] orows = oDsItemsOrginal.Tables[0].Select("TASK_ID=" + Convert.ToInt32(oDestinationRow["TASK_ID"].ToString()).ToString());
                                if (orows.Length > 0)
                                {
                                    sOldVal = orows[0]["DOC_NO"].ToString();
                                    sOldClientVal = orows[0]["CLIENT_DOC_NO"].ToString();
                                    sOldVendorVal = orows[0]["VENDOR_DOC_NO"].ToString();
                                }
                            }
                        }
                        // get Doc generated No.
                        if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                        {
                            // A match on GENERATED_NO means the new DOC_NO came from the generator
                            // dialog; no match leaves sNewDocgenVal empty and sends the row to the
                            // manual branch further down.
                            if (sNewVal.Trim().Length > 0)
                            {
                                DataRow[] oTRows = oDsUpdateFlag.Tables[1].Select("GENERATED_NO='" + oTools.CompileSQL(sNewVal) + "'");
                                if (oTRows.Length > 0)
                                {
                                    sNewDocgenVal = oTRows[0]["GENERATED_NO"].ToString();
                                }
                            }
                        }
                        //C Documents
                        if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                        {
                            if (sNewClientVal.Trim().Length > 0)
                            {
                                // Same lookup as for DOC_NO, in the client records against
                                // CLIENT_DOC_NO.
                                DataRow[] oTRows = oDsClientUpdateFlag.Tables[1].Select("GENERATED_NO='" + oTools.CompileSQL(sNewClientVal) + "'");
                                if (oTRows.Length > 0)
                                {
                                    sNewClientDocgenVal = oTRows[0]["GENERATED_NO"].ToString();
                                }
                            }
                        }
                        //V Documents
                        if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                        {
                            if (sNewVendorVal.Trim().Length > 0)
                            {
                                // Same lookup as for DOC_NO, in the vendor records against
                                // VENDOR_DOC_NO.
                                DataRow[] oTRows = oDsVenderUpdateFlag.Tables[1].Select("GENERATED_NO='" + oTools.CompileSQL(sNewVendorVal) + "'");
                                if (oTRows.Length > 0)
                                {
                                    sNewVendorDocgenVal = oTRows[0]["GENERATED_NO"].ToString();
                                }
                            }
                        }

                        // Generated branch: the number came from the generator; the else branch
                        // covers numbers typed by hand.
                        if (sNewDocgenVal.Trim().Length > 0)
                        {

                            if (sNewDocgenVal.Trim().Equals(sNewVal.Trim()))
                            {
                                /////CG_GENERATED_NUMBERS
                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 0 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    DataSet odsTempUpdateFlag = new DataSet();
                                    // Clone copies the schema only, so the temporary dataset ends
                                    // up holding just this row's records.
                                    odsTempUpdateFlag = oDsUpdateFlag.Clone();

                                    // GENERATED_NO_ID is filled by NumberGeneration; its default 0
                                    // from load is also non-empty, so such a row looks up ID 0.
                                    if (oDestinationRow["GENERATED_NO_ID"].ToString().Trim().Length > 0)
                                    {
                                        // Only the Tables[0] records with this row's ID are passed
                                        // on, so Update_Status works on this one number's records.
                                        DataRow[] oTRows = oDsUpdateFlag.Tables[0].Select("ID=" + Convert.ToInt32(oDestinationRow["GENERATED_NO_ID"].ToString()).ToString());
                                        if (oTRows.Length > 0)
                                        {
                                            foreach (DataRow oRow in oTRows)
                                            {
                                                odsTempUpdateFlag.Tables[0].ImportRow(oRow);
                                            }
                                            odsTempUpdateFlag.AcceptChanges();
                                        }
                                        if (odsTempUpdateFlag != null && odsTempUpdateFlag.Tables.Count > 0 && odsTempUpdateFlag.Tables[0].Rows.Count > 0)
                                        {
                                            iRetVal = objGenerator.Update_Status(odsTempUpdateFlag);
                                        }

                                    }
                                }
                                /////CG_GENERATED_SUBOBJECT
                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1
                                    && oDsUpdateFlag.Tables[1].Columns.Contains("GENERATED_NO"))
                                {
                                    DataTable tempData = new DataTable();
                                    // Setting RowFilter on the shared table's DefaultView replaces
                                    // the filter from the previous row, and ToTable copies just
                                    // the matching rows.
                                    oDsUpdateFlag.Tables[1].DefaultView.RowFilter = " GENERATED_NO='" + oTools.CompileSQL(sNewDocgenVal) + "'";
                                    tempData = oDsUpdateFlag.Tables[1].DefaultView.ToTable();
                                    if (tempData != null && tempData.Rows.Count > 0)
                                    {
                                        if (tempData.Rows[0]["TEMPLATE_ID"].ToString().Length > 0)
                                        {
                                            // When the record carries a template ID, the generated
                                            // number is linked to this task as a TASK object; a
                                            // failure is only logged.
                                            if (objGenerator.Update_ObjectInfo(Convert.ToInt32(tempData.Rows[0]["TEMPLATE_ID"].ToString()), sNewDocgenVal, iTaskID, Shared.NucleusEnumerators.Nucleus_Objects.TASK)
                                                != CConstants.PROCESS_COMPLETED)
                                            {
                                                try
                                                {
                                                    oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", 
                                                                     "Update Status", this.Name, "Document");
                                                }
                                                catch
                                                { }
                                            }
                                        }
                                    }
                                }
                                // mark deleted the number
                                if (sOldVal.Trim().Length > 0 && !sOldVal.Trim().Equals(sNewVal.Trim()))
                                {
                                    // The task held a different number on load, so that old number
                                    // is marked deleted; e.g. old "A-0", new "A-1" releases "A-0".
                                    if (oPGNumGen.MarkDeletedNumbers(sOldVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                        }
                                        catch (Exception)
                                        { }

                                    }
                                }
                            }
                            else
                            {
                                // Reached when the generator value matched but differs from DOC_NO
                                // after trimming; the old number is still released when it differs
                                // from the new one.
                                if (sOldVal.Length > 0 && !sOldVal.Trim().Equals(sNewVal.Trim()))
                                {
                                    // mark deleted the number
                                    if (oPGNumGen.MarkDeletedNumbers(sOldVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                        }
                                        catch (Exception)
                                        { }

                                    }
                                }
                            }

                            /////Mark Used Numbers
                            if (sNewDocgenVal.Length > 0 && sNewVal.Trim().Length > 0 && !sNewDocgenVal.Equals(sNewVal.Trim()))
                            {
                                // Marks the new number used for this task only when the found
                                // generator value is non-empty and differs from the trimmed
                                // DOC_NO.
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }
                        else
                        {

                            // Manual branch, old and new both set and different: e.g. old "A-0",
                            // new "A-5" marks "A-5" used for the task and then "A-0" deleted;
                            // equal values change nothing.
                            if (sNewVal.Trim().Length > 0 && sOldVal.Length > 0 && !sOldVal.Trim().Equals(sNewVal.Trim()))
                            {
                                /////Mark Used Numbers
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }
                                // mark deleted the number
                                if (oPGNumGen.MarkDeletedNumbers(sOldVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }

                                }
                            }
                            else if (sNewVal.Trim().Length > 0 && sOldVal.Length == 0)
                            {
                                /////Mark Used Numbers
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }

                            }
                            else if (sNewVal.Length == 0 && sOldVal.Length > 0)
                            {
                                // mark deleted the number
                                if (oPGNumGen.MarkDeletedNumbers(sOldVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }
                        //C Documents                     
                        if (sNewClientDocgenVal.Trim().Length > 0)
                        {

                            // Same steps as for DOC_NO, using the client records,
                            // CLIENT_GENERATED_NO_ID and the old client number from the snapshot.
                            if (sNewClientDocgenVal.Trim().Equals(sNewClientVal.Trim()))
                            {
                                /////CG_GENERATED_NUMBERS
                                if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 0 && oDsClientUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    DataSet odsTempUpdateFlag = new DataSet();
                                    odsTempUpdateFlag = oDsClientUpdateFlag.Clone();

                                    if (oDestinationRow["CLIENT_GENERATED_NO_ID"].ToString().Trim().Length > 0)
                                    {
                                        // CLIENT_GENERATED_NO_ID was set by NumberGeneration from
                                        // the client records' Tables[1] ID.
                                        DataRow[] oTRows = oDsClientUpdateFlag.Tables[0].Select("ID=" + Convert.ToInt32(oDestinationRow["CLIENT_GENERATED_NO_ID"].ToString()).ToString());
                                        if (oTRows.Length > 0)
                                        {
                                            foreach (DataRow oRow in oTRows)
                                            {
                                                odsTempUpdateFlag.Tables[0].ImportRow(oRow);
                                            }
                                            odsTempUpdateFlag.AcceptChanges();
                                        }
                                        if (odsTempUpdateFlag != null && odsTempUpdateFlag.Tables.Count > 0 && odsTempUpdateFlag.Tables[0].Rows.Count > 0)
                                        {
                                            iRetVal = objGenerator.Update_Status(odsTempUpdateFlag);
                                        }

                                    }
                                }

                                /////CG_GENERATED_SUBOBJECT
                                if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1
                                    && oDsClientUpdateFlag.Tables[1].Columns.Contains("GENERATED_NO"))
                                {
                                    DataTable tempData = new DataTable();
                                    oDsClientUpdateFlag.Tables[1].DefaultView.RowFilter = "GENERATED_NO='" + oTools.CompileSQL(sNewClientDocgenVal) + "'";
                                    tempData = oDsClientUpdateFlag.Tables[1].DefaultView.ToTable();
                                    if (tempData != null && tempData.Rows.Count > 0)
                                    {
                                        if (tempData.Rows[0]["TEMPLATE_ID"].ToString().Length > 0)
                                        {
                                            // Links the generated client number to the task
                                            // through its template, as for DOC_NO; a failure is
                                            // only logged.
                                            if (objGenerator.Update_ObjectInfo(Convert.ToInt32(tempData.Rows[0]["TEMPLATE_ID"].ToString()), sNewClientDocgenVal, iTaskID, Shared.NucleusEnumerators.Nucleus_Objects.TASK)
                                                != CConstants.PROCESS_COMPLETED)
                                            {
                                                try
                                                {
                                                    oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", 
                                                                    "Update Status", this.Name, "Document");
                                                }
                                                catch
                                                { }
                                            }
                                        }
                                    }
                                }
                                // mark deleted the number
                                if (sOldClientVal.Trim().Length > 0 && !sOldClientVal.Trim().Equals(sNewClientVal.Trim()))
                                {
                                    // Releases the client number the task had on load when it was
                                    // replaced by a generated one.
                                    if (oPGNumGen.MarkDeletedNumbers(sOldClientVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                        }
                                        catch (Exception)
                                        { }

                                    }
                                }
                            }
                            else
                            {
                                if (sOldClientVal.Length > 0 && !sOldClientVal.Trim().Equals(sNewClientVal.Trim()))
                                {
                                    // mark deleted the number
                                    if (oPGNumGen.MarkDeletedNumbers(sOldClientVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                        }
                                        catch (Exception)
                                        { }
                                    }
                                }


                            }
                            /////Mark Used Numbers
                            if (sNewClientDocgenVal.Length > 0 && sNewClientVal.Trim().Length > 0 && !sNewClientDocgenVal.Equals(sNewClientVal.Trim()))
                            {
                                // Marks the new client number used only when the generator value
                                // differs from the trimmed client number.
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewClientVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }
                        else
                        {

                            // Manual client numbers follow the same cases as DOC_NO: changed marks
                            // new used and old deleted, new only marks used, cleared marks old
                            // deleted.
                            if (sNewClientVal.Trim().Length > 0 && sOldClientVal.Length > 0 && !sOldClientVal.Trim().Equals(sNewClientVal.Trim()))
                            {
                                /////Mark Used Numbers
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewClientVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }
                                // mark deleted the number
                                if (oPGNumGen.MarkDeletedNumbers(sOldClientVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }

                                }
                            }
                            else if (sNewClientVal.Trim().Length > 0 && sOldClientVal.Length == 0)
                            {
                                /////Mark Used Numbers
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewClientVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }

                            }
                            else if (sNewClientVal.Length == 0 && sOldClientVal.Length > 0)
                            {
                                // mark deleted the number
                                if (oPGNumGen.MarkDeletedNumbers(sOldClientVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }

                        //V Documents                      
                        if (sNewVendorDocgenVal.Trim().Length > 0)
                        {

                            // Same steps again for vendor numbers, against the vendor records and
                            // VENDOR_GENERATED_NO_ID.
                            if (sNewVendorDocgenVal.Trim().Equals(sNewVendorVal.Trim()))
                            {
                                /////CG_GENERATED_NUMBERS
                                if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 0 && oDsVenderUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    DataSet odsTempUpdateFlag = new DataSet();
                                    odsTempUpdateFlag = oDsVenderUpdateFlag.Clone();

                                    if (oDestinationRow["VENDOR_GENERATED_NO_ID"].ToString().Trim().Length > 0)
                                    {
                                        DataRow[] oTRows = oDsVenderUpdateFlag.Tables[0].Select("ID=" + Convert.ToInt32(oDestinationRow["VENDOR_GENERATED_NO_ID"].ToString()).ToString());
                                        if (oTRows.Length > 0)
                                        {
                                            foreach (DataRow oRow in oTRows)
                                            {
                                                odsTempUpdateFlag.Tables[0].ImportRow(oRow);
                                            }
                                            odsTempUpdateFlag.AcceptChanges();
                                        }
                                        if (odsTempUpdateFlag != null && odsTempUpdateFlag.Tables.Count > 0 && odsTempUpdateFlag.Tables[0].Rows.Count > 0)
                                        {
                                            iRetVal = objGenerator.Update_Status(odsTempUpdateFlag);
                                        }

                                    }
                                }
                                /////CG_GENERATED_SUBOBJECT
                                if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1
                                    && oDsVenderUpdateFlag.Tables[1].Columns.Contains("GENERATED_NO"))
                                {
                                    DataTable tempData = new DataTable();
                                    oDsVenderUpdateFlag.Tables[1].DefaultView.RowFilter = "GENERATED_NO='" + oTools.CompileSQL(sNewVendorDocgenVal) + "'";
                                    tempData = oDsVenderUpdateFlag.Tables[1].DefaultView.ToTable();
                                    if (tempData != null && tempData.Rows.Count > 0)
                                    {
                                        if (tempData.Rows[0]["TEMPLATE_ID"].ToString().Length > 0)
                                        {
                                            // Links the generated vendor number to the task
                                            // through its template; a failure is only logged.
                                            if (objGenerator.Update_ObjectInfo(Convert.ToInt32(tempData.Rows[0]["TEMPLATE_ID"].ToString()), sNewVendorDocgenVal, iTaskID, Shared.NucleusEnumerators.Nucleus_Objects.TASK)
                                                != CConstants.PROCESS_COMPLETED)
                                            {
                                                try
                                                {
                                                    oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", "Update Status", this.Name, "Document");
                                                }
                                                catch
                                                { }
                                            }
                                        }
                                    }
                                }
                                // mark deleted the number
                                if (sOldVendorVal.Trim().Length > 0 && !sOldVendorVal.Trim().Equals(sNewVendorVal.Trim()))
                                {
                                    // Releases the vendor number held on load when a different
                                    // generated number replaced it.
                                    if (oPGNumGen.MarkDeletedNumbers(sOldVendorVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                        }
                                        catch (Exception)
                                        { }

                                    }
                                }
                            }
                            else
                            {
                                if (sOldVendorVal.Length > 0 && !sOldVendorVal.Trim().Equals(sNewVendorVal.Trim()))
                                {
                                    // mark deleted the number
                                    if (oPGNumGen.MarkDeletedNumbers(sOldVendorVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                    {
                                        try
                                        {
                                            oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                        }
                                        catch (Exception)
                                        { }

                                    }
                                }
                            }


                            /////Mark Used Numbers
                            if (sNewVendorDocgenVal.Length > 0 && sNewVendorVal.Trim().Length > 0 && !sNewVendorDocgenVal.Equals(sNewVendorVal.Trim()))
                            {
                                // Marks the new vendor number used only when the generator value
                                // differs from the trimmed vendor number.
                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewVendorVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                        }
                        else
                        {

                            // Manual vendor numbers follow the same three cases as DOC_NO and
                            // client numbers.
                            if (sNewVendorVal.Trim().Length > 0 && sOldVendorVal.Length > 0 && !sOldVendorVal.Trim().Equals(sNewVendorVal.Trim()))
                            {
                                /////Mark Used Numbers

                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewVendorVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }

                                // mark deleted the number
                                if (oPGNumGen.MarkDeletedNumbers(sOldVendorVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }

                                }
                            }
                            else if (sNewVendorVal.Trim().Length > 0 && sOldVendorVal.Length == 0)
                            {
                                /////Mark Used Numbers

                                if (oPGNumGen.UpdateNumberGenerationStatus(sNewVendorVal.Trim(), 0, iTaskID, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }
                                }



                            }
                            else if (sNewVendorVal.Length == 0 && sOldVendorVal.Length > 0)
                            {
                                // mark deleted the number
                                if (oPGNumGen.MarkDeletedNumbers(sOldVendorVal, 0, ref rsErr) != (Shared.NucleusEnumerators.ReturnCode_Nucleus)CConstants.PROCESS_COMPLETED)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(rsErr, rsErr, "Update Status", this.Name, "frmBulknumberingOptions");

                                    }
                                    catch (Exception)
                                    { }

                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                try
                {
                    // An exception here ends the whole loop, so rows after the failing one are not
                    // reconciled; it is logged but not shown.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Update Status", this.Name, " Document");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Gets the Selected Rwos
        /// </summary>
        /// <param name="rods"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int GetSelectedRows(ref DataSet rods, ref string rsErr)
        {
            // Returns 1 with one table of copies of the selected rows in rods, or -1 with the
            // message in rsErr.
            int iRetVal = -1;
            int[] arrSelRows = new int[100];
            DataTable odtTable = new DataTable();
            try
            {
                // Remove all tables
                for (int iTableIndex = rods.Tables.Count, iCntr = 0; iCntr < iTableIndex; iCntr++)
                {
                    rods.Tables.Remove(rods.Tables[iCntr].TableName);
                }
                rods.AcceptChanges();

                // The size-100 array created above is replaced by the handle array the grid
                // returns.
                arrSelRows = (grdItems.FocusedView as ColumnView).GetSelectedRows();
                // Nothing selected throws with message M_2159, which the catch turns into -1;
                // NumberGeneration then shows its own message.
                if (arrSelRows.Length == 0)
                    throw new Exception(MsgManager.GetMessage("M_2159"));

                if (arrSelRows.Length > 0)
                {
                    // ToTable on the bound view gives a table with the grid's full schema, emptied
                    // here so only selected rows are imported.
                    odtTable = ((DataView)grdItems.FocusedView.DataSource).ToTable();
                    odtTable.Rows.Clear();
                    int iTemp = 0;
                    // take the given task_ids into filter
                    // task_id is put in grdTaskId
                    for (int iCntr = 0; iCntr < arrSelRows.Length; iCntr++)
                    {
                        // Negative handles are skipped: the grid is grouped by genealogy, and
                        // selected group rows have negative handles with no data row behind them.
                        if (int.TryParse(arrSelRows[iCntr].ToString(), out iTemp) && iTemp >= 0)
                        {
                            odtTable.ImportRow((((DevExpress.XtraGrid.Views.Grid.GridView)grdItems.FocusedView) as ColumnView).GetDataRow(arrSelRows[iCntr]));
                        }
                    }
                    foreach (DataRow oTRow in odtTable.Rows)
                    {
                        // The change flags are reset on the copies only; the grid rows keep their
                        // values until the merge in NumberGeneration.
                        oTRow["VALUE_CHANGED"] = 0;
                        oTRow["CLIENT_VALUE_CHANGED"] = 0;
                        oTRow["VENDER_VALUE_CHANGED"] = 0;
                    }
                    // The copied table is what the generator dialog receives and what
                    // NumberGeneration later merges back by SRLNO.
                    rods.Tables.Add(odtTable);
                }
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                rsErr = exp.Message;
            }
            return iRetVal;
        }
        /// <summary>
        /// Generation of Numbers
        /// </summary>
        private void NumberGeneration(int iNumberfor)
        {
            // Copies the selected rows, lets the generator dialog assign numbers to them, folds
            // its three record sets into the form fields, merges the rows back into the grid, sets
            // the *_GENERATED_NO_ID links and then runs the update without the final confirmation.
            DataSet odsTasks = new DataSet();
            int iRetVal = -1;
            string sErr = string.Empty;
            DataSet odsTempUpdateTable1 = new DataSet();
            DataSet odsTempUpdateTable2 = new DataSet();
            DataSet odsTempUpdateTable3 = new DataSet();
            try
            {
                // A -1 result, including an empty selection, shows M_2158 and stops before the
                // dialog opens.
                iRetVal = GetSelectedRows(ref odsTasks, ref sErr);
                if (iRetVal < 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2158"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (odsTasks.Tables[0].Rows.Count > 0)
                {
                    frmDocumentNumberGeneration frmPopUp = new frmDocumentNumberGeneration(ref oTools, ref odsTasks);
                    frmPopUp.StartPosition = FormStartPosition.CenterScreen;
                    // The number kind comes from the nav link: 0 for the document number, 1 for
                    // the client number, 2 for the vendor number.
                    frmPopUp.iTabOrderforTask = iNumberfor;
                    frmPopUp.bHasProjectType = bHasProjectType;
                    frmPopUp.bFromProjectType = bFromProjTask;
                    frmPopUp.iTaskOptions = 1;
                    frmPopUp.cacheOptions = true;
                    // ShowDialog blocks until the dialog closes, so its record sets are read only
                    // after the user is done with it.
                    frmPopUp.ShowDialog();
                   
                    odsTempUpdateTable1 = frmPopUp.DsUpdateFlag;
                    odsTempUpdateTable2 = frmPopUp.DsClientUpdateFlag;
                    odsTempUpdateTable3 = frmPopUp.DsVenderUpdateFlag;

                    try
                    {
                        Int32? iNextID = null;
                        // First run: the dialog's records are copied in whole; later runs go
                        // through the renumbering below so new IDs follow the existing ones.
                        if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                        {
                            oDsUpdateFlag = odsTempUpdateTable1.Copy();
                        }
                        else
                        {
                            if (odsTempUpdateTable1 != null && odsTempUpdateTable1.Tables.Count > 0 && odsTempUpdateTable1.Tables[0].Rows.Count > 0)
                            {
                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 0 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    // Worked example: 3 existing rows whose last ID is 5 give
                                    // iSlNo 3-1+2 = 4 and iID 6, so new rows get ID 6 with SLNO 4,
                                    // 5 and so on.
                                    int iSlNo = oDsUpdateFlag.Tables[0].Rows.Count;
                                    int iID = 0;
                                    iSlNo--;
                                    if (oDsUpdateFlag.Tables[0].Rows[iSlNo]["ID"].ToString().Length > 0)
                                    {
                                        iID = Convert.ToInt32(oDsUpdateFlag.Tables[0].Rows[iSlNo]["ID"].ToString());
                                    }
                                    iSlNo = iSlNo + 2;
                                    iID = iID + 1;
                                    // Kept so that the Tables[2] records below get the same IDs as
                                    // the Tables[0] records of the same number.
                                    iNextID = iID;

                                    // Each Tables[1] row picks the Tables[0] rows with its
                                    // original ID, and those rows are imported under the next free
                                    // ID.
                                    if (odsTempUpdateTable1.Tables.Count > 1 && odsTempUpdateTable1.Tables[1].Rows.Count > 0)
                                    {
                                        foreach (DataRow oRow in odsTempUpdateTable1.Tables[1].Rows)
                                        {
                                            if (oRow["ID"].ToString().Length > 0)
                                            {
                                                DataRow[] oTrows = odsTempUpdateTable1.Tables[0].Select("ID=" + Convert.ToInt32(oRow["ID"].ToString()).ToString());
                                                if (oTrows.Length > 0)
                                                {
                                                    DataTable oTable = new DataTable();

                                                    oTable = odsTempUpdateTable1.Tables[0].Clone();
                                                    foreach (DataRow oTrow in oTrows)
                                                    {
                                                        oTable.ImportRow(oTrow);
                                                    }
                                                    foreach (DataRow oTRow in oTable.Rows)
                                                    {
                                                        oTRow["ID"] = iID;
                                                        oTRow["SLNO"] = iSlNo;
                                                        oDsUpdateFlag.Tables[0].ImportRow(oTRow);
                                                        iSlNo++;
                                                    }
                                                }
                                            }
                                            // iID moves on for every Tables[1] row, matched or
                                            // not, so the Nth number always gets the Nth new ID.
                                            iID++;
                                        }
                                    }
                                }
                            }
                            if (odsTempUpdateTable1 != null && odsTempUpdateTable1.Tables.Count > 1 && odsTempUpdateTable1.Tables[1].Rows.Count > 0)
                            {
                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                {
                                    // Tables[1] rows are renumbered from the existing count plus
                                    // one, e.g. 4 existing rows give the new rows IDs 5, 6 and so
                                    // on.
                                    int iID = oDsUpdateFlag.Tables[1].Rows.Count + 1;
                                    // Only the five columns read elsewhere are copied, so
                                    // ImportRow brings over just these values.
                                    DataTable ODTable2 = new DataTable();
                                    ODTable2.Columns.Add("ID", typeof(int));
                                    ODTable2.Columns.Add("PROJECT_ID", typeof(int));
                                    ODTable2.Columns.Add("TEMPLATE_ID", typeof(int));
                                    ODTable2.Columns.Add("GENERATED_NO", typeof(string));
                                    ODTable2.Columns.Add("ASSIGNED", typeof(int));
                                    foreach (DataRow oDestinationRow in odsTempUpdateTable1.Tables[1].Rows)
                                    {
                                        DataRow oRow = ODTable2.NewRow();
                                        oRow["ID"] = oDestinationRow["ID"];
                                        oRow["PROJECT_ID"] = oDestinationRow["PROJECT_ID"];
                                        oRow["TEMPLATE_ID"] = oDestinationRow["TEMPLATE_ID"];
                                        oRow["GENERATED_NO"] = oDestinationRow["GENERATED_NO"];
                                        oRow["ASSIGNED"] = oDestinationRow["ASSIGNED"];
                                        ODTable2.Rows.Add(oRow);
                                    }
                                    ODTable2.AcceptChanges();
                                    if (ODTable2 != null && ODTable2.Rows.Count > 0)
                                    {
                                        foreach (DataRow oTRow in ODTable2.Rows)
                                        {
                                            oTRow["ID"] = iID;
                                            oDsUpdateFlag.Tables[1].ImportRow(oTRow);
                                            iID++;
                                        }
                                    }
                                    oDsUpdateFlag.AcceptChanges();
                                }
                            }
                            if (odsTempUpdateTable1 != null && odsTempUpdateTable1.Tables.Count > 2 && odsTempUpdateTable1.Tables[2].Rows.Count > 0)
                            {
                                if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 2 && oDsUpdateFlag.Tables[2].Rows.Count > 0)
                                {
                                    // The third table (ID, SLNO, QUERY) is appended by the same
                                    // rule as Tables[0], under the IDs that Tables[0] took, and SLNO
                                    // continues from the row count plus one.
                                    int iSlNo = oDsUpdateFlag.Tables[2].Rows.Count;
                                    int iID = 0;
                                    iSlNo--;
                                    if (oDsUpdateFlag.Tables[2].Rows[iSlNo]["ID"].ToString().Length > 0)
                                    {
                                        iID = Convert.ToInt32(oDsUpdateFlag.Tables[2].Rows[iSlNo]["ID"].ToString());
                                    }
                                    iSlNo = iSlNo + 2;
                                    iID = iID + 1;
                                    // E.g. Tables[0] continued at ID 6 while Tables[2] last held
                                    // ID 3: the Tables[2] rows still start at 6.
                                    if (iNextID.HasValue) iID = iNextID.Value;

                                    if (odsTempUpdateTable1.Tables.Count > 1 && odsTempUpdateTable1.Tables[1].Rows.Count > 0)
                                    {
                                        foreach (DataRow oRow in odsTempUpdateTable1.Tables[1].Rows)
                                        {
                                            if (oRow["ID"].ToString().Length > 0)
                                            {
                                                DataRow[] oTrows = odsTempUpdateTable1.Tables[2].Select("ID=" + Convert.ToInt32(oRow["ID"].ToString()).ToString());
                                                if (oTrows.Length > 0)
                                                {
                                                    DataTable oTable = new DataTable();

                                                    oTable.Columns.Add("ID", typeof(int));
                                                    oTable.Columns.Add("SLNO", typeof(int));
                                                    oTable.Columns.Add("QUERY", typeof(string));

                                                    foreach (DataRow oTmpRow in oTrows)
                                                    {
                                                        DataRow oTRow = oTable.NewRow();
                                                        oTRow["ID"] = oTmpRow["ID"];
                                                        oTRow["SLNO"] = oTmpRow["SLNO"];
                                                        oTRow["QUERY"] = oTmpRow["QUERY"];
                                                        oTable.Rows.Add(oTRow);
                                                    }

                                                    oTable.AcceptChanges();

                                                    foreach (DataRow oTRow in oTable.Rows)
                                                    {
                                                        oTRow["ID"] = iID;
                                                        oTRow["SLNO"] = iSlNo;
                                                        oDsUpdateFlag.Tables[2].ImportRow(oTRow);
                                                        iSlNo++;
                                                    }
                                                }
                                            }
                                            iID++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Client records are merged by the same rules as the document records; an
                    // exception in any of these blocks is swallowed, so the next block still runs.
                    try
                    {
                        Int32? iNextID = null;
                        if (oDsClientUpdateFlag == null || oDsClientUpdateFlag.Tables.Count == 0)
                        {
                            oDsClientUpdateFlag = odsTempUpdateTable2.Copy();
                        }
                        else
                        {
                            if (odsTempUpdateTable2 != null && odsTempUpdateTable2.Tables.Count > 0 && odsTempUpdateTable2.Tables[0].Rows.Count > 0)
                            {
                                if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 0 && oDsClientUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    // Same continuation as for the document records: the last ID
                                    // plus one and the row count plus one start the new client
                                    // rows.
                                    int iSlNo = oDsClientUpdateFlag.Tables[0].Rows.Count;
                                    int iID = 0;
                                    iSlNo--;
                                    if (oDsClientUpdateFlag.Tables[0].Rows[iSlNo]["ID"].ToString().Length > 0)
                                    {
                                        iID = Convert.ToInt32(oDsClientUpdateFlag.Tables[0].Rows[iSlNo]["ID"].ToString());
                                    }
                                    iSlNo = iSlNo + 2;
                                    iID = iID + 1;
                                    iNextID = iID;

                                    if (odsTempUpdateTable2.Tables.Count > 1 && odsTempUpdateTable2.Tables[1].Rows.Count > 0)
                                    {
                                        foreach (DataRow oRow in odsTempUpdateTable2.Tables[1].Rows)
                                        {
                                            if (oRow["ID"].ToString().Length > 0)
                                            {
                                                DataRow[] oTrows = odsTempUpdateTable2.Tables[0].Select("ID=" + Convert.ToInt32(oRow["ID"].ToString()).ToString());
                                                if (oTrows.Length > 0)
                                                {
                                                    DataTable oTable = new DataTable();

                                                    oTable = odsTempUpdateTable2.Tables[0].Clone();
                                                    foreach (DataRow oTrow in oTrows)
                                                    {
                                                        oTable.ImportRow(oTrow);
                                                    }
                                                    foreach (DataRow oTRow in oTable.Rows)
                                                    {
                                                        oTRow["ID"] = iID;
                                                        oTRow["SLNO"] = iSlNo;
                                                        oDsClientUpdateFlag.Tables[0].ImportRow(oTRow);
                                                        iSlNo++;
                                                    }
                                                }
                                            }
                                            iID++;
                                        }
                                    }
                                }
                            }
                            if (odsTempUpdateTable2 != null && odsTempUpdateTable2.Tables.Count > 1 && odsTempUpdateTable2.Tables[1].Rows.Count > 0)
                            {
                                if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                {
                                    // Client Tables[1] rows are renumbered from their existing
                                    // count plus one.
                                    int iID = oDsClientUpdateFlag.Tables[1].Rows.Count + 1;
                                    DataTable ODTable2 = new DataTable();
                                    ODTable2.Columns.Add("ID", typeof(int));
                                    ODTable2.Columns.Add("PROJECT_ID", typeof(int));
                                    ODTable2.Columns.Add("TEMPLATE_ID", typeof(int));
                                    ODTable2.Columns.Add("GENERATED_NO", typeof(string));
                                    ODTable2.Columns.Add("ASSIGNED", typeof(int));
                                    foreach (DataRow oDestinationRow in odsTempUpdateTable2.Tables[1].Rows)
                                    {
                                        DataRow oRow = ODTable2.NewRow();
                                        oRow["ID"] = oDestinationRow["ID"];
                                        oRow["PROJECT_ID"] = oDestinationRow["PROJECT_ID"];
                                        oRow["TEMPLATE_ID"] = oDestinationRow["TEMPLATE_ID"];
                                        oRow["GENERATED_NO"] = oDestinationRow["GENERATED_NO"];
                                        oRow["ASSIGNED"] = oDestinationRow["ASSIGNED"];
                                        ODTable2.Rows.Add(oRow);
                                    }
                                    ODTable2.AcceptChanges();

                                    if (ODTable2 != null && ODTable2.Rows.Count > 0)
                                    {
                                        foreach (DataRow oTRow in ODTable2.Rows)
                                        {
                                            oTRow["ID"] = iID;
                                            oDsClientUpdateFlag.Tables[1].ImportRow(oTRow);
                                            iID++;
                                        }
                                    }
                                    oDsClientUpdateFlag.AcceptChanges();
                                }
                            }
                            if (odsTempUpdateTable2 != null && odsTempUpdateTable2.Tables.Count > 2 && odsTempUpdateTable2.Tables[2].Rows.Count > 0)
                            {
                                if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 2 && oDsClientUpdateFlag.Tables[2].Rows.Count > 0)
                                {
                                    // The client Tables[2] rows follow the same continuation and
                                    // take iNextID from the client Tables[0] step when it was set.
                                    int iSlNo = oDsClientUpdateFlag.Tables[2].Rows.Count;
                                    int iID = 0;
                                    iSlNo--;
                                    if (oDsClientUpdateFlag.Tables[2].Rows[iSlNo]["ID"].ToString().Length > 0)
                                    {
                                        iID = Convert.ToInt32(oDsClientUpdateFlag.Tables[2].Rows[iSlNo]["ID"].ToString());
                                    }
                                    iSlNo = iSlNo + 2;
                                    iID = iID + 1;
                                    if (iNextID.HasValue) iID = iNextID.Value;

                                    if (odsTempUpdateTable2.Tables.Count > 1 && odsTempUpdateTable2.Tables[1].Rows.Count > 0)
                                    {
                                        foreach (DataRow oRow in odsTempUpdateTable2.Tables[1].Rows)
                                        {
                                            DataRow[] oTrows = odsTempUpdateTable2.Tables[2].Select("ID=" + Convert.ToInt32(oRow["ID"].ToString()).ToString());
                                            if (oTrows.Length > 0)
                                            {
                                                DataTable oTable = new DataTable();

                                                oTable.Columns.Add("ID", typeof(int));
                                                oTable.Columns.Add("SLNO", typeof(int));
                                                oTable.Columns.Add("QUERY", typeof(string));

                                                foreach (DataRow oTmpRow in oTrows)
                                                {
                                                    DataRow oTRow = oTable.NewRow();
                                                    oTRow["ID"] = oTmpRow["ID"];
                                                    oTRow["SLNO"] = oTmpRow["SLNO"];
                                                    oTRow["QUERY"] = oTmpRow["QUERY"];
                                                    oTable.Rows.Add(oTRow);
                                                }

                                                oTable.AcceptChanges();

                                                foreach (DataRow oTRow in oTable.Rows)
                                                {
                                                    oTRow["ID"] = iID;
                                                    oTRow["SLNO"] = iSlNo;
                                                    oDsClientUpdateFlag.Tables[2].ImportRow(oTRow);
                                                    iSlNo++;
                                                }
                                            }
                                            iID++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Vendor records follow the same merge rules as the document and client
                        // records.
                        Int32? iNextID = null;
                        if (oDsVenderUpdateFlag == null || oDsVenderUpdateFlag.Tables.Count == 0)
                        {
                            oDsVenderUpdateFlag = odsTempUpdateTable3.Copy();
                        }
                        else
                        {
                            if (odsTempUpdateTable3 != null && odsTempUpdateTable3.Tables.Count > 0 && odsTempUpdateTable3.Tables[0].Rows.Count > 0)
                            {
                                if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 0 && oDsVenderUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    // Continues vendor Tables[0] IDs and SLNO from the last
                                    // existing row, as above.
                                    int iSlNo = oDsVenderUpdateFlag.Tables[0].Rows.Count;
                                    int iID = 0;
                                    iSlNo--;
                                    if (oDsVenderUpdateFlag.Tables[0].Rows[iSlNo]["ID"].ToString().Length > 0)
                                    {
                                        iID = Convert.ToInt32(oDsVenderUpdateFlag.Tables[0].Rows[iSlNo]["ID"].ToString());
                                    }
                                    iSlNo = iSlNo + 2;
                                    iID = iID + 1;
                                    iNextID = iID;

                                    if (odsTempUpdateTable3.Tables.Count > 1 && odsTempUpdateTable3.Tables[1].Rows.Count > 0)
                                    {
                                        foreach (DataRow oRow in odsTempUpdateTable3.Tables[1].Rows)
                                        {
                                            if (oRow["ID"].ToString().Length > 0)
                                            {
                                                DataRow[] oTrows = odsTempUpdateTable3.Tables[0].Select("ID=" + Convert.ToInt32(oRow["ID"].ToString()).ToString());
                                                if (oTrows.Length > 0)
                                                {
                                                    DataTable oTable = new DataTable();

                                                    oTable = odsTempUpdateTable3.Tables[0].Clone();
                                                    foreach (DataRow oTrow in oTrows)
                                                    {
                                                        oTable.ImportRow(oTrow);
                                                    }
                                                    foreach (DataRow oTRow in oTable.Rows)
                                                    {
                                                        oTRow["ID"] = iID;
                                                        oTRow["SLNO"] = iSlNo;
                                                        oDsVenderUpdateFlag.Tables[0].ImportRow(oTRow);
                                                        iSlNo++;
                                                    }
                                                }
                                            }
                                            iID++;
                                        }
                                    }
                                }
                            }
                            if (odsTempUpdateTable3 != null && odsTempUpdateTable3.Tables.Count > 1 && odsTempUpdateTable3.Tables[1].Rows.Count > 0)
                            {
                                if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                {
                                    // Vendor Tables[1] rows are renumbered from their existing
                                    // count plus one.
                                    int iID = oDsVenderUpdateFlag.Tables[1].Rows.Count + 1;
                                    DataTable ODTable2 = new DataTable();
                                    ODTable2.Columns.Add("ID", typeof(int));
                                    ODTable2.Columns.Add("PROJECT_ID", typeof(int));
                                    ODTable2.Columns.Add("TEMPLATE_ID", typeof(int));
                                    ODTable2.Columns.Add("GENERATED_NO", typeof(string));
                                    ODTable2.Columns.Add("ASSIGNED", typeof(int));
                                    foreach (DataRow oDestinationRow in odsTempUpdateTable3.Tables[1].Rows)
                                    {
                                        DataRow oRow = ODTable2.NewRow();
                                        oRow["ID"] = oDestinationRow["ID"];
                                        oRow["PROJECT_ID"] = oDestinationRow["PROJECT_ID"];
                                        oRow["TEMPLATE_ID"] = oDestinationRow["TEMPLATE_ID"];
                                        oRow["GENERATED_NO"] = oDestinationRow["GENERATED_NO"];
                                        oRow["ASSIGNED"] = oDestinationRow["ASSIGNED"];
                                        ODTable2.Rows.Add(oRow);
                                    }
                                    ODTable2.AcceptChanges();
                                    if (ODTable2 != null && ODTable2.Rows.Count > 0)
                                    {
                                        foreach (DataRow oTRow in ODTable2.Rows)
                                        {
                                            oTRow["ID"] = iID;
                                            oDsVenderUpdateFlag.Tables[1].ImportRow(oTRow);
                                            iID++;
                                        }
                                    }
                                    oDsVenderUpdateFlag.AcceptChanges();
                                }
                            }
                            if (odsTempUpdateTable3 != null && odsTempUpdateTable3.Tables.Count > 2 && odsTempUpdateTable3.Tables[2].Rows.Count > 0)
                            {
                                if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 2 && oDsVenderUpdateFlag.Tables[2].Rows.Count > 0)
                                {
                                    // Vendor Tables[2] rows continue from the last row and take
                                    // iNextID when Tables[0] set it.
                                    int iSlNo = oDsVenderUpdateFlag.Tables[2].Rows.Count;
                                    int iID = 0;
                                    iSlNo--;
                                    if (oDsVenderUpdateFlag.Tables[2].Rows[iSlNo]["ID"].ToString().Length > 0)
                                    {
                                        iID = Convert.ToInt32(oDsVenderUpdateFlag.Tables[2].Rows[iSlNo]["ID"].ToString());
                                    }
                                    iSlNo = iSlNo + 2;
                                    iID = iID + 1;
                                    if (iNextID.HasValue) iID = iNextID.Value;

                                    if (odsTempUpdateTable3.Tables.Count > 1 && odsTempUpdateTable3.Tables[1].Rows.Count > 0)
                                    {
                                        foreach (DataRow oRow in odsTempUpdateTable3.Tables[1].Rows)
                                        {
                                            if (oRow["ID"].ToString().Length > 0)
                                            {
                                                DataRow[] oTrows = odsTempUpdateTable3.Tables[2].Select("ID=" + Convert.ToInt32(oRow["ID"].ToString()).ToString());
                                                if (oTrows.Length > 0)
                                                {
                                                    DataTable oTable = new DataTable();

                                                    oTable.Columns.Add("ID", typeof(int));
                                                    oTable.Columns.Add("SLNO", typeof(int));
                                                    oTable.Columns.Add("QUERY", typeof(string));

                                                    foreach (DataRow oTmpRow in oTrows)
                                                    {
                                                        DataRow oTRow = oTable.NewRow();
                                                        oTRow["ID"] = oTmpRow["ID"];
                                                        oTRow["SLNO"] = oTmpRow["SLNO"];
                                                        oTRow["QUERY"] = oTmpRow["QUERY"];
                                                        oTable.Rows.Add(oTRow);
                                                    }

                                                    oTable.AcceptChanges();

                                                    foreach (DataRow oTRow in oTable.Rows)
                                                    {
                                                        oTRow["ID"] = iID;
                                                        oTRow["SLNO"] = iSlNo;
                                                        oDsVenderUpdateFlag.Tables[2].ImportRow(oTRow);
                                                        iSlNo++;
                                                    }
                                                }
                                            }
                                            iID++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // DataTable.Merge matches rows by the SRLNO primary key, so the copies edited
                    // by the dialog overwrite their grid rows instead of being added.
                    if (oDsItems != null && oDsItems.Tables.Count > 0 && oDsItems.Tables[0].Rows.Count > 0)
                    {
                        oDsItems.Merge(odsTasks.Tables[0]);
                    }
                    oDsItems.AcceptChanges();
                    try
                    {
                        if (oDsItems != null && oDsItems.Tables.Count > 0 && oDsItems.Tables[0].Rows.Count > 0)
                        {
                            // GENERATED_NO is set to an empty string on load, so this also selects
                            // rows with no generated number; the trim check below skips those.
                            DataRow[] oRDRow2 = oDsItems.Tables[0].Select("GENERATED_NO IS NOT NULL");
                            if (oRDRow2.Length > 0)
                            {
                                foreach (DataRow oRow in oRDRow2)
                                {
                                    if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                    {
                                        if (oRow["GENERATED_NO"].ToString().Trim().Length > 0)
                                        {
                                            DataRow[] ORows1 = oDsUpdateFlag.Tables[1].Select("GENERATED_NO='" + oTools.CompileSQL(oRow["GENERATED_NO"].ToString()) + "'");
                                            if (ORows1.Length > 0)
                                            {
                                                if (ORows1[0]["ID"].ToString().Trim().Length > 0)
                                                {
                                                    // Stores the record ID of the generated number on
                                                    // the row, which UpdateStatus later uses to pick
                                                    // that number's Tables[0] records.
                                                    oRow["GENERATED_NO_ID"] = Convert.ToInt32(ORows1[0]["ID"].ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            DataRow[] oRDRow3 = oDsItems.Tables[0].Select("CLIENT_GENERATED_NO IS NOT NULL");
                            if (oRDRow3.Length > 0)
                            {
                                foreach (DataRow oRow in oRDRow3)
                                {
                                    if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                    {
                                        if (oRow["CLIENT_GENERATED_NO"].ToString().Trim().Length > 0)
                                        {
                                            DataRow[] ORows1 = oDsClientUpdateFlag.Tables[1].Select("GENERATED_NO='" + oTools.CompileSQL(oRow["CLIENT_GENERATED_NO"].ToString()) + "'");
                                            if (ORows1.Length > 0)
                                            {
                                                if (ORows1[0]["ID"].ToString().Trim().Length > 0)
                                                {
                                                    // Same link for client numbers, taken from the
                                                    // client records' Tables[1].
                                                    oRow["CLIENT_GENERATED_NO_ID"] = Convert.ToInt32(ORows1[0]["ID"].ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            DataRow[] oRDRow4 = oDsItems.Tables[0].Select("VENDOR_GENERATED_NO IS NOT NULL");
                            if (oRDRow4.Length > 0)
                            {
                                foreach (DataRow oRow in oRDRow4)
                                {
                                    if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                    {
                                        if (oRow["VENDOR_GENERATED_NO"].ToString().Trim().Length > 0)
                                        {
                                            DataRow[] ORows1 = oDsVenderUpdateFlag.Tables[1].Select("GENERATED_NO='" + oTools.CompileSQL(oRow["VENDOR_GENERATED_NO"].ToString()) + "'");
                                            if (ORows1.Length > 0)
                                            {
                                                if (ORows1[0]["ID"].ToString().Trim().Length > 0)
                                                {
                                                    // Same link for vendor numbers, taken from the
                                                    // vendor records' Tables[1].
                                                    oRow["VENDOR_GENERATED_NO_ID"] = Convert.ToInt32(ORows1[0]["ID"].ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    oDsItems.AcceptChanges();
                    bShowValidation = true;
                    if (odsTempUpdateTable1 != null || odsTempUpdateTable2 != null || odsTempUpdateTable3 != null)
                    {
                        try
                        {
                            // Cleared so the update that follows asks only when there are
                            // warnings; generating numbers already counts as the user's choice.
                            bShowValidation = false;
                            // Runs the full check and write immediately, so numbers chosen in the
                            // dialog reach the tasks without pressing Validate.
                            UpdateDocuemntNotoTask();
                        }
                        catch (Exception exp)
                        {
                            try
                            {
                                oTools.ErrorLog(exp.ToString(), exp.Message, "btnValidate_Click", this.Name, " Document");
                            }
                            catch
                            { }
                        }
                    }
                    // The dialog has already returned from ShowDialog; Close here only releases
                    // it.
                    frmPopUp.Close();

                }
                else
                {
                    // Reached when the selection produced no data rows, e.g. only group rows were
                    // selected.
                    MessageBox.Show(MsgManager.GetMessage("M_2158"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "NumberGeneration", this.Name, " Document");
                }
                catch { }
                // Any other failure is logged and then reported with M_4277.
                MessageBox.Show(MsgManager.GetMessage("M_4277"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                odsTasks = null;
            }
        }
        /// <summary>
        /// Code to set default value of the culture
        /// </summary>
        private void Localise()
        {
            // Hands the form to CGuiApi.CustomiseUI under the executing assembly's name; the
            // result and any exception are ignored, so the form still opens without the
            // customisation.
            Shared.CGuiApi objCGuiApi = new Shared.CGuiApi();
            Form frmfinal = null;
            string sErr = string.Empty;
            try
            {
                frmfinal = this as Form;
                if (objCGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frmfinal, ref sErr) != 1)
                    return;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Enable/Disable Sheet No data Entry Cell based on Doc No
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int EnableSheetNo(ref string sErr)
        {
            // Returns CConstants.PROCESS_COMPLETED after setting the sheet column's editability
            // from the focused row, or -1 with the message in sErr.
            DataTable oDtable = new DataTable();
            string srtTemp = string.Empty;
            try
            {
                // Copies the focused row into an emptied one-row table with the grid's schema, so
                // DOC_NO can be read by column name.
                oDtable = ((DataView)grdItems.FocusedView.DataSource).ToTable();
                oDtable.Rows.Clear();

                oDtable.ImportRow((grdItems.FocusedView as ColumnView).GetDataRow((grdItems.FocusedView as ColumnView).FocusedRowHandle));
                if (oDtable == null)
                    return -1;

                if (oDtable.Rows.Count > 0)
                {
                    // The sheet column is editable only while the focused row has a document
                    // number, matching the load rule that no sheet number stands without one.
                    if (oDtable.Rows[0]["DOC_NO"].ToString() != string.Empty)
                    {
                        gcSheetNo.OptionsColumn.AllowEdit = true;                      
                    }
                    else
                    {
                        gcSheetNo.OptionsColumn.AllowEdit = false;                      
                    }
                }

                return CConstants.PROCESS_COMPLETED;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Enable Sheet No", this.Name, "Document");
                }
                catch
                { }
                return -1;
            }
            finally
            {
                oDtable = null;
            }
        }
        #endregion

        private void tbnClose_Click(object sender, EventArgs e)
        {

            try
            {

                // Close raises FormClosing, which asks for confirmation while no update has
                // succeeded.
                Close();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "tbnClose_Click", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void frmBulknumberingOption_Load(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {

                // A failed load is logged only; the form still opens with whatever the dataset
                // holds.
                if (GetTaskDetails(ref oDsItems, ref sErr) != CConstants.PROCESS_COMPLETED)
                {
                    try
                    {
                        oTools.ErrorLog(sErr.ToString(), sErr, "frmBulknumberingOption_Load", this.Name, "Document");
                    }
                    catch
                    { }
                }

                
                // UI customisation runs after the data is bound.
                Localise();
                // intialising object 
                Shared.CWEIManager otoolbar = null;
                object oBar = null;
                otoolbar = new Shared.CWEIManager(ref oTools);
                oBar = this as object;

                string strErr = string.Empty;
                // The toolbar manager is set up with the module and form names; a failed result is
                // ignored.
                if (otoolbar.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oBar, ref strErr) != CConstants.PROCESS_COMPLETED)
                {
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "frmBulknumberingOption_Load", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void tbnUpdatetoWrench_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the full check and write but leaves the form open, unlike the Validate
                // button.
                UpdateDocuemntNotoTask();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Numbering Options ", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void gvItems_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                // Compares the column's Name, which the designer sets to "gcSheetNo", so the
                // editable state is refreshed each time focus enters the sheet column.
                if (gvItems.FocusedColumn.Name == "gcSheetNo")
                {
                    iRetVal = EnableSheetNo(ref sErr);

                    if (iRetVal != CConstants.PROCESS_COMPLETED)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "gvItems_FocusedColumnChanged", this.Name, " Document");
                        }
                        catch
                        { }
                    }
                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "gvItems_FocusedColumnChanged", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void gvItems_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                // The focused row may change while the sheet column keeps focus, so editability is
                // refreshed for the new row.
                if (gvItems.FocusedColumn.Name == "gcSheetNo")
                {
                    iRetVal = EnableSheetNo(ref sErr);

                    if (iRetVal != CConstants.PROCESS_COMPLETED)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "gvItems_FocusedRowChanged", this.Name, " Document");
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "gvItems_FocusedRowChanged", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void gvItems_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                // Selection changes can move focus to another row too, so the same refresh runs
                // here.
                if (gvItems.FocusedColumn.Name == "gcSheetNo")
                {
                    iRetVal = EnableSheetNo(ref sErr);

                    if (iRetVal != CConstants.PROCESS_COMPLETED)
                    {
                        try
                        {
                            oTools.ErrorLog(sErr.ToString(), sErr, "gvItems_SelectionChanged", this.Name, " Document");
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "gvItems_SelectionChanged", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void ritxtDocumentNumber_Leave(object sender, EventArgs e)
        {
            DataTable oDtable = new DataTable();
            try
            {
                try
                {
                    // PostEditor pushes the text being edited into the row before it is read; any
                    // failure is ignored so the sheet check below still runs.
                    gvItems.PostEditor();
                    oDsItems.AcceptChanges();
                }
                catch { }
                // A one-row copy of the focused row is used to read and clear values.
                oDtable = ((DataView)grdItems.FocusedView.DataSource).ToTable();
                oDtable.Rows.Clear();

                oDtable.ImportRow((grdItems.FocusedView as ColumnView).GetDataRow((grdItems.FocusedView as ColumnView).FocusedRowHandle));
                if (oDtable == null)
                    return;

                if (oDtable.Rows.Count > 0)
                {
                    // Covers both an empty string and DBNull in DOC_NO.
                    if (oDtable.Rows[0]["DOC_NO"].ToString() == string.Empty ||
                        oDtable.Rows[0]["DOC_NO"] == DBNull.Value)
                    {
                        // The sheet values are cleared on the copy, then merged back by SRLNO,
                        // which replaces the grid row's values.
                        oDtable.Rows[0]["SHEET_NO"] = DBNull.Value;
                        oDtable.Rows[0]["SHEET_VALUE"] = DBNull.Value;
                        oDtable.AcceptChanges();
                        oDsItems.Tables[0].Merge(oDtable);
                        oDsItems.AcceptChanges();
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "ritxtDocumentNumber_Leave", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {
                oDtable = null;
            }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // The form closes after the update even when it failed or was cancelled;
                // FormClosing then warns while no update has succeeded.
                UpdateDocuemntNotoTask();
                this.Close();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnValidate_Click", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
             
                // Goes through the same FormClosing warning as the toolbar close.
                this.Close();
                }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnClose_Click", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void navDocNoOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // 0 asks the generator dialog for document numbers.
                NumberGeneration(0);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "navDocNoOptions_LinkClicked", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void navBarClientDocNo_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // 1 asks the generator dialog for client document numbers.
                NumberGeneration(1);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "navBarClientDocNo_LinkClicked", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void navBarVenderDocNo_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // 2 asks the generator dialog for vendor document numbers.
                NumberGeneration(2);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "navBarClientDocNo_LinkClicked", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }
        }

        private void frmBulknumberingOption_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Until an update succeeds the user must confirm leaving, and No keeps the form
                // open; after a success no question is asked and iUpdatedValues is set to 1.
                if (!bNumberGenerated)
                {
                    if (MessageBox.Show(oTools.GetMessage(" You are about to abort the action.\n Document Number, Client/Vendor Document numbers will not get updated in to WRENCH.\n Do you want to continue?", 2100053, false), oTools.ApplicationName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                    iUpdatedValues = 1;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "frmBulknumberingOption_FormClosing", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {

            }

        }

        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                // Only fills in tooltips the controller has not already resolved, and only over
                // this grid.
                if (e.Info == null && e.SelectedControl == grdItems)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView view =
                    grdItems.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Hit testing at the mouse position finds the row under the pointer.
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                    // Only group rows get a tooltip, showing the DOC_GENEALOGY_STRING value of
                    // that group.
                    if (info.InRow && view.IsGroupRow(info.RowHandle))
                    {
                        String sText = view.GetGroupRowValue(info.RowHandle).ToString();
                        // The key combines row handle and display text, so each group row gets its
                        // own tooltip instead of reusing the last one.
                        string sKey = info.RowHandle.ToString() + view.GetGroupRowDisplayText(info.RowHandle);
                        e.Info = new DevExpress.Utils.ToolTipControlInfo(sKey, sText);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
