/*
 * Handles the stamp, open-with, add, row-colouring and date-editing events of the document details
 * form, plus the attachment toolbar and its context menu. Most handlers read the single node
 * selected in xtlAD. In that node, column 0 holds a group caption on header rows, column 1 the
 * file id and column 2 the file or association type, and column 5 is empty on headers. Affixing a
 * stamp runs in a fixed order: resolve the specter's parent file, copy it locally, stamp the copy,
 * upload it, replace the stored file, remove signatures and log the operation. Helpers report
 * failure through return codes, which the handlers turn into exceptions caught and shown at the
 * end. Form fields such as iDocID, iCalledForOldRev, iSelectedTree and IsRefAddOrRemoved carry
 * state between these handlers and the routines they call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Shared;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.IO;
using Nucleus_GateWay;
using DevExpress.XtraEditors.Controls;
using System.Linq;
using System.Drawing;
using Utilities;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        #region Stamps 
        /// <summary>
        /// Stamps the file behind the one node selected in xtlAD. Each helper's failure code is
        /// turned into an exception, so the single catch at the end shows the message and every
        /// later step is skipped. A stamp is therefore never uploaded when stamping fails, and
        /// nothing is replaced when the upload fails.
        /// </summary>
        private void tsmAffixStamp_Click(object sender, EventArgs e)
        {
            int iParentFileId = -1;
            int iFileId = -1;
            DocumentTools oDocTools = null;
            string sErrMsg = string.Empty;
            string sUploadedFileUrl = string.Empty;
            string sStampFileName = string.Empty;
            string sFileName = string.Empty;
            string sNewSpectorFileUrl = string.Empty;
            string sFileExtn = string.Empty;
            DataSet ods = null;
            try
            {
                oDocTools = new DocumentTools(ref oTools);
                // Only one node may be stamped, so a multi-selection stops here. With an empty
                // selection, reading Selection[0] below ends in an exception that the outer catch
                // reports.
                if (xtlAD.Selection.Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // For each of the three header captions checked here, the handler returns with one
                // of two warnings, chosen by whether the header has children. Stamping therefore
                // goes on only from rows that are not one of these headers.
                if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("CLIENT COMMENTS") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3381"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2567"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SQUAD CHECK COMMENTS") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3387"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2679"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SPECTER") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3385"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2879"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Column 2 must parse to 4. Any other number throws with the message that the
                // catch shows, and non-numeric text makes Convert.ToInt32 throw FormatException
                // into the same catch.
                if (xtlAD.Nodes.Count != 0 && xtlAD.Selection.Count != 0)
                {
                    try
                    {
                        int.TryParse(xtlAD.Selection[0].GetValue(1).ToString(), out iParentFileId);
                    }
                    catch
                    {

                    }

                    if ((xtlAD != null) && (xtlAD.Nodes.Count != 0))
                    {
                        int iFileType = Convert.ToInt32(xtlAD.Selection[0].GetValue(2).ToString());

                        if (iFileType != 4)
                            throw new ApplicationException("A stamp can be affixed only on a specter file.");
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3913"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                #region Get Spector File Properties
                // The selected node's column 1 is taken as the specter file id. Resetting
                // iParentFileId to -1 means the parent id used from here on comes only from
                // GetSpectorProperties. That call must return 1 and fills the parent id and stored
                // file name through its ref parameters. Otherwise its error text becomes the
                // exception.
                int.TryParse(xtlAD.Selection[0].GetValue(1).ToString(), out iFileId);
                sErrMsg = string.Empty;
                sUploadedFileUrl = string.Empty;
                sStampFileName = string.Empty;
                sFileName = string.Empty;
                sNewSpectorFileUrl = string.Empty;
                sFileExtn = string.Empty;
                iParentFileId = -1;
                if (GetSpectorProperties(iFileId, ref iParentFileId, ref sFileName, ref sErrMsg) != 1)
                    throw new ApplicationException(sErrMsg);
                // Path.GetExtension keeps the leading dot, e.g. ".pdf" from "Plan.pdf", or an
                // empty string for a name without one. This extension is handed to CopyFileToLocal
                // together with the parent file id.
                sFileExtn = Path.GetExtension(sFileName);
                #endregion
                // CopyFileToLocal returns -1 on failure; in that case no stamp, upload, replace or
                // operation log happens and the user is told.
                if (CopyFileToLocal(iParentFileId, sFileExtn, ref sNewSpectorFileUrl) != -1)
                {

                    string[] sSqlQueries = new string[1];
                    // Looks up the signature file registered for the logged-in user. The login
                    // name goes into an N'' literal with each single quote doubled, so a'b becomes
                    // a''b. Because of the inner join, a user whose SIGN_FILE_ID matches no
                    // FILE_INDEX row yields no row.
                    sSqlQueries[0] = "*,SELECT UM.SIGN_FILE_ID,FI.VAULT_PATH FROM USER_MSTR UM INNER JOIN FILE_INDEX FI ON UM.SIGN_FILE_ID=FI.FILE_ID WHERE UM.LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    // A negative GetData result aborts before any stamping. A null DataSet or one
                    // with no tables skips the whole stamp block, but control still falls through
                    // to the operation log below.
                    int iUpdatedCount = oTools.GetData(oTools.Native, sSqlQueries, ref ods, out sErrMsg);
                    if (iUpdatedCount < 0)
                        throw new ApplicationException(sErrMsg);

                    if (iUpdatedCount != -1 && ods != null && ods.Tables.Count > 0)
                    {
                        if (ods.Tables[0].Rows.Count > 0)
                        {
                            // int.Parse is used because the inner join guarantees a FILE_INDEX id
                            // here. Only the extension of VAULT_PATH is kept, and the signature
                            // file is copied locally only for an id above 0.
                            int iSignFileId = int.Parse(ods.Tables[0].Rows[0]["SIGN_FILE_ID"].ToString());
                            string SigFileUrl = Path.GetExtension(ods.Tables[0].Rows[0]["VAULT_PATH"].ToString());
                            if (iSignFileId > 0)
                                CopyFileToLocal(iSignFileId, SigFileUrl, ref sStampFileName);
                        }

                        // The stamp is applied to the local copy at sNewSpectorFileUrl for the
                        // parent file. This step sits outside the row check, so it runs whether or
                        // not the user has a signature row.
                        if (oDocTools.AffixStamp(iParentFileId, sNewSpectorFileUrl, out sErrMsg) != 1)
                            throw new ApplicationException(sErrMsg);


                        cFileManager oCmFM = new cFileManager(ref oTools);
                        int iGeneratedFNo = -1, iReturnValue = -1;
                        string sError = string.Empty;
                        // The stamped local file is uploaded, and its temporary location comes
                        // back in sUploadedFileUrl, which the replace row below points at. A
                        // result below 1 aborts before Replace is called.
                        if (oCmFM.UploadFile(sNewSpectorFileUrl, out sUploadedFileUrl, out iGeneratedFNo, out sErrMsg, iReturnValue, null) < 1)
                            throw new Exception(sErrMsg);

                        # region Replace the specter file with the stamped copy
                        cDocument oCDocument = new cDocument(ref oTools);
                        DataSet odsInfo = new DataSet();

                        // GetSchema_Document supplies the INPUT_MAIN table for a REPLACE. One row
                        // is filled with the parent file id, the uploaded temporary URL, the
                        // original file name, and the local copy's extension and path.
                        if (oCDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.REPLACE, out odsInfo, out sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Passed)
                        {

                            throw new Exception(sError);
                        }
                        DataRow odrSch = odsInfo.Tables["INPUT_MAIN"].NewRow();
                        odrSch["PROCESS_ID"] = 1;
                        odrSch["FILE_ID"] = iParentFileId;
                        odrSch["TEMP_FILE_URL"] = sUploadedFileUrl;
                        odrSch["ORIGINAL_F_NAME"] = sFileName;
                        odrSch["FILE_TYPE"] = Path.GetExtension(sNewSpectorFileUrl);
                        // The comment records the login and the current local time in the
                        // machine's default format. FILE_LAST_MODIFIED_ON uses the same format.
                        odrSch["COMMENTS"] = "Stamped by " + oTools.LoginName + " on " + System.DateTime.Now.ToString();
                        odrSch["FILE_LAST_MODIFIED_ON"] = System.DateTime.Now.ToString();
                        odrSch["SOURCE_LOCATION"] = sNewSpectorFileUrl;
                        odrSch["FILE_COMPOSITION"] = 0;
                        odsInfo.Tables["INPUT_MAIN"].Rows.Add(odrSch);
                        // AcceptChanges moves the added row from the Added state to Unchanged
                        // before the dataset is handed to Replace by reference.
                        odsInfo.AcceptChanges();
                        if (oCDocument.Replace(ref odsInfo, out sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Passed)
                        {
                            throw new ApplicationException(sError);
                        }
                        #endregion

                        // The parent file's signatures are removed only after Replace passes. A
                        // failure here is still reported as an error even though the stamped file
                        // is already stored.
                        if (oDocTools.DeleteSignaturesSpectorFile(iParentFileId, out sErrMsg) != 1)
                            throw new ApplicationException(sErrMsg);
                        MessageBox.Show("Stamp affixed successfully", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                    return;
                // This log entry is written even when the user has no signature row; a failed
                // copy returns (CopyFileToLocal has shown why) and a failed stamp throws before
                // reaching here.
                cDocument oCFM = new cDocument(ref oTools);
                DataSet odl = new DataSet();
                // A log row is added only when INPUT_MAIN exists. LogOperation is called in both
                // cases, and nothing is shown if logging fails.
                oCFM.GetSchemaLogOperation(out odl, out sErrMsg);
                if (odl != null && odl.Tables.Count > 0 && odl.Tables.Contains("INPUT_MAIN"))
                {
                    DataRow odr1 = null;
                    odr1 = odl.Tables["INPUT_MAIN"].NewRow();
                    odr1["PROCESS_ID"] = 1;
                    odr1["OPERATION_TYPE"] = ((int)Shared.NucleusEnumerators.Document.Operations.AFFIX_STAMP);
                    odr1["IDOC_ID"] = iDocID;
                    // FILE_ID is left as DBNull, so the entry is tied to iDocID and to the
                    // INT_REV_NO and VERSION_NO of the first oDocDetails row rather than to the
                    // stamped file. An empty oDocDetails table makes these lines throw into the
                    // catch.
                    odr1["FILE_ID"] = DBNull.Value;
                    odr1["INT_REV_NO"] = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    odr1["VERSION_NO"] = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    odr1["DESCRIPTION"] = "Stamp affixed on Specter-" + sFileName;
                    odl.Tables["INPUT_MAIN"].Rows.Add(odr1);
                }
                oCFM.LogOperation(ref odl, out sErrMsg);
                oCFM = null; odl = null;
            }
            catch (Exception err)
            {
                // Every failure above, whether a helper code, a conversion or a lookup, ends here
                // with its message and the Asterisk icon. This handler writes nothing to the error
                // log.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion
        /// <summary>
        /// The context-menu item and the toolbar button run the same open-with routine, so
        /// behaviour changes belong in SpectorOpenWith.
        /// </summary>
        private void tsmOpenWithAD_Click(object sender, EventArgs e)
        {
            SpectorOpenWith();
        }

        private void tsbtnOpenWith_Click(object sender, EventArgs e)
        {
            SpectorOpenWith();
        }
        /// <summary>
        /// Opens the single selected associated file through DocumentTools.SpectorOpenWith, passing
        /// the document id, the file id and the old-revision flag. Header rows are refused with a
        /// warning, recognised as in the stamp handler by a caption in column 0 and an empty column
        /// 5.
        /// </summary>
        private void SpectorOpenWith()
        {
            int iFileId = 0, iFileType = 0;
            string sErr = string.Empty;
            DocumentTools oDocTools = null;
            try
            {
                if (xtlAD.Selection.Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Five header captions are checked. Each returns with one of two messages picked
                // by HasChildren, so the open-with call below runs only for other rows.
                if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("RELATED FILES") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3379"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2748"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("COMMENTS") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3382"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2569"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0  && xtlAD.Selection[0].GetValue(0).ToString().Equals("CLIENT COMMENTS") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3380"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2567"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SPECTER") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3385"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2678"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SQUAD CHECK COMMENTS") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3387"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2679"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Convert.ToInt32 throws on text that is not a number, for example an empty cell,
                // and that lands in the catch. A file type of -1 skips the call without any
                // message.
                iFileType = Convert.ToInt32(xtlAD.Selection[0].GetValue(2).ToString());
                iFileId = Convert.ToInt32(xtlAD.Selection[0].GetValue(1).ToString());
                oDocTools = new DocumentTools(ref oTools);
                if (iFileType != -1)
                {
                    if (oDocTools.SpectorOpenWith(iDocID, iFileId, iCalledForOldRev, ref sErr) != 1)
                        throw new ApplicationException(sErr);
                }
            }
            catch (Exception ex)
            {
                // An exception with an empty message is logged but not shown. ErrorLog failures
                // are swallowed so that a logging problem does not escape the handler.
                if (ex.Message.Length > 0)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
        }
        #region Events
        /// <summary>
        /// Greys out the old versions that are not accessible to the user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xtlOV_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // The loop only decides whether any old-version row has a non-empty IS_ACCESSIBLE; the
            // colour itself depends on the painted node alone. A node whose IS_ACCESSIBLE is "0"
            // turns LightGray once one dataset row has a value, while "1" or an empty cell keeps
            // the default colour. Non-numeric text, or a null oDsOldVersions, throws and is
            // swallowed, leaving the cell unpainted.
            try
            {
                for (int i = 0; i < oDsOldVersions.Tables[0].Rows.Count; i++)
                {
                    if (oDsOldVersions.Tables[0].Rows[i]["IS_ACCESSIBLE"].ToString() != "")
                    {
                        if (e.Node.GetValue("IS_ACCESSIBLE").ToString().Length > 0)
                        {
                            if (Convert.ToInt32(e.Node.GetValue("IS_ACCESSIBLE").ToString()) == 0)
                            {
                                e.Appearance.BackColor = System.Drawing.Color.LightGray;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void tsmAddAD_CC_AddNew_Click(object sender, EventArgs e)
        {
            // The flag starts at 0, the restrictive setting. It stays 0 when GetData reports
            // nothing above 0, when SYS_CONFIG has no row, or when the value does not parse,
            // because TryParse writes 0 on failure.
            int iAllowMultipleSquadCheck = 0;
            try
            {
                DataSet ods = null;
                string[] query = new string[1];
                query[0] = "*,SELECT ALLOW_MULTIPLE_SQUAD_CHECK FROM SYS_CONFIG";
                string sErr = string.Empty;
                int iCount = oTools.GetData(oTools.Native, query, ref ods, out sErr);
                if (iCount > 0)
                {
                    if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(ods.Tables[0].Rows[0]["ALLOW_MULTIPLE_SQUAD_CHECK"].ToString(), out iAllowMultipleSquadCheck);
                    }
                }

                // On the squad-check header, when multiple squad checks are disallowed, a header
                // that already has children is refused. A header without children goes on to the
                // add.
                if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SQUAD CHECK COMMENTS") && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (iAllowMultipleSquadCheck == 0)
                    {
                        if (xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_74"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                else
                {
                    // On a file node whose column 2 holds the squad-check type, the same
                    // limit applies when the node has children or is not a header (column 5 set).
                    if (xtlAD.Selection[0].GetValue(2).ToString().Equals(((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK).ToString()))
                    {
                        if (iAllowMultipleSquadCheck == 0 && (xtlAD.Selection[0].HasChildren || !xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty)))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_74"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                // -1 is passed here, while the client comment menu passes WEI_ASSO_CLIENT_COMMENT.
                AddAssoicatedDocument(-1);
            }
            catch (Exception)
            {
                // Exceptions are rethrown to the event's caller. The finally still clears the
                // form's oDsTemp field on every path, including the early returns above.
                throw;
            }
            finally
            {
                oDsTemp = null;
            }
        }

        /// <summary>
        /// Attaches an existing client comment to the revision selected in xtlDocRev, passing -1 as
        /// the comment id. A result of 1 refreshes the attachment view, the associated-document
        /// view and the details. Any exception is swallowed without a message or a log entry.
        /// </summary>
        private void tsmAddAD_CC_AddExisting_Click(object sender, EventArgs e)
        {
            int iAddedSuccessfull = -1;
            int iIntRevNo = -1;
            int iCc_Id = -1;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                iIntRevNo = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                iAddedSuccessfull = oDocTools.AddExistingClientComment(iDocID, iIntRevNo, iCc_Id);
                if (iAddedSuccessfull == 1)
                {
                    ShowAttachments();
                    ShowAssociatedDocuments();
                    FillAssoDocDetails();
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Adds a new client comment. AddAssoicatedDocument already shows and logs its own
        /// failures, so this catch sees only what escapes it. The nested try blocks keep a failing
        /// ErrorLog inside the handler.
        /// </summary>
        private void tsmAddNew_CC_Click(object sender, EventArgs e)
        {
            try
            {
                AddAssoicatedDocument((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT);
            }
            catch (Exception ex)
            {
                try
                {
                    try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsbtnNew_Click", this.Name, " Document"); }
                    catch { }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Same steps as tsmAddAD_CC_AddExisting_Click: the revision comes from xtlDocRev, the
        /// comment id is -1, the views refresh on a result of 1, and all exceptions are swallowed.
        /// </summary>
        private void tsmAddExisting_CC_Click(object sender, EventArgs e)
        {
            int iAddedSuccessfull = -1;
            int iIntRevNo = -1;
            int iCc_Id = -1;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                iIntRevNo = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                iAddedSuccessfull = oDocTools.AddExistingClientComment(iDocID, iIntRevNo, iCc_Id);
                if (iAddedSuccessfull == 1)
                {
                    ShowAttachments();
                    ShowAssociatedDocuments();
                    FillAssoDocDetails();
                }
            }
            catch (Exception ex)
            {

            }
        }
        
        /// <summary>
        /// Returns the stamps to be put on for the document's level, or -1 on error.
        /// </summary>
        /// <param name="sErr"></param>
        private int StampToBePutOn(ref string sErr)
        {
            // Starts at 2, which is returned when DP_LEVEL_DOC has no row for iGenoKey or the
            // column is empty. A non-empty value that int.TryParse rejects, such as "two", gives
            // 0, because TryParse writes 0 on failure. A negative GetData result or any exception
            // returns -1 with the message in sErr.
            DataSet ods = null;
            string[] sqry = null;
            int iStamp = 2;
            try
            {
                ods = new DataSet();
                sqry = new string[1];
                sqry[0] = "*, SELECT STAMPS_TO_BE_PUT_ON FROM DP_LEVEL_DOC WHERE GENO_KEY= " + iGenoKey;

                if (oTools.GetData(oTools.Native, sqry, ref ods, out sErr) < 0)
                    throw new Exception(sErr);


                if (ods != null)
                {
                    if (ods.Tables.Count > 0)
                    {
                        if (ods.Tables[0].Rows.Count > 0)
                        {
                            // A database NULL arrives as DBNull, which is not null here but
                            // converts to an empty string, so it also keeps the default of 2.
                            if (ods.Tables[0].Rows[0]["STAMPS_TO_BE_PUT_ON"] != null  && ods.Tables[0].Rows[0]["STAMPS_TO_BE_PUT_ON"].ToString().Trim() != string.Empty)
                            {
                                int.TryParse(ods.Tables[0].Rows[0]["STAMPS_TO_BE_PUT_ON"].ToString().Trim(), out iStamp);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                sErr = e.Message.ToString();
                return -1;
            }
            finally
            {
                ods = null;
                sqry = null;
            }
            return iStamp;
        }
        #region Cancel commenting review link 
        private void nbiCancelCommentingReview_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Cancels commenting or review for this document only, by wrapping iDocID in a
            // one-item list. Exceptions are swallowed, so a failure leaves no trace on screen or
            // in the log.
            List<int> lstDocId = new List<int>();
            try
            {
                DocumentTools oCmpTool = new DocumentTools(ref oTools);
                lstDocId.Add(iDocID);
                oCmpTool.CancelCommentingOrReview(lstDocId);
            }
            catch (Exception exp)
            {
            }
        }
        #endregion
        /// <summary>
        /// Same rule as xtlOV_NodeCellStyle, driven by oDsOldLcsRevisions. Any row there with a
        /// non-empty IS_ACCESSIBLE lets a node whose own IS_ACCESSIBLE is 0 be painted LightGray.
        /// </summary>
        private void xtlLcsRev_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            try
            {
                for (int i = 0; i < oDsOldLcsRevisions.Tables[0].Rows.Count; i++)
                {
                    if (oDsOldLcsRevisions.Tables[0].Rows[i]["IS_ACCESSIBLE"].ToString() != "")
                    {
                        if (e.Node.GetValue("IS_ACCESSIBLE").ToString().Length > 0)
                        {
                            if (Convert.ToInt32(e.Node.GetValue("IS_ACCESSIBLE").ToString()) == 0)
                            {
                                e.Appearance.BackColor = System.Drawing.Color.LightGray;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Adjusts a date while it is being edited, depending on sPropertyFieldName, then stores
        /// the resulting value in the odttime field. Expected-date fields move to a calendar end
        /// time when the day changes. The other listed date fields get the current time of day when
        /// they arrive at hour 0.
        /// </summary>
        private void rpiDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                if (sPropertyFieldName == "EXPECTED_RCPT_DATE" || sPropertyFieldName == "EXPECTED_REPLY_RECEIPT_DATE" ||
                    sPropertyFieldName == "EXPECTED_REPLY_DATE")
                {
                    cUtilities objcutil = new cUtilities(ref oTools);
                    Shared.NucleusEnumerators.ReturnCode_Nucleus iReturnValue = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
                    string sErrMsg = string.Empty;
                    int iOrderId = -1;
                    System.DateTime dt = new System.DateTime();
                    System.DateTime olddt = new System.DateTime();
                    System.Data.DataSet objDsout = new System.Data.DataSet();
                    // A value that does not parse leaves dt at DateTime.MinValue, and a null
                    // OldValue leaves olddt there too. So the first value set on an empty field
                    // always counts as a day change.
                    System.DateTime.TryParse(e.NewValue.ToString(), out dt);
                    if (e.OldValue != null) System.DateTime.TryParse(e.OldValue.ToString(), out olddt);
                    // The order id comes from the KEY_FIELD of the property row named ORDER_ID and
                    // stays -1 when that row is absent. It is passed with the new date to
                    // GetCalendarDetailsOfTheDay.
                    DataRow[] drinput = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                    if (drinput != null && drinput.Length > 0)
                    {
                        int.TryParse(drinput[0]["KEY_FIELD"].ToString(), out iOrderId);
                    }
                    // Only a change of calendar day triggers the lookup. Moving from 09:00 to
                    // 14:00 on the same day keeps the typed value, while moving to another day
                    // replaces it. END_TIME wins over DAY_END_TIME, and both are reformatted as
                    // dd-MMM-yyyy HH:mm.
                    if (olddt.Date != dt.Date)
                    {
                        iReturnValue = objcutil.GetCalendarDetailsOfTheDay(dt, iOrderId, out objDsout, out sErrMsg);
                        if (iReturnValue == Shared.NucleusEnumerators.ReturnCode_Nucleus.Passed)
                            if (objDsout != null && objDsout.Tables.Count > 0 && objDsout.Tables[0].Rows.Count > 0)
                            {
                                if (objDsout.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                                {
                                    System.DateTime dt1;
                                    System.DateTime.TryParse(objDsout.Tables[0].Rows[0]["END_TIME"].ToString(), out dt1);
                                    e.NewValue = dt1.ToString("dd-MMM-yyyy HH:mm");
                                }
                                else if (objDsout.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                                {
                                    System.DateTime dt2;
                                    System.DateTime.TryParse(objDsout.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dt2);
                                    e.NewValue = dt2.ToString("dd-MMM-yyyy HH:mm");
                                }
                            }
                    }
                }
                // Fields starting with CHAR_, and the listed date fields, get the current time of
                // day added when the parsed hour is 0. With the clock at 14:35, a midnight value
                // becomes 14:35 on the same day. A value at 00:45 also qualifies and becomes
                // 15:20, and a sum past midnight rolls into the next day.
                if (sPropertyFieldName.StartsWith("CHAR_") || sPropertyFieldName == "EXT_AGENCY_TRN_RCPT_DATE" || sPropertyFieldName == "RECIVE_BACK_ON" ||
                    sPropertyFieldName == "LETTER_DATE" || sPropertyFieldName == "CORR_ISSUE_DATE" || sPropertyFieldName == "CORR_RECEIPT_DATE"|| sPropertyFieldName =="END_OF_LIFE")
                {
                    try
                    {
                        DateTime dt;
                        bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dt);
                        if (bParsed && dt.Hour == 0)
                        {
                            DateTime dt1;
                            dt1 = dt.Add(DateTime.Now.TimeOfDay);
                            e.NewValue = dt1.ToString("dd-MMM-yyyy HH:mm");
                        }
                            
                    }
                    catch (Exception)
                    {
                    }
                }
                // odttime receives whatever NewValue now holds, adjusted or not, and gets
                // DateTime.MinValue when it does not parse. A null NewValue throws on ToString
                // earlier, and the outer catch leaves odttime unchanged.
                DateTime.TryParse(e.NewValue.ToString(), out odttime);
            }
            catch (Exception)
            {
            }
        }
        private void rpiDate_DateTimeChanged(object sender, EventArgs e)
        {

        }
        private void rpiDate_Click(object sender, EventArgs e)
        {
        }
        private void rpiComboAuto_SelectedValueChanged(object sender, EventArgs e)
        {
        }
        private void SaveLovComboValue()
        {
        }
        /// <summary>
        /// On every key press the repository item is switched to HideTextEditor, which hides its
        /// text box. A failed cast is rethrown to the caller.
        /// </summary>
        private void rpiComboAuto_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ((RepositoryItemButtonEdit)rpiComboAuto).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads the login's group memberships and stores the GROUP_CODE of the row with
        /// IS_PRIMARY=1 in the form field iPrimaryGrp. Any GetData result other than 1 is returned
        /// at once with iPrimaryGrp untouched, as it also is when no primary row exists. A code
        /// that does not parse sets it to 0. On an exception, sErr gets the full exception text and
        /// the exception propagates.
        /// </summary>
        private int GetUserPrimaryGroup(ref string sErr)
        {
            int iCount = -1;
            string[] sqry = new string[1];
            DataSet oDs = new DataSet();

            try
            {
                sqry[0] = "*,SELECT GROUP_CODE, IS_PRIMARY FROM USERS_IN_GROUP WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                iCount = oTools.GetData(oTools.Native, sqry, ref oDs, out sErr);
                if (iCount != 1) return iCount;
                if (oDs != null)
                {
                    if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] dr = oDs.Tables[0].Select("IS_PRIMARY=1");
                        if (dr != null && dr.Length > 0)
                        {
                            int.TryParse(dr[0]["GROUP_CODE"].ToString(), out iPrimaryGrp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                sErr = e.ToString();
                iCount = -1;
                throw e;
            }
            return iCount;
        }
        #endregion
            #region Attachment toolbar and menu

        /// <summary>
        /// Each toolbar button and its context-menu twin call one shared routine, so behaviour
        /// changes belong in that routine rather than in either handler.
        /// </summary>
        private void tsbtnView_Click(object sender, EventArgs e) { ViewAssociatedDocument(); }
        private void tsmViewAd_Click(object sender, EventArgs e) { ViewAssociatedDocument(); }
        private void tsbtnRemove_Click(object sender, EventArgs e) { RemoveAssoicatedDocument(); }
        private void tsmRemoveAD_Click(object sender, EventArgs e) { RemoveAssoicatedDocument(); }
        private void tsbtnCopyout_Click(object sender, EventArgs e) { CopyAssoicatedDocument(); }
        private void tsmCopyAD_Click(object sender, EventArgs e) { CopyAssoicatedDocument(); }
        private void tsbtnShowDetails_Click(object sender, EventArgs e) { ShowDetails(); }
        private void tsmShowDetails_Click(object sender, EventArgs e) { ShowDetails(); }
        private void tsbtnReplace_Click(object sender, EventArgs e) { Replace(); }
        private void tsmReplace_Click(object sender, EventArgs e) { Replace(); }
        private void tsbtnDrawing_Click(object sender, EventArgs e) { ViewMarkupWithDocument(); }
        private void tsmViewMarkupwithDrawing_Click(object sender, EventArgs e) { ViewMarkupWithDocument(); }
        private void tsbtnMarkup_Click(object sender, EventArgs e) { CreateMarkup(); }
        private void tsmcreateMarkup_Click(object sender, EventArgs e) { CreateMarkup(); }

        /// <summary>
        /// Check-out passes false and check-in passes true to one helper, which sets the tree
        /// selector before delegating.
        /// </summary>
        private void tsbtnCheckout_Click(object sender, EventArgs e) { AttachedDocCheckInOut(false); }
        private void tsmcheckout_Click(object sender, EventArgs e) { AttachedDocCheckInOut(false); }
        private void tsbtnCheckin_Click(object sender, EventArgs e) { AttachedDocCheckInOut(true); }
        private void tsmCheckin_Click(object sender, EventArgs e) { AttachedDocCheckInOut(true); }

        /// <summary>
        /// Check-out and check-in of the document focused in xtlAD (iSelectedTree 1).
        /// </summary>
        private void AttachedDocCheckInOut(bool bCheckIn)
        {
            try
            {
                // iSelectedTree is form state and is set to 1 here before delegating.
                // tsbAttDelete_Click sets it to 0 for its removal path.
                iSelectedTree = 1;
                if (bCheckIn) RefDocCheckIn();
                else RefDocCheckOut();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "AttachedDocCheckInOut", "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// These items differ only in the association type they pass. -1 means the type is taken
        /// from the focused node, and the other values name a type directly.
        /// </summary>
        private void tsmAddAD_Click(object sender, EventArgs e) { AddAssoicatedDocument(-1); }
        private void tsmAddSelected_Click(object sender, EventArgs e) { AddAssoicatedDocument(-1); }
        private void tsmSpector_Click(object sender, EventArgs e) { AddAssoicatedDocument((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR); }
        private void tsmAtttach_Click(object sender, EventArgs e) { AddAssoicatedDocument((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT); }
        private void tsmCommentFiles_Click(object sender, EventArgs e) { AddAssoicatedDocument((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS); }
        private void tsmMarkUp_Click(object sender, EventArgs e) { CreateMarkup(); }
        private void tsmSquadCheck_Click(object sender, EventArgs e) { AddAssoicatedDocument((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK); }
        private void tsmClientComment_Click(object sender, EventArgs e) { AddAssoicatedDocument((int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT); }
        private void tsmAddFromDisk_Click(object sender, EventArgs e) { AddAssoicatedDocument(-1); }
        /// <summary>
        /// Sets the tree selector to 1, then adds an existing reference with an empty second
        /// argument.
        /// </summary>
        private void tsmAddFromWrench_Click(object sender, EventArgs e)
        {
            iSelectedTree = 1;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.Existing, "");
        }

        /// <summary>
        /// Adds a file of the given association type to the current revision; -1 takes the type
        /// of the node focused in xtlAD. The trees are refreshed afterwards.
        /// </summary>
        private void AddAssoicatedDocument(int iAssoType)
        {
            try
            {
                // With -1, the type comes from the node's iXTLAD_ASSO_TYPE_INTERNAL column. No
                // selection, or a null cell, stops with a warning before anything is added.
                if (iAssoType == -1)
                {
                    if (xtlAD.Selection.Count == 0 || xtlAD.Selection[0].GetValue(iXTLAD_ASSO_TYPE_INTERNAL) == null)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2679"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    iAssoType = oTools.ConvertToInt(xtlAD.Selection[0].GetValue(iXTLAD_ASSO_TYPE_INTERNAL).ToString());
                }
                AddComment(iAssoType);
                // IsRefAddOrRemoved is true only while ShowAttachments and FillAssoDocDetails
                // refresh after AddComment. The finally resets it even when AddComment or a
                // refresh throws, so it never stays set after this method.
                IsRefAddOrRemoved = true;
                ShowAttachments();
                FillAssoDocDetails();
            }
            catch (Exception ex)
            {
                // Failures are shown and then logged, and a logging failure is swallowed, so
                // exceptions from AddComment do not reach the handlers above.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddAssoicatedDocument", this.Name, " Document"); }
                catch { }
            }
            finally
            {
                IsRefAddOrRemoved = false;
            }
        }

        private void tsbAttView_Click(object sender, EventArgs e) { ViewCorrDoc(); }
        private void tsbAttShowDetails_Click(object sender, EventArgs e) { ShowCorrDetails(); }
        /// <summary>
        /// Removal from the attachment list sets iSelectedTree to 0 first. Failures are logged
        /// without a message.
        /// </summary>
        private void tsbAttDelete_Click(object sender, EventArgs e)
        {
            try
            {
                iSelectedTree = 0;
                RemoveReferenceAndRefresh();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsbAttDelete_Click", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Decides which menu items are usable for the focused xtlAD node. A row with a non-empty
        /// file-name column counts as a file, and a form opened for an old revision is read-only.
        /// For example, a header row on the current revision enables only the add items. A file row
        /// on an old revision allows view, copy, details and open-with, but not remove, replace,
        /// check-out or check-in.
        /// </summary>
        private void cmnuAD_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no nodes or no selection the menu is not shown at all, which also keeps
            // Selection[0] below from being read on an empty list.
            if (xtlAD.Nodes.Count == 0 || xtlAD.Selection.Count == 0) { e.Cancel = true; return; }
            bool bFileRow = xtlAD.Selection[0].GetValue(iXTLAD_FILE_NAME) != null && xtlAD.Selection[0].GetValue(iXTLAD_FILE_NAME).ToString().Length > 0;
            bool bEditable = !iCalledForOldRev;
            tsmViewAd.Enabled = tsmCopyAD.Enabled = tsmShowDetails.Enabled = tsmOpenWithAD.Enabled = bFileRow;
            tsmRemoveAD.Enabled = tsmReplace.Enabled = tsmcheckout.Enabled = tsmCheckin.Enabled = bFileRow && bEditable;
            tsmAddAD.Enabled = tsmAddFromDisk.Enabled = tsmAddFromWrench.Enabled = bEditable;
        }

        #endregion
    }
}
