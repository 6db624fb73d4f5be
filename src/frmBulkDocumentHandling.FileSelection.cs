/*
 * Lets the user pick a file for a row of the bulk document grids, then checks it and writes the
 * result into the form's shared DataSet oDsGrid. For the document grid, the chosen file's
 * extension is looked up in the restricted types for the focused row's genealogy id, and its size
 * is checked against the allowed limit. The file is then uploaded, and the returned URL and paths
 * are stored in the focused row. The task grid handler only stores the chosen path and name,
 * through a one-row copy that is merged back. The relation handler copies task details from the
 * first table of oDsGrid into the matching SRLNO row of the second table, and
 * ValidateUserRevisionNo turns each document's user revision number into an internal revision id
 * using the cached oDsRevisionSeriesMapping.
 */
using System;
using System.Windows.Forms;
using Shared;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using WMsg;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        /// <summary>
        /// Called when the windows's buttonclick event is rasied
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void richFileSelection_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Any exception here is logged and answered with message M_4317, including one
            // rethrown from the inner block around the upload.
            try
            {
                #region Browser logic ...

                // The ten-slot array is replaced by the result of GetSelectedRows before it is
                // ever read.
                int[] l_iSelectedRowsArray = new int[10];
                int i_DocGenotype = -1;
                DataTable l_dtTable = new DataTable();
                // Nothing happens, and no message is shown, unless at least one row of the
                // document grid is selected.
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    // An empty or non-numeric genealogy cell leaves the id at -1, and that value
                    // is passed as is to the restricted-type lookup.
                    Int32.TryParse(gvDocuments.GetFocusedRowCellValue("DOCUMENT_GENEALOGYID").ToString(), out i_DocGenotype);
                    ofADSimple.RestoreDirectory = true;
                    ofADSimple.CheckFileExists = true;
                    ofADSimple.CheckPathExists = true;
                    // With single selection, FileNames holds one entry, so each loop over it below
                    // runs once, for the chosen file.
                    ofADSimple.Multiselect = false;
                    // Any dialog result other than Cancel, such as OK, goes on to validation and
                    // upload.
                    if (ofADSimple.ShowDialog() != DialogResult.Cancel)
                    {
                        // Errors in validation or upload are rethrown unchanged, so the outer
                        // handler logs them and shows its generic message.
                        try
                        {
                            Int32 l_iReturnCode = -1;
                            DataRow l_dRow = null;
                            DataRow[] l_dRestrictedFileTypes = null;
                            string l_sMessage =string.Empty;
                            // Builds a local table with one row per chosen file, holding the full
                            // path and the upper-cased extension; ERROR and ERROR_INDEX are
                            // created here but never filled in this method.
                            DataSet l_dsFileTypes = new DataSet();
                            l_dsFileTypes.Tables.Add("FILE_TYPES");
                            l_dsFileTypes.Tables[0].Columns.Add(new DataColumn("PATH", typeof(string)));
                            l_dsFileTypes.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(string)));
                            l_dsFileTypes.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(string)));
                            l_dsFileTypes.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(int)));
                            l_dsFileTypes.AcceptChanges();
                            for (int l_iIndex = 0; l_iIndex < ofADSimple.FileNames.Length; l_iIndex++)
                            {
                                l_dRow = null;
                                l_dRow = l_dsFileTypes.Tables["FILE_TYPES"].NewRow();
                                l_dRow["PATH"] = ofADSimple.FileNames[l_iIndex];
                                // The extension is taken from the last dot and upper-cased, so
                                // "Plan.v2.pdf" gives ".PDF". This lets the restricted-type lookup
                                // below match regardless of case. A name with no dot makes
                                // Substring throw, and the catch further down passes it on to be
                                // logged and reported, so nothing is uploaded.
                                l_dRow["FILE_TYPE"] = ofADSimple.FileNames[l_iIndex].Substring(ofADSimple.FileNames[l_iIndex].LastIndexOf('.')).ToUpper();
                                l_dsFileTypes.Tables["FILE_TYPES"].Rows.Add(l_dRow);
                                l_dsFileTypes.Tables["FILE_TYPES"].AcceptChanges();
                            }
                            DataSet l_ldsRestrictedFileTypes = new DataSet();
                            // Fetches the restricted file types for this genealogy id, for the
                            // FileType object and the document file-type subtype; l_sMessage
                            // receives any text the call returns.
                            l_iReturnCode = oTools.GetRestrictedFileTypes(ref l_ldsRestrictedFileTypes, i_DocGenotype, Shared.NucleusEnumerators.Document.Objects.FileType, Shared.NucleusEnumerators.Document.ObjectSubType.FileType_Document, ref l_sMessage);
                            // A return code of -1 ends the handler silently: l_sMessage is not
                            // shown and nothing is uploaded.
                            if (l_iReturnCode == -1)
                                return;
                            // When the restriction set is null or has no rows, every extension is
                            // allowed and the checks below are skipped.
                            if (l_ldsRestrictedFileTypes != null && l_ldsRestrictedFileTypes.Tables.Count > 0 && l_ldsRestrictedFileTypes.Tables[0].Rows.Count > 0)
                            {
                                // Message M_17647: Checking the restrictions based on the module, document type, document classification.                                
                                // Message M_17649: Checking the restrictions based on the document type & document classification.  
                                for (Int32 l_iIndex = 0; l_iIndex < l_dsFileTypes.Tables[0].Rows.Count; l_iIndex++)
                                {
                                    l_dRestrictedFileTypes = null;
                                    // Each extension is quoted into a Select filter; ".PDF", for
                                    // example, gives FILE_TYPE ='.PDF'. Any matching row means the
                                    // type is restricted for this document.
                                    l_dRestrictedFileTypes = l_ldsRestrictedFileTypes.Tables[0].Select("FILE_TYPE ='" + l_dsFileTypes.Tables[0].Rows[l_iIndex]["FILE_TYPE"].ToString() + "'");
                                    if (l_dRestrictedFileTypes.Length > 0)
                                    {
                                        // Only the first matching restriction row decides which
                                        // warning is shown, and either warning ends the handler at
                                        // the first restricted file.
                                        if (l_dRestrictedFileTypes[0]["IS_MODULE_RESTRICTION_EXIST"].ToString() == "1")
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_17647"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return;
                                        }
                                        MessageBox.Show(MsgManager.GetMessage("M_17649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                }
                            }

                            string l_slMessage = string.Empty;
                            long l_lFileSizeInBytes = -1;
                            for (Int32 l_iCount = 0; l_iCount < ofADSimple.FileNames.Length; l_iCount++)
                            {
                                l_slMessage = string.Empty;
                                // FileInfo reads the size from disk now; if the file has vanished
                                // since the dialog closed, the exception reaches the outer
                                // handler.
                                l_lFileSizeInBytes = (new FileInfo(ofADSimple.FileNames[l_iCount])).Length;
                                // Only a return of 1 accepts the size. Any other value shows the
                                // text the check filled in and stops before the grid or the upload
                                // is touched.
                                if (oTools.CheckFileSizeExceedsAllowedSize(l_lFileSizeInBytes, false, ref l_slMessage) != 1)
                                {
                                    MessageBox.Show(l_slMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }

                            // The grid's path and name cells are set before the upload, so they
                            // keep the new file even if the upload below fails.
                            gvDocuments.SetFocusedRowCellValue((GridColumn)gcFilepath, ofADSimple.FileName);
                            var filename = ofADSimple.FileName;
                            FileInfo fi1 = new FileInfo(filename.ToString());
                            // FileInfo.Name drops the directory, so "C:\Docs\Plan.pdf" is shown as
                            // "Plan.pdf".
                            gvDocuments.SetFocusedRowCellValue((GridColumn)gcfilename, fi1.Name.ToString());
                            //Upload the file
                            Nucleus_GateWay.cFileManager oFMgr = new Nucleus_GateWay.cFileManager(ref oTools);
                            string l_sFileURL = string.Empty, l_sError = string.Empty;
                            Int32 l_iLanID = -1, l_iUploadStatus = -1;
                            // The upload counts as successful only when it returns 1; l_sFileURL,
                            // l_iLanID and l_sError are filled by reference, while the status
                            // value -1 is passed in by value.
                            if (oFMgr.UploadFile(ofADSimple.FileName, ref l_sFileURL,
                                                ref l_iLanID, ref l_sError, l_iUploadStatus, null) == 1)
                            {
                                // The focused data row receives the server URL, the bare file name
                                // and the full local path, and IS_ENCRYPTED is set to 0 for the
                                // new upload.
                                DataRow l_drRow = gvDocuments.GetFocusedDataRow();
                                if (l_drRow != null)
                                {
                                    l_drRow["FILE_URL"] = l_sFileURL;
                                    l_drRow["FILE_NAME"] = System.IO.Path.GetFileName(ofADSimple.FileName);
                                    l_drRow["SOURCE_FILE_LOCATION"] = ofADSimple.FileName;
                                    l_drRow["IS_ENCRYPTED"] = 0;
                                }
                            }
                            else
                            {
                                // When the upload reports no error text of its own, the generic
                                // message M_4317 is shown instead.
                                MessageBox.Show(string.IsNullOrEmpty(l_sError) ? MsgManager.GetMessage("M_4317") : l_sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        catch
                        {
                            throw;
                        }

                        // Commits the cell values written above, so they are no longer held as
                        // pending changes in oDsGrid.
                        oDsGrid.AcceptChanges();
                        // Reads the row handles selected in the focused view; only the first one
                        // is used below.
                        l_iSelectedRowsArray = (((grdDocuments.FocusedView) as ColumnView).GetSelectedRows());
                        if (l_iSelectedRowsArray == null)
                            return;
                        if (l_iSelectedRowsArray.Length > 0)
                        {
                            // bBulkAttachDocsToMultyTasks chooses between the two modes: marking
                            // the row only, or also writing its path and document number.
                            if (!bBulkAttachDocsToMultyTasks)
                            {
                                /*Create a new datatable from the dataview ; we can't self merge the datasets, So creating a new dataset
                                 * and merging the same.*/
                                l_dtTable = (((grdDocuments.FocusedView.DataSource) as DataView).ToTable());
                                // ToTable gives a detached copy of the view; clearing it and
                                // importing the first selected row leaves a one-row table. Only
                                // the IS_ADD_PHY_DOC flag on the focused row reaches oDsGrid in
                                // this branch.
                                l_dtTable.Rows.Clear();
                                l_dtTable.ImportRow((grdDocuments.FocusedView as GridView).GetDataRow(l_iSelectedRowsArray[0]));
                                if (l_dtTable.Rows.Count > 0)
                                {
                                    if (l_dtTable.Columns.Contains("LINK_FILE_NAME"))
                                    {
                                        l_dtTable.Rows[0]["LINK_FILE_NAME"] = "";
                                    }
                                    DataRow l_drRow = gvDocuments.GetFocusedDataRow();
                                    if (l_drRow != null)
                                    {
                                        // Flags the focused row with IS_ADD_PHY_DOC = 1 now that a
                                        // physical file is attached.
                                        l_drRow["IS_ADD_PHY_DOC"] = 1;
                                    }
                                }
                                l_dtTable.AcceptChanges();
                            }
                            else if (bBulkAttachDocsToMultyTasks)
                            {
                                // In multi-task mode, the focused row gets the absolute path and a
                                // document number taken from the file name without its extension;
                                // "C:\Docs\Plan.v2.pdf" gives "Plan.v2".
                                DataRow l_drRow = gvDocuments.GetFocusedDataRow();
                                if (l_drRow != null)
                                {
                                    l_drRow["FILE_PATH"] = Path.GetFullPath(ofADSimple.FileName);
                                    l_drRow["DOCUMENT_NO"] = Path.GetFileNameWithoutExtension(ofADSimple.FileName);
                                    l_drRow["IS_ADD_PHY_DOC"] = 1;
                                }
                              
                                // The open cell editor is also given the full path, so the visible
                                // editor text matches the row value just written.
                                GridView l_view = (GridView)grdDocuments.FocusedView;
                                if (l_view != null)
                                    l_view.ActiveEditor.Text = Path.GetFullPath(ofADSimple.FileName);
                            }

                            // Commits the flag, path and number edits made in either mode.
                            oDsGrid.AcceptChanges();
                        }
                    }
                }

                #endregion

                #region Post-logic ...

                #endregion
            }
            catch (Exception e1)
            {
                // Logging has its own try block so that a logging failure still lets the user see
                // the generic message.
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, " ", this.Name, " Document");
                }
                catch { };
                MessageBox.Show(MsgManager.GetMessage("M_4317"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Called when the windows's ButtonClick  event raised
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ritaskfilepath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The initial array size has no effect, because GetSelectedRows replaces the array
            // before it is read.
            int[] l_iSelectedRowsArray = new int[10];

            DataTable l_dtTable = new DataTable();
            try
            {
                #region Browser logic ...

                // Commits pending grid edits first, so the copy taken below starts from committed
                // values.
                oDsGrid.AcceptChanges();
                // Uses the selection of the task grid's focused view; with nothing selected the
                // method ends quietly.
                l_iSelectedRowsArray = (((grdTask.FocusedView) as ColumnView).GetSelectedRows());
                if (l_iSelectedRowsArray == null)
                    return;
                if (l_iSelectedRowsArray.Length > 0)
                {
                    /*Create a new datatable from the dataview ; we can't self merge the datasets, So creating a new dataset
                     * and merging the same.*/

                    l_dtTable = (((grdTask.FocusedView.DataSource) as DataView).ToTable());
                    // Empties the detached copy of the view and imports only the first selected
                    // row, which is the row whose path is edited.
                    l_dtTable.Rows.Clear();
                    l_dtTable.ImportRow((grdTask.FocusedView as GridView).GetDataRow(l_iSelectedRowsArray[0]));
                    if (l_dtTable.Rows.Count > 0)
                    {
                        // Errors from the dialog, the row update or the merge are swallowed here,
                        // so they never reach the outer log.
                        try
                        {
                            ofADSimple.RestoreDirectory = true;
                            ofADSimple.CheckFileExists = true;
                            ofADSimple.CheckPathExists = true;
                            ofADSimple.Multiselect = false;
                            // If the dialog is cancelled, the unchanged copy is still committed
                            // and merged back below.
                            if (ofADSimple.ShowDialog() != DialogResult.Cancel)
                            {
                                // Path and name are written to the copy, not to oDsGrid directly;
                                // the merge below carries them over.
                                l_dtTable.Rows[0]["FILE_PATH"] = ofADSimple.FileName;
                                var filename = ofADSimple.FileName;
                                FileInfo fi1 = new FileInfo(filename.ToString());
                                l_dtTable.Rows[0]["FILE_NAME"] = fi1.Name.ToString();
                                if (l_dtTable.Columns.Contains("LINK_FILE_NAME"))
                                {
                                    // Clears LINK_FILE_NAME, where that column exists, once a new
                                    // file is chosen.
                                    l_dtTable.Rows[0]["LINK_FILE_NAME"] = "";
                                }
                            }
                            l_dtTable.AcceptChanges();
                            // Merge finds the target table in oDsGrid by the copy's table name and
                            // applies the row there; whether an existing row is updated or a new
                            // one added depends on that table's primary key.
                            oDsGrid.Merge(l_dtTable);
                            oDsGrid.AcceptChanges();
                        }
                        catch{}
                    }
                }

                #endregion

                #region Post-logic ...

                #endregion
            }
            catch (Exception e1)
            {
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, " ", this.Name, " Document");
                }
                catch { };
                MessageBox.Show(MsgManager.GetMessage("M_4317"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Called when the windows's SelectedValueChanged  event rasied
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void riTcmbRelation_SelectedValueChanged(object sender, EventArgs e)
        {
            // l_dr receives rows of the first table of oDsGrid (the task source), and l_drTaskRef
            // receives rows of the second table (the relation rows being filled).
            DataRow[] l_dr = null;
            DataTable l_dtTable = new DataTable();
            int[] l_iSelectedRowsArray = new int[100];
            DataRow[] l_drTaskRef = null;
            try
            {
                // PostEditor pushes the combo box's new relation value into the data row before it
                // is read below.
                gvTaskrelDocuments.PostEditor();
                #region Browser logic ...
                // Builds a one-row detached copy of the task grid's focused row; it is read only,
                // and all writes go to live rows of oDsGrid.
                l_dtTable = (((grdTask.FocusedView.DataSource) as DataView).ToTable());
                l_dtTable.Rows.Clear();
                l_dtTable.ImportRow((grdTask.FocusedView as GridView).GetDataRow((grdTask.FocusedView as GridView).FocusedRowHandle));

                // With no focused data row, the copy is empty and the handler stops.
                if (l_dtTable == null || l_dtTable.Rows.Count == 0)
                    return;
                /*Create a new datatable from the dataview ; we can't self merge the datasets, So creating a new dataset
                 * and merging the same.*/
                if (l_dtTable.Rows.Count > 0)
                {
                    // For "Refer", only the genealogy string and key are copied from the task, and
                    // the method returns without touching the other fields.
                    if (l_dtTable.Rows[0]["RELATION"].ToString() == "Refer")
                    {
                        // Finds the task source row by TASK_ID; an empty or non-numeric TASK_ID
                        // makes Convert.ToInt32 throw, and the error is only logged.
                        l_dr = oDsGrid.Tables[0].Select("TASK_ID=" + Convert.ToInt32(l_dtTable.Rows[0]["TASK_ID"].ToString()).ToString());
                        if (l_dr != null)
                        {
                            if (l_dr.Length > 0)
                            {
                                // The target is the second-table row with the same SRLNO. Select
                                // returns live rows, so assignments change oDsGrid directly.
                                l_drTaskRef = oDsGrid.Tables[1].Select("SRLNO=" + Convert.ToInt32(l_dtTable.Rows[0]["SRLNO"].ToString()).ToString());

                                if (l_drTaskRef != null)
                                {
                                    if (l_drTaskRef.Length > 0)
                                    {
                                        if (l_dr[0].Table.Columns.Contains("DOC_GENEALOGY_STRING"))
                                        {
                                            // The genealogy string is copied only when it is not
                                            // empty. The key is always converted, so an empty
                                            // DOC_GENO_KEY throws.
                                            if (l_dr[0]["DOC_GENEALOGY_STRING"].ToString().Length > 0)
                                                l_drTaskRef[0]["DOCUMENT_GENEALOGY"] = l_dr[0]["DOC_GENEALOGY_STRING"].ToString();
                                        }
                                        if (l_dr[0].Table.Columns.Contains("DOC_GENO_KEY"))
                                        {
                                            l_drTaskRef[0]["DOCUMENT_GENEALOGYID"] = Convert.ToInt32(l_dr[0]["DOC_GENO_KEY"].ToString());
                                        }
                                       
                                    }
                                }

                            }
                        }
                        return;
                    }
                    // For any other relation, a task must be set: TASK_ID must be non-empty and
                    // parse to a nonzero value. A non-numeric value makes int.Parse throw.
                    if (l_dtTable.Rows[0]["TASK_ID"].ToString() != string.Empty && int.Parse(l_dtTable.Rows[0]["TASK_ID"].ToString()) != 0)
                    {
                        l_dr = oDsGrid.Tables[0].Select("TASK_ID=" + Convert.ToInt32(l_dtTable.Rows[0]["TASK_ID"].ToString()).ToString());
                        if (l_dr.Length > 0)
                        {
                            if (l_dr != null)
                            {
                                // The SRLNO of the focused row picks which relation row in the
                                // second table receives the task's fields.
                                l_drTaskRef = oDsGrid.Tables[1].Select("SRLNO=" + Convert.ToInt32(l_dtTable.Rows[0]["SRLNO"].ToString()).ToString());
                                if (l_drTaskRef.Length > 0)
                                {
                                    // Each source column is copied only if it exists, and in most
                                    // cases only when its text is not empty, so missing values
                                    // keep the target's current value.
                                    if (l_dr[0].Table.Columns.Contains("TASK_ID"))
                                        if (l_dr[0]["TASK_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["TASK_ID"] = Convert.ToInt32(l_dr[0]["TASK_ID"].ToString());

                                    if (l_dr[0].Table.Columns.Contains("TASK_NAME"))
                                        if (l_dr[0]["TASK_NAME"].ToString() != string.Empty)
                                            l_drTaskRef[0]["TASK_NAME"] = l_dr[0]["TASK_NAME"].ToString();

                                    if (l_dr[0].Table.Columns.Contains("RELATION"))
                                    {
                                        if (l_dr[0]["RELATION"].ToString() != string.Empty)
                                        {
                                            // Maps the numeric relation to its display text: 1
                                            // gives "Refer", and any other number gives "Link". An
                                            // empty value or a missing column also gives "Link".
                                            if (Convert.ToInt32(l_dr[0]["RELATION"].ToString()) == 1)
                                                l_drTaskRef[0]["RELATION"] = "Refer";
                                            else
                                                l_drTaskRef[0]["RELATION"] = "Link";
                                        }
                                        else
                                        {
                                            l_drTaskRef[0]["RELATION"] = "Link";
                                        }
                                    }
                                    else
                                    {
                                        l_drTaskRef[0]["RELATION"] = "Link";
                                    }
                                    // TASK_REV_NO is always reset to 0 when a task's details are
                                    // copied in.
                                    l_drTaskRef[0]["TASK_REV_NO"] = 0;
                                    if (l_dr[0].Table.Columns.Contains("DOC_NO"))
                                        l_drTaskRef[0]["DOCUMENT_NO"] = l_dr[0]["DOC_NO"].ToString();
                                    // DOCUMENT_DESC is filled from the task's TASK_NAME, not from
                                    // a separate description column.
                                    if (l_dr[0].Table.Columns.Contains("TASK_NAME"))
                                        l_drTaskRef[0]["DOCUMENT_DESC"] = l_dr[0]["TASK_NAME"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("CLIENT_DOC_NO"))
                                        l_drTaskRef[0]["CLIENT_DOC_NO"] = l_dr[0]["CLIENT_DOC_NO"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("VENDOR_DOC_NO"))
                                        l_drTaskRef[0]["VENDOR_DOC_NO"] = l_dr[0]["VENDOR_DOC_NO"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("WF_TEAM_NAME"))
                                        l_drTaskRef[0]["WF_TEAM_NAME"] = l_dr[0]["WF_TEAM_NAME"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("WF_TEAM_ID"))
                                    {
                                        // Only a positive WF_TEAM_ID sets the team and turns on
                                        // both IS_WORKFLOW and IS_GUIDED. Zero or an empty value
                                        // stores 0 and leaves those flags unchanged; a non-numeric
                                        // value throws.
                                        if (l_dr[0]["WF_TEAM_ID"].ToString() != string.Empty && Convert.ToInt32(l_dr[0]["WF_TEAM_ID"].ToString()) > 0)
                                        {
                                            l_drTaskRef[0]["WF_TEAM_ID"] = Convert.ToInt32(l_dr[0]["WF_TEAM_ID"].ToString());
                                            l_drTaskRef[0]["IS_WORKFLOW"] = 1;
                                            l_drTaskRef[0]["IS_GUIDED"] = 1;
                                        }
                                        else
                                        {
                                            l_drTaskRef[0]["WF_TEAM_ID"] = 0;
                                        }
                                    }
                                    if (l_dr[0].Table.Columns.Contains("GENO_TYPE"))
                                    {
                                        if (l_dr[0]["GENO_TYPE"].ToString() != string.Empty)
                                        {
                                            l_drTaskRef[0]["GENO_TYPE"] = Convert.ToInt32(l_dr[0]["GENO_TYPE"].ToString());
                                            // GENO_TYPE 1 labels the row "Correspondence", and any
                                            // other value labels it "Documents".
                                            if (Convert.ToInt32(l_dr[0]["GENO_TYPE"].ToString()) == 1)
                                                l_drTaskRef[0]["DOCUMENT_TYPE"] = "Correspondence";
                                            else
                                                l_drTaskRef[0]["DOCUMENT_TYPE"] = "Documents";
                                        }
                                    }
                                    if (l_dr[0].Table.Columns.Contains("ADD_AS_RELEASED"))
                                        if (l_dr[0]["ADD_AS_RELEASED"].ToString() != string.Empty)
                                            l_drTaskRef[0]["ADD_AS_RELEASED"] = Convert.ToInt32(l_dr[0]["ADD_AS_RELEASED"].ToString());
                                    // The task's ORDER_NO and ORDER_ID are stored in the row's
                                    // PROJECT_NO and PROJECT_ID.
                                    if (l_dr[0].Table.Columns.Contains("ORDER_NO"))
                                        if (l_dr[0]["ORDER_NO"].ToString() != string.Empty)
                                            l_drTaskRef[0]["PROJECT_NO"] = l_dr[0]["ORDER_NO"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("ORDER_ID"))
                                        if (l_dr[0]["ORDER_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["PROJECT_ID"] = l_dr[0]["ORDER_ID"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("REV_ID"))
                                        if (l_dr[0]["REV_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["REV_ID"] = Convert.ToInt32(l_dr[0]["REV_ID"].ToString());
                                    if (l_dr[0].Table.Columns.Contains("REV_NO"))
                                        if (l_dr[0]["REV_NO"].ToString() != string.Empty)
                                            l_drTaskRef[0]["REV_NO"] = l_dr[0]["REV_NO"].ToString();
                                    // Unlike the Refer branch, the genealogy string is copied here
                                    // even when it is empty, and DOC_GENO_KEY is converted
                                    // unconditionally.
                                    if (l_dr[0].Table.Columns.Contains("DOC_GENEALOGY_STRING"))
                                        l_drTaskRef[0]["DOCUMENT_GENEALOGY"] = l_dr[0]["DOC_GENEALOGY_STRING"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("DOC_GENO_KEY"))
                                        l_drTaskRef[0]["DOCUMENT_GENEALOGYID"] = Convert.ToInt32(l_dr[0]["DOC_GENO_KEY"].ToString());
                                    // The object, run, sent-to, stage and routing values are each
                                    // copied only when non-empty; each numeric one throws if its
                                    // text is not an integer.
                                    if (l_dr[0].Table.Columns.Contains("OBJECT_TYPE"))
                                        if (l_dr[0]["OBJECT_TYPE"].ToString() != string.Empty)
                                            l_drTaskRef[0]["OBJECT_TYPE"] = l_dr[0]["OBJECT_TYPE"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("OBJECT_ID"))
                                        if (l_dr[0]["OBJECT_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["OBJECT_ID"] = Convert.ToInt32(l_dr[0]["OBJECT_ID"].ToString());
                                    if (l_dr[0].Table.Columns.Contains("RUN_ID"))
                                        if (l_dr[0]["RUN_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["RUN_ID"] = Convert.ToInt32(l_dr[0]["RUN_ID"].ToString());
                                    if (l_dr[0].Table.Columns.Contains("SENT_TO"))
                                        if (l_dr[0]["SENT_TO"].ToString() != string.Empty)
                                            l_drTaskRef[0]["SENT_TO"] = l_dr[0]["SENT_TO"].ToString();
                                    if (l_dr[0].Table.Columns.Contains("FROM_STAGE_ID"))
                                        if (l_dr[0]["FROM_STAGE_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["FROM_STAGE_ID"] = Convert.ToInt32(l_dr[0]["FROM_STAGE_ID"].ToString());
                                    if (l_dr[0].Table.Columns.Contains("SENT_TO_STAGE_ID"))
                                        if (l_dr[0]["SENT_TO_STAGE_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["SENT_TO_STAGE_ID"] = Convert.ToInt32(l_dr[0]["SENT_TO_STAGE_ID"].ToString());
                                    if (l_dr[0].Table.Columns.Contains("ROUTING_ID"))
                                        if (l_dr[0]["ROUTING_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["ROUTING_ID"] = Convert.ToInt32(l_dr[0]["ROUTING_ID"].ToString());
                                    if (l_dr[0].Table.Columns.Contains("ROUTING_SUB_ID"))
                                        if (l_dr[0]["ROUTING_SUB_ID"].ToString() != string.Empty)
                                            l_drTaskRef[0]["ROUTING_SUB_ID"] = Convert.ToInt32(l_dr[0]["ROUTING_SUB_ID"].ToString());
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception e1)
            {
                // Errors here are logged without a message box. Fields assigned before the failure
                // stay in the row, and no AcceptChanges is called in this handler.
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, " ", this.Name, " Document");
                }
                catch { };
            }
            finally
            {

            }
        }

        /// <summary>
        /// For every row of the Documents table, looks up the internal revision that matches the
        /// row's series id and user revision number, and stores it in USER_INT_REV_ID. LCS_REV_ID
        /// is used as the series id when set, otherwise REV_ID. A row with neither gets -1 if it
        /// has a user revision number, or 0 if it has none.
        /// </summary>
        private void ValidateUserRevisionNo()
        {
            int[] l_iSelectedRowsArray = new int[100];
            DataRow[] l_dr = null;
            Int32 l_iInternalRevId = -1;
            Int32 l_iSrlNo = 0;
            string[] l_sExternalRevNo = new string[1];
            Int32 l_iReturncode = 0;
            Int32 l_isLoop = 0;
            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> l_ilstRevisionSeriesDetails = null;
            Nucleus_GateWay.cDocument cDocument = null;
            try
            {
                #region Browser logic ...
                // Runs only when oDsGrid has a non-empty table named Documents; otherwise only the
                // PostEditor and AcceptChanges at the end run.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables.Contains("Documents") && oDsGrid.Tables["Documents"] != null && oDsGrid.Tables["Documents"].Rows.Count > 0)
                {

                    for (int l_iItr = 0; l_iItr < oDsGrid.Tables["Documents"].Rows.Count; l_iItr++)
                    {
                        // Reset for each row, so a row without a mapping match never inherits an
                        // earlier row's internal revision id.
                        l_iInternalRevId = -1;
                        // LCS_REV_ID takes precedence: when both it and REV_ID are set, the REV_ID
                        // branch is not reached.
                        if (oDsGrid.Tables["Documents"].Rows[l_iItr]["LCS_REV_ID"].ToString() != string.Empty && oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_REV_NO"].ToString() != string.Empty)
                        {
                            // The mapping is fetched only while the cached field is empty. Once
                            // loaded, it is reused for later rows and later calls; if the fetch
                            // returns nothing, the next row tries again.
                            if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                            {
                                string l_sErrorMessage = string.Empty;
                                l_ilstRevisionSeriesDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                                cDocument = new Nucleus_GateWay.cDocument(ref oTools);
                                oDsRevisionSeriesMapping = new DataSet();
                                // Only the external revision number detail is requested from
                                // GetDocumentRevisionSeries.
                                l_ilstRevisionSeriesDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.ExternalRevisionNo);
                                if (cDocument.GetDocumentRevisionSeries(l_ilstRevisionSeriesDetails, ref oDsRevisionSeriesMapping, ref l_sErrorMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.OK)
                                {
                                    l_iReturncode = 1;
                                }
                            }
                            if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                            {
                                // The user's revision text goes through oTools.CompileSQL before
                                // it is quoted into the Select filter, together with the integer
                                // series id.
                                l_dr = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(oDsGrid.Tables["Documents"].Rows[l_iItr]["LCS_REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + oTools.CompileSQL(oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_REV_NO"].ToString()) + "'");
                                if (l_dr.Length > 0)
                                {
                                    // INTERNAL_REV_NO must be an integer; a non-numeric value
                                    // throws, and the error handler stops processing the remaining
                                    // rows.
                                    oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_INT_REV_ID"] = Convert.ToInt32(l_dr[0]["INTERNAL_REV_NO"].ToString());

                                    // Each write is committed at once, so the row never stays in a
                                    // modified state.
                                    oDsGrid.AcceptChanges();
                                    Int32.TryParse(l_dr[0]["INTERNAL_REV_NO"].ToString(), out l_iInternalRevId);
                                }
                                // The id is then written again to the first row with this SRLNO.
                                // With unique SRLNO values that is the same row, so a row without
                                // a mapping match ends with -1.
                                Int32.TryParse(oDsGrid.Tables["Documents"].Rows[l_iItr]["SRLNO"].ToString(), out l_iSrlNo);
                                if (l_iSrlNo > 0)
                                {
                                    l_dr = oDsGrid.Tables["Documents"].Select("SRLNO =" + l_iSrlNo.ToString());
                                    if (l_dr.Length > 0)
                                    {
                                        l_dr[0]["USER_INT_REV_ID"] = l_iInternalRevId;
                                        oDsGrid.AcceptChanges();
                                    }
                                }
                            }

                        }
                        else if (oDsGrid.Tables["Documents"].Rows[l_iItr]["REV_ID"].ToString() != string.Empty && oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_REV_NO"].ToString() != string.Empty)
                        {
                            // Same lookup as the branch above, but using REV_ID as the series id
                            // when LCS_REV_ID is empty.
                            if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                            {
                                string l_sErrorMessage = string.Empty;
                                l_ilstRevisionSeriesDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                                cDocument = new Nucleus_GateWay.cDocument(ref oTools);
                                oDsRevisionSeriesMapping = new DataSet();
                                l_ilstRevisionSeriesDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.ExternalRevisionNo);
                                if (cDocument.GetDocumentRevisionSeries(l_ilstRevisionSeriesDetails, ref oDsRevisionSeriesMapping, ref l_sErrorMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.OK)
                                {
                                    l_iReturncode = 1;
                                }
                            }
                            if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                            {
                                // For example, REV_ID 3 with user revision "B" selects the mapping
                                // rows of series 3 whose external number is B; the first match
                                // supplies the internal number.
                                l_dr = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(oDsGrid.Tables["Documents"].Rows[l_iItr]["REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO ='" + oTools.CompileSQL(oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_REV_NO"].ToString()) + "'");
                                if (l_dr.Length > 0)
                                {
                                    oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_INT_REV_ID"] = Convert.ToInt32(l_dr[0]["INTERNAL_REV_NO"].ToString());
                                    oDsGrid.AcceptChanges();
                                    Int32.TryParse(l_dr[0]["INTERNAL_REV_NO"].ToString(), out l_iInternalRevId);
                                }
                                Int32.TryParse(oDsGrid.Tables["Documents"].Rows[l_iItr]["SRLNO"].ToString(), out l_iSrlNo);
                                if (l_iSrlNo > 0)
                                {
                                    l_dr = oDsGrid.Tables["Documents"].Select("SRLNO =" + l_iSrlNo.ToString());
                                    if (l_dr.Length > 0)
                                    {
                                        l_dr[0]["USER_INT_REV_ID"] = l_iInternalRevId;
                                        oDsGrid.AcceptChanges();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Neither series id is set. A row that has USER_REV_NO gets the reset
                            // value -1, and a row without it gets 0.
                            Int32.TryParse(oDsGrid.Tables["Documents"].Rows[l_iItr]["SRLNO"].ToString(), out l_iSrlNo);
                            if (l_iSrlNo > 0)
                            {
                                l_dr = oDsGrid.Tables["Documents"].Select("SRLNO =" + l_iSrlNo.ToString());
                                if (l_dr.Length > 0)
                                {
                                    if (oDsGrid.Tables["Documents"].Rows[l_iItr]["USER_REV_NO"].ToString() != string.Empty)
                                    {
                                        l_dr[0]["USER_INT_REV_ID"] = l_iInternalRevId;
                                    }
                                    else
                                    {
                                        l_dr[0]["USER_INT_REV_ID"] = 0;
                                    }
                                    oDsGrid.AcceptChanges();
                                }
                            }

                        }
                    }
                }
                #endregion
                // PostEditor runs after the loop, so a value still being typed in the grid is
                // pushed to the data source but was not read by the loop above.
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();

            }
            catch (Exception e1)
            {
                // Errors are only logged; rows after the failing one keep their old
                // USER_INT_REV_ID values.
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, " ", this.Name, " Document");
                }
                catch { };
            }
            finally
            {
                // Releases the local references, including the gateway object created for the
                // mapping fetch.
                l_iSelectedRowsArray = null; 
                cDocument = null;
                l_ilstRevisionSeriesDetails = null;
            }
        }
    }
}
