/*
 * Checks whether documents may receive a workflow and opens the workflow assignment dialog for the
 * ones that pass. It also looks up documents by ID, number or sheet, and opens their associated
 * specter or comment documents. The batch AssignWorkflow records each rejection in the ERROR_MSG
 * column of the caller's table and carries on, while the single-document overload stops at the
 * first failed check. Both copy the dialog's bypass flag and success code into the instance fields
 * bBypassOnStartWf and iAssignSucess, and may then call BypassDocs_OnStartWf. Caught exceptions go
 * to oTools.ErrorLog, and an error thrown by the logging itself is swallowed so the first message
 * is kept.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Shared;
using Nucleus_GateWay;
using DevExpress.XtraEditors;
using System.Linq.Expressions;
using Utilities;
using WMsg;
namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region AssignWorkflow
        /// <summary>
        /// Works on the caller's table in three phases. The first collects the IDOC_ID of every row
        /// with an empty ERROR_MSG and merges their DOC_INFO and FILE_INDEX details into the table.
        /// The second validates each row and writes the reason for a rejection into ERROR_MSG. The
        /// third checks submit-for-approval permission on the rows still without a message and
        /// shows the dialog for them. Returns 1 only when the dialog closes without cancel and
        /// without a -1 success code; every other path returns -1 with rsErr set, except a -1 from
        /// the dialog, which leaves rsErr empty.
        /// </summary>
        public int AssignWorkflow(ref DataTable oDtAssignDocs, bool ShowWorkflowsWithExternalStages, ref string rsErr)
        {
            bool bMySubscriptioExists = false;
            bool bIsDocExist = false;
            int ecCode = -1;
            int iDocStatus = -1;
            int Temp = -1;
            int iChildCount = 0;
            // GetData is given an array of statements; only index 0 is filled in this method.
            string[] sSql = new string[] { "" };
            DataSet DsDocInfo = new DataSet();
            string sDocIds = String.Empty;
            int iDOC_ID = 0;
            // The security object is built once here and reused for every document in the third
            // phase.
            cSecurity NUCSecurity = new cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            DataSet eDstPosPreSecure = new DataSet();
            NucleusEnumerators.SecurityAccess eSecurityStatus = NucleusEnumerators.SecurityAccess.Object_NotDefined;
            try
            {
                // ISNULL turns a DBNull ERROR_MSG into an empty string, so rows whose message is
                // null or blank count as usable. When every row already has a message, nothing is
                // left to assign and the catch below returns -1; an empty table takes the same
                // path.
                if (oDtAssignDocs == null || oDtAssignDocs.Rows.Count <= 0 || oDtAssignDocs.Select("ISNULL(ERROR_MSG,'')<>''").Length == oDtAssignDocs.Rows.Count)
                    throw new Exception("There is no document for assign workflow.");
                StringBuilder sbMsg = new StringBuilder();
                // Only rows without a message feed the ID list: rows with IDOC_ID 12, 15 and 40
                // become the text "12,15,40", which is placed inside the IN clause of the query
                // below.
                DataRow[] dr1 = oDtAssignDocs.Select("ISNULL(ERROR_MSG,'')=''");
                if (dr1.Length > 0)
                {
                    foreach (DataRow dr in dr1)
                    {
                        // The first ID is appended without a comma, so the list never starts or
                        // ends with a separator.
                        if (sbMsg.Length == 0)
                            sbMsg.Append(dr["IDOC_ID"].ToString());
                        else
                            sbMsg.Append("," + dr["IDOC_ID"].ToString());
                    }
                }
                else
                {
                    throw new Exception("There is no document for assign workflow.");
                }
                sDocIds = sbMsg.ToString();
                DataSet ds = new DataSet();
                // INT_REV_NO is renamed REVISION_NO and an empty ERROR_MSG is selected, so the
                // fetched rows carry the column names the validation loop reads.
                sSql[0] = "*, Select IDOC_ID,DOC_NO,DOC_DESCRIPTION,INT_REV_NO as REVISION_NO,CREATED_BY,ORDER_ID,COUT_BY,GENO_KEY,DOC_TYPE,DOC_STATUS,'' AS ERROR_MSG From DOC_INFO INNER JOIN FILE_INDEX FI " +
                                   " ON FI.FILE_ID = DOC_INFO.FILE_ID " +
                                   " Where IDOC_ID in(" + sDocIds + ")";
                // Any return code other than 1 counts as failure. When GetData leaves rsErr empty,
                // message M_5976 is used instead, so UpdateDataSet and the thrown message always
                // have text.
                ecCode = oTools.GetData(oTools.Native, sSql, ref ds, ref rsErr);

                if (ecCode != 1)
                {
                    if (!(rsErr.Length > 0)) rsErr = MsgManager.GetMessage("M_5976");
                    UpdateDataSet(ref oDtAssignDocs, rsErr);
                    throw new Exception(MsgManager.GetMessage("M_5971") + rsErr);
                }
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // DataTable.Merge matches rows by primary key when the table has one, and
                    // otherwise appends the fetched rows. By default it also adds columns the
                    // table lacks, such as COUT_BY or DOC_STATUS, which the loop below reads.
                    oDtAssignDocs.Merge(ds.Tables[0]);
                }
                else
                {
                    // A successful query with no rows means none of the listed IDs is in DOC_INFO
                    // joined to FILE_INDEX, and that fails the whole batch.
                    rsErr = MsgManager.GetMessage("M_5976");
                    UpdateDataSet(ref oDtAssignDocs, rsErr);
                    throw new Exception(MsgManager.GetMessage("M_5971"));
                }
            }
            catch (Exception ex)
            {
                // Every failure in this first phase, including the explicit throws above, ends
                // here and returns -1 before any row is validated; M_5976 replaces an empty
                // exception message.
                rsErr = ex.Message;
                if (!(rsErr.Length > 0)) rsErr = MsgManager.GetMessage("M_5976");
                UpdateDataSet(ref oDtAssignDocs, rsErr);
                // The logging call has its own empty catch, so an error while logging cannot
                // replace the error being reported.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                return -1;
            }

            // Loop all oDtAssignDocs row and check is valid to assign 
            // 1. IsDocument Exists
            //  2. IsChild
            // 3. IsWfInProgress
            //4. IsDocument Cheked Out
            #region LoopingDataTable
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            string sCreatedBy = String.Empty;
            string sErrParent = String.Empty;
            string sActualUser = oTools.LoginName;
            int iRevisionNo = -1;
            DataSet ds1 = null;
            Utilities.WBSPublicTools oWBSTool = new Utilities.WBSPublicTools(ref oTools);
            // Each rejection writes a reason into ERROR_MSG and continues with the next row, so
            // one bad document does not stop the others. An exception instead ends the whole
            // method with -1 through the Parent label, and the rows after it are left unchecked.
            foreach (DataRow dr in oDtAssignDocs.Rows)
            {
                // Reset for every row so values from the previous document are not carried into
                // this one.
                sCreatedBy = String.Empty;
                sErrParent = String.Empty;
                sActualUser = oTools.LoginName;
                Enumerators.Workflow_operation vriOperation = Enumerators.Workflow_operation.TakeOwnership;
                Enumerators.ObjectType iViObjectType = Enumerators.ObjectType.Document;
                try
                {
                    // TryParse yields 0 when the cell is empty or not a number, so such a row is
                    // checked as document 0.
                    Int32.TryParse(dr["IDOC_ID"].ToString(), out iDOC_ID);
                    Int32.TryParse(dr["REVISION_NO"].ToString(), out iRevisionNo);

                    // Rows that already carry a message, from the caller or from the steps above,
                    // are skipped before any database call.
                    if (dr["ERROR_MSG"].ToString().Length > 0)
                    {
                        continue;
                    }
                    // Two outcomes reject a row here: a lookup that did not return 1, which copies
                    // rsErr into ERROR_MSG, and a lookup that reports the document absent.
                    ecCode = IsDocumentExists(iDOC_ID, ref bIsDocExist, ref rsErr);
                    if (ecCode != 1)
                    {
                        dr["ERROR_MSG"] = rsErr;
                        continue;
                    }
                    if (!bIsDocExist)
                    {
                        dr["ERROR_MSG"] = "Failed to assign workflow details, Selected document seems to be deleted from 'WRENCH'";
                        continue;
                    }

                    sCreatedBy = dr["CREATED_BY"].ToString();

                    //to check childs are exists or not
                    ecCode = oWF.HasWorkFlow(iDOC_ID, "DOC", ref bMySubscriptioExists, ref iChildCount, ref rsErr);
                    if (ecCode != 1)
                    {
                        dr["ERROR_MSG"] = rsErr;
                        continue;
                    }
                    if (bMySubscriptioExists)
                    {
                        dr["ERROR_MSG"] = MsgManager.GetMessage("M_16983");
                        continue;
                    }
                    // The same flag variable is reused. From this overload a true flag rejects the
                    // row only when rsErr also carries text, so a true flag with an empty message
                    // lets the row go on to the task check.
                    ecCode = oWF.HasWorkFlow(iDOC_ID, ref bMySubscriptioExists, ref rsErr);
                    if (ecCode != 1)
                    {
                        dr["ERROR_MSG"] = rsErr;
                        continue;
                    }
                    if (bMySubscriptioExists && rsErr.Length > 0)
                    {
                        dr["ERROR_MSG"] = rsErr;
                        continue;
                    }

                    // A new DataSet for every row keeps task rows found for an earlier document
                    // out of this document's check.
                    ds1 = new DataSet();
                    sErrParent = string.Empty;
                    // Tasks are looked up for this document's revision; errors from this call go
                    // into sErrParent, so rsErr keeps its earlier value.
                    ecCode = oWBSTool.Get_Task_ID(iDOC_ID, iRevisionNo, ref ds1, ref sErrParent);
                    if (ecCode != 1)
                    {
                        dr["ERROR_MSG"] = sErrParent;
                        continue;
                    }
                    if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                    {
                        int iTask = -1;
                        bool bIsHavingWFs = false;
                        // The first task for which Task_Has_WF returns 1 rejects the document. The
                        // flag carries that result out of the inner loop so the outer loop can
                        // skip the remaining checks for this row.
                        foreach (DataRow dr3 in ds1.Tables[0].Rows)
                        {
                            Int32.TryParse(dr3["TASK_ID"].ToString(), out iTask);
                            if (oWBSTool.Task_Has_WF(iTask) == 1)
                            {
                                dr["ERROR_MSG"] = "Document is attached to a task having workflow and cannot assign a workflow";
                                bIsHavingWFs = true;
                                break;
                            }
                        }
                        if (bIsHavingWFs)
                        {
                            continue;
                        }
                    }
                    ds1 = null;
                    //Check out status 
                    if (!dr["COUT_BY"].ToString().Trim().Equals(String.Empty))
                    {
                        dr["ERROR_MSG"] = "Document is checked out and cannot assign a new workflow at this stage";
                        continue;
                    }
                    //Document Status validation
                    Int32.TryParse(dr["DOC_STATUS"].ToString(), out iDocStatus);
                    if (iDocStatus == (int)NucleusEnumerators.DocumentStatus.Released)
                    {
                        dr["ERROR_MSG"] = "This document is released and if you want to change it use CR";
                        continue;
                    }
                    if (iDocStatus == (int)NucleusEnumerators.DocumentStatus.Obsolete)
                    {
                        dr["ERROR_MSG"] = "This document is Obsolete and you cannot assign workflow";
                        continue;
                    }
                    if (iDocStatus != (int)NucleusEnumerators.DocumentStatus.WorkInProgress)
                    {
                        dr["ERROR_MSG"] = "Document is not in 'Work in progress' and cannot assign a new workflow at this stage";
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    // Both the row and rsErr receive the exception text before the jump, so the
                    // caller sees the failing row as well as the method's error.
                    dr["ERROR_MSG"] = ex.Message;
                    rsErr = ex.Message;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                    }
                    catch
                    { }
                    // Temp still holds -1 here, so the jump returns failure without showing the
                    // dialog.
                    goto Parent;
                }
            }

            oWF = null;

            #endregion

            // Do assign workflow for all validated Document with UI
            try
            {

                // Checked again after validation. When every row now has a message, for example
                // three rows that all failed, Select finds as many rows as the table holds, the
                // exception below is raised, and the catch returns -1 without opening the dialog.
                if (oDtAssignDocs == null || oDtAssignDocs.Rows.Count <= 0 || oDtAssignDocs.Select("ISNULL(ERROR_MSG,'')<>''").Length == oDtAssignDocs.Rows.Count)
                    throw new Exception("There is no document for assign workflow.");
                // Cleared so messages left by the validation loop are not read as a security
                // failure.
                rsErr = string.Empty;
                // The security check runs for every row that passed validation.
                foreach (DataRow drSec in oDtAssignDocs.Select("ISNULL(ERROR_MSG,'')=''"))
                {
                    Int32.TryParse(drSec["IDOC_ID"].ToString(), out iDOC_ID);
                    // Cleared for every document because the test below treats any text in rsErr
                    // as a denial.
                    rsErr = string.Empty;
                    // Assignment is gated on the SubmitforApproval permission of the logged-in
                    // user, checked for each document.
                    eReturnCode = NUCSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(iDOC_ID, NucleusEnumerators.Nucleus_Objects.Document, NucleusEnumerators.Document.Security.SubmitforApproval, oTools.LoginName, ref eSecurityStatus, ref rsErr);
                    // The method stops with -1 when a check does not succeed or returns a
                    // message.
                    if (eReturnCode != NucleusEnumerators.ReturnCode_Nucleus.Success || rsErr.Length > 0)
                    {
                        Temp = -1;
                        return Temp;
                    }
                }
                // The dialog receives the whole table by reference, rejected rows included. The
                // properties are set before ShowDialog, which blocks until the user closes the
                // form.
                frmAssignWF UIAssignWorkFlows = new frmAssignWF(ref oDtAssignDocs, ref oTools);
                UIAssignWorkFlows.bIsMultipleAssign = true;
                // The caller's choice is passed through unchanged to the dialog.
                UIAssignWorkFlows.ShowWorkflowsWithExternalStages = ShowWorkflowsWithExternalStages;
                // "DOC" is the same object type string given to HasWorkFlow during validation.
                UIAssignWorkFlows.sObjectType = "DOC";
                UIAssignWorkFlows.ShowDialog();
                // The dialog results are copied into instance fields, so they stay readable from
                // this object after the method returns. iAssignSucess keeps the dialog's code even
                // when the method returns -1 below.
                bBypassOnStartWf = UIAssignWorkFlows.BypassOnStartWorkFlow;
                iAssignSucess = UIAssignWorkFlows.iAssignSuccess;
                // On cancel the bypass flag is cleared, bAssignWf_FromApproveCancelled is set, and
                // the method returns -1 with message M_6607 in rsErr.
                if (UIAssignWorkFlows.DialogResult == DialogResult.Cancel)
                {
                    bBypassOnStartWf = false;
                    bAssignWf_FromApproveCancelled = true;
                    rsErr = MsgManager.GetMessage("M_6607");
                    goto Parent;
                }
                // A -1 code from the dialog returns -1. rsErr is empty at this point, because the
                // security loop only continues while it stays empty.
                if (UIAssignWorkFlows.iAssignSuccess == -1)
                {
                    goto Parent;
                }
                // Bypass runs only when the dialog reports success (1) and asked for it. For
                // accepted rows with IDs 12 and 40 and a rejected row 15, the array passed is
                // {"12", "40"}.
                if (UIAssignWorkFlows.iAssignSuccess == 1 && bBypassOnStartWf)
                {
                    // The ID list is built only from the rows that passed validation.
                    DataRow[] drValid = oDtAssignDocs.Select("ISNULL(ERROR_MSG,'')=''");
                    string[] sDocIDs = new string[drValid.Length];
                    for (int i = 0; i < drValid.Length; i++)
                    {
                        sDocIDs[i] = drValid[i]["IDOC_ID"].ToString();
                    }
                    BypassDocs_OnStartWf(sDocIDs);
                }

                // Disposed after its results have been copied into the fields above.
                UIAssignWorkFlows.Dispose();
            }

            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                goto Parent;
            }
            // Reached only when no branch above jumped to Parent or returned early.
            Temp = 1;
        Parent:
            return Temp;
        }
        /// <summary>
        ///  To assign Workflow without any selection / Right click
        /// </summary>
        /// <param name="viDocID">Document ID to be validated and to assign workflow</param>
        /// <param name="rsErr">Out parameter to retrieve error message when exception</param>
        /// <returns>return 1 for sucess,-1 for failure</returns>
        public int AssignWorkflow(int viDocID, bool ShowWorkflowsWithExternalStages, ref string rsErr)
        {

            bool bMySubscriptioExists = false;
            bool bIsDocExist = false;
            int ecCode = -1;
            int Temp = -1;
            int iDocStatus = -1;
            int iChildCount = 0;
            // Order ID handed to the dialog; it stays 0 when the document has no ORDER_ID.
            int iOid = 0;
            string[] sSql = new string[] { "" };
            DataSet DsDocInfo = new DataSet();

            int iGenoKey = 0;

            cSecurity NUCSecurity = new cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            DataSet eDstPosPreSecure = new DataSet();
            NucleusEnumerators.SecurityAccess eSecurityStatus = NucleusEnumerators.SecurityAccess.Object_NotDefined;

            try
            {
                // A lookup that did not return 1 keeps the message IsDocumentExists put into
                // rsErr, and an absent document gets its own message; both return -1.
                ecCode = IsDocumentExists(viDocID, ref bIsDocExist, ref rsErr);
                if (ecCode != 1)
                {
                    goto Error;
                }
                if (!bIsDocExist)
                {
                    rsErr = oTools.GetMessage("Failed to assign workflow details, Selected document seems to be deleted from 'WRENCH'", 700120, true);
                    goto Error;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                goto Error;
            }

            try
            {
                //Part-1 Has Workflow?
                //-------Following code is to check if the document is already assigned with a workflow----------
                string[] ssSql = new string[1];
                DataSet dstV = new DataSet();
                string sCreatedBy = String.Empty;
                // The error text of this query goes into sCreatedBy rather than rsErr. If it
                // yields no table or no row, indexing Rows[0] a few lines below throws, and the
                // catch returns -1 with that exception's message.
                ssSql[0] = "*, SELECT CREATED_BY FROM DOC_INFO WHERE IDOC_ID = " + viDocID.ToString();
                ecCode = oTools.GetData(oTools.Native, ssSql, ref dstV, ref sCreatedBy);
                Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                string sCreatedUser = dstV.Tables[0].Rows[0]["CREATED_BY"].ToString();
                string sLoginUser = oTools.LoginName;
                DataSet oDst = new DataSet();
                Enumerators.Workflow_operation vriOperation = Enumerators.Workflow_operation.TakeOwnership;
                Enumerators.ObjectType iViObjectType = Enumerators.ObjectType.Document;

                // Any return code other than 1 from either HasWorkFlow call ends the method with
                // -1 and the callee's message in rsErr.
                ecCode = oWF.HasWorkFlow(viDocID, "DOC", ref bMySubscriptioExists, ref iChildCount, ref rsErr);
                if (ecCode != 1)
                {
                    goto Error;
                }

                ecCode = oWF.HasWorkFlow(viDocID, ref bMySubscriptioExists, ref rsErr);
                if (ecCode != 1)
                {
                    goto Error;
                }
                // Unlike the batch overload, a true flag from the second call rejects the document
                // whether or not rsErr has text.
                if (bMySubscriptioExists)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6850"), 700122, true);
                    goto Error;
                }

                //Part-2 Document Status validation
                //-----following code is to check if the document with the selected document id's is releses\checkout or submitted_for_review----------

                dstV = new DataSet();
                // Reads only the fields the checks and the dialog need. No row, for example when
                // the INNER JOIN finds no FILE_INDEX entry, is reported with message M_6094.
                ssSql[0] = "*, Select COUT_BY, ORDER_ID, DOC_STATUS, GENO_KEY " + "\r\n" +
                           "                        From DOC_INFO INNER JOIN FILE_INDEX ON DOC_INFO.FILE_ID=FILE_INDEX.FILE_ID Where IDOC_ID = " + viDocID.ToString();
                ecCode = oTools.GetData(oTools.Native, ssSql, ref dstV, ref rsErr);
                if (ecCode != 1)
                {
                    goto Error;
                }
                if (dstV.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6094"), 700123, true);
                    goto Error;
                }
                // Same rule as the batch overload: any non-blank COUT_BY after trimming means
                // checked out.
                if (!dstV.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(""))
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_5616"), 700124, true);
                    goto Error;
                }
                // Convert.ToInt32 throws on an empty or non-numeric DOC_STATUS, so such a document
                // ends in the catch with -1. The batch overload would parse the same value as 0.
                iDocStatus = System.Convert.ToInt32(dstV.Tables[0].Rows[0]["DOC_STATUS"].ToString());
                // Submit-for-approval and obsolete get their own messages, and the last test
                // rejects every status except WorkInProgress, so only a work-in-progress document
                // reaches the dialog.
                if (iDocStatus == (int)NucleusEnumerators.DocumentStatus.Submitforapproval)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_7165"), 700125, true);
                    goto Error;
                }
                if (iDocStatus == (int)NucleusEnumerators.DocumentStatus.Obsolete)
                {
                    rsErr = oTools.GetMessage("This document is Obsolete and you cannot assign workflow", 700128, true);
                    goto Error;
                }
                if (iDocStatus != (int)NucleusEnumerators.DocumentStatus.WorkInProgress)
                {
                    rsErr = oTools.GetMessage("Document is not in 'Work in progress' and cannot assign a new workflow at this stage", 700129, true);
                    goto Error;
                }
                // A database NULL comes back as DBNull rather than null, and its ToString is
                // empty. The second test is therefore the one that keeps iOid at 0 for a document
                // without an order.
                if (dstV.Tables[0].Rows[0]["ORDER_ID"] != null && dstV.Tables[0].Rows[0]["ORDER_ID"].ToString() != "")
                    iOid = System.Convert.ToInt32(dstV.Tables[0].Rows[0]["ORDER_ID"].ToString());                 
                // GENO_KEY has no such guard: an empty value makes Convert.ToInt32 throw, which
                // the catch turns into -1.
                iGenoKey = System.Convert.ToInt32(dstV.Tables[0].Rows[0]["GENO_KEY"].ToString());

                // Cleared so text from the earlier checks is not taken as a security message.
                rsErr = string.Empty;
                eReturnCode = NUCSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(viDocID, NucleusEnumerators.Nucleus_Objects.Document, NucleusEnumerators.Document.Security.SubmitforApproval, oTools.LoginName, ref eSecurityStatus, ref rsErr);
                // A successful check that still returns a message stops the method with -1 before
                // the dialog.
                if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (rsErr.Length > 0)
                    {
                        Temp = -1;
                        return Temp;
                    }
                }
                // This constructor takes the single document with its order ID and GENO_KEY
                // instead of a table, and bIsMultipleAssign is not set here.
                frmAssignWF UIAssignWorkFlows = new frmAssignWF(viDocID, iOid, iGenoKey, ref oTools);
                UIAssignWorkFlows.ShowWorkflowsWithExternalStages = ShowWorkflowsWithExternalStages;
                UIAssignWorkFlows.sObjectType = "DOC";
                UIAssignWorkFlows.ShowDialog();
                // The dialog results are handled as in the batch overload: the fields keep the
                // dialog's values, and cancel clears the bypass flag and returns -1 with M_6607.
                bBypassOnStartWf = UIAssignWorkFlows.BypassOnStartWorkFlow;
                iAssignSucess = UIAssignWorkFlows.iAssignSuccess;
                if (UIAssignWorkFlows.DialogResult == DialogResult.Cancel)
                {
                    bBypassOnStartWf = false;
                    bAssignWf_FromApproveCancelled = true;
                    rsErr = MsgManager.GetMessage("M_6607");
                    goto Error;
                }
                if (UIAssignWorkFlows.iAssignSuccess == -1)
                {
                    goto Error;
                }
                // The bypass receives a one-element array holding this document's ID.
                if (UIAssignWorkFlows.iAssignSuccess == 1 && bBypassOnStartWf)
                {
                    string[] sDocIDs = new string[1];
                    sDocIDs[0] = viDocID.ToString();
                    BypassDocs_OnStartWf(sDocIDs);
                }
                UIAssignWorkFlows.Dispose();
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                goto Error;
            }
            // Reached only when every check passed and the dialog was neither cancelled nor
            // reported -1.
            Temp = 1;

        Error:
            return Temp;
        }

        /// <summary>
        /// Answers through rbIsExists whether DOC_INFO has any row with this IDOC_ID, using a COUNT
        /// query. The flag is set false first and set true only at the end of the try, so every
        /// early exit reports the document as absent.
        /// </summary>
        public int IsDocumentExists(int viDocID, ref bool rbIsExists, ref string rsErr)
        {
            int iRetVal = -1;
            int iOut = 1;
            string[] ssSql = new string[1];
            DataSet DsCnt = null;
            rbIsExists = false;

            try
            {
                ssSql[0] = "*, Select Count(*) as ICOUNT From DOC_INFO Where IDOC_ID = " + viDocID.ToString();
                // DsCnt starts as null and is filled through the ref parameter. The three checks
                // below treat a missing DataSet, table or row as a query failure with message
                // M_5971.
                iRetVal = oTools.GetData(oTools.Native, ssSql, ref DsCnt, ref rsErr);

                if (iRetVal != 1) { goto Error; }

                if (DsCnt == null)                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_5971"), 700130, true);
                    goto Error;
                }
                if (DsCnt.Tables.Count == 0)                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_5971"), 700131, true);
                    goto Error;
                }
                if (DsCnt.Tables[0].Rows.Count == 0)                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_5971"), 700132, true);
                    goto Error;
                }
                // A count of 0 is an ordinary answer: the flag stays false and the method still
                // returns 1. Any count from 1 upward sets the flag true; a count of 2, for
                // example, reports the document as existing.
                if (System.Convert.ToInt32(DsCnt.Tables[0].Rows[0]["ICOUNT"].ToString()) == 0)
                {
                    rbIsExists = false;
                    iOut = 1;
                    goto Error;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                goto Error;
            }

            rbIsExists = true;
            iOut = 1;
        Error:
            ssSql = null;
            return iOut;
        }

        /// <summary>
        /// To check Document already exists or not
        /// </summary>
        /// <param name="vsDocumentNo">Document Number for Checking</param>
        /// <param name="vsSheetNo">Sheet Number of Document for Checking</param>
        /// <param name="riExists">1 if exists,0 if not exists</param>
        /// <param name="rsErr">Out Parameter to retrieve Error message</param>
        /// <returns> 1-- if sucessfully completes,-1 for failure</returns>

        public int IsDocumentExists(string vsDocumentNo, string vsSheetNo, ref int riExists, ref string rsErr)
        {
            int iRetVal = -1;
            int iOut = -1;
            string[] ssSql = new string[1];
            DataSet DsCnt = new DataSet();

            try
            {
                vsDocumentNo = oTools.CompileSQL(vsDocumentNo);
                vsSheetNo = oTools.CompileSQL(vsSheetNo);

                ssSql[0] = "*, Select Count(*) as iCOUNT From DOC_INFO Where DOC_NO =  N'" + vsDocumentNo + "' And SHEET_NO =  N'" + vsSheetNo + "'";
                // On any failure below, riExists keeps the caller's value and the method returns
                // -1.
                iRetVal = oTools.GetData(oTools.Native, ssSql, ref DsCnt, ref rsErr);
                if (iRetVal != 1) { goto Error; }
                if (DsCnt == null)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700133, true);
                    goto Error;
                }
                if (DsCnt.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700134, true);
                    goto Error;
                }
                if (DsCnt.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700135, true);
                    goto Error;
                }
                // riExists is 1 only for a count of exactly 1, so two matching rows give 0, the
                // same as none.
                if (System.Convert.ToInt32(DsCnt.Tables[0].Rows[0]["iCOUNT"].ToString()) == 1)
                {
                    riExists = 1;
                }
                else
                {
                    riExists = 0;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                goto Error;
            }
            iOut = 1;
        Error:
            return iOut;
        }

        /// <summary>
        /// Looks up a document by number alone among documents linked in WBS_OBJECTS with the
        /// document object type and LINK_TYPE 0. It returns the IDOC_ID and puts the TASK_ID into
        /// iTaskID. It returns 0 when nothing matches, leaving iTaskID unchanged, and -1 on
        /// failure.
        /// </summary>
        public int IsDocumentExists(string vsDocumentNo, ref int iTaskID, ref string rsErr)
        {
            int iRetVal = -1;
            string[] ssSql = new string[1];
            DataSet DsCnt = new DataSet();

            try
            {
                vsDocumentNo = oTools.CompileSQL(vsDocumentNo);
                ssSql[0] = "*, Select IDOC_ID, TASK_ID From DOC_INFO D " +
                    " INNER JOIN WBS_OBJECTS W ON W.OBJECT_ID = D.IDOC_ID " +
                    " AND W.OBJECT_TYPE = " + ((int)NucleusEnumerators.ObjectType.Document).ToString() +
                    " AND W.LINK_TYPE = 0" +
                    " Where DOC_NO =  N'" + vsDocumentNo + "'";
                // Both failure checks replace whatever GetData reported with message M_6095.
                iRetVal = oTools.GetData(oTools.Native, ssSql, ref DsCnt, ref rsErr);
                if (iRetVal != 1)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700133, true);
                    return -1;
                }
                if (DsCnt == null || DsCnt.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700133, true);
                    return -1;
                }
                if (DsCnt.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                // When several rows match, only the first row's TASK_ID and IDOC_ID are used.
                iTaskID = System.Convert.ToInt32(DsCnt.Tables[0].Rows[0]["TASK_ID"].ToString());
                return Convert.ToInt32(DsCnt.Tables[0].Rows[0]["IDOC_ID"].ToString());
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                return -1;
            }
        }

        /// <summary>
        /// To check whether the document and sheet combination exist or not.
        /// </summary>
        /// <param name="vsDocumentNo">document Number</param>
        /// <param name="vsSheetNo">sheet number</param>
        /// <param name="iTaskID">out parameter. Task id of the document if task exist for the entered document number and sheet number</param>
        /// <param name="rsErr">Out Parameter to retrieve Error message</param>
        /// <returns>Return IDocId if exist or 0 if not exist or -1 for failure</returns>
        public int IsDocumentExists(ref int iTaskID, string vsDocumentNo, string vsSheetNo, ref string rsErr)
        {
            int iRetVal = -1;
            string[] ssSql = new string[1];
            DataSet DsCnt = new DataSet();

            try
            {
                vsDocumentNo = oTools.CompileSQL(vsDocumentNo);
                ssSql[0] = "*, Select IDOC_ID, TASK_ID From DOC_INFO D " +
                    " INNER JOIN WBS_OBJECTS W ON W.OBJECT_ID = D.IDOC_ID " +
                    " AND W.OBJECT_TYPE = " + ((int)NucleusEnumerators.ObjectType.Document).ToString() +
                    " AND W.LINK_TYPE = 0" +
                    " Where DOC_NO =  N'" + vsDocumentNo + "'";
                // The sheet filter is added only when the sheet number has non-space text; "  "
                // leaves it out, so a match on any sheet of that number is accepted. A null sheet
                // number makes Trim throw, and the catch returns -1.
                if (vsSheetNo.Trim().Length > 0)
                {
                    ssSql[0] += " AND SHEET_NO= N'" + oTools.CompileSQL(vsSheetNo) + "'";
                }
                iRetVal = oTools.GetData(oTools.Native, ssSql, ref DsCnt, ref rsErr);
                if (iRetVal != 1)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700133, true);
                    return -1;
                }
                if (DsCnt == null || DsCnt.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6095"), 700133, true);
                    return -1;
                }
                if (DsCnt.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                // As in the other lookup, only the first matching row is used when several match.
                iTaskID = System.Convert.ToInt32(DsCnt.Tables[0].Rows[0]["TASK_ID"].ToString());
                return Convert.ToInt32(DsCnt.Tables[0].Rows[0]["IDOC_ID"].ToString());
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return -1;
            }
        }
        #endregion


        #region ShowListofReferencedDocuments -- Updated 09 may 2012 to show all selected documents

        /// <summary>
        /// To show all list of referenced documents
        /// </summary>
        /// <param name="oDsDocuments">pass the dataset of documents whose referenced list should be displayed</param>
        /// <param name="ErrorOnFailure">Out parameter</param>
        /// <returns>works without any error returns 1;Error returns -1</returns>
        public int ShowListofReferencedDocuments(DataSet oDsDocuments, ref string ErrorOnFailure)
        {
            try
            {
                // Check is pass documents are there ?
                if (oDsDocuments == null || oDsDocuments.Tables.Count == 0 || oDsDocuments.Tables[0].Rows.Count == 0 || !oDsDocuments.Tables[0].Columns.Contains("IDOC_ID"))
                {
                    throw new Exception(MsgManager.GetMessage("M_8120"));
                }
                frmListofReferencedDocuments oInstance = new frmListofReferencedDocuments(ref oTools, oDsDocuments);
                // Show opens the form without waiting, so 1 means the list was opened, not that
                // the user finished with it.
                oInstance.Show();
                return 1;
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                return (-1);
            }
        }




        #endregion

        #region CopySpector (To Copy Associated Document)

        /// <summary>
        /// To copy spector (associated document)
        /// </summary>
        /// <param name="DocID">Document Id for which we have to copy the associated document</param>
        /// <param name="RevisionNo"> Revision No</param>
        /// <param name="ErrorOnFailure">out parameter to Error Message </param>
        /// <returns>sucessfull execution 1</returns>
        public int CopySpector(int DocID, int RevisionNo, ref string ErrorOnFailure)
        {
            try
            {
                string[] sSqlVersion = new string[1];
                DataSet oDsData = new DataSet();
                int iCheckAll = 1;
                // CheckSpectorExistence's result, converted to an int, is passed to
                // Copy_Associated together with iCheckAll = 1. A result below 1 makes
                // ErrorOnFailure the thrown message, and the method returns -1.
                int iMasterDocVerNo = Convert.ToInt32(CheckSpectorExistence(DocID, RevisionNo));
                Utilities.DocumentTools ouTools = new Utilities.DocumentTools(ref oTools);
                if (ouTools.Copy_Associated(iMasterDocVerNo,iCheckAll, ref  ErrorOnFailure) < 1)
                    throw new Exception(ErrorOnFailure);
                return 1;
            }
            catch (Exception ex)
            {
                ErrorOnFailure = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                return (-1);
            }
        }

        #endregion

        #region ViewSpecter 02 sep

        /// <summary>
        /// To View the spector(Associated) document.
        /// </summary>
        /// <param name="DocID">Document ID for which it is called</param>
        /// <param name="RevisionNo">Revision No of the document</param>
        /// <param name="ErrorOnFailure">Out parameter</param>
        /// <returns>Executes without error returns1 else -1</returns>
        public int ViewSpecter(int DocID, int RevisionNo, ref string ErrorOnFailure)
        {
            // Opens the specter documents associated with one revision. With no rows it shows
            // M_4081. With exactly one row linked to the revision's version it opens that document
            // directly, with several it shows frmDocDetails in display mode 1, and with none
            // matching the version it shows M_9455. Errors are shown in a message box and return
            // -1. A missing ASSO_SPECTOR table, or a version query with no row, returns -1 without
            // any message.
            int iOut = -1;
            bool bIsLatest = false;
            string ErrParent = string.Empty;
            string Error = string.Empty;
            string sParentDoc = string.Empty;
            DataSet DsAsso = null;
            DocumentTools ouTools = null;
            Utilities.DocumentTools ouUTools = null;
            List<NucleusEnumerators.Document.DocumentProperties> DocProperties = new List<NucleusEnumerators.Document.DocumentProperties>();
            cDocument oudoc = new cDocument(ref oTools);
            string[] sSqlVersion = new string[1];
            DataSet oDsData = new DataSet();
            try
            {
                // Only the Associations property is requested; the code below looks for its
                // ASSO_SPECTOR table by name.
                DocProperties.Add(NucleusEnumerators.Document.DocumentProperties.Associations);

                if (oudoc.GetDocumentDetails(DocID, RevisionNo, DocProperties, ref DsAsso, ref Error) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(Error);
                }
                //Check is there is any associated document ?
                if (DsAsso != null && DsAsso.Tables.Count > 0 && DsAsso.Tables.Contains("ASSO_SPECTOR"))
                {
                    if (DsAsso.Tables["ASSO_SPECTOR"].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4081"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return (iOut = 1);
                    }

                    //To get latest version of old revision
                    sSqlVersion[0] = string.Format(@"*,SELECT IDOC_ID,INT_REV_NO,VERSION_NO FROM DOC_INFO WHERE IDOC_ID={0} AND INT_REV_NO={1}
                                UNION SELECT IDOC_ID,INT_REV_NO,VERSION_NO FROM DOC_INFO_REV WHERE IDOC_ID={0} AND INT_REV_NO={1}", DocID, RevisionNo);
                    // The UNION reads VERSION_NO for this revision from DOC_INFO or DOC_INFO_REV,
                    // whichever holds it; only the first row returned is used below.
                    if (oTools.GetData(oTools.Native, sSqlVersion, ref oDsData, ref ErrParent) < 1)
                        throw new Exception(ErrorOnFailure);
                        
                    if(oDsData!=null && oDsData.Tables.Count>0 && oDsData.Tables[0].Rows.Count>0)
                    {
                    // Keeps only specter links to this revision and version. For RevisionNo 2 and
                    // VERSION_NO 3 the filter is "LINK_OBJECT_INT_REV_NO=2 AND
                    // LINK_OBJECT_VER_NO=3".
                    DataRow[] Orows = DsAsso.Tables["ASSO_SPECTOR"].Select("LINK_OBJECT_INT_REV_NO=" + RevisionNo.ToString() + " AND LINK_OBJECT_VER_NO=" + oDsData.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    // Just to check the specter count, if count is one then directly open tab, otherwise goto tab dialog.
                    if (Orows.Length == 1)
                    {
                        int iViewID = -1;// as iView>0 paramater is passed for viewing, then save button issues are over.Hence we are passing to Out Parameter.
                        // If DOC_ID_ASSO is not a number, TryParse sets iViewID to 0, not the -1
                        // it started with.
                        Int32.TryParse(Orows[0]["DOC_ID_ASSO"].ToString(), out iViewID);
                        ErrParent = string.Empty;
                        ouTools = new DocumentTools(ref oTools);
                        // A negative result is raised only when it comes with a message; a
                        // negative result with an empty ErrParent still ends with iOut = 1.
                        if (ouTools.ViewAssociatedDocument(DocID, iViewID, (int)NucleusEnumerators.AssociatedDocumentType.Specter, false, ref ErrParent) < 0 && ErrParent.Length > 0)
                            throw new Exception(ErrParent);
                        iOut = 1;
                    }
                    else if (Orows.Length > 1)
                    {
                        // we need to show windows form.
                        using (frmDocDetails ofrmDoc = new frmDocDetails(ref oTools, DocID, RevisionNo))
                        {
                            ofrmDoc.AssociatedDisplayMode = 1;
                            ofrmDoc.EnableAssoicatedDisplayMode = true;
                            ofrmDoc.CallForTaskUI = false;
                            ouUTools = new Utilities.DocumentTools(ref oTools);
                            // The form is told whether this revision is the latest through
                            // iCalledForOldRev; as above, a failure from IsLatest is raised only
                            // when it carries a message.
                            if (ouUTools.IsLatest(DocID, RevisionNo, ref bIsLatest, ref ErrParent) < 0 && ErrParent.Length > 0)
                                throw new Exception(ErrParent);
                            ofrmDoc.iCalledForOldRev = !(bIsLatest);
                            ofrmDoc.ShowDialog();
                            ofrmDoc.Dispose();
                            iOut = 1;
                        }
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_9455"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return (iOut = 1);
                    }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every error ends here: the user sees it in a message box and the method returns
                // -1.
                iOut = -1;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ViewSpector", "Document.DocumentTools", "Document");
                }
                catch
                { }
            }
            finally
            {
                // The references are cleared on every exit, including the early returns inside the
                // try.
                ouTools = null;
                DsAsso = null;
                DocProperties = null;
                ouUTools = null;
                oudoc = null;
            }
            return iOut;

        }

        #endregion

        #region  View Comments
        /// <summary>
        /// To View the comment (Associated) documents.
        /// </summary>
        /// <param name="DocID">Document ID for which it is called</param>
        /// <param name="RevisionNo">Revision No of the document</param>
        /// <param name="ErrorOnFailure">Out parameter</param>
        /// <returns>Executes without error returns1 else -1</returns>
        public int ViewComments(int DocID, int RevisionNo, ref string ErrorOnFailure)
        {
            // Same flow as ViewSpecter for the ASSO_COMMENTS table, but without the revision and
            // version filter, so every comment row counts. One row opens directly, and several
            // open frmDocDetails in display mode 3. No rows shows M_17442, and a missing table
            // returns -1 without a message.
            int iOut = -1;
            bool bIsLatest = false;
            string ErrParent = string.Empty;
            string Error = string.Empty;
            string sParentDoc = string.Empty;
            DataSet DsAsso = null;
            DocumentTools ouTools = null;
            Utilities.DocumentTools ouUTools = null;
            List<NucleusEnumerators.Document.DocumentProperties> DocProperties = new List<NucleusEnumerators.Document.DocumentProperties>();
            cDocument oudoc = new cDocument(ref oTools);
            try
            {
                DocProperties.Add(NucleusEnumerators.Document.DocumentProperties.Associations);

                if (oudoc.GetDocumentDetails(DocID, RevisionNo, DocProperties, ref DsAsso, ref Error) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(Error);
                }
                //Check is there is any associated document ?
                if (DsAsso != null && DsAsso.Tables.Count > 0 && DsAsso.Tables.Contains("ASSO_COMMENTS"))
                {
                    if (DsAsso.Tables["ASSO_COMMENTS"].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_17442"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return (iOut = 1);
                    }

                    if (DsAsso.Tables["ASSO_COMMENTS"].Rows.Count == 1)
                    {
                        int iViewID = -1;// as iView>0 paramater is passed for viewing, then save button issues are over.Hence we are passing to Out Parameter.
                        // A non-numeric DOC_ID_ASSO leaves iViewID at 0 after TryParse.
                        Int32.TryParse(DsAsso.Tables["ASSO_COMMENTS"].Rows[0]["DOC_ID_ASSO"].ToString(), out iViewID);
                        ErrParent = string.Empty;
                        ouTools = new DocumentTools(ref oTools);
                        // As in ViewSpecter, a negative result is raised only when ErrParent has
                        // text; otherwise iOut becomes 1.
                        if (ouTools.ViewAssociatedDocument(DocID, iViewID, (int)NucleusEnumerators.AssociatedDocumentType.Comment, false, ref ErrParent) < 0 && ErrParent.Length > 0)
                            throw new Exception(ErrParent);
                        iOut = 1;
                    }
                    else if (DsAsso.Tables["ASSO_COMMENTS"].Rows.Count > 1)
                    {
                        // we need to show windows form.
                        using (frmDocDetails ofrmDoc = new frmDocDetails(ref oTools, DocID, RevisionNo))
                        {
                            // Display mode 3 is used here where ViewSpecter uses 1; the other form
                            // settings match.
                            ofrmDoc.AssociatedDisplayMode = 3;
                            ofrmDoc.EnableAssoicatedDisplayMode = true;
                            ofrmDoc.CallForTaskUI = false;
                            ouUTools = new Utilities.DocumentTools(ref oTools);
                            if (ouUTools.IsLatest(DocID, RevisionNo, ref bIsLatest, ref ErrParent) < 0 && ErrParent.Length > 0)
                                throw new Exception(ErrParent);
                            ofrmDoc.iCalledForOldRev = !(bIsLatest);
                            ofrmDoc.ShowDialog();
                            ofrmDoc.Dispose();
                            iOut = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user in a message box and logged, and the method returns
                // -1.
                iOut = -1;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ViewSpector", "Document.DocumentTools", "Document");
                }
                catch
                { }
            }
            finally
            {
                ouTools = null;
                DsAsso = null;
                DocProperties = null;
                ouUTools = null;
                oudoc = null;
            }
            return iOut;

        }

        #endregion
    }
}
