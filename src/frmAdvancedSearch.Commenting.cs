/*
 * Opens a document, or its comment file, for commenting, and adds comments and other associations
 * to a document from the advanced search form. OpenDocumentForCommenting first checks the user's
 * working-copy record in DOCUMENT_COMMENTING against the document's current version. It reopens
 * that file when it can; otherwise it opens the document according to the option returned by
 * DocumentTools.OpenComment. AddComment validates a new association, reuses the working copy for
 * comments or asks for a file through ShowPickFile, and then shows frmAddAssoicated. The form
 * field sBrowsed carries the chosen path between AddComment and ShowPickFile, and AddComment
 * clears it when it finishes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Shared;
using Utilities;
using Nucleus_GateWay;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using WMsg;
using DevExpress.XtraEditors.Mask;

namespace Document
{
    public partial class frmAdvancedSearch : Form, Shared.IDocumentSearch
    {
        /// <summary>
        /// Nothing opens if the document query fails. An existing working copy wins over the chosen
        /// option. Any exception, including a DocumentTools open call returning less than 1, is
        /// shown and logged by the catch block at the end rather than passed to the caller.
        /// </summary>
        private void OpenDocumentForCommenting(int iDocId)
        {
            // Holds the enum member name of the option picked in the attachment dialog; that name
            // is what gets written to the cache.
            string sOption = string.Empty;
            DataSet _dsCommenting = new DataSet();
            // native is used only for the cache schema and cache write in the CURRENT_FILE branch.
            cUtilities native = new cUtilities(ref oTools);
            DataSet _dsCache = null;
            DataRow _dr = null;
            // Starts as Failed, so the cache counts as written only when CreateCache returns OK.
            NucleusEnumerators.ReturnCode_Nucleus rtCache = NucleusEnumerators.ReturnCode_Nucleus.Failed;
            try
            {
                string sErrorMessage = string.Empty;
                Utilities.DocumentTools docs = new Utilities.DocumentTools(ref oTools);
                bool bShowMessage = false;
                int iOption = 0;
                int iRet = -1;
                string sErrMsg = "";
                // Two queries go into one GetData call. The code then reads table 0 as the
                // document's comment associations and table 1 as its main file row.
                string[] sSQL = new string[2];
                DataSet _dsDocInfo = null;
                string sDialogResult = string.Empty;
                string[] sDialogResultAndInfo = new string[1];

                // Created up front but shown only for the CURRENT_FILE option.
                Workflow.frmSelectAttachFile _attachment = new Workflow.frmSelectAttachFile(ref oTools);

                // iOption filled here chooses the switch branch further down, unless an existing
                // working copy is opened first.
                docs.OpenComment(ref iOption, ref sDialogResult);
                int _RevNo = 0;
                string _DisplayRevNo = "";
                StringBuilder sbsb = new StringBuilder();
                // The first half of the union lists every comment association that was not
                // auto-attached, tagged 'NO'. The second half adds a single auto-attached one
                // tagged 'YES'. Rows are ordered newest CREATED_ON first.
                sbsb.Append("*,SELECT DOC_INFO_ASSO.DOC_ID_ASSO, ");
                sbsb.Append(" DOC_INFO.VERSION_NO,  ");
                sbsb.Append(" DOC_INFO.REV_NO_VALUE,  ");
                sbsb.Append(" FI.FILE_ID,  ");
                sbsb.Append(" DOC_INFO_ASSO.DESCRIPTION,  ");
                sbsb.Append(" LINK_OBJECT_ID,  ");
                sbsb.Append(" FI.ORIGINAL_F_NAME,  ");
                sbsb.Append(" 'NO' AS AUTO_ATTACH, DOC_INFO_ASSO.CREATED_ON ");
                sbsb.Append(" FROM   DOC_INFO  ");
                sbsb.Append(" INNER JOIN DOC_INFO_ASSO  ");
                sbsb.Append(" ON DOC_INFO.IDOC_ID = DOC_INFO_ASSO.LINK_OBJECT_ID  ");
                sbsb.Append(" AND DOC_INFO.INT_REV_NO = DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO ");
                sbsb.Append(" AND DOC_INFO.VERSION_NO = DOC_INFO_ASSO.LINK_OBJECT_VER_NO  ");
                sbsb.Append(" LEFT JOIN FILE_INDEX FI  ");
                sbsb.Append(" ON FI.FILE_ID = DOC_INFO_ASSO.FILE_ID  ");
                sbsb.Append(" WHERE  DOC_INFO_ASSO.ASSOCIATION_TYPE = " + Convert.ToInt32(AssociationType.COMMENT).ToString().Trim());
                // AUTO_ATTACH = 0 keeps auto-attached comments out of this half; the second half
                // selects only AUTO_ATTACH = 1.
                sbsb.Append(" AND DOC_INFO.IDOC_ID = " + " N'" + iDocId.ToString().Trim() + "' " + " AND AUTO_ATTACH = 0 ");
                sbsb.Append(" UNION  ");
                sbsb.Append(" SELECT TOP 1 DOC_INFO_ASSO.DOC_ID_ASSO,  ");
                sbsb.Append(" DOC_INFO.VERSION_NO,  ");
                sbsb.Append(" DOC_INFO.REV_NO_VALUE,  ");
                sbsb.Append(" FI.FILE_ID,  ");
                sbsb.Append(" DOC_INFO_ASSO.DESCRIPTION,  ");
                sbsb.Append(" LINK_OBJECT_ID,  ");
                sbsb.Append(" FI.ORIGINAL_F_NAME,  ");
                sbsb.Append(" 'YES' AS AUTO_ATTACH, DOC_INFO_ASSO.CREATED_ON ");
                sbsb.Append(" FROM   DOC_INFO  ");
                sbsb.Append(" INNER JOIN DOC_INFO_ASSO  ");
                sbsb.Append(" ON DOC_INFO.IDOC_ID = DOC_INFO_ASSO.LINK_OBJECT_ID  ");
                sbsb.Append(" AND DOC_INFO.INT_REV_NO = DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO ");
                sbsb.Append(" AND DOC_INFO.VERSION_NO = DOC_INFO_ASSO.LINK_OBJECT_VER_NO  ");
                sbsb.Append(" LEFT JOIN FILE_INDEX FI  ");
                sbsb.Append(" ON FI.FILE_ID = DOC_INFO_ASSO.FILE_ID  ");
                sbsb.Append(" WHERE  DOC_INFO_ASSO.ASSOCIATION_TYPE = " + " N'" + Convert.ToInt32(AssociationType.COMMENT).ToString().Trim() + "' ");
                sbsb.Append(" AND DOC_INFO.IDOC_ID = " + " N'" + iDocId.ToString().Trim() + "' " + " AND AUTO_ATTACH = 1 ");
                sbsb.Append(" ORDER BY DOC_INFO_ASSO.CREATED_ON DESC ");
                sSQL[0] = sbsb.ToString();
                // The inner join to FILE_INDEX means a document without a file index entry yields
                // an empty table 1, which leaves _RevNo at 0 and _DisplayRevNo empty.
                sSQL[1] = " *, SELECT DI.FILE_ID,DI.IDOC_ID,DI.VERSION_NO,DI.REV_NO_VALUE FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocId.ToString();
                iRet = oTools.GetData(oTools.Native, sSQL, ref _dsDocInfo, ref sErrMsg);
                // On a failed read the warning shows GetData's error text and the method returns
                // before touching any working copy.
                if (iRet != (int)NucleusEnumerators.ReturnCode_Nucleus.OK)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // _RevNo takes VERSION_NO, not REV_NO_VALUE. It is the value compared with the
                // working copy's VERSION_NO and used to filter the second lookup.
                if (_dsDocInfo != null && _dsDocInfo.Tables.Count > 1 && _dsDocInfo.Tables[1].Rows.Count > 0)
                {
                    _RevNo = Convert.ToInt32(_dsDocInfo.Tables[1].Rows[0]["VERSION_NO"].ToString());
                }
                if (_dsDocInfo != null && _dsDocInfo.Tables.Count > 1 && _dsDocInfo.Tables[1].Rows.Count > 0)
                {
                    // _DisplayRevNo is used only when a newly created specter row needs a
                    // REV_NO_VALUE in the LATEST_SPECTOR branch.
                    _DisplayRevNo = Convert.ToString(_dsDocInfo.Tables[1].Rows[0]["REV_NO_VALUE"].ToString());
                }
                string[] SQLComment = new string[1];
                DataSet _ds = new DataSet();
                // Finds this user's working copy of the document for any version, so a copy left
                // from an older version is also found.
                SQLComment[0] = "*,SELECT LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO FROM     DOCUMENT_COMMENTING " +
                                " WHERE   LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocId.ToString();

                iRet = oTools.GetData(oTools.Native, SQLComment, ref _ds, ref sErrMsg);

                if (_ds != null && _ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
                {
                    // Example: the record holds VERSION_NO 3 while the document is at 4. The user
                    // is asked; No reopens the recorded file, and Yes deletes the record and
                    // continues to a fresh open.
                    if (_RevNo != oTools.ConvertToInt(_ds.Tables[0].Rows[0]["VERSION_NO"].ToString()))
                    {
                        if (MessageBox.Show(MsgManager.GetMessage("M_9009"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {

                            // If the recorded file is gone, a second Yes/No prompt follows. No
                            // shows a warning and stops; Yes falls through to the normal open path
                            // below.
                            if (File.Exists(_ds.Tables[0].Rows[0]["PATH"].ToString()))
                            {
                                docs.OpenFile(_ds.Tables[0].Rows[0]["PATH"].ToString(), ref sErrMsg);
                                return;
                            }
                            else
                            {
                                if (MessageBox.Show(MsgManager.GetMessage("M_9010"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_9011"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                    return;
                                }

                            }

                        }
                        else
                        {
                            // The delete is not filtered by version, so every record this user has
                            // for the document is removed. Its result is not checked before
                            // continuing.
                            string[] sqlDelete = new string[1];
                            string[] sErrmessage = new string[1];
                            sqlDelete[0] = "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocId.ToString();
                            iRet = oTools.ExecuteSQL(oTools.Native, sqlDelete, ref sErrmessage, ref sErrMsg);
                        }
                    }
                    else
                    {
                        // Same version: the recorded file is reopened directly. If it is missing,
                        // the same two-step prompt as above decides whether to stop or continue.
                        if (File.Exists(_ds.Tables[0].Rows[0]["PATH"].ToString()))
                        {
                            docs.OpenFile(_ds.Tables[0].Rows[0]["PATH"].ToString(), ref sErrMsg);
                            return;
                        }
                        else
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_9010"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_9011"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                return;
                            }

                        }
                    }
                }

                // This lookup also filters by the current VERSION_NO. After the Yes-and-delete
                // path it finds nothing, and a record for an older version never matches here.
                SQLComment[0] = "*,SELECT ID, LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.Trim()) + " ' AND IDOC_ID= " + iDocId.ToString() + " AND VERSION_NO= " + _RevNo.ToString();
                iRet = oTools.GetData(oTools.Native, SQLComment, ref _dsCommenting, ref sErrMsg);
                if (_dsCommenting != null && _dsCommenting.Tables.Count > 0 && _dsCommenting.Tables[0].Rows.Count > 0)
                {
                    // A matching record whose file no longer exists does not stop the method;
                    // control falls through to the chosen option.
                    if (File.Exists(_dsCommenting.Tables[0].Rows[0]["PATH"].ToString()))
                    {
                        docs.OpenFile(_dsCommenting.Tables[0].Rows[0]["PATH"].ToString(), ref sErrMsg);
                        return;
                    }
                }
                if (_dsDocInfo != null && _dsDocInfo.Tables.Count > 0)
                {

                    // Only the three options listed are handled; any other iOption value opens
                    // nothing and the method ends quietly.
                    switch (iOption)
                    {

                        case (int)NucleusEnumerators.Utilities.OpenForCommentingOptions.CURRENT_FILE:
                            // The dialog works on _dsDocInfo and hands back its own dataset. The
                            // copy replaces _dsDocInfo, so later branches see whatever rows the
                            // dialog left.
                            _attachment.oDsSpecter = _dsDocInfo;

                            _attachment.ShowDialog();

                            _dsDocInfo = _attachment.oDsSpecter.Copy();

                            bShowMessage = _attachment.isShowMessage;
                            // The dialog's integer DialogResult is reused as the option value, so
                            // a positive value that names an option is what gets cached.
                            iOption = _attachment.DialogResult;

                            if (bShowMessage && iOption > 0)
                            {
                                // Enum.GetName returns null when iOption matches no member of
                                // OpenForCommentingOptions; that null is then stored as
                                // CACHE_VALUE.
                                sOption = Enum.GetName(typeof(NucleusEnumerators.Utilities.OpenForCommentingOptions), iOption);

                                _dsCache = new DataSet();

                                // Only a return code of -1 aborts here; the method returns without
                                // opening anything.
                                if (native.GetSchemaCreateCache(ref _dsCache, ref sErrMsg) == (NucleusEnumerators.ReturnCode_Nucleus)(-1))
                                {
                                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }

                                // One INPUT_MAIN row records the chosen option under the
                                // LATEST_COMMENT_OPEN_OPTION cache type.
                                _dr = _dsCache.Tables["INPUT_MAIN"].NewRow();
                                _dr["PROCESS_ID"] = (int)NucleusEnumerators.ReturnCode.OK;
                                _dr["CACHE_TYPE"] = (int)NucleusEnumerators.Utilities.XMLCacheType.LATEST_COMMENT_OPEN_OPTION;
                                _dr["CACHE_ITEM_TYPE"] = (int)NucleusEnumerators.Utilities.BrowseOrBulkCacheType.None;
                                _dr["CACHE_VALUE"] = sOption;
                                _dsCache.Tables["INPUT_MAIN"].Rows.Add(_dr);
                                _dsCache.AcceptChanges();

                                // A failed cache write only shows a warning with sErrMsg appended;
                                // the file below is still opened.
                                rtCache = (NucleusEnumerators.ReturnCode_Nucleus)native.CreateCache(ref _dsCache, ref sErrMsg);

                                if (rtCache == NucleusEnumerators.ReturnCode_Nucleus.OK)
                                {
                                    iRet = (int)NucleusEnumerators.ReturnCode.OK;
                                }
                                else
                                {
                                    iRet = (int)NucleusEnumerators.ReturnCode.FAILED;
                                }
                                if (iRet != (int)NucleusEnumerators.ReturnCode.OK)
                                {
                                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1596"), (int)NucleusEnumerators.Workflow.UseCasesWrToWfMgt.Error_4008, true) + sErrMsg, oTools.ApplicationName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            if (_dsDocInfo != null && _dsDocInfo.Tables.Count > 0)
                            {
                                // A dialog result of "No" opens the first comment row from table 0
                                // through OpenSpecterForCommenting. Any other value opens the main
                                // document row from table 1.
                                if (_attachment.sIsDoc == "No")
                                {
                                    if (_dsDocInfo.Tables[0].Rows.Count > 0)
                                    {
                                        // A blank REV_NO_VALUE on the comment row is filled from
                                        // the main document row before opening.
                                        if (_dsDocInfo.Tables[0].Columns.Contains("REV_NO_VALUE") && _dsDocInfo.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() == string.Empty)
                                            _dsDocInfo.Tables[0].Rows[0]["REV_NO_VALUE"] = _dsDocInfo.Tables[1].Rows[0]["REV_NO_VALUE"].ToString();
                                        // A return below 1 counts as failure; the thrown message
                                        // reaches the catch block and is shown to the user.
                                        if (docs.OpenSpecterForCommenting(_dsDocInfo.Tables[0], iDocId, ref sErrorMessage) < 1)
                                            throw new Exception(sErrorMessage);
                                    }
                                }
                                else
                                {
                                    if (_dsDocInfo.Tables[1].Rows.Count > 0)
                                    {
                                        if (docs.OpenDocForCommenting(_dsDocInfo.Tables[1], iDocId, ref sErrorMessage) < 1)
                                            throw new Exception(sErrorMessage);
                                    }
                                }

                            }
                            break;
                        case (int)NucleusEnumerators.Utilities.OpenForCommentingOptions.UPTO_DATE_VERSION:

                            // Opens the current main file from table 1; if that table is empty
                            // nothing happens.
                            if (_dsDocInfo.Tables[1].Rows.Count > 0)
                            {
                                if (docs.OpenDocForCommenting(_dsDocInfo.Tables[1], iDocId, ref sErrorMessage) < 1)
                                    throw new Exception(sErrorMessage);
                            }
                            break;
                        case (int)NucleusEnumerators.Utilities.OpenForCommentingOptions.LATEST_SPECTOR:
                            // Exactly one comment row is opened directly. Several rows go through
                            // ViewSpecter so the user can narrow them. With none, a new specter is
                            // created.
                            if (_dsDocInfo.Tables[0].Rows.Count == 1)
                            {
                                if (docs.OpenSpecterForCommenting(_dsDocInfo.Tables[0], iDocId, ref sErrorMessage) < 1)
                                    throw new Exception(sErrorMessage);
                            }
                            else if (_dsDocInfo.Tables[0].Rows.Count > 0)
                            {
                                bool bHasAutoOpen = false;
                                // ViewSpecter may replace _dsDocInfo through the ref. Only a
                                // result with exactly one row in table 0 is opened; more than one
                                // returns without opening.
                                oTools.oIShowObj.ViewSpecter(ref _dsDocInfo, ref bHasAutoOpen);
                                if (_dsDocInfo != null && _dsDocInfo.Tables.Count > 0 && _dsDocInfo.Tables[0].Rows.Count > 0)
                                {
                                    if (_dsDocInfo.Tables[0].Rows.Count > 1)
                                    {
                                        return;
                                    }
                                    if (docs.OpenSpecterForCommenting(_dsDocInfo.Tables[0], iDocId, ref sErrorMessage) < 1)
                                        throw new Exception(sErrorMessage);
                                }
                            }
                            else
                            {
                                Utilities.DocumentTools tools = new Utilities.DocumentTools(ref oTools);
                                DataSet _dsSpecterDetails = new DataSet();
                                // CreateSpecter builds a new comment entry. Its first detail row
                                // is copied into a new table 0 row using the column names of the
                                // union query above.
                                iRet = tools.CreateSpecter(iDocId, ref _dsSpecterDetails, ref sErrMsg);
                                if (iRet == (int)NucleusEnumerators.ReturnCode.OK)
                                {
                                    DataRow dr = _dsDocInfo.Tables[0].NewRow();
                                    dr["DOC_ID_ASSO"] = _dsSpecterDetails.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString();
                                    dr["VERSION_NO"] = _dsSpecterDetails.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString();
                                    dr["FILE_ID"] = _dsSpecterDetails.Tables[0].Rows[0]["FILE_ID"].ToString();
                                    dr["DESCRIPTION"] = _dsSpecterDetails.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                                    dr["LINK_OBJECT_ID"] = _dsSpecterDetails.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString();
                                    dr["ORIGINAL_F_NAME"] = _dsSpecterDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                                    dr["AUTO_ATTACH"] = _dsSpecterDetails.Tables[0].Rows[0]["AUTO_ATTACH"].ToString();
                                    // REV_NO_VALUE is taken from the main document row read
                                    // earlier rather than from the specter details.
                                    dr["REV_NO_VALUE"] = _DisplayRevNo;
                                    _dsDocInfo.Tables[0].Rows.Add(dr);
                                    // AcceptChanges marks the added row unchanged before the table
                                    // is passed on.
                                    _dsDocInfo.AcceptChanges();

                                    // The new row is opened with OpenDocForCommenting rather than
                                    // OpenSpecterForCommenting.
                                    if (docs.OpenDocForCommenting(_dsDocInfo.Tables[0], iDocId, ref sErrorMessage) < 1)
                                        throw new Exception(sErrorMessage);
                                }
                                else if (iRet == (int)NucleusEnumerators.ReturnCode.NO)
                                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is shown first. Logging runs in its own try so that a logging
                // failure cannot raise a second exception from the handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "OpenDocumentForCommenting", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the document's version data, checks the document and a draft association row
        /// through the cDocument validation, chooses a file, and shows frmAddAssoicated. Only
        /// COMMENT associations look for a working copy. The result dataset ds is checked at the
        /// end, and the finally block restores the cursor and clears sBrowsed.
        /// </summary>
        private void AddComment(int iAssoicatedType, int iDocID)
        {
            bool bVoided = false;
            // Set true only when the path comes from the user's DOCUMENT_COMMENTING record; it is
            // passed only to the COMMENT overload of the dialog.
            bool bFromWorkingCopy = false;
            int iRet = -1;
            // iRevNo receives INT_REV_NO and iVersionNo receives VERSION_NO; both stay 0 if the
            // document row is missing.
            int iRevNo = 0;
            int iVersionNo = 0;
            // The run and routing ids stay 0 in this method and are passed both to the validation
            // row and to the dialog.
            int iRunId = 0;
            int iRoutingId = 0;
            int iRoutingSubId = 0;

            // sFilePath and iFileID are written into the validation row as they stand: an empty
            // name and file id -1.
            string sFilePath = "";
            string sDialogResult = string.Empty;
            int iFileID = -1;
            string sErrMsg = string.Empty;
            string[] sql = new string[1];
            string revno = string.Empty;
            string userRevNo = string.Empty;
            string fileType = "";

            Utilities.DocumentTools _tools = new Utilities.DocumentTools(ref oTools);
            string[] sQueryDocMain = new string[1];
            object[] oValue = new object[7];
            DataSet _ds = new DataSet();
            DataSet ds = new DataSet();
            DataSet oTempDetailsDs = new DataSet();

            DataSet oDs = new DataSet();

            string fillableForm = string.Empty;

            DataSet oDsCollaborationSettings = new DataSet();
            DataSet dsSchema = null;

            // The status text and wait cursor are reset in the finally block at the end of the
            // method.
            oTools.Msg(MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;

            // The details read here are not used further in this method; failures inside are
            // swallowed.
            RecreateDefaultDocumentDetails(iDocID, ref oTempDetailsDs);

            // Reads the main file row, including both revision texts and the internal revision
            // number, for the values passed to the dialog.
            sQueryDocMain[0] = " *, SELECT DI.FILE_ID,DI.IDOC_ID,DI.VERSION_NO, DI.REV_NO_VALUE, DI.USER_REV_NO_VALUE,DI.INT_REV_NO  FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocID.ToString();
            iRet = oTools.GetData(oTools.Native, sQueryDocMain, ref oDs, ref sErrMsg);

            if (iRet != (int)(NucleusEnumerators.ReturnCode.OK))
            {
                MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
            {
                iVersionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["VERSION_NO"].ToString());
                revno = oDs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                userRevNo = oDs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                // A blank user revision falls back to REV_NO_VALUE. Example: REV_NO_VALUE "B" with
                // an empty USER_REV_NO_VALUE passes "B" as userRevNo.
                if (userRevNo.Equals(string.Empty) || userRevNo.Length == 0) 
                {
                     userRevNo = revno; 
                }
                
                iRevNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
            }

            

            try
            {
                frmAddAssoicated attach;
                DocumentTools tool = new DocumentTools(ref oTools);
                // The result code and bVoided both come from IsDocumentExists. A non-OK code stops
                // here with its message.
                iRet = tool.IsDocumentExists(iDocID, ref bVoided, ref sErrMsg);
                if (iRet != (int)(NucleusEnumerators.ReturnCode.OK))
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // When bVoided comes back false, the message is shown and this whole search form
                // is closed, not just the add step.
                if (!bVoided)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6185"), (int)(NucleusEnumerators.Documents.GenericErrorCauses.RECORD_MODIFIED_OR_DOESNOT_EXIST), true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Close();
                    return;
                }

                cDocument docs = new cDocument(ref oTools);
                {
                    // The schema dataset supplies the INPUT_MAIN and INPUT_DOC_ATTACHMENTS tables
                    // that the validation call reads.
                    if (docs.GetSchemaAddAssoDocument(ref dsSchema, ref sErrMsg) != NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        throw new Exception(sErrMsg);
                    }
                    DataRow dr;
                    dr = null;
                    dr = dsSchema.Tables["INPUT_MAIN"].NewRow();
                    dr["PROCESS_ID"] = (int)NucleusEnumerators.ReturnCode.OK;
                    dr["MAIN_DOC_ID"] = iDocID;
                    // MAIN_DOC_REV_NO takes INT_REV_NO, not VERSION_NO.
                    dr["MAIN_DOC_REV_NO"] = iRevNo;
                    dsSchema.Tables["INPUT_MAIN"].Rows.Add(dr);
                    dsSchema.AcceptChanges();
                    dr = dsSchema.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                    dr["PROCESS_ID"] = (int)NucleusEnumerators.ReturnCode.OK;

                    dr["ASSO_TYPE"] = iAssoicatedType;
                    // The share type is the default that oTools gives for this association type.
                    dr["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssoicatedType);

                    dr["FILE_NAME"] = sFilePath;
                    dr["FILE_ID"] = iFileID;

                    // File type and fillable-form data are looked up only for a nonempty path;
                    // otherwise FILE_TYPE gets the empty fileType.
                    if (sFilePath.Length > 0)
                    {
                        string soriginalFileName = string.Empty;
                        tool.GetOriginalFileName(sFilePath, out soriginalFileName, out fileType, out fillableForm);
                    }
                    dr["FILE_TYPE"] = fileType;
                    dr["RUN_ID"] = iRunId;
                    dr["ROUTING_ID"] = iRoutingId;
                    dr["ROUTING_SUB_ID"] = iRoutingSubId;
                    dsSchema.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(dr);
                    dsSchema.AcceptChanges();
                    // Validation runs before any file is picked, so a failing association is
                    // reported by the catch block without showing a dialog.
                    if (docs.ValidateAddAssoDocument(ref dsSchema, true, ref sErrMsg) != NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        throw new Exception(sErrMsg);
                    }
                }

                string _sFilePath = string.Empty;

                //RETRIEVE FILE FROM COMMENTING
                if (iAssoicatedType == (int)NucleusEnumerators.AssociationType.COMMENT)
                {
                    DataSet tempDs = new DataSet();

                    string[] sqlComment = new string[1];
                    // Same working-copy lookup as in OpenDocumentForCommenting, compared against
                    // VERSION_NO held in iVersionNo.
                    sqlComment[0] = "*,SELECT LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO FROM     DOCUMENT_COMMENTING " +
                                    " WHERE   LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();


                    iRet = oTools.GetData(oTools.Native, sqlComment, ref tempDs, ref sErrMsg);
                    if (tempDs != null && tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
                    {
                        if (iVersionNo != oTools.ConvertToInt(tempDs.Tables[0].Rows[0]["VERSION_NO"].ToString()))
                        {
                            // Unlike the open path, a missing recorded file gives no prompt here;
                            // sBrowsed stays empty and the file picker is shown instead.
                            if (MessageBox.Show(MsgManager.GetMessage("M_9009"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                if (File.Exists(tempDs.Tables[0].Rows[0]["PATH"].ToString()))
                                {
                                    sBrowsed = string.Empty;
                                    _sFilePath = tempDs.Tables[0].Rows[0]["PATH"].ToString();
                                    sBrowsed = _sFilePath;
                                    // bFromWorkingCopy tells the dialog that the file came from the recorded
                                    // working copy.
                                    bFromWorkingCopy = true;
                                }
                            }
                            else
                            {
                                string[] sqlDelete = new string[1];
                                string[] sErrmessage = new string[1];
                                sqlDelete[0] = "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();
                                // After Yes the record is deleted and no path is set, so the user
                                // picks a file below.
                                iRet = oTools.ExecuteSQL(oTools.Native, sqlDelete, ref sErrmessage, ref sErrMsg);
                            }
                        }
                        else
                        {
                            if (File.Exists(tempDs.Tables[0].Rows[0]["PATH"].ToString()))
                            {
                                _sFilePath = tempDs.Tables[0].Rows[0]["PATH"].ToString();
                                sBrowsed = _sFilePath;
                                bFromWorkingCopy = true;
                            }
                        }
                    }
                }

                // The picker appears only when no working copy was taken; a cancelled picker
                // leaves sBrowsed empty, and the dialogs below are then skipped.
                if (sBrowsed.Equals(string.Empty)) ShowPickFile();

                if (iAssoicatedType == (int)NucleusEnumerators.AssociationType.COMMENT)
                {

                    DataSet tempDs = new DataSet();

                    string[] sqlComment = new string[1];

                    // Looks for a comment this user already attached to the current version. Both
                    // outcomes build and show the dialog with the same arguments.
                    sqlComment[0] = "*,SELECT DOC_ID_ASSO,FILE_ID,LINK_OBJECT_ID FROM     DOC_INFO_ASSO  WHERE   created_by = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND LINK_OBJECT_ID=" + iDocID.ToString() +
                                            "and association_type= " + (int)NucleusEnumerators.AssociationType.COMMENT + " and link_object_ver_no = " + iVersionNo.ToString();


                    iRet = oTools.GetData(oTools.Native, sqlComment, ref tempDs, ref sErrMsg);
                    if (tempDs != null && tempDs.Tables.Count > 0 && tempDs.Tables[0].Rows.Count > 0)
                    {
                        int iDocID_ASSO = oTools.ConvertToInt(tempDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());
                        int iFILE_ID = oTools.ConvertToInt(tempDs.Tables[0].Rows[0]["FILE_ID"].ToString());

                        // The dialog gets both revision texts, the internal revision and the
                        // version number, plus the chosen path and whether it came from the
                        // working copy.
                        attach = new frmAddAssoicated(iAssoicatedType, iDocID, iRevNo, revno, userRevNo, iVersionNo, iRunId, iRoutingId, iRoutingSubId, bFromWorkingCopy, ref oTools, sBrowsed);


                        // ds starts empty and is handed to the dialog, which fills it with its
                        // result.
                        attach.oDs = ds;
                        if (!sBrowsed.Equals(string.Empty))
                        {
                            attach.ShowDialog();
                            // The copy is taken before Dispose so the result survives the dialog;
                            // if the dialog is not shown, ds stays the empty dataset.
                            ds = null;
                            ds = attach.oDs.Copy();
                            attach.Dispose();
                        }
                    }
                    else
                    {
                        attach = new frmAddAssoicated(iAssoicatedType, iDocID, iRevNo, revno, userRevNo, iVersionNo, iRunId, iRoutingId, iRoutingSubId, bFromWorkingCopy, ref oTools, sBrowsed);


                        attach.oDs = ds;
                        if (!sBrowsed.Equals(string.Empty))
                        {
                            attach.ShowDialog();
                            ds = null;
                            ds = attach.oDs.Copy();
                            attach.Dispose();
                        }
                    }

                }
                else
                {
                    // Other association types use the constructor overload without bFromWorkingCopy.
                    attach = new frmAddAssoicated(iAssoicatedType, iDocID, iRevNo, revno, userRevNo, iVersionNo, iRunId, iRoutingId, iRoutingSubId, ref oTools, sBrowsed);


                    attach.oDs = ds;
                    if (!sBrowsed.Equals(string.Empty))
                    {
                        attach.ShowDialog();
                        ds = null;
                        ds = attach.oDs.Copy();
                        attach.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged. Execution still continues into the result checks
                // and the finally block below.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
            try
            {
                // Each check returns early on a missing or empty result. All paths, including the
                // normal end, run the finally block.
                if (ds == null)
                {
                    return;
                }
                if (ds.Tables.Count == 0)
                {
                    return;
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                if (ds.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Equals(""))
                {
                    return;
                }
            }
            finally
            {
                // Msg is called with no text, pairing with the status message set at the start.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                // Clearing sBrowsed makes the next call start from the working-copy check or the
                // picker, not from this call's file.
                sBrowsed = string.Empty;
            }
        }

        /// <summary>
        /// Fills oDocDetails through DocumentTools.Get_DocumentDetails. Any exception is swallowed,
        /// so the caller gets the dataset in whatever state the call left it.
        /// </summary>
        private void RecreateDefaultDocumentDetails(int iDocID, ref DataSet oDocDetails)
        {
            try
            {
                string sMessage = string.Empty;
                DocumentTools tool = new DocumentTools(ref oTools);
                tool.Get_DocumentDetails(iDocID, ref oDocDetails, ref sMessage);
            }
            catch { }
        }

        /// <summary>
        /// Shows frmConsolidatedComment for the given document and revision and reads back its
        /// oDsReturn. Errors are reported as an information message.
        /// </summary>
        private void ConsolidateComment(int iDocID, int iDocRevNo)
        {
            DataSet ds = new DataSet();

            object[] oValue = new object[7];
            try
            {
                frmConsolidatedComment rev = new frmConsolidatedComment(ref oTools);
                rev.DocID = iDocID;
                rev.iDocRevNo = iDocRevNo;
                rev.ShowDialog();
                ds = rev.oDsReturn;
                if (ds != null && ds.Tables.Count > 0)
                {
                    // A result whose first row has an empty DOC_ID_ASSO returns at once; every
                    // other result also simply ends the method.
                    if (ds.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Equals(""))
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally { }
        }
        /// <summary>
        /// Lets the user pick the file to attach; sBrowsed keeps its path (empty when cancelled).
        /// </summary>
        private void ShowPickFile()
        {
            // The using block disposes the dialog. CheckFileExists means an OK result always names
            // an existing single file.
            using (OpenFileDialog oDlg = new OpenFileDialog())
            {
                oDlg.Multiselect = false;
                oDlg.CheckFileExists = true;
                if (oDlg.ShowDialog(this) == DialogResult.OK)
                    sBrowsed = oDlg.FileName;
                else
                    sBrowsed = string.Empty;
            }
        }

    }
}
