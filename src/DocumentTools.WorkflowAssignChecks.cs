/*
 * Checks a caller's selection of document rows before a workflow is assigned to them, then opens
 * the assignment dialog for the rows that survive. AssignWorkFlow reads details for the error-free
 * ids and merges them into the caller's table. It writes per-row failure text into ERROR_MSG, then
 * runs a second query that carries project, area, system, existing-workflow and team data. Some
 * mismatches abort the whole operation after a details dialog; others only remove the affected
 * rows from both tables. AssignProjectDefaultWorkflow must run on that second result before the
 * team-id comparison, because it can replace each row's WF_TEAM_ID. CheckEditReleasedTransSec
 * separately checks checkout prerequisites and, when a user revision is required, delete-level
 * rights on one document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Shared;
using NucleusEnumerators = Shared.NucleusEnumerators;
using WMsg;
using Nucleus_GateWay;
using System.Data;
using System.Windows.Forms;
using static Shared.Enumerators;
using WSecurity;
using vs = Shared.NucleusEnumerators.VersionStatus;
using wbs = Shared.Enumerators.ObjectType;
using Utilities;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region ' Functions '

        #region ' Assign WorkFlow'

        /// <summary>
        /// Validates the selected documents and assigns a workflow to them
        /// </summary>
        /// <param name="oDtDocuments">Documents selected for the workflow</param>
        /// <param name="rsErr">Output Error (if any error occured while executing this function)</param>
        /// <returns>Return code of the operation</returns>
        public int AssignWorkFlow(ref DataTable oDtDocuments, ref string rsErr)
        {
            bool bIsCheckedOut = false;
            bool bIsReleased = false;
            int iRetVal = -1;
            int iSucess = -1;
            int iCout = 0;
            int iDocStatus = 0;
            // A single-element query array that oTools.GetData takes; its first element is
            // overwritten with each query text before the call, so the same array serves both
            // document queries.
            string[] arrSqlQuery = { "*" };
            DataSet oDsCheck = new DataSet();
            string sData = string.Empty;

            int iDocID = 0;
            // Created up front but used only in the later loop that checks the StartWorkflow right
            // for each remaining document.
            Nucleus_GateWay.cSecurity oNGCSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus iRetval = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            DataSet oODsDocInDocument = new DataSet();
            NucleusEnumerators.SecurityAccess oSAccess = new NucleusEnumerators.SecurityAccess();
            DataSet oDs = new DataSet();
            // Stays 0 unless every row left after pruning carries the same nonzero team id; it is
            // handed to the assignment dialog only when it is greater than 0.
            int iWorkflowTeamID = 0;

            try
            {
                // Work proceeds only when at least one row has an empty ERROR_MSG, with ISNULL
                // treating DBNull as empty. For example, 3 rows with 1 error pass (1 != 3), while
                // 3 rows with 3 errors, an empty table or a null table fall to the else branch and
                // throw.
                if (oDtDocuments != null && oDtDocuments.Rows.Count > 0 && oDtDocuments.Select("ISNULL(ERROR_MSG,'')<>''").Length != oDtDocuments.Rows.Count)
                {
                    StringBuilder sbDocIds = new StringBuilder();
                    // Only rows without a message contribute ids to the queries below; rows that
                    // already failed are left as they are.
                    DataRow[] oDtDataRows = oDtDocuments.Select("ISNULL(ERROR_MSG,'')=''");

                    if (oDtDataRows.Length > 0)
                    {
                        foreach (DataRow oDrRow in oDtDataRows)
                        {
                            int iRowDocId;
                            // Rows whose IDOC_ID is not an integer are skipped, so the list holds
                            // only numbers; rows with ids 12, "x" and 15 give "12,15".
                            if (!int.TryParse(oDrRow["IDOC_ID"].ToString(), out iRowDocId))
                                continue;
                            // Comma-joins the ids without a trailing separator so the string can
                            // be placed inside an SQL IN (...) list.
                            if (sbDocIds.Length == 0)
                                sbDocIds.Append(iRowDocId.ToString());
                            else
                                sbDocIds.Append("," + iRowDocId.ToString());
                        }
                    }
                    else
                        throw new Exception("There is no document for assign workflow.");


                    // The same id list feeds both the detail query and the later consolidated
                    // query.
                    string sDocIds = sbDocIds.ToString();

                    /// To get document details by filtering the document Id selected from general forms
                    #region ' Select...."

                    DataSet oDsMergeNewRow = new DataSet();

                    // The aliases (INT_REV_NO as REVISION_NO, COUT_BY as COUT_STATUS) and the
                    // empty ERROR_MSG column give the result the column names the caller's table
                    // and the checks below read. The inner join on FILE_INDEX returns only
                    // documents that have a file row.
                    arrSqlQuery[0] = "*, Select IDOC_ID,DOC_NO,DOC_DESCRIPTION,INT_REV_NO as REVISION_NO,COUT_BY AS COUT_STATUS,CREATED_BY,ORDER_ID,GENO_KEY,DOC_TYPE,DOC_STATUS,'' AS ERROR_MSG From DOC_INFO INNER JOIN FILE_INDEX FI " +
                    " ON FI.FILE_ID = DOC_INFO.FILE_ID " +
                     " Where IDOC_ID in(" + sDocIds + ")";
                    // A return of 1 means success; the result is checked only after the checkout
                    // column has been normalised.
                    iRetVal = oTools.GetData(oTools.Native, arrSqlQuery, ref oDsMergeNewRow, ref rsErr);
                    if (oDsMergeNewRow != null && oDsMergeNewRow.Tables.Count > 0 && oDsMergeNewRow.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsMergeNewRow.Tables[0].Rows.Count; i++)
                        {
                            // The raw COUT_BY value is collapsed to a flag: DBNull or "" becomes
                            // "0", and any other value, such as a user name, becomes "1". The
                            // per-row loop later treats "1" as checked out.
                            if (oDsMergeNewRow.Tables[0].Rows[i]["COUT_STATUS"] == System.DBNull.Value || oDsMergeNewRow.Tables[0].Rows[i]["COUT_STATUS"].ToString() == "")
                                oDsMergeNewRow.Tables[0].Rows[i]["COUT_STATUS"] = "0";
                            else
                                oDsMergeNewRow.Tables[0].Rows[i]["COUT_STATUS"] = "1";
                        }
                    }
                    #endregion
                    // If the query failed without a message, a stock message is used. The table
                    // and message go to UpdateDataSet before throwing, and the outer catch then
                    // copies the exception message into rsErr and returns -1.
                    if (iRetVal != 1)
                    {
                        if (rsErr.Length <= 0)
                            rsErr = MsgManager.GetMessage("M_5976");
                        UpdateDataSet(ref oDtDocuments, rsErr);
                        throw new Exception(MsgManager.GetMessage("M_5971") + rsErr);
                    }
                    if (oDsMergeNewRow != null && oDsMergeNewRow.Tables.Count > 0 && oDsMergeNewRow.Tables[0].Rows.Count > 0)
                    {
                        // DataTable.Merge brings the queried columns and values into the caller's
                        // table. How rows are matched depends on the primary key of the caller's
                        // table, which is set outside this method.
                        oDtDocuments.Merge(oDsMergeNewRow.Tables[0]);
                    }
                    else
                    {
                        // A successful query that returns no rows is treated as a failure, just
                        // like a failed query.
                        rsErr = MsgManager.GetMessage("M_5976");
                        UpdateDataSet(ref oDtDocuments, rsErr);
                        throw new Exception(MsgManager.GetMessage("M_5971"));
                    }

                    Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                    string sDocWFCreatedBy = string.Empty;
                    string sDocCheckedCreatedBy = string.Empty;
                    // Kept as the login name; the per-row loop resets it on each pass.
                    string sCurrentUser = oTools.LoginName;

                    int iRevNo = -1;

                    #region ' Checks for Wf Start '

                    /// These validations are done only for the documents selected for the starting the workflow.
                    DataSet oDsConsolidatedNames = null;

                    Utilities.WBSPublicTools oWBS = new Utilities.WBSPublicTools(ref oTools);

                    // Each row is checked in turn and a failure is written to its ERROR_MSG. The
                    // per-row try means an exception on one row marks only that row and the loop
                    // goes on.
                    foreach (DataRow drCSelDocs in oDtDocuments.Rows)
                    {
                        sDocWFCreatedBy = string.Empty;
                        sDocCheckedCreatedBy = string.Empty;
                        sCurrentUser = oTools.LoginName;
                        Shared.Enumerators.Workflow_operation eWfOprn = Shared.Enumerators.Workflow_operation.Assign;
                        wbs eWfWbsType = wbs.Document;

                        try
                        {
                            // TryParse leaves 0 in the out value on failure, so a non-numeric id
                            // or revision yields 0 or -1 as its starting value, respectively,
                            // after this call.
                            int.TryParse(drCSelDocs["IDOC_ID"].ToString(), out iDocID);
                            int.TryParse(drCSelDocs["REVISION_NO"].ToString(), out iRevNo);

                            // Rows that already carry a message, whether from the caller or from
                            // the merge step, are not checked again.
                            if (drCSelDocs["ERROR_MSG"].ToString().Length > 0)
                            {
                                continue;
                            }

                            // Any return other than 1 copies rsErr onto the row and skips the
                            // status checks for it.
                            iRetVal = IsDocumentExists(iDocID, ref bIsCheckedOut, ref rsErr);
                            if (iRetVal != 1)
                            {
                                drCSelDocs["ERROR_MSG"] = rsErr;
                                continue;
                            }


                            // No continue here on purpose, because the status checks below write
                            // only when ERROR_MSG is empty. The exact text "Checked Out" therefore
                            // survives, and the checked-out dialog later selects rows on that
                            // text.
                            if (drCSelDocs["COUT_STATUS"].ToString() == "1")
                                drCSelDocs["ERROR_MSG"] = "Checked Out";

                            sDocWFCreatedBy = drCSelDocs["CREATED_BY"].ToString();
                            int.TryParse(drCSelDocs["DOC_STATUS"].ToString(), out iDocStatus);
                            // Released documents with no prior message get a specific message
                            // pointing to a change request and skip the remaining checks.
                            if (iDocStatus == (int)vs.Released)
                            {
                                if (drCSelDocs["ERROR_MSG"].ToString() == "")
                                {
                                    drCSelDocs["ERROR_MSG"] = "This document is released and if you want to change it use CR";
                                    continue;
                                }
                            }

                            // Obsolete documents get their own message; a row already marked
                            // "Checked Out" keeps that text instead.
                            if (iDocStatus == (int)vs.Obsolete)
                            {
                                if (drCSelDocs["ERROR_MSG"].ToString() == "")
                                {
                                    drCSelDocs["ERROR_MSG"] = "This document is Obsolete and you cannot assign workflow";
                                    continue;
                                }
                            }

                            // This catch-all fires only for statuses other than InProcess that the
                            // two checks above did not already mark. Its position after them is
                            // what keeps the more specific released and obsolete messages.
                            if (iDocStatus != (int)vs.InProcess)
                            {
                                if (drCSelDocs["ERROR_MSG"].ToString() == "")
                                {
                                    drCSelDocs["ERROR_MSG"] = "Document is not in 'Work in progress' and cannot assign a new workflow at this stage";
                                    continue;
                                }
                            }
                        }
                        catch (Exception exdbconn)
                        {
                            // The exception text goes on the row and into rsErr; the loop then
                            // moves on to the next row.
                            drCSelDocs["ERROR_MSG"] = exdbconn.Message;
                            rsErr = exdbconn.Message;
                            iRetVal = -1;
                        }
                    }
                    oWF = null;

                    #region ' Consolidated name '

                    // A second query over every id in sDocIds, including rows the loop marked with
                    // an error. DOC_HAS_WF is 1 when a WF_RUN row of type DOC with STATUS 0 exists
                    // for the document, and TSK_HAS_WF is 1 when such a run exists for its WBS
                    // task. The filter flags default to 0. WF_TEAM_ID uses the document's own
                    // DOC_WF_TEAM_ID when it is above 0 and otherwise the DP_LEVEL_DOC team, for
                    // example 0 and 7 give 7. The inner join on DP_LEVEL_DOC keeps only documents
                    // with a matching GENO_KEY.
                    arrSqlQuery[0] = "*,SELECT DI.IDOC_ID,DI.DOC_NO,DI.SHEET_NO,DI.DOC_DESCRIPTION,DI.ORDER_ID,DI.AREACODE_ID,DI.SYSTEM_ID,OM.ORDER_NO,DPD.GENO_KEY " +
                       " ,CASE WHEN ISNULL(WR1.RUN_ID,0) =0 THEN 0 ELSE 1 END AS DOC_HAS_WF " +
                        " ,CASE WHEN  ISNULL(WR2.RUN_ID,0) =0  THEN 0 ELSE 1 END AS TSK_HAS_WF " +
                        " ,ISNULL(OA.FILTER_TASK_RES_AREA,0) AS FILTER_TASK_RES_AREA,ISNULL(OS.FILTER_TASK_RES_SYSTEM,0) AS FILTER_TASK_RES_SYSTEM " +
                        " ,CASE WHEN ISNULL(DI.DOC_WF_TEAM_ID,0) > 0 THEN DI.DOC_WF_TEAM_ID ELSE ISNULL(DPD.WORK_FLOW_TEAM_ID,0) END AS WF_TEAM_ID "+
                        " FROM DOC_INFO DI " +
                        " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DI.ORDER_ID " +
                        " LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DI.IDOC_ID AND WR1.OBJECT_TYPE='DOC' AND WR1.STATUS=0 " +
                        " LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID=DI.IDOC_ID AND WO.OBJECT_TYPE=0 AND LINK_TYPE=0 " +
                        " LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID " +
                        " LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=WO.TASK_ID AND WR2.OBJECT_TYPE='TSK' AND WR2.STATUS=0 " +
                        " LEFT JOIN ORDER_SYSTEM OS  ON OM.ORDER_ID=OS.ORDER_ID AND OS.ORD_SYS_ID=DI.SYSTEM_ID " +
                        " LEFT JOIN ORDER_AREA OA  ON OM.ORDER_ID=OA.ORDER_ID AND OA.ORD_AREA_ID=DI.AREACODE_ID " +
                        " INNER JOIN DP_LEVEL_DOC DPD ON DPD.GENO_KEY = DI.GENO_KEY "+
                        " WHERE IDOC_ID IN(" + sDocIds + ") ";
                    // Unlike the detail query, only -1 counts as failure here. On failure or when
                    // no rows return, every check is skipped and the flow goes straight to the
                    // assignment phase with iWorkflowTeamID still 0.
                    if (oTools.GetData(oTools.Native, arrSqlQuery, ref oDs, ref rsErr) != -1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {

                            #region Items from Different Projects
                            DataRow[] drDif = null;
                            // Every row's ORDER_NO is compared with the first row's. Orders A, A
                            // and B give one mismatch, and the whole selection is rejected.
                            string strOrderNo = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                            drDif = oDs.Tables[0].Select("ORDER_NO <> '" + strOrderNo + "'");

                            if (drDif != null && drDif.Length > 0)
                            {
                                DataSet dsByOrder = new DataSet();
                                // Builds a display-only table for frmMessageDetails; the Contains
                                // guards simply add each column once on a new table.
                                dsByOrder.Tables.Add();
                                if (!dsByOrder.Tables[0].Columns.Contains("Document Number"))
                                    dsByOrder.Tables[0].Columns.Add("Document Number", typeof(System.String));
                                if (!dsByOrder.Tables[0].Columns.Contains("Document Description"))
                                    dsByOrder.Tables[0].Columns.Add("Document Description", typeof(System.String));
                                if (!dsByOrder.Tables[0].Columns.Contains("Sheet Number"))
                                    dsByOrder.Tables[0].Columns.Add("Sheet Number", typeof(System.String));
                                if (!dsByOrder.Tables[0].Columns.Contains("Project Id"))
                                    dsByOrder.Tables[0].Columns.Add("Project Id", typeof(System.String));

                                // All rows are listed, not just the mismatched ones, so the user
                                // sees the project of every selected document.
                                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                                {
                                    DataRow drNew = dsByOrder.Tables[0].NewRow();
                                    drNew["Document Number"] = oDs.Tables[0].Rows[i]["DOC_NO"].ToString();
                                    drNew["Sheet Number"] = oDs.Tables[0].Rows[i]["SHEET_NO"].ToString();
                                    drNew["Document Description"] = oDs.Tables[0].Rows[i]["DOC_DESCRIPTION"].ToString();
                                    drNew["Project Id"] = oDs.Tables[0].Rows[i]["ORDER_NO"].ToString();
                                    dsByOrder.Tables[0].Rows.Add(drNew);
                                    // Added as an expression column with a constant text, so every
                                    // row, including ones added before the column existed, shows
                                    // the same reason.
                                    if (!dsByOrder.Tables[0].Columns.Contains("Reason for failure"))
                                        dsByOrder.Tables[0].Columns.Add("Reason for failure", typeof(System.String), "'Selected documents have different projects.'");
                                }
                                dsByOrder.AcceptChanges();
                                frmMessageDetails fmDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                fmDetails.sShowMessage = MsgManager.GetMessage("M_9380");
                                fmDetails.UIFrom = "Documents with different projects";
                                fmDetails.oDsValues = dsByOrder;
                                fmDetails.BringToFront();
                                // The dialog is informational here; whatever the user chooses, the
                                // method returns -1 with "Operation cancelled.".
                                fmDetails.ShowDialog();

                                drDif = null;
                                rsErr = "Operation cancelled.";
                                return -1;
                            }
                            #endregion

                            // Must run before the team comparison below so that project genealogy
                            // teams replace the ids derived in the query.
                            AssignProjectDefaultWorkflow(ref oDs);

                            #region Items With Different WorkflowTeamId
                            DataRow[] drWFID = null;
                            string strWorkflowTeamId = string.Empty;
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                // If any row's team differs from the first row's, every row is set
                                // to 0 so that no team is preselected. Teams 5, 5 and 7 become 0,
                                // 0 and 0, while 5, 5 and 5 stay unchanged.
                                if (oDs.Tables[0].Rows[0]["WF_TEAM_ID"] != System.DBNull.Value)
                                {
                                    strWorkflowTeamId = oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                                    drWFID = oDs.Tables[0].Select("WF_TEAM_ID <> '" + strWorkflowTeamId + "'");
                                    if (drWFID != null && drWFID.Length > 0)
                                    {
                                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                                        {
                                            oDs.Tables[0].Rows[i]["WF_TEAM_ID"] = 0;
                                        }
                                    }
                                }
                            }
                            // Commits the team edits so the later row removals and Select calls
                            // work on settled rows.
                            oDs.AcceptChanges();
                            #endregion

                            #region Checked Out Documents
                            DataSet dsByCheckOut = new DataSet();
                            dsByCheckOut.Tables.Add();
                            if (!dsByCheckOut.Tables[0].Columns.Contains("Document Number"))
                                dsByCheckOut.Tables[0].Columns.Add("Document Number", typeof(System.String));
                            if (!dsByCheckOut.Tables[0].Columns.Contains("Document Description"))
                                dsByCheckOut.Tables[0].Columns.Add("Document Description", typeof(System.String));
                            if (!dsByCheckOut.Tables[0].Columns.Contains("Reason for failure"))
                                dsByCheckOut.Tables[0].Columns.Add("Reason for failure", typeof(System.String));

                            // Reads the caller's table, not oDs, because the "Checked Out" marker
                            // was written there in the per-row loop.
                            drDif = oDtDocuments.Select("ERROR_MSG = 'Checked Out'");
                            if (drDif != null && drDif.Length > 0)
                            {
                                for (int i = 0; i < drDif.Length; i++)
                                {
                                    DataRow drNew = dsByCheckOut.Tables[0].NewRow();
                                    drNew["Document Number"] = drDif[i]["DOC_NO"].ToString();
                                    drNew["Document Description"] = drDif[i]["DOC_DESCRIPTION"].ToString();
                                    drNew["Reason for failure"] = "Document has been checked out.";
                                    dsByCheckOut.Tables[0].Rows.Add(drNew);
                                }
                                dsByCheckOut.AcceptChanges();
                                frmMessageDetails fmDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                fmDetails.sShowMessage = MsgManager.GetMessage("M_9382") + "\r\n" + MsgManager.GetMessage("M_9335");
                                fmDetails.UIFrom = "Checked out Documents";
                                fmDetails.oDsValues = dsByCheckOut;
                                fmDetails.BringToFront();
                                fmDetails.ShowDialog();
                                // frmMessageDetails exposes its result as a string here; anything
                                // other than "OK" cancels the whole operation, while OK continues
                                // without the checked-out documents.
                                if (fmDetails.DialogResult != "OK")
                                {
                                    rsErr = "Operation cancelled.";
                                    return -1;
                                }
                                else
                                {
                                    // On OK, each checked-out document is removed from both the
                                    // caller's table and oDs, so later checks and the assignment
                                    // dialog never see it. Each id is expected to be found in both
                                    // tables; an empty match throws on [0], and the outer catch
                                    // then returns -1.
                                    DataRow[] drChkOut = null;
                                    DataRow[] drRemove = null;
                                    for (int i = 0; i < drDif.Length; i++)
                                    {
                                        drChkOut = oDtDocuments.Select("IDOC_ID = '" + drDif[i]["IDOC_ID"].ToString() + "'");
                                        drRemove = oDs.Tables[0].Select("IDOC_ID = '" + drDif[i]["IDOC_ID"].ToString() + "'");

                                        oDtDocuments.Rows.Remove(drChkOut[0]);
                                        oDs.Tables[0].Rows.Remove(drRemove[0]);
                                    }
                                }
                                drDif = null;
                            }
                            #endregion

                            #region Items From Different Areas
                            // The area rule applies only when at least one remaining row has
                            // FILTER_TASK_RES_AREA set to 1. Then every row must share the first
                            // row's AREACODE_ID, otherwise the selection is rejected outright.
                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                drDif = oDs.Tables[0].Select("FILTER_TASK_RES_AREA = 1");
                                if (drDif != null && drDif.Length > 0)
                                {
                                    string strAreaCodeId = oDs.Tables[0].Rows[0]["AREACODE_ID"].ToString();
                                    DataRow[] drDifArea = oDs.Tables[0].Select("AREACODE_ID <> '" + strAreaCodeId + "'");
                                    if (drDifArea != null && drDifArea.Length > 0)
                                    {
                                        DataSet dsByArea = new DataSet();
                                        dsByArea.Tables.Add();
                                        if (!dsByArea.Tables[0].Columns.Contains("Document Number"))
                                            dsByArea.Tables[0].Columns.Add("Document Number", typeof(System.String));
                                        if (!dsByArea.Tables[0].Columns.Contains("Sheet Number"))
                                            dsByArea.Tables[0].Columns.Add("Sheet Number", typeof(System.String));
                                        if (!dsByArea.Tables[0].Columns.Contains("Document Description"))
                                            dsByArea.Tables[0].Columns.Add("Document Description", typeof(System.String));
                                        if (!dsByArea.Tables[0].Columns.Contains("Order Number"))
                                            dsByArea.Tables[0].Columns.Add("Order Number", typeof(System.String));

                                        // As with projects, every row is listed, so the user can
                                        // compare the areas.
                                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                                        {
                                            DataRow drNew = dsByArea.Tables[0].NewRow();
                                            drNew["Document Number"] = oDs.Tables[0].Rows[i]["DOC_NO"].ToString();
                                            drNew["Sheet Number"] = oDs.Tables[0].Rows[i]["SHEET_NO"].ToString();
                                            drNew["Document Description"] = oDs.Tables[0].Rows[i]["DOC_DESCRIPTION"].ToString();
                                            drNew["Order Number"] = oDs.Tables[0].Rows[i]["ORDER_NO"].ToString();
                                            dsByArea.Tables[0].Rows.Add(drNew);
                                            if (!dsByArea.Tables[0].Columns.Contains("Reason for failure"))
                                                dsByArea.Tables[0].Columns.Add("Reason for failure", typeof(System.String), "'Selected documents have different area.'");
                                        }
                                        dsByArea.AcceptChanges();
                                        frmMessageDetails fmDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                        fmDetails.sShowMessage = MsgManager.GetMessage("M_9375");
                                        fmDetails.UIFrom = "Documents with different area";
                                        fmDetails.oDsValues = dsByArea;
                                        fmDetails.BringToFront();
                                        fmDetails.ShowDialog();

                                        drDif = null;
                                        rsErr = "Operation cancelled.";
                                        return -1;
                                    }
                                }
                            }
                            #endregion

                            #region Items From Different Systems
                            // Same pattern as the area rule, keyed on FILTER_TASK_RES_SYSTEM and
                            // SYSTEM_ID; a mismatch shows the list and returns -1.
                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                drDif = oDs.Tables[0].Select("FILTER_TASK_RES_SYSTEM = 1");
                                if (drDif != null && drDif.Length > 0)
                                {
                                    string strSystemId = oDs.Tables[0].Rows[0]["SYSTEM_ID"].ToString();
                                    DataRow[] drDifSystem = oDs.Tables[0].Select("SYSTEM_ID <> '" + strSystemId + "'");
                                    if (drDifSystem != null && drDifSystem.Length > 0)
                                    {
                                        DataSet dsBySystem = new DataSet();
                                        dsBySystem.Tables.Add();
                                        if (!dsBySystem.Tables[0].Columns.Contains("Document Number"))
                                            dsBySystem.Tables[0].Columns.Add("Document Number", typeof(System.String));
                                        if (!dsBySystem.Tables[0].Columns.Contains("Sheet Number"))
                                            dsBySystem.Tables[0].Columns.Add("Sheet Number", typeof(System.String));
                                        if (!dsBySystem.Tables[0].Columns.Contains("Document Description"))
                                            dsBySystem.Tables[0].Columns.Add("Document Description", typeof(System.String));
                                        if (!dsBySystem.Tables[0].Columns.Contains("Order Number"))
                                            dsBySystem.Tables[0].Columns.Add("Order Number", typeof(System.String));

                                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                                        {
                                            DataRow drNew = dsBySystem.Tables[0].NewRow();
                                            drNew["Document Number"] = oDs.Tables[0].Rows[i]["DOC_NO"].ToString();
                                            drNew["Sheet Number"] = oDs.Tables[0].Rows[i]["SHEET_NO"].ToString();
                                            drNew["Document Description"] = oDs.Tables[0].Rows[i]["DOC_DESCRIPTION"].ToString();
                                            drNew["Order Number"] = oDs.Tables[0].Rows[i]["ORDER_NO"].ToString();
                                            dsBySystem.Tables[0].Rows.Add(drNew);
                                            if (!dsBySystem.Tables[0].Columns.Contains("Reason for failure"))
                                                dsBySystem.Tables[0].Columns.Add("Reason for failure", typeof(System.String), "'Selected documents have different system.'");
                                        }
                                        dsBySystem.AcceptChanges();
                                        frmMessageDetails fmDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                        fmDetails.sShowMessage = MsgManager.GetMessage("M_9377");
                                        fmDetails.UIFrom = "Documents with different system";
                                        fmDetails.oDsValues = dsBySystem;
                                        fmDetails.BringToFront();
                                        fmDetails.ShowDialog();

                                        drDif = null;
                                        rsErr = "Operation cancelled.";
                                        return -1;
                                    }
                                }
                            }
                            #endregion

                            #region Assigned Document and Task
                            // One table collects both kinds of existing-workflow failures, so the
                            // user sees them in a single dialog after both passes.
                            DataSet dsByDocAndTask = new DataSet();
                            dsByDocAndTask.Tables.Add();
                            if (!dsByDocAndTask.Tables[0].Columns.Contains("Document Number"))
                                dsByDocAndTask.Tables[0].Columns.Add("Document Number", typeof(System.String));
                            if (!dsByDocAndTask.Tables[0].Columns.Contains("Document Description"))
                                dsByDocAndTask.Tables[0].Columns.Add("Document Description", typeof(System.String));
                            if (!dsByDocAndTask.Tables[0].Columns.Contains("Sheet Number"))
                                dsByDocAndTask.Tables[0].Columns.Add("Sheet Number", typeof(System.String));
                            if (!dsByDocAndTask.Tables[0].Columns.Contains("Reason for failure"))
                                dsByDocAndTask.Tables[0].Columns.Add("Reason for failure", typeof(System.String));

                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                // Documents that already have a run are not fatal; they are listed
                                // and removed, and the remaining documents carry on.
                                drDif = oDs.Tables[0].Select("DOC_HAS_WF = 1");
                                if (drDif != null && drDif.Length > 0)
                                {
                                    for (int i = 0; i < drDif.Length; i++)
                                    {
                                        DataRow drNew = dsByDocAndTask.Tables[0].NewRow();
                                        drNew["Document Number"] = drDif[i]["DOC_NO"].ToString();
                                        drNew["Sheet Number"] = drDif[i]["SHEET_NO"].ToString();
                                        drNew["Document Description"] = drDif[i]["DOC_DESCRIPTION"].ToString();
                                        drNew["Reason for failure"] = "The document already has workflow.";
                                        dsByDocAndTask.Tables[0].Rows.Add(drNew);
                                    }
                                    dsByDocAndTask.AcceptChanges();

                                    DataRow[] drRemove = null;
                                    for (int i = 0; i < drDif.Length; i++)
                                    {
                                        drRemove = oDtDocuments.Select("IDOC_ID = '" + drDif[i]["IDOC_ID"].ToString() + "'");
                                        // Select returns the row objects themselves, so drDif[i]
                                        // can be removed from oDs directly, while the caller's row
                                        // is found by id.
                                        oDs.Tables[0].Rows.Remove(drDif[i]);
                                        oDtDocuments.Rows.Remove(drRemove[0]);
                                    }
                                    drDif = null;
                                }
                            }

                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                // Runs on the rows left after the document pass, so a document
                                // flagged both ways is listed once, with the document reason.
                                drDif = oDs.Tables[0].Select("TSK_HAS_WF = 1");
                                if (drDif != null && drDif.Length > 0)
                                {
                                    for (int i = 0; i < drDif.Length; i++)
                                    {
                                        DataRow drNew = dsByDocAndTask.Tables[0].NewRow();
                                        drNew["Document Number"] = drDif[i]["DOC_NO"].ToString();
                                        drNew["Sheet Number"] = drDif[i]["SHEET_NO"].ToString();
                                        drNew["Document Description"] = drDif[i]["DOC_DESCRIPTION"].ToString();
                                        drNew["Reason for failure"] = "Document linked to the task has workflow";
                                        dsByDocAndTask.Tables[0].Rows.Add(drNew);
                                    }
                                    dsByDocAndTask.AcceptChanges();

                                    DataRow[] drRemove = null;
                                    for (int i = 0; i < drDif.Length; i++)
                                    {
                                        drRemove = oDtDocuments.Select("IDOC_ID = " + drDif[i]["IDOC_ID"].ToString());
                                        oDs.Tables[0].Rows.Remove(drDif[i]);
                                        oDtDocuments.Rows.Remove(drRemove[0]);
                                    }
                                    drDif = null;
                                }
                            }
                            // Shown only if either pass removed something; OK proceeds with what
                            // is left, and any other result cancels with -1.
                            if (dsByDocAndTask != null && dsByDocAndTask.Tables.Count > 0 && dsByDocAndTask.Tables[0].Rows.Count > 0)
                            {
                                frmMessageDetails fmDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                fmDetails.sShowMessage = MsgManager.GetMessage("M_9393") + "\r\n" + MsgManager.GetMessage("M_9335");
                                fmDetails.UIFrom = "Failed to assign workflow";
                                fmDetails.oDsValues = dsByDocAndTask;
                                fmDetails.BringToFront();
                                fmDetails.ShowDialog();
                                if (fmDetails.DialogResult != "OK")
                                {
                                    rsErr = "Operation cancelled.";
                                    return -1;
                                }
                            }
                            #endregion

                            // A team is preselected only when every remaining row has a nonzero
                            // WF_TEAM_ID. After the uniformity step those values are all equal, so
                            // 4 and 4 give 4, while 4 and 0 give none.
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] drFilter = null;
                                drFilter = oDs.Tables[0].Select("WF_TEAM_ID <> 0");
                                if (drFilter != null && drFilter.Length > 0 && drFilter.Length == oDs.Tables[0].Rows.Count)
                                {
                                    int.TryParse(drFilter[0]["WF_TEAM_ID"].ToString(), out iWorkflowTeamID);
                                }
                            }
                        }
                    }
                    #endregion

                    #endregion

                    // The assignment phase has its own catch, which logs the error and returns -1
                    // without reaching the outer catch.
                    try
                    {
                        // Pruning can empty the caller's table, for example when every document
                        // was checked out or already had a workflow.
                        if (oDtDocuments == null || oDtDocuments.Rows.Count == 0)
                            throw new Exception("There is no document to assign workflow.");
                        // When every remaining row has a message, the first row's message becomes
                        // the error returned to the caller.
                        if (oDtDocuments.Select("ISNULL(ERROR_MSG,'')<>''").Length == oDtDocuments.Rows.Count)
                            throw new Exception(oDtDocuments.Rows[0]["ERROR_MSG"].ToString());

                        /// To check the Security Rights to start the workflow
                        foreach (DataRow drSecDoc in oDtDocuments.Rows)
                        {
                            // Rows with a message are not security-checked, but they stay in the
                            // table that is passed to the assignment dialog.
                            if (drSecDoc["ERROR_MSG"].ToString().Length > 0)
                                continue;
                            int.TryParse(drSecDoc["IDOC_ID"].ToString(), out iDocID);
                            rsErr = string.Empty;
                            // One document without the StartWorkflow right aborts the whole
                            // assignment. A non-empty rsErr counts as a failure even when the call
                            // returns Success, which is why rsErr is cleared first.
                            iRetval = oNGCSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(iDocID, NucleusEnumerators.Nucleus_Objects.Document,
                                NucleusEnumerators.Document.Security.StartWorkflow, oTools.LoginName, ref oSAccess, ref rsErr);
                            if (iRetval != NucleusEnumerators.ReturnCode_Nucleus.Success || rsErr.Length > 0)
                            {
                                iSucess = -1;
                                throw new Exception(rsErr.Length > 0 ? rsErr : "You do not have rights to start workflow.");
                            }
                        }

                        // The dialog receives the caller's table by reference and is configured
                        // for several documents of object type "DOC" at once. A team id is pushed
                        // only when one was resolved above.
                        frmAssignWF _frmAssignWF = new frmAssignWF(ref oDtDocuments, ref oTools);
                        _frmAssignWF.bIsMultipleAssign = true;
                        _frmAssignWF.ShowWorkflowsWithExternalStages = true;
                        _frmAssignWF.sObjectType = "DOC";
                        if (iWorkflowTeamID > 0)
                            _frmAssignWF.iWorkFlowTeamID = iWorkflowTeamID;

                        _frmAssignWF.ShowDialog();

                        // The bypass choice and success code are copied into class fields before
                        // the cancel check, so callers can read them whichever way the dialog
                        // closed.
                        bBypassOnStartWf = _frmAssignWF.BypassOnStartWorkFlow;
                        iAssignSucess = _frmAssignWF.iAssignSuccess;
                        /// Cancel button clicked
                        if (_frmAssignWF.DialogResult == DialogResult.Cancel)
                        {
                            // On cancel the bypass flag is reset and the cancel flag is raised, so
                            // a caller does not act on a bypass the user abandoned.
                            bBypassOnStartWf = false;
                            bAssignWf_FromApproveCancelled = true;
                            rsErr = MsgManager.GetMessage("M_6607");
                            iRetVal = -1;
                            return iRetVal;
                        }
                        // A failed assignment returns -1 and leaves rsErr as it was.
                        if (_frmAssignWF.iAssignSuccess == -1)
                        {
                            iRetVal = -1;
                            return iRetVal;
                        }
                        // Only a successful assignment with bypass chosen triggers
                        // BypassDocs_OnStartWf. It is given the IDOC_ID of every row still in the
                        // table, as strings.
                        if (_frmAssignWF.iAssignSuccess == 1 && bBypassOnStartWf)
                        {
                            // to send notification as bypass start is done on Assign
                            string[] arrDocNames = new string[oDtDocuments.Rows.Count];
                            for (int i = 0; i < oDtDocuments.Rows.Count; i++)
                            {
                                arrDocNames[i] = oDtDocuments.Rows[i]["IDOC_ID"].ToString();
                            }
                            BypassDocs_OnStartWf(arrDocNames);
                        }
                        _frmAssignWF.Dispose();
                    }
                    catch (Exception assignwfEx)
                    {
                        // Errors from the dialog or the security loop end up here. A failure while
                        // logging is swallowed so that the original message still reaches the
                        // caller.
                        rsErr = assignwfEx.Message;
                        try
                        {
                            oTools.ErrorLog(assignwfEx.ToString(), assignwfEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch { }
                        iRetVal = -1;
                        return iRetVal;
                    }

                    iSucess = 1;
                }
                else
                    throw new Exception("There is no document to assign workflow.");
            }
            catch (Exception ex)
            {
                // Catches the exceptions thrown above for empty selections and failed detail
                // queries, as well as unexpected errors, and turns them into rsErr plus a -1
                // return.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                iRetVal = -1;
            }
            // On the success path this is the value last stored in iRetVal by the detail query or
            // the per-row existence checks.
            return iRetVal;
        }

        #endregion

        #region ' Assign Project Default Workflow '
        /// <summary>
        /// For each document row, looks up the ORDER_GENEALOGY team for the row's ORDER_ID and
        /// GENO_KEY, joined to WF_TEAM_MST. When a non-empty team id is found, it overwrites the
        /// row's WF_TEAM_ID. Rows without a match keep the value from the consolidated query, and
        /// an exception on one row is swallowed so that only that row stays unchanged.
        /// </summary>
        private void AssignProjectDefaultWorkflow(ref DataSet oDsDocDetails)
        {
            if (oDsDocDetails != null && oDsDocDetails.Tables.Count > 0 && oDsDocDetails.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < oDsDocDetails.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        string[] sTemDataArray = new string[1];
                        string sData = string.Empty;
                        int irVal = -1;
                        DataSet oDSTempData = new DataSet();
                        if (oDsDocDetails.Tables[0].Rows[i]["ORDER_ID"] != null)
                        {
                            // The query text is built from the row's ORDER_ID and GENO_KEY, so
                            // both must be numeric for it to filter the right genealogy row.
                            sTemDataArray[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME FROM ORDER_GENEALOGY OG INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID WHERE order_id=" + oDsDocDetails.Tables[0].Rows[i]["ORDER_ID"]?.ToString() + " AND Geno_key=" + oDsDocDetails.Tables[0].Rows[i]["GENO_KEY"]?.ToString();
                            irVal = oTools.GetData(oTools.Native, sTemDataArray, ref oDSTempData, ref sData);
                            // The value is replaced only when the lookup returns 1 and its first
                            // row has a non-null, non-empty WF_TEAM_ID; any extra result rows are
                            // ignored.
                            if (irVal == 1 && oDSTempData != null && oDSTempData.Tables.Count > 0 && oDSTempData.Tables[0].Rows.Count > 0 && oDSTempData.Tables[0].Rows[0]["WF_TEAM_ID"] != System.DBNull.Value && oDSTempData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                            {
                                if (oDSTempData.Tables[0].Rows[0]["WF_TEAM_ID"] != System.DBNull.Value)
                                    oDsDocDetails.Tables[0].Rows[i]["WF_TEAM_ID"] = oDSTempData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                            }
                        }
                        // Commits after each row, so an exception on a later row cannot leave
                        // earlier edits pending.
                        oDsDocDetails.AcceptChanges();
                    }
                    catch (Exception) { }


                }
            }
        }
        #endregion

        #region ' Edit Release Transmittal '
        /// Objective : To allow authorized users to edit doc properties &
        /// upload file and make new revision when transmittal release is performed.
        /// Input Parameters : Doc ID,ref sErr.
        //Output Parameter : -1 or 1.
        private int CheckEditReleasedTransSec(int iDocId, ref string sErr)
        {
            // Created lazily below, only for documents that need the extra rights check.
            CSecurity oGCSecurity = null;
            bool result = false;
            int iRetVal = -1;
            int iSuccess = -1;
            string[] sql = new string[1];
            DataSet ods = new DataSet();
            string sData = string.Empty;
            try
            {
                Nucleus_GateWay.cDocument oDoc = new cDocument(ref oTools);

                // CheckoutPrerequisites fills ods; a -1 result returns -1 at once, with sErr left
                // as that call set it.
                if ((int)oDoc.CheckoutPrerequisites(iDocId, ref ods, ref sErr) == -1)
                {
                    iSuccess = -1;
                    return iSuccess;
                }
                int iUserRevisionRequired = 0;
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    // A missing or non-numeric USER_REVISION_REQUIRED leaves 0, which means the
                    // security check is skipped and the result is 1.
                    int.TryParse(ods.Tables[0].Rows[0]["USER_REVISION_REQUIRED"].ToString(), out iUserRevisionRequired);
                }
                // A value of 1 maps to iRetVal 0, which marks the document as needing the
                // delete-level rights check; any other value needs none.
                if (iUserRevisionRequired == 1)
                    iRetVal = 0;
                else
                    iRetVal = 1;
                iSuccess = 1;
                if (iRetVal == 0)
                {
                    if (oGCSecurity == null)
                        oGCSecurity = new WSecurity.CSecurity(ref oTools);

                    result = false;
                    // The user must hold Delete access on the document; a false result turns the
                    // overall answer into -1.
                    result = oGCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocId, oTools.LoginName, CSecurity.SecurityAccess.Delete, ref sErr);//3=delete
                    if (!result)
                    {
                        iSuccess = -1;
                    }
                }
            }
            catch (Exception) { iSuccess = -1; }
            // Returns 1 when the prerequisites pass and, where required, the delete right is held;
            // otherwise -1, including when an exception occurs.
            return iSuccess;
        }
        #endregion

        #endregion



    }
}
