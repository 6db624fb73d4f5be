/*
 * Document operations for a Windows Forms client, built on the shared oTools helper, the iDocId
 * field and the cDocument gateway. Replace copies the caller's first INPUT_MAIN row into a schema
 * row and runs the check-out prerequisites before calling docIns.Replace; on success it cleans up
 * local files, sends a new-revision mail and validates the document for the next stage, and on
 * failure it shows the gateway's error table or message. Show and SpectorOpenWith first confirm
 * that the document exists, then open a details form or copy a file to a temp folder and open it.
 * BulkDocValidate summarises a bulk-add table and lets the user filter it, while the folder
 * methods delegate to Utilities.DocumentTools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        //bug 56449  - Reviewer comments did not appear in email for document replacement.
        public int Replace(System.Data.DataSet oDsReplaceDetails, ref string sErr)
        {
            // Stays -1 unless the gateway replace succeeds; on success it is first set to 1 and
            // then overwritten by the next-stage validation result, so every failure branch
            // returns -1 or a CreateErrorTable result.
            int iRetval = -1;
            try
            {
                int iMsgID = -1;
                int iFileID = -1;
                int iSeries = -1;
                int iInternalSeries = -1;
                
                string sRev = string.Empty;
                string sMsg = string.Empty;
                string internalSeries = string.Empty;
                string sNucleusErr = string.Empty;
                System.Data.DataSet dsValidateFailure = new System.Data.DataSet();
                // Filled with the Replace schema by GetSchema_Document, then carries the request
                // row into docIns.Replace and comes back holding the results (Tables[0]) and, on
                // failure, an error table (Tables[1]).
                System.Data.DataSet dsMsgError = new System.Data.DataSet();

                System.Data.DataRow drow = null;
                Nucleus_GateWay.cDocument docIns = new Nucleus_GateWay.cDocument(ref oTools);

                Shared.NucleusEnumerators.ReturnCode_Nucleus iRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                // The schema has to load before a row can be created; a failure throws, and the
                // catch at the end turns that into -1 with the gateway message in sErr.
                iRetCode = docIns.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.Replace, ref dsMsgError, ref sNucleusErr);
                if (iRetCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sNucleusErr);
                }


                // The row comes from the schema table, so column names match what the gateway
                // expects; only row 0 of the caller's INPUT_MAIN is read, so an empty caller table
                // throws IndexOutOfRangeException and ends in the catch with -1.
                drow = dsMsgError.Tables["INPUT_MAIN"].NewRow();

                // Only a single row is sent, so the process id is fixed at 1.
                drow["PROCESS_ID"] = 1;
                drow["TEMP_FILE_URL"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["TEMP_FILE_URL"];

                drow["ORIGINAL_F_NAME"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["ORIGINAL_F_NAME"];
                drow["FILE_TYPE"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["FILE_TYPE"];
                drow["COMMENTS"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["COMMENTS"];
                drow["FILE_LAST_MODIFIED_ON"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["FILE_LAST_MODIFIED_ON"];
                drow["REV_NO_INDEX"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["REV_NO_INDEX"];
                drow["SOURCE_LOCATION"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"];

                drow["USER_REV_NO_VALUE"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"];
                drow["USER_REV_NO_INDEX"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"];
                drow["FILE_COMPOSITION"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["FILE_COMPOSITION"];
                drow["USER_REV_SERIES_ID"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"];
                drow["LCS_CODE"] = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["LCS_CODE"];
               
                // These three values stay at -1, -1 and empty when the columns hold DBNull; a
                // non-numeric value makes int.TryParse write 0 instead, e.g. "A" leaves
                // iInternalSeries at 0, not -1.
                if (oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] != System.DBNull.Value)
                    int.TryParse(oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"].ToString(), out iInternalSeries);

                if (oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"] != System.DBNull.Value)
                    internalSeries = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"].ToString();

                if (oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] != System.DBNull.Value)
                    int.TryParse(oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iSeries);

                // Read with no DBNull check, so a null revision becomes an empty string;
                // CheckOutPreRequsites receives sRev by ref and may change it, and the changed
                // value is the one written to REV_NO_VALUE.
                sRev = oDsReplaceDetails.Tables["INPUT_MAIN"].Rows[0]["REV_NO_VALUE"].ToString();


                int CheckOutStatus = 0;
                Nucleus_GateWay.cUtilities clsGateUtil;

                int checkOutUser = -1;
                // The prerequisites must return exactly 1 before the request is completed; they
                // supply iFileID and the check-out outputs. On any other result the user sees sErr
                // only if it has text, and Replace returns -1 without reaching the gateway.
                if (CheckOutPreRequsites(iDocId, iInternalSeries, internalSeries, iSeries, ref sRev,
                    ref iFileID, ref sErr, ref CheckOutStatus, ref checkOutUser, false) != 1)
                {
                    if (sErr != string.Empty)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iRetval;
                }
                // FILE_ID and REV_NO_VALUE come from the prerequisite check, not from the caller's
                // dataset, so whatever the caller put there is ignored.
                drow["FILE_ID"] = iFileID;

                drow["REV_NO_VALUE"] = sRev;
                drow["REV_REQUIRED"] = 1;

                // The row is added only after every column is set, and the table is committed
                // before the dataset goes to the gateway.
                dsMsgError.Tables["INPUT_MAIN"].Rows.Add(drow);
                dsMsgError.AcceptChanges();


                // The dataset is passed by ref; everything below reads FILE_ID, SOURCE_LOCATION,
                // FILE_COMPOSITION and the error table from what the call leaves in dsMsgError.
                iRetCode = docIns.Replace(ref dsMsgError, ref sNucleusErr);
                if (iRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // The success text depends on the upload-manager setting: when it equals 1,
                    // two messages are joined with a CRLF; otherwise a single message is shown.
                    if (oTools.ShowUploadManager == 1)
                        sMsg = WMsg.MsgManager.GetMessage("M_9245") + "\r\n" + WMsg.MsgManager.GetMessage("M_9239");
                    else
                        sMsg = WMsg.MsgManager.GetMessage("M_5628");
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRetval = 1;
                    //Bug 58847 - The local files of the document's which are uploaded successfully must be deleted if 'Delete Local File'
                    //option is enabled.
                    if (dsMsgError != null && dsMsgError.Tables.Count > 0 && dsMsgError.Tables[0].Rows.Count > 0)
                    {
                        // For each returned row, the upload status of its FILE_ID and the current
                        // login's LOCAL_FILE_DELETION setting are fetched together; if the fetch
                        // returns less than 1, that row is skipped and the rest still run.
                        for (int j = 0; j < dsMsgError.Tables[0].Rows.Count; j++)
                        {
                            string[] sSql = new string[2];
                            string sMessage = string.Empty;
                            System.Data.DataSet dsUploadStatus = new System.Data.DataSet();
                            int iStatus = -1;
                            int iLocalFileStatus = -1;
                            string sLocalfilePath = string.Empty;
                            sLocalfilePath = dsMsgError.Tables[0].Rows[j]["SOURCE_LOCATION"].ToString();
                            sSql[0] = "*,SELECT UPLOAD_STATUS FROM FILE_INDEX WHERE FILE_ID =" + dsMsgError.Tables[0].Rows[j]["FILE_ID"]?.ToString();
                            sSql[1] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                            if (oTools.GetData(oTools.Native, sSql, ref dsUploadStatus, ref sMessage) < 1)
                            {
                                continue;
                            }
                            // Both result tables need at least one row; values that fail to parse
                            // become 0, and 0 never meets the delete condition, so the file is
                            // kept.
                            if (dsUploadStatus != null && dsUploadStatus.Tables.Count > 1 && dsUploadStatus.Tables[0].Rows.Count > 0
                                && dsUploadStatus.Tables[1].Rows.Count > 0)
                            {
                                int.TryParse(dsUploadStatus.Tables[0].Rows[0]["UPLOAD_STATUS"].ToString(), out iStatus);
                                int.TryParse(dsUploadStatus.Tables[1].Rows[0]["LOCAL_FILE_DELETION"].ToString(), out iLocalFileStatus);
                                //When upload status = 2 replication is success
                                if (iStatus == 2 && iLocalFileStatus == 1)
                                    System.IO.File.Delete(sLocalfilePath);
                            }
                        }
                    }

                    // The new-revision mail is sent after the user has seen the success message;
                    // its return value is not checked, but it can write into sErr.
                    Utilities.DocumentTools clsDocumentTools = new Utilities.DocumentTools(ref oTools);
                    //Bug 56449  - Reviewer comments did not appear in email for document replacement.
                    clsDocumentTools.SendMailForDocumentModification(iDocId, Utilities.DocumentTools.DocumentModificationType.NEW_REVISION, true, ref sErr);

                    // When FILE_COMPOSITION is "1", the source file is deleted if it still exists,
                    // whatever the user's local-deletion setting is.
                    if (dsMsgError.Tables["INPUT_MAIN"].Rows[0]["FILE_COMPOSITION"].ToString() == "1")
                    {
                        if (System.IO.File.Exists(dsMsgError.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"].ToString()))
                        {
                            System.IO.File.Delete(dsMsgError.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"].ToString());
                        }
                    }
                    if (dsMsgError != null && dsMsgError.Tables.Contains("INPUT_MAIN")
                        && dsMsgError.Tables["INPUT_MAIN"].Rows.Count > 0)
                    {
                        int iNewId = -1;
                        int.TryParse(dsMsgError.Tables["INPUT_MAIN"].Rows[0]["NEW_FILE_ID"].ToString(), out iNewId);
                        if (docIns == null)
                        {
                            docIns = new Nucleus_GateWay.cDocument(ref oTools);
                        }
                    }

                    // This is the final result on the success path, so a replace that went through
                    // can still return something other than 1 if the next-stage validation fails.
                    iRetval = ValidateOnSendToNextStage(iDocId, 1, ref sErr);
                }
                else
                {
                    // Failure handling checks three cases in order: Failed with an error table,
                    // Status with a result table, then Failed with a plain message. Any other code
                    // returns -1 with no message.
                    clsGateUtil = new Nucleus_GateWay.cUtilities(ref oTools);

                    // This branch needs more than one row in Tables[1], while the Status branch
                    // needs only one; a Failed result with a single error row falls through to the
                    // plain-message case.
                    if (iRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && dsMsgError != null && dsMsgError.Tables.Count > 1
                        && dsMsgError.Tables[1].Rows.Count > 1)
                    {
                        //Task#7159 -display all documents with reasons for process failure.
                        dsValidateFailure = new System.Data.DataSet();
                        // The error table is copied into a fresh dataset so CreateErrorTable can
                        // reshape it without touching dsMsgError.
                        dsValidateFailure.Merge(dsMsgError.Tables[1]);
                        sMsg = "Replace operation failed for the following documents";

                        // iRetval now holds CreateErrorTable's result; a -1 with a message is
                        // shown as an error and returned at once.
                        iRetval = clsGateUtil.CreateErrorTable(ref dsValidateFailure, ref sErr);
                        if (iRetval == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iRetval;
                        }

                        //check whether data table having any rows
                        if (dsValidateFailure != null && dsValidateFailure.Tables.Count > 0 && dsValidateFailure.Tables[0].Rows.Count > 0)
                        {
                            //display all documents with reasons for process failure.
                            clsGateUtil.ShowHelpWindow(dsValidateFailure, sMsg, 0, ref iMsgID);
                        }
                        // Returns whatever CreateErrorTable produced, not a fixed failure code,
                        // once the help window has closed.
                        return iRetval;
                    }
                    else if (iRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Status && dsMsgError != null && dsMsgError.Tables.Count > 1
                        && dsMsgError.Tables[1].Rows.Count > 0)
                    {
                        //Task#7156 Display the status of the replace operation for the documents.

                        dsValidateFailure = new System.Data.DataSet();
                        // Same handling as the failure table, but only one row is needed, and the
                        // window title reports status rather than failure.
                        dsValidateFailure.Merge(dsMsgError.Tables[1]);
                        sMsg = "Replace operation status for the following documents.";

                        iRetval = clsGateUtil.CreateErrorTable(ref dsValidateFailure, ref sErr);
                        if (iRetval == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return iRetval;
                        }

                        //check whether data table having any rows
                        if (dsValidateFailure != null && dsValidateFailure.Tables.Count > 0 && dsValidateFailure.Tables[0].Rows.Count > 0)
                        {
                            clsGateUtil.ShowHelpWindow(dsValidateFailure, sMsg, 0, ref iMsgID);
                        }
                        return iRetval;
                    }
                    else if (iRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed && sNucleusErr.Length > 0)
                    {
                        // A gateway message containing this exact phrase is replaced by a
                        // friendlier text asking the user to replicate the file; any other message
                        // is shown as it is.
                        if (sNucleusErr.Contains("File does not exists."))
                        {
                            MessageBox.Show("Latest file is not available in the logged in server. Please replicate the file and try again.",
                                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(sNucleusErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        return iRetval;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the schema failure above, returns -1 with only the
                // message in sErr; this path shows no message box.
                iRetval = -1;
                sErr = ex.Message;
            }
            return iRetval;
        }

        public int Show(ref string rsErr, int viDocID, int InternalRevNo)
        {
            // Returns 1 only after the details form has been shown and closed; any error returns
            // -1 with the message in rsErr.
            int iRetval = -1;
            bool bIsDocExists = false;
            // The wait cursor is reset in the finally block, so it is restored even when the
            // existence check throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // This throws only when the check fails and also returns a message; a failure with
                // no message falls through to the existence flag, which is still false, and so to
                // the not-found message.
                iRetval = IsDocumentExists(viDocID, ref bIsDocExists, ref rsErr);
                if (iRetval != 1 && rsErr.Length > 0)
                {
                    throw new Exception(rsErr);
                }
                if (!bIsDocExists)
                {
                    // The not-found text is built by oTools.GetMessage from a message resource and
                    // the code 700002.
                    throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true));
                }
                string sInternalRev = string.Empty;
                // The using block disposes the form after ShowDialog returns, and also when the
                // revision lookup throws.
                using (frmDocDetails frmDocDetails2 = new frmDocDetails(ref oTools, viDocID, InternalRevNo))
                {
                    // Reads the current internal revision; if it is greater than the one
                    // requested, the form is told it is showing an older revision. For example,
                    // stored 3 and requested 2 sets the flag, while requested 3 leaves it false.
                    oTools.GetFieldValue("SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + viDocID.ToString(), ref sInternalRev, ref rsErr);
                    if (oTools.ConvertToInt(sInternalRev) > InternalRevNo)
                    {
                        frmDocDetails2.iCalledForOldRev = true;
                    }
                    if (bCalledFromOutlookPlugin)
                        frmDocDetails2.bCalledFromOutlook = true;
                    // Runs modally, so the result is set to 1 only after the user closes the form.
                    frmDocDetails2.ShowDialog();
                    iRetval = 1;
                }
            }
            catch (Exception ex)
            {
                iRetval = -1;
                rsErr = ex.Message;
                // A failure while logging is swallowed so that the original message stays in rsErr
                // and -1 is returned.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return iRetval;
        }

        /// <summary>
        /// Fills oDsFile with FILE_ID, IDOC_ID, DOC_NO and REV_NO_INDEX for the document, from both
        /// the current table and the revision table. The method returns nothing, so callers must
        /// check oDsFile's tables themselves.
        /// </summary>
        public void GetFile_Id(ref System.Data.DataSet oDsFile, string sIDocId)
        {
            try
            {
                string[] sSql = new string[1];
                string sMsgError = string.Empty;
                int ret_val = -1;
                // The id is passed through CompileSQL and wrapped as a single N'' literal inside
                // IN, so it matches exactly one value; UNION also removes rows that are identical
                // in both tables.
                sSql[0] = "*,SELECT DI.FILE_ID,DI.IDOC_ID, DI.DOC_NO,DI.REV_NO_INDEX" +
                              " FROM DOC_INFO DI" +
                              " WHERE IDOC_ID IN ( N'" + oTools.CompileSQL(sIDocId) + "')" +
                              " UNION SELECT DR.FILE_ID,DR.IDOC_ID, DR.DOC_NO,DR.REV_NO_INDEX" +
                               " FROM DOC_INFO_REV DR" +
                              " WHERE IDOC_ID IN ( N'" + oTools.CompileSQL(sIDocId) + "')";

                // The return value and message are not passed back; errors show up only as an
                // exception, which is logged and swallowed.
                ret_val = oTools.GetData(oTools.Native, sSql, ref oDsFile, ref sMsgError);


            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Get_RevSeries", "DocumentTools1", "Documents");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fills oDsFile with the workflow runs (RUN_ID, WF_TEAM_ID) whose OBJECT_ID matches the
        /// given id and whose object type is 'DOC'; like GetFile_Id, it reports nothing back except
        /// through the dataset or the error log.
        /// </summary>
        public void GetRun_Id(ref System.Data.DataSet oDsFile, string sIDocId)
        {
            try
            {
                string[] sSql = new string[1];
                string sMsgError = string.Empty;
                int ret_val = -1;
                // The id goes through CompileSQL and is quoted as one N'' value, so it is compared
                // as a single text value inside the IN list.
                sSql[0] = "*, SELECT RUN_ID,OBJECT_ID,WF_TEAM_ID FROM WF_RUN WHERE OBJECT_ID IN ( N'" + oTools.CompileSQL(sIDocId) + "') AND OBJECT_TYPE='DOC'";

                ret_val = oTools.GetData(oTools.Native, sSql, ref oDsFile, ref sMsgError);


            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetRun_Id", "DocumentTools1", "Documents");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Counts the INPUT_MAIN rows by their _PROCESS_STATUS_ and _ADD_REVISION_ markers, shows a
        /// summary dialog when some rows cannot go in as new documents or new revisions, and can
        /// narrow the table to the rows the user keeps. Returns 1 after removing the helper
        /// columns, or -1 on any exception.
        /// </summary>
        public int BulkDocValidate(ref System.Data.DataSet oDsNucleus_DocAdd, ref bool bAdd, ref string sErr)
        {
            int iNewCnt = -1, iExistingCnt = -1, iNewRevCnt = -1, iOldRevCnt = -1, iFileUpdateCnt = -1;
            int iUpdateFile = -1;
            string sCondition = string.Empty, sSql = string.Empty;
            System.Data.DataRow[] drow = null;
            System.Data.DataRow drnew = null;
            System.Data.DataTable dtblUpdateStatus = new System.Data.DataTable();
            System.Data.DataSet dsstatus = new System.Data.DataSet();
            Nucleus_GateWay.cDocument docIns = new Nucleus_GateWay.cDocument(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
            try
            {
                // Status '1' counts as new; status '-1' is split by _ADD_REVISION_. Note that '3'
                // is counted both as cannot-add and as file-update, so a row with status -1 and
                // revision 3 adds 1 to both iExistingCnt and iFileUpdateCnt.
                int.TryParse(oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Compute("COUNT(_PROCESS_STATUS_)", "_PROCESS_STATUS_ = '1'").ToString(), out iNewCnt);

                int.TryParse(oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Compute("COUNT(_PROCESS_STATUS_)", "_PROCESS_STATUS_ = '-1' AND (_ADD_REVISION_='3' or _ADD_REVISION_='0' or _ADD_REVISION_ is null )").ToString(), out iExistingCnt);
                int.TryParse(oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Compute("COUNT(_ADD_REVISION_)", "_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_='2'").ToString(), out iNewRevCnt);
                int.TryParse(oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Compute("COUNT(_ADD_REVISION_)", "_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_='1'").ToString(), out iOldRevCnt);
                int.TryParse(oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Compute("COUNT(_ADD_REVISION_)", "_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_='3'").ToString(), out iFileUpdateCnt);

                // The summary table gets one row per non-zero category, each with its own code (1,
                // -1, 2, 0, 3) and a text that includes the count, e.g. 4 new rows give "4 new
                // document(s).".
                if (!dtblUpdateStatus.Columns.Contains("_PROCESS_STATUS_")) dtblUpdateStatus.Columns.Add("_PROCESS_STATUS_", typeof(int));
                if (!dtblUpdateStatus.Columns.Contains("COMMENTS")) dtblUpdateStatus.Columns.Add("COMMENTS", typeof(string));
                dtblUpdateStatus.AcceptChanges();

                if (iNewCnt > 0)
                {
                    drnew = dtblUpdateStatus.NewRow();
                    drnew["_PROCESS_STATUS_"] = 1;
                    drnew["COMMENTS"] = iNewCnt.ToString() + " new document(s).";
                    dtblUpdateStatus.Rows.Add(drnew);
                    dtblUpdateStatus.AcceptChanges();
                }
                if (iExistingCnt > 0)
                {
                    drnew = dtblUpdateStatus.NewRow();
                    drnew["_PROCESS_STATUS_"] = -1;
                    drnew["COMMENTS"] = "Total " + iExistingCnt.ToString() + " document(s) cannot be added.";
                    dtblUpdateStatus.Rows.Add(drnew);
                    dtblUpdateStatus.AcceptChanges();
                }

                if (iNewRevCnt > 0)
                {
                    drnew = dtblUpdateStatus.NewRow();
                    drnew["_PROCESS_STATUS_"] = 2;
                    drnew["COMMENTS"] = iNewRevCnt.ToString() + " new revision(s) of existing document(s).";
                    dtblUpdateStatus.Rows.Add(drnew);
                    dtblUpdateStatus.AcceptChanges();
                }
              
                if (iOldRevCnt > 0)
                {
                    drnew = dtblUpdateStatus.NewRow();
                    drnew["_PROCESS_STATUS_"] = 0;
                    drnew["COMMENTS"] = iOldRevCnt.ToString() + " old revision(s) of existing document(s).";
                    dtblUpdateStatus.Rows.Add(drnew);
                    dtblUpdateStatus.AcceptChanges();
                }
                if (iFileUpdateCnt > 0)
                {
                    drnew = dtblUpdateStatus.NewRow();
                    drnew["_PROCESS_STATUS_"] = 3;
                    drnew["COMMENTS"] = iFileUpdateCnt.ToString() + " documents(s) exists with same doument number,sheet number,Internal revision number combination.";
                    dtblUpdateStatus.Rows.Add(drnew);
                    dtblUpdateStatus.AcceptChanges();
                }
                // The dialog appears only for cannot-add, old-revision or file-update rows; when
                // only new documents and new revisions exist, bAdd is set true and the table is
                // kept whole.
                if ((iFileUpdateCnt > 0 || iExistingCnt > 0) || iOldRevCnt > 0)
                {
                    if (dtblUpdateStatus != null && dtblUpdateStatus.Rows.Count > 0)
                    {
                        dsstatus.Tables.Add(dtblUpdateStatus);
                        dsstatus.AcceptChanges();
                        frmValidateBBulkDoc frmBulkDocVal = new frmValidateBBulkDoc(ref oTools, dsstatus);
                        frmBulkDocVal.ShowDialog();
                        // Condition is used as a DataTable.Select filter; an empty condition
                        // leaves bAdd as the caller passed it and the table unfiltered.
                        sCondition = frmBulkDocVal.Condition;
                        if (sCondition.Length > 0)
                        {
                            bAdd = true;
                            drow = oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Select(sCondition);
                            docIns = null;
                            System.Data.DataTable dt = new System.Data.DataTable();
                            // If the filter matches no rows, CopyToDataTable throws
                            // InvalidOperationException, and the method returns -1; otherwise the
                            // table is cleared and refilled with only the matching rows.
                            dt = drow.CopyToDataTable();
                            oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Rows.Clear();
                            oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Merge(dt);
                        }
                    }
                }
                else
                    bAdd = true;

                // The helper columns are removed on every successful path, whether or not the user
                // filtered, so the table always leaves this method without them.
                if (oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_")) oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Remove("_PROCESS_STATUS_");
                if (oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Contains("_ADD_REVISION_")) oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Remove("_ADD_REVISION_");
                if (oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Contains("IDOC_ID")) oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Remove("IDOC_ID");
                if (oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_")) oDsNucleus_DocAdd.Tables["INPUT_MAIN"].Columns.Remove("_NUCLEUS_ERROR_MESSAGE_");
                oDsNucleus_DocAdd.AcceptChanges();
                iUpdateFile = 1;
                return iUpdateFile;
            }
            catch (Exception)
            {
                // sErr is never written, so callers get only -1 with no message.
                iUpdateFile = -1;
                return iUpdateFile;
            }
        }

        public int AddToPF(int iFolderId, int iFolderType, int iObjectId,int iFolderSubType, ref string sErr)
        {
            int retVal = -1;
            string[] sSqls = new string[1];
            string[] sResult = new string[1];
            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            try
            {
                // Non-positive folder or object ids return -1 at once, with no message and no
                // database call.
                if (iFolderId <= 0 || iObjectId <= 0) return retVal;
                Utilities.DocumentTools Util = new Utilities.DocumentTools(ref oTools);

                // The result is passed straight back; a non-1 result with a message is also shown
                // to the user as a warning.
                retVal = Util.UpdateInPersonalFolder(iFolderId, iObjectId, ref sErr, iFolderType,iFolderSubType, false);

                if (retVal != 1 && sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (ApplicationException Ex)
            {
                // ApplicationException maps to 0 and any other exception to -1, so callers can
                // tell the two apart.
                retVal = 0;
                sErr = Ex.Message;
            }
            catch (Exception Ex)
            {
                retVal = -1;
                sErr = Ex.Message;
            }
            return retVal;
        }

        public int RemoveFromPF(int iFolderId, int iObjectId, ref string rsErr)
        {
            int retVal = -1;
            string[] sSqls = new string[1];
            string[] sResult = new string[1];
            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            try
            {
                System.Data.DataRow drow = null;
                System.Data.DataTable dtbl = new System.Data.DataTable();
                // The delink call takes a table of objects; a single row carries this object's id,
                // and OBJECT_NAME is left null.
                dtbl.Columns.Add("OBJECT_ID", typeof(int));
                dtbl.Columns.Add("OBJECT_NAME", typeof(string));

                drow = dtbl.NewRow();
                drow["OBJECT_ID"] = iObjectId;
                dtbl.Rows.Add(drow);

                string objectIds = string.Empty;
                Utilities.DocumentTools Util = new Utilities.DocumentTools(ref oTools);

                // objectIds is filled by the call; when the result is 0 or less and it has text,
                // that text becomes the error returned in rsErr.
                retVal = Util.Object_Link_Delink_To_SmartFolder(iFolderId, dtbl, 4, ref objectIds, true, true);

                if (retVal <= 0 && objectIds.Length > 0)
                {
                    rsErr = objectIds;
                }                
            }
            catch (ApplicationException Ex)
            {
                // ApplicationException returns -2 here, unlike AddToPF's 0; other exceptions
                // return -1.
                retVal = -2;
                rsErr = Ex.Message;
            }
            catch (Exception Ex)
            {
                retVal = -1;
                rsErr = Ex.Message;
            }
            return retVal;
        }

        public int SpectorOpenWith(int iDocID, int iAssociatedID, bool bCalledForOldRev, ref string rsErr)
        {
            bool bIsDocExists = false;
            int iRetval = -1;
            string sMsgError = string.Empty;
            // Shows a status message before any checks; the cursor is set to the default, not to a
            // wait cursor.
            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            string[] sSql = null;
            System.Data.DataSet dsversion = null;
            bool reslut = false;
            int fileId = 0;
            string sFileName = "";
            string sLocalFile = "";

            try
            {
                DocumentTools objdocTool = new DocumentTools(ref oTools);
                // A separate DocumentTools instance sharing oTools runs the existence check; a
                // non-1 result or a missing document throws an ApplicationException, which ends in
                // the outer catch with -1.
                iRetval = objdocTool.IsDocumentExists(iDocID, ref bIsDocExists, ref sMsgError);
                if (iRetval != 1)
                    throw new ApplicationException(sMsgError);
                if (!bIsDocExists)
                    throw new ApplicationException("Failed to show document details. Selected document seems to be deleted from 'WRENCH'");


                sSql = new string[2];
                // The first query lists the revisions linked through DOC_INFO_ASSO for the
                // associated id; the second fetches the file id and original name of the
                // associated file.
                sSql[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO as REVISION_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO_ASSO DA  ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO WHERE DA.DOC_ID_ASSO = " + iAssociatedID.ToString();
                sSql[1] = "*,Select FI.FILE_ID,FI.ORIGINAL_F_NAME FROM DOC_INFO_ASSO DIA\r\n                                INNER JOIN FILE_INDEX FI on FI.FILE_ID=DIA.FILE_ID\r\n                                WHERE DOC_ID_ASSO=" + iAssociatedID.ToString();

                try
                {
                    if (oTools.GetData(oTools.Native, sSql, ref dsversion, ref sMsgError) != 1)
                        throw new ApplicationException(sMsgError);
                    if (dsversion != null && dsversion.Tables.Count > 0 && dsversion.Tables[0].Rows.Count > 0)
                    {
                        reslut = true;
                    }
                    else
                    {
                        reslut = false;
                    }
                    // Only the first associated file row is used; the file must pass
                    // CanCopyFileToLocalServer (return 1) before any copy is tried.
                    if (dsversion != null && dsversion.Tables.Count > 0 && dsversion.Tables[1].Rows.Count > 0)
                    {
                        fileId = oTools.ConvertToInt(dsversion.Tables[1].Rows[0]["FILE_ID"].ToString());
                        sFileName = (dsversion.Tables[1].Rows[0]["ORIGINAL_F_NAME"]).ToString();
                        if (fileId > 0)
                        {
                            iRetval = oTools.CanCopyFileToLocalServer(fileId, ref rsErr);
                            if (iRetval != 1)
                            {
                                throw new Exception(rsErr);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {

                    iRetval = -1;
                    // Any error in the lookup, including the copy-permission check, is rethrown as
                    // an ApplicationException with the same message and becomes -1 in the outer
                    // catch.
                    throw new ApplicationException(ex.Message);
                }

                if ((object)oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);
                bool doOpenWith = false;

                if (sFileName.Length > 0)
                {
                    // Builds the temp copy path as the system temp path plus a fixed folder name,
                    // then a trailing backslash and the original file name, creating the folder if
                    // it does not exist.
                    sLocalFile = System.IO.Path.GetTempPath() + "WRENCHTEMP";
                    if (!System.IO.Directory.Exists(sLocalFile))
                        System.IO.Directory.CreateDirectory(sLocalFile);

                    if (!sLocalFile[sLocalFile.Length - 1].ToString().Equals("\\"))
                    {
                        sLocalFile = sLocalFile + "\\";
                    }
                    sLocalFile = sLocalFile + sFileName;

                    try
                    {
                        if (System.IO.File.Exists(sLocalFile))
                        {

                            // An exclusive open of an existing copy throws when another process
                            // holds the file; the empty catch below swallows that, so the copy is
                            // skipped.
                            System.IO.FileStream fs = System.IO.File.Open(sLocalFile,
                               System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                            fs.Close();
                        }
                        FileManager.FileManager fMgr = new FileManager.FileManager(ref oTools);
                        if (fMgr.Copy(fileId, sLocalFile, ref rsErr, 0) < 1)
                        {
                            if (rsErr.Trim().Length > 0)
                            {
                                throw new Exception(rsErr);
                            }
                            else
                            {
                                // A copy that fails with no message returns 0 at once; the finally
                                // block still clears the references.
                                return 0;
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The empty catch also swallows the exception thrown for a failed copy, but
                    // rsErr keeps its message, so this check turns it back into a failure instead
                    // of opening the file.
                    if (rsErr != string.Empty)
                        throw new Exception(rsErr);
                    // OpenAs's result is not checked, so iRetval becomes 1 even if it writes a
                    // message into rsErr; when the file name is empty, nothing is opened and 1 is
                    // still returned.
                    OpenAs(sLocalFile, ref rsErr);
                }

                iRetval = 1;
            }
            catch (Exception ex)
            {
                iRetval = -1;
                rsErr = ex.Message;
                try
                {
                    // A failure while logging is swallowed so that -1 and the message in rsErr are
                    // still returned.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools.cs", "Document");
                }
                catch
                {
                }
            }
            finally
            {
                sSql = null;
                dsversion = null;
            }
            return iRetval;
        }

    }
}
