/*
 * Raises print requests for documents, either for one document or for a list of them. For one
 * document, SendPrintRequest checks print permission and shows a request dialog. It then inserts a
 * PRINT_MANAGER row numbered one past the highest REQUEST_ID, or reuses the user's existing row
 * with PRINT_STATUS 0, and adds or removes PRINT_DOC_OBJECT_LINK rows for the objects ticked or
 * unticked in the dialog. For a list, the other overload splits the documents by whether such a
 * row already exists, reports the blocked ones and passes the rest to a bulk request dialog. All
 * queries, dates, login names, messages and error logging go through the Tools object given to the
 * constructor.
 */
namespace Document
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Shared;
    using Utilities;
    using WMsg;

    public class PrintManager
    {
        /// <summary>
        /// Set to true only when the user cancels the single-document dialog; nothing in this class
        /// resets it, so it stays true for the rest of this instance's life, and the list overload
        /// never touches it.
        /// </summary>
        public bool bCancelClick = false;

        /// <summary>
        /// Created on the first single-document request and then reused by every later call on this
        /// instance.
        /// </summary>
        private WSecurity.CSecurity oCsecurity = null;

        /// <summary>
        /// Holds the result of the most recent print-permission check; it is reset to false before
        /// each check.
        /// </summary>
        private bool bSecurity = false;

        /// <summary>
        /// These three values are copied from the request dialog before it is disposed, and are
        /// later written into the PRINT_MANAGER insert as PURPOSE_CODE, COPIES and PRINT_COMMENT.
        /// </summary>
        private int iPurposeCode;
        private int iNoOfCopies;
        private string sPrintcomments;

        /// <summary>
        /// Shared by every method here for database access, message titles, the login name, the
        /// server id and error logging.
        /// </summary>
        private Tools oTools;
        private DataSet oDs = new DataSet();

        /// <summary>
        /// function for initialising the class
        /// </summary>
        /// <param name="roTools">Tools object to access log,tools function</param>
        public PrintManager(ref Tools roTools)
        {
            // Only the reference is kept, so later changes to the caller's Tools object, such as
            // its login name, show up in requests made afterwards.
            oTools = roTools;
        }

        /// <summary>
        /// Function to get the date
        /// </summary>
        /// <returns>string</returns>
        private string fGetDate()
        {
            // The result is placed as text inside an N'...' literal in the REQUEST_DATE column of
            // the insert, so whatever string comes back ends up stored there.
            int iRetVal1 = -1;
            string sErrorMsg="";
            string sDate="";
            string sResult="Error";
            try
            {
                //get the date
                iRetVal1 = oTools.GetDate(ref sDate, ref sErrorMsg);
                // A status other than 1 warns the user but still returns whatever sDate holds, so
                // the caller carries on with that value; only an exception makes this method
                // return the literal "Error".
                if (iRetVal1 != 1)
                {
                    MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return sDate;
                }
            }
            catch (Exception f)
            {
                //display the exception
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //write the entry into error log
                try
                {
                    // A failure while logging is swallowed so the original error is not hidden by
                    // a second one.
                    oTools.ErrorLog(f.ToString(), f.Message, " ", "PrintManager", " Document");
                }
                catch
                { }
                return sResult;
            }
            return sDate;
        }

        /// <summary>
        /// Function to get the max value
        /// </summary>
        /// <returns>int</returns>
        private int GetMaxValue()
        {
            int iRetVal = -1;
            string sErrorMsg = "";
            string[] squery = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // ISNULL turns the MAX of an empty table into 0, so the query always yields one
                // row with a number in it.
                squery[0] = "*, Select ISNULL(max(REQUEST_ID),0) from PRINT_MANAGER";
                //Executes the query
                iRetVal = oTools.GetData(oTools.Native, squery, ref oDs, ref sErrorMsg);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // On failure the GetData status code is returned in place of an ID, and the
                    // caller uses it as the request number.
                    return iRetVal;
                }
                // Example: with a highest REQUEST_ID of 41 the method returns 42; with an empty
                // table ISNULL gives 0 and the method returns 1. The DBNull branch also yields 1.
                if (oDs.Tables[0].Rows[0][0] == System.DBNull.Value)
                    iRetVal = 1;
                else
                {
                    // Goes through ToString and int.Parse, so a value outside int range throws,
                    // and the catch below returns -1.
                    iRetVal = int.Parse(oDs.Tables[0].Rows[0][0].ToString());
                    iRetVal++;
                }
            }
            catch (Exception f)
            {
                //dipslay the message
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //write the entry into error log
                try
                {
                    oTools.ErrorLog(f.ToString(), f.Message, " ", "PrintManager", " Document");
                }
                catch
                { }
            }
            // Returns the next ID on success, the GetData status on a query failure, or -1 after
            // an exception.
            return iRetVal;
        }

        /// <summary>
        /// Send the print request.
        /// </summary>
        /// <param name="Document_Id"></param>
        ///<param name="RevisionNo"></param>
        /// <param name="rsErr"></param>
        /// <returns>1 on success -1 on failure</returns>
        public int SendPrintRequest(int Document_Id, int RevisionNo, ref string rsErr)
        {
            // Starts at -1 so that every early return before a database call reports failure.
            int iRetVal = -1;
            int iRequestId = 0;
            string sErrorMsg = "";
            int iServerId;
            string sLoginName;
            string sPrintDate;
            string[] sQuery = new string[1]; string[] sErr = new string[1];
            DataSet oDs = new DataSet();

            try
            {
                // The security object needs the shared Tools object, so it is built on first use
                // rather than in the constructor.
                if (oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                // Checks print access for this document and the current login. On refusal rsErr
                // carries the reason back to the caller and no dialog is shown.
                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.IDOCS, Document_Id, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SEC_PRINT, ref rsErr);
                if (!bSecurity)
                {
                    return iRetVal;
                }
                // The dialog is given the document id. Its RequestID and ObjectDetails are still
                // read after it is disposed below.
                frmPrintRequest oFrm = new frmPrintRequest(ref oTools);
                oFrm.iDocID = Document_Id;
                oFrm.ShowDialog();
                // Cancelling copies the flag onto this instance so the caller can tell a cancel
                // apart from other -1 results.
                if (oFrm.bCancelClick)
                {
                    bCancelClick = oFrm.bCancelClick;
                    oFrm.Dispose();
                    return iRetVal;
                }
                iPurposeCode = oFrm.PrintPurpose;
                iNoOfCopies = oFrm.NoOfCopies;
                sPrintcomments = oFrm.PrintCOmments;
                oFrm.Dispose();
                //get the server id
                iServerId = oTools.ServerID;
                sLoginName = oTools.CompileSQL(oTools.LoginName);
                // The date and the next REQUEST_ID are fetched before the id checks below, so both
                // lookups run even when the request is then rejected.
                sPrintDate = fGetDate();
                // The new number is used for the insert and also for link rows when the dialog's
                // RequestID is 0.
                iRequestId = GetMaxValue();
                // Ids of zero or less are rejected with a message and -1.
                if (Document_Id <= 0)
                {
                    //ID doc id
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1858"), 718001, true),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRetVal = -1;
                    return iRetVal;
                }
                // Only negative revisions are rejected: revision 0 passes and -1 returns -1.
                if (RevisionNo < 0)
                {
                    //revision number
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1878"), 718002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRetVal = -1;
                    return iRetVal;
                }
                // Looks for a row from the current login for this document whose PRINT_STATUS is
                // 0; the branch below depends only on whether such a row comes back.
                sQuery[0] = "*, select * from PRINT_MANAGER where " +
                                "REQUEST_FROM = N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "'" +
                                "and IDOC_ID =" + Document_Id.ToString() + "AND PRINT_STATUS = 0";

                // The status code is not checked here; a failed lookup that leaves no table is
                // handled like "no existing request" and leads to an insert.
                iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDs, ref sErrorMsg);

                if (!(oDs != null && oDs.Tables.Count != 0) || oDs.Tables[0].Rows.Count == 0)
                {
                    // Written without quotes so that HANDLED_ON is stored as SQL NULL rather than
                    // as the text NULL.
                    string sHandledDate = "NULL";

                    // Text values, the login and the comment, pass through CompileSQL before they
                    // are placed inside N'...' literals; numeric values are written in directly.
                    sQuery[0] = "INSERT INTO PRINT_MANAGER " +
                      " (REQUEST_ID, IDOC_ID, REV_NO, COPIES, REQUEST_FROM, " +
                      " REQUEST_DATE, PRINT_STATUS, SRV_ID, PURPOSE_CODE, PRINT_COMMENT, HANDLED_ON)" +
                      " VALUES " +
                      " (" + iRequestId.ToString() + "," + Document_Id.ToString() + "," + RevisionNo.ToString() + ", " +
                      " " + iNoOfCopies.ToString() + ", N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "', " +
                      " N'" + sPrintDate + "', " + " " + (int)NucleusEnumerators.PrintStatus.Open + "," +
                      iServerId.ToString() + "," + iPurposeCode.ToString() + ", N'" +
                      oTools.CompileSQL(sPrintcomments) + "'," + sHandledDate + ")";

                    // A failed insert warns the user and returns its status, so no link rows are
                    // written for a request that was not stored.
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sQuery, ref sErr, ref sErrorMsg);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return iRetVal;
                    }
                }
                else if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // A dialog RequestID of -1 is replaced by the REQUEST_ID of the first matching
                    // row. If that value does not parse, TryParse leaves 0, and the link rows
                    // below then use the newly computed iRequestId.
                    if (oFrm.RequestID == -1)
                    {
                        int ReqId = 0;
                        int.TryParse(oDs.Tables[0].Rows[0]["REQUEST_ID"].ToString(), out ReqId);
                        oFrm.RequestID = ReqId;
                    }
                }

                //review baseline added
                if (oFrm.ObjectDetails != null)
                {
                    // Both arrays hold one slot more than there are rows. A slot stays null for
                    // the extra entry, for rows whose SELECTION is neither "1" nor "0", and for a
                    // RequestID that is neither 0 nor positive; the whole array, nulls included,
                    // is passed to ExecuteSQL.
                    string[] squeries = new string[oFrm.ObjectDetails.Rows.Count + 1];
                    string[] sQueryErrors = new string[oFrm.ObjectDetails.Rows.Count + 1];

                    for (int i = 0; i < oFrm.ObjectDetails.Rows.Count; i++)
                    {
                        // A ticked object gets a link row. The IF NOT EXISTS guard means that
                        // ticking an object that is already linked inserts nothing, so resending
                        // the same selection is harmless.
                        if (oFrm.ObjectDetails.Rows[i]["SELECTION"].ToString() == "1")
                        {
                            // RequestID 0 ties the link to the new number from GetMaxValue, and a
                            // positive RequestID ties it to the existing request. Any other value,
                            // such as -1 left in place when a new request was inserted, builds no
                            // statement for this row.
                            if (oFrm.RequestID == 0)
                            {
                                squeries[i] = "IF NOT EXISTS (SELECT * FROM PRINT_DOC_OBJECT_LINK WHERE "
                                           + " REQUEST_ID=" + iRequestId.ToString() + " AND "
                                           + "OBJECT_ID=" + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + " AND "
                                           + "OBJECT_REV_NO= " + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + " AND "
                                           + "OBJECT_TYPE=" + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + " ) "
                                           + "INSERT INTO PRINT_DOC_OBJECT_LINK " +
                                           "(REQUEST_ID, OBJECT_ID,OBJECT_TYPE,OBJECT_REV_NO) VALUES " +
                                           "(" + iRequestId.ToString() + "," + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + "," +
                                           oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + ", " + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + ")";

                            }
                            else if (oFrm.RequestID > 0)
                            {
                                squeries[i] = "IF NOT EXISTS (SELECT * FROM PRINT_DOC_OBJECT_LINK WHERE "
                                      + " REQUEST_ID=" + oFrm.RequestID.ToString() + " AND "
                                      + " OBJECT_ID=" + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + " AND "
                                      + "OBJECT_REV_NO= " + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + " AND "
                                      + "OBJECT_TYPE=" + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + " ) "
                                      + " INSERT INTO PRINT_DOC_OBJECT_LINK (REQUEST_ID, OBJECT_ID,OBJECT_TYPE,OBJECT_REV_NO) VALUES (" + oFrm.RequestID.ToString() + "," + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + "," + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + ", " + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + ")";
                            }
                        }
                        else if (oFrm.ObjectDetails.Rows[i]["SELECTION"].ToString() == "0")
                        {
                            // An unticked object has any existing link removed, and the IF EXISTS
                            // guard makes this a no-op when there is no link. The same RequestID
                            // choice as for inserts decides which request id the delete matches.
                            if (oFrm.RequestID == 0)
                            {
                                squeries[i] = "IF  EXISTS (SELECT * FROM PRINT_DOC_OBJECT_LINK WHERE "
                                       + "REQUEST_ID=" + iRequestId.ToString() + " AND "
                                      + "OBJECT_ID=" + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + " AND "
                                      + "OBJECT_REV_NO= " + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + " AND "
                                      + "OBJECT_TYPE=" + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + " ) "
                                           + "DELETE FROM  PRINT_DOC_OBJECT_LINK WHERE "
                                           + "REQUEST_ID=" + iRequestId.ToString() + " AND "
                                           + "OBJECT_ID=" + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + " AND "
                                           + "OBJECT_TYPE= " + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + " AND "
                                           + "OBJECT_REV_NO=" + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + " ";
                            }
                            else if (oFrm.RequestID > 0)
                            {
                                squeries[i] = "IF EXISTS (SELECT * FROM PRINT_DOC_OBJECT_LINK WHERE "
                                      + "REQUEST_ID=" + oFrm.RequestID.ToString() + " AND "
                                      + "OBJECT_ID=" + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + " AND "
                                      + "OBJECT_REV_NO= " + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + " AND "
                                      + "OBJECT_TYPE=" + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + " ) "
                                           + "DELETE FROM  PRINT_DOC_OBJECT_LINK WHERE "
                                           + "REQUEST_ID=" + oFrm.RequestID.ToString() + " AND "
                                           + "OBJECT_ID=" + oFrm.ObjectDetails.Rows[i]["OBJECT_ID"]?.ToString() + " AND "
                                           + "OBJECT_TYPE= " + oFrm.ObjectDetails.Rows[i]["OBJECT_TYPE"]?.ToString() + " AND "
                                           + "OBJECT_REV_NO=" + oFrm.ObjectDetails.Rows[i]["OBJECT_REV_NO"]?.ToString() + " ";
                            }
                        }
                    }
                    // All link inserts and deletes run in one call; a non-1 status warns the user
                    // and is returned.
                    iRetVal = oTools.ExecuteSQL(oTools.Native, squeries, ref sQueryErrors, ref sErrorMsg);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return iRetVal;
                    }
                }
            }
            catch (Exception f)
            {
                // Exceptions are shown and logged rather than rethrown. iRetVal keeps the last
                // status, so an exception after a successful insert can still return 1.
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(f.ToString(), f.Message, " ", "PrintManager", " Document");
                }
                catch
                { }
            }
            // Returns the status of the last database call that ran: the link batch, the insert,
            // or, when an existing request was reused and the dialog gave no object list, the
            // lookup itself.
            return iRetVal;
        }

        /// <summary>
        /// Expects table 0 with IDOC_ID, REVISION_NO and NUMBER_OF_COPIES. It returns 1 only when
        /// the bulk dialog closes without a cancel, and -1 in every other case. On an exception the
        /// message is placed in ErrorOnFailure instead of being shown.
        /// </summary>
        public int SendPrintRequest(DataSet oDsDocumentList, ref string ErrorOnFailure)
        {
            DataSet oDsDocuments = new DataSet();
            DataSet oDsDocumentsToOpenRequestNotExist = new DataSet();
            DataSet oDsCheckOpenRequest = new DataSet();
            DataRow oDrDocuments;

            int iDocumentId = -1;
            int iRetVal = -1;
            string sErrorMsg = string.Empty;
            string sMsg = string.Empty;
            string[] sSqlQuery = new string[1];
            int Count = -1;

            try
            {
                #region Validate Input DataSet
                //After data has been loaded in DataSet, to denote actual revision number, the column revisionNo has been renamed to INT_REV_NO
                //So rename it back to the actual column name.

                if (!oDsDocumentList.Tables[0].Columns.Contains("REVISION_NO")
                    && oDsDocumentList.Tables[0].Columns.Contains("INT_REV_NO"))
                {
                    // The rename only happens when REVISION_NO is missing, so a table that has
                    // both columns keeps INT_REV_NO under its own name.
                    oDsDocumentList.Tables[0].Columns["INT_REV_NO"].ColumnName = "REVISION_NO";
                }

                // Every failed check throws, and the catch below turns that into ErrorOnFailure
                // and -1.
                if (oDsDocumentList == null || oDsDocumentList.Tables.Count == 0 || oDsDocumentList.Tables[0].Rows.Count == 0 || !oDsDocumentList.Tables[0].Columns.Contains("IDOC_ID") ||
                    !oDsDocumentList.Tables[0].Columns.Contains("REVISION_NO") || !oDsDocumentList.Tables[0].Columns.Contains("NUMBER_OF_COPIES"))
                    throw (new System.Exception("Supplied list of documents are not valid"));

                // Only the first row's copy count is checked. Example: "0" throws this message,
                // while a non-numeric value throws a format error, which is reported the same way.
                if (Convert.ToInt32(oDsDocumentList.Tables[0].Rows[0]["NUMBER_OF_COPIES"].ToString()) == 0)
                    throw (new Exception("Number of Copies should be greater than zero"));

                // Clone copies the schema without rows, so both tables start empty but can take
                // imported rows with the same columns.
                oDsDocuments = oDsDocumentList.Clone();
                oDsDocumentsToOpenRequestNotExist = oDsDocumentList.Clone();
                #endregion
                //After checking for input dataset being valid
                //Check if print request already exists for each document; such documents are collected in oDsDocuments to show error messages,
                //the others are added in oDsDocumentsToOpenRequestNotExist, for which the print request is raised

                if (oDsDocumentList != null && oDsDocumentList.Tables.Count > 0 && oDsDocumentList.Tables[0].Rows.Count > 0)
                {
                    Count = oDsDocumentList.Tables[0].Rows.Count;
                    for (int icount = 0; icount < Count; icount++)
                    {
                        oDrDocuments = oDsDocumentList.Tables[0].Rows[icount];
                        // An IDOC_ID that does not parse leaves iDocumentId at 0, and the lookup
                        // then runs for id 0.
                        int.TryParse(oDrDocuments["IDOC_ID"].ToString(), out iDocumentId);

                        sSqlQuery[0] = "*, select * from PRINT_MANAGER where " +
                                        "REQUEST_FROM = N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "'" +
                                        "and IDOC_ID =" + iDocumentId.ToString() + "AND PRINT_STATUS = 0";

                        // One lookup runs per document. Any non-1 status aborts the whole list
                        // through the exception below, before any dialog is shown.
                        iRetVal = oTools.GetData(oTools.Native, sSqlQuery, ref oDsCheckOpenRequest, ref sMsg);

                        if (iRetVal != 1)
                            throw (new Exception(sMsg));

                        // Each input row goes to exactly one of the two tables. Example: of three
                        // documents where only the second has a matching row, oDsDocuments gets
                        // one row and the other table gets two.
                        if (oDsCheckOpenRequest != null && oDsCheckOpenRequest.Tables.Count > 0 && oDsCheckOpenRequest.Tables[0].Rows.Count > 0)
                            oDsDocuments.Tables[0].ImportRow(oDrDocuments);
                        else
                            oDsDocumentsToOpenRequestNotExist.Tables[0].ImportRow(oDrDocuments);
                    }

                    //show error messages of selected documents to User only if the number of documents in Dataset oDsDocuments is greater than Zero

                    if (oDsDocuments.Tables[0].Rows.Count > 0)
                    {
                        DataRow drErrorDocuments;
                        DataTable dtPrintError = null;

                        #region Create dataTable to save error message details

                        // dtPrintError was set to null just above, so this table is always built
                        // here.
                        if (dtPrintError == null)
                        {
                            dtPrintError = new DataTable("Table_0");
                            dtPrintError.Columns.Add("DOC_NO");
                            dtPrintError.Columns.Add("DOC_DESCRIPTION");
                            dtPrintError.Columns.Add("VERSION_NO");
                            dtPrintError.Columns.Add("REVISION_NO");
                            dtPrintError.Columns.Add("IS_PERMITTED");
                            dtPrintError.AcceptChanges();
                        }

                        #endregion

                        foreach (DataRow dr in oDsDocuments.Tables[0].Rows)
                        {
                            drErrorDocuments = dtPrintError.NewRow();
                            // Only columns present in the input are copied; missing ones stay
                            // DBNull in the report row.
                            if (oDsDocuments.Tables[0].Columns.Contains("DOC_NO"))
                                drErrorDocuments["DOC_NO"] = dr["DOC_NO"];

                            if (oDsDocuments.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                drErrorDocuments["DOC_DESCRIPTION"] = dr["DOC_DESCRIPTION"];

                            if (oDsDocuments.Tables[0].Columns.Contains("VERSION_NO"))
                                drErrorDocuments["VERSION_NO"] = dr["VERSION_NO"];

                            if (oDsDocuments.Tables[0].Columns.Contains("REVISION_NO"))
                                drErrorDocuments["REVISION_NO"] = dr["REVISION_NO"];

                            // Every row is reported for the same reason, since an existing request
                            // is the only way a row reaches this table.
                            drErrorDocuments["IS_PERMITTED"] = "Open print request already exist.";
                            dtPrintError.Rows.Add(drErrorDocuments);
                            dtPrintError.AcceptChanges();
                        }

                        DataSet dsDetails = new DataSet();
                        dsDetails.Tables.Add(dtPrintError);
                        dsDetails.AcceptChanges();

                        // The columns are renamed to readable headings only after the rows are
                        // filled, because the fill code uses the original names.
                        dsDetails.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                        dsDetails.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                        dsDetails.Tables[0].Columns["VERSION_NO"].ColumnName = "Version Number";
                        dsDetails.Tables[0].Columns["REVISION_NO"].ColumnName = "Revision Number";
                        dsDetails.Tables[0].Columns["IS_PERMITTED"].ColumnName = "Reason";
                        dsDetails.AcceptChanges();

                        //show confirmation messages to User that print request cannot be raised for some documents, do you wish to continue for others

                        if (oDsDocumentsToOpenRequestNotExist != null && oDsDocumentsToOpenRequestNotExist.Tables.Count > 0 &&
                            oDsDocumentsToOpenRequestNotExist.Tables[0].Rows.Count > 0)
                        {
                            //Show Window Style messages if documents for which the request can be raised exist

                            frmMessageDetails oFrm = new frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref oTools);
                            oFrm.sShowMessage = "Print request cannot be raised for some of the selected documents. Do you want to \r\ncontinue with other documents.";
                            oFrm.sDetailedMsg = "Print request cannot be raised for these documents.";
                            oFrm.UIFrom = "Fast trak";
                            oFrm.oDsDetails = dsDetails;
                            oFrm.ShowDialog();
                            if (oFrm.DialogResult != "OK")
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            //Show simple message box if no documents remain for which the request can be raised

                            frmHelpwithExport oFrmHelpwithExport = new frmHelpwithExport("Print request cannot be raised for some of selected documents.  Do you want to see the details?", dsDetails, "", ref oTools);
                            oFrmHelpwithExport.ShowDialog();
                            return -1;
                        }
                    }

                    #region Open UI and pass Datatable to raise print request

                    if (oDsDocumentsToOpenRequestNotExist != null && oDsDocumentsToOpenRequestNotExist.Tables.Count > 0 &&
                        oDsDocumentsToOpenRequestNotExist.Tables[0].Rows.Count > 0)
                    {
                        // Only the documents without a matching request are passed on. The
                        // dialog's cancel flag decides between -1 and 1.
                        frmPrintRequestBulk oFrm = new frmPrintRequestBulk(ref oTools, oDsDocumentsToOpenRequestNotExist);
                        oFrm.ShowDialog();
                        if (oFrm.bCancelClick)
                        {
                            return -1;
                        }

                        return 1;
                    }
                    #endregion
                }
                return -1;
            }
            catch (Exception f)
            {
                // Unlike the single-document overload, errors are handed back to the caller
                // through ErrorOnFailure instead of a message box.
                ErrorOnFailure = f.Message;
                //write the entry into error log
                try
                {
                    oTools.ErrorLog(f.ToString(), f.Message, " ", "PrintManager", " Document");
                }
                catch { }
                return -1;
            }
        }
    }
}
