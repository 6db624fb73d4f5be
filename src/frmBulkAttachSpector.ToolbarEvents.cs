/*
 * Event handlers for the bulk-attach form's toolbar and grid buttons. The rows of oDtSelectedDoc,
 * which are the grid's data, carry the matched file in MATCH_ASSO_FILE (file name only) and
 * ASSO_FILE_PATH (full path). These handlers fill those columns from file dialogs, blank them or
 * drop rows, copy document details found by file name, and pass saving to AddAttachedFiles. After
 * each change to the rows, gcBulkSpector.RefreshDataSource redraws the grid. The form fields
 * iAssoType and iLoadFrom, shared by these handlers, choose the clearing behaviour and the
 * restricted-file-type category. Most failures are shown in a message box and logged through
 * oTools.ErrorLog; some handlers discard exceptions silently.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WorkFlow = Lassalle.Flow;

using WMsg;
using Shared;
using System.IO;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace Document
{
    public partial class frmBulkAttachSpector : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gives every selected row the same file, but only while the "attach single file to all"
        /// menu option is checked; otherwise it shows an information message.
        /// </summary>
        private void tsbtnSelectFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog oBrowseDialog = new OpenFileDialog();

            string DocumentNo = string.Empty;
            try
            {
                if (tsmAttachSingleFileToAll.Checked == true)
                {

                    if (oBrowseDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Keeps the text after the last backslash, so "C:\Docs\A-100.pdf" becomes
                        // "A-100.pdf"; a path with no backslash gives LastIndexOf of -1, and the
                        // whole string is kept.
                        DocumentNo = oBrowseDialog.FileName.ToString().Substring(oBrowseDialog.FileName.ToString().LastIndexOf('\\') + 1);
                        // Every row gets the same short name and full path, whatever file it
                        // matched before.
                        foreach (DataRow r in oDtSelectedDoc.Rows)
                        {
                            r["MATCH_ASSO_FILE"] = oBrowseDialog.FileName.ToString().Substring(oBrowseDialog.FileName.ToString().LastIndexOf('\\') + 1);
                            r["ASSO_FILE_PATH"] = oBrowseDialog.FileName.ToString();
                        }

                    }
                    // Runs even when the dialog is cancelled; the grid is then redrawn with
                    // unchanged data.
                    gcBulkSpector.RefreshDataSource();
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M_3301"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

            catch { }
        }

        private void tsbtnSearctInWrench_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saving is handed entirely to AddAttachedFiles; the fileTypeNotAllowed string is passed
        /// by reference but not read here afterwards.
        /// </summary>
        private void tsbtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string fileTypeNotAllowed = string.Empty;

                this.AddAttachedFiles(ref fileTypeNotAllowed);

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The message is shown first, then logging is attempted; a failure in ErrorLog
                // itself is swallowed so it cannot raise a second error from the handler.
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "tsbtnSave_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Resets the form for a new matching pass by re-enabling the save, matching-option and
        /// select-folder buttons and blanking each row's match result.
        /// </summary>
        private void tsbtnClear_Click(object sender, EventArgs e)
        {

            try
            {
                tsbtnSave.Enabled = true;
                tsbtnMatchingOption.Enabled = true;
                tsbtnSelectFolder.Enabled = true;
                // When iLoadFrom is 0 the rows are removed, so the loop that follows has nothing
                // to visit; with any other iLoadFrom the rows stay and only their matched file,
                // path, status and associated document id are blanked.
                if (iAssoType == 3)
                {
                    if (iLoadFrom == 0)
                        oDtSelectedDoc.Rows.Clear();
                    foreach (DataRow r in oDtSelectedDoc.Rows)
                    {
                        r["MATCH_ASSO_FILE"] = "";
                        r["ASSO_FILE_PATH"] = "";
                        r["STATUS"] = "";
                        r["DOC_ID_ASSO"] = DBNull.Value;
                    }
                }
                else if (iAssoType == 1)
                {
                    if (iLoadFrom == 0)
                        oDtSelectedDoc.Rows.Clear();
                    else
                    {
                        foreach (DataRow r in oDtSelectedDoc.Rows)
                        {
                            r["MATCH_ASSO_FILE"] = "";
                            r["ASSO_FILE_PATH"] = "";
                            r["STATUS"] = "";
                            r["DOC_ID_ASSO"] = DBNull.Value;
                        }
                    }
                }
                else if (iAssoType == 2)
                {
                    if (iLoadFrom == 0)
                        oDtSelectedDoc.Rows.Clear();
                    else
                    {
                        foreach (DataRow r in oDtSelectedDoc.Rows)
                        {
                            r["MATCH_ASSO_FILE"] = "";
                            r["ASSO_FILE_PATH"] = "";
                            r["STATUS"] = "";
                            r["DOC_ID_ASSO"] = DBNull.Value;
                        }
                    }
                }
                else if (iAssoType == 4)
                {
                    if (iLoadFrom == 0)
                        oDtSelectedDoc.Rows.Clear();
                    else
                    {
                        foreach (DataRow r in oDtSelectedDoc.Rows)
                        {
                            r["MATCH_ASSO_FILE"] = "";
                            r["ASSO_FILE_PATH"] = "";
                            r["STATUS"] = "";
                            r["DOC_ID_ASSO"] = DBNull.Value;
                        }
                    }
                }
                else if (iAssoType == 5)
                {
                    if (iLoadFrom == 0)
                        oDtSelectedDoc.Rows.Clear();
                    else
                    {
                        foreach (DataRow r in oDtSelectedDoc.Rows)
                        {
                            r["MATCH_ASSO_FILE"] = "";
                            r["ASSO_FILE_PATH"] = "";
                            r["STATUS"] = "";
                            r["DOC_ID_ASSO"] = DBNull.Value;
                        }
                    }
                }
                // With no rows left, for example after a clear with iLoadFrom 0, there is nothing
                // to save, so the save button just re-enabled is turned off again.
                if (oDtSelectedDoc == null || oDtSelectedDoc.Rows.Count < 1)
                {
                    if (tsbtnSave.Enabled)
                        tsbtnSave.Enabled = false;
                }
            }
            catch { }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user pick an associated file for the selected grid row, checks its extension
        /// against restricted file types, and writes it into the row.
        /// </summary>
        private void repbtnMatchinSpector_ButtonClick_1(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

            try
            {
                // The selected index comes from the focused view but is resolved through
                // gvSpectorFromMenu; with no selection, indexing element 0 throws and the catch
                // below reports it.
                int[] selectedRows = (gcBulkSpector.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                DataRow dr;
                dr = gvSpectorFromMenu.GetDataRow(selectedRows[0]);

                OpenFileDialog openDialog = new OpenFileDialog();

                // Only type 1 sets an explicit all-files filter; other types use the dialog's
                // default filter.
                if (iAssoType == 1)
                {
                    openDialog.Filter = "All files(*.*)|*.*";
                }

                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    int iPreviousDocId = -1;
                    // int.TryParse sets the value to 0 when IDOC_ID is empty or not a number, so
                    // the -1 start value is replaced either way.
                    int.TryParse(dr["IDOC_ID"].ToString(), out iPreviousDocId);

                    string fileTypeNotAllowed = string.Empty;
                    DataSet ds_GetAllowedRestrictedFileTypes = new DataSet();
                    DataRow[] RestrictedFileTypes = null;
                    int _iRetType = -1;
                    NucleusEnumerators.Document.ObjectSubType eObjectSubType;

                    // Maps iAssoType 1 to 7 to the subtype used to look up file-type restrictions;
                    // any other value, including 0, becomes UNDEFINED.
                    switch (iAssoType)
                    {
                        case 1:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.SUPP;
                            break;
                        case 2:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.IFA;
                            break;
                        case 3:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.IFC;
                            break;
                        case 4:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.IFD;
                            break;
                        case 5:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.IFHD;
                            break;
                        case 6:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.IFR;
                            break;
                        case 7:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.IFP;
                            break;
                        default:
                            eObjectSubType = NucleusEnumerators.Document.ObjectSubType.UNDEFINED;
                            break;
                    }


                    _iRetType = oTools.GetRestrictedFileTypes(ref ds_GetAllowedRestrictedFileTypes, iPreviousDocId,
                            (NucleusEnumerators.Document.Objects)Convert.ToInt16(NucleusEnumerators.Document.Objects.DOCUMENTS),
                            eObjectSubType
                            , ref fileTypeNotAllowed);
                    // A -1 result from the lookup ends the handler without changing the row or
                    // refreshing the grid.
                    if (_iRetType == -1)
                    {
                        return;
                    }
                    if (ds_GetAllowedRestrictedFileTypes != null && ds_GetAllowedRestrictedFileTypes.Tables.Count > 0 && ds_GetAllowedRestrictedFileTypes.Tables[0].Rows.Count > 0)
                    {
                        // Path.GetExtension includes the dot, so "report.exe" gives ".exe", and
                        // that is the value compared with FILE_TYPE.
                        string extension = Path.GetExtension(openDialog.FileName.ToString());
                        // Single quotes are doubled because the value sits inside a quoted literal
                        // in a DataTable.Select expression; a quote in the extension would
                        // otherwise end the literal early.
                        RestrictedFileTypes = ds_GetAllowedRestrictedFileTypes.Tables[0].Select("FILE_TYPE ='" + extension.Replace("'", "''") + "'");

                        // Any matching row rejects the file; the message differs only by whether
                        // IS_MODULE_RESTRICTION_EXIST is "1", and in both cases the row is left
                        // unchanged.
                        if (RestrictedFileTypes.Length != 0)
                        {

                            if (RestrictedFileTypes[0]["IS_MODULE_RESTRICTION_EXIST"].ToString() == "1")
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17647"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17649"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }

                    dr["MATCH_ASSO_FILE"] = openDialog.FileName.ToString().Substring(openDialog.FileName.ToString().LastIndexOf('\\') + 1);
                    dr["ASSO_FILE_PATH"] = openDialog.FileName.ToString();
                    // Writing the full path into the open cell editor keeps it from putting back
                    // its old text when it is closed over the updated row.
                    if (gcBulkSpector.MainView.ActiveEditor != null)
                        gcBulkSpector.MainView.ActiveEditor.Text = openDialog.FileName.ToString();
                }


                gcBulkSpector.RefreshDataSource();

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(exp.ToString(), exp.Message, "repbtnMatchinSpector_ButtonClick_1", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Looks up a document whose number matches the selected row's attached file name and
        /// copies that document's details into the row.
        /// </summary>
        private void repMatchSpectorinWrench_ButtonClick_1(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            DataRow dr = null;
            string strFileNameWithoutFileExtn_Client_DocNo = string.Empty;
            string strSearchCriteria = string.Empty;
            string strRetVal = string.Empty;

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            System.Data.DataSet ds_Get_DocumentsFromBulkAttach = new DataSet();
            string strDocumentIDList = string.Empty;
            int iFileExtnStartIndex = -1;
            int iRetVal = -1;
            try
            {
                // The direct cast throws if the focused view is not a GridView, and indexing
                // element 0 throws with no selected row; both cases reach the catch below.
                gridView = (DevExpress.XtraGrid.Views.Grid.GridView)gcBulkSpector.FocusedView;
                dr = gridView.GetDataRow(gridView.GetSelectedRows()[0]);

                strFileNameWithoutFileExtn_Client_DocNo = dr["MATCH_ASSO_FILE"].ToString();
                iFileExtnStartIndex = strFileNameWithoutFileExtn_Client_DocNo.ToString().LastIndexOf('.');
                // Strips only the last extension, so "ABC-001.rev2.pdf" becomes "ABC-001.rev2"; a
                // name whose only dot is at index 0, such as ".pdf", is kept whole because the
                // test needs an index above 0.
                if (iFileExtnStartIndex > 0)
                {
                    strFileNameWithoutFileExtn_Client_DocNo  = strFileNameWithoutFileExtn_Client_DocNo.Substring(0, strFileNameWithoutFileExtn_Client_DocNo.LastIndexOf('.'));
                }

                // The first argument is passed as an empty string and the stripped file name as
                // the second, so the search depends on the file name alone.
                iRetVal = oDocumentTools.Get_DocumentsFromBulkAttach("", strFileNameWithoutFileExtn_Client_DocNo, ref ds_Get_DocumentsFromBulkAttach, ref strRetVal);
                // The row is changed only for a result of 1 with at least one returned row; if
                // several documents match, only the first is used.
                if (iRetVal == 1 && ds_Get_DocumentsFromBulkAttach != null && ds_Get_DocumentsFromBulkAttach.Tables.Count > 0 && ds_Get_DocumentsFromBulkAttach.Tables[0].Rows.Count > 0)
                {
                    dr["ORIGINAL_F_NAME"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    dr["DOC_NO"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["DOC_NO"].ToString();
                    // Two column names differ between the result and the grid: DOC_DESCRIPTION
                    // goes to DOC_DESC and INT_REV_NO goes to REVISION_NO.
                    dr["DOC_DESC"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                    dr["CLIENT_DOC_NO"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();
                    dr["IDOC_ID"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["IDOC_ID"].ToString();
                    dr["REVISION_NO"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                    dr["VERSION_NO"] = ds_Get_DocumentsFromBulkAttach.Tables[0].Rows[0]["VERSION_NO"].ToString();

                    gcBulkSpector.RefreshDataSource();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(exp.ToString(), exp.Message, "repMatchSpectorinWrench_ButtonClick_1", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Any switch to the maximized state is reversed at once, so the form can be resized but
        /// never stays maximized.
        /// </summary>
        private void frmBulkAttachSpector_Resize(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Maximized)
                    this.WindowState = FormWindowState.Normal;
            }
            catch { }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            this.oTools.ShowHelp_Event();
        }

        private void gcBulkSpector_Click(object sender, EventArgs e)
        {

        }

        private void tsbtnMatchingOption_Click(object sender, EventArgs e)
        {

        }

        private void tsmAdvancedOptions_Click(object sender, EventArgs e)
        {

        }
    }
}
