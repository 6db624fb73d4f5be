/*
 * Sends the selected documents by mail and lets the user assign a workflow to a document.
 * SendDocMail reads the user's external-mail deny flag and send-mail option, then takes its
 * distribution options from cached per-user flags (SendMailCache) or from a dialog, and stores
 * them in the shared field oDs_Fetch_Details. Each document is then checked for view access;
 * refusals are written to an ERROR column, the refused rows are shown to the user, and the
 * permitted documents are listed in a generated body and sent. SendDocMailTransmittal follows the
 * same security and body steps but gets its recipients from GetMailUsersForMailTrasmittal.
 * AssignWorkflowToObjects copies a workflow dialog's choices back through ref parameters and the
 * field iUnguidedWfStage, and CanRoute reports from ORIGIN_CODE whether the login is read-only.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Shared;
using WMsg;
using Utilities;
using WSecurity;

namespace Document
{
    /// <summary>
    /// Contains all the operations that can be performed on Documents
    /// </summary>
    
    public partial class DocumentTools : IDisposable
    {
        #region send mail document

        /// <summary>
        /// Sends a Mail to Outlook
        /// </summary>
        /// <param name="oDt">Table containig IDoc,InternalRev,VersionNo</param>
        /// <param name="rsErr">will contain error if any</param>
        /// <returns>-1 - For Failure,1 - For Success</returns>
       

        public int SendDocMail(DataTable oDt,ref string rsErr)
        {
            //oDt will have Idoc,INt and Version No for documents

            int iStatus = 1;
            int iIdoc = 0;
            string sTo = "";
            string sTmp = "";
            string sMailText = "";
            string sSilentChk = "";
            string[] sSQL = new string[1];
            // The mailer is built on the shared oTools, so it uses the same connection and login
            // as the queries below.
            MailTools oMail = new MailTools(ref oTools);
            DataSet oDataset = new DataSet();
            // The three tables are added to oDataset in the order TO, CC, ATTACHMENTS, so the
            // attachment table is also reachable later as Tables[2].
            DataTable oDtTo = new DataTable("TO");
            DataTable oDtCC = new DataTable("CC");
            DataTable oDtAttNames = new DataTable("ATTACHMENTS");
            DataRow oRow;
            DataRow[] arrRow = null;
            bool bSendMail = true;
            bool bInvalidDoc = false;
            DataSet ds = new DataSet();
            DataSet dsReadOnlyUser = new DataSet();
            // Set from DENY_EXT_MAIL. 1 sends through oTools.oIShowObj.SendDocsByMail. Any other
            // value, including a missing row or a non-numeric value (TryParse leaves 0), takes the
            // SendMailToOutlook path.
            int iDenyMailAccess = 0;
            // Set from USER_CACHE.SEND_MAIL_OPTION. 1 builds the distribution options from cached
            // flags instead of showing the options dialog.
            int iOutlook = 0;
            try
            {
                try
                {
                // A null or empty table returns -1 with a message before any database or UI work
                // is done.
                if ((oDt == null) || (oDt.Rows.Count < 1))
                {
                    iStatus = -1;
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6483"), (int)NucleusEnumerators.DefaultMessage.DEF_NOLIST_OBJDTLS, true);
                    return iStatus;
                }

                // Check deny extenal mail access 
                sSQL[0] = "*,SELECT DENY_EXT_MAIL FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // If the deny-flag read does not return status 1, that status is passed back with
                // the M_6139 text and nothing else runs.
                iStatus = oTools.GetData(oTools.Native, sSQL, ref dsReadOnlyUser, ref sTmp);
                if (iStatus != 1)
                {
                    rsErr = MsgManager.GetMessage("M_6139");
                    return iStatus;
                }

                if (dsReadOnlyUser != null && dsReadOnlyUser.Tables.Count > 0 && dsReadOnlyUser.Tables[0].Rows.Count > 0)
                {
                    // TryParse leaves iDenyMailAccess at 0 when the value is empty or not a
                    // number, so such users are treated as allowed to mail.
                    int.TryParse(dsReadOnlyUser.Tables[0].Rows[0]["DENY_EXT_MAIL"].ToString(), out iDenyMailAccess);
                }

                // Distribution options are gathered only for users without the deny flag. For
                // denied users oDs_Fetch_Details is not touched here and is not read later.
                if (iDenyMailAccess != 1)
                {
                    DataSet dsSendMailOption = new DataSet();
                    iStatus = -1;
                    sSQL[0] = "*, SELECT SEND_MAIL_OPTION FROM USER_CACHE WHERE LOGIN_NAME LIKE  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    // The status of this read is not tested. If no USER_CACHE row comes back,
                    // iOutlook stays 0 and the dialog path is taken.
                    iStatus = oTools.GetData(oTools.Native, sSQL, ref dsSendMailOption, ref sTmp);

                    if (dsSendMailOption != null && dsSendMailOption.Tables.Count > 0 && dsSendMailOption.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(dsSendMailOption.Tables[0].Rows[0]["SEND_MAIL_OPTION"].ToString(), out iOutlook);
                    }

                    if (iOutlook == 1)
                    {
                        DataSet dsShowDistributionOption = new DataSet();
                        sTmp = string.Empty;
                        // sTmp is cleared first because SendMailCache writes to it only through
                        // GetData. An empty value afterwards is taken to mean the cached options
                        // loaded.
                        SendMailCache(ref dsShowDistributionOption, ref sTmp);
                        // When sTmp is not empty, oDs_Fetch_Details keeps whatever an earlier call
                        // on this instance left in it.
                        if (sTmp == string.Empty)
                            oDs_Fetch_Details = dsShowDistributionOption;
                    }
                    else
                    {
                        // The dialog gets its own DataSet holding the documents, and on
                        // confirmation it hands back the distribution options in odsDistribution.
                        frmDistributionOptions oNDistributionOpts = new frmDistributionOptions(ref oTools);
                        oNDistributionOpts.sPurpose = "Document";
                        DataSet ds1_Dtn = new DataSet();
                        // A DataTable can belong to only one DataSet at a time, so a copy of oDt
                        // is added and the caller's table stays where it is.
                        ds1_Dtn.Tables.Add(oDt.Copy());
                        oNDistributionOpts.odsDistribution = ds1_Dtn;
                        oNDistributionOpts.ShowDialog();
                        // bFormClose marks a confirmed dialog. Closing it any other way returns 1
                        // with rsErr untouched, so callers see a successful no-op rather than an
                        // error.
                        if (oNDistributionOpts.bFormClose)
                        {
                            oDs_Fetch_Details = oNDistributionOpts.odsDistribution;
                        }
                        else
                        {
                            iStatus = 1;
                            return iStatus;
                        }

                    }
                }
                // ds is reset here and later holds the refused rows shown in the partial-failure
                // dialog.
                ds = new DataSet();

                oDataset.Tables.Add(oDtTo);
                oDataset.Tables.Add(oDtCC);
                oDataset.Tables.Add(oDtAttNames);

                oDataset.Tables["TO"].Columns.Add("LOGIN_NAME");
                // ATTACHMENTS holds one typed row per permitted document. The mailer and the body
                // builder read only this table, not oDt.
                oDataset.Tables["ATTACHMENTS"].Columns.Add("IDOC_ID", Type.GetType("System.Int32"));
                oDataset.Tables["ATTACHMENTS"].Columns.Add("INT_REV_NO", Type.GetType("System.Int32"));
                oDataset.Tables["ATTACHMENTS"].Columns.Add("VERSION_NO", Type.GetType("System.Int32"));

                // The ERROR column is added to the caller's own table, so the caller sees it, and
                // any refusal reasons written below, after the call.
                if (!oDt.Columns.Contains("ERROR"))
                    oDt.Columns.Add("ERROR", typeof(System.String));
                // Committing here means rows edited in the loop later count as modified against
                // this state.
                oDt.AcceptChanges();
                oDataset.AcceptChanges();

                oRow = oDataset.Tables["TO"].NewRow();
                oRow["LOGIN_NAME"] = oTools.LoginName;
                oDataset.AcceptChanges();

                    foreach (DataRow DR in oDt.Rows)
                    {
                        // Convert.ToInt32 throws on an empty or non-numeric IDOC_ID. The outer
                        // catch then returns -1 with the exception text.
                        iIdoc = Convert.ToInt32(DR["IDOC_ID"].ToString().Trim());


                        // The security object is created on first use and kept on the instance, so
                        // later calls and the transmittal method reuse it.
                        if (oCsecurity == null)
                            oCsecurity = new CSecurity(ref oTools);
                        bSecurity = false;
                        // Checks view access (SecurityAccess.V) for the current login. sSilentChk
                        // receives the refusal reason text, which decides how the refusal is
                        // reported.
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iIdoc, oTools.LoginName, CSecurity.SecurityAccess.V, ref sSilentChk);
                        if (!bSecurity)
                        {
                            // With exactly one document and a reason, the refusal goes into a
                            // message box and the method returns 1. Nothing is sent and no error
                            // string is set.
                            if (oDt.Rows.Count == 1 && sSilentChk != string.Empty)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1617") + " " + sSilentChk, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                iStatus = 1;
                                return iStatus;
                            }
                            else
                            {
                                // With several documents, the reason is appended to ERROR. A
                                // refusal with an empty reason leaves ERROR null, so that document
                                // gets no attachment row and is not listed among the failures.
                                if (sSilentChk != string.Empty)
                                {
                                    DR["ERROR"] = DR["ERROR"]?.ToString() + (WMsg.MsgManager.GetMessage("M_1617") + (" " + sSilentChk));
                                }
                                // iStatus is overwritten by SendMailToOutlook on the normal path.
                                // On the deny-flag path it is not, so this -1 survives to the
                                // check after sending.
                                iStatus = -1;
                            }
                        }
                        else
                        {


                        // Only documents that pass the security check become attachment rows. The
                        // body lists these rows and the mailer sends them.
                        oRow = oDataset.Tables["ATTACHMENTS"].NewRow();
                        oRow["IDOC_ID"] = Convert.ToInt32(DR["IDOC_ID"].ToString().Trim());
                        oRow["INT_REV_NO"] = Convert.ToInt32(DR["INT_REV_NO"].ToString().Trim());
                        oRow["VERSION_NO"] = Convert.ToInt32(DR["VERSION_NO"].ToString().Trim());
                        oDataset.Tables["ATTACHMENTS"].Rows.Add(oRow);
                        oDataset.AcceptChanges();

                        }

                    }

                    rsErr = string.Empty;
                    // Any row with a non-null ERROR is collected. This includes rows whose ERROR
                    // column already held values when the caller passed the table in.
                    arrRow = oDt.Select("ERROR IS NOT NULL");
                    if (arrRow.Length > 0)
                    {
                        string sMessageForNotOLE = "";
                        DataSet ds1;
                        DataSet ds1_documentname;
                        // Every document failed: the reasons are shown in a grid and the method
                        // returns 1 without sending anything.
                        if (arrRow.Length == oDt.Rows.Count)
                        {
                            ds1 = new DataSet();
                            ds1_documentname = new DataSet();

                            // Merging the rows gives each DataSet a copy with the source schema.
                            // ds1 is trimmed for display while ds1_documentname is the one
                            // enumerated, because removing columns from the collection being
                            // enumerated would throw.
                            ds1.Merge(arrRow);
                            ds1_documentname.Merge(arrRow);

                            sMessageForNotOLE = "Cannot perform send mail operation for the selected document(s).";
                            // Trimming happens only when more than one row failed. A single failed
                            // row is shown with all of its columns.
                            if (ds1_documentname != null && ds1_documentname.Tables.Count > 0 && ds1_documentname.Tables[0].Rows.Count > 1)
                            {
                                // Every column except the eight named below is dropped from ds1.
                                // The test uses Caption, which equals ColumnName unless it was set
                                // elsewhere.
                                foreach (DataColumn dc in ds1_documentname.Tables[0].Columns)
                                {

                                    if (dc.Caption != "IDOC_ID")
                                    {
                                        if (dc.Caption != "DOC_NO")
                                        {
                                            if (dc.Caption != "ORDER_NO")
                                            {
                                                if (dc.Caption != "ORDER_DESC")
                                                {
                                                    if (dc.Caption != "USER_REV_NO")
                                                    {
                                                        if (dc.Caption != "LCS_REV_USER_NO")
                                                        {
                                                            if (dc.Caption != "ERROR")
                                                            {
                                                                if (dc.Caption != "WARNING")
                                                                {

                                                                    ds1.Tables[0].Columns.Remove(dc.ColumnName);
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                ds1.AcceptChanges();
                            }
                            if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                            {
                                // Only display captions are renamed. Column names stay as they
                                // are, so "IDOC_ID" still works as the key passed to the grid.
                                foreach (DataColumn dc in ds1.Tables[0].Columns)
                                {
                                    if (dc.Caption == "DOC_NO")
                                        dc.Caption = "Document Number";
                                    else if (dc.Caption == "ORDER_NO")
                                        dc.Caption = "Project ID";
                                    else if (dc.Caption == "ORDER_DESC")
                                        dc.Caption = "Project Description";
                                    else if (dc.Caption == "USER_REV_NO")
                                        dc.Caption = "Internal Revision Number";
                                    else if (dc.Caption == "LCS_REV_USER_NO")
                                        dc.Caption = "User Revision Number";
                                    else if (dc.Caption == "ERROR")
                                        dc.Caption = "Failure Reason";
                                    else if (dc.Caption == "WARNING")
                                        dc.Caption = "Warnings";
                                }
                                ds1.AcceptChanges();
                                frmHelpGrid ofrmHlp = new frmHelpGrid(sMessageForNotOLE, ds1, "IDOC_ID");
                                ofrmHlp.ShowDialog();
                                ds1 = null;
                                ds1_documentname = null;
                            }
                            iStatus = 1;
                            return iStatus;
                        }
                        else
                        {
                            // Some documents failed: the user is asked whether to go on with the
                            // ones that passed, and the failed rows are shown alongside the
                            // question.
                            sMessageForNotOLE = "Cannot perform send mail operation for some of the document(s).\nDo you want to continue the operation with the other possible documents?";
                            ds.Merge(arrRow);

                            frmMessageDetails ofrmMsgDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                            ofrmMsgDetails.sShowMessage = sMessageForNotOLE;
                            ofrmMsgDetails.UIFrom = "Send Mail";
                            ofrmMsgDetails.oDsValues = ds;
                            ofrmMsgDetails.ShowDialog();

                            // DialogResult here is a string on frmMessageDetails. "OK" continues,
                            // and "Cancel" or "No" return 1 with an empty rsErr. Any other value
                            // falls through and continues the same way as "OK".
                            if (ofrmMsgDetails.DialogResult == "OK")
                            {
                                bSendMail = true;
                                bInvalidDoc = true;
                            }
                            else if (ofrmMsgDetails.DialogResult == "Cancel")
                            {
                                bSendMail = false;
                                rsErr = string.Empty;
                                iStatus = 1;
                                return iStatus;
                            }
                            else if (ofrmMsgDetails.DialogResult == "No")
                            {
                                bSendMail = false;
                                rsErr = string.Empty;
                                iStatus = 1;
                                return iStatus;
                            }
                        }
                    }


                    oMail.DocMail = 1;
                    // sMailText is still empty at this point, so the body below is built on every
                    // call that gets this far.
                    if (sMailText.Trim().Length == 0)
                    {
                        string[] sSql = new string[1];
                        string sIdocIDs = string.Empty;
                        StringBuilder oSbMailMsg = new StringBuilder();
                        // Tables[2] is ATTACHMENTS. Its IDs are joined with commas, e.g. rows 12,
                        // 15 and 40 give "12,15,40" for the IN list.
                        foreach (DataRow dr in oDataset.Tables[2].Rows)
                        {
                            if (sIdocIDs.Length > 0)
                            {
                                sIdocIDs += ",";
                            }
                            sIdocIDs += dr["IDOC_ID"].ToString();
                        }
                        // When no document got an attachment row, the list section is skipped and
                        // the body holds only the closing text.
                        if (sIdocIDs.Trim().Length > 0)
                        {
                            if (iDenyMailAccess != 1)
                            {
                                // When any distribution row has DOC_TYPE 1, the opening line
                                // depends on the row count: more than one row mentions associated
                                // documents, and exactly one row does not.
                                if (oDs_Fetch_Details.Tables[0].AsEnumerable().Any(row => 1 == row.Field<int>("DOC_TYPE")))
                                {
                                    if (oDs_Fetch_Details.Tables[0].Rows.Count > 1)
                                    {
                                        oSbMailMsg.Append("\n\nFollowing documents and associated documents are published for your reference.\n\n");
                                    }
                                    else if (oDs_Fetch_Details.Tables[0].Rows.Count == 1)
                                    {
                                        oSbMailMsg.Append("\n\nFollowing documents are published for your reference.\n\n");
                                    }
                                    else
                                    {
                                        iStatus = 1;
                                        return iStatus;
                                    }
                                }
                                else
                                {
                                    // Without a DOC_TYPE 1 row, at least one option row gives the
                                    // associated-documents wording. No option rows at all returns
                                    // 1 without sending.
                                    if (oDs_Fetch_Details.Tables[0].Rows.Count >= 1)
                                    {
                                        oSbMailMsg.Append("\n\nAssociated documents for the following documents are published for your reference.\n\n");
                                    }
                                    else
                                    {
                                        iStatus = 1;
                                        return iStatus;
                                    }
                                }
                            }
                            else
                            {
                                oSbMailMsg.Append("\n\nFollowing documents are published for your reference.\n\n");
                            }
                            // The IN list comes from the integer IDOC_ID column, so it holds only
                            // digits and commas.
                            sSql[0] = "*,SELECT DOC_NO,DOC_DESCRIPTION FROM DOC_INFO WHERE IDOC_ID IN ( " + sIdocIDs + ")";
                            DataSet dsDocNo = null;
                            int iConn = oTools.GetData(oTools.Native, sSql, ref dsDocNo, ref sTmp);
                            // If the lookup fails or finds nothing, the body carries no document
                            // lines but sending still goes ahead.
                            if (iConn == 1 && dsDocNo != null && dsDocNo.Tables.Count > 0 && dsDocNo.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in dsDocNo.Tables[0].Rows)
                                {
                                    oSbMailMsg.Append("Document Number : " + dr["DOC_NO"].ToString() + "\t\t\t Document Description : " + dr["DOC_DESCRIPTION"].ToString() + "\n");
                                }
                            }
                        }
                        oSbMailMsg.Append("\nThis mail is generated from Wrench Enterprise. ");
                        oSbMailMsg.Append("\nYou can reply to this message by clicking on the Reply button on your email program.");
                        oSbMailMsg.Append("\n\nDisclaimer: The information in this message may be privileged. If you have received it by " +
                                              " mistake please notify the sender by return e-mail " +
                                              " and delete the message from your system. " +
                                               " Any unauthorized use or dissemination of this message in whole or in part is strictly " +
                                              " prohibited.");
                        sMailText = oSbMailMsg.ToString();
                    }

                    // Users with the deny flag send through oIShowObj with the attachment set and
                    // the built text. Its result is not read, so iStatus keeps the value left by
                    // the security loop.
                    if (iDenyMailAccess == 1)
                    {
                        oTools.oIShowObj.SendDocsByMail(oDataset, sTo, sMailText);
                    }
                    else
                    {
                        // The mailer receives the first table of the distribution options chosen
                        // above.
                        oMail.oDtDistributionOption = oDs_Fetch_Details.Tables[0];
                        iStatus = oMail.SendMailToOutlook(oTools.LoginName, oDataset, sTo, sMailText, 1, ref rsErr, true);

                        // A result of 0 is reported to the caller as 1 and returns before the send
                        // is logged.
                        if (iStatus == 0)
                        {
                            iStatus = 1;
                            return iStatus;
                        }
                        // Any text placed in rsErr is raised as an exception so the catch sets -1,
                        // keeps the text and writes it to the error log.
                        if (rsErr.Length > 0)
                            throw new Exception(rsErr);
                    }


                    // Any status other than 1 returns here, so the log entries below are written
                    // only after a send that reported 1.
                    if (iStatus != 1)
                    {
                        return iStatus;
                    }


                    //Write Send mail status to log only when mails are sent
                    int i_Version_No, iRev_No;
                    iIdoc = 0; i_Version_No = 0; iRev_No = 0;
                    // Every row of oDt is logged, including rows refused by security. Values that
                    // fail to parse are logged as 0.
                    foreach (DataRow DR in oDt.Rows)
                    {
                        iRev_No = 0; iIdoc = 0; i_Version_No = 0;
                        int.TryParse(DR["IDOC_ID"].ToString().Trim(), out iIdoc);
                        int.TryParse(DR["INT_REV_NO"].ToString().Trim(), out iRev_No);
                        int.TryParse(DR["VERSION_NO"].ToString().Trim(), out i_Version_No);
                        oTools.WriteLog(Enumerators.LogOperations.SendMail, Enumerators.Objects.Document, iIdoc, iRev_No, i_Version_No, "Send Mail", ref sTmp);
                    }

                }
                catch (System.Exception e)
                {
                    // An exception with an empty message falls back to the M_7304 default text.
                    // Otherwise its own message is returned.
                    iStatus = -1;

                    if (e.Message == null || e.Message == "")
                    {
                        rsErr = oTools.GetMessage(MsgManager.GetMessage("M_7304"), (int)NucleusEnumerators.DefaultMessage.DEF_NO_MAIL_SUPPLIED, true);
                    }
                    else
                    {
                        rsErr = e.Message;
                    }
                    try
                    {
                        // The logging call has its own empty catch so a failure to log cannot
                        // replace the error already stored in rsErr.
                        oTools.ErrorLog(e.ToString(), e.Message, "SendMail", "DocumentTools", "Document");
                    }
                    catch { }
                }

            }
            finally
            {
                // The finally block runs on every return above, including early ones, so the
                // cursor is always reset to the default.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            return iStatus;
        }

        /// <summary>
        /// Builds distribution options from USER_CACHE flags, adding one row per flag stored as
        /// "1". Each row gets GENO_KEY 0, NEED_REF_DOC 0 and the matching DOC_TYPE.
        /// </summary>
        private void SendMailCache(ref DataSet oDsDtnOption, ref string sErr)
        {
            try
            {
                string[] sSQL = new string[1];
                DataSet dsSendMailCache = new DataSet();
                DataRow dr = null;

                // The MAIL_CACHE schema is created only when the DataSet has no tables. An
                // existing first table is reused and new rows are appended to it.
                if (!(oDsDtnOption.Tables.Count > 0))
                {
                    oDsDtnOption.Tables.Add("MAIL_CACHE");
                    oDsDtnOption.Tables[0].Columns.Add("GENO_KEY", typeof(int));
                    oDsDtnOption.Tables[0].Columns.Add("DOC_TYPE", typeof(int));
                    oDsDtnOption.Tables[0].Columns.Add("NEED_REF_DOC", typeof(int));
                    oDsDtnOption.AcceptChanges();
                }
                int iStatus = -1;
                sSQL[0] = "*, SELECT SEND_MAIL_DOCUMENT,SEND_MAIL_SPECTER,SEND_MAIL_ATTACHMENTS,SEND_MAIL_COMMENTS,SEND_MAIL_CLIENT_COMMENTS,SEND_MAIL_SQUADCHECK_COMMENTS FROM USER_CACHE WHERE LOGIN_NAME LIKE  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iStatus = oTools.GetData(oTools.Native, sSQL, ref dsSendMailCache, ref sErr);
                // Each flag is compared as text, and a DBNull value converts to an empty string.
                // Example: SEND_MAIL_DOCUMENT "1" and SEND_MAIL_COMMENTS "1" with the rest "0"
                // give two rows.
                if (dsSendMailCache != null && dsSendMailCache.Tables.Count > 0 && dsSendMailCache.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToString(dsSendMailCache.Tables[0].Rows[0]["SEND_MAIL_DOCUMENT"]) == "1")
                    {
                        dr = oDsDtnOption.Tables[0].NewRow();
                        dr["GENO_KEY"] = 0;
                        dr["DOC_TYPE"] = (int)NucleusEnumerators.Document.DocumentType.DOCUMENT;
                        dr["NEED_REF_DOC"] = 0;
                        oDsDtnOption.Tables[0].Rows.Add(dr);
                    }
                    if (Convert.ToString(dsSendMailCache.Tables[0].Rows[0]["SEND_MAIL_SPECTER"]) == "1")
                    {
                        dr = oDsDtnOption.Tables[0].NewRow();
                        dr["GENO_KEY"] = 0;
                        dr["DOC_TYPE"] = (int)NucleusEnumerators.Document.DocumentType.SPECTERFILE;
                        dr["NEED_REF_DOC"] = 0;
                        oDsDtnOption.Tables[0].Rows.Add(dr);
                    }
                    if (Convert.ToString(dsSendMailCache.Tables[0].Rows[0]["SEND_MAIL_ATTACHMENTS"]) == "1")
                    {
                        dr = oDsDtnOption.Tables[0].NewRow();
                        dr["GENO_KEY"] = 0;
                        dr["DOC_TYPE"] = (int)NucleusEnumerators.Document.DocumentType.ATTACHMENT;
                        dr["NEED_REF_DOC"] = 0;
                        oDsDtnOption.Tables[0].Rows.Add(dr);
                    }
                    if (Convert.ToString(dsSendMailCache.Tables[0].Rows[0]["SEND_MAIL_COMMENTS"]) == "1")
                    {
                        dr = oDsDtnOption.Tables[0].NewRow();
                        dr["GENO_KEY"] = 0;
                        dr["DOC_TYPE"] = (int)NucleusEnumerators.Document.DocumentType.COMMENT;
                        dr["NEED_REF_DOC"] = 0;
                        oDsDtnOption.Tables[0].Rows.Add(dr);
                    }
                    if (Convert.ToString(dsSendMailCache.Tables[0].Rows[0]["SEND_MAIL_CLIENT_COMMENTS"]) == "1")
                    {
                        dr = oDsDtnOption.Tables[0].NewRow();
                        dr["GENO_KEY"] = 0;
                        dr["DOC_TYPE"] = (int)NucleusEnumerators.Document.DocumentType.CLIENTCOMMENT;
                        dr["NEED_REF_DOC"] = 0;
                        oDsDtnOption.Tables[0].Rows.Add(dr);
                    }
                    if (Convert.ToString(dsSendMailCache.Tables[0].Rows[0]["SEND_MAIL_SQUADCHECK_COMMENTS"]) == "1")
                    {
                        dr = oDsDtnOption.Tables[0].NewRow();
                        dr["GENO_KEY"] = 0;
                        dr["DOC_TYPE"] = (int)NucleusEnumerators.Document.DocumentType.SQUADCHKCOMMENT;
                        dr["NEED_REF_DOC"] = 0;
                        oDsDtnOption.Tables[0].Rows.Add(dr);
                    }
                    oDsDtnOption.AcceptChanges();
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are logged and swallowed, and sErr is not set here. The caller can
                // therefore see an empty sErr together with a partly filled table.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "SendMailCache", "DocumentTools", "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Mails the documents as a transmittal to the given recipient lists. It skips the
        /// deny-flag and send-option lookups, does not use oDs_Fetch_Details and writes no send
        /// log. Returns 1 on success or user cancel and -1 on failure.
        /// </summary>
        public int SendDocMailTransmittal(DataTable oDt, string sToUsers, string sCcUsers, string sDistListUsers, ref DataSet oDSGetDistUsers, ref string rsErr)
        {
            //oDt will have Idoc,INt and Version No for documents

            int iStatus = 1;
            int iIdoc = 0;
            string sTo = "";
            string sTmp = "";
            string sMailText = "";
            string sSilentChk = "";
            MailTools oMail = new MailTools(ref oTools);
            DataSet oDataset = new DataSet();
            DataTable oDtTo = new DataTable("TO");
            DataTable oDtCC = new DataTable("CC");
            DataTable oDtAttNames = new DataTable("ATTACHMENTS");
            DataRow oRow;
            DataRow[] arrRow = null;
            bool bSendMail = true;
            bool bInvalidDoc = false;
            DataSet ds = new DataSet();


            try
            {
                try
                {
                if ((oDt == null) || (oDt.Rows.Count < 1))
                {
                    iStatus = -1;
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6483"), (int)NucleusEnumerators.DefaultMessage.DEF_NOLIST_OBJDTLS, true);
                    return iStatus;
                }

                oDataset.Tables.Add(oDtTo);
                oDataset.Tables.Add(oDtCC);
                oDataset.Tables.Add(oDtAttNames);

                oDataset.Tables["TO"].Columns.Add("LOGIN_NAME");
                oDataset.Tables["ATTACHMENTS"].Columns.Add("IDOC_ID", Type.GetType("System.Int32"));
                // The attachment rows here carry REVISION_NO, so oDt must have a REVISION_NO
                // column instead of INT_REV_NO and VERSION_NO.
                oDataset.Tables["ATTACHMENTS"].Columns.Add("REVISION_NO", Type.GetType("System.Int32"));

                if (!oDt.Columns.Contains("ERROR"))
                    oDt.Columns.Add("ERROR", typeof(System.String));
                oDt.AcceptChanges();
                oDataset.AcceptChanges();

                oRow = oDataset.Tables["TO"].NewRow();
                oRow["LOGIN_NAME"] = oTools.LoginName;
                oDataset.AcceptChanges();

                    // The security check works as in SendDocMail and reuses the same lazily
                    // created oCsecurity.
                    foreach (DataRow DR in oDt.Rows)
                    {
                        iIdoc = Convert.ToInt32(DR["IDOC_ID"].ToString().Trim());


                        if (oCsecurity == null)
                            oCsecurity = new CSecurity(ref oTools);
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iIdoc, oTools.LoginName, CSecurity.SecurityAccess.V, ref sSilentChk);
                        if (!bSecurity)
                        {
                            // A single refused document is reported in a message box with a note
                            // to contact the administrator, and the method returns 1.
                            if (oDt.Rows.Count == 1 && sSilentChk != string.Empty)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1617") + sSilentChk + "\n\nPlease contact your administrator.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return 1;
                            }
                            else
                            {
                                if (sSilentChk != string.Empty)
                                {
                                    // The reason is appended to ERROR with fixed text around it. A
                                    // refusal with an empty reason leaves ERROR null, so the row
                                    // is neither attached nor listed.
                                    DR["ERROR"] = DR["ERROR"]?.ToString() + ("Failed to Send Mail." + (sSilentChk + "Please contact your administrator."));
                                }
                                iStatus = -1;
                            }
                        }
                        else
                        {


                        oRow = oDataset.Tables["ATTACHMENTS"].NewRow();
                        oRow["IDOC_ID"] = Convert.ToInt32(DR["IDOC_ID"].ToString().Trim());
                        // A missing REVISION_NO column makes the indexer throw, and the catch then
                        // returns -1 with that message.
                        oRow["REVISION_NO"] = Convert.ToInt32(DR["REVISION_NO"].ToString().Trim());
                        oDataset.Tables["ATTACHMENTS"].Rows.Add(oRow);
                        oDataset.AcceptChanges();

                        }

                    }

                    rsErr = string.Empty;
                    // The failure handling matches SendDocMail: all failed shows the grid and
                    // returns 1, and some failed asks whether to continue.
                    arrRow = oDt.Select("ERROR IS NOT NULL");
                    if (arrRow.Length > 0)
                    {
                        string sMessageForNotOLE = "";
                        DataSet ds1;
                        DataSet ds1_documentname;
                        if (arrRow.Length == oDt.Rows.Count)
                        {
                            ds1 = new DataSet();
                            ds1_documentname = new DataSet();

                            ds1.Merge(arrRow);
                            ds1_documentname.Merge(arrRow);

                            sMessageForNotOLE = "Cannot perform send mail operation for the selected document(s).";
                            if (ds1_documentname != null && ds1_documentname.Tables.Count > 0 && ds1_documentname.Tables[0].Rows.Count > 1)
                            {
                                foreach (DataColumn dc in ds1_documentname.Tables[0].Columns)
                                {

                                    if (dc.Caption != "IDOC_ID")
                                    {
                                        if (dc.Caption != "DOC_NO")
                                        {
                                            if (dc.Caption != "ORDER_NO")
                                            {
                                                if (dc.Caption != "ORDER_DESC")
                                                {
                                                    if (dc.Caption != "USER_REV_NO")
                                                    {
                                                        if (dc.Caption != "LCS_REV_USER_NO")
                                                        {
                                                            if (dc.Caption != "ERROR")
                                                            {
                                                                if (dc.Caption != "WARNING")
                                                                {

                                                                    ds1.Tables[0].Columns.Remove(dc.ColumnName);
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                ds1.AcceptChanges();
                            }
                            if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataColumn dc in ds1.Tables[0].Columns)
                                {
                                    if (dc.Caption == "DOC_NO")
                                        dc.Caption = "Document Number";
                                    else if (dc.Caption == "ORDER_NO")
                                        dc.Caption = "Project ID";
                                    else if (dc.Caption == "ORDER_DESC")
                                        dc.Caption = "Project Description";
                                    else if (dc.Caption == "USER_REV_NO")
                                        dc.Caption = "Internal Revision Number";
                                    else if (dc.Caption == "LCS_REV_USER_NO")
                                        dc.Caption = "User Revision Number";
                                    else if (dc.Caption == "ERROR")
                                        dc.Caption = "Failure Reason";
                                    else if (dc.Caption == "WARNING")
                                        dc.Caption = "Warnings";
                                }
                                ds1.AcceptChanges();
                                frmHelpGrid ofrmHlp = new frmHelpGrid(sMessageForNotOLE, ds1, "IDOC_ID");
                                ofrmHlp.ShowDialog();
                                ds1 = null;
                                ds1_documentname = null;
                            }
                            iStatus = 1;
                            return iStatus;
                        }
                        else
                        {
                            sMessageForNotOLE = "Cannot perform send mail operation for some of the document(s).\nDo you want to continue the operation with the other possible documents?";
                            ds.Merge(arrRow);

                            frmMessageDetails ofrmMsgDetails = new frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                            ofrmMsgDetails.sShowMessage = sMessageForNotOLE;
                            ofrmMsgDetails.UIFrom = "Send Mail";
                            ofrmMsgDetails.oDsValues = ds;
                            ofrmMsgDetails.ShowDialog();

                            // "OK" continues with the permitted documents, "Cancel" and "No"
                            // return 1, and any other value continues.
                            if (ofrmMsgDetails.DialogResult == "OK")
                            {
                                bSendMail = true;
                                bInvalidDoc = true;
                            }
                            else if (ofrmMsgDetails.DialogResult == "Cancel")
                            {
                                bSendMail = false;
                                rsErr = string.Empty;
                                return 1;
                            }
                            else if (ofrmMsgDetails.DialogResult == "No")
                            {
                                bSendMail = false;
                                rsErr = string.Empty;
                                return 1;
                            }
                        }
                    }


                    oMail.DocMail = 1;
                    if (sMailText.Trim().Length == 0)
                    {
                        string[] sSql = new string[1];
                        string sIdocIDs = string.Empty;
                        StringBuilder oSbMailMsg = new StringBuilder();
                        foreach (DataRow dr in oDataset.Tables[2].Rows)
                        {
                            if (sIdocIDs.Length > 0)
                            {
                                sIdocIDs += ",";
                            }
                            sIdocIDs += dr["IDOC_ID"].ToString();
                        }
                        if (sIdocIDs.Trim().Length > 0)
                        {
                            // The transmittal body always uses the single plain opening line,
                            // whatever the document types.
                            oSbMailMsg.Append("\n\nFollowing documents are published for your reference.\n\n");
                            sSql[0] = "*,SELECT DOC_NO,DOC_DESCRIPTION FROM DOC_INFO WHERE IDOC_ID IN ( " + sIdocIDs + ")";
                            DataSet dsDocNo = null;
                            int iConn = oTools.GetData(oTools.Native, sSql, ref dsDocNo, ref sTmp);
                            if (iConn == 1 && dsDocNo != null && dsDocNo.Tables.Count > 0 && dsDocNo.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in dsDocNo.Tables[0].Rows)
                                {
                                    oSbMailMsg.Append("Document Number : " + dr["DOC_NO"].ToString() + "\t\t\t Document Description : " + dr["DOC_DESCRIPTION"].ToString() + "\n");
                                }
                            }
                        }
                        oSbMailMsg.Append("\nThis mail is generated from Wrench Enterprise. ");
                        oSbMailMsg.Append("\nYou can reply to this message by clicking on the Reply button on your email program.");
                        oSbMailMsg.Append("\n\nDisclaimer: The information in this message may be privileged. If you have received it by " +
                                              " mistake please notify the sender by return e-mail " +
                                              " and delete the message from your system. " +
                                               " Any unauthorized use or dissemination of this message in whole or in part is strictly " +
                                              " prohibited.");
                        sMailText = oSbMailMsg.ToString();
                    }

                    DataSet dsGetMailUsers;

                    dsGetMailUsers = new DataSet();
                    // The helper receives the attachment set by reference together with the three
                    // recipient strings. Its result is handed to the caller only when it is not
                    // null.
                    GetMailUsersForMailTrasmittal(ref oDataset, sToUsers, sCcUsers, sDistListUsers, ref dsGetMailUsers);
                    if (dsGetMailUsers != null)
                    {
                        oDSGetDistUsers = dsGetMailUsers;
                    }

                    // Unlike SendDocMail, a non-empty rsErr from the mailer is not raised as an
                    // exception, and a 0 result is returned as 0.
                    iStatus = oMail.SendMailToOutlook(oTools.LoginName, oDataset, sTo, sMailText, 1, ref rsErr, true);


                    if (iStatus != 1)
                    {
                        return iStatus;
                    }


                }
                catch (System.Exception e)
                {
                    iStatus = -1;

                    if (e.Message == null || e.Message == "")
                    {
                        rsErr = oTools.GetMessage(MsgManager.GetMessage("M_7304"), (int)NucleusEnumerators.DefaultMessage.DEF_NO_MAIL_SUPPLIED, true);
                    }
                    else
                    {
                        rsErr = e.Message;
                    }
                    try
                    {
                        oTools.ErrorLog(e.ToString(), e.Message, "SendMail", "DocumentTools", "Document");
                    }
                    catch { }
                }

            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            return iStatus;
        }
        #endregion

        #region Assigning Workflow to a Document

        #region Assign workflow to document Overloaded

    
        /// <summary>
        /// Asigns workflow for the document
        /// </summary>
        public int AssignWorkflowToObjects(int iDocAreaCodeId, int iDocSystemCodeId, int iOrderID, int iGenoKey,
            ref int iTeamID, ref string sWorkflowTeam, ref bool bGuidedorUnguided, bool bShowExtenalStage, int iAddDocUi, ref int iDefaultMail,
           ref string sApproveType, ref DataSet oDsPreUsersInfo, ref DataSet oDsMFUsers, ref DataSet oDsmailInfo, ref bool bBypassOnStartWorkFlow, ref string sErr,int iAreaCodeForDoc=-1)
        {
            // Stays -1 for a cancelled dialog or an exception, and becomes 1 only after the
            // dialog's choices are copied back.
            int iStatus = -1;
            try
            {
                //Showing Workflow for selected Teams for Document 
                frmAssignWF oAssignWF = new frmAssignWF(iOrderID, iGenoKey, ref oTools);
                // The dialog is preloaded from the ref parameters and from the instance field
                // iUnguidedWfStage, so it opens with the caller's current selections.
                oAssignWF.ShowWorkflowsWithExternalStages = bShowExtenalStage;
                oAssignWF.bCallforSingleAdd = true;
                oAssignWF.oDsGuidedUsers = oDsPreUsersInfo;
                oAssignWF.oDsUnGuidedUsers = oDsMFUsers;
                oAssignWF.oDsConfigMail = oDsmailInfo;
                oAssignWF.iWorkFlowTeamID = iTeamID;
                oAssignWF.UnGuidedWFStage = iUnguidedWfStage;
                oAssignWF.sTeamName = sWorkflowTeam;
                oAssignWF.iDefMail = iDefaultMail;
                oAssignWF.sAppType = sApproveType;
                oAssignWF.sObjectType = "DOC";
                oAssignWF.bSelectedTab = bGuidedorUnguided;
                oAssignWF.AddDocumentUI = iAddDocUi;
                oAssignWF.AreaCodeForDoc = iAreaCodeForDoc;
                oAssignWF.iAreaCodeId = iDocAreaCodeId;
                oAssignWF.iSystemId = iDocSystemCodeId;
                oAssignWF.ShowDialog();

                // On Cancel, M_6609 goes into sErr and every ref parameter keeps the value it came
                // in with.
                if (oAssignWF.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    sErr = MsgManager.GetMessage("M_6609");
                    return iStatus;
                }
                else
                {

                    // Any result other than Cancel copies the dialog state back. iUnguidedWfStage
                    // is stored on the instance, so the next call opens at the stage chosen here.
                    oDsPreUsersInfo = oAssignWF.oDsGuidedUsers;
                    oDsMFUsers = oAssignWF.oDsUnGuidedUsers;
                    oDsmailInfo = oAssignWF.oDsConfigMail;
                    iTeamID = oAssignWF.iWorkFlowTeamID;
                    sWorkflowTeam = oAssignWF.sTeamName;
                    iDefaultMail = oAssignWF.iDefMail;
                    sApproveType = oAssignWF.sAppType;
                    bGuidedorUnguided = oAssignWF.bSelectedTab;
                    // bBypassOnStartWorkFlow is only an output: its incoming value is not given to
                    // the dialog.
                    bBypassOnStartWorkFlow = oAssignWF.BypassOnStartWorkFlow;
                    iUnguidedWfStage = oAssignWF.UnGuidedWFStage;

                    iStatus = 1;
                    return iStatus;
                }

            }
            catch (Exception e)
            {
                try
                {
                    // Exceptions are logged and -1 is returned. Ref parameters keep whatever
                    // values they held before the exception.
                    oTools.ErrorLog(e.ToString(), e.Message, "AssignWorkflowToObjects", "DocumentTools", "Document");
                }
                catch { }
                return iStatus;
            }
            finally
            {

            }
        }
        #endregion
        
        #endregion

        /// <summary>
        /// Returns 0 when the login's ORIGIN_CODE is "V" (read-only), 1 for any other value, and -1
        /// when no row is found or an exception occurs.
        /// </summary>
        public int CanRoute()
        {
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            string strOriginCode = string.Empty;
            int iStatus = -1;
            try
            {

                sSql[0] = "*,SELECT ORIGIN_CODE FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // The GetData status is not checked. The result depends only on whether the
                // DataSet comes back with a row.
                oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);

                // A database null is DBNull, not null, so it passes this test and its ToString
                // gives an empty string, which yields 1.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Rows[0]["ORIGIN_CODE"] != null)
                {
                    strOriginCode = oDs.Tables[0].Rows[0]["ORIGIN_CODE"].ToString();
                    // The code is trimmed and upper-cased before comparing, so " v " is also
                    // treated as read-only.
                    if (strOriginCode.Trim() != null && (strOriginCode.Trim().ToUpper() == "V"))
                    {
                        iStatus = 0; // Read Only user
                    }
                    else
                    {
                        iStatus = 1;//Read Write user 
                    }
                }

            }
            catch (Exception)
            {
                iStatus = -1;
            }
            return iStatus;
        }
    }
} // DocumentTools
