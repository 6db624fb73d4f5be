/*
 * Releases a comma-separated list of documents and runs the follow-up work for those the gateway
 * reports as released. ReleaseDocuments normalizes the id list with TryNormalizeIdList and lets a
 * part-release helper stop the run. It then builds a release template and asks the user to confirm
 * before sending one INPUT_MAIN row per template row to the gateway's ReleaseDocs. Depending on
 * the gateway result it shows per-document messages, mails or lets the user pick recipients,
 * queues PDFs, releases linked parts and updates related tasks. SaveViewsforAddandUpdate replaces
 * a user's cached view row with a delete and an insert. Both methods use the class's oTools
 * instance for queries, messages and logging, and return 1 or -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Forms;

using Utilities;
using Shared;
using WBizLogics;
using WMsg;

namespace Document
{
    public partial class DocumentTools:IDisposable
    {
        /// <summary>
        /// This method is used for releasing the documents
        /// which will call the GetDocReleaseTemplate method of cDocument class of WBizLogics.
        /// </summary>
        /// <param name="sDocIds">Document Ids</param>
        /// <param name="rsErr">Error or status message</param>
        /// <returns>
        /// 1 -> Released successfully.
        /// -1 -> Error when releasing.
        /// </returns>
        public int ReleaseDocuments(string sDocIds,ref string rsErr,bool bDisplayNewMessage=false)
        {
            // Receives the release template by ref; only its first table is read, and each of its
            // rows carries an IDOC_ID.
            DataSet dstemp = new DataSet();
            DataSet dslev_rec = new DataSet();
            DataSet dsPartData = new DataSet();
            // Starts true and is passed by ref to ShowMessageOnPartRelease; the part release step
            // near the end runs only while it is still true.
            bool bIsPartInDocCancelled = true;
            // Starts at -1 and is overwritten by each query and helper result, so on paths that
            // never set it explicitly the method returns whatever the last call left here.
            int iRet = -1;
            // A single-element array reused for every query below; each GetData call reads only
            // sSql[0], so each assignment replaces the previous statement.
            string[] sSql = new string[1];
            string sBomCheckMailAddress = string.Empty;
            string sError = string.Empty;
            try
            {
                #region "validate if assemblies are released"

                string sNormalizedDocIds;
                // A null, blank or non-numeric list stops here with -1 before any query runs. For
                // example, "12,x" fails on "x".
                if (!TryNormalizeIdList(sDocIds, out sNormalizedDocIds))
                {
                    rsErr = "Invalid document id list.";
                    return -1;
                }
                // From here on sDocIds holds only invariant-culture integers joined by commas, for
                // example " 12 , 007" becomes "12,7". The IN lists below are built from this
                // string.
                sDocIds = sNormalizedDocIds;

                // Finds the parts linked to these documents with LINK_TYPE 0. Only whether rows
                // came back is tested below; the GetData return in iRet is not checked.
                sSql[0] = "*,SELECT PART_ID FROM PART_DOCUMENTS WHERE  IDOC_ID IN (" + sDocIds + " ) and LINK_TYPE = 0";

                iRet = oTools.GetData(oTools.Native, sSql, ref dsPartData, ref rsErr);

                if (dsPartData != null && dsPartData.Tables.Count > 0 && dsPartData.Tables[0].Rows.Count > 0)
                {
                    // This helper comes from the Utilities namespace. It is a different type from
                    // this partial class, even though the names match.
                    Utilities.DocumentTools odocTool = new
                        Utilities.DocumentTools(ref oTools);

                    // A -1 from the helper aborts the whole release. The helper may also change
                    // bIsPartInDocCancelled through the ref, which gates the part release step
                    // later.
                    iRet = odocTool.ShowMessageOnPartRelease(dsPartData, ref bIsPartInDocCancelled, ref rsErr);
                    if (iRet == -1) return iRet;
                }
                #endregion
                cDocument oDocRelease = new cDocument();
                // If no release template can be built, the method returns -1.
                if (oDocRelease.GetDocReleaseTemplate(sDocIds, ref dstemp, ref rsErr) != CEnum.ReturnCodes.Success) //CEnum.ReturnCodes success's value id 1
                {
                    return -1;
                }
                else
                {
                    if (true)
                    {
                        bool bIsSendMail = false;
                        DataSet dsReturnConfigInfo = new DataSet();
                        // Merge copies the template's first table into a fresh DataSet, so
                        // dsReturnConfigInfo.Tables[0] holds the template rows. If it has no rows,
                        // nothing below runs and the method returns the iRet left by the part
                        // query.
                        dsReturnConfigInfo.Merge(dstemp.Tables[0]);

                        if (dsReturnConfigInfo != null && dsReturnConfigInfo.Tables.Count > 0 && dsReturnConfigInfo.Tables[0].Rows.Count > 0)
                        {

                            // This is a Yes/No question. Answering No skips the gateway release,
                            // mailing, part release and task updates, and the method returns the
                            // iRet left from the earlier steps.
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_9589"), oTools.ApplicationName
                                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                bIsSendMail = true;

                            if (bIsSendMail)
                            {

                                int iRetVal = -1;
                                string sErrDesc = string.Empty;
                                string notCreated = string.Empty;
                                DataSet dsInput = new DataSet();
                                DataSet dsRetVal = new DataSet();
                                Nucleus_GateWay.cDocument oCDoc = new Nucleus_GateWay.cDocument(ref oTools);
                                // Starts at Failure so that the result is treated as a failure
                                // until ReleaseDocs sets it.
                                Shared.NucleusEnumerators.ReturnCode_Nucleus eCategory = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;


                                // The empty input schema for ReleaseDocs comes from the gateway.
                                // If it cannot be fetched, the exception ends up in the outer
                                // catch and the method returns -1.
                                if (oCDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.ReleaseDocs, ref dsInput, ref sErrDesc) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw new Exception(sErrDesc);
                                }

                                DataRow dr = null;
                                // Adds one INPUT_MAIN row per template row with a 1-based
                                // PROCESS_ID. For example, three template rows give PROCESS_ID
                                // values 1, 2 and 3, each paired with that row's IDOC_ID.
                                for (int iCounter = 0; iCounter < dsReturnConfigInfo.Tables[0].Rows.Count; iCounter++)
                                {
                                    dr = dsInput.Tables["INPUT_MAIN"].NewRow();
                                    dr["PROCESS_ID"] = iCounter + 1;
                                    dr["IDOC_ID"] = dsReturnConfigInfo.Tables[0].Rows[iCounter]["IDOC_ID"];
                                    dsInput.Tables["INPUT_MAIN"].Rows.Add(dr);
                                    dsInput.AcceptChanges();
                                }
                                // ReleaseDocs rewrites dsInput by ref. Afterwards the INPUT_MAIN
                                // rows whose _PROCESS_STATUS_ is 1 are treated as released below,
                                // and Tables[1], when present, holds per-document result rows.
                                eCategory = oCDoc.ReleaseDocs(ref dsInput, ref sErrDesc);
                                // This first branch handles a Success result that still came back
                                // with result rows. It shows those rows and then goes on to the
                                // same mail and PDF steps as a clean success.
                                if (eCategory == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success && dsInput != null && dsInput.Tables.Count > 1 && dsInput.Tables[1].Rows.Count > 0)
                                {
                                    Nucleus_GateWay.cUtilities oCutilities = new Nucleus_GateWay.cUtilities(ref oTools);
                                    dsRetVal = new DataSet();
                                    // Copies the result rows into their own DataSet because
                                    // CreateErrorTable rewrites it by ref into the table that the
                                    // help window shows.
                                    dsRetVal.Merge(dsInput.Tables[1]);

                                    notCreated = "Release operation failed for the following documents";

                                    iRet = oCutilities.CreateErrorTable(ref dsRetVal, ref sError);

                                    // The method returns only when CreateErrorTable gives -1
                                    // together with a message. A -1 with an empty message falls
                                    // through and the release continues.
                                    if (iRet == -1 && sError.Length > 0)
                                    {
                                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return iRet;
                                    }
                                    if (dsRetVal != null && dsRetVal.Tables.Count > 0 && dsRetVal.Tables[0].Rows.Count > 0)
                                    {
                                        oCutilities.ShowHelpWindow(dsRetVal, notCreated, 0, ref iRetVal);
                                    }

                                    
                                    Utilities.DocumentTools odoctools = new Utilities.DocumentTools(ref oTools);

                                    DataRow[] drdoc = null;
                                    string sReleasedDocIds = string.Empty;
                                    // Collects the rows that the gateway marked as released. The
                                    // mail, PDF and part steps work only from these rows.
                                    drdoc = dsInput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_=1");
                                    DataSet dsDocReleaseSettings = new DataSet();
                                    int iSelValue = 0;
                                    // Reads the current user's DOC_RELEASE_MAIL setting, with NULL
                                    // read as 0. iSelValue stays 0 when no row comes back or the
                                    // value does not parse, so the mail steps run by default.
                                    sSql[0] = "*,SELECT ISNULL(DOC_RELEASE_MAIL,0)DOC_RELEASE_MAIL FROM MESSAGE_SETTING WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                                    iRet = oTools.GetData(oTools.Native, sSql, ref dsDocReleaseSettings, ref rsErr);
                                    if (dsDocReleaseSettings != null && dsDocReleaseSettings.Tables.Count > 0 && dsDocReleaseSettings.Tables[0].Rows.Count > 0)
                                        int.TryParse(dsDocReleaseSettings.Tables[0].Rows[0]["DOC_RELEASE_MAIL"].ToString(), out iSelValue);
                                    if (iSelValue == 0)
                                    {
                                        if (drdoc != null && drdoc.Length != 0)
                                        {
                                            foreach (DataRow dritem in drdoc)
                                            {
                                                // A single released document is mailed directly.
                                                // With two or more, the loop only builds the id
                                                // list, and the user picks recipients in the dialog
                                                // below instead.
                                                if (drdoc.Length == 1)
                                                {
                                                    iRet = odoctools.SendMailForDocumentModification(oTools.ConvertToInt(dritem["IDOC_ID"].ToString()), Utilities.DocumentTools.DocumentModificationType.DocumentRelease, true, ref sError);

                                                }
                                                // Builds the released id list in row order. For
                                                // example, rows for documents 12 and 7 give "12,7".
                                                if (sReleasedDocIds != "")
                                                    sReleasedDocIds = sReleasedDocIds + "," + dritem["IDOC_ID"].ToString();
                                                else
                                                    sReleasedDocIds = dritem["IDOC_ID"].ToString();

                                            }

                                        }
                                        if (drdoc != null && drdoc.Length > 1)
                                        {
                                            DataSet dssel = new DataSet();
                                            if (sReleasedDocIds.Length > 0)
                                                sSql[0] = "*,SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,SHEET_NO,OM.ORDER_NO,OM.ORDER_DESCRIPTION,USER_REV_NO_VALUE FROM DOC_INFO DI LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID = OM.ORDER_ID WHERE IDOC_ID IN(" + sReleasedDocIds + ")";
                                            // A failed lookup only shows the M_1383 information
                                            // message; the dialog still opens, possibly with an
                                            // empty dssel.
                                            iRet = oTools.GetData(oTools.Native, sSql, ref dssel, ref sError);
                                            if (iRet != 1)
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            if (dssel != null && dssel.Tables.Count > 0 && dssel.Tables[0].Rows.Count > 0) //add visible fields in the DataTable to be shown in the Send Update List
                                            {
                                                // Adds the SL_NO and ICON columns only when they are
                                                // missing, then numbers SL_NO from 1 in row order.
                                                // For example, three rows get 1, 2 and 3.
                                                if (!dssel.Tables[0].Columns.Contains("SL_NO"))
                                                    dssel.Tables[0].Columns.Add("SL_NO", typeof(int));
                                                if (!dssel.Tables[0].Columns.Contains("ICON"))
                                                    dssel.Tables[0].Columns.Add("ICON", typeof(String));
                                                for (int iCounter = 0; iCounter < dssel.Tables[0].Rows.Count; iCounter++)
                                                {
                                                    dssel.Tables[0].Rows[iCounter]["SL_NO"] = iCounter + 1;
                                                }
                                            }
                                            // Starts with no rows; it is passed by ref with these
                                            // columns to the recipient dialog together with dssel.
                                            DataSet ofUserSelMail = new DataSet();
                                            string sAckMailId = string.Empty;
                                            string sUserMail = string.Empty;
                                            ofUserSelMail.Tables.Add();
                                            ofUserSelMail.Tables[0].Columns.Add("IDOC_ID");
                                            ofUserSelMail.Tables[0].Columns.Add("LOGIN_NAME");
                                            ofUserSelMail.Tables[0].Columns.Add("_W_SEARCH_RESULT_ID");
                                            ofUserSelMail.Tables[0].Columns.Add("_W_SEARCH_RESULT_SEL", typeof(int));
                                            ofUserSelMail.Tables[0].Columns.Add("ACTION");
                                            ofUserSelMail.Tables[0].Columns.Add("IS_MANDATORY", typeof(int));
                                            ofUserSelMail.Tables[0].Columns.Add("USER_NAME");
                                            ofUserSelMail.Tables[0].Columns.Add("EXT_MAIL_ID");
                                            ofUserSelMail.Tables[0].Columns.Add("SUBJECT");
                                            ofUserSelMail.Tables[0].Columns.Add("MESSAGE");
                                            Utilities.frmSelectUsersAdvanced fosu = new Utilities.frmSelectUsersAdvanced(ref oTools, ref ofUserSelMail, sUserMail, sAckMailId, ref dssel, Shared.NucleusEnumerators.Nucleus_Objects.DOC, "Released");
                                            fosu.IForDocUpdationMail = 1;
                                            fosu.BShowMailConfigure = true;
                                            fosu.SObjectType = "DOC";
                                            // Shown modally. Its result is not read, and the PDF
                                            // step below runs whatever the user chose.
                                            fosu.ShowDialog();
                                        }
                                    }
                                    // The PDF queue request and the M_5630 message are only set
                                    // when at least one document was released. Otherwise iRet
                                    // keeps whatever CreateErrorTable or the last query left in it.
                                    // The part release and related-task updates below follow, as
                                    // for a full success.
                                    if (sReleasedDocIds != "")
                                    {
                                        odoctools.CreatePDFQueueRequest(sReleasedDocIds);
                                        odoctools = null;
                                        iRet = 1;
                                        rsErr = WMsg.MsgManager.GetMessage("M_5630");
                                    }
                                }
                                else if (eCategory == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    // This branch handles Success with no result rows. The mail
                                    // and PDF steps match the branch above, but iRet is set to 1
                                    // and the status message is set even when no row has
                                    // _PROCESS_STATUS_ 1.
                                    Utilities.DocumentTools odoctools = new Utilities.DocumentTools(ref oTools);

                                    DataRow[] drdoc = null;
                                    string sReleasedDocIds = string.Empty;
                                    drdoc = dsInput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_=1");
                                    DataSet dsDocReleaseSettings = new DataSet();
                                    int iSelValue = 0;
                                    sSql[0] = "*,SELECT ISNULL(DOC_RELEASE_MAIL,0)DOC_RELEASE_MAIL FROM MESSAGE_SETTING WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                                    iRet = oTools.GetData(oTools.Native, sSql, ref dsDocReleaseSettings, ref rsErr);
                                    if (dsDocReleaseSettings != null && dsDocReleaseSettings.Tables.Count > 0 && dsDocReleaseSettings.Tables[0].Rows.Count > 0)
                                        int.TryParse(dsDocReleaseSettings.Tables[0].Rows[0]["DOC_RELEASE_MAIL"].ToString(), out iSelValue);
                                    if (iSelValue == 0)
                                    {
                                        if (drdoc != null && drdoc.Length != 0)
                                        {
                                            foreach (DataRow dritem in drdoc)
                                            {
                                                if (drdoc.Length == 1)
                                                {
                                                    iRet = odoctools.SendMailForDocumentModification(oTools.ConvertToInt(dritem["IDOC_ID"].ToString()), Utilities.DocumentTools.DocumentModificationType.DocumentRelease, true, ref sError);

                                                }
                                                if (sReleasedDocIds != "")
                                                    sReleasedDocIds = sReleasedDocIds + "," + dritem["IDOC_ID"].ToString();
                                                else
                                                    sReleasedDocIds = dritem["IDOC_ID"].ToString();

                                            }

                                        }
                                        if (drdoc != null && drdoc.Length > 1)
                                        {
                                            DataSet dssel = new DataSet();
                                            if (sReleasedDocIds.Length > 0)
                                                sSql[0] = "*,SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,SHEET_NO,OM.ORDER_NO,OM.ORDER_DESCRIPTION,USER_REV_NO_VALUE FROM DOC_INFO DI LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID = OM.ORDER_ID WHERE IDOC_ID IN(" + sReleasedDocIds + ")";
                                            iRet = oTools.GetData(oTools.Native, sSql, ref dssel, ref sError);
                                            if (iRet != 1)
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            if (dssel != null && dssel.Tables.Count > 0 && dssel.Tables[0].Rows.Count > 0) //add visible fields in the DataTable to be shown in the Send Update List
                                            {
                                                if (!dssel.Tables[0].Columns.Contains("SL_NO"))
                                                    dssel.Tables[0].Columns.Add("SL_NO", typeof(int));
                                                if (!dssel.Tables[0].Columns.Contains("ICON"))
                                                    dssel.Tables[0].Columns.Add("ICON", typeof(String));
                                                for (int iCounter = 0; iCounter < dssel.Tables[0].Rows.Count; iCounter++)
                                                {
                                                    dssel.Tables[0].Rows[iCounter]["SL_NO"] = iCounter + 1;
                                                }
                                            }
                                            DataSet ofUserSelMail = new DataSet();
                                            string sAckMailId = string.Empty;
                                            string sUserMail = string.Empty;
                                            ofUserSelMail.Tables.Add();
                                            ofUserSelMail.Tables[0].Columns.Add("IDOC_ID");
                                            ofUserSelMail.Tables[0].Columns.Add("LOGIN_NAME");
                                            ofUserSelMail.Tables[0].Columns.Add("_W_SEARCH_RESULT_ID");
                                            ofUserSelMail.Tables[0].Columns.Add("_W_SEARCH_RESULT_SEL", typeof(int));
                                            ofUserSelMail.Tables[0].Columns.Add("ACTION");
                                            ofUserSelMail.Tables[0].Columns.Add("IS_MANDATORY", typeof(int));
                                            ofUserSelMail.Tables[0].Columns.Add("USER_NAME");
                                            ofUserSelMail.Tables[0].Columns.Add("EXT_MAIL_ID");
                                            ofUserSelMail.Tables[0].Columns.Add("SUBJECT");
                                            ofUserSelMail.Tables[0].Columns.Add("MESSAGE");
                                            Utilities.frmSelectUsersAdvanced fosu = new Utilities.frmSelectUsersAdvanced(ref oTools, ref ofUserSelMail, sUserMail, sAckMailId, ref dssel, Shared.NucleusEnumerators.Nucleus_Objects.DOC, "Released");
                                            fosu.IForDocUpdationMail = 1;
                                            fosu.BShowMailConfigure = true;
                                            fosu.SObjectType = "DOC";
                                            fosu.ShowDialog();
                                        }
                                    }
                                    if (sReleasedDocIds != "")
                                    {
                                        odoctools.CreatePDFQueueRequest(sReleasedDocIds);
                                        odoctools = null;
                                    }
                                    // Set to 1 whether or not any document was released.
                                    // bDisplayNewMessage only chooses which message, M_9590 or
                                    // M_5630, goes back in rsErr.
                                    iRet = 1;
                                    if (bDisplayNewMessage)
                                        rsErr = WMsg.MsgManager.GetMessage("M_9590");
                                    else
                                        rsErr = WMsg.MsgManager.GetMessage("M_5630");
                                }
                                else
                                {
                                    // Handles the remaining gateway results. Each matched case
                                    // shows its message and returns at once, so no mail, PDF, part
                                    // release or task update happens for it.
                                    Nucleus_GateWay.cUtilities oCutilities = new Nucleus_GateWay.cUtilities(ref oTools);

                                    // This test needs more than one result row, while the other
                                    // branches need only one. A Failure with a single row
                                    // therefore goes on to the sErrDesc test below instead.
                                    if (eCategory == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure && dsInput != null
                                        && dsInput.Tables.Count > 1 && dsInput.Tables[1].Rows.Count > 1)
                                    {
                                        dsRetVal = new DataSet();
                                        dsRetVal.Merge(dsInput.Tables[1]);

                                        notCreated = "Release operation failed for the following documents";

                                        iRet = oCutilities.CreateErrorTable(ref dsRetVal, ref sError);

                                        if (iRet == -1 && sError.Length > 0)
                                        {
                                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return iRet;
                                        }
                                        if (dsRetVal != null && dsRetVal.Tables.Count > 0 && dsRetVal.Tables[0].Rows.Count > 0)
                                        {
                                            oCutilities.ShowHelpWindow(dsRetVal, notCreated, 0, ref iRetVal);
                                        }
                                        // Returns CreateErrorTable's result after the rows have
                                        // been shown.
                                        return iRet;
                                    }
                                    else if (eCategory == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success_FailuresExist && dsInput != null
                                        && dsInput.Tables.Count > 1 && dsInput.Tables[1].Rows.Count > 0)
                                    {
                                        dsRetVal = new DataSet();
                                        dsRetVal.Merge(dsInput.Tables[1]);

                                        // Partial success. The status rows are shown and the
                                        // method returns CreateErrorTable's result, so documents
                                        // released in this case get no mail, PDF request or part
                                        // release here.
                                        notCreated = "Release operation status for the following documents.";

                                        iRet = oCutilities.CreateErrorTable(ref dsRetVal, ref sError);

                                        if (iRet == -1 && sError.Length > 0)
                                        {
                                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return iRet;
                                        }
                                        if (dsRetVal != null && dsRetVal.Tables.Count > 0 && dsRetVal.Tables[0].Rows.Count > 0)
                                        {
                                            oCutilities.ShowHelpWindow(dsRetVal, notCreated, 0, ref iRetVal);
                                        }
                                        return iRet;
                                    }
                                    else if (eCategory == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure && sErrDesc.Length > 0)
                                    {
                                        // Shows the gateway's own message as a warning and returns
                                        // iRet, which at this point still holds the value from the
                                        // earlier steps.
                                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                        return iRet;
                                    }
                                }

                                try
                                {
                                    // Parts are released only when IntegratePart is 1, the part
                                    // helper left the flag true, and iRet is 1. The single &
                                    // evaluates both operands but gives the same result as &&.
                                    if (oTools.IntegratePart == 1 & bIsPartInDocCancelled && iRet == 1)
                                    {
                                        CEnum.ReturnCodes eRetCode = CEnum.ReturnCodes.Failure;
                                        PartTools opartTool = new PartTools(ref oTools);
                                        string sErr = string.Empty;
                                        // Each released row's IDOC_ID is passed, so the parts of
                                        // every released document are released.
                                        foreach (DataRow drPartDoc in dsInput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_=1"))
                                        {
                                            sErr = string.Empty;
                                            // Convert.ToInt32 throws on a non-numeric id. The
                                            // catch below logs that and carries on to the task
                                            // updates.
                                            eRetCode = opartTool.ReleasePartOnDocRelease(Convert.ToInt32(drPartDoc["IDOC_ID"].ToString()), ref sErr);

                                            // A failure whose message contains "assembly driven"
                                            // is tolerated and its text is appended. Any other
                                            // failure replaces rsErr and returns -1, which also
                                            // skips the task updates.
                                            if (eRetCode == CEnum.ReturnCodes.Failure && !sErr.Contains("assembly driven"))
                                            {
                                                rsErr = sErr;
                                                return iRet = -1;
                                            }

                                            // Part messages are appended after the status message
                                            // already in rsErr. For example, the M_5630 text is
                                            // followed by each part's message in turn.
                                            rsErr = rsErr + sErr;
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // A failure while logging is swallowed so that the original
                                    // exception does not escape and stop the task updates.
                                    try
                                    {
                                        oTools.ErrorLog(exp.ToString(), exp.Message, "", "cWorkFlows", "Workflow");
                                    }
                                    catch
                                    {
                                    }
                                }
                                finally
                                {
                                }

                                // Updates related task details for every template row, including
                                // documents the gateway did not release. sError is overwritten by
                                // each call and not read afterwards.
                                Nucleus_GateWay.cWorkBreakdownStructure objWBS = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                                foreach (DataRow drConfig in dsReturnConfigInfo.Tables[0].Rows)
                                {
                                    // int.Parse throws on an IDOC_ID that is not numeric. The
                                    // outer catch then turns the whole call into -1 with that
                                    // message.
                                    objWBS.UpdateRelatedTaskDetails(int.Parse(drConfig["IDOC_ID"].ToString()), NucleusEnumerators.Nucleus_Objects.DOC, ref sError);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception not caught inside, including a failed schema fetch, ends here as
                // -1 with the exception message in rsErr.
                iRet = -1;
                rsErr = exp.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Parses a comma-separated id list into a canonical form and returns false unless it
        /// yields at least one valid integer. Empty entries are dropped; for example "1,,2" gives
        /// "1,2". An entry of only spaces trims to "" and fails, so "1, ,2" gives false.
        /// NumberStyles.Integer accepts a sign and surrounding whitespace, and re-formatting
        /// removes leading zeros and the plus sign, so "+007" becomes "7". A value outside the long
        /// range fails to parse.
        /// </summary>
        private static bool TryNormalizeIdList(string sIds, out string sNormalized)
        {
            sNormalized = string.Empty;
            if (string.IsNullOrWhiteSpace(sIds))
                return false;
            List<string> lstIds = new List<string>();
            foreach (string sPart in sIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                long lId;
                if (!long.TryParse(sPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lId))
                    return false;
                lstIds.Add(lId.ToString(CultureInfo.InvariantCulture));
            }
            // Reached with an empty list when the input holds only commas, for example ",".
            if (lstIds.Count == 0)
                return false;
            sNormalized = string.Join(",", lstIds);
            return true;
        }

        /// <summary>
        /// Replaces the cached view for a key, customize flag and login by running a delete and
        /// then an insert together. It returns 1 when both statements run or when nothing needs to
        /// be written, and -1 otherwise.
        /// </summary>
        public int SaveViewsforAddandUpdate(int iGenoKey, int iCustomObject, int iPersonalize, int iViewID, string sLoginName, ref string sErr)
        {
            int iResult = -1;
            string[] arrSql = new string[2];
            string[] arrRetVal = new string[2];
            try
            {
                // When the key or the view id is not positive, nothing is written and the method
                // still returns 1.
                if (iGenoKey > 0 && iViewID > 0)
                {
                    // The delete matches on the session's oTools.LoginName, while the insert
                    // stores the sLoginName argument. The old row is replaced only when the two
                    // names are the same.
                    arrSql[0] = "DELETE FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY=" + iGenoKey.ToString() + "AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'" + "AND CUSTOMIZE_OBJECT=" + iCustomObject.ToString();

                    arrSql[1] = "INSERT INTO OBJECT_VIEWS_CACHE" +
                                "(GENO_KEY,VIEW_ID,IS_PERSONALIZE,CUSTOMIZE_OBJECT,LOGIN_NAME)" +
                                "VALUES" +
                                "(" + iGenoKey.ToString() + "," + iViewID.ToString() + "," + iPersonalize.ToString() + "," + iCustomObject.ToString() + ", N'" + oTools.CompileSQL(sLoginName) + "')";

                    // Both statements are sent in one ExecuteSQL call. Any result other than 1 is
                    // reported as -1, with the details left in sErr.
                    iResult = oTools.ExecuteSQL(oTools.Native, arrSql, ref arrRetVal, ref sErr);
                    if (iResult != 1)
                    {
                        return (-1);
                    }
                }
                return 1;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SaveViewsforAddandUpdate ", "DocumentTools", " Document");
                }
                catch
                { }
                // The exception is logged and -1 is returned. sErr is not set on this path.
                return -1;
            }
            finally
            {
                arrSql = null;
                arrRetVal = null;
            }
        }
    }
}
