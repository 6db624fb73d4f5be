/*
 * Links bulk-document grid rows to tasks and to files on disk, and switches the grid between two
 * match modes. The match combo sets the mode and clears the grid. The search button then either
 * matches picked files to the loaded rows, or queries documents and shows them grouped by match
 * state. Query results are renamed to the "Documents" table of oDsGrid, which the task picker and
 * file matcher then read and update in place. Each write to those rows ends with AcceptChanges and
 * a grid refresh so the grid shows the new values.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;
using System.Data.OleDb;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using Lassalle.Flow;
using Search;
using System.ServiceProcess;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region "Repository button click events"

       
        #region Buttons Click
        

        /// <summary>
        /// Opens the task search, then copies the first returned task onto every selected grid row.
        /// Any failure, including an empty selection, ends the handler silently in the empty catch.
        /// </summary>
        private void rpiTaskName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            DataSet ds = new DataSet();
            string sSQLInSynTax = string.Empty;
            string sUpdateSyntax = string.Empty;
            // Project selection is disabled in the search so the task comes from the current WBS
            // (iWbsId).
            CommomSearch oSearch = new CommomSearch(ref oTools);
            oSearch.bDisableProjectSelection = true;
            oSearch.Get_Task(ref ds, 0, 0, ref sSQLInSynTax, ref sUpdateSyntax, iWbsId);
            DataTable dt = new DataTable();
            try
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The clone copies only the grid's column layout. Selected rows are then
                        // imported, so dt holds copies and the writes below go to oDsGrid, not dt.
                        dt = ((DataView)gvDocuments.DataSource).ToTable().Clone();

                        int[] Selected = (grdDocuments.FocusedView as GridView).GetSelectedRows();
                        for (int i = 0; i < Selected.Length; i++)
                            dt.ImportRow((grdDocuments.FocusedView as GridView).GetDataRow(Selected[i]));

                        for (int idx = 0; idx < dt.Rows.Count; idx++)
                        {
                            DataRow[] dr = null;
                            // TASK_GENEALOGY may be missing from a queried table, so it is added
                            // before the first write to it.
                            if (!oDsGrid.Tables["Documents"].Columns.Contains("TASK_GENEALOGY"))
                            {
                                oDsGrid.Tables["Documents"].Columns.Add("TASK_GENEALOGY");
                            }

                            // Single quotes are doubled so a value such as O'Neil stays one string
                            // literal in the Select filter. Rows are found by SRLNO first;
                            // FILE_PATH is the fallback when no serial number matches.
                            dr = oDsGrid.Tables["Documents"].Select("SRLNO='" + dt.Rows[idx]["SRLNO"].ToString().Replace("'", "''") + "'");
                            if (dr.Length == 0)
                                dr = oDsGrid.Tables["Documents"].Select("FILE_PATH='" + dt.Rows[idx]["FILE_PATH"].ToString().Replace("'", "''") + "'");


                            if (dr.Length != 0)
                            {
                                // Only the first copied row's TASK_NAME is set; it is read back
                                // below to fill the active editor.
                                dt.Rows[0]["TASK_NAME"] = ds.Tables[0].Rows[0]["TASK_NAME"].ToString();
                                dr[0]["TASK_NAME"] = ds.Tables[0].Rows[0]["TASK_NAME"].ToString();
                                dr[0]["TASK_ID"] = Convert.ToInt32(ds.Tables[0].Rows[0]["TASK_ID"].ToString());
                                // A row is MATCHED only when the task's DOC_NO equals the file
                                // name without its extension. For example, DOC_NO "P-101" against
                                // "C:\docs\P-101.pdf" matches, while "P-101 rev" would be
                                // UNMATCHED.
                                if (ds.Tables[0].Rows[0]["DOC_NO"].ToString() != Path.GetFileNameWithoutExtension(dr[0]["FILE_PATH"].ToString()))
                                {
                                    dr[0]["MATCH_EXIST"] = "UNMATCHED";
                                }
                                else
                                { dr[0]["MATCH_EXIST"] = "MATCHED"; }

                                // A DBNull value fails the first test, and its ToString() is
                                // empty, so it takes the else branch. Any non-null value, even an
                                // empty string, is copied.
                                if (ds.Tables[0].Rows[0]["DOC_GENO_KEY"] != DBNull.Value || ds.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString() != string.Empty)
                                    dr[0]["DOCUMENT_GENEALOGYID"] = ds.Tables[0].Rows[0]["DOC_GENO_KEY"].ToString();
                                else
                                    dr[0]["DOCUMENT_GENEALOGYID"] = 0;

                                if (ds.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"] != DBNull.Value || ds.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"].ToString() != string.Empty)
                                    dr[0]["DOCUMENT_GENEALOGY"] = ds.Tables[0].Rows[0]["DOC_GENEALOGY_STRING"].ToString();
                                else
                                    dr[0]["DOCUMENT_GENEALOGY"] = string.Empty;

                                if (ds.Tables[0].Rows[0]["GENEALOGY_STRING"] != DBNull.Value || ds.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString() != string.Empty)
                                    dr[0]["TASK_GENEALOGY"] = ds.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                                else
                                    dr[0]["TASK_GENEALOGY"] = string.Empty;

                                // Each row is marked as a "Link" relation that is not yet linked
                                // (IS_LINKED = 0).
                                dr[0]["RELATION"] = "Link";
                                dr[0]["IS_LINKED"] = 0;

                                if (ds.Tables[0].Rows[0]["DOC_NO"] != DBNull.Value || ds.Tables[0].Rows[0]["DOC_NO"].ToString() != string.Empty)
                                    dr[0]["TASK_DOC_NO"] = ds.Tables[0].Rows[0]["DOC_NO"].ToString();
                                else
                                    dr[0]["TASK_DOC_NO"] = string.Empty;
                                if (ds.Tables[0].Rows[0]["CLIENT_DOC_NO"] != DBNull.Value || ds.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString() != string.Empty)
                                    dr[0]["TASK_CLIENT_NO"] = ds.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();
                                else
                                    dr[0]["TASK_CLIENT_NO"] = string.Empty;
                                if (ds.Tables[0].Rows[0]["VENDOR_DOC_NO"] != DBNull.Value || ds.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString() != string.Empty)
                                    dr[0]["TASK_VENDOR_NO"] = ds.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString();
                                else
                                    dr[0]["TASK_VENDOR_NO"] = string.Empty;
                                // Unlike the other task fields, a missing sheet number is stored
                                // as DBNull rather than an empty string.
                                if (ds.Tables[0].Rows[0]["SHEET_NO"] != DBNull.Value || ds.Tables[0].Rows[0]["SHEET_NO"].ToString() != string.Empty)
                                    dr[0]["TASK_SHEET_NO"] = ds.Tables[0].Rows[0]["SHEET_NO"].ToString();
                                else
                                    dr[0]["TASK_SHEET_NO"] = DBNull.Value;

                            }
                        }
                        // Commits the edits so the rows no longer count as modified in oDsGrid.
                        oDsGrid.AcceptChanges();

                        GridView gvFocused = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;
                        // The cell being edited would otherwise keep its old text and could write
                        // it back over the new task name when editing ends.
                        if (gvFocused != null && gvFocused.ActiveEditor != null)
                            gvFocused.ActiveEditor.Text = dt.Rows[0]["TASK_NAME"].ToString().Trim();

                        grdDocuments.RefreshDataSource();
                    }
                }
            }
            catch
            {

            }
        }
        #endregion
        #region Events
       

        /// <summary>
        /// Switches the grid between file matching (index 0) and document search (index 1).
        /// </summary>
        private void cmbMatch_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sOption = string.Empty;
            try
            {
                // Reselecting the current mode does nothing, so the grid data is not cleared by
                // mistake.
                if (iSelectedMatch == cmbMatch.SelectedIndex) return;
                if (cmbMatch.SelectedIndex == 0)
                {
                    tbnUpdateCustom.Enabled = true;
                    btnSearch.Text = "Browse";
                    
                    // In file mode, every column becomes editable except the match column and the
                    // four task number columns. Those four are filled only from the picked task.
                    for (int idx = 0; idx < gvDocuments.Columns.Count; idx++)
                    {
                        if (gvDocuments.Columns[idx] == gcMatch)
                        {
                            continue;
                        }
                        else if (gvDocuments.Columns[idx] == grcTaskDocNo || gvDocuments.Columns[idx] == grcSheet || gvDocuments.Columns[idx] == grcClient || gvDocuments.Columns[idx] == grcVendor)
                        { }
                        else
                            gvDocuments.Columns[idx].OptionsColumn.AllowEdit = true;
                    }
                    tsbDeselectAll.Visible = false;
                }
                if (cmbMatch.SelectedIndex == 1)
                {
                    btnSearch.Text = "Search";
                    tbnUpdateCustom.Enabled = false;
                    gcFilepath.Visible = false;
                    gcfilename.Visible = false;
                    // With the path and name columns hidden, the document number is moved to the
                    // third visible position.
                    gcDocNumber.VisibleIndex = 2;

                    gcDocOrginType.OptionsColumn.AllowEdit = false;
                    gcExtAgncyRecptDate.OptionsColumn.AllowEdit = false;
                    gcExtAgncyTransmNum.OptionsColumn.AllowEdit = false;
                    gcDocOriginName.OptionsColumn.AllowEdit = false;

                    // In search mode, only the check column stays editable, so rows can be ticked
                    // but not changed.
                    for (int idx = 0; idx < gvDocuments.Columns.Count; idx++)
                    {
                        if (gvDocuments.Columns[idx] == gcIchk) { }
                        else
                            gvDocuments.Columns[idx].OptionsColumn.AllowEdit = false;
                    }
                    navBarItemProperties.Enabled = false;
                    tsbDeselectAll.Visible = false;
                    groupBox1.Enabled = false;
                    navBarCustomProperties.Enabled = false;
                }
                iSelectedMatch = cmbMatch.SelectedIndex;
                // Data loaded in one mode is dropped when the mode changes, so the new mode starts
                // from an empty grid.
                grdDocuments.DataSource = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the advanced options first. It goes on only when bFormClosed is set after that
        /// call, then runs the action for the current mode.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            LoadAdvanceOption();
            if (bFormClosed)
            {
                if (cmbMatch.SelectedIndex == 0)
                    MatchingFiles();
                else
                    DisplayDocuments(sBasicValue);
            }
        }
        #endregion
        #endregion

        #region Function

        /// <summary>
        /// Only the four named options build SQL through GetQuery. Any other option value goes to
        /// MatchExistingDocsWithCustomChar and skips the query block below.
        /// </summary>
        private void DisplayDocuments(string sMatchOptions)
        {
            string sError = string.Empty;
            string[] sSql = new string[1];
            int iResult = -1;
            DataSet oDs = new DataSet();
            try
            {
                switch (sMatchOptions)
                {
                    case ("Document Number"):
                    case ("Document No and Sheet No"):
                    case ("Client Document Number"):
                    case ("Vendor Document Number"):
                        GetQuery(sMatchOptions, ref sSql);
                        break;
                    default:
                        MatchExistingDocsWithCustomChar();
                        break;
                }
                if (sMatchOptions == "Vendor Document Number" || sMatchOptions == "Client Document Number" || sMatchOptions == "Document Number" || sMatchOptions == "Document No and Sheet No")
                {
                    // A result other than 1, or an empty first table, counts as no match. The
                    // empty table is still bound so the grid clears.
                    iResult = oTools.GetData(oTools.Native, sSql, ref oDsGrid, ref sError);
                    if (iResult != 1 || (oDsGrid == null || oDsGrid.Tables.Count == 0) || oDsGrid.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show("No match found.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        grdDocuments.DataSource = oDsGrid.Tables[0];
                        return;
                    }
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0)
                    {
                        // Renaming to "Documents" is required, because the task picker and
                        // MatchingFiles look up oDsGrid.Tables["Documents"] by that name.
                        oDsGrid.Tables[0].TableName = "Documents";
                    }
                    grdDocuments.DataSource = oDsGrid.Tables[0];
                    tbnAddtoWrench.Enabled = true;
                    gcMatch.Visible = true;
                    gcMatch.VisibleIndex = 0;
                    gcTaskN.Visible = true;
                    gcTaskN.VisibleIndex = 1;
                    gcRelationDoc.OptionsColumn.AllowEdit = true;
                    gvDocuments.ClearGrouping();
                    // Grouping by MATCH_EXIST puts matched and unmatched rows into separate
                    // groups.
                    gvDocuments.Columns["MATCH_EXIST"].GroupIndex = 0;
                }
                // These controls are enabled for every option, including the custom-character
                // path.
                gcRelationDoc.OptionsColumn.AllowEdit = true;
                tsbSelectAll.Enabled = true;
                tbnAddtoWrench.Enabled = true;
            }
            catch (Exception e)
            {
                sError = e.Message;
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The log call has its own catch, so a logging failure cannot raise a second error
                // from the handler.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "DispalyDocuments", this.Name, "WorkBreakdownStructure");
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Matches picked files to the rows by name: a file whose name (without extension) is the row's task document number or document number becomes the row's file.
        /// </summary>
        private void MatchingFiles()
        {
            // Errors are only logged; the user sees no message.
            try
            {
                using (OpenFileDialog oDlg = new OpenFileDialog())
                {
                    oDlg.Multiselect = true;
                    // Cancelling the dialog leaves every row unchanged.
                    if (oDlg.ShowDialog(this) != DialogResult.OK) return;
                    foreach (DataRow oDr in oDsGrid.Tables["Documents"].Rows)
                    {
                        string sKey = oDr["TASK_DOC_NO"].ToString().Trim();
                        // An empty task document number falls back to the row's own DOCUMENT_NO.
                        if (sKey.Length == 0) sKey = oDr["DOCUMENT_NO"].ToString().Trim();
                        // The first picked file whose name, without extension, equals the key
                        // wins, ignoring case. For example, key "AB-100" matches
                        // "D:\in\ab-100.PDF". An empty key never matches, so such rows are always
                        // marked "0".
                        string sMatch = System.Linq.Enumerable.FirstOrDefault(oDlg.FileNames, f => sKey.Length > 0 && string.Equals(Path.GetFileNameWithoutExtension(f), sKey, StringComparison.OrdinalIgnoreCase));
                        // This path writes "0"/"1", while the task picker writes
                        // "MATCHED"/"UNMATCHED" to the same column.
                        oDr["MATCH_EXIST"] = sMatch == null ? "0" : "1";
                        if (sMatch == null) continue;
                        oDr["FILE_PATH"] = sMatch;
                        oDr["FILE_NAME"] = Path.GetFileName(sMatch);
                        // Flags the row so the matched physical file is included for it.
                        oDr["IS_ADD_PHY_DOC"] = 1;
                    }
                    // Commits the new paths before the grid is redrawn.
                    oDsGrid.AcceptChanges();
                    grdDocuments.RefreshDataSource();
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }
    }
}
