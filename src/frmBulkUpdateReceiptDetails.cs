/*
 * Shows the rows of a caller-supplied DataSet in one of three grid layouts, lets the user tick
 * rows and set internal status, revision flag, transmittal number and dates, and sends the ticked
 * rows to the document and task services. The constructor stores the tools object, the DataSet and
 * an object-type code. The load handler adds the ICHK selection column, picks the grid view by
 * that code and looks up an order id, which the status button later passes to its search. Tick
 * handlers keep ICHK, the header checkbox and the Save and bulk-update buttons in step, and the
 * bulk dialog edits a copy whose non-empty fields are copied back by row position. Saving for type
 * "TKI" updates tasks first and then the expected receipt date of each task's documents, dropping
 * documents whose task failed; other types update each ticked document directly, and the two
 * date-editor handlers share odttime to keep a time of day on dates entered without one.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Nucleus_GateWay;
using Search;
using Shared;
using Utilities;
using WMsg;
using CGuiApi = Shared.CGuiApi;
using cDocument = Nucleus_GateWay.cDocument;
using cUtilities = Nucleus_GateWay.cUtilities;
using cWorkBreakdownStructure = Nucleus_GateWay.cWorkBreakdownStructure;
using CWEIManager = Shared.CWEIManager;
using FocusedRowChangedEventArgs = DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs;
using NucleusEnumerators = Shared.NucleusEnumerators;
using Tools = Shared.Tools;

#endregion

namespace Document
{
    public partial class frmBulkUpdateReceiptDetails : Form
    {
        /// <summary>
        /// Time passed from the transmittal-date changing handler to its parse handler. Its default
        /// value, with zero hour and minute, counts as nothing stored, and the parse handler resets
        /// it to that default after every parse.
        /// </summary>
        public System.DateTime odttime;

        #region "Declarations"

        /// <summary>
        /// Application tools object shared with the caller by reference; used for queries, error
        /// logging and the application name in message boxes, and handed on to every service and
        /// dialog this form creates.
        /// </summary>
        private Shared.Tools oTools = null;

        /// <summary>
        /// Filled by the internal-status search in the status button handler; only the first row of
        /// its first table is read, so each search replaces what the previous one left.
        /// </summary>
        private DataSet oDsInternalStatusCode = new DataSet();
        /// <summary>
        /// Replaced in the constructor by the caller's DataSet. Table 0 is the grid's data source
        /// and the only table read or written here, so every change, including the added ICHK
        /// column, is made on the caller's own instance.
        /// </summary>
        private DataSet oDsRcpt = new DataSet();

        private string sInternalApprStatusDescr = string.Empty;

        private string sInternalApprStatusCode = string.Empty;

        private string sExtAgncyTransmNo = string.Empty;

        /// <summary>
        /// Indicating whether the call is for document or transmittal.
        /// </summary>
        private string sObjType = string.Empty;

        /// <summary>
        /// Get the internal status codes.
        /// </summary>
        frmSelectInternalStatusCode oISC = new frmSelectInternalStatusCode();

        #endregion

        #region "Constructor"

        /// <summary>
        /// The fields are assigned before InitializeComponent, so any handler it wires already sees
        /// them filled. The load handler later needs table 0 to exist and, past the selection step,
        /// to hold at least one row.
        /// </summary>
        public frmBulkUpdateReceiptDetails(ref Tools roTools, DataSet oDsBulkUpdate, string sObjectType)
        {
            this.oTools = roTools;
            this.oDsRcpt = oDsBulkUpdate;
            this.sObjType = sObjectType;
            InitializeComponent();
        }

        #endregion

        #region "Form Events"

        /// <summary>
        /// Ensures the ICHK column, sets the starting selection, binds table 0, localises, then
        /// chooses the view and the order id by sObjType. Any exception, including reading Rows[0]
        /// of an empty table, shows message M_1661 and is logged, and the steps after it are
        /// skipped.
        /// </summary>
        private void frmBulkUpdateReceiptDetails_Load(object sender, System.EventArgs e)
        {
            try
            {
                // GetData takes its SQL as an array; the single element is filled in whichever
                // branch below runs.
                string[] sSql = new string[1];
                int iDocumentId = 0;
                int iTaskId = 0;
                DataSet oDs = new DataSet();
                string sErrorMsg = string.Empty;
                // Stays -1 unless GetData reports back; only a return of 1 lets the order id be
                // read.
                int iReturnCode = -1;

                // "TRANSM" only changes the caption here; for the grid it falls into the final
                // branch and uses gridView1.
                if (this.sObjType.Equals(value: "TRANSM"))
                {
                    this.Text = "Update Internal Status Code";
                }

                // ICHK drives selection everywhere: the check editor stores 1 for checked and 0
                // for unchecked, and saving and bulk update both filter on ICHK=1.
                if (!this.oDsRcpt.Tables[0].Columns.Contains(name: "ICHK")) this.oDsRcpt.Tables[0].Columns.Add(columnName: "ICHK", type: typeof(int));
                //Setting the selected index to the first record.
                if (this.oDsRcpt.Tables[0].Rows.Count == 1)
                {
                    // A lone row is ticked at once, and Save is not disabled in this case, unlike
                    // the several-row case below.
                    this.oDsRcpt.Tables[0].Rows[0][columnName: "ICHK"] = 1;

                }
                else if (this.oDsRcpt.Tables[0].Rows.Count > 1)
                {
                    // With several rows every row starts unticked and Save stays disabled until
                    // the tick handler counts at least one ticked row. With zero rows neither
                    // branch runs.
                    foreach (DataRow drow in this.oDsRcpt.Tables[0].Rows) { drow[columnName: "ICHK"] = 0; }

                    this.btnSave.Enabled = false;
                }
                // Marks the ICHK writes as unchanged so the rows carry no pending edits when
                // bound; the tick handlers call AcceptChanges after each change in the same way.
                this.oDsRcpt.AcceptChanges();
                // Binding the DefaultView lets all three views show the same table, and edits made
                // in the grid land in table 0 of the caller's DataSet.
                this.grdBulkUpdateDetails.DataSource = this.oDsRcpt.Tables[0].DefaultView;

                
                //Localise the form.
                Localise();

                // Task mode: gridView2 shows the task columns and the order id comes from the WBS
                // header of the first row's task. Only row 0 is read, so the status search for
                // every row later uses that one order id.
                if (this.sObjType == "TKI")
                {
                    this.grdBulkUpdateDetails.MainView = this.gridView2;
                    this.Text = "Update Internal Response";
                    // A TASK_ID that does not parse leaves iTaskId at 0, and the query then runs
                    // for 0.
                    int.TryParse(this.oDsRcpt.Tables[0].Rows[0][columnName: "TASK_ID"].ToString(), out iTaskId);
                    sSql[0] = "*,select ORDER_ID from WBS_HEADER WH inner join WBS_DETAILS WD on WH.WBS_ID=wd.WBS_ID and TASK_ID=  " + iTaskId.ToString();
                    iReturnCode = this.oTools.GetData(
                        vAppName: this.oTools.Native,
                        savSql: sSql,
                        oDs: ref oDs,
                        sErrMsg: ref sErrorMsg);
                    // Any return other than 1, or an empty result, leaves oISC.iOrderId as it was,
                    // and the status search then uses whatever it held.
                    if (iReturnCode == 1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            // Converted through its string form, so a DBNull ORDER_ID becomes an
                            // empty string, throws a FormatException and is reported by the catch
                            // below.
                            this.oISC.iOrderId = System.Convert.ToInt32(value: oDs.Tables[0].Rows[0][columnName: "ORDER_ID"]
                                .ToString());
                        }
                    }
                }
                else if (this.sObjType == "DOI")
                {
                    // Document mode uses gridView3 and reads ORDER_ID from DOC_INFO for the first
                    // row's IDOC_ID.
                    this.grdBulkUpdateDetails.MainView = this.gridView3;
                    this.Text = "Update Internal Response";
                    int.TryParse(s: this.oDsRcpt.Tables[0].Rows[0]["IDOC_ID"].ToString(), result: out iDocumentId);
                    sSql[0] = "*,SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocumentId.ToString();
                    iReturnCode = this.oTools.GetData(
                        vAppName: this.oTools.Native,
                        savSql: sSql,
                        oDs: ref oDs,
                        sErrMsg: ref sErrorMsg);
                    if (iReturnCode == 1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            this.oISC.iOrderId = System.Convert.ToInt32(value: oDs.Tables[0].Rows[0][columnName: "ORDER_ID"]
                                .ToString());
                        }
                    }
                }
                else
                {
                    // Any other code, "TRANSM" included, uses gridView1 with the transmittal
                    // number and receipt-date columns and looks up the order the same way as
                    // document mode.
                    this.grdBulkUpdateDetails.MainView = this.gridView1;
                    int.TryParse(s: this.oDsRcpt.Tables[0].Rows[0][columnName: "IDOC_ID"].ToString(), result: out iDocumentId);
                    sSql[0] = "*,SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocumentId.ToString();
                    iReturnCode = this.oTools.GetData(
                        vAppName: this.oTools.Native,
                        savSql: sSql,
                        oDs: ref oDs,
                        sErrMsg: ref sErrorMsg);
                    if (iReturnCode == 1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            this.oISC.iOrderId = System.Convert.ToInt32(value: oDs.Tables[0].Rows[0][columnName: "ORDER_ID"]
                                .ToString());
                        }
                    }
                }


                //Used for Customization
                Shared.CWEIManager oCustomUI = null;
                Object frm = null;
                string sErrMsg = string.Empty;

                // Hands the form to the customisation manager, keyed by the module file name and
                // the form name. It runs last, after the main view is chosen, and a result other
                // than 1 just ends the handler.
                oCustomUI = new CWEIManager(oApp: ref this.oTools);
                frm = this;

                if (oCustomUI.Initialise(sSubModule: System.Reflection.Assembly.GetExecutingAssembly()
                    .ManifestModule.Name, sFormName: this.Name, frmMainform: ref frm,
                    sErrorMessage: ref sErrMsg) != 1)
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                //Error Log -------------------------------------------------------------------------Error Log
                System.Windows.Forms.MessageBox.Show(
                    text: MsgManager.GetMessage(Key: "M_1661"),
                    caption: this.oTools.ApplicationName,
                    buttons: System.Windows.Forms.MessageBoxButtons.OK,
                    icon: System.Windows.Forms.MessageBoxIcon.Error);
                // Logging is wrapped on its own so a failing log call cannot throw a second
                // exception out of the catch block.
                try
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message, strErrorPath: "", strFormName: this.Name,
                        strModule: "Document");

                }
                catch
                {
                }
                //Error Log -------------------------------------------------------------------------Error Log
            }
        }

        #endregion

        #region "Button Events"

        /// <summary>
        /// SaveReceiptDetails shows its own messages and catches its own errors; this catch only
        /// logs anything that still escapes it.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.SaveReceiptDetails();
            }
            catch (Exception ex)
            {
                //Error Log -------------------------------------------------------------------------Error Log
                try
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message, strErrorPath: "", strFormName: this.Name,
                        strModule: "Document");
                }
                catch
                {
                }
                //Error Log -------------------------------------------------------------------------Error Log
            }
        }

        #region "Save Receipt details"

        /// <summary>
        /// Save the transmittal receipt details.
        /// </summary>
        private void SaveReceiptDetails()
        {
            // Builds one document-update row per affected document and, in task mode, one linked
            // pair of task-update rows per task that has a status. Work runs in stages: task
            // update, removal of documents whose task failed, document update, then one closing
            // message. Every failure exit shows an error box or the help window and leaves the
            // form open; only the success message closes it.
            string sbTemp = string.Empty;
            string sExtAgencyTransRcptDate = string.Empty;
            string sExpRcptDate = string.Empty;
            string[] strFrmAry = new string[2];
            int iReturn = -1;
            ArrayList arlDocId = new ArrayList();
            ArrayList arlTaskId = new ArrayList();
            string strErrMsg = string.Empty;
            string sHelpMessage = string.Empty;
            string sTaskErrMsg = string.Empty;
            //Nucleus method manager.
            cDocument objDoc = new cDocument(oApp: ref this.oTools);
            cWorkBreakdownStructure cWBS = new cWorkBreakdownStructure(oApp: ref this.oTools);
            NucleusEnumerators.ReturnCode_Nucleus lngRC = NucleusEnumerators.ReturnCode_Nucleus.Fail;
            cUtilities oNucleusUtil = new cUtilities(oApp: ref this.oTools);
            DataSet dsSchemaUpdateDoc = new DataSet();
            DataRow oRow;
            //For Updating the Task
            DataTable dtWBSTasks = new DataTable();
            DataRow drowWBSTask = null;
            // Maps each queued document row back to its task, one TASK_ID and IDOC_ID pair per
            // document, so the documents of a failed task can be found and dropped before the
            // document update.
            dtWBSTasks.Columns.Add(columnName: "IDOC_ID", type: typeof(int));
            dtWBSTasks.Columns.Add(columnName: "TASK_ID", type: typeof(int));
            DataRow drowWBSTaskIn = null;
            bool bAddRow = false;

            DataSet dsSchemaTasks = new DataSet();
            DataSet dsDocInTasks = new DataSet();
            DataSet dsDocErrors = new DataSet();
            DataRow[] drowArrayErrors = null;
            DataRow[] drowArrayTaskID = null;
            int iHelpOpen = 0;
            // Set only when the task update reports failed rows; from then on it routes the end of
            // the method to the help window instead of the success message.
            bool IsStatusUpdate = false;

            try
            {
                // The update-document schema is fetched first in every mode, because task mode
                // also ends with a document update; a Fail result throws message M_5988 into the
                // catch below.
                lngRC = objDoc.GetSchemaUpdateDocument(oDsSchemaUpdateDoc: ref dsSchemaUpdateDoc, strMessage: ref strErrMsg);
                if (lngRC == Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail)
                {
                    objDoc = null;
                    throw new Exception(message: MsgManager.GetMessage(Key: "M_5988")); //Failed to retrieve the schema for updating document.
                }
                // With no rows in table 0 the method returns at the final else without any
                // message.
                if (this.oDsRcpt != null && this.oDsRcpt.Tables.Count > 0 && this.oDsRcpt.Tables[0].Rows.Count > 0)
                {
                    if (this.sObjType == "TKI")
                    {
                        // Any result other than Success throws the service's message, which the
                        // catch below logs while showing M_1590 to the user.
                        lngRC = cWBS.GetSchema_Task(lngOperations: Shared.NucleusEnumerators.Task.Operations.UPDATE_TASK, oDsSchemaTask: ref dsSchemaTasks, strMessage: ref sTaskErrMsg);
                        if (lngRC != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(message: sTaskErrMsg);
                        // Only ticked rows are processed; the filter matches the integer 1 written
                        // by the check editor and the select-all box.
                        foreach (DataRow drR in this.oDsRcpt.Tables[0].Select(filterExpression: "ICHK=1"))
                        {
                            // Read before the status check, so a task with an expected date but no
                            // status still updates its documents' dates.
                            sExpRcptDate = drR[columnName: "EXPECTED_RCPT_DATE"].ToString();
                            StringBuilder sb = new StringBuilder();
                            // A task is sent for update only when it has a status code; its
                            // INPUT_MAIN and INPUT_TASK_DETAILS rows are linked by PROCESS_ID, set
                            // to the task id in both.
                            if (drR["INT_APPR_STATUS_CODE"].ToString().Length > 0)
                            {
                                drowWBSTask = null;
                                drowWBSTask = dsSchemaTasks.Tables["INPUT_MAIN"].NewRow();
                                drowWBSTask["PROCESS_ID"] = drR["TASK_ID"];
                                drowWBSTask["TASK_ID"] = drR["TASK_ID"];
                                dsSchemaTasks.Tables["INPUT_MAIN"].Rows.Add(row: drowWBSTask);
                                drowWBSTask = null;
                                drowWBSTask = dsSchemaTasks.Tables["INPUT_TASK_DETAILS"].NewRow();
                                drowWBSTask["PROCESS_ID"] = drR["TASK_ID"];
                                drowWBSTask["INT_STATUS_CODE"] = drR["INT_APPR_STATUS_CODE"].ToString();
                                drowWBSTask["REV_REQ_INTERNAL"] = drR["REVISION_REQUIRED"].ToString();
                                dsSchemaTasks.Tables["INPUT_TASK_DETAILS"].Rows.Add(row: drowWBSTask);
                                // Turns the new rows from Added to Unchanged before ManageTask
                                // receives the DataSet.
                                dsSchemaTasks.AcceptChanges();
                            }
                            StringBuilder sb1 = new StringBuilder();
                            DataSet odataset = new DataSet();
                            int iTaskIdValue = 0;
                            int.TryParse(drR["TASK_ID"]?.ToString(), out iTaskIdValue);
                            // Lists the documents linked to the task: WBS_OBJECTS rows with
                            // LINK_TYPE 0 and the document object type, excluding details with
                            // STATUS 4. The status description prefers the order-specific text and
                            // falls back to the master table through ISNULL.
                            sb1.Append(value: "*,SELECT DISTINCT WBS_OBJECTS.TASK_ID,IDOC_ID,ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC,ORDER_INT_STATUS_CODES.REVISION_REQUIRED,DOC_INFO.DOC_NO,DOC_DESCRIPTION, ");
                            sb1.Append(value: " EXT_AGENCY_TRN_NO,EXT_AGENCY_TRN_RCPT_DATE,INT_APPR_STATUS_CODE,DOC_INFO.GENO_KEY FROM WBS_DETAILS  INNER JOIN WBS_OBJECTS ON WBS_DETAILS.TASK_ID=WBS_OBJECTS.TASK_ID ");
                            sb1.Append(value: " AND STATUS<>4 INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=WBS_OBJECTS.OBJECT_ID AND WBS_OBJECTS.LINK_TYPE =0 AND OBJECT_TYPE=" + Convert.ToInt32(value: Shared.Enumerators.Objects.DOCUMENT).ToString());
                            sb1.Append(value: " LEFT JOIN INT_STAT_MSTR  ON INT_STAT_MSTR.INTR_STAT_CODE=DOC_INFO.INT_APPR_STATUS_CODE ");
                            sb1.Append(value: " LEFT JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE ");
                            sb1.Append(value: " WHERE WBS_OBJECTS.TASK_ID = " + iTaskIdValue.ToString());
                            strFrmAry[0] = sb1.ToString();
                            iReturn = this.oTools.GetData(
                                vAppName: this.oTools.Native,
                                savSql: strFrmAry,
                                oDs: ref odataset,
                                sErrMsg: ref strErrMsg);
                            // A failed query is logged but does not stop the loop; with an empty
                            // result none of that task's documents are queued.
                            if (iReturn != 1)
                            {
                                string sMsgDet = "Failed to retrieve the documents of the task";
                                iReturn = -1;
                                try
                                {
                                    this.oTools.ErrorLog(strError: strErrMsg, strMessage: sMsgDet, strErrorPath: "SaveReceiptDetails",
                                        strFormName: this.Name, strModule: "Document");
                                }
                                catch
                                {
                                }
                            }
                            if (odataset != null && odataset.Tables.Count > 0 && odataset.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow drRow in odataset.Tables[0].Rows)
                                {
                                    // Document rows are queued only when the task row carries an
                                    // expected date, and that one date goes to every document of
                                    // the task.
                                    if (sExpRcptDate.Length > 0)
                                    {
                                        drowWBSTaskIn = dtWBSTasks.NewRow();
                                        drowWBSTaskIn[columnName: "TASK_ID"] = drR[columnName: "TASK_ID"];
                                        drowWBSTaskIn[columnName: "IDOC_ID"] = drRow[columnName: "IDOC_ID"];
                                        dtWBSTasks.Rows.Add(row: drowWBSTaskIn);
                                        oRow = dsSchemaUpdateDoc.Tables["INPUT_MAIN"].NewRow();
                                        // PROCESS_ID is set to the document id, as task rows use
                                        // the task id.
                                        oRow[columnName: "PROCESS_ID"] = Convert.ToInt32(value: drRow["IDOC_ID"].ToString());
                                        oRow[columnName: "IDOC_ID"] = Convert.ToInt32(value: drRow["IDOC_ID"].ToString());
                                        // The grid's date text is parsed with the current culture
                                        // and rewritten as "yyyy/MM/dd HH:mm" in en-US, so the
                                        // service always gets that fixed pattern; text that does
                                        // not parse throws and ends the save through the catch.
                                        oRow[columnName: "EXPECTED_RCPT_DATE"] =
                                            Convert.ToDateTime(value: sExpRcptDate).ToString(
                                                format: "yyyy/MM/dd HH:mm",
                                                provider: System.Globalization.CultureInfo.CreateSpecificCulture(name: "en-US"));
                                        dsSchemaUpdateDoc.Tables["INPUT_MAIN"].Rows.Add(row: oRow);
                                    }
                                }
                            }
                        }

                        // ManageTask runs only when at least one ticked task has a status; if none
                        // has, task mode goes straight to the document stage.
                        if (dsSchemaTasks.Tables["INPUT_TASK_DETAILS"].Rows.Count > 0)
                        {
                            cWBS.ManageTask(lngOperations: Shared.NucleusEnumerators.Task.Operations.UPDATE_TASK, oDsManageTask: ref dsSchemaTasks, strMessage: ref sTaskErrMsg);
                            // Rows whose _PROCESS_STATUS_ is not 1 are the failed tasks. They are
                            // copied into dsDocInTasks with the primary key cleared, and OBJECT_ID
                            // and PROCESS_STATUS are renamed to TASK_ID and _PROCESS_STATUS_, the
                            // names the later lookups read.
                            drowArrayErrors = dsSchemaTasks.Tables["INPUT_MAIN"].Select(filterExpression: "_PROCESS_STATUS_ <> 1");
                            if (drowArrayErrors != null && drowArrayErrors.Length > 0)
                            {
                                dsDocInTasks.Merge(rows: drowArrayErrors);
                                dsDocInTasks.Tables[0].PrimaryKey = null;
                                if (dsDocInTasks.Tables[0].Columns.Contains(name: "OBJECT_ID"))
                                {
                                    dsDocInTasks.Tables[0].Columns[name: "OBJECT_ID"].ColumnName = "TASK_ID";
                                }
                                if (dsDocInTasks.Tables[0].Columns.Contains(name: "PROCESS_STATUS"))
                                {
                                    dsDocInTasks.Tables[0].Columns[name: "PROCESS_STATUS"].ColumnName = "_PROCESS_STATUS_";
                                }
                                sHelpMessage = "Task update failed.";
                                // Prepares the failed rows for the help window; a -1 return with a
                                // message shows that message and stops the save before any
                                // document is sent.
                                iReturn = oNucleusUtil.CreateErrorTable(ref dsDocInTasks, ref strErrMsg);
                                if (iReturn == -1 && strErrMsg.Length > 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        text: strErrMsg,
                                        caption: this.oTools.ApplicationName,
                                        buttons: System.Windows.Forms.MessageBoxButtons.OK,
                                        icon: System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                IsStatusUpdate = true;
                                // Failed tasks and no document rows queued: the failures are shown
                                // now, since no later stage would show them.
                                if (dtWBSTasks == null || dtWBSTasks.Rows.Count <= 0)
                                {
                                    oNucleusUtil.ShowHelpWindow(dsTable: dsDocInTasks, sMessage: sHelpMessage, iSaveSuccess: 0,
                                        iHelpOpen: ref iHelpOpen);
                                    return;
                                }
                            }
                            else
                            {
                                // All tasks succeeded: with no document rows queued the save is
                                // complete, so the success message shows and the form closes.
                                // Otherwise the document stage below reports the outcome.
                                if (dtWBSTasks == null || dtWBSTasks.Rows.Count <= 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(text: MsgManager.GetMessage(Key: "M_4372"),
                                        caption: this.oTools.ApplicationName, buttons: System.Windows.Forms.MessageBoxButtons.OK,
                                        icon: System.Windows.Forms.MessageBoxIcon.Information);
                                    this.Close();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Document and transmittal mode: one document-update row per ticked row,
                        // carrying only the fields the row has filled in.
                        foreach (DataRow dSel in this.oDsRcpt.Tables[0].Select(filterExpression: "ICHK=1"))
                        {
                            StringBuilder sb = new StringBuilder();
                            bAddRow = false;
                            // A ticked row with all four fields empty is skipped and sends
                            // nothing.
                            if ((dSel["INT_APPR_STATUS_CODE"].ToString().Length < 1) && (dSel["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Length < 1) &&
                                (dSel["EXT_AGENCY_TRN_NO"].ToString().Length < 1) &&
                                (dSel["EXPECTED_RCPT_DATE"].ToString().Length < 1)) continue;
                            oRow = dsSchemaUpdateDoc.Tables["INPUT_MAIN"].NewRow();
                            sExtAgencyTransRcptDate = dSel[columnName: "EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                            sExpRcptDate = dSel[columnName: "EXPECTED_RCPT_DATE"].ToString();
                            // REV_REQ_INTERNAL is written only when a status code is present.
                            if (dSel["INT_APPR_STATUS_CODE"].ToString().Length > 0)
                            {
                                oRow[columnName: "INT_APPR_STATUS_CODE"] = dSel["INT_APPR_STATUS_CODE"];
                                oRow[columnName: "REV_REQ_INTERNAL"] = dSel[columnName: "REVISION_REQUIRED"];
                                bAddRow = true;
                            }
                            if (dSel["EXT_AGENCY_TRN_NO"].ToString().Length > 0)
                            {
                                bAddRow = true;
                                oRow[columnName: "EXT_AGENCY_TRN_NO"] = dSel[columnName: "EXT_AGENCY_TRN_NO"];
                            }
                            // Both dates go through the same current-culture to en-US conversion
                            // as in task mode.
                            if (sExtAgencyTransRcptDate.Length > 0)
                            {
                                bAddRow = true;
                                oRow[columnName: "EXT_AGENCY_TRN_RCPT_DATE"] =
                                    Convert.ToDateTime(value: sExtAgencyTransRcptDate).ToString(
                                        format: "yyyy/MM/dd HH:mm",
                                        provider: System.Globalization.CultureInfo.CreateSpecificCulture(name: "en-US"));
                            }
                            if (sExpRcptDate.Length > 0)
                            {
                                bAddRow = true;
                                oRow[columnName: "EXPECTED_RCPT_DATE"] =
                                    Convert.ToDateTime(value: sExpRcptDate).ToString(
                                        format: "yyyy/MM/dd HH:mm",
                                        provider: System.Globalization.CultureInfo.CreateSpecificCulture(name: "en-US"));
                            }
                            // Any populated field above sets bAddRow; rows reaching this point
                            // always have one, because the skip check removed rows with all four
                            // empty.
                            if (bAddRow)
                            {
                                oRow[columnName: "PROCESS_ID"] = Convert.ToInt32(value: dSel[columnName: "IDOC_ID"].ToString());
                                oRow[columnName: "IDOC_ID"] = Convert.ToInt32(value: dSel[columnName: "IDOC_ID"].ToString());
                                dsSchemaUpdateDoc.Tables["INPUT_MAIN"].Rows.Add(row: oRow);
                            }
                            arlDocId.Add(value: Convert.ToInt32(value: dSel[columnName: "IDOC_ID"].ToString()));
                        }
                    }
                    // Both modes share the document stage from here; it runs only when at least
                    // one document row was queued.
                    if ((dsSchemaUpdateDoc != null && dsSchemaUpdateDoc.Tables.Count > 0 && dsSchemaUpdateDoc.Tables["INPUT_MAIN"].Rows.Count > 0))
                    {
                        // When some tasks failed, their documents are removed so no expected date
                        // is written for a task that was not updated. Example: task 7 failed and
                        // dtWBSTasks holds (7, 101) and (7, 102); the rows with IDOC_ID 101 and
                        // 102 are removed and other tasks' documents stay.
                        if (IsStatusUpdate && dtWBSTasks != null && dtWBSTasks.Rows.Count > 0)
                        {
                            for (int i = 0; i < dsDocInTasks.Tables[0].Rows.Count; i++)
                            {
                                // TASK_ID here is the renamed OBJECT_ID of the failed rows; its
                                // value is concatenated into a filter expression.
                                drowArrayTaskID = dtWBSTasks.Select(filterExpression: "TASK_ID=" + dsDocInTasks.Tables[0].Rows[i]["TASK_ID"]?.ToString());
                                if (drowArrayTaskID != null && drowArrayTaskID.Length > 0)
                                {
                                    for (int x = 0; x < drowArrayTaskID.Length; x++)
                                    {
                                        // Removes every queued row for the document, so a document
                                        // linked to both a failed and a successful ticked task
                                        // loses the rows from both.
                                        DataRow[] drw = dsSchemaUpdateDoc.Tables[0]
                                            .Select(filterExpression: "IDOC_ID=" + drowArrayTaskID[x]["IDOC_ID"]?.ToString());
                                        if (drw != null && drw.Length > 0)
                                        {
                                            for (int si = 0; si < drw.Length; si++)
                                            {
                                                dsSchemaUpdateDoc.Tables[0].Rows.Remove(row: drw[si]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Checked again because the removal above can leave the table empty.
                        if ((dsSchemaUpdateDoc != null && dsSchemaUpdateDoc.Tables.Count > 0 && dsSchemaUpdateDoc.Tables["INPUT_MAIN"].Rows.Count > 0))
                        {
                            // The outcome is read from the rows' _PROCESS_STATUS_ as for tasks,
                            // with OBJECT_ID renamed to IDOC_ID for the document error table.
                            lngRC = objDoc.UpdateDocument(ref dsSchemaUpdateDoc, ref strErrMsg, false);
                            drowArrayErrors = dsSchemaUpdateDoc.Tables["INPUT_MAIN"].Select(filterExpression: "_PROCESS_STATUS_ <> 1");
                            if (drowArrayErrors != null && drowArrayErrors.Length > 0)
                            {
                                dsDocErrors.Merge(rows: drowArrayErrors);
                                dsDocErrors.Tables[0].PrimaryKey = null;
                                if (dsDocErrors.Tables[0].Columns.Contains(name: "OBJECT_ID"))
                                {
                                    dsDocErrors.Tables[0].Columns[name: "OBJECT_ID"].ColumnName = "IDOC_ID";
                                }
                                if (dsDocErrors.Tables[0].Columns.Contains(name: "PROCESS_STATUS"))
                                {
                                    dsDocErrors.Tables[0].Columns[name: "PROCESS_STATUS"].ColumnName = "_PROCESS_STATUS_";
                                }
                                sHelpMessage = "Document update failed.";
                                iReturn = oNucleusUtil.CreateErrorTableforDocument(ref dsDocErrors, ref strErrMsg);
                                if (iReturn == -1 && strErrMsg.Length > 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        text: strErrMsg,
                                        caption: this.oTools.ApplicationName,
                                        buttons: System.Windows.Forms.MessageBoxButtons.OK,
                                        icon: System.Windows.Forms.MessageBoxIcon.Error);
                                    return;
                                }
                                // Renamed back to OBJECT_ID so document and task errors share one
                                // id column when combined below.
                                if (dsDocErrors.Tables[0].Columns.Contains(name: "IDOC_ID"))
                                    dsDocErrors.Tables[0].Columns[name: "IDOC_ID"].ColumnName = "OBJECT_ID";
                                // When tasks also failed, both sets go into one window: document
                                // names get " ( Document )" appended and each task failure is
                                // added as a row ending in " ( Task )".
                                if (IsStatusUpdate && dsDocInTasks != null && dsDocInTasks.Tables.Count > 0 &&
                                    dsDocInTasks.Tables[0].Rows.Count > 0)
                                {
                                    sHelpMessage = "Receipt  details update failed.";
                                    if (dsDocInTasks.Tables[0].Columns.Contains(name: "TASK_ID"))
                                        dsDocInTasks.Tables[0].Columns[name: "TASK_ID"].ColumnName = "OBJECT_ID";
                                    for (int iCount = 0; iCount < dsDocErrors.Tables[0].Rows.Count; iCount++)
                                        dsDocErrors.Tables[0].Rows[iCount][columnName: "OBJECT_NAME"] = dsDocErrors.Tables[0].Rows[iCount][columnName: "OBJECT_NAME"]?.ToString() +
                                            " ( Document )";
                                    for (int iCount1 = 0; iCount1 < dsDocInTasks.Tables[0].Rows.Count; iCount1++)
                                    {
                                        oRow = dsDocErrors.Tables[0].NewRow();
                                        oRow[columnName: "OBJECT_ID"] = dsDocInTasks.Tables[0].Rows[iCount1][columnName: "OBJECT_ID"];
                                        oRow[columnName: "OBJECT_NAME"] = dsDocInTasks.Tables[0].Rows[iCount1][columnName: "OBJECT_NAME"]?.ToString() +
                                            " ( Task )";
                                        oRow[columnName: "_PROCESS_STATUS_DESC_"] =
                                            dsDocInTasks.Tables[0].Rows[iCount1][columnName: "_PROCESS_STATUS_DESC_"];
                                        oRow[columnName: "_NUCLEUS_ERROR_MESSAGE_"] =
                                            dsDocInTasks.Tables[0].Rows[iCount1][columnName: "_NUCLEUS_ERROR_MESSAGE_"];
                                        // Task rows get PROCESS_ID iCount1 - 999999, so the first
                                        // three become -999999, -999998 and -999997, distinct from
                                        // one another.
                                        oRow[columnName: "PROCESS_ID"] = iCount1 + -999999;
                                        oRow[columnName: "_PROCESS_STATUS_"] = dsDocInTasks.Tables[0].Rows[iCount1][columnName: "_PROCESS_STATUS_"];
                                        dsDocErrors.Tables[0].Rows.Add(row: oRow);
                                    }
                                }
                                // The help window shows the combined or document-only errors and
                                // the save ends with the form still open.
                                if (dsDocErrors != null && dsDocErrors.Tables.Count > 0 && dsDocErrors.Tables[0].Rows.Count > 0)
                                {
                                    oNucleusUtil.ShowHelpWindow(dsTable: dsDocErrors, sMessage: sHelpMessage, iSaveSuccess: 0,
                                        iHelpOpen: ref iHelpOpen);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Every queued document belonged to a failed task, so no document was
                            // sent and only the task failures are shown.
                            if (IsStatusUpdate && dsDocInTasks != null && dsDocInTasks.Tables.Count > 0 &&
                                dsDocInTasks.Tables[0].Rows.Count > 0)
                            {
                                oNucleusUtil.ShowHelpWindow(dsTable: dsDocInTasks, sMessage: sHelpMessage, iSaveSuccess: 0,
                                    iHelpOpen: ref iHelpOpen);
                                return;
                            }
                        }

                        // Reached after a document update with no failed rows. Without task
                        // failures this is full success; with them, only the task failures are
                        // shown and the form stays open.
                        if (!IsStatusUpdate)
                        {
                            System.Windows.Forms.MessageBox.Show(text: MsgManager.GetMessage(Key: "M_4372"),
                                caption: this.oTools.ApplicationName, buttons: System.Windows.Forms.MessageBoxButtons.OK,
                                icon: System.Windows.Forms.MessageBoxIcon.Information);
                            this.Close();
                        }
                        else if (dsDocInTasks != null && dsDocInTasks.Tables.Count > 0 && dsDocInTasks.Tables[0].Rows.Count > 0)
                        {
                            oNucleusUtil.ShowHelpWindow(dsTable: dsDocInTasks, sMessage: sHelpMessage, iSaveSuccess: 0,
                                iHelpOpen: ref iHelpOpen);
                        }
                    }
                }
                else return; //Transmittal details does not exist in the grid.
            }
            catch (Exception ex)
            {
                // Any exception in the stages above, such as date text that does not parse, shows
                // M_1590; nothing here undoes a task or document update made before the exception.
                System.Windows.Forms.MessageBox.Show(
                    text: MsgManager.GetMessage(Key: "M_1590"),
                    caption: this.oTools.ApplicationName,
                    buttons: System.Windows.Forms.MessageBoxButtons.OK,
                    icon: System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(strError: ex.Message, strMessage: ex.Message, strErrorPath: "SaveReceiptDetails",
                        strFormName: this.Name, strModule: "Document");
                }
                catch
                {
                }
            }
            finally
            {
                sbTemp = null;
                strErrMsg = null;
                sExtAgencyTransRcptDate = null;
                arlDocId = null;
                objDoc = null;
                cWBS = null;
                oNucleusUtil = null;
                dsSchemaUpdateDoc = null;
                dtWBSTasks = null;
            }
        }

        #endregion

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region "Grid Events"

        private void grdBulkUpdRcptDet_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataRow[] dRow = new DataRow[1];
            try
            {
            }
            catch (Exception ex)
            {
                //Error Log -------------------------------------------------------------------------Error Log
                System.Windows.Forms.MessageBox.Show(
                    text: MsgManager.GetMessage(Key: "M_1389"),
                    caption: this.oTools.ApplicationName,
                    buttons: System.Windows.Forms.MessageBoxButtons.OK,
                    icon: System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(strError: ex.Message, strMessage: ex.Message, strErrorPath: "SaveReceiptDetails",
                        strFormName: this.Name, strModule: "Document");
                }
                catch
                {
                }
                //Error Log -------------------------------------------------------------------------Error Log
            }
            finally { dRow = null; }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Localise the form.
        /// </summary>
        private void Localise()
        {
            // Passes the form to CustomiseUI under the assembly's simple name, which, unlike the
            // ManifestModule.Name used in the load handler, has no file extension. Exceptions and
            // non-1 results are ignored, so a failed customisation never stops the load.
            CGuiApi oCgui = new CGuiApi();
            Form oForm = null;
            string sErrMsg = string.Empty;

            try
            {
                oForm = this;
                if (oCgui.CustomiseUI(subModuleName: System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, frmMainform: ref oForm,
                        sErrorMessage: ref sErrMsg) != 1) return;
            }
            catch
            {
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Raised by the status column's button in any of the three views; writes the search result
        /// into the first selected row of the focused view.
        /// </summary>
        private void rpiInternalStatusCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            int iReturnCode = -1;
            string sError = string.Empty;

            string stext = string.Empty;

            try
            {
                // The search is scoped by the order id stored at load, or by whatever oISC held if
                // that lookup found none.
                CommomSearch oSearch = new CommomSearch(ref this.oTools);
                iReturnCode = oSearch.Get_InternalStatus(odsInetrnalStatusCode: ref this.oDsInternalStatusCode, sErrorMesage: ref sError,
                    iOrder_Id: this.oISC.iOrderId);
                // A failed search shows the search's own error text; an empty result returns
                // silently with the row unchanged.
                if (iReturnCode != 1)
                {
                    System.Windows.Forms.MessageBox.Show(
                        text: sError, caption: this.oTools.ApplicationName,
                        buttons: System.Windows.Forms.MessageBoxButtons.OK, icon: System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                if (this.oDsInternalStatusCode == null || this.oDsInternalStatusCode.Tables.Count == 0 ||
                    this.oDsInternalStatusCode.Tables[0].Rows.Count <= 0) return;

                // Only the first selected handle is used, so with several rows selected just one
                // row changes; with none selected, indexing the empty array throws and the outer
                // catch shows the exception message.
                int[] iSelectedRows = (this.grdBulkUpdateDetails.FocusedView as ColumnView).GetSelectedRows();
                (this.grdBulkUpdateDetails.FocusedView as ColumnView).GetDataRow(rowHandle: iSelectedRows[0])[columnName: "INTR_STAT_DESC"] =
                    this.oDsInternalStatusCode.Tables[0].Rows[0][columnName: "INTR_STAT_DESC"].ToString();
                (this.grdBulkUpdateDetails.FocusedView as ColumnView).GetDataRow(rowHandle: iSelectedRows[0])[columnName: "INT_APPR_STATUS_CODE"] =
                    this.oDsInternalStatusCode.Tables[0].Rows[0][columnName: "INTR_STAT_CODE"].ToString();
                try
                {
                    // REVISION_REQUIRED in the result is compared as text: "1" stores 1 and
                    // anything else, DBNull included, stores 0. A failure reading it, such as a
                    // missing column, is logged and also stores 0.
                    if (this.oDsInternalStatusCode.Tables[0].Rows[0][columnName: "REVISION_REQUIRED"].ToString() == "1")
                        (this.grdBulkUpdateDetails.FocusedView as ColumnView).GetDataRow(rowHandle: iSelectedRows[0])[columnName: "REVISION_REQUIRED"] = 1;
                    else
                        (this.grdBulkUpdateDetails.FocusedView as ColumnView).GetDataRow(rowHandle: iSelectedRows[0])[columnName: "REVISION_REQUIRED"] = 0;
                }
                catch (Exception ex)
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message,
                        strErrorPath: "rpiInternalStatusCode_ButtonClick", strFormName: this.Name, strModule: "Document");
                    (this.grdBulkUpdateDetails.FocusedView as ColumnView).GetDataRow(rowHandle: iSelectedRows[0])[columnName: "REVISION_REQUIRED"] = 0;
                }
                // All three views are posted and refreshed whichever one is showing, so the new
                // code and description appear in the active one.
                this.grdBulkUpdateDetails.RefreshDataSource();
                this.grdBulkUpdateDetails.Refresh();
                this.gridView1.PostEditor();
                this.gridView2.PostEditor();
                this.gridView3.PostEditor();
                this.gridView1.RefreshEditor(show: true);
                this.gridView2.RefreshEditor(show: true);
                this.gridView3.RefreshEditor(show: true);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(text: ex.Message, caption: this.oTools.ApplicationName,
                    buttons: System.Windows.Forms.MessageBoxButtons.OK, icon: System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message, strErrorPath: " ", strFormName: this.Name,
                        strModule: "Document");
                }
                catch
                {
                }
            }
            finally { sError = null; stext = null; }
        }

        /// <summary>
        /// Raised when a row's tick box changes in any view. PostEditor pushes the editor's value
        /// into the DataRow first, so the click that raised this event is included in the ICHK=1
        /// count below.
        /// </summary>
        private void rpiChkSelect_CheckStateChanged(object sender, System.EventArgs e)
        {
            DataRow[] iCountSelected = null;
            try
            {
                this.gridView1.PostEditor();
                this.gridView2.PostEditor();
                this.gridView3.PostEditor();
                this.gridView1.RefreshEditor(show: true);
                this.gridView2.RefreshEditor(show: true);
                this.gridView3.RefreshEditor(show: true);
                this.oDsRcpt.AcceptChanges();

                // Button rules by ticked count: 0 disables both buttons, 1 enables Save only, 2 or
                // more enables both. Example with 3 rows: ticking one gives Save on and bulk off;
                // ticking a second turns bulk on.
                iCountSelected = this.oDsRcpt.Tables[0].Select(filterExpression: "ICHK=1");
                if (iCountSelected.Length > 1) { this.tsbtnBulkUpdate.Enabled = true; }
                else if (!(iCountSelected.Length > 1))
                {
                    this.tsbtnBulkUpdate.Enabled = false;
                    this.btnSave.Enabled = false;
                }
                if (iCountSelected.Length != 0)
                {
                    this.btnSave.Enabled = true;
                }

                // The header box is changed only at the extremes: unchecked when nothing is
                // ticked, checked when every row is ticked and there are at least two. Setting it
                // raises chkSelect_CheckedChanged when the state actually changes, which rewrites
                // every row's ICHK to match.
                if (iCountSelected.Length == 0)
                {
                    this.chkSelect.CheckState = CheckState.Unchecked;
                }

                if (this.oDsRcpt.Tables[0].Rows.Count == iCountSelected.Length)
                {
                    if (iCountSelected.Length > 1)
                        chkSelect.CheckState = CheckState.Checked;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message,
                        strErrorPath: "repDTPReceiveBack_DateTimeChanged", strFormName: this.Name,
                        strModule: "WorkspaceCustomer");
                }
                catch
                {
                }
            }
            finally { iCountSelected = null; }
        }

        /// <summary>
        /// Opens the bulk-update dialog on a copy of the DataSet, so its edits reach the grid only
        /// through the copy-back below, and only for ticked rows.
        /// </summary>
        private void tsbtnBulkUpdate_Click(object sender, EventArgs e)
        {
            DataSet dsTemp = new DataSet();
            frmUpdateInternalResponse frmIRes = null;
            try
            {
                // The copy keeps the rows in the same order, which the index-based copy-back
                // depends on.
                dsTemp = this.oDsRcpt.Copy();
                frmIRes = new frmUpdateInternalResponse(roTools: ref this.oTools, oDs: ref dsTemp);
                frmIRes.ObjType = this.sObjType;
                frmIRes.ShowDialog();
                // Rows are matched by index: row iStart of the copy updates row iStart of the grid
                // table, and indexes past the copy's row count are skipped. Only non-empty fields
                // are copied, so a blank field keeps its value; if the dialog changes nothing,
                // each ticked row gets its own values back.
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    // Ist loop
                    for (int iStart = 0; iStart < this.oDsRcpt.Tables[0].Rows.Count; iStart++)
                    {
                        // Bulk update the ones only selected
                        if (this.oDsRcpt.Tables[0].Rows[iStart][columnName: "ICHK"].ToString() ==
                            "1"
                            && dsTemp.Tables[0].Rows.Count > iStart)
                        {
                            //InternalStatus code
                            if (dsTemp.Tables[0].Rows[iStart][columnName: "INT_APPR_STATUS_CODE"]
                                .ToString()
                                .Length > 0)
                            {
                                // Values are written back in string form, and each DataColumn
                                // converts them to its own type.
                                this.oDsRcpt.Tables[0].Rows[iStart][columnName: "INT_APPR_STATUS_CODE"] = dsTemp.Tables[0]
                                    .Rows[iStart][columnName: "INT_APPR_STATUS_CODE"]
                                    .ToString();
                            }
                            //InternalStatus description
                            if (dsTemp.Tables[0].Rows[iStart][columnName: "INTR_STAT_DESC"].ToString().Length > 0)
                            {
                                this.oDsRcpt.Tables[0].Rows[iStart][columnName: "INTR_STAT_DESC"] = dsTemp.Tables[0]
                                    .Rows[iStart][columnName: "INTR_STAT_DESC"]
                                    .ToString();
                            }
                            //ExtAgencyTransRcptDate
                            if (dsTemp.Tables[0].Rows[iStart][columnName: "EXT_AGENCY_TRN_RCPT_DATE"]
                                .ToString()
                                .Length > 0)
                            {
                                this.oDsRcpt.Tables[0].Rows[iStart][columnName: "EXT_AGENCY_TRN_RCPT_DATE"] = dsTemp
                                    .Tables[0]
                                    .Rows[iStart][columnName: "EXT_AGENCY_TRN_RCPT_DATE"]
                                    .ToString();
                            }
                            //ExtAgencyTransNo
                            if (dsTemp.Tables[0].Rows[iStart][columnName: "EXT_AGENCY_TRN_NO"].ToString().Length > 0)
                            {
                                this.oDsRcpt.Tables[0].Rows[iStart][columnName: "EXT_AGENCY_TRN_NO"] = dsTemp.Tables[0]
                                    .Rows[iStart][columnName: "EXT_AGENCY_TRN_NO"]
                                    .ToString();
                            }
                            //ExpectedRcptDate
                            if (dsTemp.Tables[0].Rows[iStart][columnName: "EXPECTED_RCPT_DATE"].ToString().Length > 0)
                            {
                                this.oDsRcpt.Tables[0].Rows[iStart][columnName: "EXPECTED_RCPT_DATE"] = dsTemp.Tables[0]
                                    .Rows[iStart][columnName: "EXPECTED_RCPT_DATE"]
                                    .ToString();
                            }
                            //Revision Required
                            if (dsTemp.Tables[0].Rows[iStart][columnName: "REVISION_REQUIRED"]
                                .ToString()
                                .Length > 0)
                            {
                                this.oDsRcpt.Tables[0].Rows[iStart][columnName: "REVISION_REQUIRED"] = dsTemp.Tables[0]
                                    .Rows[iStart][columnName: "REVISION_REQUIRED"]
                                    .ToString();
                            }
                        }
                    }
                    // AcceptChanges and the editor refresh make the copied values show in
                    // whichever view is active.
                    this.oDsRcpt.AcceptChanges();
                    this.gridView1.PostEditor();
                    this.gridView2.PostEditor();
                    this.gridView3.PostEditor();
                    this.gridView1.RefreshEditor(show: true);
                    this.gridView2.RefreshEditor(show: true);
                    this.gridView3.RefreshEditor(show: true);
                }
                frmIRes.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message, strErrorPath: "repChkRevReq_CheckStateChanged",
                        strFormName: this.Name, strModule: "WorkspaceCustomer");
                }
                catch
                {
                }
            }
            finally { frmIRes = null; dsTemp = null; }
        }

        /// <summary>
        /// Select-all: sets ICHK on every row to 1 or 0 with the box and sets both buttons to
        /// match. Unlike the row tick handler it enables bulk update even for a single row. With no
        /// rows nothing changes.
        /// </summary>
        private void chkSelect_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.oDsRcpt != null && oDsRcpt.Tables.Count > 0 && oDsRcpt.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow objItm in this.oDsRcpt.Tables[0].Rows)
                    {
                        if (this.chkSelect.Checked)
                        {
                            objItm[columnName: "ICHK"] = 1;
                            tsbtnBulkUpdate.Enabled = true;
                        }
                        else
                        {
                            objItm[columnName: "ICHK"] = 0;
                            tsbtnBulkUpdate.Enabled = false;
                        }
                    }
                    this.oDsRcpt.AcceptChanges();
                    if (this.chkSelect.Checked)
{
    this.btnSave.Enabled = true;
}
else
{
    this.btnSave.Enabled = false;
}
                }
            }
            catch (Exception ex)
            {

                try
                {
                    this.oTools.ErrorLog(strError: ex.ToString(), strMessage: ex.Message, strErrorPath: "", strFormName: this.Name,
                        strModule: "Document");
                }
                catch
                {
                }
            }
        }

        #endregion EventHandlers

        #region DateEditRepositoryItem

        /// <summary>
        /// Adds a time of day to values whose hour is 0. The new value is parsed with the current
        /// culture and, when its hour is 0, the current time of day is added. Example: at 14:35 a
        /// value of 00:00 becomes 14:35, and 00:20 becomes 14:55 because its minutes are kept.
        /// </summary>
        private void rpiTransmittalDate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                System.DateTime dttime;
                bool bParsed = System.DateTime.TryParse(s: e.NewValue.ToString(), result: out dttime);
                if (bParsed && dttime.Hour == 0)
                {
                    System.DateTime ntime = dttime.Add(value: System.DateTime.Now.TimeOfDay);
                    // Rewritten as text with a month abbreviation and no seconds; it stays text
                    // until the parse handler converts it.
                    e.NewValue = ntime.ToString(format: "dd-MMM-yyyy HH:mm");
                }
                // Stores the final value for the parse handler; unparsable text stores
                // DateTime.MinValue, which the parse handler treats as nothing stored. A null
                // NewValue throws on ToString and is swallowed, leaving odttime unchanged.
                System.DateTime.TryParse(s: e.NewValue.ToString(), result: out this.odttime);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Turns the editor's text back into a DateTime for the grid, then gives the time stored by
        /// the changing handler precedence.
        /// </summary>
        private void rpiTransmittalDate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            try
            {
                System.DateTime tempTime = new DateTime();
                if (e.Value != null && System.DateTime.TryParse(s: e.Value.ToString(), result: out tempTime))
                {
                    // Parsed with the current culture; a value that fails TryParse is passed on as
                    // it came.
                    e.Value = Convert.ToDateTime(value: e.Value.ToString(), provider: DateTimeFormatInfo.CurrentInfo);
                }
                // The stored time replaces the parsed value when its hour or minute is non-zero.
                if (this.odttime.Hour != 0 || this.odttime.Minute != 0) e.Value = this.odttime;
            }
            catch { }
            finally { this.odttime = new DateTime(); }
        }

        #endregion
    }
}
