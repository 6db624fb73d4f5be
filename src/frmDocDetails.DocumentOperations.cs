/*
 * Backs the document details form's document actions. Two handlers open the specification
 * associated with a revision selected in xtlLcsRev or xtlOR, and another undoes a check-out after
 * checked-out linked references are resolved. The rest show the vault file size in the nav bar,
 * create markups under oNode_Markup in xtlAD, and answer the nav-bar items. Every action works on
 * the form's iDocID through DocumentTools and treats a return code of 1 (or at least 1) as
 * success. Check-out and check-in share RunFileOperation. SetCheckoutButtonCaption then reads
 * COUT_BY into bMainDocCheckedOut, which decides whether the next click on the check-out item
 * checks out or checks in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data;
using WSecurity;
using Utilities;
using Shared;
using Workflow;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using System.Net.Http;
using DevExpress.XtraNavBar;
using WMsg;
using WBizLogics;
using CreatePS;

namespace Document
{
    /// <summary>
    /// Summary description for frmDocDetails.
    /// </summary>
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region For Old Specification

        #region ViewOldSpectorIPH

        /// <summary>
        /// Opens the specification linked to the revision selected in xtlLcsRev. The existence
        /// check runs against the current document (iDocID), not the selected row's IDOC_ID, and
        /// the READ check runs against the associated specification.
        /// The selected row only supplies the revision number for the association lookup.
        /// </summary>
        private void ViewOldSpectorIPH()
        {
            bool fileExists = false;
            int iReturn = -1;
            int iRevNo = 0;
            int docID = 0;
            string sMessage = "";
            // GetData takes an array of statements; this single slot holds the association query
            // built below.
            string[] sSql = new string[1];
            DataSet oDSAssoc = new DataSet();

            // The status text and wait cursor set here are cleared in the finally block of the try
            // below.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;

            // An empty revision tree returns quietly, without any message.
            if (xtlLcsRev.Nodes.Count == 0)
            {
                // no rows in there hence NOTHING to print!
                return;
            }

            if (xtlLcsRev.Selection.Count == 0)
            {
                // no selection made
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2630"), 708096, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only the first selected row is consulted, even when several rows are selected.
            if (xtlLcsRev.Selection[0]["IDOC_ID"].ToString() == "")
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2609"), 708096, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                DocumentTools Doc_tools = new DocumentTools(ref oTools);
                // Any return other than 1 is a failure, and sMessage holds the text to show.
                iReturn = Doc_tools.IsDocumentExists(iDocID, ref fileExists, ref sMessage);
                if (!(iReturn == 1))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The current document is gone from the store, so after the warning the whole
                // details form is closed, not just this action.
                if (!fileExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 708097, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    return;
                }
                // Convert.ToInt32 throws on an empty or non-numeric INT_REV_NO; the outer catch
                // shows and logs that exception.
                iRevNo = Convert.ToInt32(xtlLcsRev.Selection[0]["INT_REV_NO"].ToString().Trim());

                // The filter keys on the current document, treats a null LINK_OBJECT_TYPE as 0,
                // and matches the selected revision and association type 4. For iDocID 120 and
                // iRevNo 3 it ends with "LINK_OBJECT_ID = 120 ... LINK_OBJECT_INT_REV_NO = 3 And
                // ASSOCIATION_TYPE = 4".
                sSql[0] = "*, Select DOC_ID_ASSO,AUTO_ATTACH From DOC_INFO_ASSO Where LINK_OBJECT_ID = " + iDocID.ToString() + " And ISNULL(LINK_OBJECT_TYPE,0) =  N'" + 0.ToString() + "' And LINK_OBJECT_INT_REV_NO = " + iRevNo.ToString() + " And ASSOCIATION_TYPE = " + 4.ToString();
                // On a failed query the method returns here without showing sMessage.
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDSAssoc, ref sMessage);
                if (!(iReturn == 1))
                {
                    return;
                }

                if (oDSAssoc == null || oDSAssoc.Tables.Count == 0 || oDSAssoc.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2173"), 708098, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A row flagged AUTO_ATTACH=1 wins over row order. For rows (DOC_ID_ASSO 55,
                // AUTO_ATTACH 0) and (61, 1), docID becomes 61. For (55, 0) and (70, 0) it falls
                // back to the first row, 55. With several flagged rows, the first match from
                // Select is taken.
                DataRow[] AutoAttach = oDSAssoc.Tables[0].Select("AUTO_ATTACH=1");

                if (AutoAttach.Length > 0)
                {
                    docID = Convert.ToInt32(AutoAttach[0]["DOC_ID_ASSO"].ToString());
                }
                else
                    docID = Convert.ToInt32(oDSAssoc.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());

                // A DOC_ID_ASSO of 0 means no usable associated document, so viewing stops with a
                // warning.
                if (docID == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1379"), 708099, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //check security
                try
                {
                    // READ access is checked on the associated document, not on the current one.
                    var objSecure = new CSecurity(ref oTools);
                    bool bcanexport = false;
                    bcanexport = objSecure.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, docID, oTools.LoginName, CSecurity.SecurityAccess.READ, ref sMessage);
                    // Viewing is refused here only when the check returns false and also supplies
                    // a message. A false result with an empty message goes on to the view step.
                    if (!bcanexport && sMessage.Length > 0)
                    {
                        objSecure = null;
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    objSecure = null;
                }
                catch (Exception ex)
                {
                    // A failure in the security check ends the action before View_Associated is
                    // reached. Errors thrown by the log write itself are swallowed.
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                    return;
                }

                var oDocTools = new DocumentTools(ref oTools);
                // View_Associated opens the chosen associated document; a result other than 1
                // shows the returned message.
                iReturn = oDocTools.View_Associated(docID, ref sMessage);
                if (!(iReturn == 1))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
             }
            catch (Exception exc)
            {
                // Covers the existence check, the query, the conversions and the view call; the
                // exception text is shown and then logged.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                // Msg with no argument clears the status text that was set at the start.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion ViewOldSpectorIPH

        #region ViewOldSpector

        /// <summary>
        /// Follows the same steps as ViewOldSpectorIPH but takes the selected row from xtlOR. The
        /// existence check and association lookup still key on the current iDocID, and the row
        /// supplies only INT_REV_NO.
        /// </summary>
        private void ViewOldSpector()
        {
            bool fileExists = false;
            int iReturn = -1;
            int iRevNo = 0;
            int docID = 0;
            string sMessage = "";
            string[] sSql = new string[1];
            DataSet oDSAssoc = new DataSet();

            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;

            if (xtlOR.Nodes.Count == 0)
            {
                // no rows in there hence NOTHING to print!
                return;
            }

            if (xtlOR.Selection.Count == 0)
            {
                // no selection made
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2630"), 708096, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // An empty IDOC_ID on the first selected row blocks viewing with message M_2609.
            if (xtlOR.Selection[0]["IDOC_ID"].ToString() == "")
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2609"), 708096, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                DocumentTools Doc_tools = new DocumentTools(ref oTools);
                iReturn = Doc_tools.IsDocumentExists(iDocID, ref fileExists, ref sMessage);
                if (!(iReturn == 1))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!fileExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 708097, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    return;
                }

                // A blank or non-numeric INT_REV_NO makes Convert.ToInt32 throw, which the outer
                // catch reports.
                iRevNo = Convert.ToInt32(xtlOR.Selection[0]["INT_REV_NO"].ToString().Trim());

                sSql[0] = "*, Select DOC_ID_ASSO,AUTO_ATTACH From DOC_INFO_ASSO Where LINK_OBJECT_ID = " + iDocID.ToString() + " And ISNULL(LINK_OBJECT_TYPE,0) =  N'" + 0.ToString() + "' And LINK_OBJECT_INT_REV_NO = " + iRevNo.ToString() + " And ASSOCIATION_TYPE = " + 4.ToString();
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDSAssoc, ref sMessage);
                if (!(iReturn == 1))
                {
                    return;
                }

                if (oDSAssoc == null || oDSAssoc.Tables.Count == 0 || oDSAssoc.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2173"), 708098, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // AUTO_ATTACH=1 rows take priority, and otherwise the first association row is
                // used, as in ViewOldSpectorIPH.
                DataRow[] AutoAttach = oDSAssoc.Tables[0].Select("AUTO_ATTACH=1");

                if (AutoAttach.Length > 0)
                {
                    docID = Convert.ToInt32(AutoAttach[0]["DOC_ID_ASSO"].ToString());
                }
                else
                    docID = Convert.ToInt32(oDSAssoc.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());

                if (docID == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1379"), 708099, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //check security
                try
                {
                    var objSecure = new CSecurity(ref oTools);
                    bool bcanexport = false;
                    // The READ check applies to the associated document; a denial blocks viewing
                    // only when it comes with a message.
                    bcanexport = objSecure.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, docID, oTools.LoginName, CSecurity.SecurityAccess.READ, ref sMessage);
                    if (!bcanexport && sMessage.Length > 0)
                    {
                        objSecure = null;
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    objSecure = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                    return;
                }

                var oDocTools = new DocumentTools(ref oTools);
                iReturn = oDocTools.View_Associated(docID, ref sMessage);
                if (!(iReturn == 1))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion ViewOldSpector

        #endregion For Old Specification

        #region Undo ChecOut

        /// <summary>
        /// Undoes the check-out of the current document. When linking is enabled for its file type,
        /// any checked-out referenced documents are first handed to frmReferenceHandler, and
        /// cancelling that dialog aborts the undo.
        /// </summary>
        private void UndoCheckout()
        {
            bool fileExists = false;
            int iReturn = -1;
            string sMessage = "";
            // Set only when the reference handler dialog reports Cancelled; it stops the undo
            // before the main document is touched.
            bool bCancelled = false;
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The confirmation defaults to No (Button2). Answering No returns inside the try,
                // so the finally block still clears the status and cursor.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_241"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                var oDocTools = new DocumentTools(ref oTools);
                iReturn = oDocTools.IsDocumentExists(iDocID, ref fileExists, ref sMessage);
                if (!(iReturn == 1))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The document no longer exists, so after the warning the form is closed.
                if (!fileExists)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708091, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    return;
                }

                #region check for link related documents

                //check if linking is enabled
                bool bLinkingEnabled = oDocTools.IsLinkingEnabled(System.IO.Path.GetExtension(oDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()), -2);

                // Linking is decided by the file extension of ORIGINAL_F_NAME in the first
                // oDocDetails row, so that row must be loaded before this method runs.
                if (bLinkingEnabled)
                {
                    //get referenced documents...
                    DocumentTools oDocTool1 = new DocumentTools(ref oTools);
                    int latestrevno = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    // INT_REV_NO of the current document is passed to the reference handler as the
                    // revision the references belong to.
                    int lastmajorrevno = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());

                    DataSet oDsXREF = new DataSet();
                    DataSet oDsXPATH = new DataSet();
                    DataSet oDsXATTR = new DataSet();

                    DataSet oDsXrefcheckout = new DataSet();

                    // Fills the reference, path and attribute sets for the published links of
                    // iDocID; only oDsXREF is used to decide whether references exist.
                    oDocTool1.Get_Published_ExternalLinks(iDocID, -1, -1, ref oDsXREF, ref oDsXPATH, ref oDsXATTR, ref sMessage);
                    if (oDsXREF != null && oDsXREF.Tables.Count > 0 && oDsXREF.Tables[0].Rows.Count > 0)
                    {
                        // Loads details of the referenced documents, including COUT_BY, and keeps
                        // a copy of the link rows on oDocTools.oDsXrefChild.
                        oDocTools.Get_DocumentDetails(oDsXREF, ref oDsXrefcheckout, ref sMessage);
                        oDocTools.oDsXrefChild = oDsXREF.Copy();

                        // The dialog is needed only when at least one referenced document has a
                        // non-null COUT_BY, that is, is checked out by someone.
                        if (oDsXrefcheckout != null && oDsXrefcheckout.Tables.Count > 0 && oDsXrefcheckout.Tables[0].Rows.Count > 0 && oDsXrefcheckout.Tables[0].Select("COUT_BY IS NOT NULL").Length > 0)
                        {
                            oDsXrefcheckout.Tables[0].DefaultView.RowFilter = "COUT_BY IS NOT NULL";
                            // DefaultView.ToTable returns a new table with just the filtered rows
                            // and no owning DataSet. That is why it can be added to the fresh
                            // oDsXref, since a DataTable can belong to only one DataSet.
                            DataTable isLatest = oDsXrefcheckout.Tables[0].DefaultView.ToTable();
                            DataSet oDsXref = new DataSet();
                            oDsXref.Tables.Add(isLatest);

                            Shared.Enumerators.DocumentActions eAction = Shared.Enumerators.DocumentActions.UndoCheckout;
                            // The handler gets only the checked-out references, while
                            // oDsLinkingData below gives it the full unfiltered link set.
                            frmReferenceHandler oRefHandler = new frmReferenceHandler(ref oTools, oDsXref, iDocID, lastmajorrevno, eAction);
                            oRefHandler.oDsLinkingData = oDsXREF;
                            // Modal, so the Cancelled flag is final once ShowDialog returns.
                            oRefHandler.ShowDialog();
                            if (oRefHandler.Cancelled)
                                bCancelled = true;
                        }
                    }
                }

                if (bCancelled)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion

                // Only now is the check-out of the main document undone; a result other than 1
                // shows sMessage and leaves the screen as it was.
                iReturn = oDocTools.UndoCheckout(iDocID, ref sMessage);
                if (!(iReturn == 1))
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Properties are shown again before the caption is set, so
                // SetCheckoutButtonCaption reads the state after the undo.
                ShowDocumentProperties();
                SetCheckoutButtonCaption();
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_543"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Undo ChecOut

        #region Show File Size

        /// <summary>
        /// Looks up the VAULT_PATH of the FILE_INDEX row for iFIleID, asks oTools for the file
        /// size, and writes a human-readable size into nbiFileSize. Any failure leaves the caption
        /// unchanged, and exceptions are only logged.
        /// </summary>
        public void ShowFileSize(int iFIleID)
        {
            string[] strSql = new string[1];
            DataSet dsVaultpath = new DataSet();
            String strVaultPath = string.Empty;
            Int64 iFileSizeInBytes = 0;
            double dFileSize = 0;
            int iReturn = -1;
            String sMessage = string.Empty;
            try
            {
                // FILE_ID is an int, so the concatenated value is always numeric text.
                strSql[0] = "*,select VAULT_PATH from FILE_INDEX where FILE_ID=" + iFIleID.ToString();
                iReturn = oTools.GetData(oTools.Native, strSql, ref dsVaultpath, ref sMessage);
                if (iReturn == 1)
                {
                    if (dsVaultpath != null && dsVaultpath.Tables.Count > 0)
                    {
                        if (dsVaultpath.Tables[0].Rows.Count > 0)
                        {
                            // A null, empty or zero-length path skips the size lookup entirely.
                            if (dsVaultpath.Tables[0].Rows[0]["VAULT_PATH"] != DBNull.Value && dsVaultpath.Tables[0].Rows[0]["VAULT_PATH"].ToString() != "" && dsVaultpath.Tables[0].Rows[0]["VAULT_PATH"].ToString().Length > 0)
                            {
                                strVaultPath = dsVaultpath.Tables[0].Rows[0]["VAULT_PATH"].ToString();
                                iReturn = oTools.GetFileSizes(strVaultPath, ref iFileSizeInBytes, ref sMessage);
                                // GetFileSizes reports success with a positive return; zero or
                                // negative leaves the caption as it was.
                                if (iReturn > 0)
                                {
                                    // Sizes under 1024 are shown in whole bytes, for example 700
                                    // gives "700 bytes".
                                    if (iFileSizeInBytes < 1024)
                                    {
                                        nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + iFileSizeInBytes.ToString() + " bytes";
                                        nbiFileSize.Hint = "File size:" + iFileSizeInBytes.ToString() + " bytes";
                                        iReturn = -1;
                                    }
                                    else if (iFileSizeInBytes >= 1024 && iFileSizeInBytes < 1048576)
                                    {
                                        // Divides by 1024 and rounds to two places. 1536 bytes
                                        // gives 1.5 KB, and the hint reads "1.5 KB (1536 bytes)".
                                        dFileSize = (iFileSizeInBytes / 1024d);
                                        double dKB = Math.Round(dFileSize, 2);
                                        nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + dKB.ToString() + " KB";
                                        nbiFileSize.Hint = "File size:" + dKB.ToString() + " KB" + " (" + iFileSizeInBytes.ToString() + " bytes" + ")";
                                        iReturn = -1;
                                    }
                                    else if (iFileSizeInBytes >= 1048576 && iFileSizeInBytes < 1073741824)
                                    {
                                        // The MB band covers 1048576 up to 1073741823 bytes.
                                        // 3000000 bytes / 1048576 = 2.861..., shown as 2.86 MB.
                                        dFileSize = (iFileSizeInBytes / 1048576d);
                                        double dMB = Math.Round(dFileSize, 2);
                                        nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + dMB.ToString() + " MB";
                                        nbiFileSize.Hint = "File size:" + dMB.ToString() + " MB" + " (" + iFileSizeInBytes.ToString() + " bytes" + ")";
                                        iReturn = -1;
                                    }
                                    else if (iFileSizeInBytes >= 1073741824)
                                    {
                                        // From 1073741824 bytes on, the size is shown in GB;
                                        // 5368709120 bytes gives exactly 5 GB.
                                        dFileSize = (iFileSizeInBytes / 1073741824d);
                                        double dGB = Math.Round(dFileSize, 2);
                                        // Math.Round uses banker's rounding by default, and
                                        // double.ToString follows the current culture's decimal
                                        // separator. The caption prefix comes from caption M_384,
                                        // while the hint prefix is fixed text.
                                        nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + dGB.ToString() + " GB";
                                        nbiFileSize.Hint = "File size:" + dGB.ToString() + " GB" + " (" + iFileSizeInBytes.ToString() + " bytes" + ")";
                                        iReturn = -1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Formats the size the same way as the int overload but takes an already-loaded table
        /// whose first row holds VAULT_PATH, so no query is run.
        /// </summary>
        private void ShowFileSize(DataTable oDtvaultPath)
        {
            string[] strSql = new string[1];
            String strVaultPath = string.Empty;
            Int64 iFileSizeInBytes = 0;
            double dFileSize = 0;
            int iReturn = -1;
            String sMessage = string.Empty;
            try
            {
                // A null or empty table leaves nbiFileSize unchanged.
                if (oDtvaultPath != null && oDtvaultPath.Rows.Count > 0)
                {
                    if (oDtvaultPath.Rows[0]["VAULT_PATH"] != DBNull.Value && oDtvaultPath.Rows[0]["VAULT_PATH"].ToString() != "" && oDtvaultPath.Rows[0]["VAULT_PATH"].ToString().Length > 0)
                    {
                        strVaultPath = oDtvaultPath.Rows[0]["VAULT_PATH"].ToString();
                        // The size bands below match the int overload: bytes under 1024, then KB,
                        // MB and GB at powers of 1024.
                        iReturn = oTools.GetFileSizes(strVaultPath, ref iFileSizeInBytes, ref sMessage);
                        if (iReturn > 0)
                        {
                            if (iFileSizeInBytes < 1024)
                            {
                                nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + iFileSizeInBytes.ToString() + " bytes";
                                nbiFileSize.Hint = "File size:" + iFileSizeInBytes.ToString() + " bytes";
                                iReturn = -1;
                            }
                            else if (iFileSizeInBytes >= 1024 && iFileSizeInBytes < 1048576)
                            {
                                dFileSize = (iFileSizeInBytes / 1024d);
                                double dKB = Math.Round(dFileSize, 2);
                                nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + dKB.ToString() + " KB";
                                nbiFileSize.Hint = "File size:" + dKB.ToString() + " KB" + " (" + iFileSizeInBytes.ToString() + " bytes" + ")";
                                iReturn = -1;
                            }
                            else if (iFileSizeInBytes >= 1048576 && iFileSizeInBytes < 1073741824)
                            {
                                dFileSize = (iFileSizeInBytes / 1048576d);
                                double dMB = Math.Round(dFileSize, 2);
                                nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + dMB.ToString() + " MB";
                                nbiFileSize.Hint = "File size:" + dMB.ToString() + " MB" + " (" + iFileSizeInBytes.ToString() + " bytes" + ")";
                                iReturn = -1;
                            }
                            else if (iFileSizeInBytes >= 1073741824)
                            {
                                dFileSize = (iFileSizeInBytes / 1073741824d);
                                double dGB = Math.Round(dFileSize, 2);
                                nbiFileSize.Caption = WMsg.MsgManager.GetCaptions("M_384") + dGB.ToString() + " GB";
                                nbiFileSize.Hint = "File size:" + dGB.ToString() + " GB" + " (" + iFileSizeInBytes.ToString() + " bytes" + ")";
                                iReturn = -1;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        #endregion Show File Size

        #region Create,Refresh Markup
        
        //This is Modified to create Markup only for markup by author
        private void CreateMarkup()
        {
            try
            {
                bool fileExists = false;
                bool isUserInActStage = false;
                int iReturn = -1;
                int iNewMarkupCnt = 0;
                int iRevNo = 0;
                int iRvsNo = 0;
                int iStageID = 0;

                string sMessage = "";

                // One row of values for xtlAD. Only positions 0, 1, 2, 3, 5, 9 and the
                // iXTLAD_LAST_MODIFIED_ON position are filled; the others stay null.
                object[] objMarkup = new object[11];
                DataSet oDsMarkup = new DataSet();

                #region RefreshMarkupInfo

                oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.WaitCursor;

                #region Recreate default oDocDetails

                // Reloads oDocDetails if it is empty, because the revision numbers below are read
                // from its first row.
                RecreateDefaultDocumentDetails();

                #endregion

                try
                {
                    var oDocTools = new DocumentTools(ref oTools);
                    // A document that no longer exists stops the action and closes the form.
                    iReturn = oDocTools.IsDocumentExists(iDocID, ref fileExists, ref sMessage);
                    if (!(iReturn == 1))
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (!fileExists)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708092, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Close();
                        return;
                    }

                    //Check if WF is attached...
                    cWorkFlow oCWorkFlow = new cWorkFlow(ref oTools);
                    bool hasWorkflow = false;
                    // HasWorkFlow reports failure with a return of zero or less; hasWorkflow and
                    // iStageID are filled on success.
                    iReturn = oCWorkFlow.HasWorkFlow(iDocID, "DOC", ref hasWorkflow, ref iStageID, ref sMessage);
                    // This catch shows and logs the error but does not return, so markup creation
                    // below still runs after a failed existence or workflow check.
                    if (iReturn <= 0)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (hasWorkflow)
                    {
                        //check if active stage exists...
                        if (iStageID == 0)
                        {
                            //check if current user is part of the active stage...
                            iReturn = oCWorkFlow.CurrUsrInActStage(iDocID, "DOC", ref isUserInActStage, ref sMessage);
                            if (iReturn <= 0)
                            {
                                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // INT_REV_NO and VERSION_NO of the loaded document select the revision the
                    // markups are created for.
                    iRevNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    iRvsNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());

                    //Check if document is being called from a routing... 
                    if (iIsCalledByRoutedDocument == 1)
                    {
                        // When opened from a routed document, the first workspace row overwrites
                        // the form's iRunID, iRoutingID and iRoutingSubID. Otherwise their current
                        // values go to CreateMarkup.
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
                    }
                    Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                    // Creates markups for the document revision and returns the new ones in a
                    // table named MARKUP inside oDsMarkup.
                    iReturn = oDocTool.CreateMarkup(iDocID, iRevNo, iRvsNo, iRunID, iRoutingID, iRoutingSubID, ref oDsMarkup, ref sMessage);
                    
                    if (iReturn != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // No dataset, no tables or no MARKUP rows means nothing to add, so the method
                    // returns without a message.
                    if (oDsMarkup == null)
                    {
                        return;
                    }
                    if (oDsMarkup.Tables.Count == 0)
                    {
                        return;
                    }
                    if (oDsMarkup.Tables["MARKUP"].Rows.Count == 0)
                    {
                        return;
                    }

                    iNewMarkupCnt = oDsMarkup.Tables[0].Rows.Count;

                    //Get date from DB....
                    string date = "";
                    // The database date is the fallback timestamp for markups without CREATED_ON.
                    // If it cannot be read, the message is shown and date stays empty.
                    iReturn = oTools.GetDate(ref date, ref sMessage);
                    if (!(iReturn == 1))
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        date = Convert.ToDateTime(date).ToString(oTools.sLocalDateTimeFormat);
                    }

                    for (var i = 0; i < iNewMarkupCnt; i++)
                    {
                        // Columns 0 and 3 both take MARKUP_DESC, and column 1 takes the id. Column
                        // 2 is "0" and column 5 holds the markup file name; HandleSelectionMarkups
                        // tests these two columns to recognise a markup row.
                        objMarkup[0] = oDsMarkup.Tables["MARKUP"].Rows[i]["MARKUP_DESC"].ToString();
                        objMarkup[1] = oDsMarkup.Tables["MARKUP"].Rows[i]["MARKUP_ID"].ToString();
                        objMarkup[2] = 0.ToString();
                        objMarkup[3] = oDsMarkup.Tables["MARKUP"].Rows[i]["MARKUP_DESC"].ToString();

                        objMarkup[5] = oDsMarkup.Tables["MARKUP"].Rows[i]["MARKUP_FILE_NAME"].ToString();
                        // CREATED_ON, when the table has that column, is reformatted to the local
                        // date-time format; otherwise the database date from above is used.
                        if (oDsMarkup.Tables["MARKUP"].Columns.Contains("CREATED_ON"))
                            objMarkup[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(oDsMarkup.Tables["MARKUP"].Rows[i]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                        else
                            objMarkup[iXTLAD_LAST_MODIFIED_ON] = date;

                        // Every new markup row shows the current user in column 9.
                        objMarkup[9] = oTools.UserName;

                        // Each markup becomes a child of the oNode_Markup node in the attachments
                        // tree.
                        xtlAD.AppendNode(objMarkup, oNode_Markup);

                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }

                #endregion RefreshMarkupInfo
            }
            catch (Exception exc)
            {
                // The outer catch only logs, so errors outside the inner try blocks are not shown
                // to the user.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Allows multiple selection in xtlAD only while the most recently selected node is a
        /// markup row, meaning column 2 is "0" and column 5 is non-empty, as CreateMarkup writes
        /// them.
        /// </summary>
        private void HandleSelectionMarkups()
        {
            try
            {

                // With no nodes, MultiSelect keeps its current value.
                if (xtlAD.Nodes.Count == 0)
                {
                    //no orphan rows - hence NOTHING else to do...
                    return;
                }

                // No selection switches multiple selection off.
                if (xtlAD.Selection.Count == 0)
                {
                    xtlAD.OptionsSelection.MultiSelect = false;
                }
                else
                {

                    //check if last selected node is an orphan row
                    if ((xtlAD.Selection[xtlAD.Selection.Count - 1].GetValue(2).ToString()).Equals(0.ToString()) && !((xtlAD.Selection[xtlAD.Selection.Count - 1].GetValue(5)).ToString().Equals("")))
                    {
                        // For example, a last-selected node with column 2 "0" and a file name in
                        // column 5 turns MultiSelect on. A node with column 2 "1", or an empty
                        // column 5, turns it off.
                        xtlAD.OptionsSelection.MultiSelect = true;
                    }
                    else
                    {
                        xtlAD.OptionsSelection.MultiSelect = false;
                    }
                }
            }


            finally
            {

            }

        }

        /// <summary>
        /// Loads oDocDetails for iDocID only when it is null or has no first-table rows; an
        /// already-loaded set is kept as is.
        /// </summary>
        private void RecreateDefaultDocumentDetails()
        {
            try
            {
                string sMessage = string.Empty;
                // Exceptions are swallowed below, so oDocDetails can still be null or empty after
                // this call.
                if (oDocDetails == null || oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0)
                {
                    var oDocTools = new DocumentTools(ref oTools);
                    oDocTools.Get_DocumentDetails(iDocID, ref oDocDetails, ref sMessage);
                }
            }
            catch
            {
            }
        }

        #endregion
            #region Main document operations

        /// <summary>
        /// bMainDocCheckedOut is set by SetCheckoutButtonCaption, so one nav item checks in a
        /// checked-out document and checks out any other.
        /// </summary>
        private void navBarItemCheckOut_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            if (bMainDocCheckedOut) CheckInDocument();
            else CheckOutDocument();
        }
        /// <summary>
        /// Confirmation, reference handling and the screen refresh all happen inside UndoCheckout.
        /// </summary>
        private void navBarItemUndoCheckout_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { UndoCheckout(); }

        /// <summary>
        /// Checks the document out through DocumentTools and reloads the properties, so the
        /// check-out state and the menu items follow the database.
        /// </summary>
        private int CheckOutDocument()
        {
            // Check-out does not reload attachments (false); only the properties, other options
            // and the check-out items are refreshed.
            return RunFileOperation((DocumentTools oDocTools, ref DataSet roDs, ref string rsMessage) => oDocTools.Checkout(iDocID, ref roDs, ref rsMessage), false);
        }

        /// <summary>
        /// Check-in also reloads the attachments (true) after the properties and the check-out
        /// items.
        /// </summary>
        private int CheckInDocument()
        {
            return RunFileOperation((DocumentTools oDocTools, ref DataSet roDs, ref string rsMessage) => oDocTools.Checkin(iDocID, ref roDs, ref rsMessage), true);
        }

        /// <summary>
        /// The shape shared by Checkout and Checkin, so RunFileOperation can run either one and
        /// refresh the screen the same way.
        /// </summary>
        private delegate int FileOperation(DocumentTools oDocTools, ref DataSet roDs, ref string rsMessage);

        // Runs a check-out or check-in of the document and reloads what it changes on the screen.
        private int RunFileOperation(FileOperation fnOperation, bool bRefreshAttachments)
        {
            int iReturn = -1;
            string sMessage = "";
            DataSet oDs = new DataSet();
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // oDs is filled by the operation but not read here; only the return code and
                // sMessage decide what follows.
                iReturn = fnOperation(oDocTools, ref oDs, ref sMessage);
                if (iReturn < 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
                // The order matters: properties first, then other options, then
                // SetCheckoutButtonCaption, which reads COUT_BY from oDocDetails.
                ShowDocumentProperties();
                ShowOtherOptions();
                SetCheckoutButtonCaption();
                if (bRefreshAttachments) RefreshAttachment();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
                iReturn = -1;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            return iReturn;
        }

        /// <summary>
        /// Mirrors whether the first oDocDetails row has a non-blank COUT_BY.
        /// SetCheckoutButtonCaption sets it, and navBarItemCheckOut_LinkClicked reads it.
        /// </summary>
        private bool bMainDocCheckedOut = false;

        /// <summary>
        /// The check-out items show the state read with the document: a checked out document's
        /// check-out item checks it in, and undo is offered; the others check out.
        /// </summary>
        private void SetCheckoutButtonCaption()
        {
            bool bCheckedOut = false;
            // Checked out means COUT_BY is non-blank after trimming. A missing table, row or
            // column counts as not checked out.
            if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0 && oDocDetails.Tables[0].Columns.Contains("COUT_BY"))
                bCheckedOut = oDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length > 0;
            bMainDocCheckedOut = bCheckedOut;
            // One nav item serves both actions; its caption is read from the form's resources
            // under the check-in or check-out key.
            navBarItemCheckOut.Caption = new System.ComponentModel.ComponentResourceManager(typeof(frmDocDetails)).GetString(bCheckedOut ? "navBarItemCheckIn.Caption" : "navBarItemCheckOut.Caption");
            // When the form shows an old revision, iCalledForOldRev disables both check-out items.
            navBarItemCheckOut.Enabled = !iCalledForOldRev;
            // Undo is offered only for a checked-out document on the current revision.
            navBarItemUndoCheckout.Enabled = bCheckedOut && !iCalledForOldRev;
        }

        private void navBarItemCopy_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { CopyDocument(); }

        private void CopyDocument()
        {
            string sMessage = "";
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // An old revision is copied with its revision number iDocRevNo; the current one
                // with just iDocID.
                int iReturn = iCalledForOldRev ? oDocTools.Copy(iDocID, iDocRevNo, ref sMessage) : oDocTools.Copy(iDocID, ref sMessage);
                // A message is shown only when the copy fails and DocumentTools supplied text.
                if (iReturn < 1 && sMessage.Length > 0)
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
            }
        }

        private void navBarItemDelete_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = "";
            decimal dPercentageTask = 0;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // Removes iDocID with the "DELETE" action; dPercentageTask is filled by Remove and
                // not used afterwards.
                int iReturn = oDocTools.Remove(iDocID, true, true, ref dPercentageTask, ref sMessage, "DELETE");
                // A negative result is a failure; its message, if any, is shown.
                if (iReturn < 0)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only a result of 1 closes the form, after refreshing the explorer view when the
                // form was opened from there. Other non-negative results leave the form open with
                // no message.
                if (iReturn == 1)
                {
                    if (bCalledFromExplorer)
                        Shared.UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.Refresh);
                    this.Close();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// A revision starts with a check-out; the new revision values are then entered in the
        /// properties and applied.
        /// </summary>
        private void nbiRevise_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // A failed check-out (result below 1) ends the revise action, since the check-out
            // comes first.
            if (CheckOutDocument() < 1) return;
            tcDoc.SelectedTab = tpDD;
            // Finds the REV_NO_VALUE property row; with no properties loaded, oDr stays null and
            // no row is focused.
            DataRow[] oDr = oDsProperties != null && oDsProperties.Tables.Count > 0 ? oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'") : null;
            // The focused row handle is set to that row's position in the first properties table.
            if (oDr != null && oDr.Length > 0)
                grdviewDoc.FocusedRowHandle = oDsProperties.Tables[0].Rows.IndexOf(oDr[0]);
        }

        private void navBarItemRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Opens routing with the Send option of the workflow.
            ShowRoute(Workflow.cWorkFlow.SendOption.Send);
        }

        private void navBarItemView_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ViewDocument(); }

        private void ViewDocument()
        {
            string sMessage = "";
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // As with copy, an old revision is viewed by iDocRevNo and the current one by
                // iDocID alone.
                int iReturn = iCalledForOldRev ? oDocTools.View(iDocID, iDocRevNo, ref sMessage) : oDocTools.View(iDocID, ref sMessage);
                if (iReturn < 1 && sMessage.Length > 0)
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
            }
        }

        private void navBarItemShowWorkflow_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ShowWorkflowLink(); }
        private void lklShowWorkflow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { ShowWorkflowLink(); }

        private void navBarItemUpdateApprovalStatusCode_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // A result of 1 clears bUpdateApprovalStatusCode and reloads the properties, so
                // the updated code is shown.
                if (oDocTools.UpdateApprovalStatusCode(iDocID, oDsWorkSpaceDetails, iIsInCustomerWorkspace, iCalledForTask) == 1)
                {
                    bUpdateApprovalStatusCode = false;
                    ShowDocumentProperties();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Reads once per apply whether the approval status code may be changed (iUpdateApprovalStatusCode).
        /// </summary>
        private void UpdateApprovalStatusCode()
        {
            string sMessage = "";
            int iProgressMode = 0;
            try
            {
                Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                // Stores whether a workflow is attached in the form field bDocHasWf; the return
                // code and iProgressMode are not used here.
                oWF.HasWorkFlow(iDocID, "DOC", ref bDocHasWf, ref iProgressMode, ref sMessage);
                // Takes the workflow flag read just above, so HasWorkFlow must run first.
                CanUpdateApprovalStatusCode(bDocHasWf, ref sMessage);
                // Marks the check as done; navBarItemUpdateApprovalStatusCode_LinkClicked resets
                // the flag after a successful update. After an exception the flag keeps its
                // previous value.
                bUpdateApprovalStatusCode = true;
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Receipt details may be changed by users with the receipt right (iUpdateRcptDetails).
        /// </summary>
        private void UpdateRecieptDetails()
        {
            string sMessage = "";
            try
            {
                // Creates the form's shared CSecurity once and reuses it on later calls.
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                // The receipt right is checked with the UpdateApprovalCode access level; granted
                // gives 1, refused gives 0, and an exception also gives 0.
                iUpdateRcptDetails = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UpdateApprovalCode, ref sMessage) ? 1 : 0;
            }
            catch (Exception exc)
            {
                iUpdateRcptDetails = 0;
                try { oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, "Document"); }
                catch { }
            }
        }

        private void navBarItemUpdateReceipt_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = "";
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // The bulk receipt dialog is called with single-item arrays, pairing iDocID with
            // isGuided at the same index. A result of 1 reloads the properties.
            if (oDocTools.ShowBulkUpdateReceiptDetails("DOC", new int[] { iDocID }, new int[] { isGuided }, ref sMessage) == 1)
                ShowDocumentProperties();
            else if (sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void navBarItemUpdateDocDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Switches to the properties tab before reloading, so the refreshed details are in
            // view.
            tcDoc.SelectedTab = tpDD;
            ShowDocumentProperties();
        }

        private void navBarItemOpenCheckedOutFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = "";
            DataSet oDs = new DataSet();
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // Only a successful lookup with a COUT_PATH column and at least one row builds a path.
            if (oDocTools.Get_DocumentCheckoutDetails(iDocID, ref oDs, ref sMessage) == 1 && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Columns.Contains("COUT_PATH"))
            {
                // The checked-out copy is the check-out folder plus the original file name; for
                // example, COUT_PATH C:\Work and plan.txt give C:\Work\plan.txt.
                string sPath = System.IO.Path.Combine(oDs.Tables[0].Rows[0]["COUT_PATH"].ToString(), oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                oDocTools.OpenAs(sPath, ref sMessage);
            }
            // The message is shown whenever there is text, whether it came from the lookup or from
            // OpenAs.
            if (sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void navBarItemOpenContainingFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = "";
            DataSet oDs = new DataSet();
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // Process.Start with a folder path lets the shell open that folder; without check-out
            // details, only the lookup message is shown.
            if (oDocTools.Get_DocumentCheckoutDetails(iDocID, ref oDs, ref sMessage) == 1 && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Columns.Contains("COUT_PATH"))
                System.Diagnostics.Process.Start(oDs.Tables[0].Rows[0]["COUT_PATH"].ToString());
            else if (sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Usage information is only a tab on this form, so the item just selects it.
        /// </summary>
        private void navBarItemUsageInformation_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { tcDoc.SelectedTab = tpDocUsageInformation; }
        private void navBarItemShowAnnotations_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ShowAnnotations(); }
        private void navBarItemViewSpecter_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = "";
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // Unlike most actions here, only a negative result counts as failure and shows the
            // message.
            if (oDocTools.ViewSpecter(iDocID, iDocRevNo, ref sMessage) < 0 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Three nav items all lead to the same ReplaceDoc action.
        /// </summary>
        private void navReplace_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ReplaceDoc(); }
        private void navBarItemReDisk_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ReplaceDoc(); }
        private void navBarItemReWrenc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ReplaceDoc(); }
        /// <summary>
        /// Opens the custom document details by calling ShowCustomChar with argument 1.
        /// </summary>
        private void navBarItemCustomDocumentDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ShowCustomChar(1); }
        #endregion
    }
}
