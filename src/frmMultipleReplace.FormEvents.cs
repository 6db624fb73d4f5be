/*
 * Event handlers for a multiple-replace form keep the DevExpress grids and the shared DataSet oDS
 * in step. They enable or disable the OK button and the Delete menu item from the rows whose
 * SELECT_REPLACE value is 1, remove checked rows after the user confirms, and clear
 * REPLACE_FILE_NAME when an as-folder check changes. They also open the auto-link matching dialog
 * around the oDtAutoLinkDetails table. A grid's editor is posted before the DataSet is read, so
 * the user's last edit is in the row first. The StartUpdate, CompletedUpdate and ShowProgress
 * helpers move UI changes onto the UI thread through Invoke.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
namespace Document
{
	public partial class frmMultipleReplace : System.Windows.Forms.Form
	{
        private void richkSelect1_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // PostEditor commits the value still held in the grid's active editor to its bound
                // row. Without it, the Select below would see the checkbox as it was before the
                // user's click.
                gvWSDocuments.PostEditor();
                // AcceptChanges commits pending edits in every table of oDS, so afterwards the
                // rows carry no changed state.
                oDS.AcceptChanges();
                if (this.oDS != null && this.oDS.Tables.Count > 0 && this.oDS.Tables[0].Rows.Count > 0)
                {
                    // One row in table 0 with SELECT_REPLACE equal to 1 is enough to enable OK.
                    // When table 0 has no rows, the outer if is skipped and btnOK keeps whatever
                    // state it already had.
                    if (this.oDS.Tables[0].Select("SELECT_REPLACE = 1").Length > 0)
                    {
                        btnOK.Enabled = true;
                    }
                    else
                    {
                        btnOK.Enabled = false;
                    }
                }
            }
            catch (Exception oException)
            {
                try
                {
                    // The log call sits in its own try so that a failure while logging cannot
                    // escape the event handler; the same pattern repeats in the handlers below.
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }

        private void tsBtnAutoLink_Click(object sender, System.EventArgs e)
        {
        }
        private void tsmDelete_Click(object sender, System.EventArgs e)
        {
            int iCnt = 0;
            int[] iaSelRowHandle = null;
            DataRow[] odrSelected = null;
            string sMessage = string.Empty;
            int iRowCount = -1;
            string searchCondition = string.Empty;
            try
            {
                // Table 1 is used when miObjectType is BulkReplace.FileType, and table 0
                // otherwise. The same index drives both the selection and the removal below, so
                // the rows are counted and deleted in one table.
                int iTableIndex = 0;
                if (this.miObjectType == Shared.Enumerators.BulkReplace.FileType)
                    iTableIndex = 1;
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[iTableIndex].Rows.Count > 0)
                {
                    // Without a SELECT_REPLACE column there is nothing to filter on, so the
                    // handler returns without any prompt.
                    if (!this.oDS.Tables[iTableIndex].Columns.Contains("SELECT_REPLACE")) return;
                    odrSelected = oDS.Tables[iTableIndex].Select("SELECT_REPLACE=1");

                }
                // The prompt depends on the count. With 3 checked rows it reads "Do you want to
                // delete 3 items(s)? ", and with one row it asks the shorter question. With none,
                // or when the table was empty so that odrSelected stayed null, a warning is shown
                // and the method returns.
                if (odrSelected != null && odrSelected.Length > 1)
                    sMessage = "Do you want to delete " + odrSelected.Length + " items(s)? ";
                else if (odrSelected != null && odrSelected.Length == 1)
                    sMessage = "Do you want to delete?";
                else if (odrSelected == null || odrSelected.Length == 0)
                {
                    // The warning text is looked up by key through WMsg.MsgManager, and the
                    // application name is used as the caption.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2851"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    iaSelRowHandle = gvReplaceRelDocs.GetSelectedRows();
                    if (odrSelected.Length > 0)
                    {
                        foreach (DataRow odrRow in odrSelected)
                        {
                            // Each checked row is found again by its IDOC_ID, and the first match
                            // is removed. The value goes unquoted into the filter (for example
                            // IDOC_ID=42), so it is compared as a number. Rows.Remove takes the
                            // row out of the table at once instead of marking it Deleted.
                            DataRow[] odrDataRow = oDS.Tables[iTableIndex].Select("IDOC_ID=" + odrRow["IDOC_ID"]);
                            if(odrDataRow.Length>0)
                                oDS.Tables[iTableIndex].Rows.Remove(odrDataRow[0]);
                        }
                       
                    }
                    // This commit runs only after a Yes answer, and it leaves the table with no
                    // pending changes once the removals are done.
                    oDS.AcceptChanges();
                }
            }
            catch (Exception oExec)
            {
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            { }
        }

        /// <summary>
        /// When the context menu opens, Delete is enabled only if table 0 holds rows. The first
        /// condition also covers a null oDS, so the menu is disabled in that case. Any exception is
        /// swallowed, and the menu opens unchanged because e.Cancel is never set.
        /// </summary>
        private void conMnuDeleteEntry_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if ((!(oDS != null && oDS.Tables.Count > 0)) || (!(oDS.Tables[0].Rows.Count > 0)))
                    tsmDelete.Enabled = false;
                else if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    tsmDelete.Enabled = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Closing is handed to Shared.UIOperations.Close together with the form's title and the
        /// form itself.
        /// </summary>
        private void frmMultipleReplace_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            Shared.UIOperations.Close(this.Text, this);
        }
        /// <summary>
        /// The table is rebuilt when it is null, has no columns, or has no rows, so any existing
        /// rows are kept as they are. The table is then passed by ref to the matching-option
        /// dialog, which can fill it or assign a different table to the field. After the modal
        /// dialog closes, its advanced flag is copied into isAdvancedOption. Submittal registration
        /// follows only when the table has rows and iFromSubmittal is 1.
        /// </summary>
        private void tsBtnMatchingOption_Click(object sender, System.EventArgs e)
        {
            try
            {
                if ((!(oDtAutoLinkDetails != null && oDtAutoLinkDetails.Columns.Count > 0)) || (!(oDtAutoLinkDetails.Rows.Count > 0)))
                {
                    // A fresh table has no columns, so every Contains check below finds its column
                    // missing. The result is a table of seven columns: five strings, plus POSITION
                    // and OPTION as int.
                    oDtAutoLinkDetails = new DataTable();
                    if (!oDtAutoLinkDetails.Columns.Contains("OBJECT")) oDtAutoLinkDetails.Columns.Add("OBJECT", Type.GetType("System.String"));
                    if (!oDtAutoLinkDetails.Columns.Contains("PROPERTY")) oDtAutoLinkDetails.Columns.Add("PROPERTY", Type.GetType("System.String"));
                    if (!oDtAutoLinkDetails.Columns.Contains("INSERT")) oDtAutoLinkDetails.Columns.Add("INSERT", Type.GetType("System.String"));
                    if (!oDtAutoLinkDetails.Columns.Contains("CHAR_STRING")) oDtAutoLinkDetails.Columns.Add("CHAR_STRING", Type.GetType("System.String"));
                    if (!oDtAutoLinkDetails.Columns.Contains("CONDITION")) oDtAutoLinkDetails.Columns.Add("CONDITION", Type.GetType("System.String"));
                    if (!oDtAutoLinkDetails.Columns.Contains("POSITION")) oDtAutoLinkDetails.Columns.Add("POSITION", typeof(int));
                    if (!oDtAutoLinkDetails.Columns.Contains("OPTION")) oDtAutoLinkDetails.Columns.Add("OPTION", typeof(int));
                }
                // ShowDialog blocks until the dialog closes, so the reads of bIsAdvanced and
                // oDtAutoLinkDetails below see the values the dialog left behind.
                frmAutolinkFiles oForm = new frmAutolinkFiles(ref oTools, ref oDtAutoLinkDetails);
                oForm.ShowDialog();
                this.isAdvancedOption = oForm.bIsAdvanced;
                if (this.oDtAutoLinkDetails != null && this.oDtAutoLinkDetails.Rows.Count > 0)
                {
                    if (iFromSubmittal == 1)
                    {
                        // RegisterSubmittal receives oDsSubmittalDetails only on the submittal
                        // path, and only once matching rows exist.
                        RegisterSubmittal(this.oDsSubmittalDetails);
                    }
                }
            }
            catch (Exception oExec)
            {
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
           
        /// <summary>
        /// The first selected row of the focused view in grdMulTilpReplace has its
        /// REPLACE_FILE_NAME cleared. If nothing is selected, indexing the empty handle array
        /// throws, and the exception is logged. Unlike the two similar handlers below, this one
        /// does not call AcceptChanges, so the cleared value stays a pending change.
        /// </summary>
        private void rpiAddAsFolder_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int[] iSelectedRow = (grdMulTilpReplace.FocusedView as ColumnView).GetSelectedRows();
                // GetDataRow returns null for a handle with no data row behind it, such as a group
                // row; the null check then ends the handler quietly.
                DataRow odrUpdateMulReplace = (grdMulTilpReplace.FocusedView as ColumnView).GetDataRow(iSelectedRow[0]);
                if (odrUpdateMulReplace == null) return;
                odrUpdateMulReplace["REPLACE_FILE_NAME"] = string.Empty;
                // RefreshDataSource makes the grid show the cleared value before the editors of
                // the two views are posted.
                grdMulTilpReplace.RefreshDataSource();
                gridView1.PostEditor();
                gridView2.PostEditor();
            
            }
            catch (Exception oExec)
            {
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }

        private void txtChkInCmnts_TextChanged(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// This is the same clearing of REPLACE_FILE_NAME, applied to the first selected row of
        /// grdWSReplaceDocuments. It ends with AcceptChanges, which commits the change across oDS.
        /// </summary>
        private void rpiAsFolder_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int[] iSelectedRow = (grdWSReplaceDocuments.FocusedView as ColumnView).GetSelectedRows();
                DataRow odrUpdateWs = (grdWSReplaceDocuments.FocusedView as ColumnView).GetDataRow(iSelectedRow[0]);
                if (odrUpdateWs == null) return;
                odrUpdateWs["REPLACE_FILE_NAME"] = string.Empty;
                grdWSReplaceDocuments.RefreshDataSource();
                gvWSDocuments.PostEditor();
                gridView5.PostEditor();
                oDS.AcceptChanges();
            }
            catch (Exception oExec)
            {
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        private void ribtnSelectFile1_Click(object sender, System.EventArgs e)
        {
        }
        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
            oTools.ShowHelp_Event();
        }
        /// <summary>
        /// The revision combo values are reloaded only when the focused column is
        /// gcUser_Revision_Number. The same check runs on focused-column and selection changes, so
        /// the combo is refreshed however the user reaches that cell. If no column is focused,
        /// reading its Name throws, and the error is shown and then logged.
        /// </summary>
        private void gridView2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string strEdit = string.Empty;
            int iHandle = -1;
            try
            {
                if (gridView2.FocusedColumn.Name == "gcUser_Revision_Number")
                {
                    ShowComboValue_TSK_WRKSPC();
                }
            }
            catch (Exception oExec)
            {
                // A warning box appears only for a non-empty message, and logging follows in every
                // case.
                if(oExec.Message!= string.Empty)
                MessageBox.Show(oExec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, "gvReplaceRelDocs_FocusedRowChanged", this.Name, "Document");
                }
                catch
                { }
            }
        }
        private void rpiUserRevNo_EditValueChanged(object sender, System.EventArgs e)
        {
        }
        private void rpiRevisionNo_EditValueChanged(object sender, System.EventArgs e)
        {
        }
        private void gvWSDocuments_LostFocus(object sender, System.EventArgs e)
        {
        }
        private void ricboUserRevNo1_Leave(object sender, System.EventArgs e)
        {
        }
        private void gvWSDocuments_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
        }
        /// <summary>
        /// Any maximize is undone straight away by setting the window back to Normal, so the form
        /// stays at its normal size.
        /// </summary>
        private void frmMultipleReplace_Resize(object sender, System.EventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Maximized)
                    WindowState = FormWindowState.Normal;
            }
            catch
            { }
        }
        /// <summary>
        /// REPLACE_FILE_NAME is cleared on the first selected row of grdReplaceRelDocuments. The
        /// editor of gvReplaceRelDocs is posted, and then the change is committed with
        /// AcceptChanges.
        /// </summary>
        private void rpiAsAddFolder_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int[] iSelectedRow = (grdReplaceRelDocuments.FocusedView as ColumnView).GetSelectedRows();
                DataRow odrUpdateWs = (grdReplaceRelDocuments.FocusedView as ColumnView).GetDataRow(iSelectedRow[0]);
                if (odrUpdateWs == null) return;
                odrUpdateWs["REPLACE_FILE_NAME"] = string.Empty;
                grdReplaceRelDocuments.RefreshDataSource();
                gvReplaceRelDocs.PostEditor();
                oDS.AcceptChanges();
            }
            catch (Exception oExec)
            {
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        private void grdMulTilpReplace_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stage selection is delegated to SelectStageForWorkSpaceDocToRoute, and any exception it
        /// raises is logged here.
        /// </summary>
        private void riBtnStageSelection1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                SelectStageForWorkSpaceDocToRoute();
            }
            catch (Exception oExec)
            {
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            { }
        }
        private void grdWSReplaceDocuments_Click(object sender, EventArgs e)
        {
        
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// This is the counterpart of the gridView2 handlers, for gridView5: it checks
        /// gcUserRevision_Number and calls ShowComboValue_WRKSPC instead.
        /// </summary>
        private void gridView5_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            string strEdit = string.Empty;
            int iHandle = -1;
            try
            {
                if (gridView5.FocusedColumn.Name == "gcUserRevision_Number")
                {
                        ShowComboValue_WRKSPC();
                }
               
            }
            catch (Exception oExec)
            {
                if (oExec.Message != string.Empty)
                    MessageBox.Show(oExec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, "gridView5_SelectionChanged", this.Name, "Document");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// On a focused-column change the error is only shown to the user; unlike the other
        /// gridView5 handlers, it is not logged.
        /// </summary>
        private void gridView5_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            string strEdit = string.Empty;
            int iHandle = -1;
            try
            {
                if (gridView5.FocusedColumn.Name == "gcUserRevision_Number")
                {
                    ShowComboValue_WRKSPC();
                }
            }
            catch (Exception oExec)
            {
                if (oExec.Message != string.Empty)
                    MessageBox.Show(oExec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// A row change re-runs the same column check, so moving to another row while the revision
        /// column is focused reloads its combo values.
        /// </summary>
        private void gridView5_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            string strEdit = string.Empty;
            int iHandle = -1;
            try
            {
                if (gridView5.FocusedColumn.Name == "gcUserRevision_Number")
                {
                    ShowComboValue_WRKSPC();
                }
            }
            catch (Exception oExec)
            {
                if (oExec.Message != string.Empty)
                    MessageBox.Show(oExec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, "gridView5_FocusedRowChanged", this.Name, "Document");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// This handler, like gridView5_FocusedColumnChanged, shows an error without logging it.
        /// </summary>
        private void gridView2_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            string strEdit = string.Empty;
            int iHandle = -1;
            try
            {
                if (gridView2.FocusedColumn.Name == "gcUser_Revision_Number")
                {
                    ShowComboValue_TSK_WRKSPC();
                }
            }
            catch (Exception oExec)
            {
                if (oExec.Message != string.Empty)
                    MessageBox.Show(oExec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               
            }
        }

        /// <summary>
        /// A selection change in gridView2 repeats the revision-column check, and failures are both
        /// shown and logged.
        /// </summary>
        private void gridView2_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            string strEdit = string.Empty;
            int iHandle = -1;
            try
            {
                if (gridView2.FocusedColumn.Name == "gcUser_Revision_Number")
                {
                    ShowComboValue_TSK_WRKSPC();
                }
            }
            catch (Exception oExec)
            {
                if (oExec.Message != string.Empty)
                    MessageBox.Show(oExec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oExec.ToString(), oExec.Message, "gvReplaceRelDocs_SelectionChanged", this.Name, "Document");
                }
                catch
                { }
            }
        }

        private void rpiUserRevNo_Leave(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// The method can be called off the UI thread. In that case it re-invokes itself on btnOK's
        /// thread through Invoke, which waits for the call to finish. It disables the inputs while
        /// an update runs and hides the status label. Exceptions are swallowed, so a failure leaves
        /// the controls as they were.
        /// </summary>
        private void StartUpdate()
        {
            try
            {
                if (this.btnOK.InvokeRequired)
                    this.btnOK.Invoke(new StartUpdateDelegate(StartUpdate));
                else
                {
                    this.btnOK.Enabled = false;
                    this.grdWSReplaceDocuments.Enabled = false;
                    this.toolStrip1.Enabled = false;
                    this.txtChkInCmnts.Enabled = false;
                    this.btnASFiles.Enabled = false;
                    this.lblStatus.Visible = false;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// This reverses StartUpdate for the same five controls, marshalled the same way.
        /// StartUpdateDelegate fits here because both methods take no arguments. lblStatus is not
        /// hidden again, so the last progress text stays on screen.
        /// </summary>
        private void CompletedUpdate()
        {
            try
            {
                if (this.btnOK.InvokeRequired)
                    this.btnOK.Invoke(new StartUpdateDelegate(CompletedUpdate));
                else
                {
                    this.btnOK.Enabled = true;
                    this.grdWSReplaceDocuments.Enabled = true;
                    this.toolStrip1.Enabled = true;
                    this.txtChkInCmnts.Enabled = true;
                    this.btnASFiles.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The message is passed through Invoke as a one-element object array. Refresh repaints the
        /// label at once, so the text shows even while the UI thread is busy with other work.
        /// </summary>
        private void ShowProgress(string sProgressMessage)
        {
            try
            {
                if (this.lblStatus.InvokeRequired)
                    this.lblStatus.Invoke(new ShowProgressDelegate(ShowProgress), new object[] { sProgressMessage });
                else
                {
                    this.lblStatus.Visible = true;
                    this.lblStatus.Text = sProgressMessage;
                    this.lblStatus.Refresh();
                }
            }
            catch (Exception)
            {
            }
        }
			#region Windows Form Designer generated code

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is released only on an explicit Dispose call, not on the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				
			}
			// The base Form cleanup runs on both paths.
			base.Dispose( disposing );

        }
        #endregion
    }
}
