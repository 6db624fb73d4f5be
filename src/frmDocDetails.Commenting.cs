/*
 * Two comment handlers for the document in iDocID live in this part of the form.
 * OpenDocumentForCommenting loads the document's comment associations and its main row, and
 * refuses some statuses. It reopens the user's working copy recorded in DOCUMENT_COMMENTING if one
 * applies; otherwise it opens the main document or a comment file, as chosen through OpenComment
 * or a selection dialog. AddComment builds and validates an association record, finds a file to
 * attach, runs frmAddAssoicated and adds the saved association to the xtlAD tree. Both use the
 * form's oTools, and AddComment reads the shared sBrowsed field and resets it on its final step.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using WSecurity;
using System.IO;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using DevExpress.XtraTreeList;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Picks one file to open for commenting and stops at the first step that opens something,
        /// shows a blocking message or fails. Failures reported by the DocumentTools open calls are
        /// thrown as exceptions, so the catch block shows and logs them. IsRefAddOrRemoved is set
        /// only when the method reaches its end without an early return.
        /// </summary>
        private void OpenDocumentForCommenting()
        {
            string sMessage = string.Empty;
            DataSet dsUtils = new DataSet();
            // This gateway object is only used in the NotSelected branch, to store the chosen
            // option as a cache entry.
            Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet oDsCache = null;
            DataRow oDr = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus oRetCache = Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;
            try
            {
                string sResults = string.Empty;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                bool isShowMsg = false;
                int iReturnValue = 0;
                int iResult = -1;
                string sErrMsg = "";
                string[] sCols = new string[2];
                DataSet oDs = null;
                string sGetFileName = string.Empty;
                string[] sConfigFile = new string[1];
                Workflow.frmSelectAttachFile oFrm = new Workflow.frmSelectAttachFile(ref oTools);
                // OpenComment fills iReturnValue with an OpenForCommentingOptions value, and the
                // switch below branches on it.
                oDocTools.OpenComment(ref iReturnValue, ref sGetFileName);

                // Holds the VERSION_NO of the main document row. It stays 0 if that row is
                // missing, and then no DOCUMENT_COMMENTING record with a real version will match
                // it.
                int iCurrentRevLat = 0;

                StringBuilder sbSql = new StringBuilder();

                // The first statement becomes oDs.Tables[0]. It returns every comment association
                // that was not auto-attached, plus only the newest auto-attached one (TOP 1 of the
                // newest-first subquery). The UNION result is also sorted newest first.
                sbSql.Append("*,SELECT DOC_INFO_ASSO.DOC_ID_ASSO, ");
                sbSql.Append(" DOC_INFO.VERSION_NO, ");
                sbSql.Append(" DOC_INFO.REV_NO_VALUE, ");
                sbSql.Append(" FI.FILE_ID, ");
                sbSql.Append(" DOC_INFO_ASSO.DESCRIPTION, ");
                sbSql.Append(" LINK_OBJECT_ID, ");
                sbSql.Append(" FI.ORIGINAL_F_NAME, ");
                sbSql.Append(" 'NO' AS AUTO_ATTACH, DOC_INFO_ASSO.CREATED_ON ");
                sbSql.Append(" FROM   DOC_INFO ");
                sbSql.Append(" INNER JOIN DOC_INFO_ASSO ");
                sbSql.Append(" ON DOC_INFO.IDOC_ID = DOC_INFO_ASSO.LINK_OBJECT_ID ");
                sbSql.Append(" AND DOC_INFO.INT_REV_NO = DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO");
                sbSql.Append(" AND DOC_INFO.VERSION_NO = DOC_INFO_ASSO.LINK_OBJECT_VER_NO ");
                sbSql.Append(" LEFT JOIN FILE_INDEX FI ");
                sbSql.Append(" ON FI.FILE_ID = DOC_INFO_ASSO.FILE_ID ");
                sbSql.Append(" WHERE  DOC_INFO_ASSO.ASSOCIATION_TYPE = " + ((int)NucleusEnumerators.Utilities.eAssociations.Comment).ToString().Trim());
                sbSql.Append(" AND DOC_INFO.IDOC_ID =  N'" + iDocID.ToString().Trim() + "'  AND AUTO_ATTACH = 0 ");
                sbSql.Append(" UNION ");
                sbSql.Append(" SELECT * FROM (SELECT TOP 1 DOC_INFO_ASSO.DOC_ID_ASSO, ");
                sbSql.Append(" DOC_INFO.VERSION_NO, ");
                sbSql.Append(" DOC_INFO.REV_NO_VALUE, ");
                sbSql.Append(" FI.FILE_ID, ");
                sbSql.Append(" DOC_INFO_ASSO.DESCRIPTION, ");
                sbSql.Append(" LINK_OBJECT_ID, ");
                sbSql.Append(" FI.ORIGINAL_F_NAME, ");
                sbSql.Append(" 'YES' AS AUTO_ATTACH, DOC_INFO_ASSO.CREATED_ON ");
                sbSql.Append(" FROM   DOC_INFO ");
                sbSql.Append(" INNER JOIN DOC_INFO_ASSO ");
                sbSql.Append(" ON DOC_INFO.IDOC_ID = DOC_INFO_ASSO.LINK_OBJECT_ID ");
                sbSql.Append(" AND DOC_INFO.INT_REV_NO = DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO");
                sbSql.Append(" AND DOC_INFO.VERSION_NO = DOC_INFO_ASSO.LINK_OBJECT_VER_NO ");
                sbSql.Append(" LEFT JOIN FILE_INDEX FI ");
                sbSql.Append(" ON FI.FILE_ID = DOC_INFO_ASSO.FILE_ID ");
                sbSql.Append(" WHERE  DOC_INFO_ASSO.ASSOCIATION_TYPE = N'" + ((int)NucleusEnumerators.Utilities.eAssociations.Comment).ToString().Trim() + "' ");
                sbSql.Append(" AND DOC_INFO.IDOC_ID =  N'" + iDocID.ToString().Trim() + "'  AND AUTO_ATTACH = 1 ");
                sbSql.Append(" ORDER BY DOC_INFO_ASSO.CREATED_ON DESC) AUTO_ASSO ");
                sbSql.Append(" ORDER BY DOC_INFO_ASSO.CREATED_ON DESC ");


                // The two statements are sent in one GetData call, and their results come back in
                // this order as oDs.Tables[0] (comment associations) and oDs.Tables[1] (main
                // document row).
                sCols[0] = sbSql.ToString();

                // Main document row for iDocID. Its VERSION_NO, DOC_STATUS and REV_NO_VALUE are
                // used further down.
                sCols[1] = " *, SELECT DI.FILE_ID,DI.IDOC_ID,DI.VERSION_NO,DI.REV_NO_VALUE,DI.DOC_STATUS FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocID.ToString();

                iResult = oTools.GetData(oTools.Native, sCols, ref oDs, ref sErrMsg);
                // If the data cannot be read, the method stops with a warning before any file is
                // touched.
                if (iResult != (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (oDs != null && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                {
                    iCurrentRevLat = Convert.ToInt32(oDs.Tables[1].Rows[0]["VERSION_NO"].ToString());
                    int iDocStatus = oTools.ConvertToInt(oDs.Tables[1].Rows[0]["DOC_STATUS"].ToString());
                    // Comment files cannot be opened while the document is InReview, Reviewed or
                    // InUse, so the method returns before any working copy or dialog is used.
                    if (iDocStatus == (int)NucleusEnumerators.DocApp.DocumentStatusNames.InReview || iDocStatus == (int)NucleusEnumerators.DocApp.DocumentStatusNames.Reviewed || iDocStatus == (int)NucleusEnumerators.DocApp.DocumentStatusNames.InUse)
                    {
                        MessageBox.Show("Comment files cannot be added in this status.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                }

                sConfigFile = new string[1];
                DataSet dsConfig = new DataSet();
                // A DOCUMENT_COMMENTING row records, for this login and document, the local PATH
                // of a working copy and the VERSION_NO it was taken from.
                sConfigFile[0] = "*,SELECT LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO FROM " +
                                     "DOCUMENT_COMMENTING " +
                                     " WHERE " +
                                     "LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();

                iResult = oTools.GetData(oTools.Native, sConfigFile, ref dsConfig, ref sErrMsg);
                if (dsConfig != null && dsConfig.Tables.Count > 0 && dsConfig.Tables[0].Rows.Count > 0)
                {
                    // The stored working copy comes from another version. Answering No to M_9009
                    // keeps the old copy. Answering Yes deletes the record, so a fresh copy of the
                    // current version is opened further down.
                    if (iCurrentRevLat != oTools.ConvertToInt(dsConfig.Tables[0].Rows[0]["VERSION_NO"].ToString()))
                    {
                        if (MessageBox.Show(MsgManager.GetMessage("M_9009"),
                            oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            // The old copy is opened only if it is still on disk. If it is gone,
                            // the user is asked (M_9010) whether to carry on without it.
                            if (File.Exists(dsConfig.Tables[0].Rows[0]["PATH"].ToString()))
                            {
                                oDocTools.OpenFile(dsConfig.Tables[0].Rows[0]["PATH"].ToString(), ref sErrMsg);
                                return;
                            }
                            else
                            {
                                if (MessageBox.Show(MsgManager.GetMessage("M_9010"),
                                    oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    // Answering No to M_9010 ends the method after M_9011.
                                    // Answering Yes falls through to the normal open path below.
                                    MessageBox.Show(MsgManager.GetMessage("M_9011"),
                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            string[] sConfigCol = new string[1];
                            string[] sConfirmMsg = new string[1];
                            sConfigCol[0] =
                                  "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();
                            // Removes every working-copy record of this user for this document,
                            // whatever its version. The version-filtered lookup that follows then
                            // finds nothing.
                            iResult = oTools.ExecuteSQL(oTools.Native, sConfigCol, ref sConfirmMsg, ref sErrMsg);
                        }

                    }
                    else
                    {
                        // Same version: the recorded copy is reopened directly if the file exists,
                        // which keeps edits made earlier.
                        if (File.Exists(dsConfig.Tables[0].Rows[0]["PATH"].ToString()))
                        {
                            oDocTools.OpenFile(dsConfig.Tables[0].Rows[0]["PATH"].ToString(), ref sErrMsg);
                            return;
                        }
                        else
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_9010"),
                                oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_9011"),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }

                // This second lookup also filters on the current version. For example, with a
                // stored VERSION_NO of 3 and iCurrentRevLat 3, a record whose file still exists
                // opens here. A missing file falls through to the option switch.
                sConfigFile[0] = "*,SELECT ID, LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.Trim()) +
                                 " ' AND IDOC_ID= " + iDocID.ToString() + " AND VERSION_NO= " + iCurrentRevLat.ToString();

                iResult = oTools.GetData(oTools.Native, sConfigFile, ref dsUtils, ref sErrMsg);
                if (dsUtils != null && dsUtils.Tables.Count > 0 && dsUtils.Tables[0].Rows.Count > 0)
                {
                    if (File.Exists(dsUtils.Tables[0].Rows[0]["PATH"].ToString()))
                    {
                        oDocTools.OpenFile(dsUtils.Tables[0].Rows[0]["PATH"].ToString(), ref sErrMsg);
                        return;
                    }
                }

                if (oDs != null && oDs.Tables.Count > 0)
                {
                    // OpenComment's answer drives the choice: let the user decide in a dialog,
                    // open the main document, or open a comment file.
                    switch (iReturnValue)
                    {
                        case (int)Utilities.DocumentTools.OpenForCommentingOptions.NotSelected:
                            // The selection form gets the query results and may change them. A
                            // copy of its dataset replaces oDs, and its DialogResult, read as an
                            // int, replaces the chosen option.
                            oFrm.oDsSpecter = oDs;
                            oFrm.ShowDialog();
                            oDs = oFrm.oDsSpecter.Copy();
                            isShowMsg = oFrm.isShowMessage;
                            iReturnValue = oFrm.DialogResult;
                            // Only when the form asks for it and returns a positive option is that
                            // option's name, taken from the shared OpenForCommentingOptions enum,
                            // stored as a cache entry built on the cache schema's INPUT_MAIN
                            // table.
                            if (isShowMsg && iReturnValue > 0)
                            {
                                sMessage = Enum.GetName(typeof(Shared.NucleusEnumerators.Utilities.OpenForCommentingOptions), iReturnValue);
                                oDsCache = new DataSet();
                                if ((int)oUtilities.GetSchemaCreateCache(ref oDsCache, ref sErrMsg) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail)
                                {
                                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                                oDr = oDsCache.Tables["INPUT_MAIN"].NewRow();
                                oDr["PROCESS_ID"] = 1;
                                oDr["CACHE_TYPE"] = 22;
                                oDr["CACHE_ITEM_TYPE"] = 0;
                                oDr["CACHE_VALUE"] = sMessage;
                                oDsCache.Tables["INPUT_MAIN"].Rows.Add(oDr);
                                oDsCache.AcceptChanges();
                                oRetCache = oUtilities.CreateCache(ref oDsCache, ref sErrMsg);
                                if (oRetCache == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    iResult = (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success;
                                else
                                    iResult = -1;
                                // A failure to write the cache only shows a warning. The file is
                                // still opened below.
                                if (iResult != (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success)
                                {
                                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1596"), 700027, true) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            if (oDs != null && oDs.Tables.Count > 0)
                            {
                                // sIsDoc "No" means a comment file is opened from Tables[0]. Any
                                // other value opens the main document from Tables[1].
                                if (oFrm.sIsDoc == "No")
                                {
                                    if (oDs.Tables[0].Rows.Count > 0)
                                    {
                                        // A comment row without its own revision value takes the
                                        // main document's REV_NO_VALUE before it is passed on to
                                        // OpenSpecterForCommenting.
                                        if (oDs.Tables[0].Columns.Contains("REV_NO_VALUE") && oDs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString() == string.Empty)
                                        {
                                            oDs.Tables[0].Rows[0]["REV_NO_VALUE"] = oDs.Tables[1].Rows[0]["REV_NO_VALUE"].ToString();
                                        }

                                        // A result below 1 is a failure, and sResults carries its
                                        // text into the catch block.
                                        if (oDocTools.OpenSpecterForCommenting(oDs.Tables[0], iDocID, ref sResults) < 1)
                                            throw new Exception(sResults);
                                    }
                                }
                                else
                                {
                                    if (oDs.Tables[1].Rows.Count > 0)
                                    {
                                        if (oDocTools.OpenDocForCommenting(oDs.Tables[1], iDocID, ref sResults) < 1)
                                            throw new Exception(sResults);
                                    }
                                }
                            }
                            break;
                        case (int)Utilities.DocumentTools.OpenForCommentingOptions.OpenMainDocument:
                            if (oDs.Tables[1].Rows.Count > 0)
                            {
                                if (oDocTools.OpenDocForCommenting(oDs.Tables[1], iDocID, ref sResults) < 1)
                                    throw new Exception(sResults);
                            }
                            break;
                        case (int)Utilities.DocumentTools.OpenForCommentingOptions.OpenCommentedDocument:
                            // With exactly one comment row it opens straight away. With several,
                            // ViewSpecter lets the user narrow them down. With none, a new comment
                            // file is created from the document.
                            if (oDs.Tables[0].Rows.Count == 1)
                            {
                                if (oDocTools.OpenSpecterForCommenting(oDs.Tables[0], iDocID, ref sResults) < 1)
                                    throw new Exception(sResults);
                            }
                            else if (oDs.Tables[0].Rows.Count > 0)
                            {
                                bool _bCloseShowForm = false; 
                                // ViewSpecter may replace oDs with the user's choice. A result
                                // that still holds more than one row ends the method without
                                // opening anything.
                                oTools.oIShowObj.ViewSpecter(ref oDs, ref _bCloseShowForm);
                                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                                {
                                    if (oDs.Tables[0].Rows.Count > 1)
                                    {
                                        return;
                                    }

                                    if (oDocTools.OpenSpecterForCommenting(oDs.Tables[0], iDocID, ref sResults) < 1)
                                        throw new Exception(sResults);
                                }
                            }
                            else
                            {
                                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                                DataSet oDsSpecter = new DataSet();
                                // CreateSpecter produces the data for a new comment file. Its
                                // first row is copied into a new Tables[0] row so it has the same
                                // columns as the query results, including the main document's
                                // REV_NO_VALUE when that row exists.
                                iResult = oDocumentTools.CreateSpecter(iDocID, ref oDsSpecter, ref sErrMsg);
                                if (iResult == (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success)
                                {
                                    DataRow oDrFile = oDs.Tables[0].NewRow();
                                    oDrFile["DOC_ID_ASSO"] = oDsSpecter.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString();
                                    oDrFile["VERSION_NO"] = oDsSpecter.Tables[0].Rows[0]["LINK_OBJECT_VER_NO"].ToString();
                                    oDrFile["FILE_ID"] = oDsSpecter.Tables[0].Rows[0]["FILE_ID"].ToString();
                                    oDrFile["DESCRIPTION"] = oDsSpecter.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                                    oDrFile["LINK_OBJECT_ID"] = oDsSpecter.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString();
                                    oDrFile["ORIGINAL_F_NAME"] = oDsSpecter.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                                    oDrFile["AUTO_ATTACH"] = oDsSpecter.Tables[0].Rows[0]["AUTO_ATTACH"].ToString();
                                    if (oDs != null && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                                    {
                                        oDrFile["REV_NO_VALUE"] = oDs.Tables[1].Rows[0]["REV_NO_VALUE"].ToString();
                                    }                                       
                                    oDs.Tables[0].Rows.Add(oDrFile);
                                    oDs.AcceptChanges();

                                    // The newly built comment row is opened with
                                    // OpenDocForCommenting, not with OpenSpecterForCommenting.
                                    if (oDocTools.OpenDocForCommenting(oDs.Tables[0], iDocID, ref sResults) < 1)
                                        throw new Exception(sResults);
                                }
                                else if (iResult == (int)Nucleus_GateWay.cUtilities.MethodReturnType.EmptyResults)
                                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else if (iResult == (int)Nucleus_GateWay.cUtilities.MethodReturnType.Error && sErrMsg.Length > 0)
                                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            break;
                    }
                }
                // Flag set only on the paths that get here; early returns and exceptions leave it
                // unchanged.
                IsRefAddOrRemoved = true;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Logging is wrapped in its own try, so a logging failure is ignored and does not
                // replace the message already shown.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "OpenDocumentForCommenting", this.Name, "Document");
                }
                catch { }
            }

        }
        

        /// <summary>
        /// Adds an association of type iAssoicatedType to the document. It gathers revision and
        /// workflow values, validates an association record before showing any dialog, and resolves
        /// the file to attach. For Comment it may reuse the recorded working copy. frmAddAssoicated
        /// saves the association, and its first result row is added to the tree.
        /// </summary>
        private void AddComment(int iAssoicatedType)
        {
            bool isDocExists = false;
            bool isDocRefDropDown = false;
            int iResult = -1;
            int iGenoKey = 0;
            int iRunID = 0;
            int iRoutingID = 0;
            int iRoutingSubID = 0;
            int iCurrentRevLat = 0;
            int iReturn = -1;
            string sReturn = "";
            string sGetFileName = "";
            string sMain_Doc_Version_No = string.Empty;
            int iMain_Doc_Rev_No = 0;
            int iFileID = -1;
            string sMainDocNo = string.Empty;
            string sMainDocNoUser = string.Empty;
            string sErrMsg = "";
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            int iReturnValues = -1;
            string[] sCols = new string[1];
            object[] oXTLADRowItems = new object[iXTLAD_NO_COLUMNS];
            DataSet oDsRecordSetInfo = new DataSet();
            DataSet oDsResult = new DataSet();
            DataSet oDsDocDetails = new DataSet();
            DataSet oDsNPLRelated = new DataSet();
            DataTable oDtRecordSetInfo = new DataTable();
            DataSet oDsDocCommenting = new DataSet();
            string sDocRevNoVALUE = string.Empty;
            string sCommentPath = string.Empty;
            DataSet oDsResultDocCom = new DataSet();
            string[] sColsList = new string[1];

            string DocRevNo = "";

            // A status message and the wait cursor are set before any database work. The final
            // step clears the message with oTools.Msg().
            oTools.Msg(MsgManager.GetMessage("9094"));
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            this.RecreateDefaultDocumentDetails();
            // Main document row for iDocID. It supplies the current version, the system and user
            // revision values, and the internal revision number.
            sCols[0] =  " *, SELECT DI.FILE_ID,DI.IDOC_ID,DI.VERSION_NO, DI.REV_NO_VALUE, DI.USER_REV_NO_VALUE,DI.INT_REV_NO  FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocID.ToString();

            iResult = oTools.GetData(oTools.Native, sCols, ref oDsDocCommenting, ref sErrMsg);
            // This check runs outside the try block, so a read failure only shows a warning and
            // returns.
            if (iResult != (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success)
            {
                MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            if (oDsDocCommenting != null && oDsDocCommenting.Tables.Count > 0 && oDsDocCommenting.Tables[0].Rows.Count > 0)
            {
                // If no row comes back, iCurrentRevLat and iMain_Doc_Rev_No stay 0 and the
                // revision strings stay empty.
                iCurrentRevLat = Convert.ToInt32(oDsDocCommenting.Tables[0].Rows[0]["VERSION_NO"].ToString());
                sMainDocNo = oDsDocCommenting.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                sMainDocNoUser = oDsDocCommenting.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                // An empty user revision value falls back to the system REV_NO_VALUE, so
                // frmAddAssoicated always gets a display revision when the row exists.
                if (sMainDocNoUser.Equals(string.Empty) || sMainDocNoUser.Length == 0)
                {
                    sMainDocNoUser = sMainDocNo;
                }
                iMain_Doc_Rev_No = Convert.ToInt32(oDsDocCommenting.Tables[0].Rows[0]["INT_REV_NO"].ToString());
            }

            DataRow oDr = null;
            string sMsg = string.Empty;
            DataSet oDsRecordset = null;
            TreeListNode oNode = null;

            string sResults = string.Empty;

            try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // If the document no longer exists, the user is warned and the whole details form
                // closes instead of adding a comment.
                iResult = oDocumentTools.IsDocumentExists(iDocID, ref isDocExists, ref sErrMsg);
                if (iResult != (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (isDocExists == false)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6185"), 708040, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                    return;
                }

                // GENO_KEY from the form's loaded document details is passed to ShowPickFile.
                iGenoKey = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                // Run and routing ids come from the workspace details when a row is present.
                // Otherwise they stay 0, and the association is recorded without workflow context.
                if (oDsWorkSpaceDetails != null)
                {
                    if (oDsWorkSpaceDetails.Tables.Count > 0)
                    {
                        if (oDsWorkSpaceDetails.Tables[0].Rows.Count > 0)
                        {
                            iRunID = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["RUN_ID"].ToString());
                            iRoutingID = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_ID"].ToString());
                            iRoutingSubID = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString());
                        }
                    }
                }

                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                // The association schema gives two tables, INPUT_MAIN and INPUT_DOC_ATTACHMENTS.
                // Each gets one row, and PROCESS_ID 1 links the two rows.
                if (oDocument.GetSchemaAddAssoDocument(ref oDsRecordset, ref sResults) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw (new Exception(sResults));
                }
                oDr = null;
                oDr = oDsRecordset.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["MAIN_DOC_ID"] = iDocID;
                oDr["MAIN_DOC_REV_NO"] = iMain_Doc_Rev_No;
                oDsRecordset.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDsRecordset.AcceptChanges();
                oDr = oDsRecordset.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["ASSO_TYPE"] = iAssoicatedType;
                // The share type is the default for this association type, as returned by oTools.
                oDr["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssoicatedType);
                oDr["FILE_NAME"] = sGetFileName;
                oDr["FILE_ID"] = iFileID;

                string sFileType = string.Empty;
                if (sGetFileName.Length > 0)
                {
                    string _sDocTitle = string.Empty;
                    string _sOriginalFileName = string.Empty;
                    oDocumentTools.GetOriginalFileName(sGetFileName, out _sDocTitle, out sFileType, out _sOriginalFileName);
                }
                oDr["FILE_TYPE"] = sFileType;
                oDr["RUN_ID"] = iRunID;
                oDr["ROUTING_ID"] = iRoutingID;
                oDr["ROUTING_SUB_ID"] = iRoutingSubID;
                oDsRecordset.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(oDr);
                oDsRecordset.AcceptChanges();

                // The record is validated before any file lookup or dialog. A failure is thrown to
                // the catch block, which shows sResults.
                if (oDocument.ValidateAddAssoDocument(ref oDsRecordset, true, ref sResults) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw (new Exception(sResults));
                }

                string sDoc = string.Empty;
                // For comments only, a recorded working copy of this user is looked for, with the
                // same version rules as in OpenDocumentForCommenting.
                if (iAssoicatedType == (int)Nucleus_GateWay.cUtilities.ObjCommentType.Comment)
                {
                    DataSet dsDocCommenting = new DataSet();
                    sDoc = "*,SELECT LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO FROM " +
                                     "DOCUMENT_COMMENTING " +
                                     " WHERE " +
                                     "LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();

                    iResult = oTools.GetData(oTools.Native, new string[] { sDoc }, ref dsDocCommenting, ref sErrMsg);

                    if (dsDocCommenting != null && dsDocCommenting.Tables.Count > 0 && dsDocCommenting.Tables[0].Rows.Count > 0)
                    {
                        if (iCurrentRevLat != oTools.ConvertToInt(dsDocCommenting.Tables[0].Rows[0]["VERSION_NO"].ToString()))
                        {
                            // Keeping an older-version copy (No) puts its path into sBrowsed and
                            // sets isDocRefDropDown, but only if the file exists. Answering Yes
                            // deletes the record instead.
                            if (MessageBox.Show(MsgManager.GetMessage("M_9009"),
                                oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                if (File.Exists(dsDocCommenting.Tables[0].Rows[0]["PATH"].ToString()))
                                {
                                    sBrowsed = string.Empty;
                                    sDoc = dsDocCommenting.Tables[0].Rows[0]["PATH"].ToString();
                                    sBrowsed = sDoc;
                                    isDocRefDropDown = true;
                                }
                            }
                            else
                            {
                                string[] sConfigCol = new string[1];
                                string[] sConfirmMsg = new string[1];
                                sConfigCol[0] =
                                      "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();
                                iResult = oTools.ExecuteSQL(oTools.Native, sConfigCol, ref sConfirmMsg, ref sErrMsg);
                            }
                        }
                        else
                        {
                            // Same version and the file exists: that copy becomes the file to
                            // attach.
                            if (File.Exists(dsDocCommenting.Tables[0].Rows[0]["PATH"].ToString()))
                            {
                                sDoc = dsDocCommenting.Tables[0].Rows[0]["PATH"].ToString();
                                sBrowsed = sDoc;
                                isDocRefDropDown = true;
                            }
                        }
                    }

                }
                // The pick-file dialog is shown only when no path has been chosen yet.
                // frmAddAssoicated is shown below only if sBrowsed is not empty afterwards.
                if (sBrowsed.Equals(string.Empty))
                    this.ShowPickFile(iGenoKey, iAssoicatedType);

                if (iAssoicatedType == (int)Nucleus_GateWay.cUtilities.ObjCommentType.Comment)
                {
                    DataSet dsDocComAssoc = new DataSet();
                    string[] sDocComAssoc = new string[1];
                    // Looks for a comment association that this login already created for the
                    // current version of the document.
                    sDocComAssoc[0] = "*,SELECT DOC_ID_ASSO,FILE_ID,LINK_OBJECT_ID FROM " +
                                     "DOC_INFO_ASSO " +
                                     " WHERE " +
                                     "created_by = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND LINK_OBJECT_ID=" + iDocID.ToString() + "and association_type= " + ((int)Nucleus_GateWay.cUtilities.ObjCommentType.Comment).ToString() + " and link_object_ver_no = " + iCurrentRevLat.ToString();

                    iResult = oTools.GetData(oTools.Native, sDocComAssoc, ref dsDocComAssoc, ref sErrMsg);

                    if (dsDocComAssoc != null && dsDocComAssoc.Tables.Count > 0 && dsDocComAssoc.Tables[0].Rows.Count > 0)
                    {
                        int _iWInboxPK = oTools.ConvertToInt(dsDocComAssoc.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());
                        int _iWinboxFileID = oTools.ConvertToInt(dsDocComAssoc.Tables[0].Rows[0]["FILE_ID"].ToString());
                        // Comment associations use the constructor that also takes
                        // isDocRefDropDown, so the dialog knows whether the path came from a
                        // recorded working copy.
                        frmAddAssoicated oFrmAddAssoicated = new frmAddAssoicated(iAssoicatedType, iDocID,
                                                       iMain_Doc_Rev_No, sMainDocNo, sMainDocNoUser,
                                                       iCurrentRevLat, iRunID,
                                                       iRoutingID, iRoutingSubID, isDocRefDropDown, ref oTools, sBrowsed);
                        // The dialog fills its own oDs. A copy of it becomes oDsResult, which
                        // decides whether a tree node is added below. If the dialog is not shown,
                        // oDsResult stays the empty dataset and the method returns at the checks
                        // that follow the try block.
                        oFrmAddAssoicated.oDs = oDsResult;
                        if (!sBrowsed.Equals(string.Empty))
                        {
                            oFrmAddAssoicated.ShowDialog();
                            oDsResult = null;
                            oDsResult = oFrmAddAssoicated.oDs.Copy();
                            oFrmAddAssoicated.Dispose();
                        }
                    }
                    else
                    {
                        frmAddAssoicated oFrmAddAssoicated = new frmAddAssoicated(iAssoicatedType, iDocID,
                                                       iMain_Doc_Rev_No, sMainDocNo, sMainDocNoUser,
                                                       iCurrentRevLat, iRunID,
                                                       iRoutingID, iRoutingSubID, isDocRefDropDown, ref oTools, sBrowsed);
                        oFrmAddAssoicated.oDs = oDsResult;
                        if (!sBrowsed.Equals(string.Empty))
                        {
                            oFrmAddAssoicated.ShowDialog();
                            oDsResult = null;
                            oDsResult = oFrmAddAssoicated.oDs.Copy();
                            oFrmAddAssoicated.Dispose();
                        }
                    }
                }
                else
                {
                    // Other association types use the constructor without the working-copy flag.
                    frmAddAssoicated oFrmAddAssoicated = new frmAddAssoicated(iAssoicatedType, iDocID,
                                                       iMain_Doc_Rev_No, sMainDocNo, sMainDocNoUser,
                                                       iCurrentRevLat, iRunID,
                                                       iRoutingID, iRoutingSubID, ref oTools, sBrowsed);
                    oFrmAddAssoicated.oDs = oDsResult;
                    if (!sBrowsed.Equals(string.Empty))
                    {
                        oFrmAddAssoicated.ShowDialog();
                        oDsResult = null;
                        oDsResult = oFrmAddAssoicated.oDs.Copy();
                        oFrmAddAssoicated.Dispose();
                    }
                }
            }        
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // Logging is wrapped in its own try, so a logging failure is ignored.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }

            // The tree is changed only when the dialog returned a first row with a non-empty
            // DOC_ID_ASSO. Otherwise the method returns here, before the final step that resets
            // sBrowsed and the status message.
            if (oDsResult == null)
            {
                return;
            }
            if (oDsResult.Tables.Count == 0)
            {
                return;
            }
            if (oDsResult.Tables[0].Rows.Count == 0)
            {
                return;
            }
            if (oDsResult.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Equals(""))
            {
                return;
            }
            // Only the Comment type is mapped to a parent node, oNode_Comment. Other types leave
            // oNode null when it is passed to AppendNode.
            switch (iAssoicatedType)
            {
                case (int)Nucleus_GateWay.cUtilities.ObjCommentType.Comment:
                    {
                        oNode = this.oNode_Comment;
                        break;
                    }
            }

            string sDate = "";
            // The date from GetDate is the fallback timestamp when the result has no CREATED_ON
            // column. If the call fails, a message is shown and the unformatted value is kept.
            iResult = oTools.GetDate(ref sDate, ref sErrMsg);
            if (iResult != (int)Nucleus_GateWay.cUtilities.MethodReturnType.Success)
            {
                MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                sDate = Convert.ToDateTime(sDate).ToString(oTools.sLocalDateTimeFormat);
            }
            // oXTLADRowItems is sized iXTLAD_NO_COLUMNS and filled by column position. The
            // description goes into positions 0 and 3, and any position not set here stays null.
            oXTLADRowItems[0] = oDsResult.Tables[0].Rows[0]["DESCRIPTION"].ToString();
            oXTLADRowItems[1] = oDsResult.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString();
            oXTLADRowItems[2] = oDsResult.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString();
            oXTLADRowItems[3] = oDsResult.Tables[0].Rows[0]["DESCRIPTION"].ToString();
            oXTLADRowItems[5] = oDsResult.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
            oXTLADRowItems[6] = oDsResult.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();
            // CREATED_ON, when the result has it, is shown in the local date-time format at
            // iXTLAD_LAST_MODIFIED_ON. Otherwise the server date from above is used.
            if (oDsResult.Tables[0].Columns.Contains("CREATED_ON"))
                oXTLADRowItems[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(oDsResult.Tables[0].Rows[0]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
            else
                oXTLADRowItems[iXTLAD_LAST_MODIFIED_ON] = sDate;
            oXTLADRowItems[9] = oTools.UserName;
            // The internal revision number goes into position 7 only when the result has that
            // column. Otherwise position 7 stays null.
            if (oDsResult.Tables[0].Columns.Contains("LINK_OBJECT_INT_REV_NO"))
            {
                oXTLADRowItems[7] = oDsResult.Tables[0].Rows[0]["LINK_OBJECT_INT_REV_NO"].ToString();
            }

            // Adds the new association as one node under the chosen parent in xtlAD.
            xtlAD.AppendNode(oXTLADRowItems, oNode);
            try
            {
            }
            finally
            {

                // Final step: oCsecurity is released, the status message cleared, the cursor set
                // again, and sBrowsed reset, so the next AddComment call starts with no chosen
                // file.
                oCsecurity = null;
                oTools.Msg();
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                sBrowsed = string.Empty;
            }
             
        }
    }
}
