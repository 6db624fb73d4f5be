/*
 * Event handlers and helpers for the bulk document update grid (gvDocuments), which is bound to
 * the first table of oDsUpdateDetails. They let the user pick list values into the focused column
 * of all selected rows, reset project and revision data when a row's project check changes, copy
 * one row into oDsCopy and paste it over the selected rows, delete rows, mark rows obsolete and
 * map a Yes/No caption to a flag. Nearly every handler edits DataRow values directly and then
 * calls AcceptChanges, so the DataSet is committed after each action. The iDeleted field is held
 * at 1 while a paste or delete runs and is reset to 0 in a finally block. Exceptions are mostly
 * passed to oTools.ErrorLog and not shown to the user.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CustomProperties;
using Lassalle.Flow;
using Nucleus_GateWay;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace Document
{
    /// <summary>
    /// This form is for bulk document update.
    /// </summary>
    public partial class frmBulkDocumentUpdate : Form
    {
        #region lov
        /// <summary>
        /// Handles the ButtonClick event of the ribLoVcombo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void ribLoVcombo_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Filled through the ref argument of LoadLov after the dialog closes.
            string sLOVValues = string.Empty;

            DataTable dtbl = new DataTable();
            DataTable dtblLOVAssociations = new DataTable();

            string sColumn = string.Empty;
            string sFocusedValue = string.Empty;
            DataRow drIndi = null;
            GridView focuseView = null;
            int iDocGenealogyID = 0;

            bool wrenchDriveEnabled = false;



            // Stays -1 when no row is selected or no IDOC_ID could be converted, and the genealogy
            // lookup below then runs with that value.
            int p_Idoc_ID = -1;
            try
            {
                // Get the characteristic name at the selected row
                string sCharName = gvDocuments.FocusedColumn.FieldName;


                // Commits any value still held in the in-place editor to the data row before the
                // selected rows are read.
                gvDocuments.PostEditor();
                // Both sFocusedValue and p_Idoc_ID are overwritten on each pass, so the last row
                // returned by GetSelectedRows supplies the text that seeds the dialog and the
                // document whose genealogy is used for every selected row.
                foreach (int iSelRow in gvDocuments.GetSelectedRows())
                {
                    drIndi = gvDocuments.GetDataRow(iSelRow);
                    sFocusedValue = drIndi[sCharName].ToString();
                    #region
                    // A failed IDOC_ID conversion is swallowed here, so p_Idoc_ID keeps the value
                    // from an earlier row or -1.
                    try
                    {
                        if (drIndi != null)
                        {
                            p_Idoc_ID = oTools.ConvertToInt(drIndi["IDOC_ID"].ToString());
                        }
                    }
                    catch { }
                    #endregion
                }

                #region to get Document Genealogy ID
                int iProjectID = 0;
                // Only the first matching row is used; if none matches, both iDocGenealogyID and
                // iProjectID stay 0.
                DataRow[] dr_p_Idoc_ID = oDsUpdateDetails.Tables[0].Select("IDOC_ID=" + p_Idoc_ID.ToString());
                if (dr_p_Idoc_ID.Length != 0)
                {
                    iDocGenealogyID = oTools.ConvertToInt(dr_p_Idoc_ID[0]["DOCUMENT_GENEALOGYID"].ToString());
                    iProjectID = oTools.ConvertToInt(dr_p_Idoc_ID[0]["PROJECT_ID"].ToString());
                }
                #endregion

                // WrenchDrive is enabled only when the integration setting is 1, and
                // CheckWrenchDriveStatus also needs a positive genealogy ID.
                if (oTools.IntegrateWrenchDrive == 1)
                {
                    CheckWrenchDriveStatus(iDocGenealogyID, ref wrenchDriveEnabled);
                }

                // The dialog gets the current class and characteristic IDs held in form fields and
                // an empty table. The focused cell's value, the bulk-update flag, the WrenchDrive
                // state, the genealogy key and the project ID are set on it before it is shown.
                frmSearchLOV fLOV = new frmSearchLOV(ref oTools, iCurClassId, icurCharId, 0, 0, 0, dtbl, false);
                fLOV.StartPosition = FormStartPosition.CenterScreen;
                fLOV.sLOVvalues = sFocusedValue;
                fLOV.bfromBulkUpdate = true;
                fLOV.WrenchDriveEnabled = wrenchDriveEnabled;
                fLOV.GenoKey = iDocGenealogyID;
                fLOV.iOrderID = iProjectID;

                // Modal call that blocks until the dialog closes; the chosen values are then read
                // from fLOV.coDs whatever button closed it.
                fLOV.ShowDialog();

                //This will get the multiple lov values
                LoadLov(iCurClassId, icurCharId, true, ref sLOVValues);

                // When the dialog's result table has no rows, no grid value is changed.
                DataSet _dsLOV = fLOV.coDs;
                if (_dsLOV.Tables.Count > 0 && _dsLOV.Tables[0].Rows.Count > 0)
                {
                    // This is to take the list of values selected by the user
                    string sLOVValueList = string.Empty;


                    // Builds a list with a trailing comma that the Substring calls remove.
                    // Example: rows "A" and "B" give "A,B," and then "A,B". The row count check
                    // above ensures at least one comma, so the length is never zero.
                    foreach (DataRow dr in _dsLOV.Tables[0].Rows)

                        sLOVValueList = sLOVValueList + dr["LOV_VALUE"].ToString() + ",";
                    sColumn = gvDocuments.FocusedColumn.FieldName;
                    // Every selected row gets the same joined value in the focused column,
                    // whatever each row held before.
                    foreach (int iInd in gvDocuments.GetSelectedRows())
                    {
                        DataRow _drIndi = gvDocuments.GetDataRow(iInd);
                        _drIndi[sColumn] = sLOVValueList.Substring(0, sLOVValueList.Length - 1);

                    }
                    // The open in-place editor is given the same text so it shows the new value
                    // and does not post its old text back over it.
                    focuseView = (GridView)grdDocuments.FocusedView;

                    if (focuseView != null && focuseView.ActiveEditor != null)
                    {
                        focuseView.ActiveEditor.Text = sLOVValueList.Substring(0, sLOVValueList.Length - 1);
                    }
                    // Commits the edits, so the rows no longer count as modified in the DataSet.
                    oDsUpdateDetails.AcceptChanges();

                }

            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                dtblLOVAssociations = null;

            }

        }


        #endregion

        #region chkChange
        /// <summary>
        /// Handles the CheckStateChanged event of the richkprojectIn control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void richkprojectIn_CheckStateChanged(object sender, EventArgs e)
        {
            DataTable dtbl = new DataTable();
            int valfd = -1;
            int iRevSeriesID = -1;
            int iRevInternalNo = -1;
            string sRevLabel = string.Empty;
            string sFromWhere = string.Empty;
            DataRow[] dr_revLabel = null;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {

                // Posts the check box editor so the new PRO_INI state is in the row before it is
                // read.
                gvDocuments.PostEditor();

                // ToTable followed by Rows.Clear gives an empty table with the view's columns.
                // Only the focused row is then imported into it, as a detached copy.
                dtbl = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                dtbl.Rows.Clear();
                oDsUpdateDetails.AcceptChanges();

                dtbl.ImportRow(((ColumnView)grdDocuments.FocusedView).GetDataRow(((ColumnView)grdDocuments.FocusedView).FocusedRowHandle));

                if (dtbl == null || dtbl.Rows.Count == 0) return;

                if (dtbl.Rows.Count > 0)
                {
                    // Goes on only when PRO_INI is 1 and the row has both a project number and a
                    // project ID. A PRO_INI value that is not a number makes int.Parse throw, and
                    // the error is logged.
                    if (dtbl.Rows[0]["PRO_INI"].ToString() != string.Empty && int.Parse(dtbl.Rows[0]["PRO_INI"].ToString()) == 1)
                    {
                        if (dtbl.Rows[0]["PROJECT_NO"].ToString() != string.Empty)
                        {
                            if (dtbl.Rows[0]["PROJECT_ID"].ToString() != string.Empty)
                            {
                                DataRow[] dRow = null;
                                // The copy is detached, so the live row is found again in
                                // oDsUpdateDetails by SRLNO, and all edits go to that row.
                                dRow = oDsUpdateDetails.Tables[0].Select("SRLNO=" + Convert.ToInt32(dtbl.Rows[0]["SRLNO"].ToString()));
                                if (dRow.Length != 0)
                                {
                                    // Clears the project number, description and ID on the live
                                    // row.
                                    dRow[0]["PROJECT_NO"] = "";
                                    dRow[0]["PROJECT_DESC"] = "";
                                    dRow[0]["PROJECT_ID"] = 0;
                                    //Get Revision Series
                                    int.TryParse(dRow[0]["DOCUMENT_GENEALOGYID"].ToString(), out iSelectedDocGenealogyID);

                                    // Fills iRevSeriesID and oDsDocRevSeries through ref
                                    // arguments; the revision fields are changed only when this
                                    // returns 1.
                                    valfd = oDocTools.GetGenealogyRevisionSeries(iSelectedDocGenealogyID, ref iRevSeriesID, ref oDsDocRevSeries, ref sFromWhere);
                                    if (valfd == 1)
                                    {
                                        // When the genealogy has no series rows, the default
                                        // series is loaded instead. Its ID is read from
                                        // REV_SERIES_ID, while a genealogy series gives its ID in
                                        // REVISION_SERIES_ID.
                                        if (oDsDocRevSeries == null || oDsDocRevSeries.Tables.Count == 0 || oDsDocRevSeries.Tables[0].Rows.Count == 0)
                                        {
                                            valfd = oDocTools.DefaultRevisionSeries(ref oDsDocRevSeries);
                                            if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                            {
                                                if (oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                                {
                                                    iRevSeriesID = Convert.ToInt32(oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString() != string.Empty)
                                            {
                                                iRevSeriesID = Convert.ToInt32(oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString());
                                            }
                                        }

                                        // Converts the row's internal revision index into its
                                        // label. Example: REV_NO_INDEX 2 with a series row
                                        // INTERNAL_REV_NO=2, EXTERNAL_REV_NO "B" gives REV_NO "B".
                                        // When there is no match, sRevLabel stays empty and REV_NO
                                        // is cleared.
                                        if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                        {
                                            int.TryParse(dRow[0]["REV_NO_INDEX"].ToString(), out iRevInternalNo);
                                            dr_revLabel = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iRevInternalNo.ToString());
                                            if (dr_revLabel != null && dr_revLabel.Length != 0)
                                            {
                                                sRevLabel = dr_revLabel[0]["EXTERNAL_REV_NO"].ToString();
                                            }
                                        }
                                        dRow[0]["REV_NO"] = sRevLabel;
                                        // REV_ID receives whatever series ID was found, or -1 if
                                        // no step above set one.
                                        dRow[0]["REV_ID"] = iRevSeriesID;

                                    }
                                }
                                // Commits the reset, even when no row matched the SRLNO.
                                oDsUpdateDetails.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }
            }

            finally
            {
                dtbl = null;
            }
        }
        #endregion

        #region Copy/Paste

        /// <summary>
        /// This method copies the selected row.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>

        private void Mnucopy_Click(object sender, EventArgs e)
        {
            int iInd = -1;
            string sActionInfo = string.Empty;
            DataSet dsDoc = new DataSet();
            int[] iRowHdlArray = null;

            try
            {
                // Copy needs exactly one selected row; any other count shows message M_3326 and
                // copies nothing.
                if (gvDocuments.SelectedRowsCount != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3326"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (gvDocuments.SelectedRowsCount == 1)
                {
                    // Clears the earlier copy so oDsCopy holds at most this one row. If oDsCopy
                    // has no table, nothing is copied and Paste stays unavailable.
                    if (oDsCopy.Tables.Count > 0)
                        oDsCopy.Tables[0].Clear();
                    foreach (int iSelRow in gvDocuments.GetSelectedRows())
                    {
                        DataRow drIndi = gvDocuments.GetDataRow(iSelRow);
                       
                        if (oDsCopy.Tables.Count > 0)
                            oDsCopy.Tables[0].ImportRow(drIndi);
                    }
                    // Commits the imported row in oDsCopy.
                    oDsCopy.AcceptChanges();
                }
               
            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {

            }
        }
        #endregion

        #region Paste
        /// <summary>
        /// Handles the Click event of the Mnupaste control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Mnupaste_Click(object sender, EventArgs e)
        {
            object oObjToPaste = new object();
            DataSet dsDoc = new DataSet();
            string sActionInfo = string.Empty;
            int iInd = -1;
            int[] iArrSelectedRows = new int[100];

            DataTable dtbl = new DataTable();

            try
            {

                // Paste needs a copied row; without one it shows message M_3326 and returns.
                if (oDsCopy != null && oDsCopy.Tables.Count > 0 && oDsCopy.Tables[0].Rows.Count > 0)
                {
                    oObjToPaste = oDsCopy.Tables[0].Rows[0].ItemArray.Clone();
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3326"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;

                }

                oDsUpdateDetails.AcceptChanges();

                //for multiple rows copy and paste
                iDeleted = 1;
                // Handles of the focused view, which may differ from gvDocuments when a detail
                // view has focus.
                int[] iHandles = ((ColumnView)grdDocuments.FocusedView).GetSelectedRows();

                if (iHandles == null)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17282"));


                if (iHandles.Length != 0)
                {
                    // Takes a detached snapshot of the selected rows, with the view's columns, so
                    // the copied values can be applied before anything is merged back.
                    dtbl = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    dtbl.Rows.Clear();
                    for (int i = 0; i < iHandles.Length; i++)
                    {
                        dtbl.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(iHandles[i]));
                    }



                    dsDoc.Tables.Add(dtbl);
                    // In each snapshot row, every column found in both tables is overwritten with
                    // the copied row's value, except FILE_NAME, SRLNO and IDOC_ID. Example: a
                    // target row keeps its own file name and keys but takes the copied row's
                    // STATUS.
                    for (int loop = 0; loop < dsDoc.Tables[0].Rows.Count; loop++)
                    {
                        DataRow row = dsDoc.Tables[0].Rows[loop];

                        for (int col = 0; col < row.Table.Columns.Count; col++)
                        {
                            DataColumn column = dsDoc.Tables[0].Columns[col];
                            // File name and key columns keep their own values
                            if (column.ColumnName != "FILE_NAME" && column.ColumnName != "SRLNO" && column.ColumnName != "IDOC_ID")
                            {
                                if (oDsCopy.Tables[0].Columns.Contains(column.ColumnName) && row.Table.Columns.Contains(column.ColumnName))
                                    row[column.ColumnName] = oDsCopy.Tables[0].Rows[0][column.ColumnName];
                            }

                        }
                    }
                    dsDoc.AcceptChanges();


                    // Nothing is merged when oDsUpdateDetails has no rows.
                    if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0)
                    {
                        // DataSet.Merge matches incoming rows to existing ones by primary key.
                        // Keeping the key columns unchanged above lets each pasted row replace its
                        // original when the table has a key; without one, the rows are added
                        // instead.
                        if (dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count > 0)
                            oDsUpdateDetails.Merge(dsDoc.Tables[0]);
                    }

                    oDsUpdateDetails.AcceptChanges();
                }
            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }
            }

            finally
            {
                iDeleted = 0;
            }
        }
        #endregion

        #region delete
        /// <summary>
        /// This method removes the selected rows.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Mnudelete_Click(object sender, EventArgs e)
        {
            int i = 0;
            int[] iArrIndexes = null;
            string sCheckinStatus = string.Empty;
            DataRow[] drImportFile = null;
            int iCheckedin = -1;

            try
            {

                // Nothing happens unless the user answers Yes to confirmation M_746.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_746"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    iDeleted = 1;

                    iArrIndexes = gvDocuments.GetSelectedRows();
                    if (iArrIndexes != null)
                    {
                        try
                        {
                            // Sorted in ascending order so the reverse loop below deletes the
                            // highest handle first. Example: with handles 1 and 3, deleting 3
                            // first leaves handle 1 valid, while deleting 1 first would move the
                            // row at 3 down to 2.
                            Array.Sort(iArrIndexes);

                            // Deleting every row is refused with message M_478. The inner finally
                            // still calls EndUpdate to pair this BeginUpdate, but the
                            // AcceptChanges after the block is skipped.
                            if (iArrIndexes.Length == oDsUpdateDetails.Tables[0].Rows.Count)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_478"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                gvDocuments.BeginUpdate();
                                return;
                            }


                            try
                            {
                                // For each selected document, the first row with the same IDOC_ID
                                // is removed from oDsDocDeatils. Errors here are swallowed, so the
                                // grid rows are still deleted.
                                foreach (int view in gvDocuments.GetSelectedRows())
                                {
                                    System.Data.DataRow myDataRow = gvDocuments.GetDataRow(view);
                                    if (oDsDocDeatils != null && oDsDocDeatils.Tables.Count > 0 && oDsDocDeatils.Tables[0].Rows.Count > 0)
                                    {
                                        if (myDataRow != null && myDataRow["IDOC_ID"].ToString() != string.Empty)
                                        {
                                            drImportFile = oDsDocDeatils.Tables[0].Select("IDOC_ID=" + myDataRow["IDOC_ID"].ToString());
                                            if (drImportFile != null && drImportFile.Length != 0)
                                            {

                                                oDsDocDeatils.Tables[0].Rows.Remove(drImportFile[0]);
                                                oDsDocDeatils.AcceptChanges();

                                            }
                                        }
                                    }
                                }




                            }
                            catch { }


                            // Stops grid repaints while the rows are removed; the finally block
                            // below calls EndUpdate.
                            gvDocuments.BeginUpdate();
                            for (int iLoop = iArrIndexes.Length - 1; iLoop >= 0; iLoop--)
                            {
                                gvDocuments.DeleteRow(iArrIndexes[iLoop]);
                            }




                        }
                        catch (Exception ex1)
                        {
                            try
                            {
                                oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                            }
                            catch { }
                        }
                        finally
                        {
                            gvDocuments.EndUpdate();
                        }
                    }
                    // Commits the deletions, so the deleted rows are removed from the DataSet.
                    oDsUpdateDetails.AcceptChanges();

                }

            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }

            }
            finally
            {
                iDeleted = 0;
            }
        }
        #endregion

        #region copy/paste/delete/contmenu
        /// <summary>
        /// This opens the context menu.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void mnuManage_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int[] iRowHdlArray = null;
            try
            {
                iRowHdlArray = gvDocuments.GetSelectedRows();
                // With no selection, all three menu items are disabled. Otherwise Copy and Delete
                // are enabled, and Paste is enabled only when oDsCopy holds a row. If oDsCopy has
                // no table, Paste keeps its previous state.
                if (iRowHdlArray == null)
                {
                    Mnupaste.Enabled = false;
                    Mnucopy.Enabled = false;
                    Mnudelete.Enabled = false;
                    return;
                }
                Mnucopy.Enabled = true;
                Mnudelete.Enabled = true;
                if (oDsCopy != null && oDsCopy.Tables.Count > 0)
                {
                    if (oDsCopy.Tables[0].Rows.Count > 0)
                    {
                        Mnupaste.Enabled = true;
                    }
                    else
                    {
                        Mnupaste.Enabled = false;
                    }
                }


            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {

            }
        }

        #endregion copy/paste/delete/contmenu

        #region obsolete

        /// <summary>
        /// Handles the LinkClicked event of the navAddMoreDoc control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraNavBar.NavBarLinkEventArgs"/> instance containing the event data.</param>
        private void navAddMoreDoc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {

                // Errors from adding documents are logged and not shown.
                AddDocumentsfromSearch();

            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", this.Name, " Document");
                }
                catch { }
            }

            finally
            {

            }
        }
        #endregion
        #region "Y/N"
        /// <summary>
        /// Sets the flag from the chosen caption when the editor loses focus; any exception is
        /// swallowed without logging.
        /// </summary>
        private void ribYesorNoCombo_Leave(object sender, EventArgs e)
        {
            try
            {
                SaveYesNoValue();
            }
            catch { }
        }

        #endregion
        #region "chkSelectAll"
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                int iStatus = 0;
                // Checked maps to 1 and unchecked to 0.
                if (chkSelectAll.Checked)
                    iStatus = 1;

                if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0)
                {
                    // Every row in the table is set, including rows that a grid filter hides.
                    foreach (DataRow dr in oDsUpdateDetails.Tables[0].Rows)
                    {
                        dr["SELECTED"] = iStatus;
                    }
                    oDsUpdateDetails.AcceptChanges();
                    // Posts the active editor after the commit so the grid shows the new SELECTED
                    // values.
                    gvDocuments.PostEditor();
                }
            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, " chkCheckBox_CheckedChanged ", this.Name, " Documents");
                }
                catch { }
            }
            finally
            {

            }
        }


        #endregion

        private void richkSelection_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs ObsoleteOperation; errors are logged under this handler's name.
        /// </summary>
        private void navBarObsoleteOperation_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                ObsoleteOperation();
            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "navBarObsoleteOperation_LinkClicked", this.Name, " Documents");
                }
                catch { }
            }
            finally
            {

            }
        }

        private void ObsoleteOperation()
        {
            string sActionInfo = string.Empty;
            DataSet dsDocDetails = new DataSet();
            int iRowCount = -1;
            string sLifeDateTime = string.Empty;
            try
            {


                // GetSelectedRows fills dsDocDetails with the rows to mark; when it has no rows
                // the method returns without a message.
                iRowCount = GetSelectedRows(ref dsDocDetails, ref sActionInfo);
                if (dsDocDetails == null || dsDocDetails.Tables.Count == 0 || dsDocDetails.Tables[0].Rows.Count <= 0)
                {
                    return;
                }
                if (dsDocDetails != null && dsDocDetails.Tables.Count > 0 && dsDocDetails.Tables[0].Rows.Count > 0)
                {
                    // A single timestamp is fetched once and used for all rows, so every row
                    // marked in one action gets the same END_OF_LIFE.
                    oTools.GetDate(ref sLifeDateTime, ref sActionInfo);
                    foreach (DataRow dr in dsDocDetails.Tables[0].Rows)
                    {
                        dr["IS_OBSOLETE"] = 1;
                        dr["END_OF_LIFE"] = sLifeDateTime.ToString();
                    }
                }

                dsDocDetails.AcceptChanges();
                // The marked rows are merged back into oDsUpdateDetails and committed, and then
                // message M_3408 is shown.
                oDsUpdateDetails.Merge(dsDocDetails.Tables[0]);
                oDsUpdateDetails.AcceptChanges();
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3408"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex1)
            {
                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "Obsolete Operation.", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                dsDocDetails = null;
            }
        }

        private void richkObsolete_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears the replacement file path on the focused row when its folder check changes.
        /// </summary>
        private void rpiAddAsFolder_CheckStateChanged(object sender, EventArgs e)
        {
            GridView gridView = (GridView)grdDocuments.FocusedView;
            try
            {
                int focusedRow = gridView.FocusedRowHandle;
                // Negative handles, such as group rows or the new item row, are skipped.
                if (focusedRow >= 0)
                {
                    gridView.SetFocusedRowCellValue(gcReplaceFilePath, string.Empty);
                    oDsUpdateDetails.AcceptChanges();
                }
            }
            catch (Exception ex1)
            {

                try
                {
                    oTools.ErrorLog(ex1.ToString(), ex1.Message, "rpiAddAsFolder_CheckStateChanged", this.Name, "Document");
                }
                catch { }
                // Unlike most handlers here, the error is also shown to the user after it is
                // logged.
                MessageBox.Show(ex1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);


            }
            finally
            {
                gridView = null;
            }
        }

        /// <summary>
        /// Sets rbEnabled to true only when the integration setting is 1 and the genealogy ID is
        /// positive. Example: setting 1 with ID 0 gives false.
        /// </summary>
        private void CheckWrenchDriveStatus(int iDocGenealogyID, ref bool rbEnabled)
        {
            rbEnabled = Convert.ToInt32(oTools.IntegrateWrenchDrive) == 1 && iDocGenealogyID > 0;
        }

        /// <summary>
        /// The Yes/No list stands for 1/0 in REPLY_REQUIRED.
        /// </summary>
        private void SaveYesNoValue()
        {
            // Posts the editor first so REPLY_CAPTION holds the chosen text.
            gvDocuments.PostEditor();
            DataRow oDr = gvDocuments.GetFocusedDataRow();
            // Acts only when the focused column is REPLY_CAPTION; otherwise nothing is changed or
            // marked.
            if (oDr == null || gvDocuments.FocusedColumn == null || gvDocuments.FocusedColumn.FieldName != "REPLY_CAPTION") return;
            if (oDr.Table.Columns.Contains("REPLY_REQUIRED"))
                oDr["REPLY_REQUIRED"] = oDr["REPLY_CAPTION"].ToString().StartsWith("Y", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
            // MarkChanged is called even when the table has no REPLY_REQUIRED column.
            MarkChanged(oDr);
        }
    }
}
