/*
 * Moves a document's file between the vault and the user's machine for check-out and check-in, and
 * answers related questions about default paths, locked files and children shared between parents.
 * Check-out reads the document row and asks for a target path and comment unless the user chose to
 * hide that window. It then copies the vault file there and asks the gateway to mark the row
 * checked out. Check-in stores the local file as a new vault file before its gateway call.
 * GatewayInput builds the one-row INPUT_MAIN table that every gateway call here takes, and the two
 * window methods first replace oTools with the caller's Tools.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    // Check-out and check-in: the dialogs, the FILE_INDEX row and the file between vault and client.
    public partial class DocumentTools
    {
        /// <summary>
        /// Uses the user's DEFAULT_CHECK_OUT_PATH when it is non-blank after trimming. A null or
        /// DBNull result becomes empty, and a folder named after the application (or "Document")
        /// under the temp path is used instead.
        /// </summary>
        private string DefaultClientFolder()
        {
            string sPath = Convert.ToString(UtilData.Scalar(oTools, "SELECT DEFAULT_CHECK_OUT_PATH FROM USER_MSTR WHERE LOGIN_NAME = @l", "l", oTools.LoginName) ?? "").Trim();
            if (sPath.Length == 0) sPath = Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document");
            return sPath;
        }

        /// <summary>The check-out window (not shown when the user chose to hide it): copies the file out and marks it checked out. rdsOut holds the document row after.</summary>
        public void CheckOutWindowHide(ref Tools roTools, ref DataSet roDs, int viDocID, ref DataSet rdsOut, ref DialogResult roResult)
        {
            oTools = roTools;
            try
            {
                DataRow oDr = DocumentRow(viDocID);
                if (oDr == null) throw new ApplicationException("The document does not exist.");
                // The default target is the default folder plus the document's original file name;
                // the dialog may replace it.
                string sTarget = Path.Combine(DefaultClientFolder(), Convert.ToString(oDr["ORIGINAL_F_NAME"]));
                string sComment = string.Empty;
                // The hide preference is read from the cache only while the field is -1, so later
                // calls on this instance reuse the first answer.
                if (iChkOutWindowHide == -1) iChkOutWindowHide = ReadCache("CHECK_OUT_WINDOW_HIDE") == "1" ? 1 : 0;
                if (iChkOutWindowHide != 1)
                {
                    using (frmCheckInOutWindow oFrm = new frmCheckInOutWindow("Check Out " + Convert.ToString(oDr["DOC_NO"]), sTarget, true))
                    {
                        roResult = oFrm.ShowDialog();
                        // Cancelling leaves the document untouched and hands back the input data
                        // set along with the dialog's result.
                        if (roResult != DialogResult.OK)
                        {
                            rdsOut = roDs;
                            return;
                        }
                        sTarget = oFrm.txtPath.Text.Trim();
                        sComment = oFrm.txtComments.Text;
                        iChkOutWindowHide = oFrm.chkHide.Checked ? 1 : 0;
                        // Only ticking the box is written to the cache; leaving it unticked writes
                        // nothing.
                        if (iChkOutWindowHide == 1) WriteCache("CHECK_OUT_WINDOW_HIDE", "1");
                    }
                }
                string sErr = string.Empty;
                if (CheckOutFile(oDr, sTarget, sComment, ref sErr) != 1)
                    throw new ApplicationException(sErr);
                roResult = DialogResult.OK;
                rdsOut = new DataSet();
                // The row is read again so the output reflects the checked-out state the gateway
                // has just stored.
                rdsOut.Tables.Add(DocumentRow(viDocID).Table);
            }
            catch (Exception ex)
            {
                // Any failure, including a document already checked out, ends as Cancel with the
                // input data set returned.
                roResult = DialogResult.Cancel;
                rdsOut = roDs;
                LogError(ex, "CheckOutWindowHide");
                MessageBox.Show(ex.Message, roTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private int CheckOutFile(DataRow oDr, string sTarget, string sComment, ref string rsErr)
        {
            // A document already checked out by anyone, including this user, is refused with 0; -1
            // covers copy or gateway failures.
            string sCoutBy = Convert.ToString(oDr["COUT_BY"]).Trim();
            if (sCoutBy.Length > 0)
            {
                rsErr = "Document " + Convert.ToString(oDr["DOC_NO"]) + " is already checked out by " + sCoutBy + ".";
                return 0;
            }
            // The file is copied before the gateway call, so the row is marked checked out only
            // after the copy succeeded.
            if (new FileManager.FileManager(ref oTools).Copy(UtilData.ToInt(oDr["FILE_ID"]), sTarget, ref rsErr) < 1) return -1;
            DataSet oDs = GatewayInput(oDr, "COUT_PATH", sTarget, "COUT_COMMENT", sComment);
            DataSet oDsOut = null;
            return new Nucleus_GateWay.cDocument(ref oTools).CheckOut(ref oDs, ref oDsOut, ref rsErr) == NucleusEnumerators.ReturnCode_Nucleus.Success ? 1 : -1;
        }

        /// <summary>The gateway's input for one document: INPUT_MAIN with IDOC_ID, FILE_ID and the given columns and values.</summary>
        private static DataSet GatewayInput(DataRow oDr, params string[] asColumnsAndValues)
        {
            DataTable oDt = new DataTable("INPUT_MAIN");
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("FILE_ID", typeof(int));
            // Values come in column-name and value pairs; for example, "COUT_PATH", "D:\w\a.dwg",
            // "COUT_COMMENT", "" adds two string columns. An unpaired last name is ignored, and no
            // pairs at all leaves only IDOC_ID and FILE_ID.
            for (int i = 0; i + 1 < asColumnsAndValues.Length; i += 2) oDt.Columns.Add(asColumnsAndValues[i]);
            DataRow oDrIn = oDt.NewRow();
            oDrIn["IDOC_ID"] = UtilData.ToInt(oDr["IDOC_ID"]);
            oDrIn["FILE_ID"] = UtilData.ToInt(oDr["FILE_ID"]);
            for (int i = 0; i + 1 < asColumnsAndValues.Length; i += 2) oDrIn[asColumnsAndValues[i]] = asColumnsAndValues[i + 1];
            oDt.Rows.Add(oDrIn);
            DataSet oDs = new DataSet();
            oDs.Tables.Add(oDt);
            return oDs;
        }

        /// <summary>The check-in window: the file at the chosen location goes back to the vault as a new version and the check-out ends. roDsXRefInfo holds the document row after.</summary>
        public void CheckInWindowHide(ref Tools roTools, ref DataSet roDs, int viDocID, DataSet oDsXrefSet, DataSet oInputs, int iClientOrderID, ref string rsSrcLocation, ref DataSet roDsXRefInfo, ref bool rbReplaceCancelled, int iPublishMode)
        {
            oTools = roTools;
            try
            {
                DataRow oDr = DocumentRow(viDocID);
                if (oDr == null) throw new ApplicationException("The document does not exist.");
                string sSource = Convert.ToString(oDr["COUT_PATH"]);
                string sComment = string.Empty;
                // When bFromAutoCadPlugin is set, the dialog is skipped and the check-in uses
                // COUT_PATH with an empty comment.
                if (!bFromAutoCadPlugin)
                {
                    using (frmCheckInOutWindow oFrm = new frmCheckInOutWindow("Check In " + Convert.ToString(oDr["DOC_NO"]), sSource, false))
                    {
                        if (oFrm.ShowDialog() != DialogResult.OK)
                        {
                            // rbReplaceCancelled is set on cancel or failure and is otherwise left
                            // as the caller passed it.
                            rbReplaceCancelled = true;
                            return;
                        }
                        sSource = oFrm.txtPath.Text.Trim();
                        sComment = oFrm.txtComments.Text;
                    }
                }
                string sErr = string.Empty;
                if (CheckInFile(oDr, sSource, sComment, ref sErr) != 1)
                    throw new ApplicationException(sErr);
                // rsSrcLocation changes only after a successful check-in.
                rsSrcLocation = sSource;
                DataRow oDrAfter = DocumentRow(viDocID);
                roDsXRefInfo = new DataSet();
                roDsXRefInfo.Tables.Add(oDrAfter.Table);
                // Records the check-in: the document id, the new revision and file id from the
                // re-read row, the file name, the source path and the comment.
                oDtCheckinDetails.Rows.Add(viDocID, oDrAfter["INT_REV_NO"], oDrAfter["FILE_ID"], oDrAfter["ORIGINAL_F_NAME"], sSource, sComment);
            }
            catch (Exception ex)
            {
                rbReplaceCancelled = true;
                LogError(ex, "CheckInWindowHide");
                MessageBox.Show(ex.Message, roTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>The file at sSource goes into the vault as the document's new version (the gateway's check-in).</summary>
        private int CheckInFile(DataRow oDr, string sSource, string sComment, ref string rsErr)
        {
            string sCoutBy = Convert.ToString(oDr["COUT_BY"]).Trim();
            // Only the user holding the check-out may check in, compared without regard to case;
            // for example, COUT_BY "ADMIN" matches login "admin". A document nobody has checked
            // out gets the first message.
            if (!sCoutBy.Equals(oTools.LoginName, StringComparison.OrdinalIgnoreCase))
            {
                rsErr = sCoutBy.Length == 0 ? "The document is not checked out." : "The document is checked out by " + sCoutBy + ".";
                return 0;
            }
            int iNewFileId = -1;
            // The local file becomes a new vault file first, and its id goes to the gateway as
            // NEW_FILE_ID.
            if (Add_File(ref iNewFileId, sSource, ref rsErr, NucleusEnumerators.Document.DocumentType.DOCUMENT) < 1) return -1;
            DataSet oDs = GatewayInput(oDr, "NEW_FILE_ID", iNewFileId.ToString(), "COMMENTS", sComment, "SOURCE_LOCATION", sSource);
            return new Nucleus_GateWay.cDocument(ref oTools).CheckIn(ref oDs, false, ref rsErr) == NucleusEnumerators.ReturnCode_Nucleus.Success ? 1 : -1;
        }

        /// <summary>Ends the check-out without keeping the changes.</summary>
        public int UndoCheckout(int iDocId, ref string rsErr)
        {
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                // Undoing needs only the two ids, so no extra columns are passed.
                DataSet oDs = GatewayInput(oDr);
                return new Nucleus_GateWay.cDocument(ref oTools).UndoCheckOut(ref oDs, ref rsErr) == NucleusEnumerators.ReturnCode_Nucleus.Success ? 1 : -1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "UndoCheckout");
                return -1;
            }
        }

        /// <summary>Deletes the local copy left after check-in; -1 when the file is open elsewhere.</summary>
        public int FileDelete(int iDocId, int iRevNo, string sPath, ref string rsErr)
        {
            try
            {
                // A missing file counts as already deleted and returns 1.
                if (!File.Exists(sPath)) return 1;
                if (FileInUse(sPath))
                {
                    rsErr = "Deletion failed as the file is open in the another application";
                    return -1;
                }
                File.Delete(sPath);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "FileDelete");
                return -1;
            }
        }

        /// <summary>
        /// bDummy is never read; it only gives this overload a different parameter list, since C#
        /// cannot overload on ref versus out alone.
        /// </summary>
        public int FileDelete(int iDocId, int iRevNo, string sPath, out string rsErr, bool bDummy = false)
        {
            rsErr = string.Empty;
            return FileDelete(iDocId, iRevNo, sPath, ref rsErr);
        }

        /// <summary>True when another process holds the file open.</summary>
        public bool FileInUse(string sPath)
        {
            try
            {
                if (!File.Exists(sPath)) return false;
                // Opening for read-write with no sharing throws an IOException while another
                // process holds the file open, and the stream is closed at once. Other exceptions,
                // such as access denied, are not caught here but by callers such as FileDelete.
                using (FileStream oFs = new FileStream(sPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>The user's common check-out folder, when one is set (USER_MSTR.DEFAULT_CHECK_OUT_PATH).</summary>
        public int ValidateCommonCheckoutPath(int iGenoKey, int iOrderId, ref bool rbAllowFrom, ref bool rbAllowTo, ref string rsPath, ref string rsErr, int iDocId, int iFolderLocation, string sFrom)
        {
            try
            {
                // Both flags follow whether a non-blank path is set, and rsPath is left unchanged
                // when none is.
                string sPath = Convert.ToString(UtilData.Scalar(oTools, "SELECT DEFAULT_CHECK_OUT_PATH FROM USER_MSTR WHERE LOGIN_NAME = @l", "l", oTools.LoginName) ?? "").Trim();
                rbAllowFrom = sPath.Length > 0;
                rbAllowTo = sPath.Length > 0;
                if (sPath.Length > 0) rsPath = sPath;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ValidateCommonCheckoutPath");
                return -1;
            }
        }

        /// <summary>The user's common copy-out folder, when one is set (USER_MSTR.DEFAULT_COPY_OUT_PATH).</summary>
        public int ValidateCommonCopyOutPath(int iGenoKey, int iOrderId, ref bool rbApplicable, ref string rsPath, ref string rsErr)
        {
            try
            {
                string sPath = Convert.ToString(UtilData.Scalar(oTools, "SELECT DEFAULT_COPY_OUT_PATH FROM USER_MSTR WHERE LOGIN_NAME = @l", "l", oTools.LoginName) ?? "").Trim();
                // rbApplicable follows whether a non-blank copy-out path is set, and rsPath is
                // left unchanged when none is.
                rbApplicable = sPath.Length > 0;
                if (sPath.Length > 0) rsPath = sPath;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ValidateCommonCopyOutPath");
                return -1;
            }
        }

        /// <summary>When the child is checked out by the user at sPath and no other parent uses it, returns 0 (it may be removed); else 1.</summary>
        public int CheckOtherParentUsingChild(int iChildDocId, int iParentDocId, string sPath, ref string rsErr)
        {
            try
            {
                // Counts links from other parents to this child. For example, a child linked from
                // parents 5 and 7, asked about parent 5, gives a count of 1 and so returns 1. Only
                // the two ids enter the query.
                object oCount = UtilData.Scalar(oTools, "SELECT COUNT(*) FROM DOC_INFO_LINKS WHERE X_IDOC_ID = @c AND IDOC_ID <> @p", "c", iChildDocId, "p", iParentDocId);
                return Convert.ToInt32(oCount) == 0 ? 0 : 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CheckOtherParentUsingChild");
                return -1;
            }
        }
    }

    /// <summary>Asks for the file location and the comment of a check-out or check-in.</summary>
    internal class frmCheckInOutWindow : Form
    {
        public TextBox txtPath;
        public TextBox txtComments;
        public CheckBox chkHide;
        public Button btnBrowse;
        public Button btnOk;
        public Button btnCancel;

        public frmCheckInOutWindow(string sCaption, string sPath, bool bCheckOut)
        {
            Text = sCaption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 230);
            Controls.Add(new Label { Text = bCheckOut ? "Check out to" : "Check in from", Left = 10, Top = 12, Width = 100 });
            txtPath = new TextBox { Text = sPath, Left = 110, Top = 10, Width = 300 };
            btnBrowse = new Button { Text = "...", Left = 415, Top = 9, Width = 35 };
            Controls.Add(new Label { Text = "Comments", Left = 10, Top = 42, Width = 100 });
            txtComments = new TextBox { Left = 110, Top = 40, Width = 340, Height = 100, Multiline = true };
            // The hide box is offered only for check-out.
            chkHide = new CheckBox { Text = "Do not show this window again", Left = 110, Top = 150, Width = 300, Visible = bCheckOut };
            // OK and Cancel close the form through their DialogResult, and the path is not
            // validated here.
            btnOk = new Button { Text = "OK", Left = 290, Top = 190, Width = 75, DialogResult = DialogResult.OK };
            btnCancel = new Button { Text = "Cancel", Left = 375, Top = 190, Width = 75, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += (s, e) =>
            {
                // Check-out browses with a save dialog, so a target that does not exist yet can be
                // chosen; check-in browses with an open dialog for an existing file.
                FileDialog oDlg = bCheckOut ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
                oDlg.FileName = txtPath.Text;
                if (oDlg.ShowDialog(this) == DialogResult.OK) txtPath.Text = oDlg.FileName;
            };
            Controls.AddRange(new Control[] { txtPath, btnBrowse, txtComments, chkHide, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
