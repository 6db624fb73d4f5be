/*
 * Runs the actions on associated documents in the document detail form: picking files to attach,
 * removing, copying out and viewing associations, viewing markups together with the document,
 * removing a reference and rolling back to an old version. Each action reads its target from the
 * selected rows of a DevExpress tree list (xtlAD, xtlRD, xtlDocRev or xtlOV) and from form state
 * such as iDocID, then hands the work to DocumentTools or oTools and refreshes the trees after a
 * change. When a selected xtlAD row has -1 in column 2, remove, copy and view set the shared field
 * iSelectedTree to 1 and hand over to the referenced-document path. Most actions set a status
 * message through oTools.Msg at the start and clear it in a finally block. Exceptions are shown in
 * a message box and passed to oTools.ErrorLog, and a failure inside the logging is ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;

using Utilities;
using Shared;
using WSecurity;
using System.Linq;
using WMsg;

namespace Document
{
public partial class frmDocDetails : Form
    {
        /// <summary>
        /// Lets the user pick one or more files and stores them only if every file passes two
        /// checks: no selected extension may appear in the restricted list for the mapped
        /// association subtype, and no file may exceed the allowed size. A single pick goes into
        /// sBrowsed and several go into sBrowsedFiles. Cancel clears sBrowsed. Any rejection
        /// returns before either field is touched, and the outer empty catch swallows every
        /// exception, so a caller sees only whether these fields changed.
        /// </summary>
        private void ShowPickFile(int iGeno_key, int iAssociationType, int? iDocumentId = null)
        {
            try
            {
                // Multiselect lets FileNames hold several paths. CheckFileExists and
                // CheckPathExists make the dialog itself refuse names that do not exist on disk.
                ofdAD.RestoreDirectory = true;
                ofdAD.CheckFileExists = true;
                ofdAD.CheckPathExists = true;
                ofdAD.Multiselect = true;

                // The previous file name is cleared only when sBrowsed is empty, so a file the
                // user picked earlier stays preselected when the dialog is opened again.
                if (sBrowsed.Equals(string.Empty))
                    ofdAD.FileName = string.Empty;

                Nucleus_GateWay.cDocument oCDoc = null;
                // Any exception in this block is swallowed, so the file dialog below still opens
                // even if building the cDocument gateway fails.
                try
                {
                    oCDoc = new Nucleus_GateWay.cDocument(ref oTools);

                    string returnString = string.Empty;

                    if (iDocumentId.HasValue)
                    {
                        int iDocId = 0;
                        int.TryParse(iDocumentId.ToString(), out iDocId);
                    }
                }
                catch
                { }
                // Every result other than Cancel is treated as a confirmed pick.
                if (ofdAD.ShowDialog(this) != DialogResult.Cancel)
                {
                    int iRetStatus = -1;
                    DataRow oRow = null;
                    DataRow[] oRows = null;
                    string sMessage = string.Empty;
                    //Multiple Selection files variables
                    DataSet oDSMultiFilePath = new DataSet();
                    // Builds one row per picked file in FILE_TYPES. Only PATH and FILE_TYPE are
                    // filled in this method, and ERROR and ERROR_INDEX stay empty.
                    oDSMultiFilePath.Tables.Add("FILE_TYPES");
                    oDSMultiFilePath.Tables[0].Columns.Add(new DataColumn("PATH", typeof(string)));
                    oDSMultiFilePath.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(string)));
                    oDSMultiFilePath.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(string)));
                    oDSMultiFilePath.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(int)));
                    oDSMultiFilePath.AcceptChanges();

                    for (int iCtr = 0; iCtr < ofdAD.FileNames.Length; iCtr++)
                    {

                        oRow = null;
                        oRow = oDSMultiFilePath.Tables["FILE_TYPES"].NewRow();
                        oRow["PATH"] = ofdAD.FileNames[iCtr];
                        // The file type is the text from the last dot onward, in upper case and
                        // with the dot kept. For example, "C:\Docs\Plan.v2.pdf" gives ".PDF". Only
                        // the last dot counts.
                        oRow["FILE_TYPE"] = ofdAD.FileNames[iCtr].Substring(ofdAD.FileNames[iCtr].LastIndexOf('.')).ToUpper();
                        oDSMultiFilePath.Tables["FILE_TYPES"].Rows.Add(oRow);
                        oDSMultiFilePath.Tables["FILE_TYPES"].AcceptChanges();
                    }

                    DataSet oDSMultiFileInfo = new DataSet();

                    // Maps the caller's code to the subtype sent to the restriction lookup, as the
                    // cases read: 4, 6, 1, 0, 12, 10 and 11 each become the named ObjectSubType
                    // shown. For example, 6 becomes ASSO_DOC_MARKUP. Any other code becomes -1,
                    // and that -1 is still cast to the enum and passed on.
                    switch (iAssociationType)
                    {
                        case 4:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.ASSO_DOC_ATTACHMENT;
                            break;
                        case 6:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.ASSO_DOC_MARKUP;
                            break;
                        case 1:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.ASSO_ASSO_ATTACHMENT ;
                            break;
                        case 0:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.ASSO_ASSO_MARKUP ;
                            break;
                        case 12:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.REF_DOC_MARKUP ;
                            break;
                        case 10:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.REF_DOC_ATTACHMENT ;
                            break;
                        case 11:
                            iAssociationType = (int)Shared.NucleusEnumerators.Document.ObjectSubType.REF_ASSO_MARKUP;
                            break;
                        default:
                            iAssociationType = -1;
                            break;
                    }
                    // Fills oDSMultiFileInfo with the restricted file types for this geno key, the
                    // Document object and the mapped subtype. A status of -1 ends the method
                    // silently, with no message and no change to sBrowsed.
                    iRetStatus = oTools.GetRestrictedFileTypes(ref oDSMultiFileInfo, 
                       iGeno_key, Shared.NucleusEnumerators.Document.Objects.Document, (NucleusEnumerators.Document.ObjectSubType) iAssociationType, ref sMessage);
                    if (iRetStatus == -1)
                        return;

                    // An empty or missing result table means no restriction applies, and the
                    // picked files go straight on to the size check.
                    if (oDSMultiFileInfo != null && oDSMultiFileInfo.Tables.Count > 0 && oDSMultiFileInfo.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] rows;
                        for (int iCtr = 0; iCtr < oDSMultiFilePath.Tables[0].Rows.Count; iCtr++)
                        {
                            // Looks up each picked file's dotted, upper-case extension in the
                            // restriction table through a DataTable.Select filter. A stored type
                            // such as "PDF" without the leading dot would therefore never match
                            // ".PDF".
                            rows = oDSMultiFileInfo.Tables[0].Select("FILE_TYPE ='" + oDSMultiFilePath.Tables[0].Rows[iCtr]["FILE_TYPE"].ToString() + "'");
                            if (rows.Length > 0)
                            {

                                // The first picked file whose type is restricted rejects the whole
                                // selection. Only the first matching row's
                                // IS_MODULE_RESTRICTION_EXIST flag picks the warning: "1" shows
                                // M_17647, and any other value shows M_17649. Both branches return
                                // before sBrowsed or sBrowsedFiles is set.
                                if (rows[0]["IS_MODULE_RESTRICTION_EXIST"].ToString() == "1")
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_17647"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                else
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_17649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                    }

                    string sFileSizeMessage = string.Empty;
                    long iFileSize = -1;
                    // Checks sizes in the order the dialog returned the files. The first file the
                    // size check does not accept shows the message that check wrote and abandons
                    // the whole selection, even if the other files would pass.
                    for (int i = 0; i < ofdAD.FileNames.Length; i++)
                    {
                        sFileSizeMessage = string.Empty;
                        iFileSize = new FileInfo(ofdAD.FileNames[i]).Length;

                        if (oTools.CheckFileSizeExceedsAllowedSize(iFileSize, false, ref sFileSizeMessage) != (int)RETURN_STATUS_NUSOAP.NS_Success)
                        {
                            MessageBox.Show(sFileSizeMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iRetStatus = -1;
                            return;
                        }
                    }

                    //Multiple file picking changes
                    if (ofdAD.FileNames.Count() == 1)
                        sBrowsed = ofdAD.FileName;
                    else
                    {
                        // Only the multi-file case assigns sBrowsedFiles, and only the single-file
                        // case assigns sBrowsed. Whichever field is not assigned keeps the value
                        // it had from an earlier pick.
                        sBrowsedFiles = new string[ofdAD.FileNames.Count()];
                        sBrowsedFiles = ofdAD.FileNames;
                    }
                }
                else
                    sBrowsed = string.Empty;

                // Reached on the cancel path and on the accepted path. The early returns for the
                // restriction, lookup and size checks leave the method before this line.
                ofdAD.Dispose();
            }
            catch
            { }

        }

        /// <summary>
        /// <remarks>
        /// to remove associated document
        /// </remarks>
        /// </summary>
        private void RemoveAssoicatedDocument()
        {
            // Removes the association selected in xtlAD. Column 8 supplies the association id and
            // column 2 the file id. A file id of -1 hands over to RemoveReferenceAndRefresh. Any
            // other value runs an optional security check, asks for confirmation, calls
            // Remove_Associated, and then drops the node and reloads the association details.
            bool bResult = false;
            int iAssoc_id = 0;
            int iFile_id = 0;
            int iRetStatus = -1;
            int iIntRev = -1;
            string sMsg = "";
            string sReturnValue = string.Empty;
            string sMessage = string.Empty;
            string sDocGenoKey = string.Empty;
            string[] sAssociaionType = new string[1];
            string[] sSQLList = new string[1];
            DataSet ODSReturn = new DataSet();
            DataSet ODs = new DataSet();
            DataSet ODsDocInfo = new DataSet();

            // The status message and cursor are set before the guards. The guards below return
            // outside the try, so on those paths the finally that clears the message does not run.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            WSecurity.CSecurity oSecurityXSL = new WSecurity.CSecurity(ref oTools);
            if (xtlAD.Nodes.Count == 0)
            {
                return;
            }
            // The association must be selected to remove
            if (((xtlAD.Selection)).Count == 0)
            {
                return;
            }
            // An empty column 1 on the first selected row means there is nothing to remove, and
            // the method does nothing.
            if (((xtlAD.Selection[0].GetValue(1))).ToString().Equals(string.Empty))
            {
                return;
            }
            // Called before any of the row values are parsed, so it runs even if one of the
            // conversions below throws.
            RecreateDefaultDocumentDetails();

            try
            {
                iAssoc_id = Convert.ToInt32((xtlAD.Selection[0].GetValue(8)).ToString());
                iFile_id = Convert.ToInt32((xtlAD.Selection[0].GetValue(2)).ToString());
                // iIntRev stays -1 when xtlDocRev has no nodes, and that -1 skips the security
                // check below.
                if (xtlDocRev.Nodes.Count > 0)
                {
                    iIntRev = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                }
                if (iFile_id != -1)
                {
                    #region check security attached document gets deleted if invalidated

                    // The security check runs only when both a revision number and a positive
                    // iDocID are known. It looks up GENO_KEY for that document revision, and only
                    // when the lookup returns an empty key does it require Ref_Add access. A
                    // denial throws with the security message, which the catch shows, and nothing
                    // is deleted.
                    if (iIntRev >= 0 && iDocID > 0)
                    {
                        sSQLList[0] = "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString() + " AND INT_REV_NO=" + iIntRev.ToString();
                        oTools.GetFieldValue(sSQLList[0], ref sDocGenoKey, ref sMessage);
                        if (DBNull.Value.Equals(sDocGenoKey) || sDocGenoKey.Length == 0)
                        {
                            bResult = false;
                            bResult = oSecurityXSL.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Ref_Add, ref sMessage);
                            if (!bResult)
                            {
                                throw new Exception(sMessage);
                            }
                        }
                    }
                    #endregion check security attached document gets deleted if invalidated

                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                    // Chooses the confirmation text from the DeleteFilePermanent setting: M_17659
                    // when it returns true, otherwise M_17660.
                    if (oDocTools.DeleteFilePermanent())
                        sMsg = WMsg.MsgManager.GetMessage("M_17659");
                    else
                        sMsg = WMsg.MsgManager.GetMessage("M_17660");

                    
                    // The default button is No (Button2), so pressing Enter cancels. Returning
                    // here is inside the try, so the finally still clears the status message.
                    if (MessageBox.Show(oTools.GetMessage(sMsg, 708052, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;

                    // A result below 1 counts as a failure, and its message becomes the exception
                    // the catch shows. The tree node is removed only after the removal succeeds,
                    // and FillAssoDocDetails then reloads the list from the new state.
                    if (oDocTools.Remove_Associated(iAssoc_id, ref sMessage) < 1)
                        throw new Exception(sMessage);
                    xtlAD.Nodes.Remove(xtlAD.Selection[0]);
                    FillAssoDocDetails();

                }
                else
                {
                    // Rows with file id -1 take the reference path. iSelectedTree is set to 1
                    // first; under that value RemoveReferencedDocument reads the reference id from
                    // column 1 of xtlAD rather than from xtlRD.
                    iSelectedTree = 1;
                    RemoveReferenceAndRefresh();
                }
            }
            catch (Exception ex)
            {
                // The error is shown first and then logged. A failure in the logging call is
                // ignored, so the finally always runs.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #region Error Log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                #endregion Error Log
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.WaitCursor;
                // Clears the shared oCsecurity field. ViewMarkupWithDocument tests this field for
                // null and creates a new instance when it finds none.
                oCsecurity = null;
                ODSReturn = null;
                ODs = null;
                ODsDocInfo = null;
            }
        }

        /// <summary>
        /// <remarks>
        /// to Copyout associated document
        /// </remarks>
        /// </summary>
        private void CopyAssoicatedDocument()
        {
            // Copies out the files behind the attachments selected in xtlAD. The selection must
            // hold one file-id value only, read from column 2. When there are several rows, a
            // FILE_ID row is gathered for each association and all of them go to CopyOut in one
            // call. A single row is queried and copied on its own, and a file id of -1 goes to
            // CopyReferencedDocument.
            int iRetStatus = -1;
            int iFile_id = 0;
            int iAssoc_id = 0;
            int iFile_id_disp = 0;
            int iIntRev = -1;
            string sReturnValue = "";
            string[] sSql = new string[1];
            DataSet DSReturn = new DataSet();
            DataSet oDocATTR = new DataSet();

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.Default;
            
            // oDsTemp is a form field. It is replaced here on every call so that rows gathered by
            // an earlier copy are not sent again.
            oDsTemp = new DataSet();
            ArrayList arrList = new ArrayList();

            if (xtlAD.Nodes.Count == 0)
            {
                return;
            }
            if (((xtlAD.Selection)).Count == 0)
            {
                return;
            }
            if (((xtlAD.Selection[0].GetValue(1))).ToString().Equals(""))
            {
                return;
            }


            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);

                iAssoc_id = Convert.ToInt32((xtlAD.Selection[0].GetValue(8)).ToString());

                iFile_id = Convert.ToInt32((xtlAD.Selection[0].GetValue(2)).ToString());
                
                #region New Code - Multiple attachment selection starts
                try
                {
                    for (int i = 0; i < ((xtlAD.Selection)).Count; i++)
                    {
                        // Collects the distinct column-2 values of all selected rows. For example,
                        // selections with 5, 5 and 5 give one entry and pass, while 5 and -1 give
                        // two entries and raise the "same type" error. This also stops reference
                        // rows from being mixed with file-backed rows.
                        if (!arrList.Contains(Convert.ToInt32((xtlAD.Selection[i].GetValue(2)).ToString())))
                            arrList.Add(Convert.ToInt32((xtlAD.Selection[i].GetValue(2)).ToString()));
                    }

                    if (arrList.Count > 1)
                        throw new ApplicationException("Please select attachments of the same type");

                    // The test uses the first selected row's file id, which the check above has
                    // made equal to every other selected row's file id.
                    if (iFile_id != -1)
                    {
                        if (((xtlAD.Selection)).Count > 1)
                        {
                            for (int i = 0; i < ((xtlAD.Selection)).Count; i++)
                            {
                                // Each selected row's association id is queried in turn. The
                                // result goes into oDocATTR, which is reused for every query.
                                iAssoc_id = Convert.ToInt32((xtlAD.Selection[i].GetValue(8)).ToString());
                                sSql[0] = "*,SELECT FILE_ID FROM DOC_INFO_ASSO WHERE ASSO_ID=" + iAssoc_id.ToString();

                                iRetStatus = oTools.GetData(oTools.Native, sSql, ref oDocATTR, ref sReturnValue);

                                if (oDocATTR != null && oDocATTR.Tables.Count > 0 && oDocATTR.Tables[0].Rows.Count > 0)
                                {
                                    // The first non-empty result supplies the schema through
                                    // Clone, which copies the structure but no rows. ImportRow
                                    // then appends every row, so three selected associations with
                                    // one row each leave three rows in oDsTemp for a single
                                    // CopyOut call.
                                    if (oDsTemp == null || oDsTemp.Tables.Count == 0)
                                        oDsTemp = oDocATTR.Clone();

                                    foreach (DataRow drow in oDocATTR.Tables[0].Rows)
                                    {
                                        oDsTemp.Tables[0].ImportRow(drow);
                                    }
                                }
                            }

                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsTemp.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFile_id_disp);
                                iRetStatus = oDocTools.CopyOut(oDsTemp, ref sReturnValue);
                                // A failed copy shows the message from CopyOut and returns. The
                                // inner finally still clears the status message.
                                if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                                {
                                    MessageBox.Show(sReturnValue, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // The single-row path uses the association id read from the first
                            // selected row before this block.
                            sSql[0] = "*,SELECT FILE_ID FROM DOC_INFO_ASSO WHERE ASSO_ID=" + iAssoc_id.ToString();
                            iRetStatus = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref sReturnValue);

                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsTemp.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFile_id_disp);
                                iRetStatus = oDocTools.CopyOut(oDsTemp, ref sReturnValue);
                                if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                                {
                                    MessageBox.Show(sReturnValue, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }

                        }
                    }
                    else
                    {
                        // Setting iSelectedTree to 1 before the call matches the value the other
                        // reference hand-overs in this form use.
                        iSelectedTree = 1;
                        CopyReferencedDocument();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    #region Error Log
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    { }
                    #endregion Error Log
                }
                finally
                {
                    // This inner finally runs before the outer one. The outer finally then sets
                    // the cursor again, so its setting is the one that stays in place.
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                }
                #endregion New Code - Multiple attachment selection ends

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #region Error Log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                #endregion Error Log
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// <remarks>
        /// to view associated document
        /// </remarks>
        /// </summary>
        private void ViewAssociatedDocument()
        {
            // Opens the document behind the first selected xtlAD row. Column 2 decides the path:
            // -1 goes to ViewReferencedDocument, and any other value is passed with column 1,
            // iDocID and iCalledForOldRev to DocumentTools.ViewAssociatedDocument.
            int iFile_id_CV = 0;
            int iFile_id = 0;
            int iRetStatus = -1;
            string sMessage = string.Empty;
            DocumentTools oDocTools = null;
            try
            {
                iFile_id_CV = Convert.ToInt32((xtlAD.Selection[0].GetValue(2)).ToString());
                iFile_id = Convert.ToInt32((xtlAD.Selection[0].GetValue(1)).ToString());
                oDocTools = new DocumentTools(ref oTools);
                if (iFile_id_CV != -1)
                {
                    iRetStatus = oDocTools.ViewAssociatedDocument(iDocID, iFile_id, iFile_id_CV, iCalledForOldRev, ref sMessage);
                    if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                        throw new ApplicationException(sMessage);
                }
                else
                {
                    iSelectedTree = 1;
                    ViewReferencedDocument();
                }

            }
            catch (Exception ex)
            {
                // An empty message skips the dialog, but the error is still logged.
                if (ex.Message.Length > 0)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                #region Error Log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                #endregion Error Log
            }
            finally
            {
                oDocTools = null;
            }
        }

        /// <summary>
        /// <remarks>
        /// to view association deocuments pinned to the selected document
        /// </remarks>
        /// </summary>
        private void ViewMarkupWithDocument()
        {
            try
            {
                // Shows the markups chosen in xtlAD together with the current document. First the
                // document must still exist, and every selected row must have 0 in column 2. The
                // column-1 ids of rows with a non-blank column 5 are then collected. Whether the
                // first id is linked to any revision decides which security check applies, and
                // finally DocumentTools.ViewMarkups receives iDocID and all collected ids.
                bool bValidID = false;
                int iRetStatus = -1;
                int iAssoc_count = 0;
                int iCtr = 0;
                int[] iDocIDs = null;
                string[] sSql = new string[1];
                DataSet DSReturn = new DataSet();
                bool bDocExist = false;
                string sReturnValue = "";
                ArrayList aList = new ArrayList();
                oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.WaitCursor;

                #region Checking for valid Document
                if (xtlAD.Nodes.Count == 0)
                {
                    return;
                }
                if (((xtlAD.Selection)).Count == 0)
                {
                    return;
                }
                if (((xtlAD.Selection[0].GetValue(1))).ToString().Equals(""))
                {
                    return;
                }


                try
                {
                    DocumentTools oDocTools = new DocumentTools(ref oTools); 
                    // Confirms that iDocID still exists. A failing status shows the returned text
                    // and stops here.
                    iRetStatus = oDocTools.IsDocumentExists(iDocID, ref bValidID, ref sReturnValue);
                    if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                    {
                        // Display the error message  
                        MessageBox.Show(sReturnValue, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (bValidID == false)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708060, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // When the document no longer exists, the warning is shown and the whole
                        // form closes, because nothing else in it can act on that document.
                        Close();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    #region Error Log
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    { }
                    #endregion Error Log
                }
                #endregion Checking for valid Document
                #region New code for generic Markup viewer
                iAssoc_count = xtlAD.Selection.Count;
                for (iCtr = 0; iCtr < iAssoc_count; iCtr++)
                {
                    // Every selected row must carry 0 in column 2. A single row with any other
                    // value, such as -1, aborts the whole view with M_2901 before anything is
                    // opened.
                    if (Convert.ToInt32(xtlAD.Selection[iCtr].GetValue(2)) != 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2901"), 708061, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                #endregion
                try
                {

                    for (iCtr = 0; iCtr < iAssoc_count; iCtr++)
                    {
                        aList.Capacity = aList.Capacity + 1;
                        // Rows whose column 5 is blank are skipped, so iDocIDs can be shorter than
                        // the selection. For example, three selected rows with one blank give two
                        // ids.
                        if (!(xtlAD.Selection[iCtr].GetValue(5)).ToString().Trim().Equals(""))
                        {
                            aList.Add((xtlAD.Selection[iCtr].GetValue(1)).ToString().Trim());
                        }
                    }
                    iAssoc_count = aList.Count;
                    // At least one row must have been kept, because the query below indexes
                    // iDocIDs[0]. With no rows kept that index throws, and the catch below reports
                    // the error.
                    iDocIDs = new int[iAssoc_count];
                    for (iCtr = 0; iCtr < iAssoc_count; iCtr++)
                    {
                        iDocIDs[iCtr] = Convert.ToInt32(aList[iCtr]);
                    }

                    bool blnMarkUp = false;

                    // Checks only the first collected id: it looks for revisions joined through
                    // DOC_INFO_ASSO where that id is DOC_ID_ASSO. Any returned row marks the view
                    // as a linked markup.
                    sSql[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO_ASSO DA " +
                    " ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO " +
                    "WHERE DA.DOC_ID_ASSO = " + iDocIDs[0].ToString();
                    try
                    {
                        iRetStatus = oTools.GetData(oTools.Native, sSql, ref DSReturn, ref sReturnValue);
                        // A non-success status returns with no message. The outer finally still
                        // clears the status text.
                        if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                        { return; }
                        else
                        {
                            if (DSReturn != null && DSReturn.Tables.Count > 0 && DSReturn.Tables[0].Rows.Count > 0)
                            {
                                blnMarkUp = true;
                            }
                            else
                            {
                                blnMarkUp = false;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // An exception here is logged and leaves blnMarkUp false, so the view
                        // falls back to the ATTACHMENTS security check.
                        iRetStatus = (int)RETURN_STATUS_NUSOAP.NS_Failure;
                        sReturnValue = exc.Message;
                        #region Error Log
                        try
                        {
                            oTools.ErrorLog(exc.ToString(), exc.Message, "", "DocumentTools", "Utilities");
                        }
                        catch
                        { }
                        #endregion Error Log
                    }
                    #region Security check
                    // An unlinked view needs ATTACHMENTS access of any level above NONE, checked
                    // through oNucSecurity. A linked markup instead needs Ref_Add through
                    // oCsecurity. oNucSecurity is created once and then reused across calls, while
                    // oCsecurity is cleared in the finally below and so is created anew on each
                    // call.
                    if (!blnMarkUp)
                    {
                        NucleusEnumerators.SecurityAccess nAccess = NucleusEnumerators.SecurityAccess.NONE;
                        if (oNucSecurity==null)
                            oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                        eSuccess = oNucSecurity.CheckSecurity<NucleusEnumerators.Document.Security>(iDocID, NucleusEnumerators.Nucleus_Objects.Document, NucleusEnumerators.Document.Security.ATTACHMENTS, oTools.LoginName, ref nAccess, ref sReturnValue);
                        // On a failed or NONE result the view is blocked; the message is shown
                        // only when there is one.
                        if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || nAccess == NucleusEnumerators.SecurityAccess.NONE)
                        {
                            if (sReturnValue.Length > 0)
                            {
                                MessageBox.Show(sReturnValue, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return;
                        }
                    }
                    else
                    {
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                        bool bResult = false;
                        bResult = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Ref_Add, ref sReturnValue);
                        if (!bResult)
                        {
                            MessageBox.Show(sReturnValue, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                    }
                    #endregion Security check
                    DocumentTools oDocTools = new DocumentTools(ref oTools); 
                    // All collected ids are passed together, so the selected markups open in one
                    // call alongside iDocID.
                    iRetStatus = oDocTools.ViewMarkups(iDocID, iDocIDs, ref sReturnValue);
                    if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                    {
                        MessageBox.Show(sReturnValue, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    #region Error Log
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    { }
                    #endregion Error Log
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #region Error Log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                #endregion Error Log
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.WaitCursor;
                oCsecurity = null;
            }
        }

        /// <summary>
        /// to remove reference for the selected document
        /// </summary>
        private void RemoveReferencedDocument()
        {
            // Unlinks one reference from the current document. iSelectedTree decides where the
            // reference id comes from: 0 reads it from the first xtlRD row, and 1 reads it from
            // column 1 of xtlAD. The id is then matched in the table behind xtlRD to get the
            // revision numbers, the user confirms, and DelinkDocument runs. On success the
            // attachments and association details are refreshed.
            int iRetStatus = -1;
            int iRef_docid_dispcV = 0;
            int iRef_int_rev_disp = 0;
            int iDoc_int_rev_disp = -1;
            object[] objRefDocinfo = new object[4];
            string sMessage = "";
            string sMessage1 = "";
            string[] strUID = new string[1];
            string[] sMesg = new string[1];
            string[] sReturnValue = new string[1];
            DataView oDataView = new DataView();
            DataTable oXTLRDTab = new DataTable();
            DataSet oSet = new DataSet();
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            // In both branches more than one selected xtlAD row is refused with M_2663. With any
            // other value of iSelectedTree no row is read, and the reference id stays 0.
            if (iSelectedTree == 0)
            {
                if (((xtlAD.Selection)).Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (((xtlRD.Selection)).Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708062, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                iRef_docid_dispcV = Convert.ToInt32((xtlRD.Selection[0]["REF_IDOC_ID"]).ToString());

            }
            else if (iSelectedTree == 1)
            {
                #region Document Revision
                if (((xtlAD.Selection)).Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (((xtlAD.Selection)).Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708062, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // ConvertToInt is used here, whereas the xtlRD branch uses Convert.ToInt32 on
                // REF_IDOC_ID.
                iRef_docid_dispcV = oTools.ConvertToInt((xtlAD.Selection[0].GetValue(1)).ToString());
            }
            #endregion Document Revision
            DocumentTools oDocTools;
            // A null DataSource ends the method silently, before any prompt.
            if (xtlRD.DataSource != null)
            {
                try
                {
                    // When the DataSource is not a DataView, the cast throws and the catch treats
                    // it as a DataTable. ToTable then makes a copy, which is only read by Select
                    // below.
                    oXTLRDTab = ((DataView)xtlRD.DataSource).Table;
                }
                catch
                {
                    DataView oDv = new DataView((DataTable)xtlRD.DataSource);
                    oXTLRDTab = oDv.ToTable();
                }
            }
            else
                return;

            try
            {
                if (oXTLRDTab != null && oXTLRDTab.Rows.Count > 0)
                {
                    DataRow[] oRows = oXTLRDTab.Select("REF_IDOC_ID=" + iRef_docid_dispcV.ToString());
                    // If no row matches the reference id, the revisions keep their defaults, so
                    // DelinkDocument receives 0 for the reference revision and -1 for the document
                    // revision.
                    if (oRows.Length > 0)
                    {
                        // With iSelectedTree 1 the revision values come from the matched row;
                        // otherwise they come from xtlRD's selection.
                        if (iSelectedTree == 1)
                        {
                            iRef_int_rev_disp = Convert.ToInt32((oRows[0]["REF_INT_REV_NO"]).ToString());
                            iDoc_int_rev_disp = Convert.ToInt32((oRows[0]["DOC_INT_REV_NO"]).ToString());
                        }
                        else
                        {
                            iRef_int_rev_disp = Convert.ToInt32((xtlRD.Selection[0]["REF_INT_REV_NO"]).ToString());
                            iDoc_int_rev_disp = Convert.ToInt32((xtlRD.Selection[0]["DOC_INT_REV_NO"]).ToString());
                        }
                    }
                }
                else
                    return;
            }
            catch
            {
                // Any failure while reading the revision values returns with no message.
                return;
            }


            oDocTools = new DocumentTools(ref oTools);
            try
            {
                // The confirmation joins two messages on separate lines. Its default button is No,
                // so pressing Enter cancels.
                sMessage1 = WMsg.MsgManager.GetMessage("M_9104") + "\r\n"+ WMsg.MsgManager.GetMessage("M_5003");

                if (MessageBox.Show(oTools.GetMessage(sMessage1, 708064, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

                // Arguments go in this order: current document, reference document, current
                // document revision, reference revision.
                iRetStatus = oDocTools.DelinkDocument(iDocID, iRef_docid_dispcV, iDoc_int_rev_disp, iRef_int_rev_disp, ref sMessage);

                if (iRetStatus != (int)RETURN_STATUS_NUSOAP.NS_Success)
                {
                    // A failure with an empty message returns silently.
                    if (sMessage.Length > 0)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }

                // IsRefAddOrRemoved is true only while the two refresh calls and the success
                // message run. The finally resets it on every path, including the failure path and
                // the No answer.
                IsRefAddOrRemoved = true;
                ShowAttachments();
                FillAssoDocDetails();
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3118"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #region Error Log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                #endregion Error Log
            }
            finally
            {
                IsRefAddOrRemoved = false;
            }


        }

        /// <summary>
        /// to rollback to the selected version
        /// </summary>
        private void RevokeToOldVersion()
        {
            // Rolls the document back to the single version selected in xtlOV. That row must have
            // a non-empty IDOC_ID, and the user must confirm with Yes. VERSION_NO and INT_REV_NO
            // from the row go to RollBackVersion, after which the properties and the old-version
            // list are reloaded.
            int iRetStatus = -1;
            int iIntRev = 0;
            int iVersionNo = 0;
            DataSet DsTemp = new DataSet();
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            // The DocumentTools instance is created before the guards, so it exists even on the
            // paths that return early.
            DocumentTools oDocTools = new DocumentTools(ref oTools); 

            // An empty tree returns with no message, while an empty selection or a multiple
            // selection each shows its own warning. These returns are outside the try, so the
            // status message set above is not cleared on them.
            if (xtlOV.Nodes.Count == 0)
            {
                return;
            }
            if (((xtlOV.Selection)).Count == 0)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2727"), 708066, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (((xtlOV.Selection)).Count > 1)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2677"), 708067, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                if (((xtlOV.Selection[0]["IDOC_ID"])).ToString() == "")
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2611"), 708035, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_308"), 708071, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            // TryParse leaves 0 when a cell cannot be parsed. For example, a blank VERSION_NO
            // sends version 0 to the rollback.
            int.TryParse(((xtlOV.Selection[0]["VERSION_NO"])).ToString(), out iVersionNo);
            int.TryParse(((xtlOV.Selection[0]["INT_REV_NO"])).ToString(), out iIntRev);
            try
            {
                // The refresh calls run after RollBackVersion returns. Only an exception skips
                // them, and the catch then shows it.
                iRetStatus = oDocTools.RollBackVersion(iDocID, iVersionNo, iIntRev);

                ShowDocumentProperties();
                ShowOldVersions();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #region Error Log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                { }
                #endregion Error Log
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oCsecurity = null;
            }
        }
    }
}
