/*
 * Grid and checkbox handlers for a bulk document-replace form. They let the user tick documents
 * for replacement, choose a replacement file or folder for each row, map a typed revision number
 * to an internal one, and mark workspace rows for routing. Every handler works on the shared
 * DataSet oDS in the same order: it posts the open editor, commits with AcceptChanges, reads ticks
 * or values from oDS, and recomputes btnOK from the count of ticked rows. Depending on
 * miObjectType and the view, the per-document tick lives in the first table or in a second table
 * linked to group rows through the "Document(s)" relation. Most handlers catch their own
 * exceptions, log them through oTools.ErrorLog and sometimes show them in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using WSecurity;
using Utilities;
using Workflow;
using Shared;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Data;
using System.Linq;
using WMsg;

namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        #region Events

        #region checkbox events

        /// <summary>
        /// This handler has no body, so the select-all work happens only in
        /// chkSelectAll_CheckedChanged.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, EventArgs e)//select all referenced document
        {

        }
        /// <summary>
        /// Copies the checkbox state to every SELECT_REPLACE tick in the mode's table and to every
        /// SELECT_ALL_DOC group tick in the first table. Any exception, such as a missing
        /// SELECT_REPLACE column or a null oDS, is swallowed with no log. Rows written before the
        /// failure keep their new value.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                //Reset Folder or File selection
                int iTableIndex = 0;
                // Upload mode keeps its per-document tick in the second table; other modes keep it
                // in the first.
                if (miObjectType == Enumerators.BulkReplace.Upload)
                    iTableIndex = 1;

                // Checked sets every tick to 1. Unchecked sets every tick to 0 in the same two
                // tables.
                if (chkSelectAll.Checked == true)
                {
                    foreach (DataRow dr in oDS.Tables[iTableIndex].Rows)
                    {
                        // 1 is the value the other handlers count with Select("SELECT_REPLACE =
                        // 1") when deciding btnOK.
                        dr["SELECT_REPLACE"] = 1;
                    }
                    // SELECT_ALL_DOC exists only in some modes, so the column is checked before
                    // each write.
                    foreach (DataRow dr in oDS.Tables[0].Rows)
                    {
                        if (oDS.Tables[0].Columns.Contains("SELECT_ALL_DOC"))
                        {
                            dr["SELECT_ALL_DOC"] = 1;
                        }
                    }
                    // Selecting all enables OK only if the first table has rows; clearing does not
                    // disable it here.
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                        btnOK.Enabled = true;
                }
                else
                {
                    // Clearing walks the same table that setting chose, so upload mode clears the
                    // second table and the other modes clear the first.
                    foreach (DataRow dr in oDS.Tables[iTableIndex].Rows)
                    {
                        dr["SELECT_REPLACE"] = 0;
                    }
                    foreach (DataRow dr in oDS.Tables[0].Rows)
                    {
                        // The column test sits inside the loop, so a first table without
                        // SELECT_ALL_DOC is walked but never written.
                        if (oDS.Tables[0].Columns.Contains("SELECT_ALL_DOC"))
                        {
                            dr["SELECT_ALL_DOC"] = 0;
                        }
                    }
                }

            }
            catch { }
        }
        /// <summary>
        /// Has no body. Changing this checkbox's state changes no data.
        /// </summary>
        private void chkSelectAllT_CheckStateChanged(object sender, EventArgs e)//select all task documents
        {

        }

        /// <summary>
        /// Has no body. The referenced-document tick is handled by the ripSelectDocOnTask and
        /// ripDockReplace handlers below.
        /// </summary>
        private void repSelectFiles_CheckStateChanged(object sender, EventArgs e)//select referenced documents
        {

        }


        /// <summary>
        /// Has no body. Clicking this button changes no row.
        /// </summary>
        private void repbtnSelectFileT_Click(object sender, EventArgs e)//select task documents
        {

        }
        /// <summary>
        /// Has no body. Changing this editor's state changes no data.
        /// </summary>
        private void ripSelectAllTask_CheckStateChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Has no body. Routing ticks on this editor are handled by
        /// ripRoutRequiredTask_CheckStateChanged.
        /// </summary>
        private void ripRoutREQ_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Has no body. Stage picking goes through ripbtnselectstage_ButtonClick_1.
        /// </summary>
        private void ripbtnSelectStage_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        /// <summary>
        /// The try block is empty, so ticking this editor changes no data and the catch below is
        /// never reached.
        /// </summary>
        private void ripSelectDocCH_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception oEx)
            {
                //write exception message to error log
                try
                {
                    // Logs the full exception text and its message under this form's name. The
                    // inner try keeps a failing log call from raising out of the handler.
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void ripbtnSelectFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        private void ripSelectAllTask_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region Gridview mousedown events
        //if user click's on random space in gridview, focus on last selected record will not be lost
        private void grdvMUlREpar_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit info tells which part of the grid, and which row handle, lies under the
            // mouse point.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo;
            // e.Location is already relative to the view's control, so it can be passed to
            // CalcHitInfo unchanged.
            hitInfo = grdvMUlREpar.CalcHitInfo(e.Location);
            // Clicks on empty space give an invalid handle and keep the current focus.
            if (hitInfo.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                return;
            // Focusing the clicked row on mouse down means handlers that read FocusedView and its
            // selected rows see the row under the mouse.
            grdvMUlREpar.FocusedRowHandle = hitInfo.RowHandle;
        }

        /// <summary>
        /// Has no body. Clicks in the child view keep the grid's own focus behaviour.
        /// </summary>
        private void grdvMULREchi_MouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Handles a group tick in grdMulTilpReplace. It posts the tick, copies it down to every
        /// document row under the first selected group row, and enables btnOK while anything is
        /// ticked in either table.
        /// </summary>
        private void ripSelectDocOnTask_CheckStateChanged(object sender, EventArgs e)
        {
            (grdMulTilpReplace.FocusedView as ColumnView).PostEditor();
            // Refreshing after the post makes the bound views re-read the row that now holds the
            // new tick.
            grdMulTilpReplace.RefreshDataSource();
            gridView1.RefreshData();
            try
            {
                // Selected row handles of the focused view. With none selected, RowIndex[0]
                // throws, and the catch only logs it.
                int[] RowIndex;
                DataRow dr;
                RowIndex = ((ColumnView)grdMulTilpReplace.FocusedView).GetSelectedRows();
                // Both named views are posted, so the tick is captured whichever view's editor was
                // open.
                gridView2.PostEditor();

                gridView1.PostEditor();
                gridView1.RefreshData();
                gridView2.RefreshData();
                // AcceptChanges after posting makes the ticks the current values before they are
                // read and copied down to child rows.
                oDS.AcceptChanges();
                // Only the first selected row's group is propagated; further selected rows are
                // ignored.
                dr = ((ColumnView)grdMulTilpReplace.FocusedView).GetDataRow(RowIndex[0]);

                // Each document row under the group inherits the group tick, so ticking a group
                // ticks or clears all its documents.
                DataRow[] childRows = dr.GetChildRows("Document(s)");
                foreach (DataRow item in childRows)
                {
                    // A DBNull group tick makes Convert.ToInt32 throw on the first child, so no
                    // child changes and the exception is only logged. For example, a group tick of
                    // 1 with three documents sets all three SELECT_REPLACE values to 1.
                    item["SELECT_REPLACE"] = Convert.ToInt32(dr["SELECT_ALL_DOC"]);
                }
                // OK stays enabled while any group or any document is ticked in either table.
                if (oDS.Tables[0].Select("SELECT_ALL_DOC = 1").Length != 0 || oDS.Tables[1].Select("SELECT_REPLACE = 1").Length != 0)
                {
                    // Example: one group ticked and no document ticked leaves
                    // Select("SELECT_ALL_DOC = 1") with one row, so OK is enabled.
                    btnOK.Enabled = true;
                }
                else
                    btnOK.Enabled = false;
            }
            catch (Exception oEx)
            {
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Posts and commits a routing tick from either view. It leaves btnOK alone and has no try,
        /// so an exception here leaves the handler unhandled.
        /// </summary>
        private void ripRoutRequiredTask_CheckStateChanged(object sender, EventArgs e)
        {
            // Posting both views before AcceptChanges commits the routing tick from whichever
            // editor holds it.
            gridView2.PostEditor();

            gridView1.PostEditor();
            gridView1.RefreshData();
            gridView2.RefreshData();
            oDS.AcceptChanges();
        }

        /// <summary>
        /// Handles a per-document tick. It posts the focused view and then both named views,
        /// committing after each round, before counting ticked documents for btnOK.
        /// </summary>
        private void ripDockReplace_CheckStateChanged(object sender, EventArgs e)
        {
            (grdMulTilpReplace.FocusedView as ColumnView).PostEditor();
            grdMulTilpReplace.RefreshDataSource();
            gridView1.RefreshData();
            // The first commit holds the focused view's posted value. The second, below, holds
            // whatever the named views posted after it.
            oDS.AcceptChanges();
            gridView2.PostEditor();

            gridView1.PostEditor();
            gridView1.RefreshData();
            gridView2.RefreshData();
            oDS.AcceptChanges();
            // Here only document ticks in the second table enable OK.
            if (oDS.Tables[1].Select("SELECT_REPLACE = 1").Length != 0)
            {
                // Example: clearing the last ticked document makes the Select return no rows, so
                // OK is disabled.
                btnOK.Enabled = true;
            }
            else
                btnOK.Enabled = false;
        }
        #endregion

        #endregion

        /// <summary>
        /// Hands the click straight to SelectStageToRoute. No exception is caught here.
        /// </summary>
        private void ripbtnselectstage_ButtonClick_1(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SelectStageToRoute();
        }

        /// <summary>
        /// Replacement picker for grdMulTilpReplace rows. It opens a folder or file dialog by
        /// FILE_COMPOSITION and stores the choice in REPLACE_FILE_NAME. Unlike
        /// ribtnSelectFile_ButtonClick, it runs no restricted-type, size or empty-file check.
        /// </summary>
        private void ripbtnselectfile_ButtonClick_1(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                int[] RowIndex;
                DataRow dr;
                RowIndex = ((ColumnView)grdMulTilpReplace.FocusedView).GetSelectedRows();
                // Only the first selected row is changed, even when several rows are selected.
                dr = ((ColumnView)grdMulTilpReplace.FocusedView).GetDataRow(RowIndex[0]);

                // A handle with no data row gives null, and the click then does nothing.
                if (dr == null)
                    return;
                int iFileComposition = 0;
                // Starting empty matters: both pickers leave the string untouched on cancel, so an
                // unchanged empty string means no choice was made.
                string sFileName = string.Empty;
                // A missing or non-numeric FILE_COMPOSITION parses to 0 and is treated as a file.
                Int32.TryParse(dr["FILE_COMPOSITION"].ToString(), out iFileComposition);

                if (iFileComposition == (int)Enumerators.FileComposition.Folder)
                {
                    //Select a folder here
                    SelectFolderFromLocal(ref sFileName);
                }
                else
                {
                    // Example: FILE_COMPOSITION "2" that is not the folder value, or an empty
                    // value that parses to 0, both open the file dialog.
                    SelectFileFromLocal(ref sFileName);
                }
                // A cancelled or empty choice keeps the row's earlier replacement.
                if (sFileName.Trim().Length > 0)
                {
                    dr["REPLACE_FILE_NAME"] = sFileName;
                }
                // The grid is refreshed so the new path shows, and the editors are posted before
                // the commit so no open editor value is lost.
                grdMulTilpReplace.RefreshDataSource();
                gridView1.PostEditor();
                gridView2.PostEditor();
                oDS.AcceptChanges();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows a folder browser and writes the chosen path into sFileName only on OK. Cancel or
        /// an exception leaves the caller's value as it was. Exceptions are logged, not shown.
        /// </summary>
        void SelectFolderFromLocal(ref string sFileName)
        {
            try
            {
                // The browser opens with its default start folder because no SelectedPath is set
                // first.
                FolderBrowserDialog fldr = new FolderBrowserDialog();
                if (fldr.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    sFileName = fldr.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectFolderFromLocal", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows an open-file dialog and writes the chosen full path into sFileName only on OK.
        /// Cancel or an exception leaves the caller's value unchanged.
        /// </summary>
        void SelectFileFromLocal(ref string sFileName)
        {
            try
            {
                OpenFileDialog objOpenFileDialog = new OpenFileDialog();
                // A single any-file entry, so the dialog itself restricts no file type.
                objOpenFileDialog.Filter = "All files(*.*)|*.*";
                if (objOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    sFileName = objOpenFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectFolderFromLocal", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets or clears ROUTING_REQ on every first-table row to match the checkbox. It does not
        /// post editors or touch btnOK. Any exception, including a null oDS, is swallowed with no
        /// log.
        /// </summary>
        private void chkSelectAllRout_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSelectAllRout.Checked == true)
                {
                    foreach (DataRow dr in oDS.Tables[0].Rows)
                    {
                        // 1 and 0 are the same tick values the grid's routing editors write.
                        dr["ROUTING_REQ"] = 1;
                    }
                }
                else
                {
                    foreach (DataRow dr in oDS.Tables[0].Rows)
                    {
                        dr["ROUTING_REQ"] = 0;
                    }
                }

            }
            catch { }
        }

        #region Methods For Relational Replace
        /// <summary>
        /// Runs ShowComboValue whenever the selection changes while the user-revision column is
        /// focused. Errors are shown when they have a message, then logged.
        /// </summary>
        private void gvReplaceRelDocs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string sqlException = string.Empty;
            int iRetVal = -1;
            try
            {
                // A null FocusedColumn, which can happen when no column is focused, throws here
                // and goes to the catch.
                if (gvReplaceRelDocs.FocusedColumn.Name == "gcUserRevisionNumber")
                {
                    ShowComboValue();
                }
            }
            catch (Exception sqlexc)
            {
                // An exception with an empty message is only logged, with no box shown.
                if (sqlexc.Message != string.Empty)
                {
                    MessageBox.Show(sqlexc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(sqlexc.ToString(), sqlexc.Message, "gvReplaceRelDocs_SelectionChanged", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same column check as the selection handler, run when focus moves between columns. This
        /// one shows the message but does not log it.
        /// </summary>
        private void gvReplaceRelDocs_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            string sqlException = string.Empty;
            int iRetVal = -1;
            try
            {
                if (gvReplaceRelDocs.FocusedColumn.Name == "gcUserRevisionNumber")
                {
                    ShowComboValue();
                }
            }
            catch (Exception sqlexc)
            {
                if (sqlexc.Message != string.Empty)
                {
                    MessageBox.Show(sqlexc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        }
        /// <summary>
        /// Same check, run when focus moves to another row, so the revision choices follow the row
        /// under the cursor. The exception is logged under this handler's name.
        /// </summary>
        private void gvReplaceRelDocs_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string sqlException = string.Empty;
            int iRetVal = -1;
            try
            {
                if (gvReplaceRelDocs.FocusedColumn.Name == "gcUserRevisionNumber")
                {
                    ShowComboValue();
                }
            }
            catch (Exception sqlexc)
            {
                if (sqlexc.Message != string.Empty)
                {
                    MessageBox.Show(sqlexc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(sqlexc.ToString(), sqlexc.Message, "gvReplaceRelDocs_FocusedRowChanged", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Relational-mode replacement picker for grdReplaceRelDocuments. For a file it checks
        /// restricted types, then size against the allowed limit, then zero length, and only then
        /// stores the path. A folder is stored without checks.
        /// </summary>
        private void ribtnSelectFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataRow dr;
            int iFileComposition = 0;
            FileStream fsFileSize = null;
            try
            {
                int[] RowIndex;

                #region To Find selected row
                RowIndex = ((ColumnView)grdReplaceRelDocuments.FocusedView).GetSelectedRows();
                // Only the first selected row receives the replacement. With no selection,
                // RowIndex[0] throws and the catch shows and logs the error.
                dr = ((ColumnView)grdReplaceRelDocuments.FocusedView).GetDataRow(RowIndex[0]);
                // A missing or non-numeric FILE_COMPOSITION parses to 0 and takes the file branch.
                Int32.TryParse(dr["FILE_COMPOSITION"].ToString(), out iFileComposition);
                #endregion

                if (iFileComposition != (int)Enumerators.FileComposition.Folder)
                {
                    #region To Select Filee
                    OpenFileDialog objOpenFileDialog = new OpenFileDialog();
                    objOpenFileDialog.Filter = "All files(*.*)|*.*";
                    if (objOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        #region To Check Restricted File Types
                        int iResult = -1;
                        DataRow drError = null;
                        DataRow[] arrErrorADR = null;
                        string strErrorMessage = string.Empty;
                        // A throwaway DataSet that carries the picked paths to
                        // GetRestrictedFileTypes in a FILE_TYPES table. ERROR and ERROR_INDEX are
                        // left unset here.
                        DataSet oPathDS = new DataSet();
                        string subSetofString;
                        long fileSize;

                        oPathDS.Tables.Add("FILE_TYPES");
                        oPathDS.Tables[0].Columns.Add(new DataColumn("PATH", typeof(String)));
                        oPathDS.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(String)));
                        oPathDS.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(String)));
                        oPathDS.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(int)));
                        // Committing the empty schema means only the rows added below show as new.
                        oPathDS.AcceptChanges();

                        // One row per picked path; with multiselect off, FileNames holds just the
                        // one file.
                        for (int i = 0; i < objOpenFileDialog.FileNames.Length; i++)
                        {
                            drError = null;
                            drError = oPathDS.Tables["FILE_TYPES"].NewRow();
                            // PATH keeps the full path as the dialog returned it.
                            drError["PATH"] = objOpenFileDialog.FileNames[i];
                            // The extension is everything from the last dot, upper-cased; a name
                            // with no dot makes LastIndexOf return -1, Substring throws, and the
                            // outer catch shows the message.
                            drError["FILE_TYPE"] = objOpenFileDialog.FileNames[i].Substring(objOpenFileDialog.FileNames[i].LastIndexOf('.')).ToUpper();
                            oPathDS.Tables["FILE_TYPES"].Rows.Add(drError);
                            // Each row is committed as soon as it is added, so the whole table is
                            // in the unchanged state when passed on.
                            oPathDS.Tables["FILE_TYPES"].AcceptChanges();
                        }
                        // The restricted-type check gets every picked path in one table; a result
                        // of -1 stops here and leaves the row's replacement unchanged.
                        iResult = oTools.GetRestrictedFileTypes(oPathDS, ref strErrorMessage, false);

                        if (iResult == -1)
                            return;
                        #region To check file size
                        subSetofString = string.Empty;
                        fileSize = -1;
                        // Size is checked per file, and the first file over the limit shows the
                        // message and returns before any row is changed.
                        for (int i = 0; i < objOpenFileDialog.FileNames.Length; i++)
                        {
                            subSetofString = string.Empty;
                            // FileInfo.Length is the size in bytes and is read fresh from disk for
                            // each path. A file removed after picking throws here and is caught
                            // outside.
                            FileInfo obFI = new System.IO.FileInfo(objOpenFileDialog.FileNames[i]);
                            fileSize = obFI.Length;
                            // Any return other than 1 is treated as over the limit, and
                            // subSetofString holds the text shown to the user.
                            int retval = oTools.CheckFileSizeExceedsAllowedSize(fileSize, false, ref subSetofString);
                            if (retval != 1)
                            {
                                MessageBox.Show(subSetofString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        #endregion
                        #endregion

                        #region To Select Filee
                        // Only the size check and empty check below depend on this name; FileName
                        // is the first of FileNames.
                        string sFileName = objOpenFileDialog.FileName;
                        // The stream is opened only to read the length and is closed on both
                        // branches below; an exception between open and close goes to the outer
                        // catch without closing it.
                        fsFileSize = File.OpenRead(sFileName);

                        #region Check if file length is zero or not - Enhancement 1728
                        // An empty file clears the row's replacement instead of keeping an older
                        // choice, so a zero-byte file can never be queued.
                        if (0 == fsFileSize.Length)
                        {
                            // The warning text comes from the message manager. The row is then
                            // cleared, so an earlier pick for this row is discarded too.
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4562"), 702023, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Closed before the row is written, so the file is no longer held open
                            // while the grid refreshes.
                            fsFileSize.Close();
                            dr["REPLACE_FILE_NAME"] = string.Empty;
                            // The open cell editor is set to the same empty text, so a later post
                            // of that editor cannot write the old path back.
                            if (gvReplaceRelDocs != null)
                                if (gvReplaceRelDocs.ActiveEditor != null)
                                    gvReplaceRelDocs.ActiveEditor.Text = string.Empty;
                        }
                        else
                        {
                            fsFileSize.Close();
                            // Stores the full path of the first picked file.
                            dr["REPLACE_FILE_NAME"] = objOpenFileDialog.FileName;
                            if (gvReplaceRelDocs != null)
                                if (gvReplaceRelDocs.ActiveEditor != null)
                                    gvReplaceRelDocs.ActiveEditor.Text = objOpenFileDialog.FileName;
                        }
                        #endregion
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region To Select Folder

                    // Folders skip the restricted-type, size and empty checks that files go
                    // through.
                    FolderBrowserDialog objFolderBrowserDialog = new FolderBrowserDialog();

                    // Anything but Cancel is taken as a choice, so the row gets whatever path the
                    // dialog returns.
                    if (objFolderBrowserDialog.ShowDialog() != DialogResult.Cancel)
                    {
                        // The editor text is matched to the row for the same reason as in the file
                        // branches.
                        dr["REPLACE_FILE_NAME"] = objFolderBrowserDialog.SelectedPath;
                        if (gvReplaceRelDocs != null)
                            if (gvReplaceRelDocs.ActiveEditor != null)
                                gvReplaceRelDocs.ActiveEditor.Text = objFolderBrowserDialog.SelectedPath;
                    }

                    #endregion
                }
                // Refresh then commit, so the new REPLACE_FILE_NAME shows and becomes the current
                // value.
                grdReplaceRelDocuments.RefreshDataSource();

                oDS.AcceptChanges();

            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }


        #endregion

        #region
        /// <summary>
        /// Runs when the revision combo loses focus. It looks up the focused row's series and typed
        /// revision in oDsRevisionSeriesMapping and writes the matching INTERNAL_REV_NO into
        /// REV_NO_INDEX on every selected row. Exceptions are logged only.
        /// </summary>
        private void ricboUserRevNo_Leave(object sender, EventArgs e)
        {
            // aiRowHanle is allocated but never read.
            DataTable dtFocusedDocs = new DataTable();
            int[] aiRowHanle = new int[100];
            DataRow[] drRevisionMapping = null;
            try
            {
                // The editor value must be posted before the focused row is copied, or the copy
                // holds the revision number from before the edit.
                grdReplaceRelDocuments.MainView.PostEditor();
                oDS.AcceptChanges();
                // A copy of the view's table holding only the focused row, so the lookup reads its
                // posted values without touching the grid's rows.
                dtFocusedDocs = ((DataView)grdReplaceRelDocuments.FocusedView.DataSource).ToTable();
                // ToTable copies every row of the view. Clearing them and importing only the
                // focused row leaves a one-row table with the same columns.
                dtFocusedDocs.Rows.Clear();
                dtFocusedDocs.ImportRow(((ColumnView)grdReplaceRelDocuments.FocusedView).GetDataRow(((ColumnView)grdReplaceRelDocuments.FocusedView).FocusedRowHandle));
                if (dtFocusedDocs == null) return;
                if (dtFocusedDocs.Rows.Count > 0)
                {
                    // Workspace rows carry the series and number in REV_ID and REV_NO; other modes
                    // use REV_SERIES_ID and REV_NO_VALUE.
                    if (miObjectType == Enumerators.BulkReplace.Workspace)
                    {
                        // A row missing either the series or the revision is skipped, so its
                        // REV_NO_INDEX keeps its old value.
                        if (dtFocusedDocs.Rows[0]["REV_ID"].ToString() != string.Empty && dtFocusedDocs.Rows[0]["REV_NO"].ToString() != string.Empty)
                        {
                            // An empty or unloaded mapping set skips the lookup entirely.
                            if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                            {
                                // The revision series id is parsed to int so only the text
                                // revision number is escaped; "REV_SERIES_ID =12AND
                                // EXTERNAL_REV_NO ='B'" has no space before AND and relies on the
                                // filter parser accepting that.
                                drRevisionMapping = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dtFocusedDocs.Rows[0]["REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + oTools.CompileSQL(dtFocusedDocs.Rows[0]["REV_NO"].ToString()) + "'");

                                // No match leaves every selected row unchanged. With several
                                // matches only the first is used.
                                if (drRevisionMapping.Length != 0)
                                {
                                    // The mapped internal revision from the focused row goes to
                                    // every selected row, so one edit sets the revision for a
                                    // whole multi-selection.
                                    foreach (int iCntrlLoop in gvReplaceRelDocs.GetSelectedRows())
                                    {
                                        // An empty INTERNAL_REV_NO leaves REV_NO_INDEX unchanged;
                                        // a non-numeric one throws and is only logged.
                                        if (drRevisionMapping[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                        {
                                            DataRow drMulDocs = gvReplaceRelDocs.GetDataRow(iCntrlLoop);
                                            // Example: a mapping row with INTERNAL_REV_NO "4" sets
                                            // REV_NO_INDEX to 4 on each selected row.
                                            drMulDocs["REV_NO_INDEX"] = Convert.ToInt32(drRevisionMapping[0]["INTERNAL_REV_NO"].ToString());
                                        }

                                    }
                                    // This commits only the one-row copy. The grid rows are
                                    // committed by oDS.AcceptChanges below.
                                    dtFocusedDocs.AcceptChanges();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Both non-workspace columns must be non-empty, the same rule as the
                        // workspace branch.
                        if (dtFocusedDocs.Rows[0]["REV_SERIES_ID"].ToString() != string.Empty && dtFocusedDocs.Rows[0]["REV_NO_VALUE"].ToString() != string.Empty)
                        {
                            if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                            {
                                // Same lookup as the workspace branch, keyed by the non-workspace
                                // column names.
                                drRevisionMapping = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dtFocusedDocs.Rows[0]["REV_SERIES_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + oTools.CompileSQL(dtFocusedDocs.Rows[0]["REV_NO_VALUE"].ToString()) + "'");

                                if (drRevisionMapping.Length != 0)
                                {
                                    foreach (int iCntrlLoop in gvReplaceRelDocs.GetSelectedRows())
                                    {
                                        if (drRevisionMapping[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                        {
                                            DataRow drMulDocs = gvReplaceRelDocs.GetDataRow(iCntrlLoop);
                                            // Same write as the workspace branch. The copy is not
                                            // committed here, which has no effect because it is
                                            // discarded anyway.
                                            drMulDocs["REV_NO_INDEX"] = Convert.ToInt32(drRevisionMapping[0]["INTERNAL_REV_NO"].ToString());
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // Commits the REV_NO_INDEX writes, along with the posted editor value, to oDS.
                oDS.AcceptChanges();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                // Releases the local references. The copy was never bound to a control.
                aiRowHanle = null;
                dtFocusedDocs = null;
            }
        }

        /// <summary>
        /// Posts the relational-mode tick and enables btnOK only while at least one first-table row
        /// has SELECT_REPLACE = 1. Errors are shown, not logged.
        /// </summary>
        private void richkSelect_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Posting first makes the tick just clicked count in the Select below.
                gvReplaceRelDocs.PostEditor();
                oDS.AcceptChanges();
                // In relational mode the tick lives in the first table, so only it is counted.
                if (oDS.Tables[0].Select("SELECT_REPLACE = 1").Length != 0)
                {
                    btnOK.Enabled = true;
                }
                else
                {
                    btnOK.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Allows editing of the user-revision column only for the focused document with DOC_STATUS
        /// 3, and then loads the revision series for the mode. Returns 1 on success. Returns -1
        /// with rsErr set when an exception is thrown or the series load fails.
        /// </summary>
        private int EnableRevisionCombo(ref string rsErr)
        {
            int retVal = -1;
            int iRetVal = -1;
            DataTable dtDocStatusCheck = new DataTable();
            int iDocStatus = -1;
            try
            {
                oDS.AcceptChanges();
                // The same one-row copy of the focused row as in ricboUserRevNo_Leave, taken after
                // commit so it holds posted values.
                dtDocStatusCheck = ((DataView)grdReplaceRelDocuments.FocusedView.DataSource).ToTable();
                dtDocStatusCheck.Rows.Clear();
                dtDocStatusCheck.ImportRow(((ColumnView)grdReplaceRelDocuments.FocusedView).GetDataRow(((ColumnView)grdReplaceRelDocuments.FocusedView).FocusedRowHandle));

                // ToTable never returns null, so this check never returns.
                if (dtDocStatusCheck == null)
                    return -1;
                if (dtDocStatusCheck.Rows.Count > 0)
                {
                    if (dtDocStatusCheck.Rows[0]["DOC_STATUS"].ToString() != string.Empty)
                    {
                        // A non-numeric DOC_STATUS throws here, so the method returns -1 and the
                        // column's AllowEdit keeps its previous setting.
                        iDocStatus = Convert.ToInt32(dtDocStatusCheck.Rows[0]["DOC_STATUS"].ToString());
                    }
                    // Only DOC_STATUS 3 unlocks the revision column; an empty status stays -1 and
                    // locks it.
                    if (iDocStatus == 3)//only frozen doc can be selected for new revisions so disable for other doc status
                    {
                        // Editing is allowed before the series load. A failed load returns -1 but
                        // leaves the column editable.
                        gcUserRevisionNumber.OptionsColumn.AllowEdit = true;
                        if (miObjectType == Shared.Enumerators.BulkReplace.Workspace)
                            retVal = ShowRevSeriesforBulkUpdate(ref rsErr);
                        else
                            retVal = ShowRevSeries(ref rsErr);
                        // A failed series load is rethrown so its text lands in rsErr and the
                        // method returns -1.
                        if (retVal != 1)
                            throw new Exception(rsErr);
                    }
                    else
                    {
                        // Example: DOC_STATUS "2" locks the column and skips the series load, and
                        // the method still returns 1.
                        gcUserRevisionNumber.OptionsColumn.AllowEdit = false;
                    }
                }

                // Reached also when no row is focused; only an exception leaves the result at -1.
                iRetVal = 1;
            }
            catch (Exception semExc)
            {
                // Only the message is kept, with no log, so the caller decides how to report it.
                rsErr = semExc.Message;
            }
            return iRetVal;
        }
        /// <summary>
        /// Re-runs the combo leave logic when the relational grid loses focus. Anything that
        /// escapes it is swallowed.
        /// </summary>
        private void gvReplaceRelDocs_LostFocus(object sender, EventArgs e)
        {
            try
            {
                EventArgs args = new EventArgs();
                // Losing grid focus runs the same revision mapping as leaving the combo, so a
                // value typed before clicking elsewhere is still applied.
                ricboUserRevNo_Leave(sender, args);
            }
            catch
            {
            }
        }
        #endregion
        #region Methods for Workspace Replace
        /// <summary>
        /// Workspace-mode replacement picker for grdWSReplaceDocuments. A pick whose name matches
        /// ORIGINAL_F_NAME is stored directly. Any other name needs a Yes to a confirmation with No
        /// as the default, and No clears the row. A cancelled dialog leaves the row unchanged.
        /// </summary>
        private void ribtnSelectFile1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataRow dr;
            int iFileComposition = 0;
            try
            {
                int[] RowIndex;

                #region To Find selected row
                RowIndex = ((ColumnView)grdWSReplaceDocuments.FocusedView).GetSelectedRows();
                // Only the first selected row is changed. With no selection, RowIndex[0] throws
                // and the catch shows and logs it.
                dr = ((ColumnView)grdWSReplaceDocuments.FocusedView).GetDataRow(RowIndex[0]);
                Int32.TryParse(dr["FILE_COMPOSITION"].ToString(), out iFileComposition);
                #endregion
                if (iFileComposition != (int)Enumerators.FileComposition.Folder)
                {
                    #region To Select Filee
                    OpenFileDialog objOpenFileDialog = new OpenFileDialog();
                    objOpenFileDialog.Filter = "All files(*.*)|*.*";
                    if (objOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {                        
                        // A file with the same name as the original is taken without asking; any
                        // other name needs a Yes, and No clears the row.
                        if (Path.GetFileName(objOpenFileDialog.FileName) == Path.GetFileName(dr["ORIGINAL_F_NAME"].ToString()))
                        {
                            // The open editor text is not updated on this path, unlike the
                            // confirmed path below.
                            dr["REPLACE_FILE_NAME"] = objOpenFileDialog.FileName;
                        }
                        else
                        {
                            if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1743"), 2100204, false)
                                , oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question
                                , System.Windows.Forms.MessageBoxDefaultButton.Button2))
                            {
                                dr["REPLACE_FILE_NAME"] = objOpenFileDialog.FileName;
                                try
                                {
                                    // With no open editor ActiveEditor is null, and the resulting
                                    // exception is swallowed so the row value still stands.
                                    gvWSDocuments.ActiveEditor.Text = objOpenFileDialog.FileName;
                                }
                                catch { }
                            }
                            else
                            {
                                dr["REPLACE_FILE_NAME"] = string.Empty;
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region To Select Folder
                    FolderBrowserDialog objFolderBrowserDialog = new FolderBrowserDialog();
                    // Any result other than Cancel counts as a choice, the same rule as the
                    // relational folder picker.
                    if (objFolderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                    {
                        // A folder matches when its name plus ".zip" equals the stored original
                        // name, so folder documents are compared against their zipped name.
                        if (Path.GetFileName(objFolderBrowserDialog.SelectedPath) + ".zip" == Path.GetFileName(dr["ORIGINAL_F_NAME"].ToString()))
                        {
                            dr["REPLACE_FILE_NAME"] = objFolderBrowserDialog.SelectedPath;
                        }
                        else
                        {
                            if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1743"), 2100204, false)
                                , oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question
                                , MessageBoxDefaultButton.Button2))
                            {
                                dr["REPLACE_FILE_NAME"] = objFolderBrowserDialog.SelectedPath;
                            }
                            else
                            {
                                // Declining clears any earlier choice for the row instead of
                                // keeping it.
                                dr["REPLACE_FILE_NAME"] = string.Empty;
                            }
                        }
                    }
                    #endregion
                }
                // Refresh then commit, so the new or cleared path shows and becomes the current
                // value.
                grdWSReplaceDocuments.RefreshDataSource();

                oDS.AcceptChanges();

            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Posts a workspace routing tick and commits it, so the stage-column rules in the focus
        /// handlers read the new CHK_ROUTE. Errors are logged only.
        /// </summary>
        private void riChkRoute_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                gvWSDocuments.PostEditor();
                gvWSDocuments.RefreshData();
                oDS.AcceptChanges();
                grdWSReplaceDocuments.RefreshDataSource();
            }
            catch (Exception oEx)
            {
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets or clears CHK_ROUTE on every first-table row to match the checkbox. The stage
        /// column's edit state is refreshed only when focus next moves in the grid.
        /// </summary>
        private void chkAllRouteWsDoc_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Guarded so an empty or unloaded set does nothing instead of throwing.
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    if (chkAllRouteWsDoc.Checked)
                    {
                        foreach (DataRow dr in oDS.Tables[0].Rows)
                        {
                            // 1 is the value the focus handlers compare as the text "1".
                            dr["CHK_ROUTE"] = 1;
                        }
                    }
                    else
                    {
                        foreach (DataRow dr in oDS.Tables[0].Rows)
                        {
                            dr["CHK_ROUTE"] = 0;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        #endregion
        #region combo Work space workspace
        /// <summary>
        /// When the stage column gains focus, it allows or blocks editing by the first selected
        /// row's CHK_ROUTE. Errors are logged only.
        /// </summary>
        private void gvWSDocuments_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            string sqlException = string.Empty;
            try
            {
                if (gvWSDocuments.FocusedColumn.Name == "gcStageSelection")
                {
                    DataRow dr;
                    int[] RowIndex;
                    RowIndex = ((ColumnView)grdWSReplaceDocuments.FocusedView).GetSelectedRows();
                    // Uses the first selected row, which after a mouse click is usually the
                    // focused one.
                    dr = ((ColumnView)grdWSReplaceDocuments.FocusedView).GetDataRow(RowIndex[0]);
                    // The stage column is editable only on rows ticked for routing, and its
                    // buttons are read-only so the stage comes from the picker, not typing.
                    if (dr["CHK_ROUTE"].ToString() == "1")
                    {
                        gcStageSelection.OptionsColumn.AllowEdit = true;
                        riBtnStageSelection.ReadOnly = true;
                        riBtnStageSelection1.ReadOnly = true;
                    }
                    else
                    {
                        // The ReadOnly flags are left as they were, because editing is blocked at
                        // the column level.
                        gcStageSelection.OptionsColumn.AllowEdit = false;
                    }
                }
            }
            catch (Exception sqlexc)
            {
                //write exception message to error log
                try
                {

                    oTools.ErrorLog(sqlexc.ToString(), sqlexc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Applies the same stage-column rule when focus moves to another row while the stage
        /// column is focused, so unticked rows cannot be edited.
        /// </summary>
        private void gvWSDocuments_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string sqlException = string.Empty;
            DataRow dr;
            try
            {
                if (gvWSDocuments.FocusedColumn.Name == "gcStageSelection")
                {
                    int[] RowIndex;
                    RowIndex = ((ColumnView)grdWSReplaceDocuments.FocusedView).GetSelectedRows();
                    dr = ((ColumnView)grdWSReplaceDocuments.FocusedView).GetDataRow(RowIndex[0]);
                    if (dr["CHK_ROUTE"].ToString() == "1")
                    {
                        riBtnStageSelection.ReadOnly = true;
                        riBtnStageSelection1.ReadOnly = true;
                        // Here the ReadOnly flags are set before AllowEdit, which gives the same
                        // end state as the column handler.
                        gcStageSelection.OptionsColumn.AllowEdit = true;
                    }
                    else
                    {
                        gcStageSelection.OptionsColumn.AllowEdit = false;
                    }
                }
            }
            catch (Exception sqlexc)
            {
                //write exception message to error log
                try
                {
                    oTools.ErrorLog(sqlexc.ToString(), sqlexc.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

        }
        #endregion
        #region replace button
        /// <summary>
        /// Passes the stage button click to SelectStageForWorkSpaceDocToRoute. Any exception is
        /// logged with no message box.
        /// </summary>
        private void riBtnStageSelection_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                SelectStageForWorkSpaceDocToRoute();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
