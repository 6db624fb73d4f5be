/*
 * Runs document workflow actions for a WinForms client: linking one document to another, filling
 * expected reply or revision dates on correspondence rows, bulk-routing bypassed documents when a
 * workflow starts, reporting workflow-assignment errors, sending a document or its linked task or
 * part to the next stage, and reassigning a document's workflow. Each action builds or queries a
 * DataSet and hands it to a helper such as cDocument, cWorkFlow or CommonSearch, all built on the
 * shared oTools instance passed by reference. Results come back as integer codes, mostly 1 for
 * success and -1 for an error, or are shown to the user in message boxes and help-grid windows.
 * ValidateOnSendToNextStage either sends the document itself or falls back to SentToNextStage,
 * which in turn calls Send for a linked task or part.
 */
using Shared;
using Nucleus_GateWay;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


namespace Document
{
    /// <summary>
    /// Provides methods related to workflow and document management
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Links iLinkDoc_ID to iDoc_Id and reports problems to the user directly with message
        /// boxes or a help window. It returns 1 on success. It returns -1 when the schema step or
        /// any later step throws, with sErr set to the exception text. When the link call returns
        /// per-document rows, the return value is whatever CreateErrorTable gives. The iVersion and
        /// iRevision arguments are not read by this body.
        /// </summary>
        public int LinkDocument(ref string sErr, int iDoc_Id, int iLinkDoc_ID, int iVersion, int iRevision)
        {
            int functionReturnValue = -1;
            try
            {
                int iReturn = -1;
                string sReturn = string.Empty;
                string sMsg = string.Empty;
                string sTranslatedMessage = string.Empty;
                DataSet oOutParam = new DataSet();
                DataSet oDsTemp = new DataSet();
                DataRow oDR = null;

                // The document service object shares the same oTools instance as this class, so it
                // works with the same session and connection settings.
                cDocument oDocument = new cDocument(ref oTools);

                NucleusEnumerators.ReturnCode_Nucleus returnValue = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                // Fills oOutParam with an empty input schema for the Link operation, which must
                // contain the INPUT_MAIN and INPUT_LINK_DOC_DETAILS tables used below. A
                // non-success result is turned into an exception carrying sReturn, and the catch
                // block turns that into sErr and a return of -1.
                if (oDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.Link, ref oOutParam, ref sReturn) != NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                    throw (new Exception(sReturn));
                // The source document goes into INPUT_MAIN and the document to link goes into
                // INPUT_LINK_DOC_DETAILS, and both rows carry PROCESS_ID 1.
                oDR = oOutParam.Tables["INPUT_MAIN"].NewRow();
                oDR["PROCESS_ID"] = 1;
                oDR["IDOC_ID"] = iDoc_Id;
                oOutParam.Tables["INPUT_MAIN"].Rows.Add(oDR);
                // AcceptChanges moves the newly added row from Added to Unchanged before the
                // dataset is handed on.
                oOutParam.AcceptChanges();

                oDR = oOutParam.Tables["INPUT_LINK_DOC_DETAILS"].NewRow();
                oDR["PROCESS_ID"] = 1;
                oDR["IDOC_ID"] = iLinkDoc_ID;
                oOutParam.Tables["INPUT_LINK_DOC_DETAILS"].Rows.Add(oDR);
                oOutParam.AcceptChanges();

                // The same oOutParam is passed by reference, so after this call its Tables[1] is
                // read as the per-document result table in the branches below.
                returnValue = oDocument.LinkDocument(ref oOutParam, ref sReturn);
                if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                {
                    sMsg = WMsg.MsgManager.GetMessage("M_5621");//Document(s) Linked Successfully
                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                    oDocTools = null;
                    // A successful link returns 1 without showing anything to the user.
                    functionReturnValue = 1;
                }
                else if (returnValue != NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                {
                    //Check dataset values
                    cUtilities oUtilObj = new cUtilities(ref oTools);

                    // A Failed result is shown as a grid only when the result table has at least
                    // two rows. With a single row it falls through to the plain message box branch
                    // further down, and that branch is used only if sReturn is non-empty.
                    if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.Failed && oOutParam != null && oOutParam.Tables.Count > 1 && oOutParam.Tables[1].Rows.Count > 1)
                    {
                        DataSet oDsErr = new DataSet();
                        // Merging copies the result table into a separate dataset, so
                        // CreateErrorTable can reshape it without touching oOutParam.
                        oDsErr.Merge(oOutParam.Tables[1]);
                        sMsg = "Link operation failed for the following documents";

                        // The value CreateErrorTable returns becomes this method's return value. A
                        // -1 that comes with error text is shown in a message box and returned at
                        // once.
                        functionReturnValue = oUtilObj.CreateErrorTable(ref oDsErr, ref sErr);
                        if (functionReturnValue == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return functionReturnValue;
                        }
                        // The help window opens only if the reshaped error table still has rows.
                        // Otherwise the method returns quietly with the value from
                        // CreateErrorTable.
                        if (oDsErr != null && oDsErr.Tables.Count > 0 && oDsErr.Tables[0].Rows.Count > 0)
                            oUtilObj.ShowHelpWindow(oDsErr, sMsg, 0, ref iReturn);
                        return functionReturnValue;
                    }
                    else if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.MoreError && oOutParam != null && oOutParam.Tables.Count > 1 && oOutParam.Tables[1].Rows.Count > 0)
                    {
                        // This branch handles a MoreError result with one or more result rows. It
                        // uses the same reshape-and-show steps as the branch above, but with a
                        // status heading instead of a failure heading.
                        DataSet oDsErr = new DataSet();
                        oDsErr.Merge(oOutParam.Tables[1]);
                        sMsg = "Link operation status for the following documents.";

                        functionReturnValue = oUtilObj.CreateErrorTable(ref oDsErr, ref sErr);
                        if (functionReturnValue == -1 && sErr.Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return functionReturnValue;
                        }
                        if (oDsErr != null && oDsErr.Tables.Count > 0 && oDsErr.Tables[0].Rows.Count > 0)
                            oUtilObj.ShowHelpWindow(oDsErr, sMsg, 0, ref iReturn);
                        return functionReturnValue;
                    }
                    else if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.Failed && sReturn.Length > 0)
                    {
                        // This is the last branch checked for a non-success result. A Failed
                        // result with no usable table and an empty sReturn, or any other code
                        // without result rows, reaches the final return with -1 and shows nothing.
                        MessageBox.Show("Failed to link Reference Document. " + sReturn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return functionReturnValue;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the schema step or from reading a missing
                // table, is returned as text in sErr with a result of -1.
                sErr = ex.Message;
                return -1;
            }
            // This is reached on success with 1. It is also reached with -1 when none of the error
            // branches matched.
            return functionReturnValue;
        }

        /// <summary>
        /// Performs the same link as the overload above, but reports errors through sErr instead of
        /// message boxes. The help window for per-document results can still open. Errors from the
        /// service land in a local sErrs and are copied to sErr only in the plain failure branch.
        /// </summary>
        public int LinkDocument(int iDoc_Id, int iLinkDoc_ID, ref string sErr)
        {
            int functionReturnValue = -1;
            string sErrs = string.Empty;
            try
            {
                int iReturn = -1;
                string sReturn = string.Empty;
                string sMsg = string.Empty;
                string sTranslatedMessage = string.Empty;
                DataSet oOutParam = new DataSet();
                DataSet oDsTemp = new DataSet();
                DataRow oDR = null;

                cDocument oDocument = new cDocument(ref oTools);

                NucleusEnumerators.ReturnCode_Nucleus returnValue = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                // A schema error is thrown with the text in sErrs. The catch below only logs it,
                // so the caller gets -1 and an unchanged sErr.
                if (oDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.Link, ref oOutParam, ref sErrs) != NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                    throw (new Exception(sErrs));
                oDR = oOutParam.Tables["INPUT_MAIN"].NewRow();
                oDR["PROCESS_ID"] = 1;
                oDR["IDOC_ID"] = iDoc_Id;
                oOutParam.Tables["INPUT_MAIN"].Rows.Add(oDR);
                oOutParam.AcceptChanges();

                oDR = oOutParam.Tables["INPUT_LINK_DOC_DETAILS"].NewRow();
                oDR["PROCESS_ID"] = 1;
                oDR["IDOC_ID"] = iLinkDoc_ID;
                oOutParam.Tables["INPUT_LINK_DOC_DETAILS"].Rows.Add(oDR);
                oOutParam.AcceptChanges();

                // As in the other overload, Tables[1] of the returned oOutParam is read below as
                // the per-document result table.
                returnValue = oDocument.LinkDocument(ref oOutParam, ref sErrs);
                if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                {
                    sMsg = WMsg.MsgManager.GetMessage("M_5621");//Document(s) Linked Successfully

                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                    oDocTools = null;
                    // On success the method returns 1 and sErr is left untouched.
                    functionReturnValue = 1;
                }
                else if (returnValue != NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                {
                    //Check dataset values
                    cUtilities oUtilObj = new cUtilities(ref oTools);
                    if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.Failed && oOutParam != null && oOutParam.Tables.Count > 1 && oOutParam.Tables[1].Rows.Count > 1)
                    {
                        DataSet oDsErr = new DataSet();
                        oDsErr.Merge(oOutParam.Tables[1]);
                        sMsg = "Link operation failed for the following documents";

                        // Here CreateErrorTable writes straight into the caller's sErr. A -1
                        // result that comes with text is returned without any dialog.
                        functionReturnValue = oUtilObj.CreateErrorTable(ref oDsErr, ref sErr);
                        if (functionReturnValue == -1 && sErr.Length > 0)
                        {
                            functionReturnValue = -1;
                            return -1;
                        }
                        if (oDsErr != null && oDsErr.Tables.Count > 0 && oDsErr.Tables[0].Rows.Count > 0)
                            oUtilObj.ShowHelpWindow(oDsErr, sMsg, 0, ref iReturn);
                        return functionReturnValue;
                    }
                    else if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.MoreError && oOutParam != null && oOutParam.Tables.Count > 1 && oOutParam.Tables[1].Rows.Count > 0)
                    {
                        // This is the MoreError branch. It needs only one result row, where the
                        // Failed branch above needs at least two.
                        DataSet oDsErr = new DataSet();
                        oDsErr.Merge(oOutParam.Tables[1]);
                        sMsg = "Link operation status for the following documents.";

                        functionReturnValue = oUtilObj.CreateErrorTable(ref oDsErr, ref sErr);
                        if (functionReturnValue == -1 && sErr.Length > 0)
                        {
                            functionReturnValue = -1;
                            return -1;
                        }
                        if (oDsErr != null && oDsErr.Tables.Count > 0 && oDsErr.Tables[0].Rows.Count > 0)
                            oUtilObj.ShowHelpWindow(oDsErr, sMsg, 0, ref iReturn);
                        return functionReturnValue;
                    }
                    else if (returnValue == NucleusEnumerators.ReturnCode_Nucleus.Failed && sErrs.Length > 0)
                    {
                        functionReturnValue = -1;
                        // The service text is prefixed before it is passed back. For example, a
                        // service message "X" gives the caller "Failed to link Reference Document.
                        // X".
                        sErr = "Failed to link Reference Document. " + sErrs;
                        return -1;
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Exceptions are only logged, and a failure inside logging is ignored. The
                    // method then returns functionReturnValue, which is -1 unless CreateErrorTable
                    // had already set it before the exception.
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "LinkDocument", "DocumentTools", "Document");

                }
                catch { }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Sets the expected reply or revision date of the correspondence rows
        /// </summary>
        /// <param name="oDsCorrespondence"></param>
        /// <param name="bAskConfirmationMsg">This boolean is added to make the message display optional</param>
        public void SetDateForCorrespondance(ref DataSet oDsCorrespondence, bool bAskConfirmationMsg=true)
        {
            // Only rows with GENO_TYPE = 1 are changed. Other rows in the table are never read.
            DataRow[] oDRows = null;
            Utilities.DocumentTools oDocTools = null;
            try
            {
                if (oDsCorrespondence != null && oDsCorrespondence.Tables.Count > 0 && oDsCorrespondence.Tables[0].Rows.Count > 0)
                {
                    int iAgeingDays = -1;
                    int iCorrGenealogyID = -1;
                    int iProjectID = -1;
                    string sCorrRefDate = string.Empty;
                    string sCorrReplyOrRev_Date = string.Empty;
                    // sCorrReplyDate is cleared for each row, so a row that skips the lookup
                    // (reply not required, or zero ageing days) gets an empty date.
                    string sCorrReplyDate = string.Empty;
                    string sSendRequired = string.Empty;
                    string sCorrespondanceType = string.Empty;
                    // Select returns the live rows of Tables[0], so the assignments below change
                    // the caller's DataSet through the ref parameter.
                    oDRows = oDsCorrespondence.Tables[0].Select("GENO_TYPE = 1");

                    if (oDRows != null && oDRows.Length > 0)
                    {
                        for (int i = 0; i < oDRows.Length; i++)
                        {
                            sCorrReplyDate = string.Empty;
                            // Rows with an empty CORRESPONDENCE_TYPE are skipped entirely. Their
                            // dates stay as they are and AcceptChanges is not called on them.
                            sCorrespondanceType = oDRows[i]["CORRESPONDENCE_TYPE"].ToString().ToUpper();

                            if (sCorrespondanceType.Length > 0)
                            {
                                // Only the exact text "1" in REPLY_REQUIRED counts as required.
                                // Any other value, including an empty one, gives "NO", and no date
                                // is looked up for that row.
                                sSendRequired = oDRows[i]["REPLY_REQUIRED"].ToString().ToUpper().Equals("1") ? "YES" : "NO";
                                if (sSendRequired.Equals("YES"))
                                {
                                    // TryParse writes 0 when parsing does not succeed, so a blank
                                    // or non-numeric AGEING_DAYS_PRIORITY counts as zero days and
                                    // the lookup is skipped.
                                    int.TryParse(oDRows[i]["AGEING_DAYS_PRIORITY"].ToString(), out iAgeingDays);

                                    if (iAgeingDays != 0)
                                    {
                                        // Unparsable genealogy or project IDs become 0 rather than
                                        // keeping the -1 defaults, because TryParse always
                                        // overwrites its out argument.
                                        int.TryParse(oDRows[i]["DOCUMENT_GENEALOGYID"].ToString(), out iCorrGenealogyID);
                                        int.TryParse(oDRows[i]["PROJECT_ID"].ToString(), out iProjectID);
                                        sCorrRefDate = oDRows[i]["CORR_ISSUE_DATE"].ToString();
                                        sCorrReplyOrRev_Date = oDRows[i]["LETTER_DATE"].ToString();

                                        // A new helper is created for each row that needs a date.
                                        // After the loop, oDocTools holds only the last one.
                                        oDocTools = new Utilities.DocumentTools(ref oTools);

                                        // The helper writes the computed date into sCorrReplyDate
                                        // by reference. The project, genealogy ID, type, ageing
                                        // days, letter date and issue date are the inputs.
                                        oDocTools.GetCorrespondanceReplyDate(iProjectID, iCorrGenealogyID, sCorrespondanceType, iAgeingDays, sCorrReplyOrRev_Date, sCorrRefDate, ref sCorrReplyDate);
                                    }
                                }

                                // The type decides the target column: any type text containing
                                // INCOMING updates EXPECTED_REPLY_DATE, and every other non-empty
                                // type updates EXPECTED_REV_DATE.
                                if (sCorrespondanceType.Contains("INCOMING"))
                                {
                                    // The overwrite checks run only when a date was computed and
                                    // the column already holds a non-blank value. A blank column
                                    // is filled without any prompt.
                                    if (sCorrReplyDate.Length > 0 && sSendRequired.Equals("YES") && oDRows[i]["EXPECTED_REPLY_DATE"].ToString().Trim().Length > 0)
                                    {
                                        // A row that already holds the date is left as it is,
                                        // and the later rows are still processed.
                                        if (sCorrReplyDate.Equals(oDRows[i]["EXPECTED_REPLY_DATE"].ToString().Trim()))
                                            continue;
                                        else
                                        {
                                            // With bAskConfirmationMsg false, an existing date is
                                            // overwritten without asking. Answering No keeps this
                                            // row's date and goes on to the next row.
                                            if (bAskConfirmationMsg)
                                            {
                                                // Prompt M_777 is shown before an existing expected
                                                // reply date is replaced with a different computed
                                                // date.
                                                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_777"), oTools.ApplicationName, MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Warning) != DialogResult.Yes)
                                                    continue;
                                            }
                                        }
                                    }

                                    // This is also reached when the computed date is empty or the
                                    // reply is not required. In that case the stored value is
                                    // replaced with an empty string.
                                    oDRows[i]["EXPECTED_REPLY_DATE"] = sCorrReplyDate;
                                }
                                else
                                {
                                    // This applies the same rules as the INCOMING branch, but to
                                    // EXPECTED_REV_DATE, with prompt M_778. For example, if
                                    // REPLY_REQUIRED is "1", the lookup returns a date and
                                    // EXPECTED_REV_DATE is blank, that date is written without
                                    // asking.
                                    if (sCorrReplyDate.Length > 0 && sSendRequired.Equals("YES") && oDRows[i]["EXPECTED_REV_DATE"].ToString().Trim().Length > 0)
                                    {
                                        if (sCorrReplyDate.Equals(oDRows[i]["EXPECTED_REV_DATE"].ToString().Trim()))
                                            continue;
                                        else
                                        {
                                            if (bAskConfirmationMsg)
                                            {
                                                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_778"), oTools.ApplicationName, MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Warning) != DialogResult.Yes)
                                                    continue;
                                            }
                                        }
                                    }
                                    // As with the reply date, an empty computed date clears a
                                    // stored revision date.
                                    oDRows[i]["EXPECTED_REV_DATE"] = sCorrReplyDate;
                                }
                                // Accepting the change right away marks the row Unchanged, so the
                                // new date is not left pending as a row edit. Rows skipped with
                                // continue are not accepted here.
                                oDRows[i].AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop and is shown in a dialog. Rows already updated and
                // accepted keep their new dates.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                oDRows = null;
                oDocTools = null;
            }
        }

        /// <summary>
        /// By pass documents when start wf
        /// </summary>
        /// <param name="DocIdsToBypass"></param>
        public void BypassDocs_OnStartWf(string[] DocIdsToBypass)
        {
            string[] sCurSQlBlock = new string[1];
            string sProfileid = "";
            string sMsg = string.Empty;
          
            try
            {
                // Each ID is turned into an integer string, and any entry that cannot be parsed
                // becomes "0". For example, {"12", "ab", "7"} gives "12,0,7", so the IN list built
                // below holds only numbers.
                string strDocIds = string.Join(",", Array.ConvertAll(DocIdsToBypass, sDocId =>
                {
                    int iParsedId;
                    return int.TryParse(sDocId, out iParsedId) ? iParsedId.ToString() : "0";
                }));

                // An empty array yields an empty list, and nothing is queried or routed. A null
                // array makes ConvertAll throw, and the catch shows that in a dialog.
                if (DocIdsToBypass.Length > 0)
                {
                    DataSet oNewDS1 = new DataSet();
                    DataSet oNewDS2 = new DataSet();
                    DocumentTools DocTools = new DocumentTools(ref oTools);
                    string[] arrTables = new string[1];
                    // The extra condition limits the workspace query to the requested object IDs.
                    string sAddCondition = " AND OBJECT_ID IN(" + strDocIds + ")";
                    string sAdvSearchTables = "";
                    string sFromClause = "";
                    string[] sWhereClause1 = new string[1];

                    int iReturn = -1;
                    // This loads the workspace rows for those documents into oNewDS1, with no
                    // paging value and an empty final filter argument.
                    iReturn = GetDocumentWorkspaceData(ref oNewDS1, ref sMsg, ref sAdvSearchTables, ref sFromClause, 0, false, ref sAddCondition, ref sWhereClause1, "");
                    // An error is raised only when the call is negative and returned text. A
                    // negative result with no text continues and relies on the row checks below.
                    if (iReturn < 0 && sMsg.Length > 0)
                        throw new Exception(sMsg);
                    if (oNewDS1 != null && oNewDS1.Tables.Count > 0 && oNewDS1.Tables[0].Rows.Count > 0)
                    {
                        // The per-recipient and routing-history columns are dropped so that rows
                        // differing only in those values become identical and can be collapsed by
                        // the distinct step below.
                        if (oNewDS1.Tables[0].Columns.Contains("SENT_TO"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("SENT_TO");
                        }
                        if (oNewDS1.Tables[0].Columns.Contains("SENT_TO"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("SENT_TO");
                        }
                        if (oNewDS1.Tables[0].Columns.Contains("USER_NAME"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("USER_NAME");
                        }
                        if (oNewDS1.Tables[0].Columns.Contains("SENT_DATE"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("SENT_DATE");
                        }
                        if (oNewDS1.Tables[0].Columns.Contains("SENT_DATE_STR"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("SENT_DATE_STR");
                        }
                        if (oNewDS1.Tables[0].Columns.Contains("SEQUENCE"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("SEQUENCE");
                        }

                        // A fresh SEQUENCE column of type int is added with no values, whatever
                        // type the dropped one had.
                        oNewDS1.Tables[0].Columns.Add("SEQUENCE", typeof(int));

                        if (oNewDS1.Tables[0].Columns.Contains("PLAN_DATE_WFRH"))
                        {
                            oNewDS1.Tables[0].Columns.Remove("PLAN_DATE_WFRH");
                        }
                        // Only rows with ROUTE_SUB_TYPE 2 are kept. CopyToDataTable throws when no
                        // row matches, and that ends in the outer catch's dialog.
                        DataTable dtnew3 = oNewDS1.Tables[0].Select("ROUTE_SUB_TYPE=2").CopyToDataTable();
                        // ToTable(true) keeps one copy of each set of rows whose values match in
                        // every remaining column.
                        dtnew3 = dtnew3.DefaultView.ToTable(true);
                        // The original table is emptied and refilled with the distinct rows, so it
                        // keeps its own table identity inside oNewDS1.
                        oNewDS1.Tables[0].Clear();
                        oNewDS1.Tables[0].Merge(dtnew3);

                        // oNewDS2 was created empty just above, so on this path the key assignment
                        // is skipped and the merge below copies both schema and rows from oNewDS1.
                        if (oNewDS2 != null && oNewDS2.Tables.Count > 0 && oNewDS2.Tables[0].Rows.Count > 0)
                        {
                            oNewDS2.Tables[0].PrimaryKey = new DataColumn[]{oNewDS2.Tables[0].Columns["RUN_ID"],oNewDS2.Tables[0].Columns["ROUTING_ID"]
                    ,oNewDS2.Tables[0].Columns["ROUTING_SUB_ID"]};

                            oNewDS2.AcceptChanges();

                        }

                        oNewDS2.Merge(oNewDS1);
                    }
                    // Routing runs only when at least one distinct row reached oNewDS2.
                    if (oNewDS2 != null && oNewDS2.Tables.Count > 0 && oNewDS2.Tables[0].Rows.Count > 0)
                    {
                        string sError = string.Empty;
                        DataSet oDsOut = new DataSet();

                        Workflow.CommonSearch oCh = new Workflow.CommonSearch(ref oTools);

                        // The flag is set on this CommonSearch instance before BulkRoute, so the
                        // routing call can tell it was started from this bypass path.
                        oCh.bBulkRouteFromBypassOnStartWf = true;

                        // BulkRoute routes every row of oNewDS2 as DOC objects. Per-document
                        // results are placed in oDsOut, and error text is placed in sError.
                        int iErrorEncounted = oCh.BulkRoute(ref oNewDS2, "DOC", ref oDsOut, ref sError);
                        // Results of 1 or more show nothing. Among lower values, only -3, -2 and
                        // -1 have messages, and any other value below 1 is silent.
                        if (iErrorEncounted < 1)
                        {
                            DataSet oError = new DataSet();
                            DataTable oDT = new DataTable();
                            switch (iErrorEncounted)
                            {
                                case -3:
                                    // For -3 the user is asked first. The grid of documents that
                                    // could not be sent opens only when OK is chosen.
                                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7813"), 2400035, true), oTools.ApplicationName,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                    {
                                        DataRow odr = null;
                                        oDsOut.AcceptChanges();
                                        oDT.Columns.Add("IDOC_ID", typeof(int));
                                        oDT.Columns.Add("DOC_NO");
                                        oDT.Columns.Add("ERROR");
                                        // Each output row provides IDOC_ID, DOC_NO and ERROR_TEXT.
                                        // IDOC_ID is converted through its string form, so a blank
                                        // or non-numeric value throws into the outer catch.
                                        foreach (DataRow oDrIds in oDsOut.Tables[0].Rows)
                                        {
                                            odr = oDT.NewRow();
                                            odr["IDOC_ID"] = Convert.ToInt32(oDrIds["IDOC_ID"].ToString());
                                            odr["DOC_NO"] = oDrIds["DOC_NO"].ToString();
                                            odr["ERROR"] = oDrIds["ERROR_TEXT"].ToString();
                                            oDT.Rows.Add(odr);
                                        }

                                        // The columns are renamed to readable headers only after
                                        // the rows are filled, because the loop above writes them
                                        // by their short names.
                                        oDT.Columns["DOC_NO"].ColumnName = "Document Number";
                                        oDT.Columns["ERROR"].ColumnName = "Error Description";
                                        oDT.AcceptChanges();
                                        oError.Merge(oDT);
                                        oError.AcceptChanges();

                                        // IDOC_ID is passed to the help grid by name as an extra
                                        // column argument alongside the error data.
                                        Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid("The following documents could not be Sent", oError, "IDOC_ID");
                                        oFrmHelpGrid.ShowDialog();
                                    }
                                    break;

                                case -2:
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6610"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                                case -1:
                                    // For -1 the text filled in by BulkRoute is shown as it is.
                                    MessageBox.Show(sError, oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Reports the outcome of assigning workflows from a table holding one row per document,
        /// with DOC_NO, DOC_DESCRIPTION and ERROR_MSG columns. A null or empty table does nothing.
        /// Exceptions, such as from a missing column, are logged rather than shown. The sErr
        /// parameter is not written here.
        /// </summary>
        public void ManageErrorsOfAssignWF(ref DataTable oDtAssignDoc, ref string sErr)
        {
            
            try
            {
                if (oDtAssignDoc != null && oDtAssignDoc.Rows.Count > 0)
                {
                    // When every row has a null or empty ERROR_MSG, only the message M_872 is
                    // shown and the method ends.
                    if (oDtAssignDoc.Select("ISNULL(ERROR_MSG,'')=''").Length == oDtAssignDoc.Rows.Count)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_872"), oTools.ApplicationName, MessageBoxButtons.OK,
MessageBoxIcon.Information);
                        return;
                    }
                    // This is reached when at least one row has a non-empty ERROR_MSG. The filter
                    // treats null and empty text the same through ISNULL.
                    if (oDtAssignDoc.Select("ISNULL(ERROR_MSG,'')<>''").Length > 0)//There are some entries with error
                    {
                        // Choosing No on M_1163 ends the method without showing the error grid.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_1163"), oTools.ApplicationName, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                                return;
                            
                        }
                        DataTable dErr = null;
                        // A second Select returns the same error rows that triggered the prompt.
                        // These rows are copied into a display table with readable column headers.
                        DataRow[] rError = oDtAssignDoc.Select("ISNULL(ERROR_MSG,'')<>''");
                        if (rError.Length > 0)
                        {
                            dErr = new DataTable();
                            dErr.Columns.Add("Document Number");
                            dErr.Columns.Add("Document Description");
                            dErr.Columns.Add("Error Message");
                            dErr.AcceptChanges();
                            // Values are copied as objects, so a DBNull description stays DBNull
                            // in the grid.
                            foreach (DataRow dr1 in rError)
                            {
                                DataRow drNew = dErr.NewRow();
                                drNew["Document Number"] = dr1["DOC_NO"];
                                drNew["Document Description"] = dr1["DOC_DESCRIPTION"];
                                drNew["Error Message"] = dr1["ERROR_MSG"];
                                dErr.Rows.Add(drNew);

                            }
                            dErr.AcceptChanges();
                        }
                        if (dErr != null && dErr.Rows.Count > 0)
                        {
                            if (dErr.Columns.Contains("DOC_NO"))
                                dErr.Columns["DOC_NO"].ColumnName = "Document Number";
                            if (dErr.Columns.Contains("DOC_DESCRIPTION"))
                                dErr.Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                            if (dErr.Columns.Contains("ERROR_MSG"))
                                dErr.Columns["ERROR_MSG"].ColumnName = "Error Message";

                            // The grid takes a DataSet, so the error table is wrapped in a new one
                            // before the dialog opens modally.
                            DataSet dsError = new DataSet();
                            dsError.Tables.Add(dErr);
                            Utilities.frmHelpGrid frmHelpGrid = new Utilities.frmHelpGrid("Failed to assign workflow for the following document(s)", dsError);
                            frmHelpGrid.ShowDialog();
                        }
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                try
                {
                    // Both the full exception text and the short message are logged, with blank
                    // method and module fields. Errors while logging are ignored.
                    oTools.ErrorLog(e.ToString(), e.Message, " ", "DocumentTools", " Document");
                }
                catch { }

            }
        }

        /// <summary>
        /// This method is added to handle the Send
        /// </summary>
        public int ValidateOnSendToNextStage(int iDocId,int iShowPrompt, ref string sErr)
        {
            int iReturn = -1;
            Document.DocumentTools oDocument = new DocumentTools(ref oTools);
            Workflow.cWorkFlow oWF;
            oWF = new Workflow.cWorkFlow(ref oTools);
            DocumentTools oDocTools = new DocumentTools(ref oTools);

            try
            {
                // If the document's own workflow validates with 1, the document itself is sent.
                // Any other result is delegated to SentToNextStage, which looks for a linked task
                // or part.
                if (oWF.ValidateObjectWorkFlow(iDocId, "DOC", ref sErr) == 1)
                {
                    // With iShowPrompt 1, the send happens only if Prompt returns 1. Either way
                    // the method returns 1, even when the user declines.
                    if (iShowPrompt == 1)
                    {
                        if (oWF.Prompt("DOC", Enumerators.ObjectSendType.ToNextStageNew) == 1)
                        {
                            oDocument.Send(iDocId, "DOC");
                        }
                    }
                    else
                    {
                        oDocument.Send(iDocId, "DOC");
                    }
                }
                else
                {
                    // SentToNextStage's code is passed through unchanged: 0, 1, 2 or -1.
                    iReturn = SentToNextStage(iDocId, iShowPrompt, ref sErr);
                    return iReturn;
                }

                // A result of 1 means the send path was taken, not that the send completed. Send
                // reports its own errors in a dialog and returns nothing.
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// This method is added to handle the Next stage Acceptance and sending to next stage.
        /// </summary>
        public int SentToNextStage(int iDocId, int iShowPrompt, ref string sError)
        {
            int iReturn = -1;
            int iGuidedSend = 0;
            int iRunID = -1;
            int objectId = 0;
            string sMessage = string.Empty;
            string[] sCurSQlBlock = new string[1];
            DataSet oNewDS = null;
            Workflow.cWorkFlow oWF;
            oWF = new Workflow.cWorkFlow(ref oTools);
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                oNewDS = new DataSet();
                // The query finds objects linked to this document that have an active workflow run
                // (STATUS 0): tasks through WBS_OBJECTS with LINK_TYPE 0, and parts through
                // PART_DOCUMENTS with LINK_TYPE 0. Each row carries the object ID, its type, the
                // run ID and the guided flag.
                sCurSQlBlock[0] = "*,select WBSO.TASK_ID AS OBJECT_ID,'TASK' AS OBJECT_TYPE ,WF_RUN.RUN_ID,WF_RUN.GUIDED_UNGUIDED FROM WBS_OBJECTS WBSO INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=WBSO.TASK_ID  WHERE WBSO.OBJECT_ID =" + iDocId.ToString() + " AND WBSO.OBJECT_TYPE = 0 AND WF_RUN.OBJECT_TYPE='TSK' AND WF_RUN.STATUS=0 AND WBSO.LINK_TYPE=0 UNION ALL SELECT PD.PART_ID AS OBJECT_ID,'PART' AS OBJECT_TYPE ,WF_RUN.RUN_ID,WF_RUN.GUIDED_UNGUIDED FROM PART_DOCUMENTS PD INNER JOIN WF_RUN ON WF_RUN.OBJECT_ID=PD.PART_ID WHERE PD.IDOC_ID=" + iDocId.ToString() + " AND WF_RUN.OBJECT_TYPE='PRT' AND WF_RUN.STATUS=0 AND PD.LINK_TYPE=0";

                // The query goes through oTools' native connection, and the rows come back in
                // oNewDS.
                iReturn = oTools.GetData(oTools.Native, sCurSQlBlock, ref oNewDS, ref sError);

                // When GetData does not return 1 and leaves sError empty, no branch runs and the
                // method still reaches return 1.
                if (iReturn != 1)
                {
                    if (sError.Length > 0)
                        throw (new Exception(sError));
                }
                else if (iReturn == 1 && oNewDS != null && oNewDS.Tables.Count > 0)
                {
                    #region Get Run Id
                    // With no linked object in an active run, sError is set to M_4048 and 0 is
                    // returned, without throwing.
                    if (oNewDS.Tables[0].Rows.Count == 0)
                    {
                        sError = WMsg.MsgManager.GetMessage("M_4048");//You are not authorized to send this document/task/part.
                        return 0;
                    }
                    else if (oNewDS.Tables[0].Rows.Count > 1)
                    {
                        // With more than one candidate, 2 is returned and nothing is sent. The
                        // caller must handle that case.
                        return 2;
                    }
                    else
                    {
                        iReturn = -1;
                        sCurSQlBlock[0] = string.Empty;
                        // Unparsable values become 0. A non-numeric GUIDED_UNGUIDED therefore
                        // takes the unguided query below.
                        int.TryParse(oNewDS.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out objectId);
                        int.TryParse(oNewDS.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunID);
                        int.TryParse(oNewDS.Tables[0].Rows[0]["GUIDED_UNGUIDED"].ToString(), out iGuidedSend);

                        // Single quotes in the login name are doubled so the name stays inside the
                        // N'...' literal. A null login name is treated as empty.
                        string sLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");

                        // Both queries require an open routing-history row (STATUS 0,
                        // GUIDED_UNGUIDED 1) sent to the current login on the same active run. The
                        // guided form also requires the run itself to be guided.
                        if (iGuidedSend == 1)//Guided Send
                            sCurSQlBlock[0] = "*,select WR.OBJECT_TYPE,WFRH.SENT_TO"
                                            + " from WF_RUN_ROUTING_HISTORY WFRH,WF_RUN WR"
                                            + " WHERE WR.RUN_ID = WFRH.RUN_ID"
                                            + " AND WR.RUN_ID = " + iRunID.ToString() + ""
                                            + " and WR.GUIDED_UNGUIDED = 1 AND WFRH.GUIDED_UNGUIDED=1 and "
                                            + " WFRH.STATUS = 0 AND WR.STATUS = 0"
                                            + " and WFRH.SENT_TO =  N'" + sLoginName + "'";

                        else //UnGuided Send
                            sCurSQlBlock[0] = "*,select WR.OBJECT_TYPE,WFRH.SENT_TO"
                                            + " from WF_RUN_ROUTING_HISTORY WFRH,WF_RUN WR"
                                            + " WHERE WR.RUN_ID = WFRH.RUN_ID"
                                            + " AND WR.RUN_ID = " + iRunID.ToString() + ""
                                            + " AND WFRH.GUIDED_UNGUIDED=1 and "
                                            + " WFRH.STATUS = 0 AND WR.STATUS= 0"
                                            + " and WFRH.SENT_TO =  N'" + sLoginName + "'";

                        // The same oNewDS is passed again and is read afterwards as the result of
                        // this second query.
                        iReturn = oTools.GetData(oTools.Native, sCurSQlBlock, ref oNewDS, ref sError);
                        // If no matching routing row exists for the current user, the M_8008
                        // message is thrown and the caller receives -1 with that text.
                        if (iReturn != 1 || oNewDS == null || oNewDS.Tables.Count < 1 || oNewDS.Tables[0].Rows.Count < 1)
                            throw new Exception(WMsg.MsgManager.GetMessage("M_8008"));//There is no workflow activated for the document to send to next stage.

                        if (iReturn == 1 && oNewDS != null && oNewDS.Tables.Count > 0 && oNewDS.Tables[0].Rows.Count > 0)
                        {
                            // OBJECT_TYPE here comes from WF_RUN, so it is "TSK" or "PRT" rather
                            // than the TASK or PART labels from the first query. Any other value
                            // sends nothing and still returns 1.
                            sMessage = oNewDS.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                            if (sMessage.Equals("TSK"))
                            {
                                if (iShowPrompt == 1)
                                {
                                    // As for documents, the send only happens when Prompt returns
                                    // 1. Declining still returns 1.
                                    if (oWF.Prompt("TSK", Enumerators.ObjectSendType.ToNextStage) == 1)
                                    {
                                        oDocTools.Send(objectId, "TSK");
                                    }
                                }
                                else
                                {
                                    oDocTools.Send(objectId, "TSK");
                                }
                            }
                            else if (sMessage.Equals("PRT"))
                            {
                                if (iShowPrompt == 1)
                                {
                                    if (oWF.Prompt("PRT", Enumerators.ObjectSendType.ToNextStage) == 1)
                                    {
                                        oDocTools.Send(objectId, "PRT");
                                    }
                                }
                                else
                                {
                                    oDocTools.Send(objectId, "PRT");
                                }
                            }
                        }
                    }
                    #endregion
                }

                // A result of 1 covers a completed send, a declined prompt and an unmatched object
                // type.
                return 1;
            }
            catch (Exception ex)
            {
                sError = ex.Message;
                return -1;
            }
            finally
            {
                // Clearing in finally also runs after the early returns of 0 and 2.
                oNewDS = null;
                sCurSQlBlock[0] = string.Empty;
            }
        }

        /// <summary>
        /// Send from my activities
        /// </summary>
        /// <param name="iObjectId"></param>
        /// <param name="sObjectType"></param>
        public void Send(int iObjectId, string sObjectType)
        {
            int iReturn = -1;
            string sErr = string.Empty;
            DataSet oObjDetails = new DataSet();
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            Workflow.CommonSearch oSend = new Workflow.CommonSearch(ref oTools);
            try
            {
                // Loads the workspace details of the given object and type into oObjDetails, which
                // ShowWorkFlow then displays.
                iReturn = oWF.GetWorkSpaceObj(ref oObjDetails, sObjectType, iObjectId, ref sErr);

                // A non-1 result with empty error text does not stop the method. ShowWorkFlow is
                // still called with whatever oObjDetails holds.
                if (iReturn != 1)
                {
                    if (sErr.Trim() != "")
                        throw new Exception(sErr);
                }

                // Opens the workflow window on the Active tab in edit mode for the loaded object.
                iReturn = oSend.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Active, oObjDetails, Workflow.cWorkFlow.SendUIOption.Edit, ref sErr);

                if (iReturn != 1)
                {
                    if (sErr.Trim() != "")
                        throw new Exception(sErr);
                }
            }
            catch (Exception ex)
            {
                // Errors from either step are shown to the user here and are not passed back to
                // the caller.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }



        /// <summary>
        /// This method will enable relassigning WF from Document Explorer and Collection
        /// </summary>
        /// <param name="DocumentIdToReassign"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public int ReassignDocument(int DocumentIdToReassign, ref string ErrorMessage)
        {
            // ErrorMessage is cleared first, so any text found after the call came from this run.
            ErrorMessage = string.Empty;
            int iReturn = -1;
            DataSet oDocDetails = null;
            Workflow.cWorkFlow oWF = null;

            try
            {
                string sRunId = string.Empty;

                // The return code of the details lookup is not checked. If it leaves oDocDetails
                // null or without rows, the indexing below throws, and the catch turns that into
                // -1 with the exception text.
                Get_DocumentDetails(DocumentIdToReassign, ref oDocDetails, ref ErrorMessage);
                // Documents whose DOC_TYPE is DocumentInformation are rejected with message
                // M_10008 before any workflow object is created.
                if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == (int)NucleusEnumerators.Common.DocumentType.DocumentInformation)
                {
                    //Failed to reassign WF. Document to Reassign WF is 'Document Information' and does not support Workflow.
                    throw new ApplicationException(WMsg.MsgManager.GetMessage("M_10008"));
                }

                oWF = new Workflow.cWorkFlow(ref oTools);
                int iORDR_ID = -1;
                // ORDER_ID is placed on the workflow object before ShowReassignResources runs, so
                // that call sees it. A blank or non-numeric value becomes 0.
                int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iORDR_ID);
                oWF.iOrdr_Id = iORDR_ID;
                // Opens the reassignment UI for the current login and this document as a DCT
                // object, with 0 as the third argument.
                iReturn = oWF.ShowReassignResources(oTools.LoginName, DocumentIdToReassign, 0, Enumerators.ObjectType.DCT, ref ErrorMessage);

                // A negative result without text is not treated as an error and falls through to
                // the success code.
                if (iReturn < 0 && ErrorMessage.Length > 0)
                    throw new ApplicationException(ErrorMessage);

                // On success the method returns 1 with an empty ErrorMessage.
                iReturn = 1; //Success.
            }
            catch (Exception ex)
            {
                iReturn = -1; //Failed
                ErrorMessage = ex.Message;
            }
            finally
            {
                oDocDetails = null;
                oWF = null;
            }

            // The method returns 1 for success and -1 for any caught exception, with ErrorMessage
            // holding that exception's text.
            return iReturn;
        }

    }
}
