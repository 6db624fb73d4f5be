/*
 * Post-processing for a bulk document run: it links reference documents, routes workflow tasks,
 * updates generated document numbers, gathers notification recipients and links added documents,
 * and it also exposes the modal entry points and settable properties of the form. Most steps read
 * the grid dataset oDsGrid, whose "DOCUMENTS"/"Documents" table (the DataSet resolves either
 * spelling to the same table) carries per-document flags such as DOCUMENT_ADDED and IS_SUCCESS.
 * The routing step writes its failure text into COMMENTS and sets IS_SUCCESS to 0 on the affected
 * rows, and UpdateStatus later selects only rows whose IS_SUCCESS is 1. Grid helpers marshal onto
 * the grid's UI thread with Invoke before touching DevExpress views. The ShowWindow overloads copy
 * caller context into form fields, block on ShowDialog, and then hand results back through ref
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using Nucleus = Nucleus_GateWay;
using Shared;
using WMsg;
using Lassalle.Flow;

namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {

        /// <summary>
        /// Makes COMMENTS the first visible, focused column and groups the documents grid by it.
        /// Calls from another thread are re-dispatched through Invoke, and every exception is
        /// swallowed, so a failure leaves the grid partly updated with no message.
        /// </summary>
        private void BindGrid(int iIndex)
        {
            try
            {
                // Invoke re-enters this method on the grid's own thread with the same iIndex, so
                // the else branch always runs on the UI thread.
                if (this.grdDocuments.InvokeRequired)
                    this.grdDocuments.Invoke(new delBindGrid(BindGrid), new object[] { iIndex });
                else
                {
                    COMMENTS.Visible = true;
                    COMMENTS.VisibleIndex = 0;
                    gvDocuments.FocusedColumn = COMMENTS;
                    DevExpress.XtraGrid.Views.Grid.GridView oActiveView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdDocuments.FocusedView;
                    // The text is pushed only while an editor is open, and it always comes from
                    // the first row of the Documents table. If that table is empty, Rows[0] throws
                    // and the catch below hides it.
                    if (oActiveView != null && oActiveView.ActiveEditor != null)
                        oActiveView.ActiveEditor.Text = oDsGrid.Tables["Documents"].Rows[0]["COMMENTS"].ToString().Trim();
                    // Grouping is cleared first so COMMENTS ends up as the only grouping column.
                    // With iIndex 0 the grid is grouped by comments, and a negative index leaves
                    // it ungrouped.
                    gvDocuments.ClearGrouping();
                    gvDocuments.Columns["COMMENTS"].GroupIndex = iIndex;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }
        /// <summary>
        /// Focuses the comments column of the view that matches the calling mode. TaskDocuments
        /// mode uses gvTaskrelDocuments and gcComments, and every other mode uses gvDocuments and
        /// COMMENTS. iIndex is only carried through the Invoke call.
        /// </summary>
        private void BindGridFocusColum(int iIndex)
        {
            try
            {
                if (this.grdDocuments.InvokeRequired)
                {
                    this.grdDocuments.Invoke(new delBindGridFColumn(BindGridFocusColum), new object[] { iIndex });
                }
                else
                {
                    if (eCallFrom != WBizLogics.CEnum.MultipleDocumentAccessMode.TaskDocuments)
                        gvDocuments.FocusedColumn = COMMENTS;
                    else
                        gvTaskrelDocuments.FocusedColumn = gcComments;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }
        /// <summary>
        /// Returns 1 when the link call succeeds or there is nothing to link, and -1 on any failure
        /// or exception. It first copies DOC_ID, IS_ADDED and REV_NO from the grid onto the
        /// reference rows matched by FILE_PATH. It then builds one LINK_DOCUMENT request in which
        /// each parent row with a CORR_ID carries its child rows, and sends everything in a single
        /// LinkDocument call.
        /// </summary>
        private int AddReferenceForMail()
        {
            DataRow dr;
            DataRow[] drresult, drCorrRows, drDeliverableRows;
            string sErrline = string.Empty, sErr = string.Empty;
            int iCorrcount = -1;
            int iRet = -1;
            string[] saParentdocNos, saDeliverableDocNos;
            Nucleus.cDocument oDocument = new Nucleus.cDocument(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus enRetval = Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_FAILURE;
            System.Data.DataSet oDs = new System.Data.DataSet();
            DataRow oDrNewRow = null;
            string sError = string.Empty;
            int iDocID = -1;
            int iDeliverableDocID = -1;

            try
            {
                // Matching is by file path only. When several grid rows share a path, the first
                // selected one supplies the values.
                for (int i = 0; i < oDsReference.Tables[0].Rows.Count; i++)
                {
                    dr = oDsReference.Tables[0].Rows[i];
                    // The path is passed through oTools.CompileSQL before it goes into the quoted
                    // filter literal.
                    drresult = oDsGrid.Tables["DOCUMENTS"].Select("FILE_PATH = '" + oTools.CompileSQL(dr["FILE_PATH"].ToString()) + "'");
                    if (drresult.Length != 0)
                    {
                        dr["DOC_ID"] = drresult[0]["DOCUMENT_ID"];
                        dr["IS_ADDED"] = drresult[0]["DOCUMENT_ADDED"];
                        dr["REV_NO"] = drresult[0]["REV_NO_ID"];
                        oDsReference.AcceptChanges();
                    }
                }
                // Counts the child rows (those with a parent correspondence). The count sizes both
                // name arrays at twice its value and is then reset to 0.
                iCorrcount = oDsReference.Tables[0].Select("PARENT_CORR_ID<>-1").Length;
                saParentdocNos = new string[2 * (iCorrcount)];
                saDeliverableDocNos = new string[2 * (iCorrcount)];
                iCorrcount = 0;
                // GetDate must return 1. Otherwise its error text is thrown and the catch turns it
                // into -1.
                iRet = oTools.GetDate(ref sErrline, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);
                // Parents are rows that have their own CORR_ID and a non-zero DOC_ID. Rows whose
                // DOC_ID is 0 are left out here and in the child filter below.
                drDeliverableRows = oDsReference.Tables[0].Select("CORR_ID<>-1 AND DOC_ID<>0");
                if (drDeliverableRows.Length != 0)
                {
                    // The schema supplies the INPUT_MAIN and INPUT_LINK_DOC_DETAILS tables filled
                    // below. It is requested only when at least one parent exists, so an empty
                    // reference set returns 1 without calling the service.
                    if (oDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.LINK_DOCUMENT, ref oDs, ref sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_SUCCESS)
                    {
                        throw new System.Exception(sError);
                    }
                    for (int j = 0; j < drDeliverableRows.Length; j++)
                    {
                        iDocID = Convert.ToInt32(drDeliverableRows[j]["DOC_ID"].ToString());
                        oDrNewRow = oDs.Tables["INPUT_MAIN"].NewRow();
                        // PROCESS_ID ties each parent to its children. For example, the second
                        // parent (j = 1) gets PROCESS_ID 2, and every child row added for it in
                        // the inner loop also gets 2.
                        oDrNewRow["PROCESS_ID"] = j + 1;
                        oDrNewRow["IDOC_ID"] = iDocID;
                        oDs.Tables["INPUT_MAIN"].Rows.Add(oDrNewRow);
                        oDs.AcceptChanges();

                        // Children are the rows whose PARENT_CORR_ID equals this parent's CORR_ID
                        // and whose DOC_ID is set. A parent with no children still gets its
                        // INPUT_MAIN row.
                        drCorrRows = oDsReference.Tables[0].Select("PARENT_CORR_ID = '" + drDeliverableRows[j]["CORR_ID"].ToString() + "' AND DOC_ID<>0");
                        if (drCorrRows.Length != 0)
                        {
                            for (int k = 0; k < drCorrRows.Length; k++)
                            {
                                iDeliverableDocID = Convert.ToInt32(drCorrRows[k]["DOC_ID"].ToString());
                                oDrNewRow = oDs.Tables["INPUT_LINK_DOC_DETAILS"].NewRow();
                                oDrNewRow["PROCESS_ID"] = j + 1;
                                oDrNewRow["IDOC_ID"] = iDeliverableDocID;
                                oDs.Tables["INPUT_LINK_DOC_DETAILS"].Rows.Add(oDrNewRow);
                                oDs.AcceptChanges();
                            }
                        }
                    }
                    // All parents go to the service in one call. Any result other than
                    // Nucleus_SUCCESS returns -1, and sError is not passed back to the caller.
                    enRetval = oDocument.LinkDocument(ref oDs, ref sError);
                    if (enRetval != Shared.NucleusEnumerators.ReturnCode_Nucleus.Nucleus_SUCCESS)
                    {
                        return -1;
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {

            }

        }

        /// <summary>
        /// Routes each task whose documents all succeeded. Tasks come from a copy of oDsGobal
        /// (custom mode 1) or of oDsGrid, while the documents are always read from oDsGrid. When
        /// routing settings are missing, or none match the document's RUN_ID, the task is bypassed.
        /// Otherwise the task's open routing entry for the current user is loaded and sent on with
        /// ByPass inside a workflow transaction. Every per-task failure writes its message into
        /// COMMENTS, sets IS_SUCCESS to 0 on that task's grid rows, and moves on to the next task.
        /// </summary>
        private void RouteCallTasks()
        {
            int iRetVal = -1;
            int iCount = 0;
            int iStg, iCurr_Stage;
            string[] saFormFields = new string[2];
            string sErr = string.Empty;
            string sApplicationRoute, sMsg, sReceiver, sSubject;
            string sNote = string.Empty;
            DataRow[] FilteredRows = null;
            DataRow[] FilteredRows2 = null;
            DataSet oBatch = new DataSet();
            DataSet oDsTempTasks = new DataSet();
            DocumentTools objDocTools = new DocumentTools(ref oTools);
            bool bTrans = false;

            DataRow[] oDrroutsettings = null;

            try
            {
                if (iUpdateCustomMode == 1)
                {
                    // BypassTaskCall receives this copy by ref, not the source dataset.
                    oDsTempTasks = oDsGobal.Copy();
                }
                else
                {
                    oDsTempTasks = oDsGrid.Copy();
                }
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsTempTasks.Tables["TASKS"].Rows.Count > 0)
                {
                    for (iCount = 0; iCount < oDsTempTasks.Tables["TASKS"].Rows.Count; iCount++)
                    {
                        if (oDsGrid.Tables["DOCUMENTS"].Rows.Count > 0)
                        {
                            // TASK_ID is converted to int and back to a string, so the filter
                            // compares numbers. A non-numeric TASK_ID throws outside the per-task
                            // try, which sends control to the outer catch and stops all remaining
                            // tasks.
                            FilteredRows = oDsGrid.Tables["DOCUMENTS"].Select("TASK_ID=" + Convert.ToInt32(oDsTempTasks.Tables["TASKS"].Rows[iCount]["TASK_ID"].ToString()).ToString());
                            if (FilteredRows.Length != 0)
                            {
                                // oBatch is cleared for each task, so the check below runs on
                                // this task's documents only.
                                oBatch.Clear();
                                // Merging the rows builds a table in oBatch that is used only for
                                // the check below. FilteredRows still refer to the grid rows, so
                                // later writes to them change oDsGrid.
                                oBatch.Merge(FilteredRows);
                                oBatch.AcceptChanges();
                                 // A task is handled only when no document fails any of the three
                                 // flags. For example, with three documents where one has
                                 // IS_SUCCESS 0, one row is selected and the whole task is skipped
                                 // without a comment being written.
                                 FilteredRows2 = oBatch.Tables[0].Select("DOCUMENT_ADDED <>1 OR IS_SUCCESS <> 1 OR ROUTE_REQUIERED <> 1");
                                if (FilteredRows2.Length == 0)
                                {
                                    // With no routing settings at all, every eligible task is
                                    // bypassed. A successful bypass leaves the grid rows as they
                                    // are, and only a failure writes sErr into them.
                                    if (oDsRoutingSettings == null || oDsRoutingSettings.Tables.Count == 0)
                                    {
                                        //By pass the task when there is no bulk set for the route templates
                                        iRetVal = objDocTools.BypassTaskCall(FilteredRows[0], ref oDsTempTasks, ref sErr);
                                        if (iRetVal != 1)
                                        {
                                            for (int iRow = 0; iRow < FilteredRows.Length; iRow++)
                                            {
                                                FilteredRows[iRow]["COMMENTS"] = sErr;
                                                FilteredRows[iRow]["IS_SUCCESS"] = 0;
                                            }
                                            oDsGrid.AcceptChanges();
                                        }
                                    }
                                    else
                                    {
                                        if (oDsRoutingSettings != null && oDsRoutingSettings.Tables.Count > 0 && oDsRoutingSettings.Tables[0].Rows.Count > 0)
                                        {
                                            // The RUN_ID check is made only when the document has
                                            // a non-empty RUN_ID. Without one, the task goes
                                            // straight to the routing path below.
                                            if (FilteredRows != null && FilteredRows.Length != 0 && FilteredRows[0].Table.Columns.Contains("RUN_ID") && FilteredRows[0]["RUN_ID"].ToString().Length > 0)
                                            {
                                                oDrroutsettings = oDsRoutingSettings.Tables[0].Select("RUN_ID=" + Convert.ToInt32(FilteredRows[0]["RUN_ID"].ToString()).ToString());
                                                // Settings exist but none match this run, so the
                                                // task is bypassed instead of routed, and continue
                                                // skips the routing block.
                                                if (oDrroutsettings != null && oDrroutsettings.Length == 0)
                                                {
                                                    //By pass the task
                                                    iRetVal = objDocTools.BypassTaskCall(FilteredRows[0], ref oDsTempTasks, ref sErr);
                                                    if (iRetVal != 1)
                                                    {
                                                        for (int iRow = 0; iRow < FilteredRows.Length; iRow++)
                                                        {
                                                            FilteredRows[iRow]["COMMENTS"] = sErr;
                                                            FilteredRows[iRow]["IS_SUCCESS"] = 0;
                                                        }
                                                        oDsGrid.AcceptChanges();
                                                    }
                                                    continue;
                                                }
                                            }
                                        }
                                        try
                                        {
                                            // The stage, route date, message, receiver and subject
                                            // are all read from the first document row of the
                                            // task.
                                            iCurr_Stage = Convert.ToInt32(FilteredRows[0]["Task_ID"]);
                                            sApplicationRoute = (FilteredRows[0]["ALTER_DATE_ROUT"].ToString());
                                            iStg = -2;
                                            // TryParse writes 0 on failure, overwriting the -2
                                            // preset. An unparseable NEXT_STAGE_ID therefore
                                            // reaches ByPass as 0.
                                            int.TryParse(FilteredRows[0]["NEXT_STAGE_ID"].ToString(), out iStg);
                                            sMsg = (FilteredRows[0]["MESSAGE"].ToString());
                                            sReceiver = (FilteredRows[0]["REQ_ROUT"].ToString());
                                            sSubject = (FilteredRows[0]["SUBJ_ROUT"].ToString());
                                            System.Data.DataSet oDsAdditionalData = new DataSet();
                                            System.Data.DataSet oDsPaths = new DataSet();
                                            // Create and bind state object to database.
                                            afWorkFlow = new AddFlow();
                                            int iTask_Id = iCurr_Stage; int iRun_Id = -1; int iWF_Team_Id = -1;
                                            string sObjectType;
                                            // The query selects open routing-history entries
                                            // (RH.STATUS = 0) for this task as a TSK object that
                                            // were sent to the logged-in user, joined to the team
                                            // stage details. The login name goes through
                                            // CompileSQL inside an N'' literal.
                                            string[] aFormFields2 = new string[] { "*,SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, RH.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, SENT_TO_STAGE_ID STAGE_ID," +
                                                                  "SD.APPROVAL_OF_STAGE, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME  FROM WF_RUN WR " +
                                                                  " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                                                                  " INNER JOIN WF_TEAM_STAGE_DET SD ON  WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                                                                  " WHERE OBJECT_ID = " + iCurr_Stage.ToString() + " AND RH.STATUS =0 AND OBJECT_TYPE = 'TSK' AND RH.SENT_TO = N'" + oTools.CompileSQL(oTools.LoginName) + "'" };
                                            iRetVal = oTools.GetData(oTools.Native, aFormFields2, ref oDsAdditionalData, ref sErr);

                                            // Only a return of -1 counts as a query failure here.
                                            // Any other value continues with whatever data came
                                            // back.
                                            if (iRetVal == -1)
                                            {
                                                foreach (DataRow dr in FilteredRows)
                                                {
                                                    dr["COMMENTS"] = sErr;
                                                    dr["IS_SUCCESS"] = 0;
                                                }
                                                oDsGrid.AcceptChanges();
                                                continue;
                                            }
                                            try
                                            {
                                                if (oDsAdditionalData != null && oDsAdditionalData.Tables.Count > 0 && oDsAdditionalData.Tables[0].Rows.Count > 0)
                                                {
                                                    // The approval type is read from the first returned
                                                    // row. A SEQUENCE stage fails the task with a fixed
                                                    // message before any transaction is opened.
                                                    if (oDsAdditionalData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString() != string.Empty)
                                                    {
                                                        if (Convert.ToInt32(oDsAdditionalData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString()) == (int)Enumerators.Workflow.StageApprovalType.SEQUENCE)
                                                        {
                                                            foreach (DataRow dr in FilteredRows)
                                                            {
                                                                dr["COMMENTS"] = "Can not send from a sequence stage.";
                                                                dr["IS_SUCCESS"] = 0;
                                                            }
                                                            oDsGrid.AcceptChanges();
                                                            continue;
                                                        }
                                                    }
                                                }
                                                if (oDsAdditionalData != null && oDsAdditionalData.Tables.Count > 0 && oDsAdditionalData.Tables[0].Rows.Count > 0)
                                                {
                                                    // Each history row is tagged with IS_DOCUMENTTASK =
                                                    // 1 before it is handed to ByPass. The column is
                                                    // added first when the query did not return it, and
                                                    // errors in this tagging are ignored by the empty
                                                    // catch.
                                                    if (!oDsAdditionalData.Tables[0].Columns.Contains("IS_DOCUMENTTASK"))
                                                    {
                                                        oDsAdditionalData.Tables[0].Columns.Add("IS_DOCUMENTTASK", typeof(int));
                                                    }
                                                    if (oDsAdditionalData.Tables[0].Columns.Contains("IS_DOCUMENTTASK"))
                                                    {
                                                        foreach (DataRow dr in oDsAdditionalData.Tables[0].Rows)
                                                        {
                                                            dr["IS_DOCUMENTTASK"] = 1;
                                                        }
                                                        oDsAdditionalData.AcceptChanges();
                                                    }
                                                }
                                            }
                                            catch { }
                                            DataTable dtTaskSteps = new DataTable();
                                            string sObjType = "TSK";
                                            DataTable dtTimeLineDetails = new DataTable();
                                            // The runtime load must return 1, or the task fails
                                            // with sErr and no transaction is started.
                                            int objectID = oWF.ShowRunTime(iTask_Id, sObjType, ref dtTaskSteps, ref dtTimeLineDetails, ref sErr);
                                            if (objectID != 1)
                                            {
                                                foreach (DataRow dr in FilteredRows)
                                                {
                                                    dr["COMMENTS"] = sErr;
                                                    dr["IS_SUCCESS"] = 0;
                                                }
                                                oDsGrid.AcceptChanges();
                                                continue;
                                            }
                                            DataRow[] oWFDetails;
                                            // If the query returned no table, Tables[0] throws and
                                            // the catch below marks the task failed. If it
                                            // returned no TSK rows, iRun_Id stays -1 and iTask_Id
                                            // keeps the task id.
                                            oWFDetails = oDsAdditionalData.Tables[0].Select("OBJECT_TYPE ='TSK'");
                                            if (oWFDetails != null && oWFDetails.Length != 0)
                                            {
                                                sObjectType = oWFDetails[0]["OBJECT_TYPE"].ToString();

                                                int.TryParse(oWFDetails[0]["OBJECT_ID"].ToString(), out iTask_Id);
                                                int.TryParse(oWFDetails[0]["RUN_ID"].ToString(), out iRun_Id);
                                                int.TryParse(oWFDetails[0]["WF_TEAM_ID"].ToString(), out iWF_Team_Id);
                                            }
                                            DataSet oDsRunning = new DataSet();
                                            // Only settings rows for this run reach ByPass. With
                                            // iRun_Id still -1, the filter is RUN_ID = -1.
                                            oDsRunning.Merge(oDsRoutingSettings.Tables[0].Select("RUN_ID = " + iRun_Id.ToString()));
                                            // BeginTrans sets bTrans, and the later RollBack and
                                            // Commit calls receive that same flag by ref.
                                            iRetVal = oWF.BeginTrans(ref bTrans, ref sErr);
                                            if (iRetVal != 1)
                                            {
                                                foreach (DataRow dr in FilteredRows)
                                                {
                                                    dr["COMMENTS"] = sErr;
                                                    dr["IS_SUCCESS"] = 0;
                                                }
                                                oDsGrid.AcceptChanges();
                                                continue;
                                            }
                                            // sErr is preloaded with message M_5638 before ByPass,
                                            // which takes it by ref.
                                            sErr = WMsg.MsgManager.GetMessage("M_5638");
                                            // Sends the task on as a ROUTE operation. On failure
                                            // the transaction is rolled back before the rows are
                                            // marked.
                                            iRetVal = oWF.ByPass(sApplicationRoute, iStg, sMsg, sReceiver, sSubject, Enumerators.Workflow.WorkflowOperation.ROUTE, ref oDsAdditionalData, ref oDsRunning, ref sErr, ref sNote);
                                            if (iRetVal != 1)
                                            {
                                                oWF.RollBack(ref bTrans);
                                                foreach (DataRow dr in FilteredRows)
                                                {
                                                    dr["COMMENTS"] = sErr;
                                                    dr["IS_SUCCESS"] = 0;
                                                }
                                                oDsGrid.AcceptChanges();
                                                continue;
                                            }
                                            // A successful commit leaves the task's grid rows
                                            // unchanged. No success text is written to COMMENTS.
                                            iRetVal = oWF.Commit(ref bTrans, ref sErr);
                                            if (iRetVal != 1)
                                            {
                                                foreach (DataRow dr in FilteredRows)
                                                {
                                                    dr["COMMENTS"] = sErr;
                                                    dr["IS_SUCCESS"] = 0;
                                                }
                                                oDsGrid.AcceptChanges();
                                                continue;
                                            }

                                        }
                                        catch (Exception exc)
                                        {
                                            try
                                            {
                                                // Logging is wrapped in its own try so a logging
                                                // failure cannot stop the rollback that follows.
                                                oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                                            }
                                            catch { }
                                            // An exception inside a task rolls back its
                                            // transaction and marks the task's rows as failed.
                                            // The loop then moves on to the next task.
                                            oWF.RollBack(ref bTrans);
                                            foreach (DataRow dr in FilteredRows)
                                            {
                                                dr["COMMENTS"] = exc.Message;
                                                dr["IS_SUCCESS"] = 0;
                                            }
                                            oDsGrid.AcceptChanges();
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Reached only by errors outside the per-task try. Remaining tasks are not
                // processed, and the user sees the generic M_3486 message after it is logged.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3486"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                saFormFields = null;
                sErr = null;
                sApplicationRoute = null;
                sMsg = null;
                sReceiver = null;
                sSubject = null;
                FilteredRows = null;
                FilteredRows2 = null;
                oBatch = null;
                oDsTempTasks = null;
                objDocTools = null;

            }

        }

        /// <summary>
        /// Makes three passes over the grid's documents. Successful rows that kept their generated
        /// number have that number's flags updated and its use recorded against IDOC_ID. Successful
        /// rows whose generated number differs from DOCUMENT_NO get the deleted-status call in the
        /// release region. Last, REV_NO is cleared on rows whose GENO_TYPE is not
        /// FRESH_VERSION_SERIES. Any thrown error shows a message box, is logged, and skips the
        /// remaining passes.
        /// </summary>
        private void UpdateStatus()
        {

            int iRetVal = -1;
            int iCount = 0;
            string sUpdate = string.Empty;
            string sErr = string.Empty;
            System.Data.DataRow[] oApprovedDocs;
            System.Data.DataTable dtResults;
            System.Data.DataTable dTemplates = null;
            System.Data.DataRow[] oDrLDDelDocsNumber = null;
            NumberGenerator.NumberGen oGen = new NumberGenerator.NumberGen(ref oTools);

            try
            {
                // Selects rows where DOCUMENT_NO still equals GENERATED_NO, meaning the generated
                // number was kept.
                oApprovedDocs = oDsGrid.Tables["DOCUMENTS"].Select("IS_SUCCESS = 1 AND GENERATED_NO = DOCUMENT_NO ");
                if (oApprovedDocs.Length != 0)
                {
                    for (iCount = 0; iCount < oApprovedDocs.Length; iCount++)
                    {
                        // Builds an OR filter over GENERATED_NO_ID. For example, ids 12 and 15
                        // give " ID =12 OR ID =15".
                        if (sUpdate == "")
                        {
                            sUpdate = " ID =" + Convert.ToInt32(oApprovedDocs[iCount]["GENERATED_NO_ID"].ToString());

                        }
                        else
                        {
                            sUpdate = sUpdate + " OR ID =" + Convert.ToInt32(oApprovedDocs[iCount]["GENERATED_NO_ID"].ToString());

                        }
                    }
                    if (sUpdate != "")
                    {
                        try
                        {
                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 0 && oDsUpdateFlag.Tables[0].Rows.Count > 0)
                            {
                                dtResults = new System.Data.DataTable();
                                DataSet oDs = new System.Data.DataSet();
                                // Clone copies only the structure, so oDs ends up holding just the
                                // matched rows imported below.
                                oDs = oDsUpdateFlag.Clone();
                                // The filter is reset and then replaced on the shared
                                // oDsUpdateFlag view. ToTable copies only the rows that pass, and
                                // the filter stays set after this method.
                                oDsUpdateFlag.Tables[0].DefaultView.RowFilter = null;
                                oDsUpdateFlag.Tables[0].DefaultView.RowFilter = sUpdate;
                                dtResults = oDsUpdateFlag.Tables[0].DefaultView.ToTable();

                                if (dtResults != null && dtResults.Rows.Count > 0)
                                {
                                    for (iCount = 0; iCount < dtResults.Rows.Count; iCount++)
                                    {
                                        oDs.Tables[0].ImportRow(dtResults.Rows[iCount]);
                                    }
                                    oDs.AcceptChanges();
                                    // The Update_Status result is not checked. Errors in this
                                    // block are swallowed so the per-document loop below still
                                    // runs.
                                    iRetVal = oGen.Update_Status(oDs);
                                }
                            }
                        }
                        catch { }
                        for (iCount = 0; iCount < oApprovedDocs.Length; iCount++)
                        {
                            // The template lookup needs a second table in oDsUpdateFlag. Without
                            // it, no number is recorded for any document.
                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1)
                            {
                                oDsUpdateFlag.Tables[1].DefaultView.RowFilter = null;
                                // DOCUMENT_NO goes through CompileSQL inside the quoted filter.
                                // Only the first match's TEMPLATE_ID is used.
                                oDsUpdateFlag.Tables[1].DefaultView.RowFilter = ("GENERATED_NO='" + oTools.CompileSQL(oApprovedDocs[iCount]["DOCUMENT_NO"].ToString()) + "'");
                                dtResults = oDsUpdateFlag.Tables[1].DefaultView.ToTable();
                                if (dtResults != null && dtResults.Rows.Count > 0)
                                {
                                    // The DataRow indexer returns DBNull rather than null, and
                                    // DBNull.ToString() is empty. The empty-string test is
                                    // therefore what skips rows without a document id.
                                    if (oApprovedDocs[iCount]["IDOC_ID"] != null && oApprovedDocs[iCount]["IDOC_ID"].ToString() != "")
                                    {
                                        // Update the generated number to used numers if not used.
                                        if (oGen.Update_ObjectInfo(Convert.ToInt32(dtResults.Rows[0]["TEMPLATE_ID"].ToString()),
                                                                   oApprovedDocs[iCount]["DOCUMENT_NO"].ToString(),
                                                                   Convert.ToInt32(oApprovedDocs[iCount]["IDOC_ID"].ToString()),
                                                                   Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT) != 1)
                                        {
                                            try
                                            {
                                                // A failed Update_ObjectInfo is only logged, and the
                                                // deleted-status update below still runs.
                                                oTools.ErrorLog("Failed to Update Number Generation Table.",
                                                "Failed to Update Number Generation Table.", "Update Status",
                                                 this.Name, "Document");
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        // Passes DOCUMENT_NO, 0 and the document id. A failure is
                                        // only logged with sErr.
                                        if (oGen.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.DC, oApprovedDocs[iCount]["DOCUMENT_NO"].ToString(), 0,
                                                                                   Convert.ToInt32(oApprovedDocs[iCount]["IDOC_ID"].ToString()), ref sErr) != 1)
                                        {
                                            try
                                            {
                                                oTools.ErrorLog(sErr, sErr, "Update Status",
                                              this.Name, "Document");
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // ISNULL turns a missing GENERATED_NO into an empty string and excludes it. For
                // example, GENERATED_NO "A-1" with DOCUMENT_NO "A-2" is selected, while an empty
                // GENERATED_NO is not.
                oApprovedDocs = oDsGrid.Tables["DOCUMENTS"].Select("IS_SUCCESS = 1 AND ISNULL(GENERATED_NO,'') <> '' AND ISNULL(GENERATED_NO,'') <> DOCUMENT_NO ");
                if (oApprovedDocs.Length != 0)
                {
                    #region Release Generated Numbers
                    for (iCount = 0; iCount < oApprovedDocs.Length; iCount++)
                    {
                        // Convert.ToInt32 throws on an empty IDOC_ID. That jumps to the outer
                        // catch and skips the REV_NO clearing below.
                        if (oGen.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.DC, oApprovedDocs[iCount]["DOCUMENT_NO"].ToString(), 0,
                                                                   Convert.ToInt32(oApprovedDocs[iCount]["IDOC_ID"].ToString()), ref sErr) != 1)
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, "Update Status",
                              this.Name, "Document");
                            }
                            catch
                            {
                            }
                        }
                    }
                    #endregion
                }

                if (oDsGrid.Tables["DOCUMENTS"].Columns.Contains("GENO_TYPE"))
                {
                    // Rows of any generation type other than FRESH_VERSION_SERIES lose their
                    // REV_NO.
                    oDrLDDelDocsNumber = oDsGrid.Tables["DOCUMENTS"].Select("GENO_TYPE <>" + ((int)Nucleus.cDocument.GenerationType.FRESH_VERSION_SERIES).ToString());
                    if (oDrLDDelDocsNumber != null && oDrLDDelDocsNumber.Length != 0)
                    {
                        for (int iLDcount = 0; iLDcount < oDrLDDelDocsNumber.Length; iLDcount++)
                        {
                            oDrLDDelDocsNumber[iLDcount]["REV_NO"] = System.DBNull.Value;

                        }
                    }
                    // AcceptChanges runs whenever the GENO_TYPE column exists, even when no row
                    // was changed.
                    oDsGrid.AcceptChanges();
                }
            }
            catch (Exception exc)
            {
                // The raw exception message is shown first and then logged. Logging errors are
                // ignored.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Walks the visible document rows and, each time the task or project differs from the
        /// previous row, loads that pair's resource pool. It then refills oDsnew table 0 with one
        /// LOGIN_NAME row per pool user. Template creation failure returns at once, and any thrown
        /// error ends the walk silently through the empty outer catch.
        /// </summary>
        private void SendNotification()
        {
            string sErr = string.Empty;
            System.Data.DataTable dTemp = new System.Data.DataTable();
            int iCurrTaskID = 0;
            int iNewTaskID = 0;
            int iDocumentID = 0;
            int iNewProjectID = 0;
            int iPrevProjID = 0;
            string sDocNumber = string.Empty;
            string sDocDesc = string.Empty;
            System.Data.DataSet oDsTaskAndUsers = new System.Data.DataSet();
            System.Data.DataSet oDsnew = new System.Data.DataSet();
            Utilities.MailTools objMail = null;

            try
            {
                // DefaultView applies the grid's current filter and sort, and Copy detaches the
                // result, so row order decides reuse. For example, tasks 5, 5, 7, 5 in one project
                // load the pool three times.
                dTemp = oDsGrid.Tables["Documents"].DefaultView.ToTable().Copy();

                objMail = new Utilities.MailTools(ref oTools);
                if (objMail.CreateMailDatasetTemplate(ref oDsnew, ref sErr) != 1)
                {
                    return;
                }
                if (dTemp != null && dTemp.Rows.Count > 0)
                {
                    for (int i = 0; i < dTemp.Rows.Count; i++)
                    {
                        try
                        {
                            // A conversion error leaves the previous row's values in place because
                            // the empty catch continues with them.
                            iDocumentID = oTools.ConvertToInt(dTemp.Rows[i]["DOCUMENT_ID"].ToString());
                            iNewTaskID = oTools.ConvertToInt(dTemp.Rows[i]["DOCUMENT_GENEALOGYID"].ToString());
                            iNewProjectID = oTools.ConvertToInt(dTemp.Rows[i]["PROJECT_ID"].ToString());
                            sDocNumber = dTemp.Rows[i]["DOCUMENT_NO"].ToString();
                            sDocDesc = dTemp.Rows[i]["DOCUMENT_DESC"].ToString();
                            // A project id of 0 or less is sent to the pool lookup as -2.
                            if (iNewProjectID <= 0)
                                iNewProjectID = -2;
                        }
                        catch
                        {
                        }
                        // Reloads when no task has been loaded yet (iCurrTaskID 0), the task
                        // changed, or the project changed. The first row always reloads.
                        if (!(iCurrTaskID != 0 && iCurrTaskID == iNewTaskID) || !(iPrevProjID == iNewProjectID))
                        {
                            oDsTaskAndUsers = new System.Data.DataSet();
                            if (oDsTaskAndUsers == null || oDsTaskAndUsers.Tables.Count == 0 || oDsTaskAndUsers.Tables[0].Rows.Count == 0)
                            {
                                oDsTaskAndUsers = new DataSet();
                                Workflow.cWorkFlow oWrkFlow = new Workflow.cWorkFlow(ref oTools);
                                if (oWrkFlow.CollectResoursePool(iNewProjectID, iNewTaskID, ref oDsTaskAndUsers, ref sErr) != 1)
                                {
                                    oDsTaskAndUsers = new DataSet();
                                    // The throw reaches the outer catch, which ends processing of
                                    // every remaining row.
                                    throw new Exception(sErr);
                                }
                                iCurrTaskID = iNewTaskID;
                                iPrevProjID = iNewProjectID;
                                if (oDsnew != null && oDsnew.Tables.Count > 0)
                                {
                                    // Clearing drops the previous pool's recipients so the table
                                    // holds only the current task's users.
                                    oDsnew.Tables[0].Clear();
                                }
                                else if (oDsnew == null | oDsnew.Tables.Count == 0)
                                {
                                    // Rebuilds the mail template when oDsnew has no table. The
                                    // method returns only when that fails and still yields no
                                    // table.
                                    if (objMail.CreateMailDatasetTemplate(ref oDsnew, ref sErr) != 1 && (oDsnew == null || oDsnew.Tables.Count == 0))
                                    {
                                        return;
                                    }
                                }

                                // One recipient row per pool user. Duplicate login names are kept
                                // as returned.
                                foreach (DataRow drTaskUser in oDsTaskAndUsers.Tables[0].Rows)
                                {
                                    DataRow iL1Row = oDsnew.Tables[0].NewRow();
                                    iL1Row["LOGIN_NAME"] = drTaskUser["LOGIN_NAME"].ToString();
                                    oDsnew.Tables[0].Rows.Add(iL1Row);
                                }
                            }
                            else
                                oDsTaskAndUsers = new DataSet();
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Links the added documents when they have no task. It works on a detached copy of the
        /// visible rows, so the removals and the column rename never reach the grid. Results and
        /// exceptions are ignored.
        /// </summary>
        private void CreateTaskAndLink()
        {
            DataTable oDocuments = new System.Data.DataTable();
            int intRetVal = 0;
            string sErr = string.Empty;

            try
            {
                int iTaskId = 0;
                oDocuments = oDsGrid.Tables["Documents"].DefaultView.ToTable().Copy();
                if (oDocuments != null && oDocuments.Columns.Contains("DOCUMENT_ADDED") && oDocuments.Rows.Count > 0)
                {
                    DataRow[] rowsToDelete = oDocuments.Select("DOCUMENT_ADDED<>1");
                    if (rowsToDelete.Length != 0)
                    {
                        // For example, four rows that all have DOCUMENT_ADDED 0 select four rows,
                        // so the method returns without a link call.
                        if (rowsToDelete.Length == oDocuments.Rows.Count)
                        {
                            return;
                            //Do nothing; as no documents were added so we  have to return without issuing link call.
                        }
                        else
                        {
                            // The rows are removed from the copy in reverse order of the selected
                            // array.
                            for (int i = rowsToDelete.Length - 1; i >= 0; i--)
                            {
                                oDocuments.Rows.Remove(rowsToDelete[i]);
                            }
                            oDocuments.AcceptChanges();
                        }
                    }
                    if (oDocuments.Columns.Contains("TASK_ID"))
                    {
                        // The task id is read from the first remaining row only. A missing column
                        // or unparseable value leaves 0, which takes the link path.
                        int.TryParse(oDocuments.Rows[0]["TASK_ID"].ToString(), out iTaskId);
                    }
                    if (iTaskId <= 0)
                    {
                        // The rename happens on the copy and gives Refer_Link_Doc a DOC_NO column.
                        oDocuments.Columns["DOCUMENT_NO"].ColumnName = "DOC_NO";
                        Utilities.WBSPublicTools oPublicTools = new Utilities.WBSPublicTools(ref oTools);
                        // This clears the form field itself, so with iAllowCheck 0
                        // oDsMatchingTasks stays null for any later use.
                        if (iAllowCheck == 0) oDsMatchingTasks = null;
                        intRetVal = oPublicTools.Refer_Link_Doc(ref oDocuments, oDsMatchingTasks);
                    }
                }
            }
            catch
            {
                //do nothing
            }
            finally
            {
            }
        }

        /// <summary>
        /// Stores order and revision context and the genealogy string, then shows the form modally.
        /// After the dialog closes, oDsTasks is replaced with oDsWbs. In BulkDocuments mode it is
        /// replaced again with only the documents that were both added and successful, and the
        /// method returns 1 only when at least one exists. Other modes return 1. An exception
        /// returns the current iRetVal with the message in sErr.
        /// </summary>
        public int ShowWindow(ref System.Data.DataSet oDsTasks, int iOrID, string sOrNo, int iOrRevID, string sOrRevNo, ref string sErr, ref bool bFOR_TASK)
        {
            int iRetVal = -1;
            try
            {
                oDsTasksDocuments = oDsTasks;
                this.iOrderId = iOrID;
                this.sOrderNo = sOrNo;
                this.iOrderRevID = iOrRevID;
                this.sOrderRevNo = sOrRevNo;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                // A missing DOC_GENEALOGY_STRING column throws here, so the dialog is never shown
                // and sErr carries the message. An empty value leaves sGenealogyString unchanged.
                if (oDsTasks.Tables.Count > 0 && oDsTasks.Tables[0].Rows.Count > 0 && oDsTasks.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"].ToString() != null && oDsTasks.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"].ToString() != "")
                {
                    sGenealogyString = oDsTasks.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"].ToString();
                }
                // False leaves bForTask as it was, for example as set through CalledForTask, and
                // leaves the template item enabled.
                if (bFOR_TASK)
                {
                    bForTask = bFOR_TASK;
                    nbiTemplate.Enabled = false;
                }
                // Blocks until the form closes. Everything after this line reads state the dialog
                // left behind.
                this.ShowDialog();
                oDsTasks = oDsWbs;
                if (this.eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.BulkDocuments)
                {
                    // The result requires more than one table in oDsTransDocs as well as a
                    // non-empty Documents table. Otherwise the caller gets -1 together with
                    // oDsWbs.
                    if (oDsTransDocs != null && oDsTransDocs.Tables.Count > 1 && oDsTransDocs.Tables.Contains("Documents") && oDsTransDocs.Tables["Documents"].Rows.Count > 0)
                    {
                        DataRow[] docs = oDsTransDocs.Tables["Documents"].Select("IS_SUCCESS=1 AND DOCUMENT_ADDED =1");
                        if (docs.Length != 0)
                        {
                            oDsTasks = new DataSet();
                            // Merging the rows gives a new dataset whose table is named like the
                            // source table, Documents.
                            oDsTasks.Merge(docs);
                            iRetVal = 1;
                        }
                        else
                            iRetVal = -1;
                    }
                    else
                        iRetVal = -1;
                }
                else
                    iRetVal = 1;

                return iRetVal;
            }
            catch (System.Exception exc)
            {
                sErr = exc.Message;
                return iRetVal;
            }
            finally
            {

            }

        }

        /// <summary>
        /// Which arguments are stored depends on eCallFrom. DeliverableSummary and ProjectFile
        /// store order, revision, generation type and line item. RevisionHistorySummary also stores
        /// task id and task revision, skips the line item, and disables the template item. Any
        /// other mode stores none of the arguments. Returns 1 once the dialog closes, or -1 with
        /// sErr if an exception occurs first.
        /// </summary>
        public int ShowWindow(int iobjectId, string sProjectNo, string sRevNo, int iNRevNo, int iReVId, int iGeno, int iTaskId, int iTaskRNo, int ilineitemid, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                if (this.eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.DeliverableSummary || this.eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.ProjectFile)
                {
                    this.iOrderId = iobjectId;
                    this.sOrderNo = sProjectNo;
                    this.iOrderRevID = iReVId;
                    this.sOrderRevNo = sRevNo;
                    this.iIntRevno = iNRevNo;
                    this.iGeno_Type = iGeno;
                    this.iLineItemID = ilineitemid;
                }
                if (this.eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.RevisionHistorySummary)
                {
                    this.iTaskID = iTaskId;
                    this.iTaskRevNo = iTaskRNo;
                    this.iOrderId = iobjectId;
                    this.sOrderNo = sProjectNo;
                    this.iOrderRevID = iReVId;
                    this.sOrderRevNo = sRevNo;
                    this.iIntRevno = iNRevNo;
                    this.iGeno_Type = iGeno;
                }
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                if (this.eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.RevisionHistorySummary)
                {
                    nbiTemplate.Enabled = false;
                }
                this.ShowDialog();
                iRetVal = 1;
                return iRetVal;
            }
            catch (System.Exception exc)
            {
                sErr = exc.Message;
                return iRetVal;
            }
            finally
            {

            }

        }

        public int FolderID
        {
            set
            {
                iFolderID = value;
            }
            get
            {
                return iFolderID;
            }
        }
        /// <summary>
        /// Write-only. The dataset is kept in oDsPFProperties2Inherit as passed, without copying.
        /// </summary>
        public DataSet PFProps2Inherit
        {
            set
            {
                oDsPFProperties2Inherit = value;
            }
        }

        /// <summary>
        /// Backed by the iCorrespondenceOlny field.
        /// </summary>
        public int CorrespondenceOnly
        {
            set
            {
                iCorrespondenceOlny = value;
            }
            get
            {
                return iCorrespondenceOlny;
            }
        }
        /// <summary>
        /// Shares bForTask with the task overload of ShowWindow, which sets it only when its
        /// bFOR_TASK argument is true.
        /// </summary>
        public bool CalledForTask
        {
            set
            {
                bForTask = value;
            }
            get
            {
                return bForTask;
            }
        }

        public int CallingFromDocDetails
        {
            set
            {
                iCalledFromDocDetails = value;
            }
            get
            {
                return iCalledFromDocDetails;
            }
        }

        public int CallingFromWorksspace
        {
            set
            {
                iCalledFromWS = value;
            }
            get
            {
                return iCalledFromWS;
            }
        }
        /// <summary>
        /// Reads and writes the oDsRef field directly, so the caller and the form hold the same
        /// dataset instance.
        /// </summary>
        public DataSet ODsRef
        {
            set
            {
                oDsRef = value;
            }
            get
            {
                return oDsRef;
            }
        }
    }
}
