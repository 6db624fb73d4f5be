/*
 * Handles the document-details form's Apply button and its workflow, release, reassign and
 * change-notice actions, with helpers that read document and revision data through oTools.GetData
 * and gateway objects. Most handlers check form state, call a tool or workflow object, show any
 * returned text, then reload views through ShowDocumentProperties, ShowWorkflowLink or Load_WF.
 * The methods share form fields: row 0 of oDocDetails supplies the loaded document, bWfLoaded is
 * cleared so the workflow view is rebuilt, and btnApply_Click resets the pending next-revision
 * state after every attempt. Most int-returning helpers return 1 on success and -1 otherwise, pass
 * text back through a ref error string, and log exceptions through oTools.ErrorLog while ignoring
 * failures of the log itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using FileManager;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraNavBar;
using Workflow;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Linq.Expressions;
using System.Diagnostics.Eventing.Reader;
using static Shared.DrawingRegisterEnumerators;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Document;
using DevExpress.XtraTreeList.Nodes;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        /// <summary>
        /// Decides whether a checkout should raise the revision. It returns true only when the
        /// gateway reports REVISION_REQUIRED = 1, the caller's user revision value or series
        /// differs from what DOC_INFO holds, and sRevNoValue (or the stored REV_NO_VALUE when
        /// sRevNoValue is empty) matches the stored revision. Under those conditions it also looks
        /// up the next external revision in oDsRevisionSeries. Any failure sets sErrRetn, is
        /// logged, and gives false.
        /// </summary>
        private bool CheckOutPreRequsites(int iDocId, int iUserRevSeriesId, string sUserRevNoValue, int iRevNoIndex, string sRevNoValue, ref string sNextRevNoValue, ref string sErrRetn)
        {
            int iTmp = -1, iRevStatus = -1, iNextIndex = -1;
            bool bRetn = false;
            string sRevNo = string.Empty, sUsrRevNo = string.Empty;
            string[] sSqls = null;
            DataSet oDsTmp = null;
            DataSet oDsRetn = null;
            Nucleus_GateWay.cDocument oNnucleusDocument = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus retncode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;


            try
            {
                sSqls = new string[1];
                // ISNULL falls back to REV_NO_VALUE, so a document with no user revision is
                // compared using its internal revision value.
                sSqls[0] = "*, SELECT REV_NO_VALUE,ISNULL(USER_REV_NO_VALUE, REV_NO_VALUE) USER_REV_NO_VALUE,USER_REV_SERIES_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocId.ToString();

                // A GetData result below 1 is thrown with its text, which the catch copies to
                // sErrRetn.
                if (oTools.GetData(oTools.Native, sSqls, ref oDsTmp, ref sErrRetn) < 1)
                    throw new Exception(sErrRetn);

                if (oDsTmp != null && oDsTmp.Tables.Count > 0 && oDsTmp.Tables[0].Rows.Count > 0)
                {
                    // When the series id is not a number, TryParse sets iRevStatus to 0, not -1,
                    // so it then matches only a caller series id of 0.
                    int.TryParse(oDsTmp.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iRevStatus);
                    sRevNo = oDsTmp.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();

                    // An empty sRevNoValue is replaced by the stored value, so the later equality
                    // check passes for callers that don't supply one.
                    if (sRevNoValue == "")
                        sRevNoValue = sRevNo;

                    sUsrRevNo = oDsTmp.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();

                    oNnucleusDocument = new Nucleus_GateWay.cDocument(ref oTools);
                    // Only a Failed return is treated as an error; any other code lets the
                    // REVISION_REQUIRED check go on.
                    retncode = oNnucleusDocument.CheckoutPrerequisites(iDocId, ref oDsRetn, ref sErrRetn);
                    if (retncode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sErrRetn);
                    }
                    // With no row from the gateway iTmp stays -1, and the method returns false
                    // without an error.
                    if (oDsRetn != null && oDsRetn.Tables.Count > 0 && oDsRetn.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsRetn.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString(), out iTmp);
                    }
                    if (iTmp == 1)
                    {
                        // Only a change of user revision number or series counts; if the caller
                        // passes the stored values, no new revision is proposed.
                        if (sUsrRevNo != sUserRevNoValue || iRevStatus != iUserRevSeriesId)
                        {
                            if (sRevNoValue == sRevNo)
                            {
                                int iMaxInternlRev = 0;
                                // Example: with iRevNoIndex 2 and a highest INTERNAL_REV_NO of 5,
                                // the row with INTERNAL_REV_NO 3 is selected and its
                                // EXTERNAL_REV_NO becomes sNextRevNoValue. With a highest value of
                                // 2, index 3 lies past the series, sNextRevNoValue keeps its
                                // incoming value, and the method still returns true.
                                int.TryParse(oDsRevisionSeries.Tables[0].Compute("MAX(INTERNAL_REV_NO)", "").ToString(), out iMaxInternlRev);
                                DataRow[] oDrCurRow = oDsRevisionSeries.Tables[0].Select("INTERNAL_REV_NO = " + (iRevNoIndex + 1).ToString());
                                if (!((iRevNoIndex + 1) > iMaxInternlRev))
                                {
                                    iRevNoIndex = iRevNoIndex + 1;
                                    if (oDrCurRow != null && oDrCurRow.Length > 0)
                                    {
                                        sNextRevNoValue = oDrCurRow[0]["EXTERNAL_REV_NO"].ToString();
                                    }
                                }
                                bRetn = true;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                sErrRetn = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CheckOutPreRequsites", "frmDocDetails", "Document");
                }
                catch
                {
                }
            }
            return bRetn;
        }

        /// <summary>
        /// Saves the edited properties through UpdateDocumentProperties and acts on its result
        /// code. Result 1 refreshes the form. Result 2 shows its message and calls
        /// ShowCustomChar(1). Any code other than 1, 2 or 3 shows the error text, and a result of 3
        /// shows nothing and refreshes nothing.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            string sErr = "";
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            cWorkFlow IsCOWorkflow = new cWorkFlow(ref oTools);
            try
            {
                // Security and approval-status codes are loaded only when not yet done.
                // bCheckedSecurity is cleared at the end of a completed Apply so the next Apply
                // checks security again, but an exception skips that reset.
                if (!bCheckedSecurity)
                    GetSecurityForDocument(ref sErr);
                if (!bUpdateApprovalStatusCode)
                    UpdateApprovalStatusCode();

                // iCustomPropRevNo is -1 while the update runs and is set to 1 only after a
                // successful save.
                iCustomPropRevNo = -1;

                int iResult = UpdateDocumentProperties(ref sErr);

                if (iResult != 1 && iResult != 2 && iResult != 3)
                {
                    // This exact text from the update marks a file that is absent on the logged-in
                    // server and is shown as a replication prompt instead of the raw error. Empty
                    // error text shows no message at all.
                    if (sErr == "File does not exists.")
                    {
                        MessageBox.Show("Latest file is not available in the logged in server. Please replicate the file and try again.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (sErr.Trim().Length > 0)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else if (iResult == 1)
                {
                    // The explorer view is refreshed only when the form was opened from the
                    // explorer.
                    if (bCalledFromExplorer)
                        Shared.UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Refresh);
                    SaveSelectedView();

                    // The M_823 confirmation shows when oShowMessage is 1 or iEnableApply was
                    // already 1, and iEnableApply returns to 0 after it is shown.
                    if ((int)oShowMessage == 1)
                    {
                        iEnableApply = 1;
                    }

                    if (iEnableApply == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_823"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iEnableApply = 0;
                    }

                    btnApply.Enabled = false;
                    btnOk.Enabled = false;
                    iCustomPropRevNo = 1;

                    ShowDocumentProperties();
                    RefreshAttachment();

                    if (oTools.DocumentPublishing == 1)
                    {
                        // ipublished is read only when DocumentPublishing is 1, and TryParse sets
                        // it to 0 if IS_PUBLISHED is not a number.
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["IS_PUBLISHED"].ToString(), out ipublished);
                    }

                    btnOk.Enabled = true;
                    btnApply.Enabled = true;

                    if (bExpandGroup)
                    {
                        // XtraGrid gives group rows negative handles, so negating iGroupToExpand
                        // addresses the remembered group row; SelectRow is given the positive
                        // value.
                        grdviewDoc.SetRowExpanded(-iGroupToExpand, true);
                        grdviewDoc.FocusedRowHandle = -iGroupToExpand;
                        grdviewDoc.SelectRow(iGroupToExpand);
                    }
                    else
                    {
                        // Without a remembered group, every group collapses and the first group
                        // (handle -1) is expanded and focused.
                        grdviewDoc.CollapseAllGroups();
                        grdviewDoc.SetRowExpanded(-1, true);
                        grdviewDoc.FocusedRowHandle = -1;
                        grdviewDoc.SelectRow(1);
                    }

                    // After a successful save the details tab is brought to the front and
                    // ShowCustomChar(0) redraws the custom characteristics.
                    tcDoc.SelectedTab = tpDD;

                    ShowCustomChar(0);
                }
                else if (iResult == 2)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ShowCustomChar(1);
                }

                bCheckedSecurity = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs whatever the outcome, clearing the pending LCS code, user revision and
                // revision-series choices so they don't carry into the next Apply.
                bUpdateLcsCode = false;
                iUseExtRevSeries = -1;
                sNextLcsCode = "";
                sNextUserRevNo = "";
                iIntLcsRevNumber = -1;
            }
        }

        private void nbiFlushWorkflow_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                // FlushWorkflow's own checks return quietly; only exceptions reach this message
                // box.
                FlushWorkflow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        private void nbiAssignWorkflow_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // StartWorkflowOnSend catches and reports its own exceptions, so this empty catch only
            // stops anything further from escaping the handler.
            try
            {
                StartWorkflowOnSend();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks the document's workflow state before assigning one. When HasWorkFlow returns 1, a
        /// document without a workflow is refused if its DOC_TYPE is 3. A document with a workflow
        /// must have a task id for its current INT_REV_NO, and it is refused with M_3375 when
        /// HasWorkFlow also reports 1 in iResult. If HasWorkFlow returns any other code, these
        /// checks are skipped and AssignWorkflow still runs.
        /// </summary>
        private void StartWorkflowOnSend()
        {
            string sErr = string.Empty;
            bool flg = false;
            int iResult = -1;
            int iRetn = -1;
            string[] sSqls = new string[1];
            try
            {
                FileManager.FileManager oFMng = new FileManager.FileManager(ref oTools);
                Workflow.cWorkFlow oWFlow = new Workflow.cWorkFlow(ref oTools);
                Utilities.WBSPublicTools oWBSTools = new Utilities.WBSPublicTools(ref oTools);
                DataSet oDsTmp = new DataSet();

                if (oWFlow.HasWorkFlow(iDocID, "DOC", ref flg, ref iResult, ref sErr) == 1)
                {
                    if (!flg)
                    {
                        // Convert.ToInt32 throws on a non-numeric DOC_TYPE; the catch below logs
                        // and shows that exception.
                        if (oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString() != string.Empty && Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 3)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9451"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    else
                    {
                        oDsTmp = new DataSet();
                        int iRevNo = -1;
                        // An empty INT_REV_NO leaves iRevNo at -1 for the task lookup.
                        if (oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString() != string.Empty)
                        {
                            iRevNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                        }
                        // A task-lookup result other than 1 shows its text and stops before any
                        // assignment.
                        iRetn = oWBSTools.Get_Task_ID(iDocID, iRevNo, ref oDsTmp, ref sErr);
                        if (iRetn != 1)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    if (flg && iResult == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3375"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                AssignWorkflow();
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Fills the selected property row with the first user returned by Get_GroupUsers, storing
        /// USER_NAME as the shown VALUE and LOGIN_NAME as KEY_FIELD. A null, table-less or empty
        /// result returns without touching the row, and a failed call shows its error.
        /// </summary>
        private void ShowUserList()
        {
            int iRetn = -1;
            string sErr = "";
            DataSet oDsTmp = new DataSet();
            try
            {
                Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);

                iRetn = oCommonSearch.Get_GroupUsers(ref oDsTmp, ref sErr);

                if (iRetn != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (oDsTmp == null)
                {
                    return;
                }
                if (oDsTmp.Tables.Count == 0)
                {
                    return;
                }
                if (oDsTmp.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                // oSelectedDataRows must already hold at least one row; only row 0 is written.
                oSelectedDataRows[0]["VALUE"] = oDsTmp.Tables[0].Rows[0]["USER_NAME"].ToString();
                oSelectedDataRows[0]["KEY_FIELD"] = oDsTmp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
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
        /// Releases the current document through DocumentTools.ReleaseDocuments. A result below 1
        /// with error text is thrown and shown by the catch, and a result below 1 with no text does
        /// nothing. On success, any returned text is shown as information and the properties are
        /// reloaded; success with no text leaves the form unchanged.
        /// </summary>
        private void ReleaseDocumnt()
        {
            string sErr = string.Empty;
            try
            {
                DocumentTools oDocTool = new DocumentTools(ref oTools);

                if (oDocTool.ReleaseDocuments(iDocID.ToString(), ref sErr, true) < 1)
                {
                    if (sErr != string.Empty)
                        throw new Exception(sErr);
                }
                else
                {
                    if (sErr != string.Empty)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ShowDocumentProperties();
                    }
                }
            }
            catch (Exception exc)
            {
                // The box shows sErr, the text ReleaseDocuments passed back, rather than
                // exc.Message.
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Leaving the combo editor commits its value through SaveComboValue.
        /// </summary>
        private void rpiCombo_Leave(object sender, EventArgs e)
        {
            SaveComboValue();
        }

        /// <summary>
        /// Opens the change notice for the revision selected in the xtlOR tree. An empty tree
        /// returns silently. No selection raises M_9073, which the catch shows. A node with an
        /// empty IDOC_ID gets a warning instead.
        /// </summary>
        private void btnShowCN_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlOR.Nodes.Count == 0)
                    return;

                if (xtlOR.Selection.Count == 0)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9073"));
                }

                if (xtlOR.Selection[0]["IDOC_ID"].ToString() == "")
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2610"), 708035, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                ShowCN();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void ShowCN()
        {
            try
            {
                //declaration
                int iRevNo = -1;
                // TryParse writes 0 over the -1 when REVISION_NO is not a number, so ShowCN then
                // receives revision 0. The form's iDocID is passed, not the node's IDOC_ID.
                int.TryParse(xtlOR.Selection[0]["REVISION_NO"].ToString().Trim(), out iRevNo);
                oTools.ShowCN(iDocID, iRevNo, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }

        }

        private void navBarItemReassignResource_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                string sErr = string.Empty;
                DocumentTools objDocumentTools = new DocumentTools(ref oTools);
                // Any result other than 1 is a failure, and its text is shown only when there is
                // some.
                if (objDocumentTools.ReassignDocument(iDocID, ref sErr) != 1)
                {
                    if (sErr.Length > 0)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // A successful reassignment clears the routed-document flag, and the workflow
                    // view is drawn anew on its next visit. Exceptions are only logged, not shown.
                    iIsCalledByRoutedDocument = 0;
                    bWfLoaded = false;
                }
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "navBarItemReassignResource_LinkClicked", this.Name, "Document");
                }
                catch
                { }
            }

        }

        /// <summary>
        /// Runs the reassign-resources dialog for the document and then checks its workflow and
        /// task state, returning 1 on success or -1 with sErr set. Documents with DOC_TYPE 3 and
        /// documents without a workflow are refused before the dialog opens. Errors are raised as
        /// ApplicationExceptions so that one catch logs them and copies the message into sErr.
        /// </summary>
        private int ReAssignResource(ref string sErr)
        {
            int iRetn = -1;
            sErr = string.Empty;
            bool flg = false;
            bool flg1 = false;
            int iRev = 0;
            int iRetnValue = -1;
            Utilities.WBSPublicTools oWBSTools = new Utilities.WBSPublicTools(ref oTools);
            Workflow.cWorkFlow oWFlow = null;
            try
            {
                int iTskID = -1;
                string sTaskErr = string.Empty;
                int iDTyp = -1;
                // A non-numeric DOC_TYPE throws here and ends in the catch with -1.
                iDTyp = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString());

                if (iDTyp == 3)
                {
                    throw new ApplicationException(WMsg.MsgManager.GetMessage("M_7773"));
                }

                oWFlow = new Workflow.cWorkFlow(ref oTools);
                // iRev receives HasWorkFlow's extra result and is overwritten by the
                // guided-workflow call further down.
                iRetn = oWFlow.HasWorkFlow(iDocID, "DOC", ref flg, ref iRev, ref sErr);

                if (iRetn != 1)
                {
                    throw new ApplicationException(sErr);
                }
                if (!flg)
                {
                    throw new ApplicationException(WMsg.MsgManager.GetMessage("M_2055"));
                }

                // A negative result is a failure; zero or a positive value lets the later checks
                // continue.
                iRetn = oWFlow.ShowReassignResources(oTools.LoginName, iDocID, iSelectedGenoKey, Shared.Enumerators.ObjectType.Doc, ref sErr);
                if (iRetn < 0)
                {
                    throw new ApplicationException(sErr);
                }
                // flgCUNT starts true and the call's return code is ignored, so a failed call
                // keeps the routed-document flag. Only a reported false clears
                // iIsCalledByRoutedDocument.
                bool flgCUNT = true;
                if (oWFlow.CurrUsrInActStage(iDocID, "DOC", ref flgCUNT, ref sErr) < 1) { }
                if (!flgCUNT)
                    iIsCalledByRoutedDocument = 0;

                // This failure returns directly with the task error. The finally block still runs,
                // but nothing is logged.
                if (oWBSTools.Get_Task_ID(iDocID, Shared.NucleusEnumerators.Nucleus_Objects.Doc, ref iTskID, ref sTaskErr) < 1)
                {
                    sErr = sTaskErr;
                    return -1;
                }
                // Both flags are refreshed here: flg for the workflow and flg1 for a guided
                // workflow. If either is false, message 9079 is raised.
                iRetn = oWFlow.HasWorkFlowIsGuidedWorkflow(iDocID, "DOC", ref flg, ref flg1, ref iRev, ref sErr);

                if (!flg || !flg1)
                {
                    throw new ApplicationException(WMsg.MsgManager.GetMessage("9079"));
                }

                if (!flg1)
                {
                    throw new ApplicationException(WMsg.MsgManager.GetMessage("8098"));
                }
                if (!flg)
                {
                    if (iTskID > 0)
                    {
                        throw new ApplicationException(WMsg.MsgManager.GetMessage("8098"));
                    }
                }
                iRetnValue = 1;


            }
            catch (Exception exc)
            {
                sErr = exc.Message;
                iRetnValue = -1;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "navBarItemReassignResource_LinkClicked", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                oWFlow = null;
                oWBSTools = null;
            }
            return iRetnValue;
        }

        private void nbiReleaseDocument_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ReleaseDocumnt();
        }

        /// <summary>
        /// Reads the current REV_NO_VALUE and INT_REV_NO of a document from DOC_INFO. It returns 1
        /// and fills both ref values only when the row exists and both columns are non-empty;
        /// otherwise it returns -1 and leaves them as passed. The iDocID parameter hides the form's
        /// field of the same name.
        /// </summary>
        public int GetDocumentLatestRevNO(int iDocID, ref string sCurrentRevno, ref int iDocRevNO, ref string sErr)
        {
            string[] sSql = null;
            DataSet oDsTmp = null;
            int iRetn = -1;

            try
            {
                sSql = new string[1];

                oDsTmp = new DataSet();
                sSql[0] = "*,SELECT INT_REV_NO,REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString();
                // Only a GetData result of exactly 1 is read; any other result falls through and
                // returns -1 without setting sErr here.
                if (oTools.GetData(oTools.Native, sSql, ref oDsTmp, ref sErr) == 1)
                {
                    if (oDsTmp != null)
                    {
                        if (oDsTmp.Tables.Count > 0)
                        {
                            if (oDsTmp.Tables[0].Rows.Count > 0)
                            {
                                // The DBNull and length checks keep Convert.ToInt32 from seeing a
                                // null or empty value. A non-numeric INT_REV_NO still throws, is
                                // logged and gives -1.
                                if (oDsTmp.Tables[0].Rows[0]["INT_REV_NO"] != DBNull.Value && oDsTmp.Tables[0].Rows[0]["INT_REV_NO"].ToString().Length > 0 && oDsTmp.Tables[0].Rows[0]["REV_NO_VALUE"].ToString().Length > 0)
                                {
                                    sCurrentRevno = oDsTmp.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                                    iDocRevNO = Convert.ToInt32(oDsTmp.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                                    iRetn = 1;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                iRetn = -1;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", "Document");
                }
                catch
                {
                }
            }
            finally
            {
                sSql = null;
                oDsTmp = null;
            }
            return iRetn;
        }

        /// <summary>
        /// Collects what the properties tab shows for one document revision. Five queries run in
        /// one GetData call, their tables are named, and they are merged into the gateway's result
        /// in roDs. Returns 1 on success. A GetData failure returns GetData's own code, and an
        /// exception sets rsErr and returns -1.
        /// </summary>
        private int Get_DocumentDetails(int viDocID, int iDocRevNo, ref DataSet roDs, ref string rsErr)
        {
            int iRetn = -1, iRetVal = -1;
            DataSet oDsTemp = new DataSet();
            // Slot 0 is never filled; the queries use slots 1 to 5.
            string[] sSql = new string[6];

            sSql[1] = "*,SELECT 0 AS IS_CUSTOM_PROPERTY,0 AS CLASS_ID,0 AS CHAR_ID,FIELD_NAME,FIELD_DESC,FIELD_DESC_ES,FIELD_DESC_JA,FIELD_DESC_RU,FIELD_DESC_PT,FIELD_DESC_DE,FIELD_DESC_FR,FIELD_DESC_HI,FIELD_DESC_ZH_CN,GROUP_NAME,GROUP_NAME_ES,GROUP_NAME_JA,GROUP_NAME_RU,GROUP_NAME_PT,GROUP_NAME_DE,GROUP_NAME_FR,GROUP_NAME_HI,GROUP_NAME_ZH_CN, DATA_TYPE,DATA_SIZE,IS_LOV, IS_EDITABLE,IS_VISIBLE,SEQUENCE,IS_FOR_CORRESPONDENCE,GROUP_SEQUENCE FROM DOC_PROPERTIES_DISPLAY ORDER BY SEQUENCE asc";

            sSql[2] = "*,select DI.DOC_NO AS CORRESPONDENCE_REF_NO from DOC_INFO DI INNER JOIN DOC_CORRESPONDENCE DC ON DI.IDOC_ID=DC.IDOC_ID INNER JOIN (select DCD.CORR_ID,DCD.PARENT_CORR_ID from DOC_INFO DI INNER JOIN DOC_CORRESPONDENCE DC ON DI.IDOC_ID=DC.IDOC_ID INNER JOIN DOC_CORRESPONDENCE_DET DCD ON DCD.CORR_ID =DC.CORR_ID where DCD.PARENT_CORR_ID<>-1 and DI.IDOC_ID=" + viDocID.ToString() + " )AA ON AA.PARENT_CORR_ID=DC.CORR_ID";

            // Slot 3 depends on the project. A positive iProject_id reads client codes and
            // descriptions from the order's approval status codes, a negative one reads client
            // codes from DP_LEVEL_DOC_APPR_MAP, and 0 leaves the slot null. Each UNION searches
            // both DOC_INFO and DOC_INFO_REV for the requested INT_REV_NO.
            if (iProject_id > 0)
            {
                sSql[3] = "*, SELECT CLIENT_CODE,DESCRIPTION FROM ORDER_APP_STATUS_CODES LEFT OUTER JOIN  DOC_INFO ON DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID AND DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE WHERE DOC_INFO.IDOC_ID=" + viDocID.ToString() + " AND DOC_INFO.INT_REV_NO=" + iDocRevNo.ToString() + " UNION  SELECT CLIENT_CODE,DESCRIPTION FROM ORDER_APP_STATUS_CODES LEFT OUTER JOIN  DOC_INFO_REV ON DOC_INFO_REV.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID AND DOC_INFO_REV.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE WHERE DOC_INFO_REV.IDOC_ID=" + viDocID.ToString() + " AND DOC_INFO_REV.INT_REV_NO=" + iDocRevNo.ToString();
            }
            else
                if (iProject_id < 0)
                {
                    sSql[3] = "*,SELECT DM.CLIENT_CODE FROM DP_LEVEL_DOC_APPR_MAP DM LEFT OUTER JOIN  DOC_INFO ON DOC_INFO.GENO_KEY = DM.GENO_KEY  AND DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE  WHERE DOC_INFO.IDOC_ID =" + viDocID.ToString() + " AND DOC_INFO.INT_REV_NO=" + iDocRevNo.ToString() + " UNION  SELECT DM.CLIENT_CODE FROM DP_LEVEL_DOC_APPR_MAP DM LEFT OUTER JOIN  DOC_INFO_REV ON DOC_INFO_REV.GENO_KEY = DM.GENO_KEY  AND DM.APP_STAT_CODE = DOC_INFO_REV.APP_STAT_CODE WHERE DOC_INFO_REV.IDOC_ID =" + viDocID.ToString() + " AND DOC_INFO_REV.INT_REV_NO=" + iDocRevNo.ToString();
                }

            // Only WBS links with LINK_TYPE 0 and OBJECT_TYPE 0 for this document are read.
            sSql[4] = "*, SELECT TASK_ID,TASK_REV_NO FROM WBS_OBJECTS WHERE LINK_TYPE=0 AND   OBJECT_TYPE=0 AND OBJECT_ID =" + viDocID.ToString();

            sSql[5] = "*,select VAULT_PATH from FILE_INDEX FI INNER JOIN DOC_INFO DI ON DI.FILE_ID=FI.FILE_ID where DI.IDOC_ID=" + viDocID.ToString();

            try
            {
                TimeSpan start_time = DateTime.Now.TimeOfDay;

                // Every query goes to the native connection in a single call, and results come
                // back as tables of oDsTemp.
                iRetn = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref rsErr);

                if (iRetn == 1)
                {
                    if (oDsTemp != null)
                    {
                        // Names are set by position only when more than four tables came back:
                        // table 0 for the display-field query, table 1 for the correspondence
                        // reference, and so on. Fewer tables keep their default names.
                        if (oDsTemp.Tables.Count > 4)
                        {
                            oDsTemp.Tables[0].TableName = "DOC_PROPERTIES";
                            oDsTemp.Tables[1].TableName = "CORR_REF_NO";
                            oDsTemp.Tables[2].TableName = "CLIENT_CODE";
                            oDsTemp.Tables[3].TableName = "TSK_INFO";
                            oDsTemp.Tables[4].TableName = "VAULT_PATH";
                        }
                    }
                }
                // Records the elapsed query time from start_time, even when GetData failed.
                oTools.PrintDiagResult("queryresult", start_time, "");

                if (iRetn != 1)
                {
                    return iRetn;
                }

                iRetn = -1;
                string sErr = string.Empty;
                List<DocumentProperties> ListNuc_PropertyNames = new List<DocumentProperties>();
                Nucleus_GateWay.cDocument objnuc_Document = new Nucleus_GateWay.cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus retncode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                // Only DocGroupName is requested from the gateway, and any result other than
                // Completed is thrown as an error.
                ListNuc_PropertyNames.Add(Shared.NucleusEnumerators.Document.DocumentProperties.DocGroupName);
                if (objnuc_Document.GetDocumentDetails(viDocID, iDocRevNo, ListNuc_PropertyNames, ref roDs, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Completed)
                {
                    throw new Exception(sErr);
                }

                iRetn = 1;

                // Copying TASK_INFO, removing it and adding the copy moves that table to the end
                // of roDs.Tables.
                if (roDs.Tables.Contains("TASK_INFO"))
                {
                    DataTable oDtTaskInfo = new DataTable();
                    oDtTaskInfo = roDs.Tables["TASK_INFO"].Copy();
                    roDs.Tables.Remove("TASK_INFO");
                    if (oDtTaskInfo != null)
                        roDs.Tables.Add(oDtTaskInfo);
                }

                // Merge adds the query tables to roDs and combines tables that share a name.
                roDs.Merge(oDsTemp);

                if (iRetn != 1)
                {
                    return iRetn;
                }

                iRetVal = 1;

            }
            catch (Exception exc)
            {
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            finally
            {
                sSql = null;
            }
            return iRetVal;
        }

        /// <summary>
        /// Records the chosen mail direction. After SaveComboValue commits the combo, the KEY_FIELD
        /// of the MAIL_DIRECTION property is read (0 when that row is absent or not numeric),
        /// written into oDsUpdateDetails, and shown through ShowUpdatedDocDetails.
        /// </summary>
        private void rpiIncomingOutgoin_SelectedValueChanged(object sender, EventArgs e)
        {
            int iCorreType = 0;
            SaveComboValue();

            if (oDsProperties != null)
            {
                if (oDsProperties.Tables.Count > 0)
                {
                    if (oDsProperties.Tables[0].Rows.Count > 0)
                    {
                        // Nothing happens when oDsProperties is null or has no rows.
                        DataRow[] oDr = oDsProperties.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION'");

                        if (oDr.Length != 0)
                            int.TryParse(oDr[0]["KEY_FIELD"].ToString(), out iCorreType);

                        // On first use oDsUpdateDetails is built as one table with a column per
                        // FIELD_NAME and a single row holding each property's KEY_FIELD. Example:
                        // properties DOC_NO and MAIL_DIRECTION give columns DOC_NO and
                        // MAIL_DIRECTION in one row.
                        if (oDsUpdateDetails == null)
                        {
                            oDsUpdateDetails = new DataSet();

                            oDsUpdateDetails.Tables.Add();

                            DataRow oNewDataRow = oDsUpdateDetails.Tables[0].NewRow();

                            foreach (DataRow iDataRow in oDsProperties.Tables[0].Rows)
                            {
                                oDsUpdateDetails.Tables[0].Columns.Add(iDataRow["FIELD_NAME"].ToString().Trim());
                                oDsUpdateDetails.AcceptChanges();
                                // The first field adds the new row, and every later field writes
                                // into that same row.
                                if (oDsUpdateDetails.Tables[0].Rows.Count == 0)
                                {
                                    oNewDataRow[iDataRow["FIELD_NAME"].ToString()] = iDataRow["KEY_FIELD"];
                                    oDsUpdateDetails.Tables[0].Rows.Add(oNewDataRow);

                                }
                                else
                                {
                                    oDsUpdateDetails.Tables[0].Rows[0][iDataRow["FIELD_NAME"].ToString()] = iDataRow["KEY_FIELD"];
                                }
                                oDsUpdateDetails.AcceptChanges();
                            }
                        }

                        // An existing oDsUpdateDetails is reused as it is, so it must already have
                        // a MAIL_DIRECTION column and a row.
                        oDsUpdateDetails.Tables[0].Rows[0]["MAIL_DIRECTION"] = iCorreType;
                        oDsUpdateDetails.AcceptChanges();

                        ShowUpdatedDocDetails();
                    }
                }
            }
        }
            #region Workflow helpers

        /// <summary>
        /// Starts assignment through DocumentTools.AssignWorkflow with false as its second
        /// argument. A result below 1 shows any message and stops. On success bWfLoaded is cleared
        /// and ShowWorkflowLink redraws the workflow link.
        /// </summary>
        private void AssignWorkflow()
        {
            string sMessage = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            if (oDocTools.AssignWorkflow(iDocID, false, ref sMessage) < 1)
            {
                if (sMessage.Length > 0)
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bWfLoaded = false;
            ShowWorkflowLink();
        }

        /// <summary>
        /// Flushes the document's workflow: after the user's start/flush permission for the
        /// genealogy has been checked and the workflow options confirmed, the running route is
        /// closed and, when a team is chosen with Start workflow, the team's workflow starts anew.
        /// </summary>
        private void FlushWorkflow()
        {
            string sMessage = string.Empty;
            bool bStartFlush = false;
            // Returns at once when no document row is loaded.
            if (oDocDetails == null || oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0) return;
            DataSet roDs = new DataSet();
            // This one-row Documents table is the shared input: AssignStartFlushPermission checks
            // it, frmWorkflowOptions receives it by reference, and CloseRoute reads it afterwards.
            DataTable oDt = roDs.Tables.Add("Documents");
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("DOC_NO", typeof(string));
            oDt.Columns.Add("DOCUMENT_GENEALOGYID", typeof(int));
            oDt.Columns.Add("DOCUMENT_GENEALOGY", typeof(string));
            oDt.Columns.Add("SRLNO", typeof(int));
            // what the options dialog fills in when confirmed
            foreach (string sCol in new[] { "IS_GUIDED", "IS_WORKFLOW", "ADD_AS_RELEASED", "VALUE_CHANGED", "MAIL_INTIMATION", "WF_TEAM_NAME", "WF_TEAM_ID", "MESSAGE" })
                oDt.Columns.Add(sCol);
            // Values follow the column order: document id, DOC_NO, GENO_KEY as the genealogy id,
            // GENEALOGY_STRING or an empty string when that column is absent, and serial number 1.
            oDt.Rows.Add(iDocID, oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString(), oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString()),
                oDocDetails.Tables[0].Columns.Contains("GENEALOGY_STRING") ? oDocDetails.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString() : string.Empty, 1);
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            int iReturn = oDocTools.AssignStartFlushPermission(roDs, ref bStartFlush, ref sMessage);
            // A failed permission check that has a message and bStartFlush set shows the message
            // and stops. A failed check with bStartFlush false stops silently.
            if (iReturn != 1 && sMessage.Length > 0 && bStartFlush)
            {
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (iReturn != 1 && !bStartFlush)
                return;
            using (frmWorkflowOptions oFrm = new frmWorkflowOptions(ref oTools, ref roDs))
            {
                oFrm.iTaskReleted = 0;
                oFrm.ShowDialog();
            }
            // the dialog's Exit leaves the row as it was
            if (oDt.Rows[0]["IS_WORKFLOW"] == DBNull.Value) return;
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            // Assign runs only after CloseRoute returns 1, the options chose a workflow
            // (IS_WORKFLOW "1"), and a team with an id above 0 was picked. The team comes from the
            // row, ORDER_ID and GENO_KEY come from oDocDetails, and DONOTREASSIGN is passed.
            if (oWorkFlow.CloseRoute(oDt, ref sMessage) == 1 && oDt.Rows[0]["IS_WORKFLOW"].ToString() == "1" && oTools.ConvertToInt(oDt.Rows[0]["WF_TEAM_ID"].ToString()) > 0)
                oWorkFlow.Assign(iDocID, "DOC", oTools.ConvertToInt(oDt.Rows[0]["WF_TEAM_ID"].ToString()), oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString()), 0, 0,
                    oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString()), (int)NucleusEnumerators.WFAssignAgain.DONOTREASSIGN, 0, null, string.Empty, 0, ref sMessage, false);
            // sMessage is shared by CloseRoute and Assign, so the warning shows whatever text the
            // last of them left.
            if (sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The properties always reload, while Load_WF runs now only when the workflow tab is
            // the one showing.
            bWfLoaded = false;
            ShowDocumentProperties();
            if (tcDoc.SelectedTab == tbWF) Load_WF();
        }

        #endregion
    }
}
