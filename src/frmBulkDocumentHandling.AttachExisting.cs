/*
 * Matches documents to the tasks of one work breakdown structure by a shared custom characteristic
 * value, lets the user tick rows, and attaches the ticked documents to their tasks.
 * MatchExistingDocsWithCustomChar loads the candidate rows into the shared oDsGrid DataSet, names
 * its first table "Documents" and binds it to gvDocuments. chkSelectAll and the grid checkboxes
 * set each row's ICHK flag. AttachExisting then reads the ICHK rows from oDsGrid, batches them
 * into the Nucleus attach schema and writes each outcome back into the COMMENTS and PROCESS_STATUS
 * columns, so it relies on the DOCUMENT_ID, TASK_ID, RELATION, WEIGHTAGE and SRLNO columns that
 * the matching query supplies. GetTaskCustomProperty builds a DataSet of task characteristic
 * values, definitions and list values for a WBS, and dropping a characteristic column in the grid
 * reopens the characteristics editor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using Nucleus_GateWay;
using System.Linq;

namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the document grid with every task of the current WBS that carries the
        /// characteristic whose name equals sBasicValue, each paired with the documents holding the
        /// same value in that characteristic's field. The characteristic's CHAR_ID and FIELD_NAME
        /// come from the GetCustomProperties result. If that result has no rows or no name matches,
        /// the grid is left as it was. Errors from the query are shown in a message box rather than
        /// thrown.
        /// </summary>
        private void MatchExistingDocsWithCustomChar()
        {

            string[] da = new string[1];
            DataSet ds = new DataSet();
            string sErr = string.Empty;
            int ret = 0;

            try
            {
                GetCustomProperties(ref ds, ref sErr);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Picks the definition row by name, and only the first match is used. It
                    // supplies the CHAR_ID for {1} and the FIELD_NAME that {2} splices in as a
                    // column name on both the task and the document detail tables.
                    DataRow[] rowArray = ds.Tables[0].Select("CHAR_NAME='" + sBasicValue + "'");
                    if (rowArray.Length > 0)
                    {
                        DataSet DS1 = new DataSet();
                        // The two queries differ only in the RELATION literal: checked gives
                        // 'Link', otherwise 'Refer'. AttachExisting turns 'Link' into LINK_TYPE 0
                        // with the row's weightage, and anything else into LINK_TYPE 1 with
                        // weightage 0.
                        if (rdoLinkType.Checked)
                        {
                            // OUTER APPLY D returns one row per document of a class holding the
                            // same characteristic whose field value equals the task's. A task
                            // matching two documents therefore yields two grid rows, and a task
                            // matching none yields one row with null document columns, which
                            // MATCH_EXIST labels 'UNMATCHED'. SRLNO numbers the output rows in
                            // TASK_ID order. That ORDER BY also keeps each task's rows adjacent,
                            // which AttachExisting's per-task batching depends on.
                            da[0] = string.Format(@"*,  SELECT 0 AS ICHK, CAST(ROW_NUMBER() OVER(ORDER BY WD.TASK_ID ASC) AS INT)AS SRLNO, WD.TASK_ID,WD.TASK_NAME,WD.GENO_KEY AS TSK_GENO_TYPE , TSK_GEN.TSK_GENEALOGY_STRING AS TASK_GENEALOGY,D.*,CASE WHEN MATCH IS NULL THEN 'UNMATCHED' ELSE 'MATCHED' END AS MATCH_EXIST,'' as FILE_URL,1 as IS_ADD_PHY_DOC
FROM CUSTOM_TASK_CHAR_DETAILS COCDT
INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = COCDT.OBJECT_ID AND COCDT.OBJECT_TYPE = 1 AND WD.WBS_ID = {0}
 INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID = WD.GENO_KEY AND CL.OBJ_TYPE = 1
 INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = CL.CLASS_ID AND CCM.CHAR_ID = {1}
OUTER APPLY(
            SELECT DI.IDOC_ID AS DOCUMENT_ID, DI.DOC_NO AS DOCUMENT_NO, TASK_NAME, COCDD.{2}, COCDD.{2} AS[a2],
            INT_REV_NO AS REV_NO_ID, REV_NO_VALUE AS REV_NO, DI.SHEET_NO, DI.NO_OF_SHEETS, REV_SERIES_ID AS REV_ID, 'Link' AS RELATION,
            1 AS WEIGHTAGE, GEN.GENEALOGY_STRING AS DOCUMENT_GENEALOGY, DI.GENO_KEY AS GENO_TYPE,
            CASE WHEN DI.DOC_NO IS NOT NULL THEN 'MATCHED' ELSE 'UNMATCHED' END AS MATCH
            FROM  CUSTOM_DOC_CHAR_DETAILS COCDD
            INNER JOIN DOC_INFO DI ON DI.IDOC_ID = COCDD.OBJECT_ID AND COCDD.OBJECT_TYPE = 0
            INNER JOIN GENEALOGY GEN ON GEN.GENO_KEY = DI.GENO_KEY
            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID = DI.GENO_KEY AND CL.OBJ_TYPE = 0
            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = CL.CLASS_ID AND CCM.CHAR_ID ={1}
            WHERE COCDD.{2} = COCDT.{2}
		)D
OUTER APPLY
        (
            SELECT COUNT(1) CNT FROM
            CUSTOM_DOC_CHAR_DETAILS COCDD
            INNER JOIN DOC_INFO DI ON DI.IDOC_ID = COCDD.OBJECT_ID AND COCDD.OBJECT_TYPE = 0
            INNER JOIN GENEALOGY GEN ON GEN.GENO_KEY = DI.GENO_KEY
             INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID = DI.GENO_KEY AND CL.OBJ_TYPE = 0
            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = CL.CLASS_ID AND CCM.CHAR_ID = {1}
            WHERE COCDD.{2} = COCDT.{2}
        )C
OUTER APPLY
        (
            SELECT TOP 1 GENTSK.GENEALOGY_STRING AS TSK_GENEALOGY_STRING
            FROM GENEALOGY GENTSK
            WHERE GENTSK.GENO_KEY = WD.GENO_KEY
         ) TSK_GEN
ORDER BY WD.TASK_ID", iWbsId, rowArray[0]["CHAR_ID"].ToString(), rowArray[0]["FIELD_NAME"].ToString());
                        }
                        else
                        {
                            da[0] = string.Format(@"*,  SELECT 0 AS ICHK, CAST(ROW_NUMBER() OVER(ORDER BY WD.TASK_ID ASC) AS INT)AS SRLNO, WD.TASK_ID,WD.TASK_NAME,WD.GENO_KEY AS TSK_GENO_TYPE , TSK_GEN.TSK_GENEALOGY_STRING AS TASK_GENEALOGY,D.*,CASE WHEN MATCH IS NULL THEN 'UNMATCHED' ELSE 'MATCHED' END AS MATCH_EXIST,'' as FILE_URL,1 as IS_ADD_PHY_DOC
FROM CUSTOM_TASK_CHAR_DETAILS COCDT
INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = COCDT.OBJECT_ID AND COCDT.OBJECT_TYPE = 1 AND WD.WBS_ID = {0}
 INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID = WD.GENO_KEY AND CL.OBJ_TYPE = 1
 INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = CL.CLASS_ID AND CCM.CHAR_ID = {1}
OUTER APPLY(
            SELECT DI.IDOC_ID AS DOCUMENT_ID, DI.DOC_NO AS DOCUMENT_NO, TASK_NAME, COCDD.{2}, COCDD.{2} AS[a2],
            INT_REV_NO AS REV_NO_ID, REV_NO_VALUE AS REV_NO, DI.SHEET_NO, DI.NO_OF_SHEETS, REV_SERIES_ID AS REV_ID, 'Refer' AS RELATION,
            1 AS WEIGHTAGE, GEN.GENEALOGY_STRING AS DOCUMENT_GENEALOGY, DI.GENO_KEY AS GENO_TYPE,
            CASE WHEN DI.DOC_NO IS NOT NULL THEN 'MATCHED' ELSE 'UNMATCHED' END AS MATCH
            FROM  CUSTOM_DOC_CHAR_DETAILS COCDD
            INNER JOIN DOC_INFO DI ON DI.IDOC_ID = COCDD.OBJECT_ID AND COCDD.OBJECT_TYPE = 0
            INNER JOIN GENEALOGY GEN ON GEN.GENO_KEY = DI.GENO_KEY
            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID = DI.GENO_KEY AND CL.OBJ_TYPE = 0
            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = CL.CLASS_ID AND CCM.CHAR_ID ={1}
            WHERE COCDD.{2} = COCDT.{2}
		)D
OUTER APPLY
        (
            SELECT COUNT(1) CNT FROM
            CUSTOM_DOC_CHAR_DETAILS COCDD
            INNER JOIN DOC_INFO DI ON DI.IDOC_ID = COCDD.OBJECT_ID AND COCDD.OBJECT_TYPE = 0
            INNER JOIN GENEALOGY GEN ON GEN.GENO_KEY = DI.GENO_KEY
             INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.OBJ_TYPE_ID = DI.GENO_KEY AND CL.OBJ_TYPE = 0
            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID = CL.CLASS_ID AND CCM.CHAR_ID = {1}
            WHERE COCDD.{2} = COCDT.{2}
        )C
OUTER APPLY
        (
            SELECT TOP 1 GENTSK.GENEALOGY_STRING AS TSK_GENEALOGY_STRING
            FROM GENEALOGY GENTSK
            WHERE GENTSK.GENO_KEY = WD.GENO_KEY
         ) TSK_GEN
ORDER BY WD.TASK_ID", iWbsId, rowArray[0]["CHAR_ID"].ToString(), rowArray[0]["FIELD_NAME"].ToString());
                        }
                        
                        // GetData replaces the shared oDsGrid. A return other than 1 carries its
                        // message in sErr and is raised to the catch below.
                        ret = oTools.GetData(oTools.Native, da, ref oDsGrid, ref sErr);
                        if (ret != 1) throw new Exception(sErr);

                        if (oDsGrid != null && oDsGrid.Tables.Count > 0)
                        {
                            // chkSelectAll_CheckStateChanged looks the table up by the name
                            // "Documents", and AttachExisting refuses a grid whose DataSet holds a
                            // "Tasks" table.
                            oDsGrid.Tables[0].TableName = "Documents";
                        }
                        if (oDsGrid != null && oDsGrid.Tables.Count > 0) grdDocuments.DataSource = oDsGrid.Tables[0];
                        gcTaskN.Visible = true;
                        gcTaskN.VisibleIndex = 0;
                        gvDocuments.FocusedColumn = gcMatch;
                        gvDocuments.ClearGrouping();
                        // Grouping on MATCH_EXIST separates matched from unmatched tasks, so rows
                        // can be ticked within each group.
                        gvDocuments.Columns["MATCH_EXIST"].GroupIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Attaches each ticked document row to its task through one Attach_Object call, then
        /// reports per-row results in the grid. Rows with no document, or whose document is already
        /// among the task's related items, are skipped with a comment. The rest are grouped into
        /// one INPUT_MAIN process per task, with one related-item row per document. Afterwards a
        /// single summary message reflects whether all, none or some of the ticked rows succeeded,
        /// and the grid is regrouped by COMMENTS.
        /// </summary>
        private void AttachExisting()
        {


            DataRow[] odrArr = null;
            DataRow[] oRowArray = null;
            DataSet ods = new DataSet();
            DataSet ods1 = new DataSet();
            int iRevNo = 0;
            int Old_Task_Id = -1;
            int Task_Id = -1;
            int iprocessid = 0;
            int _iWEIGHTAGE = 0;
            int IDOC_ID = 0;
            int irow = -1;
            try
            {
                oDsGrid.AcceptChanges();
                // A "Tasks" table means the grid holds a different kind of data than the match
                // result, so nothing here can be attached.
                if (oDsGrid == null || oDsGrid.Tables.Count == 0 || oDsGrid.Tables.Contains("Tasks")) throw new Exception(@"There are no matching files to attach to tasks");
                // Commits a value still open in the grid's editor, such as a checkbox being
                // toggled, to the bound row before ICHK is read.
                gvDocuments.PostEditor();
                // PROCESS_STATUS and COMMENTS receive each row's outcome. They are added on the
                // first run, and a later run reuses and overwrites them.
                if (!oDsGrid.Tables[0].Columns.Contains("PROCESS_STATUS"))
                    oDsGrid.Tables[0].Columns.Add("PROCESS_STATUS", System.Type.GetType("System.Int32"));
                if (!oDsGrid.Tables[0].Columns.Contains("COMMENTS"))
                    oDsGrid.Tables[0].Columns.Add("COMMENTS", System.Type.GetType("System.String"));
                int iCount = 0;
                DataRow[] rw11 = oDsGrid.Tables[0].Select("ICHK=1");
                if (rw11.Length == 0)
                {
                    MessageBox.Show("There are no files selected for attaching.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables[0].Rows.Count > 0)
                {
                    // Dropping and re-adding the column clears any errors left from an earlier
                    // run.
                    if (oDsGrid.Tables[0].Columns.Contains("NUCLEUS_ERRORS_WARNINGS"))
                    {
                        oDsGrid.Tables[0].Columns.Remove("NUCLEUS_ERRORS_WARNINGS");
                        oDsGrid.Tables[0].Columns.Add("NUCLEUS_ERRORS_WARNINGS", System.Type.GetType("System.String"));
                    }
                    // Rows with a null DOCUMENT_ID (unmatched tasks) fail this comparison, so the
                    // check counts only rows that found a document, whether ticked or not.
                    odrArr = oDsGrid.Tables[0].Select("DOCUMENT_ID >0 ");
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3734"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (odrArr.Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4407"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // ods collects one row per skipped grid row, holding its task, its document and
                // the reason, numbered with the current SRLNO and PROCESS_ID counters.
                ods.Tables.Add();
                ods.Tables[0].Columns.Add("SRLNO", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("PROCESS_ID", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("TASK_ID", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("IDOC_ID", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("OBJECT_TYPE", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("OBJECT_ID", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("_PROCESS_STATUS_", System.Type.GetType("System.Int32"));
                ods.Tables[0].Columns.Add("NUCLEUS_ERRORS_WARNINGS", System.Type.GetType("System.String"));
                ods.Tables[0].Columns.Add("COMMENTS", System.Type.GetType("System.String"));
                ods.AcceptChanges();
                ods.AcceptChanges();
                string sErr = string.Empty;
                DataSet ds = null;
                DataRow dr = null;
                DataRow dridoc = null;
                cWorkBreakdownStructure cWBS = new cWorkBreakdownStructure(ref oTools);
                // Fetches the empty input tables for the attach operation. INPUT_MAIN and
                // INPUT_TASK_RELATED_ITEMS_CREATE are filled below and passed back to ManageTask.
                if (cWBS.GetSchema_Task(NucleusEnumerators.Task.Operations.Attach_Object, ref ds, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErr);

                }
                List<NucleusEnumerators.Task.TaskProperties> CustomChar = new List<NucleusEnumerators.Task.TaskProperties>();
                // Walks rows in DataTable order, not grid display order, so rows stay in the
                // TASK_ID order the loading query produced.
                for (int iRow = 0; iRow < oDsGrid.Tables[0].Rows.Count; iRow++)
                {
                    if (Convert.ToInt32(oDsGrid.Tables[0].Rows[iRow]["ICHK"].ToString()) == 0) continue;
                    oDsGrid.AcceptChanges();
                    // A failed parse leaves 0, so a null DOCUMENT_ID becomes IDOC_ID 0 and takes
                    // the not-selected branch.
                    int.TryParse(oDsGrid.Tables[0].Rows[iRow]["TASK_ID"].ToString(), out Task_Id);
                    int.TryParse(oDsGrid.Tables[0].Rows[iRow]["REV_NO"].ToString(), out iRevNo);
                    int.TryParse(oDsGrid.Tables[0].Rows[iRow]["DOCUMENT_ID"].ToString(), out IDOC_ID);
                    // Reloads ods1 with this task's details. Its RELATED_ITEM_DETAILS table lists
                    // the objects already attached, and the lookup below uses OBJECT_TYPE 0 for
                    // documents.
                    cWBS.GetTaskDetails(Task_Id, iRevNo, CustomChar, ref ods1, ref sErr);
                    if (IDOC_ID == 0)
                    {
                        dr = ods.Tables[0].NewRow();
                        dr["SRLNO"] = irow;
                        dr["PROCESS_ID"] = iprocessid;
                        dr["TASK_ID"] = Task_Id;
                        dr["IDOC_ID"] = IDOC_ID;
                        dr["OBJECT_TYPE"] = 0;
                        dr["OBJECT_ID"] = IDOC_ID;
                        dr["NUCLEUS_ERRORS_WARNINGS"] = "Document has not been selected for this Task";
                        dr["COMMENTS"] = "Document has not been selected for this Task";
                        ods.Tables[0].Rows.Add(dr);
                        oDsGrid.Tables[0].Rows[iRow]["COMMENTS"] = "Document has not been selected for this Task";
                        continue;
                    }
                    else
                    {
                        if (ods1 != null && ods1.Tables.Count > 0)
                        {
                            if (ods1.Tables["RELATED_ITEM_DETAILS"].Rows.Count > 0)
                            {
                                // A match means this document is already related to the task under
                                // any relation, so the row is skipped instead of being sent again.
                                DataRow[] rDoc = ods1.Tables["RELATED_ITEM_DETAILS"].Select("OBJECT_ID=" + IDOC_ID + " AND OBJECT_TYPE=0");
                                if (rDoc.Length > 0)
                                {
                                    dr = ods.Tables[0].NewRow();
                                    dr["SRLNO"] = irow;
                                    dr["PROCESS_ID"] = iprocessid;
                                    dr["TASK_ID"] = Task_Id;
                                    dr["IDOC_ID"] = IDOC_ID;
                                    dr["OBJECT_TYPE"] = 0;
                                    dr["OBJECT_ID"] = IDOC_ID;
                                    dr["NUCLEUS_ERRORS_WARNINGS"] = "Document already attached to this task";
                                    dr["COMMENTS"] = "Document already attached to this task";
                                    ods.Tables[0].Rows.Add(dr);
                                    oDsGrid.Tables[0].Rows[iRow]["COMMENTS"] = "Document already attached to this task";
                                    continue;
                                }
                            }
                        }
                    }
                    int.TryParse(oDsGrid.Tables[0].Rows[iRow]["WEIGHTAGE"].ToString(), out _iWEIGHTAGE);
                    // irow is updated only for rows that get this far. A skipped row is therefore
                    // logged with the SRLNO of the last processed row, or with -1 before any row
                    // has been processed.
                    int.TryParse(oDsGrid.Tables[0].Rows[iRow]["SRLNO"].ToString(), out irow);
                    if (Task_Id > 0 && IDOC_ID > 0)
                    {
                        // A new process starts whenever the task differs from that of the previous
                        // processed row. For example, ticked rows for tasks 10, 10 and 12 give
                        // PROCESS_IDs 1, 1 and 2, so task 10's two documents go in one process. If
                        // the rows of one task were not adjacent, that task would get several
                        // processes.
                        if (Task_Id != Old_Task_Id)
                        {
                            Old_Task_Id = Task_Id;
                            iprocessid = iprocessid + 1;
                            dridoc = ds.Tables["INPUT_MAIN"].NewRow();
                            dridoc["PROCESS_ID"] = iprocessid;
                            dridoc["TASK_ID"] = Task_Id;
                            ds.Tables["INPUT_MAIN"].Rows.Add(dridoc);
                        }
                        dridoc = ds.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();
                        dridoc["PROCESS_ID"] = iprocessid;
                        // Only 'Link' rows keep the weightage read from the row, which the
                        // matching query sets to 1. Every other relation is written as LINK_TYPE 1
                        // with weightage 0.
                        if (oDsGrid.Tables[0].Rows[iRow]["RELATION"].ToString() == "Link")
                        {
                            dridoc["LINK_TYPE"] = 0;
                            dridoc["WEIGHTAGE"] = _iWEIGHTAGE;
                        }
                        else
                        {
                            dridoc["LINK_TYPE"] = 1;
                            dridoc["WEIGHTAGE"] = 0;
                        }
                        dridoc["OBJECT_ID"] = IDOC_ID;
                        dridoc["OBJECT_TYPE"] = NucleusEnumerators.Nucleus_Objects.Document;
                        ds.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(dridoc);
                    }
                }
                ds.AcceptChanges();
                // Process Task Attachment
                int iItemProcessStatus = 0;
                // ManageTask runs only if the first schema table received rows. If every ticked
                // row was skipped, only their skip comments remain.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    NucleusEnumerators.ReturnCode_Nucleus nRetVal = (NucleusEnumerators.ReturnCode_Nucleus)(-1);
                    // Outcomes are not decided from this return code; each process row's
                    // _PROCESS_STATUS_ is read instead.
                    nRetVal = cWBS.ManageTask(NucleusEnumerators.Task.Operations.Attach_Object, ref ds, ref sErr);

                    oRowArray = ds.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_<>" + (int)NucleusEnumerators.ReturnCode_Nucleus.Success);
                    iItemProcessStatus = 0;
                    // Copies each process row's outcome to every ticked grid row with the same
                    // TASK_ID, so all documents of one task share a result. Ticked rows of that
                    // task that were skipped earlier also get this result, which replaces their
                    // skip comment.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        int.TryParse(ds.Tables[0].Rows[i]["TASK_ID"].ToString(), out Task_Id);
                        DataRow[] cr = oDsGrid.Tables[0].Select("TASK_ID=" + Task_Id + " and ICHK=1");
                        for (int j = 0; j < cr.Length; j++)
                        {
                            // Status 1 counts as success. A null or any other status is treated as
                            // a failure.
                            if (ds.Tables[0].Rows[i]["_PROCESS_STATUS_"] != System.DBNull.Value && Convert.ToInt32(ds.Tables[0].Rows[i]["_PROCESS_STATUS_"].ToString()) == 1)
                            {
                                cr[j]["COMMENTS"] = "Documents attached successfully";
                                cr[j]["PROCESS_STATUS"] = ds.Tables[0].Rows[i]["_PROCESS_STATUS_"].ToString();
                            }
                            else
                            {
                                iItemProcessStatus = 1;
                                DataRow[] drPro;
                                string strId = ds.Tables[0].Rows[i]["PROCESS_ID"].ToString();
                                // The error text comes from the first PROCESS_DETAILS row for this
                                // PROCESS_ID when one exists. Otherwise it comes from the process
                                // row's own _NUCLEUS_ERROR_MESSAGE_.
                                if (ds.Tables.Contains("PROCESS_DETAILS") && ds.Tables["PROCESS_DETAILS"].Select("PROCESS_ID=" + strId).Length > 0)
                                {
                                    drPro = ds.Tables["PROCESS_DETAILS"].Select("PROCESS_ID=" + strId);
                                    cr[j]["COMMENTS"] = drPro[0]["NUCLEUS_ERRORS_WARNINGS"].ToString();
                                }
                                else
                                {
                                    cr[j]["COMMENTS"] = ds.Tables[0].Rows[i]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                                }
                                cr[j]["PROCESS_STATUS"] = ds.Tables[0].Rows[i]["_PROCESS_STATUS_"].ToString();
                            }
                        }
                    }
                    oDsGrid.AcceptChanges();
                }

                oDsGrid.AcceptChanges();
                if (oDsGrid.Tables[0].Columns.Contains("OBJECT_TYPE"))
                {
                    oDsGrid.Tables[0].Columns.Remove("OBJECT_TYPE");
                }
                if (oDsGrid.Tables[0].Columns.Contains("OBJECT_ID"))
                {
                    oDsGrid.Tables[0].Columns.Remove("OBJECT_ID");
                }
                oDsGrid.AcceptChanges();
                gvDocuments.PostEditor();
                int iCase1 = 0;
                int iCase2 = 0;
                int iCase3 = 0;
                // iCount is the number of ticked rows. iCase3 is set when every ticked row has
                // status -1 or every one has status 2, and iCase1 when every one has status 1.
                // iCase2 is set when fewer than all have a non-null status other than 1, meaning
                // at least one succeeded or has no status.
                odrArr = oDsGrid.Tables[0].Select("ICHK=1 and PROCESS_STATUS =-1");
                iCount = oDsGrid.Tables[0].Select("ICHK=1").Length;
                if (odrArr.Length == iCount) iCase3 = 1;
                odrArr = oDsGrid.Tables[0].Select("ICHK=1 and PROCESS_STATUS =2");
                iCount = oDsGrid.Tables[0].Select("ICHK=1").Length;
                if (odrArr.Length == iCount) iCase3 = 1;
                odrArr = oDsGrid.Tables[0].Select("ICHK=1 and PROCESS_STATUS =1");
                if (odrArr.Length == iCount)
                    iCase1 = 1;
                odrArr = oDsGrid.Tables[0].Select("ICHK=1 and PROCESS_STATUS <>1 and PROCESS_STATUS  is not NULL");
                if (odrArr.Length < iCount)
                    iCase2 = 1;
                // The messages are checked in order: all succeeded, then all -1 or all 2, then
                // partial. For example, three ticked rows with statuses 1, 1 and -1 give iCase1 0
                // and iCase3 0, and one non-1 row out of three sets iCase2, so M_1165 is shown. If
                // every row fails with mixed codes such as -1 and 3, no case is set and no message
                // appears.
                if (iCase1 == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_877"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (iCase3 == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else if (iCase2 == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1165"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                COMMENTS.OptionsColumn.AllowSize = true;
                COMMENTS.OptionsColumn.AllowEdit = true;
                // Focusing and grouping on COMMENTS puts rows with the same outcome text together.
                gvDocuments.FocusedColumn = COMMENTS;
                gvDocuments.ClearGrouping();
                gvDocuments.Columns["COMMENTS"].GroupIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Logging is attempted separately and any failure in it is ignored, so the message
                // box is the only report that always appears.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnAttach_Click", this.Name, "WorkBreakdownStructure");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets ICHK to 1 on every row of the "Documents" table when checked, and to 0 when
        /// unchecked or indeterminate. If the grid has not been loaded, the table lookup yields
        /// null, and the resulting exception is swallowed, so nothing changes.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(Object sender, EventArgs e)
        {
            try
            {
                if (chkSelectAll.CheckState == CheckState.Checked)
                {
                    
                    for (int i = 0; i < oDsGrid.Tables["Documents"].Rows.Count; i++)
                    {
                        oDsGrid.Tables["Documents"].Rows[i]["ICHK"] = 1;
                    }
                }
                else
                {
                    for (int i = 0; i < oDsGrid.Tables["Documents"].Rows.Count; i++)
                    {
                        oDsGrid.Tables["Documents"].Rows[i]["ICHK"] = 0;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// After a column is dropped in the grid, reopens the custom characteristics editor in
        /// update mode when three conditions hold: the column is still shown or grouped, a data row
        /// is focused, and the column's field name is one of the FIELD_NAME values in the first
        /// table of oDsCustomChar. A drop of anything other than a column makes col null, and the
        /// resulting exception is swallowed, as are all others.
        /// </summary>
        private void gvDocuments_DragObjectDrop(object sender, DevExpress.XtraGrid.Views.Base.DragObjectDropEventArgs e)
        {

            string SelFileName = "";

            try
            {
                DevExpress.XtraGrid.Columns.GridColumn col = e.DragObject as DevExpress.XtraGrid.Columns.GridColumn;

                // A GroupIndex and a VisibleIndex of -1 together mean the column was dragged out
                // of view, so hiding a column does not open the editor.
                if (col.GroupIndex != -1 || col.VisibleIndex != -1)
                {


                    DataRow oDr = gvDocuments.GetDataRow(gvDocuments.FocusedRowHandle);

                    SelFileName = col.FieldName.ToString();

                    if (oDr != null)
                    {

                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0)
                        {
                            DataRow[] oRowArray = null;
                            oRowArray = oDsCustomChar.Tables[0].Select("FIELD_NAME='" + SelFileName + "'");
                            if (oRowArray.Length > 0)
                            {
                                iUpdateCustomMode = 1;
                                ShowCustomCharacteristics();
                                return;
                            }

                        }


                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Loads task characteristic data for one WBS into a new DataSet assigned to the
        /// oDsCustomChar argument, using two GetData passes. The first pass reads the highest
        /// TABLE_ID and the distinct characteristic field names. The second fetches the per-task
        /// values, the characteristic definitions and their list values. Returns 1 on success. On
        /// any failure it returns -1 with the message in rsErr, and oDsCustomChar may then hold an
        /// empty or partial DataSet.
        /// </summary>
        private int GetTaskCustomProperty(ref DataSet oDsCustomChar, int iWBS_ID, ref string rsErr)
        {

            int iRet = -1;
            string sErr = string.Empty;
            string[] saQry = new string[5];
            try
            {
                oDsCustomChar = new DataSet();
                // Only slots 0 and 4 are filled for the first pass. The same array is sent again
                // later with slots 1 to 3 added, so these two queries also run in the second pass.
                saQry[0] = @"*,SELECT ISNULL(MAX(TABLE_ID),0) AS MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";

                saQry[4] = "*,SELECT DISTINCT FIELD_NAME FROM CUSTOM_OBJECT_TYPE_CHAR_LINK ";
                iRet = oTools.GetData(oTools.Native, saQry, ref oDsCustomChar, ref rsErr);
                if (iRet != 1) throw new Exception(rsErr);
                // The wide per-field query is built only when the highest TABLE_ID is above 1; at
                // 1 or 0 the fallback query is used instead. The fallback's own IF tests
                // MAX(TABLE_ID) > 0, so at exactly 1 it still returns the detail rows, while at 0
                // it returns just SELECT 1.
                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0 && Convert.ToInt32(oDsCustomChar.Tables[0].Rows[0][0].ToString()) > 1)
                {
                    try
                    {
                        StringBuilder oQry = null;
                        // Requires exactly two first-pass tables and at least one field name, and
                        // each FIELD_NAME becomes a selected column. For example, fields F1 and F2
                        // give SELECT DISTINCT WD.TASK_ID as OBJECT_ID, WD.TASK_REVNO AS
                        // OBJECT_REV_NO ,F1,F2 FROM WBS_DETAILS AS WD, followed by the join.
                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count == 2 && oDsCustomChar.Tables[1].Rows.Count > 0)
                        {
                            oQry = new StringBuilder();
                            oQry.Append("*,SELECT DISTINCT WD.TASK_ID as OBJECT_ID, WD.TASK_REVNO AS OBJECT_REV_NO ");
                            for (int iChar = 0; iChar < oDsCustomChar.Tables[1].Rows.Count; iChar++)
                            {
                                oQry.Append(",");
                                oQry.Append(oDsCustomChar.Tables[1].Rows[iChar]["FIELD_NAME"].ToString());
                            }
                            oQry.Append(" FROM WBS_DETAILS AS WD ");
                            int iNoOfLoops = -1;
                            if (oDsCustomChar.Tables[0].Rows.Count > 0) iNoOfLoops = Convert.ToInt32(oDsCustomChar.Tables[0].Rows[0][0].ToString());
                            String[] sJoinClause = null;
                            // This test always passes here, because the outer test already
                            // requires the same value to be above 1. WHERE and ORDER BY are
                            // appended only inside it.
                            if (iNoOfLoops > 1)
                            {
                                sJoinClause = new String[iNoOfLoops];
                                string sTableName = string.Empty;
                                for (int iLoop = 1; iLoop <= iNoOfLoops; iLoop += 1)
                                {
                                    sTableName = "CUSTOM_TASK_CHAR_DETAILS";
                                    // The left join keeps tasks that have no detail row, with null
                                    // field values. It matches on both task id and revision, so
                                    // each task revision gets its own row.
                                    sJoinClause[iLoop - 1] = " LEFT OUTER JOIN " + sTableName + " ON WD.TASK_ID = " + sTableName + ".OBJECT_ID AND WD.TASK_REVNO = " + sTableName + ".OBJECT_REV_NO AND " + sTableName + ".OBJECT_TYPE = 1 ";
                                    // Every TABLE_ID names this one table, so it is joined once.
                                    if (iLoop == 1) oQry.Append(sJoinClause[iLoop - 1].ToString());
                                }
                                oQry.Append("WHERE(WD.WBS_ID = " + iWBS_ID + ")");
                                oQry.Append("ORDER BY WD.TASK_ID, WD.TASK_REVNO");
                            }

                            saQry[1] = oQry.ToString();
                        }
                        else
                        {
                            // Used when the field-name list is empty or the first pass did not
                            // return two tables. It selects every detail column for tasks of this
                            // WBS with OBJECT_TYPE 1, or just SELECT 1 when no TABLE_ID exceeds 0.
                            saQry[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS  COCD INNER JOIN WBS_DETAILS WD ON WD.TASK_ID= COCD.OBJECT_ID WHERE WD.WBS_ID=" + iWBS_ID + " AND OBJECT_TYPE=1 ELSE SELECT 1";
                        }
                    }
                    catch
                    {
                        // Any failure while building the wide query falls back to the same detail
                        // query.
                        saQry[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS  COCD INNER JOIN WBS_DETAILS WD ON WD.TASK_ID= COCD.OBJECT_ID WHERE WD.WBS_ID=" + iWBS_ID + " AND OBJECT_TYPE=1 ELSE SELECT 1";
                    }

                }
                else
                {
                    saQry[1] = "*, IF (SELECT MAX(TABLE_ID) FROM CUSTOM_CHAR_MSTR) >0  SELECT * FROM CUSTOM_TASK_CHAR_DETAILS COCD INNER JOIN WBS_DETAILS WD ON WD.TASK_ID= COCD.OBJECT_ID WHERE WD.WBS_ID="
                                     + iWBS_ID + " AND OBJECT_TYPE=1 ELSE SELECT 1";
                }

                // Lists the characteristics defined for the task types (GENO_KEY) used in this
                // WBS, one row per distinct definition, ordered by name. LOV is preset to 0 and
                // IS_SELECTED to 1.
                saQry[2] = "*,SELECT DISTINCT CM.CHAR_NAME, CM.CHAR_ID, CL.OBJ_TYPE_ID,CM.LOV_TYPE,0 AS LOV ,COT.FIELD_NAME,CM.DATA_TYPE,CM.IS_MANDATORY,1 AS IS_SELECTED " +
                                     " FROM  CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID = CLC.CLASS_ID" +
                                     " LEFT OUTER JOIN CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID = CM.CHAR_ID" +
                                     " LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1" +
                                     " WHERE   (CL.OBJ_TYPE = 1) AND (CM.FIELD_NAME IS NOT NULL) AND CL.OBJ_TYPE_ID IN" +
                                     " (SELECT GENO_KEY AS OBJ_TYPE_ID FROM WBS_DETAILS WHERE WBS_ID=" + iWBS_ID + ") ORDER BY CM.CHAR_NAME";
                // Lists the list-of-values entries for the same set of characteristics, keyed by
                // CHAR_ID.
                saQry[3] = "*,SELECT CHAR_ID,LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CHAR_ID IN " +
                    " (SELECT DISTINCT CM.CHAR_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN " +
                    " CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN" +
                    " CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID WHERE (CL.OBJ_TYPE=1 ) " +
                    "AND CM.FIELD_NAME IS NOT NULL AND CL.OBJ_TYPE_ID IN" +
                    " (SELECT GENO_KEY AS OBJ_TYPE_ID FROM WBS_DETAILS " +
                      " WHERE WBS_ID=" + iWBS_ID + "))";


                // A fresh DataSet replaces the first-pass result, so the caller sees only the
                // tables from the second pass.
                oDsCustomChar = new DataSet();
                iRet = oTools.GetData(oTools.Native, saQry, ref oDsCustomChar, ref rsErr);
                if (iRet != 1) throw new Exception(rsErr);
                return 1;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;
                return -1;
            }



        }
    }
}
