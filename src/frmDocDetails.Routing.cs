/*
 * Implements the routing actions of the document details form: sending a document on to its next
 * workflow stage or forwarding it for information, closing an active route, showing the workflow
 * of the document or of the task it is linked to, loading earlier LCS revisions into the revision
 * tree, replacing the document file, and reloading a selected dependent document's details. The
 * methods share form state. oDsWorkSpaceDetails holds the workspace rows that ShowRoute loads on
 * demand and that both CloseRoute overloads copy. iSendShowWorkflow is set to 1 after a completed
 * send, forward or close. ShowWorkflowLink sets bIsObsolette and bRevokedAndNoActiveWFlow before
 * ShowConnectedTasksWorkflow reads them to decide whether to show its errors. Most methods show a
 * failure in a message box and pass the exception to oTools.ErrorLog, swallowing any error the log
 * call itself throws.
 */
#region Using Directives
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using Shared;
using WMsg;
using Nucleus_GateWay; using cDocument = Nucleus_GateWay.cDocument;
using DevExpress.XtraTab;
using Utilities;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Document;
using DevExpress.XtraTreeList.Nodes;
using WBizLogics;
#endregion

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region Private/Public Methods

        /// <summary>
        /// Runs a send or forward-for-information request for iDocID. It checks that the document
        /// exists and has a workflow, then takes one of two paths. A document opened from a task
        /// (iTaskID &gt; 0) whose HasWorkFlow flag came back false uses the task's workspace rows.
        /// Otherwise the document must be flagged and opened from a routed workspace entry. Every
        /// exit resets the status message and cursor in the finally block.
        /// </summary>
        private void ShowRoute(Workflow.cWorkFlow.SendOption veSendOption)
        {
            bool bDocumentCheckedOut = false;
            bool bForInformationDoc = false;
            int iRetval = -1;
            int iProgressMode = 0;
            string sRetMessage = "";
            DataRow[] drWorkSpaceDetails = new DataRow[1];
            // The status text and wait cursor set here are cleared in the finally block, so every
            // return below restores them.
            oTools.Msg(MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            // oSendObjects and oSearch are created before the try so that the finally block can
            // release oSearch on every path.
            Workflow.cSendObjects oSendObjects = new Workflow.cSendObjects(ref oTools);
            Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
            try
            {
                DocumentTools docTools = new DocumentTools(ref oTools);
                // IsDocumentExists also fills bForInformationDoc. A non-success code stops here
                // with the returned message, and the form stays open.
                iRetval = docTools.IsDocumentExists(iDocID, ref bForInformationDoc, ref sRetMessage);
                if (!(iRetval == (int)NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    MessageBox.Show(sRetMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else if (!bForInformationDoc)
                {
                    // Unlike the existence failure above, a false bForInformationDoc closes the
                    // whole details form after the warning.
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6185"), 708101, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Close();
                    return;
                }
                Workflow.cWorkFlow WFTools = new Workflow.cWorkFlow(ref oTools);

                // Only a return of exactly 1 continues. The call also fills bDocumentCheckedOut
                // and iProgressMode, which select the branches below.
                iRetval = WFTools.HasWorkFlow(iDocID, "DOC", ref bDocumentCheckedOut, ref iProgressMode, ref sRetMessage);
                if (!(iRetval == 1))
                {
                    MessageBox.Show(sRetMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Task path: the HasWorkFlow flag is false but the form was opened for a task. Any
                // option other than Send or ForInformation falls through to the M_4093 warning at
                // the next check, because the flag is still false there.
                if (!bDocumentCheckedOut && iTaskID>0)
                {
                    if (veSendOption == Workflow.cWorkFlow.SendOption.Send)
                    {
                        // A failed validation becomes an exception, so its message is shown by the
                        // catch block. A passed validation returns at once with no further send
                        // step in this method.
                        iRetval = docTools.ValidateOnSendToNextStage(iDocID, 0, ref sRetMessage);
                        if (iRetval != 1)
                        {
                            throw new Exception(sRetMessage);
                        }
                        else
                        {
                            return;
                        }
                    }
                    if (veSendOption == Workflow.cWorkFlow.SendOption.ForInformation)
                    {
                        // Loads the workspace rows for the task only when none are loaded yet: a
                        // null dataset, no tables, or an empty first table. Rows that are already
                        // loaded are reused as they are.
                        if (!(oDsWorkSpaceDetails != null && oDsWorkSpaceDetails.Tables.Count != 0) || oDsWorkSpaceDetails.Tables[0].Rows.Count == 0)
                        {
                            WFTools.GetWorkSpaceObj(ref oDsWorkSpaceDetails, "TSK", iTaskID, ref sRetMessage);
                        }
                        int fwId = 0;
                        sRetMessage = string.Empty;
                        // Both values start at -1, so the close-route prompt below is skipped when
                        // there are no rows or the columns are absent.
                        int progress_mode = -1;
                        int sent_to_ws = -1;
                        sRetMessage = string.Empty;

                        if (oDsWorkSpaceDetails != null && oDsWorkSpaceDetails.Tables.Count > 0 && oDsWorkSpaceDetails.Tables[0].Rows.Count > 0)
                        {
                            if(oDsWorkSpaceDetails.Tables[0].Columns.Contains("PROGRESS_MODE"))
                                int.TryParse(oDsWorkSpaceDetails.Tables[0].Rows[0]["PROGRESS_MODE"].ToString(), out progress_mode);
                            if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("SENT_TO_WS"))
                                int.TryParse(oDsWorkSpaceDetails.Tables[0].Rows[0]["SENT_TO_WS"].ToString(), out sent_to_ws);
                        }
                        // Example: PROGRESS_MODE "0" and SENT_TO_WS "0" give 0 and 0. The user is
                        // asked with M_4618, Yes runs CloseRoute, and either answer ends the
                        // method without sending.
                        if (progress_mode == 0 && sent_to_ws == 0)
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_4618"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                CloseRoute();
                            }
                            return;
                        }

                        // Opening from the edit-details screen is passed on to the send dialog
                        // through SendUIInvokedFrom before SendOption runs.
                        if (eCaledFrom == (int)NucleusEnumerators.CalledFrom_Nucleus.EditDetails)
                            oSearch.SendUIInvokedFrom = Workflow.cWorkFlow.CalledFrom.EditWFDetails;
                        // A result other than 1 shows M_1310 followed by the returned text, or
                        // M_1309 alone when no text came back.
                        if (!(oSearch.SendOption(oDsWorkSpaceDetails, veSendOption, ref fwId, ref sRetMessage) == 1))
                        {
                            if (sRetMessage.Trim().Length > 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1310") + sRetMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            MessageBox.Show(MsgManager.GetMessage("M_1309"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // iRetval still holds the 1 returned by HasWorkFlow at this point, because
                        // the Send branch that overwrites it always returns. iSendShowWorkflow
                        // therefore becomes 1.
                        iSendShowWorkflow = iRetval;
                        return;
                    }
                }

                if (!bDocumentCheckedOut)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4093"), 708102, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // With iProgressMode 0, the workspace rows are either loaded fresh by document or,
                // when already loaded, checked against the task they came from.
                if (bDocumentCheckedOut && iProgressMode == 0) // get WS details
                {
                    if (!(oDsWorkSpaceDetails != null && oDsWorkSpaceDetails.Tables.Count != 0) || oDsWorkSpaceDetails.Tables[0].Rows.Count == 0)
                    {
                        WFTools.GetWorkSpaceObj(ref oDsWorkSpaceDetails, "DOC", iDocID, ref sRetMessage);
                    }
                    else
                    {
                        // Existing rows carrying a TASK_ID are reloaded by document only when the
                        // document is linked to that task exactly once. Otherwise the existing
                        // rows are kept.
                        if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("TASK_ID"))
                        {
                            DataSet dsTempObjCount = new DataSet();
                            string sErrString = string.Empty;
                            int iWsTaskId = 0;
                            // As with the columns above, a TASK_ID that does not parse leaves
                            // iWsTaskId at 0, and the count query then runs for task 0.
                            int.TryParse(oDsWorkSpaceDetails.Tables[0].Rows[0]["TASK_ID"].ToString(), out iWsTaskId);
                            string[] sQueryList = { "*,SELECT COUNT(OBJECT_ID) AS COUNT FROM WBS_OBJECTS WHERE TASK_ID = " + iWsTaskId.ToString() +
                                                    " AND LINK_TYPE = 0 AND OBJECT_TYPE=0 AND OBJECT_ID = " + iDocID.ToString()
                                                  };
                            // This assignment to iRetval is overwritten by GetWorkFlowDetails
                            // below. Only the 1 check here matters.
                            if ((iRetval = oTools.GetData(oTools.Native, sQueryList, ref dsTempObjCount, ref sErrString)) == 1)
                            {
                                if (dsTempObjCount != null && dsTempObjCount.Tables.Count > 0 && dsTempObjCount.Tables[0].Rows.Count > 0)
                                {
                                    // The count is compared as text. A count of "0", "2" or more,
                                    // or a failed query, leaves oDsWorkSpaceDetails unchanged.
                                    if ((dsTempObjCount.Tables[0].Rows[0]["COUNT"]).ToString() == "1")
                                    {
                                        WFTools.GetWorkSpaceObj(ref oDsWorkSpaceDetails, "DOC", iDocID, ref sRetMessage);
                                    }
                                }
                            }
                        }
                    }
                }
                bool bSendAction = false;
                List<string> lModuleIds = new List<string>();
                lModuleIds.Add(Convert.ToString(iDocID));
                // The document id is passed as a one-item string list. Any result other than 1
                // ends the method, with a message only when text came back.
                iRetval = WFTools.GetWorkFlowDetails("DOC", ref lModuleIds, ref bSendAction, ref sRetMessage);
                if (iRetval != 1)
                {
                    if (sRetMessage.Length > 0)
                        MessageBox.Show(sRetMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Routed path: it runs only when the form was opened from a workspace and for a
                // routed document. Other flag pairs fall to the else branch below.
                if (iCalledFromWS==1 && iIsCalledByRoutedDocument == 1)
                {
                    if (veSendOption == Workflow.cWorkFlow.SendOption.Send)
                    {

                        // A failed send validation closes the route through CloseRoute, which
                        // reports its own errors, instead of showing the validation message.
                        if (!(oSendObjects.ValidateOnSend(Workflow.cWorkFlow.SendOption.Send, oDsWorkSpaceDetails, iDocID.ToString(), ref sRetMessage) == 1))
                        {
                            CloseRoute();
                            return;
                        }

                        if (iCalledFromOutBox == 1)
                            oSearch.WS_CalledFromOutBox = 1;

                        if (eCaledFrom == (int)NucleusEnumerators.CalledFrom_Nucleus.EditDetails)
                            oSearch.SendUIInvokedFrom = Workflow.cWorkFlow.CalledFrom.EditWFDetails;

                        // Opens the send dialog on the token tab using the workspace rows. When
                        // that fails, the returned text is shown if there is any, and the entry
                        // check below is skipped.
                        iRetval = oSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.token, oDsWorkSpaceDetails, Workflow.cWorkFlow.SendUIOption.SendFromWorkSpace, ref sRetMessage);
                        if (!(iRetval == 1))
                        {
                            if (sRetMessage.Trim() != "")
                            {
                                MessageBox.Show(sRetMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            return;
                        }
                        iSendShowWorkflow = iRetval;
                    }
                    else if (veSendOption == Workflow.cWorkFlow.SendOption.ForInformation)
                    {
                        // Same close-prompt and forward steps as the task path above. This branch
                        // does not reload workspace rows first, so it works on whatever was loaded
                        // earlier.
                        int fwId = 0;
                        sRetMessage = string.Empty;
                        int progress_mode = -1;
                        int sent_to_ws = -1;
                        sRetMessage = string.Empty;

                        if (oDsWorkSpaceDetails != null && oDsWorkSpaceDetails.Tables.Count > 0 && oDsWorkSpaceDetails.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("PROGRESS_MODE"))
                                int.TryParse(oDsWorkSpaceDetails.Tables[0].Rows[0]["PROGRESS_MODE"].ToString(), out progress_mode);
                            if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("SENT_TO_WS"))
                                int.TryParse(oDsWorkSpaceDetails.Tables[0].Rows[0]["SENT_TO_WS"].ToString(), out sent_to_ws);
                        }
                        if (progress_mode == 0 && sent_to_ws == 0)
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_4618"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                CloseRoute();
                            }
                            return;
                        }

                        if (eCaledFrom == (int)NucleusEnumerators.CalledFrom_Nucleus.EditDetails)
                            oSearch.SendUIInvokedFrom = Workflow.cWorkFlow.CalledFrom.EditWFDetails;
                        if (!(oSearch.SendOption(oDsWorkSpaceDetails, veSendOption, ref fwId, ref sRetMessage) == 1))
                        {
                            if (sRetMessage.Trim().Length > 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1310") + sRetMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            MessageBox.Show(MsgManager.GetMessage("M_1309"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // iRetval is still the 1 from GetWorkFlowDetails here, so
                        // iSendShowWorkflow becomes 1.
                        iSendShowWorkflow = iRetval;
                    }
                    // Runs after Send, after ForInformation, and for any other option. A result of
                    // -1 from CheckEntryStillThere closes the details form.
                    iRetval = WFTools.CheckEntryStillThere(oDsWorkSpaceDetails, ref sRetMessage);
                    if (iRetval == -1)
                        Close();
                }
                else
                {
                    // Both flags 0 shows M_4938, and workspace 1 with routed 0 shows M_4328.
                    // Workspace 0 with routed 1 returns without a message.
                    if (iCalledFromWS == 0 && iIsCalledByRoutedDocument == 0)
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4938"), 708103, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else if (iCalledFromWS == 1 && iIsCalledByRoutedDocument == 0)
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4328"), 708103, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The inner try keeps a failure inside ErrorLog from escaping the catch block.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document"); }
                catch { }
            }
            finally
            {
                oSearch = null;
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Closes the route for every row currently in oDsWorkSpaceDetails' first table and reports
        /// any failure in a message box. A null dataset or a dataset with no tables throws on the
        /// copy below and ends up in the catch block.
        /// </summary>
        private void CloseRoute()
        {
            string sRetMessage = string.Empty;
            try
            {
                Workflow.cWorkFlow WFTools = new Workflow.cWorkFlow(ref oTools);
                DataTable dtWfSerList = new DataTable();
                // Works on a copy, so the form's dataset is not changed by the close call.
                dtWfSerList = oDsWorkSpaceDetails.Tables[0].Copy();
                // AcceptChanges marks every copied row Unchanged and drops rows pending deletion,
                // so only current rows are passed on.
                dtWfSerList.AcceptChanges();

                // With no rows, nothing is closed and iSendShowWorkflow keeps its value.
                if (dtWfSerList != null && dtWfSerList.Rows.Count > 0)
                {
                    if (WFTools.CloseRoute(dtWfSerList, ref sRetMessage) == 1)
                    {
                        iSendShowWorkflow = 1;
                    }
                    else
                        throw new ApplicationException(sRetMessage);
                }
            }
            catch (Exception ex)
            {
                // A failure whose message is empty is logged but not shown.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "Workflow"); }
                catch { }
            }
        }

        /// <summary>
        /// The same for the routed document's workspace row, with the result returned and the
        /// message left in rsErr.
        /// </summary>
        private int CloseRoute(ref string rsErr)
        {
            try
            {
                Workflow.cWorkFlow WFTools = new Workflow.cWorkFlow(ref oTools);
                // There is no row-count guard here: an empty copy is passed to WFTools.CloseRoute,
                // and its result decides the return code.
                DataTable dtWfSerList = oDsWorkSpaceDetails.Tables[0].Copy();
                dtWfSerList.AcceptChanges();
                if (WFTools.CloseRoute(dtWfSerList, ref rsErr) != 1)
                    return (int)Tools.ApplicationConstants.DB_EXECUTION.FAILURE;
                iSendShowWorkflow = 1;
                return (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into FAILURE, with their message left in rsErr for the
                // caller to show.
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", Name, "Workflow"); }
                catch { }
                return (int)Tools.ApplicationConstants.DB_EXECUTION.FAILURE;
            }
        }

        /// <summary>
        /// Decides which workflow view to open for the document. It refreshes bDocHasWf, marks the
        /// document as obsolete or as revoked with no active run, then shows either its own
        /// workflow or the workflow of the task it is linked to. Errors are only logged, never
        /// shown.
        /// </summary>
        private void ShowWorkflowLink()
        {
            int iReturnValue = -1, iProgressMode = 0;
            string sReturnMessage = "";
            WBSPublicTools PublicTools = new WBSPublicTools(ref oTools);
            Workflow.cWorkFlow WFTools = new Workflow.cWorkFlow(ref oTools);            
            try
            {
                string sError = string.Empty;
                // When bUpdateApprovalStatusCode is set, bDocHasWf is not refreshed and keeps its
                // earlier value.
                if (!bUpdateApprovalStatusCode)
                    iReturnValue = WFTools.HasWorkFlow(iDocID, "DOC", ref bDocHasWf, ref iProgressMode, ref sReturnMessage);

                #region is obsolette
                //Is obsolette
                DataSet dsIsObsolette = null; bIsObsolette = false;

                // bIsObsolette has already been reset to false above, and every failure in this
                // block is swallowed, so any error leaves the document treated as not obsolete.
                string[] sIsObsoletteSelectList = null;
                try
                {
                    dsIsObsolette = new DataSet();
                    sIsObsoletteSelectList = new string[1];
                    sIsObsoletteSelectList[0] = "*, SELECT DOC_STATUS FROM DOC_INFO  WHERE IDOC_ID = " + iDocID.ToString();
                    if (oTools.GetData(oTools.Native, sIsObsoletteSelectList, ref dsIsObsolette, ref sReturnMessage) < 0)
                        throw new Exception(sReturnMessage);

                    if (dsIsObsolette != null && dsIsObsolette.Tables.Count > 0 && dsIsObsolette.Tables[0].Rows.Count > 0)
                    {
                        // The status compared here comes from the first row of oDocDetails. The
                        // query result only decides whether the comparison runs at all.
                        if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == (int)NucleusEnumerators.Document.DocumentStatus.Obsolette)
                        {
                            bIsObsolette = true;
                        }
                    }
                }
                catch
                {
                }
                #endregion

                #region is revoked and no active workflow
                // Only a document that is not obsolete is checked for revocation, so the two flags
                // are never both set by this call.
                if (!bIsObsolette)
                {
                    DataSet dsRevokedAndNoActiveWFlow = null; bRevokedAndNoActiveWFlow = false;
                    string[] sRevokedAndNoActiveWFlow = null;
                    try
                    {
                        dsRevokedAndNoActiveWFlow = new DataSet();
                        sRevokedAndNoActiveWFlow = new string[2];
                        // The two queries return two tables: earlier runs from the revision
                        // history and current runs. The flag is set when the first has rows and
                        // the second has none.
                        sRevokedAndNoActiveWFlow[0] = "*, SELECT RUN_ID FROM WF_RUN_ROUTING_HISTORY_REV WHERE OBJECT_ID=" + iDocID.ToString() + " AND OBJECT_TYPE='DOC' ";
                        sRevokedAndNoActiveWFlow[1] = "*, SELECT RUN_ID FROM WF_RUN WHERE OBJECT_ID=" + iDocID.ToString() + " AND OBJECT_TYPE='DOC' ";
                        if (oTools.GetData(oTools.Native, sRevokedAndNoActiveWFlow, ref dsRevokedAndNoActiveWFlow, ref sReturnMessage) < 0)
                            throw new Exception(sReturnMessage);

                        if (dsRevokedAndNoActiveWFlow != null && dsRevokedAndNoActiveWFlow.Tables.Count > 1 && dsRevokedAndNoActiveWFlow.Tables[0].Rows.Count>0 
                            && dsRevokedAndNoActiveWFlow.Tables[1].Rows.Count==0)
                        {
                            bRevokedAndNoActiveWFlow = true;
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion

                // With no workflow on the document and a linked task, the task's workflow is
                // shown. The document's own view is opened only when that call returns a negative
                // value and the document is obsolete or revoked.
                if (!bDocHasWf && iTaskID>0)
                {
                    int retouter = ShowConnectedTasksWorkflow();
                    if (retouter < 0 && (bIsObsolette || bRevokedAndNoActiveWFlow))
                    {
                        ShowWorkflow();
                    }
                }
                else
                {
                    if (iCalledFromWS == 1)
                    {
                        // Opened from a workspace, the route and forward commands are enabled
                        // before the document's workflow is shown.
                        navBarItemRoute.Enabled = true;
                        nbiForward.Enabled = true;

                        tsbSendWD.Enabled = true;
                        tsbFwdForInformationWD.Enabled = true;

                    }

                    ShowWorkflow();
                }
            }
            catch (Exception ex)
            {
                sReturnMessage = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document"); }
                catch { }
            }
            finally
            {
                WFTools = null;
                PublicTools = null;
            }
        }

        /// <summary>
        /// Shows the workflow of the task that the document is linked to. When that fails, it falls
        /// back to a modal preview of the task's workflow team. The result is -1 unless the
        /// fallback query ran, in which case it is that query's return code. A successful
        /// ShowWorkFlow leaves the initial -1.
        /// </summary>
        private int ShowConnectedTasksWorkflow()
        {
            string[] strDocToTask = null;
            DataSet dsDocToTask = null;
            int idocretoutvalue = -1;
            int iwftreamid = 0;
            string serr = string.Empty;
            try
            {
                int iTaskId = -1;
                string strErr = string.Empty;                

                // LCS documents are never sent to the task workflow. The M_7774 warning is shown
                // only when the document is not obsolete, and -1 is returned either way.
                if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == (int)NucleusEnumerators.Document.DocumentTypes.LCSDoc)
                {
                    if(!bIsObsolette)
                        MessageBox.Show(MsgManager.GetMessage("M_7774"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return idocretoutvalue;
                }
                WBSPublicTools WBSTools = new WBSPublicTools(ref oTools);
                // A failed lookup and a missing link (iTaskId 0 or less) both become exceptions,
                // so their text is shown by the catch block unless a suppressing flag is set.
                if (WBSTools.Get_Task_ID_LinkItem(iDocID, ref iTaskId,"DOC", ref strErr) < 1)
                    throw new Exception(strErr);

                if (!(iTaskId > 0))
                    throw new Exception("This document is not connected to any task.");

                Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
                if(oSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.workflow, iTaskId, "TSK", ref strErr) < 1)
                {
                    strDocToTask = new string[1];
                    dsDocToTask = new DataSet();
                    strDocToTask[0] = "*,SELECT WF_TEAM_ID FROM WBS_DETAILS WHERE TASK_ID =" + iTaskId.ToString();
                    // The return value now becomes the GetData code. For example, a successful
                    // query gives 1, and ShowWorkflowLink then does not fall back to ShowWorkflow.
                    idocretoutvalue=oTools.GetData(oTools.Native, strDocToTask, ref dsDocToTask, ref serr);
                    
                    if (dsDocToTask != null && dsDocToTask.Tables.Count > 0 && dsDocToTask.Tables[0].Rows.Count > 0)
                        int.TryParse(dsDocToTask.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iwftreamid);
                    // A team id that is missing or does not parse stays 0, so no preview is shown.
                    // The error from ShowWorkFlow is then raised as an exception, if there was
                    // one.
                    if (iwftreamid > 0)
                    {
                        //In Case Of WorkFlow Preview.
                        Workflow.frmWorklfowPreview oTask = new Workflow.frmWorklfowPreview(ref oTools);
                        oTask.WFTeamId = iwftreamid;
                        // The preview is given -1 for run and routing and an empty workspace
                        // dataset, because no run exists for the task here.
                        oTask.RunID = -1;
                        oTask.RoutingID = -1;
                        oTask.ObjectId = iTaskId;
                        oTask.ObjectType = "TSK";
                        DataSet dsWSDetails = new DataSet();
                        oTask.WSDetails = dsWSDetails;
                        oTask.FormCalledFrom = 1;
                        oTask.HandleLoad();
                        oTask.HideButtons();
                        oTask.ShowOptions();
                        oTask.DockControl();
                        oTask.Dock = DockStyle.Fill;
                        oTask.BringToFront();
                        oTask.FormBorderStyle = FormBorderStyle.FixedSingle;
                        oTask.ShowDialog();
                    }
                    else
                    {
                        if (strErr.Length > 0)
                        {
                            // Reset to -1 before throwing, so the caller sees a failure even when
                            // the team query succeeded.
                            idocretoutvalue = -1;
                            throw new Exception(strErr);
                        }
                    }
                }               
            }
            catch (Exception e)
            {
                // Messages are hidden for obsolete or revoked documents, where ShowWorkflowLink
                // may open the document's own workflow instead, but they are still logged.
                if (e.Message.Trim() != "" && !bIsObsolette && !bRevokedAndNoActiveWFlow)
                {
                    MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try { oTools.ErrorLog(e.ToString(), e.Message, " ", Name, "Document"); }
                catch { }
            }
            finally
            {
                strDocToTask = null;
                dsDocToTask = null;
            }
            return idocretoutvalue;
        }

        /// <summary>
        /// Loads the previous-revision list for the given document and revision into
        /// oDsOldLcsRevisions, binds it to the revision tree, and enables the history toolbar
        /// buttons only when the tree has nodes.
        /// </summary>
        private void ShowOldLCSRevisions(int idocid, int irevno)
        {
            int retvalue = -1;
            string retoutmsg = "";
            string[] strSelectList = new string[1];
            StringBuilder strSb = new StringBuilder();
            oTools.Msg(MsgManager.GetMessage("9097"));
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string sErr = string.Empty;
                string sOutError = string.Empty;
                string sRetState = string.Empty;
                List<DocumentProperties> lDocProperty = new List<DocumentProperties>();
                cDocument oDoc = new cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus iIsLock = Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;

                lDocProperty.Add(DocumentProperties.PREV_REV);

                // Only the PREV_REV property is requested. A non-success result raises the
                // returned error text, which the catch block shows.
                if (!(oDoc.GetDocumentDetails(idocid, irevno, lDocProperty, ref oDsOldLcsRevisions, ref sOutError) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    throw new Exception(sOutError);
                }

                retvalue = 1;
                if (!(retvalue == 1))                 
                {
                    MessageBox.Show(retoutmsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(e.ToString(), e.Message, " ", Name, "Document"); }
                catch { }
            }
            // The binding runs after the try, so it also runs when the fetch failed, using
            // whatever oDsOldLcsRevisions holds at that point. Clearing RootValue first lets the
            // tree build from its top-level rows.
            xtlLcsRev.RootValue = null;
            xtlLcsRev.DataSource = oDsOldLcsRevisions.Tables[0].DefaultView;
            // All nine revision-history buttons share one state: an empty tree disables them all,
            // and any node enables them all.
            if (xtlLcsRev.Nodes.Count == 0)
            {
                tsbViewSpecterRH.Enabled = false;
                tsbAnnotationsRH.Enabled = false;
                tsbCopyOutRH.Enabled = false;
                tsbViewRH.Enabled = false;
                tsbCompareLatestIPH.Enabled = false;
                tsbCompareIPH.Enabled = false;
                tsbViewSpecterIPH.Enabled = false;
                tsbCopyOutIPH.Enabled = false;
                tsbViewIPH.Enabled = false;
            }
            else
            {
                tsbViewSpecterRH.Enabled = true;
                tsbAnnotationsRH.Enabled = true;
                tsbCopyOutRH.Enabled = true;
                tsbViewRH.Enabled = true;
                tsbCompareLatestIPH.Enabled = true;
                tsbCompareIPH.Enabled = true;
                tsbViewSpecterIPH.Enabled = true;
                tsbCopyOutIPH.Enabled = true;
                tsbViewIPH.Enabled = true;
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Same as the overload above for the form's iDocID, passing -1 as the revision number
        /// where that overload passes irevno.
        /// </summary>
        private void ShowOldLCSRevisions()
        {
            int retvalue = -1;
            string retoutmsg = "";
            string[] strSelectList = new string[1];
            StringBuilder strSb = new StringBuilder();
            oTools.Msg(MsgManager.GetMessage("9097"));
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string sErr = string.Empty;
                string sOutError = string.Empty;
                string sRetState = string.Empty;
                List<DocumentProperties> lDocProperty = new List<DocumentProperties>();
                cDocument oDoc = new cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus iIsLock = Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;

                lDocProperty.Add(DocumentProperties.PREV_REV);

                if (!(oDoc.GetDocumentDetails(iDocID, -1, lDocProperty, ref oDsOldLcsRevisions, ref sOutError) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success))
                {
                    throw new Exception(sOutError);
                }

                retvalue = 1;
                if (!(retvalue == 1))                 
                {
                    MessageBox.Show(retoutmsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(e.ToString(), e.Message, " ", Name, "Document"); }
                catch { }
            }
            xtlLcsRev.RootValue = null;
            xtlLcsRev.DataSource = oDsOldLcsRevisions.Tables[0].DefaultView;
            if (xtlLcsRev.Nodes.Count == 0)
            {
                tsbViewSpecterRH.Enabled = false;
                tsbAnnotationsRH.Enabled = false;
                tsbCopyOutRH.Enabled = false;
                tsbViewRH.Enabled = false;
                tsbCompareLatestIPH.Enabled = false;
                tsbCompareIPH.Enabled = false;
                tsbViewSpecterIPH.Enabled = false;
                tsbCopyOutIPH.Enabled = false;
                tsbViewIPH.Enabled = false;
            }
            else
            {
                tsbViewSpecterRH.Enabled = true;
                tsbAnnotationsRH.Enabled = true;
                tsbCopyOutRH.Enabled = true;
                tsbViewRH.Enabled = true;
                tsbCompareLatestIPH.Enabled = true;
                tsbCompareIPH.Enabled = true;
                tsbViewSpecterIPH.Enabled = true;
                tsbCopyOutIPH.Enabled = true;
                tsbViewIPH.Enabled = true;
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Replaces the document file through DocumentTools, which refills oDocDetails, then
        /// refreshes the properties, the attachment, the revision series id and the file size from
        /// the new details.
        /// </summary>
        private void ReplaceDoc()
        {
            string sErr = string.Empty;
            DocumentTools docTools = new DocumentTools(ref oTools);
            try
            {
                // Set before Replace_Doc so that the call knows it was started from this form.
                docTools.bFromDocDetails = true;
                if (docTools.Replace_Doc(iDocID,ref oDocDetails,ref sErr) < 1)
                {
                    throw new Exception(sErr);
                }
                // The refresh steps run only after a successful replace, because a result below 1
                // throws first.
                ShowDocumentProperties();
                RefreshAttachment();
                if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                {
                    int iFileID = -1;
                    try
                    {
                        // Wrapped on its own so that a missing USER_REV_SERIES_ID column does not
                        // stop the file-size refresh. A value that does not parse sets
                        // iLcsRevSeriesId to 0.
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iLcsRevSeriesId);
                    }
                    catch
                    {
                    }

                    // TryParse overwrites the initial -1. A FILE_ID that does not parse reaches
                    // ShowFileSize as 0, not -1.
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                    ShowFileSize(iFileID);
                }
            }
            catch (Exception ex)
            {
                if (!ex.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document"); }
                catch { }
            }
            finally
            {
                docTools = null;
            }
        }

        /// <summary>
        /// Reloads the details of the dependent document selected in the associations tree into a
        /// local row array sized iXTLAD_LAST_MODIFIED_ON + 1. It stops quietly when the tree is
        /// empty or has no selection.
        /// </summary>
        private void RefreshDocumentDetails()
        {
            int iReturnValue = 1, iDependentDocID = 0;
            string iErrorVal = "";
            DataSet oTempDataSet = null;
            object[] oDependenciesAssociations = new object[iXTLAD_LAST_MODIFIED_ON + 1];
            DocumentTools docTools = new DocumentTools(ref oTools);
            try
            {
                if (xtlAD.Nodes.Count == 0)
                    return;
                if (xtlAD.Selection.Count == 0)
                    return;

                // The dependent document id is read from column 1 of the first selected node. A
                // value that is not numeric throws and is shown by the catch block.
                iDependentDocID = Convert.ToInt32((xtlAD.Selection[0].GetValue(1)).ToString());
                iReturnValue = docTools.Get_DocumentDetails(iDependentDocID, ref oTempDataSet, ref iErrorVal);
                if (iReturnValue == 1)
                {
                    // The array is filled only when the result has exactly one table with exactly
                    // one row. Slots not assigned below stay null.
                    if (oTempDataSet != null && oTempDataSet.Tables.Count == 1 && oTempDataSet.Tables[0].Rows.Count == 1)
                    {
                        oDependenciesAssociations[0] = (oTempDataSet.Tables[0].Rows[0]["DESCRIPTION"]).ToString();
                        oDependenciesAssociations[1] = (oTempDataSet.Tables[0].Rows[0]["DOC_ID_ASSO"]).ToString();
                        oDependenciesAssociations[2] = (oTempDataSet.Tables[0].Rows[0]["ASSOCIATION_TYPE"]).ToString();
                        oDependenciesAssociations[3] = (oTempDataSet.Tables[0].Rows[0]["DESCRIPTION"]).ToString();
                        oDependenciesAssociations[5] = (oTempDataSet.Tables[0].Rows[0]["ORIGINAL_F_NAME"]).ToString();
                        oDependenciesAssociations[6] = (oTempDataSet.Tables[0].Rows[0]["ASSOC_PURPOSE"]).ToString();
                        // LAST_EDITED_ON goes through text and is formatted with the user's local
                        // date format. A value that does not parse as a date throws into the catch
                        // block.
                        oDependenciesAssociations[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(oTempDataSet.Tables[0].Rows[0]["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                        oDependenciesAssociations[9] = (oTempDataSet.Tables[0].Rows[0]["LAST_EDITED_BY_USER"]).ToString();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(e.ToString(), e.Message, " ", Name, "Document"); }
                catch { }
            }
        }
        #endregion
    }
}
