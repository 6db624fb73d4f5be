/*
 * Decides whether the document on this details form can be sent on for workflow routing, and opens
 * the workflow, workflow preview and annotation dialogs for it. The workflow and annotation entry
 * points first confirm through DocumentTools.IsDocumentExists that the document is still there.
 * They then read workflow state through the Workflow library and either open a modal dialog or
 * report a message. They share form fields such as iDocID, oTools, oDocDetails and the workspace
 * flags iCalledFromWS and iIsCalledByRoutedDocument, and WorkflowCanBeRouted may itself start a
 * workflow through StartWorkflowOnSend. ShowWorkflow hands unrouted documents to
 * GetWorkflowDetails, which opens ShowWorkflow_filterResource, and offers obsolete or revoked
 * documents a preview once GetOldRoutingDtl finds routing history; GetTransmittalVersion picks a
 * revision and version for a transmittal document and passes them to GetTransmittalFile.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using WSecurity;
using Shared;


namespace Document
{
	public partial class frmDocDetails : System.Windows.Forms.Form
    {

        #region Custom Methods.

        /// <summary>
        /// Check whether it is possible to Send the currently selected 
        /// document for Workflow routing.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private bool WorkflowCanBeRouted(ref string sErr)
        {
            // Returns true only in three cases: a guided task workflow applies, the form was
            // opened from a routed workspace item, or a document workflow exists and the current
            // user may modify in its active stage. Every other outcome is false, with the reason
            // in sErr, which is cleared first.
            bool bHasWorkFlow = false;
            bool bIsExists = false;
            int iWFTeamId = 0;
            sErr = string.Empty;
            bool bResult = true;

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            DocumentTools ODocTools = new DocumentTools(ref oTools);
            Workflow.CommonSearch oCommSer = new Workflow.CommonSearch(ref oTools);
            Workflow.cWorkFlow oCommonsWF = new Workflow.cWorkFlow(ref oTools);
            Utilities.DocumentTools ODocTools1;
            // Cached answer to the start-workflow prompt: 0 means ask, 1 means start the workflow
            // without asking, 2 means refuse without asking. It is read and written through
            // Utilities.DocumentTools with a second argument of 0.
            int iOperationCache = 0;

            try
            {
                // A negative return is a lookup failure with its text in sErr. A document that is
                // not found is reported with its own message. Both are thrown into the catch,
                // which returns false with the message.
                if (ODocTools.IsDocumentExists(iDocID, ref bIsExists, ref sErr) < 0)
                    throw new Exception(sErr);

                if (!bIsExists)
                    throw new Exception(oTools.GetMessage("Failed to show document details. Selected document seems to be deleted from 'WRENCH'.", 708008, true));

                if (oCommonsWF.HasWorkFlow(iDocID, "DOC", ref bHasWorkFlow, ref iWFTeamId, ref sErr) < 0)
                    throw new Exception(sErr);

                if (!bHasWorkFlow)
                {
                    // With no document workflow, the send option decides. SendToWFAllowed may
                    // start one, StartWFAllowed refuses with M_8098, and any other option falls
                    // through to the checks below with bHasWorkFlow still false.
                    if (eSendOption == Workflow.cWorkFlow.SendOption.SendToWFAllowed)
                    {
                        // A positive task ID makes the task's workflow count: if it is guided, the
                        // method returns true without checking the document's own workflow. The
                        // call overwrites bHasWorkFlow and iWFTeamId with the task's values.
                        if (iTaskID > 0)
                        {
                            // PR:58159 Added for GWF
                            bool bIsGuidedWorkflow = false;
                            if (oCommonsWF.HasWorkFlowIsGuidedWorkflow(iTaskID, "TSK", ref bHasWorkFlow, ref bIsGuidedWorkflow, ref iWFTeamId, ref sErr) != 1 && sErr.Length > 0)
                            {
                                bResult = false;
                            }
                            if ((bHasWorkFlow) && (bIsGuidedWorkflow))
                            {
                                bResult = true;
                                return bResult;
                            }
                        }
                        ODocTools1 = new Utilities.DocumentTools(ref oTools);
                        ODocTools1.GetCachedOperationOnSend(ref iOperationCache, 0);
                        // Nothing cached, so the user is asked. The message box reports 0 for Yes
                        // and anything else for No, and iDontShow 1 means the answer is to be
                        // remembered.
                        if (iOperationCache == 0)
                        {
                            DialogResult RetVal = DialogResult.None;
                            int Resp = -1;
                            Utilities.frmMessageBox frm1 = new Utilities.frmMessageBox(ref oTools, 0, WMsg.MsgManager.GetMessage("M_17332"), ref Resp);
                            frm1.sFrom = "AssignWorkflow";
                            frm1.ShowDialog();
                            if (frm1.iMessageBoxResult == 0)
                                RetVal = DialogResult.Yes;
                            else
                                RetVal = DialogResult.No;
                            // Yes stores 1 when remembered, or resets the cache to 0, then starts
                            // the workflow. The method returns false whichever value
                            // bAssignWf_FromApproveCancelled holds afterwards, so a prompted start
                            // never reports the document as routable in this call.
                            if (RetVal == DialogResult.Yes)
                            {
                                // YES
                                if (frm1.iDontShow == 1)
                                    iOperationCache = 1;
                                else if (frm1.iDontShow == 0)
                                    iOperationCache = 0;
                                ODocTools1.SetCachedOperationOnSend(iOperationCache, 0);
                                StartWorkflowOnSend();
                                if (bAssignWf_FromApproveCancelled == true)
                                { bResult = false; return bResult; }
                                if (bAssignWf_FromApproveCancelled == false)
                                {
                                    bResult = false;
                                    return bResult;
                                }
                            }
                            else if (RetVal == DialogResult.No)
                            {
                                // NO
                                if (frm1.iDontShow == 1)
                                    iOperationCache = 2;
                                else if (frm1.iDontShow == 0)
                                    iOperationCache = 0;
                                // No stores 2 when remembered, so later sends skip the prompt and
                                // fail at once with the same M_8098 message.
                                ODocTools1.SetCachedOperationOnSend(iOperationCache, 0);
                                throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8098"), 708009, true));
                            }
                        }
                        else if (iOperationCache == 1)
                        {
                            // Remembered Yes: the workflow is started without prompting, and the
                            // result is false as in the prompted case.
                            StartWorkflowOnSend();
                            if (bAssignWf_FromApproveCancelled == true)
                            { bResult = false; return bResult; }
                            if (bAssignWf_FromApproveCancelled == false)
                            {
                                bResult = false;
                                return bResult;
                            }
                        }
                        else if (iOperationCache == 2)
                        {
                            throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8098"), 708009, true));
                        }
                    }
                    else if (eSendOption == Workflow.cWorkFlow.SendOption.StartWFAllowed)
                    {
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8098"), 708009, true));
                    }
                }

                // A document opened from the workspace as a routed item is accepted without the
                // stage check below. This line is also reached with no workflow when the send
                // option matched neither handled case.
                if (iCalledFromWS == 1 && iIsCalledByRoutedDocument == 1)
                {
                    bResult = true;
                    return bResult;
                }

                if (bHasWorkFlow)
                {
                    bool bCanModify = false;
                    // The current user must be allowed to modify the document in the workflow's
                    // active stage. When not, sErr takes the M_7484 message and the result is
                    // false.
                    if (oCommonsWF.CurrUsrInActStage(iDocID, "DOC", ref bCanModify, ref sErr) < 1)
                    {
                        bResult = false;
                    }
                    if (!bCanModify)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_7484");
                        bResult = false;
                    }
                    else
                    {
                        bResult = true;
                        if (iCalledFromWS == 1)
                        {
                            iCalledFromWS = 1;
                            iIsCalledByRoutedDocument = 1;
                        }
                    }
                }
                else
                {
                    // Reached only with no workflow and no earlier exit; the M_4093 text becomes
                    // the reason.
                    bResult = false;
                    sErr = WMsg.MsgManager.GetMessage("M_4093");
                }
            }
            catch (Exception ex)
            {
                // Every failure above ends here as false with the exception text as the reason,
                // including the refusals thrown as exceptions.
                sErr = ex.Message;
                return false;
            }
            finally
            {
                ODocTools = null; oCommSer = null; oCommonsWF = null;
            }
            return bResult;
        }

        /// <summary>
        /// Show document workflow requested by the user from doc details screen.
        /// </summary>
        private void ShowWorkflow()
        {
            // Chooses one of several dialogs from the document's workflow state and reports
            // problems in message boxes instead of returning them. Every early return still passes
            // through the finally block, which clears the status message and restores the cursor.
            bool bExist = false;
            bool bWFExist = false;
            int i = -1;
            int iWFTeamID = 0;
            int iCallForm = 1;
            int iDocType = -1;
            string sMsg = "";

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            Workflow.CommonSearch oCommSer = new Workflow.CommonSearch(ref oTools);
            try
            {
                // TryParse leaves iDocType at 0 on a non-numeric value, so only a parsed 3 blocks
                // the view. Reading a row from an empty oDocDetails table throws, and the catch
                // reports it.
                int.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);
                if (iDocType == 3)   // folder
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7773"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DocumentTools ODocTools = new DocumentTools(ref oTools);
                // IsDocumentExists returns 1 on success. Any other value is shown with its message
                // and stops here.
                i = ODocTools.IsDocumentExists(iDocID, ref bExist, ref sMsg);
                if (i != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!bExist)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708010, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                Workflow.cWorkFlow oCommonsWF = new Workflow.cWorkFlow(ref oTools);
                DocumentTools ODocTools1 = new DocumentTools(ref oTools);
                // Function to check whether the document is routed or not.
                bool bHasActiveWorkFlow = false;
                int iWFId = -1;
                // HasDocWorkFlow fills bWFExist, bHasActiveWorkFlow, iWFId and iWFTeamID. The
                // branches below test them in this order: no workflow with team ID exactly 1, then
                // no workflow, then an inactive workflow, then an active workflow.
                i = ODocTools1.HasDocWorkFlow(iDocID, ref bWFExist, ref bHasActiveWorkFlow, ref iWFId, ref iWFTeamID, ref sMsg);
                if (i != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // For an obsolete or revoked document, any rows in the old routing history lead to
                // a Yes/No prompt, and Yes opens the send form on its preview tab with the
                // obsolete and revoked flags. The history rows only decide whether to prompt and
                // are not passed to the form. With no rows, or a failed query, the method returns
                // without a message.
                if (!bWFExist && !bHasActiveWorkFlow && iWFTeamID == 1)
                {
                    if (bIsObsolette == true || bRevokedAndNoActiveWFlow == true)
                    {
                        DataSet DsOldWFStep = new DataSet();
                        i = GetOldRoutingDtl(ref DsOldWFStep);
                        if ((i > 0) && (DsOldWFStep != null) && (DsOldWFStep.Tables.Count > 0) && (DsOldWFStep.Tables[0].Rows.Count > 0))
                        {
                            DialogResult RetVal = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4093") + "\n" + WMsg.MsgManager.GetMessage("M_17639"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                            if (RetVal == DialogResult.Yes)
                            {
                                // Yes
                                Workflow.frmSendObject frmSend = new Workflow.frmSendObject(ref oTools);
                                frmSend.ObjectID = iDocID;
                                frmSend.SObj = "";
                                frmSend.ObjectType = "DOC";
                                frmSend.CalledFrom = Workflow.cWorkFlow.CalledFrom.WorkSpace;
                                frmSend.DefaultTab = Workflow.cWorkFlow.DefaultWorkflowTab.WorkflowPreview;
                                frmSend.bIsObsolette = bIsObsolette;
                                frmSend.bRevokedAndNoActiveWFlow = bRevokedAndNoActiveWFlow;
                                frmSend.bIsCalledFromDocDetails = true;
                                frmSend.ShowDialog();
                                return;
                            }
                            else
                            {
                                //--No(Do Nothing)
                                return;
                            }
                        }
                        return;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4093"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
               
                else if (!bWFExist)
                {
                    // Any other team ID with no workflow goes to the preview of the assigned team.
                    // GetWorkflowDetails returns 1 both when it shows the preview and when it only
                    // shows a warning, so only a query or preview failure reaches the catch.
                    if (GetWorkflowDetails(ref sMsg) != 1)
                    {
                        throw new Exception(sMsg);
                    }
                    return;
                }
                else if (!bHasActiveWorkFlow)
                {
                    // An existing but inactive workflow is shown through DocumentTools with
                    // iCallForm 1 and the workflow ID found above.
                    if (ODocTools1.ShowDocWorkFlow(iDocID, iWFId, bHasActiveWorkFlow, iCallForm, ref sMsg) != 1)
                        throw new Exception(sMsg);
                }
                else
                {
                    // Active workflow. When the form came from a routed workspace item, the
                    // workspace row set oDsWorkSpaceDetails drives the inbox view; otherwise the
                    // view is looked up by document ID and type.
                    oCommSer.CallFromWFConfigAlert = bCallForWFdeatails;
                    if (iCalledFromWS == 1 && iIsCalledByRoutedDocument == 1)
                    {
                        // WS_CalledFromOutBox is reset to 0 before the call and again after it
                        // succeeds, so the outbox flag is only set for this call.
                        oCommSer.WS_CalledFromOutBox = 0;
                        if (iCalledFromOutBox == 1)
                            oCommSer.WS_CalledFromOutBox = 1;
                        if (eCaledFrom == (int)WSecurity.CalledFrom.WorkSpace)
                        {
                            oCommSer.SendUIInvokedFrom = Workflow.cWorkFlow.CalledFrom.WorkSpace;
                        }
                        i = oCommSer.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkInbox, oDsWorkSpaceDetails, ref sMsg);
                        if (i != 1)
                        {
                            if (sMsg != string.Empty)
                            {
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                        // Records the successful result, 1, in iSendShowWorkflow.
                        iSendShowWorkflow = i;
                        oCommSer.WS_CalledFromOutBox = 0;
                        // CheckEntryStillThere returning -1 closes this details form; any other
                        // value leaves it open.
                        i = oCommonsWF.CheckEntryStillThere(oDsWorkSpaceDetails, ref sMsg);
                        if (i == -1)
                        {
                            Close();
                        }

                    }
                    else
                    {
                        i = oCommSer.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkInbox, iDocID, "DOC", ref sMsg);
                        if (i != 1)
                        {
                            if (sMsg.Trim() != "")
                            {
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is shown first. Errors from logging are swallowed, so a logging
                // failure cannot replace the original error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                oCommSer = null;
            }
        }

        /// <summary>
        /// Reads all routing history revision rows for this document, newest cycle first. Comments
        /// come from MESSAGE_CONTENT_MASTER when a matching ID exists and from the inline text
        /// otherwise, and the team name is 'MANUAL ROUTING' when no team row joins. Returns the
        /// GetData result, with errors written to the form's sErr field rather than to a parameter.
        /// </summary>
        private int GetOldRoutingDtl(ref DataSet modsOldRH)
        {
            string[] strQuery = new string[1];
            int iResult = -1;
            string sObject_Type = "DOC";
            strQuery[0] = "*,"
                + "SELECT REV.CYCLE,REV.SL_NO,REV.REASSIGN_DETAILS,REV.OBJECT_ID, REV.OBJECT_TYPE,REV.RUN_ID,"
                + "  REV.WF_TEAM_ID,REV.ROUTING_ID,REV.ROUTING_SUB_ID,REV.CLIP,"
                + "  REV.SENT_TO_STAGE_ID,REV.SEQUENCE,REV.PLAN_DATE,REV.STAGE_NAME,"
                + "  REV.SENT_TO,REV.SENTTO,REV.USER_NAME,REV.SENT_BY,REV.SENTBY,"
                + "  REV.BY_USER_NAME,REV.SENT_DATE, ISNULL(MCM.MESSAGE_CONTENT,REV.ROUTING_COMMENTS) ROUTING_COMMENTS,REV.LAST_EDITED_ON,"
                + "  REV.REQUEST,REV.FROM_STAGE_NAME,REV.PERCENT_USER_COMPLETED,"
                + "  REV.USER_PERCENT_DESC,REV.DUR_HH_MM,REV.TIME_SPENT_FORMAT,"
                + "  REV.STATUS AS STATUS,"

                + "  CASE WHEN (WTM.WF_TEAM_NAME IS NULL) THEN 'MANUAL ROUTING'"
                + "  ELSE WTM.WF_TEAM_NAME END AS WF_TEAM_NAME,REV.ROUTE_SUB_TYPE AS OPERATION_TYPE,REV.FROM_ROUTING_ID,REV.FROM_ROUTING_SUB_ID"
                + "  FROM WF_RUN_ROUTING_HISTORY_REV REV"
                + " OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER"
                + "  WHERE MESSAGE_CONTENT_ID=REV.ROUTING_COMMENTS_ID\t)MCM"
                + " LEFT OUTER JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID=REV.WF_TEAM_ID"
              + "  WHERE  OBJECT_ID="
              + iDocID.ToString()
              + "     AND "
              + " OBJECT_TYPE= N'"
              + sObject_Type + "' ORDER BY "
                + "  CYCLE DESC ";

            iResult = oTools.GetData(oTools.Native, strQuery, ref modsOldRH, ref sErr);

            return iResult;
        }

        /// <summary>
        /// Get the Workflow Details.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int GetWorkflowDetails(ref string sErr)
        {
            // Returns 1 after either opening the preview or showing the M_4093 warning. Returns
            // -1, with sErr set, when the query or the preview fails.
            int iResult = -1;
            DataSet ODs = null;
            string[] strQuery = null;
            int iWFTeamId = -1;

            try
            {
                ODs = new DataSet();
                strQuery = new string[1];
                // Reads the team assigned to the document in DOC_INFO; a NULL team yields no row.
                strQuery[0] = "*, SELECT DI.DOC_WF_TEAM_ID "
                    + "FROM DOC_INFO DI "
                    + "WHERE DI.DOC_WF_TEAM_ID IS NOT NULL "
                    + "AND DI.IDOC_ID = " + iDocID.ToString();

                if (oTools.GetData(oTools.Native, strQuery, ref ODs, ref sErr) < 0)
                    throw new Exception(sErr);

                if (ODs != null && ODs.Tables.Count > 0 && ODs.Tables[0].Rows.Count > 0)
                {
                    // Only a value that trims to a number greater than 1 opens the preview. For
                    // example, DOC_WF_TEAM_ID 5 opens it for team 5, while 1, 0, an empty value or
                    // non-numeric text falls through to the warning.
                    if (ODs.Tables[0].Rows[0]["DOC_WF_TEAM_ID"] != null && ODs.Tables[0].Rows[0]["DOC_WF_TEAM_ID"].ToString().Trim() != string.Empty)
                    {
                        if (int.TryParse(ODs.Tables[0].Rows[0]["DOC_WF_TEAM_ID"].ToString().Trim(), out iWFTeamId))
                        {
                            if (iWFTeamId > 1)
                            {
                                this.ShowWorkflow_filterResource(iWFTeamId);
                                iResult = 1;
                                return iResult;
                            }
                        }
                    }
                }
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4093"), 708011, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iResult = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                iResult = -1;
            }
            finally
            {
                ODs = null;
                strQuery = null;
            }
            return iResult;
        }

        /// <summary>
        /// Show the preview of the unrouted workflow assigned to the document.
        /// </summary>
        private void ShowWorkflow_filterResource(int iWFTeamId)
        {
            // Builds a preview for a team with no run yet: RunID and RoutingID are -1 and
            // WSDetails is an empty DataSet. HandleLoad, HideButtons, ShowOptions and DockControl
            // are called on the form before ShowDialog.
            Workflow.frmWorklfowPreview frmTemp = null;
            try
            {
                frmTemp = new Workflow.frmWorklfowPreview(ref oTools);
                frmTemp.WFTeamId = iWFTeamId;
                frmTemp.RunID = -1;
                frmTemp.RoutingID = -1;
                frmTemp.ObjectId = iDocID;
                frmTemp.ObjectType = "DOC";

                frmTemp.ProjectID = iProject_id;
                DataSet oWSDetails = new DataSet();

                frmTemp.WSDetails = oWSDetails;
                frmTemp.FormCalledFrom = 1;
                frmTemp.HandleLoad();
                frmTemp.HideButtons();
                frmTemp.ShowOptions();
                frmTemp.DockControl();
                frmTemp.Dock = DockStyle.Fill;
                frmTemp.BringToFront();
                frmTemp.FormBorderStyle = FormBorderStyle.FixedSingle;
                frmTemp.ShowDialog();
            }
            catch (Exception ex)
            {
                // Only the message survives the rethrow; GetWorkflowDetails catches it into sErr.
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                frmTemp = null;
            }
        }

        /// <summary>
        /// Show annotations for the document / folder.
        /// </summary>
        private void ShowAnnotations()
        {
            // iCalledOld starts at 1 and becomes 0 when the form shows an old revision. It is
            // passed to frmAnnotations together with the revision read from oDocDetails.
            bool bIsExists = false;
            int i = -1;
            int iRev_no = 0, iCalledOld = 1;
            string sMsg = "";

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Convert.ToInt32 throws on an empty or non-numeric DOC_TYPE, as does reading a
                // row from an empty table. The catch reports either case.
                if (System.Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 3)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7771"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DocumentTools ODocTools = new DocumentTools(ref oTools);
                i = ODocTools.IsDocumentExists(iDocID, ref bIsExists, ref sMsg);
                if (i != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!bIsExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708012, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if ((oDocDetails == null) || (oDocDetails.Tables.Count == 0) || oDocDetails.Tables[0].Rows.Count == 0)
                {

                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1060"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (iCalledForOldRev == true)
                    iCalledOld = 0;

                // The revision comes from the form's own document row, unlike the ForRevision
                // variants, which take it from the selected tree node.
                iRev_no = System.Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                frmAnnotations frmTemp1 = new frmAnnotations(iDocID, iRev_no, iCalledOld, ref oTools);
                frmTemp1.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Show annotations for the latest/old revision for the document / folder.
        /// </summary>
        private void ShowAnnotationsForRevision()
        {
            // Opens annotations for the revision selected in the xtlOR tree. iCalledOld is 0 on
            // every path here, unlike ShowAnnotations.
            bool bIsExists = false;
            int i = -1;
            int iRev_no = 0, iCalledOld = 0;
            string sMsg = "";

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                // An empty tree and an empty IDOC_ID in the first selected node each stop with a
                // warning.
                if (xtlOR.Nodes.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2157"), 708037, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (xtlOR.Selection[0]["IDOC_ID"].ToString() == "")
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2610"), 708035, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                DocumentTools ODocTools = new DocumentTools(ref oTools);
                i = ODocTools.IsDocumentExists(iDocID, ref bIsExists, ref sMsg);
                if (i != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // If the document has been removed, the warning is followed by closing this
                // details form.
                if (!bIsExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708013, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                    return;
                }
                if (xtlOR.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlOR.Selection.Count == 0)
                {
                    return;
                }

                if (iCalledForOldRev == true)
                    iCalledOld = 0;

                // INT_REV_NO of the selected node picks the revision. A blank value makes
                // Convert.ToInt32 throw into the catch.
                iRev_no = System.Convert.ToInt32(xtlOR.Selection[0]["INT_REV_NO"].ToString());
                frmAnnotations frmTemp1 = new frmAnnotations(iDocID, iRev_no, iCalledOld, ref oTools);
                frmTemp1.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Show annotations for the latest/old revision for the document / folder.
        /// </summary>
        private void ShowAnnotationsForRevisionIPH()
        {
            // Follows the same steps as ShowAnnotationsForRevision, but takes the revision from
            // the node selected in the xtlLcsRev tree.
            bool bIsExists = false;
            int i = -1;
            int iRev_no = 0, iCalledOld = 0;
            string sMsg = "";

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {

                if (xtlLcsRev.Nodes.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2157"), 708037, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (xtlLcsRev.Selection[0]["IDOC_ID"].ToString() == "")
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2610"), 708035, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                DocumentTools ODocTools = new DocumentTools(ref oTools);
                i = ODocTools.IsDocumentExists(iDocID, ref bIsExists, ref sMsg);
                if (i != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!bIsExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708013, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                    return;
                }
                if (xtlLcsRev.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlLcsRev.Selection.Count == 0)
                {
                    return;
                }

                if (iCalledForOldRev == true)
                    iCalledOld = 0;

                iRev_no = System.Convert.ToInt32(xtlLcsRev.Selection[0]["INT_REV_NO"].ToString());
                frmAnnotations frmTemp1 = new frmAnnotations(iDocID, iRev_no, iCalledOld, ref oTools);
                frmTemp1.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// this function returns version with latest version of that document gives version_number and 
        /// revision number 
        /// </summary>
        /// <param name="iTransId"></param>
        /// <param name="iDoc_id"></param>
        /// <param name="oDs"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int GetTransmittalVersion(int iTransId, int iDoc_id, ref DataSet oDs, ref string sErr)
        {
            // Both queries run in one GetData call. The first reads the revision and version
            // recorded for this document in the transmittal, and the second reads them from
            // DOC_INFO.
            string[] sSql = new string[2];
            int iRetVal = 0;
            int iRevNo = 0, iVersionNo = 0;
            DataSet ODS = new DataSet();
            try
            {
                sSql[0] = "*,SELECT INT_REV_NO,VERSION_NO FROM TRANS_DOC_DET WHERE TRANS_ID=" + iTransId + " AND IDOC_ID=" + iDoc_id;
                sSql[1] = "*,SELECT INT_REV_NO,VERSION_NO FROM DOC_INFO WHERE IDOC_ID=" + iDoc_id;

                iRetVal = oTools.GetData(oTools.Native, sSql, ref ODS, ref sErr);
                // A result of 0 is treated as a failure here, as is any negative result.
                if (iRetVal <= 0)
                    throw new Exception(sErr);

                if (ODS != null && ODS.Tables.Count > 0)
                {
                    // for 1 table there is no revision if null assign zero
                    // for 2 tables assign value of version number
                    if (ODS.Tables[0].Rows.Count > 0 && ODS.Tables[0].Rows[0]["VERSION_NO"] != System.DBNull.Value)
                    {
                        // The transmittal row is used only when it exists and its VERSION_NO is
                        // not NULL. For example, a row with INT_REV_NO 2 and VERSION_NO 3 passes 2
                        // and 3 on, while a NULL VERSION_NO falls back to the DOC_INFO row. With
                        // neither row, both values stay 0.
                        iRevNo = System.Convert.ToInt32(ODS.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                        iVersionNo = System.Convert.ToInt32(ODS.Tables[0].Rows[0]["VERSION_NO"].ToString());

                    }
                    else if (ODS.Tables.Count > 1 && ODS.Tables[1].Rows.Count > 0)
                    {
                        iRevNo = System.Convert.ToInt32(ODS.Tables[1].Rows[0]["INT_REV_NO"].ToString());
                        iVersionNo = System.Convert.ToInt32(ODS.Tables[1].Rows[0]["VERSION_NO"].ToString());
                    }
                    // oDs is replaced by a new DataSet before GetTransmittalFile fills it, and
                    // that method's result becomes the return value. If the query returned no
                    // tables, the GetData result is returned and oDs is left as passed in.
                    oDs = new DataSet();
                    iRetVal = GetTransmittalFile(iDoc_id, iRevNo, iVersionNo, ref oDs, ref sErr);

                }
                return iRetVal;
            }
            catch (Exception err)
            {
                // Any failure, including a NULL INT_REV_NO that Convert.ToInt32 cannot parse,
                // returns -1 with the message in sErr.
                sErr = err.Message;
                return iRetVal = -1;
            }
        }

        #endregion
    }
}
