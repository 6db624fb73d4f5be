/*
 * Fills revision-number dropdown editors and works out the next revision number for documents in a
 * bulk replace. The two ShowComboValue methods copy the focused grid row, compare its REV_ID with
 * the REV_ID held for the same IDOC_ID in the shared oDS table, and from that pick which revision
 * series to load into a combo repository item. LoadBulkUpdateDocumentsFromExplorer points oDS at
 * oDstask, adds working columns and saves each row's old revision values. It then calls
 * GetNextRevisionNoforBulkUpdateFromExplorer, which fills in missing columns from DOC_INFO, copies
 * oDS into oDsBulkUpdateCopy and moves each eligible row to the next internal number in its
 * series. oDsRevisionSeriesMapping, read from REV_SERIES_DTL_MSTR whenever it is null or empty, is
 * the series lookup that every next-number and ShowRevSeries method reuses.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Document
{
public partial class frmMultipleReplace : Form {
    /// <summary>
    /// Fills rpiInternalRev_No with EXTERNAL_REV_NO values for the focused row of
    /// grdWSReplaceDocuments, but only when the focused column is REV_NO or REV_NO_VALUE and the
    /// row's GENO_TYPE is 0. The series ID is chosen by comparing the row's REV_ID
    /// (iRevisionSeriesID) with the REV_ID of the matching oDS row (iMaxUserRevNo). For example,
    /// row 5 and oDS 7 loads series 5 through this form's own GetRevisionSeriesDetailsForDocument.
    /// Row 0 and oDS 7 loads series 7 through DocumentTools. Both 7 loads series 7 through
    /// DocumentTools. Any exception is shown in a dialog and logged.
    /// </summary>
    private void ShowComboValue_WRKSPC() {
        DataSet oTempDset = new DataSet();
        DataSet oTempDset1 = new DataSet();
        DataTable odtTemp = new DataTable();
        DataSet oDsRevNo = null;
        GridColumn currentColumn = null;

        int[] selRows = new int[100];
        string sMsg = String.Empty;
        string[] rsSQl = new string[1];
        int iRetVal = -1;
        int iRevisionSeriesID = 0;
        int iUserRevNo = 0;
        int iMaxUserRevNo = 0;
        int iReplaceFileObjID = 0;

        Search.CommomSearch objCommomSearch = new Search.CommomSearch(ref oTools);
        DocumentTools oDocTools = new DocumentTools(ref oTools);

        try
        {
            grdWSReplaceDocuments.Refresh();
            // Posting the active editor first writes the value the user is still typing into the
            // data row, so the copy taken below holds the current edit rather than the value from
            // before it.
            gridView5.PostEditor();
            grdWSReplaceDocuments.MainView.PostEditor();

            // A negative handle means no data row has focus, so there is nothing to look up and
            // the dropdown keeps its current items.
            if (gridView5.FocusedRowHandle <= -1 )
                return;
            // Cloning gives an empty table with the view's schema; importing only the focused row
            // leaves odtTemp holding a one-row copy, so the code reads that row's values without
            // touching the bound rows.
            odtTemp = (grdWSReplaceDocuments.FocusedView.DataSource as DataView).ToTable().Clone();
            odtTemp.Rows.Clear();
            odtTemp.ImportRow((grdWSReplaceDocuments.FocusedView as ColumnView).GetDataRow((grdWSReplaceDocuments.FocusedView as ColumnView).FocusedRowHandle));

            if (gridView5.FocusedRowHandle > -1 && odtTemp.Rows.Count > 0)
            {
                currentColumn = gridView5.FocusedColumn;
                if (currentColumn == null)
                    return;

                // The items are cleared before any checks, so a different column, a GENO_TYPE
                // other than 0, or an early return leaves the dropdown empty instead of showing
                // another row's list. HideTextEditor limits the editor to picking from the list.
                rpiInternalRev_No.Items.Clear();
                rpiInternalRev_No.TextEditStyle =  DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

                if (currentColumn.FieldName == "REV_NO" || currentColumn.FieldName == "REV_NO_VALUE")
                {
                    if (odtTemp != null)
                    {
                        if (odtTemp.Rows.Count > 0)
                        {
                            // Empty or DBNull values skip parsing, and TryParse returns 0 for text
                            // that is not a number, so both IDs stay 0 when they are missing or
                            // unreadable.
                            if (odtTemp.Rows[0]["IDOC_ID"].ToString() != String.Empty)
                            {
                                Int32.TryParse(odtTemp.Rows[0]["IDOC_ID"].ToString(), out iReplaceFileObjID);
                            }
                            if (odtTemp.Rows[0]["REV_ID"].ToString() != String.Empty)
                            {
                                Int32.TryParse(odtTemp.Rows[0]["REV_ID"].ToString(), out iRevisionSeriesID);
                            }

                            if (iReplaceFileObjID > 0)
                            {
                                // iMaxUserRevNo takes the REV_ID of the first oDS row with the
                                // same IDOC_ID. It stays 0 when there is no match, and in that
                                // case a row REV_ID of 0 falls into the equal-values branch with
                                // series 0.
                                DataRow[] drDocFileFromExplorer = oDS.Tables[0].Select("IDOC_ID=" + iReplaceFileObjID.ToString());
                                if (drDocFileFromExplorer.Length != 0)
                                {
                                    Int32.TryParse(drDocFileFromExplorer[0]["REV_ID"].ToString(), out iMaxUserRevNo);
                                }
                            }

                            if (odtTemp.Rows[0]["GENO_TYPE"].ToString() != String.Empty)
                            {
                                // Convert.ToInt32 throws on text that is not a number; that
                                // exception goes to the catch below and is shown as an error
                                // dialog.
                                if (Convert.ToInt32(odtTemp.Rows[0]["GENO_TYPE"].ToString()) == 0)
                                {
                                    sMsg = String.Empty;
                                    // This is the only branch that uses the form-level
                                    // GetRevisionSeriesDetailsForDocument, passing the row's own
                                    // positive REV_ID; the two branches after it go through
                                    // DocumentTools with the oDS value.
                                    if (iRevisionSeriesID != iMaxUserRevNo && iRevisionSeriesID>0)
                                    {
                                        iRetVal = GetRevisionSeriesDetailsForDocument(iRevisionSeriesID, ref oDsRevNo, ref sMsg);
                                        if (iRetVal > 0)
                                        {
                                            if (oDsRevNo != null && oDsRevNo.Tables.Count > 0 && oDsRevNo.Tables[0].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr1 in oDsRevNo.Tables[0].Rows)
                                                {
                                                    rpiInternalRev_No.Items.Add(dr1["EXTERNAL_REV_NO"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When this lookup fails the method only shows sMsg.
                                            // Nothing follows the branch chain, so it ends the
                                            // same way as the branches below that return.
                                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                    else if(iRevisionSeriesID != iMaxUserRevNo && iRevisionSeriesID <= 0) // Multiple Replace
                                    {
                                        // A row REV_ID of zero or less means the row has no series
                                        // of its own, so the series stored in oDS for this IDOC_ID
                                        // is used instead.
                                        iRetVal = oDocTools.GetRevisionSeriesDetailsForDocument(iMaxUserRevNo , ref oDsRevNo, ref sMsg);
                                        if (iRetVal > 0)
                                        {
                                            if (oDsRevNo != null && oDsRevNo.Tables.Count > 0 && oDsRevNo.Tables[0].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr1 in oDsRevNo.Tables[0].Rows)
                                                {
                                                    rpiInternalRev_No.Items.Add(dr1["EXTERNAL_REV_NO"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                    else if (iMaxUserRevNo == iRevisionSeriesID)
                                    {
                                        // To get data for combobox editor
                                        iRetVal = oDocTools.GetRevisionSeriesDetailsForDocument(iMaxUserRevNo, ref oDsRevNo, ref sMsg);
                                        if (iRetVal > 0)
                                        {
                                            if (oDsRevNo != null && oDsRevNo.Tables.Count > 0 && oDsRevNo.Tables[0].Rows.Count > 0)
                                            {
                                                // The dropdown is already empty from the clear
                                                // above; clearing it here again keeps the list to
                                                // exactly the rows returned for this series.
                                                rpiInternalRev_No.Items.Clear();
                                                foreach (DataRow dr1 in oDsRevNo.Tables[0].Rows)
                                                {
                                                    rpiInternalRev_No.Items.Add(dr1["EXTERNAL_REV_NO"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                   
                }
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // The error is logged under the label "SaveComboValue". Any failure while logging is
            // swallowed, so the dialog is the only thing the user sees.
            try { oTools.ErrorLog(ex.ToString(), ex.Message, "SaveComboValue", this.Name, "Document"); }
            catch { }
        }
        finally
        {
            // Setting the locals to null releases the references only; nothing here is disposed.
            objCommomSearch = null;
            selRows = null;
            oDocTools = null;
            oTempDset = null;
            oTempDset1 = null;
            odtTemp = null;
            rsSQl = null;
        }
    }

    /// <summary>
    /// Works the same way as ShowComboValue_WRKSPC, with the same three-way choice of series ID,
    /// but reads the focused row of grdMulTilpReplace through gridView2 and fills
    /// rpiInternal_Rev_No.
    /// </summary>
    private void ShowComboValue_TSK_WRKSPC()
    {
        DataSet oTempDset = new DataSet();
        DataSet oTempDset1 = new DataSet();
        DataTable odtTemp = new DataTable();
        DataSet oDsRevNo = null;
        GridColumn currentColumn = null;

        int[] selRows = new int[100];
        string sMsg = string.Empty;
        string[] rsSQl = new string[1];
        int iRetVal = -1;
        int iRevisionSeriesID = 0;
        int iUserRevNo = 0;
        int iMaxUserRevNo = 0;
        int iReplaceFileObjID = 0;

        Search.CommomSearch objCommomSearch = new Search.CommomSearch(ref oTools);
        DocumentTools oDocTools = new DocumentTools(ref oTools);
        try
        {
            grdMulTilpReplace.Refresh();
            // Committing the pending edits in both gridView2 and the main view comes before the
            // copy below, so the imported row holds the latest user input.
            gridView2.PostEditor();
            grdMulTilpReplace.MainView.PostEditor();
            if (gridView2.FocusedRowHandle <= -1 )
                return;
            // The focused row is copied into a clone of the view's table, so odtTemp has exactly
            // one row to read.
            odtTemp = (grdMulTilpReplace.FocusedView.DataSource as DataView).ToTable().Clone();
            odtTemp.Rows.Clear();
            odtTemp.ImportRow((grdMulTilpReplace.FocusedView as ColumnView).GetDataRow((grdMulTilpReplace.FocusedView as ColumnView).FocusedRowHandle));

            if (gridView2.FocusedRowHandle > -1 && odtTemp.Rows.Count > 0)
            {
                currentColumn = gridView2.FocusedColumn;

                if (currentColumn == null)
                    return;

                // Clearing at the start means every exit path (wrong column, GENO_TYPE not 0,
                // failed lookup) leaves no outdated entries in rpiInternal_Rev_No.
                rpiInternal_Rev_No.Items.Clear();
                rpiInternal_Rev_No.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

                if (currentColumn.FieldName == "REV_NO" || currentColumn.FieldName == "REV_NO_VALUE")
                {
                    if (odtTemp != null)
                    {
                        if (odtTemp.Rows.Count > 0)
                        {
                            if (odtTemp.Rows[0]["IDOC_ID"].ToString() != String.Empty)
                            {
                                Int32.TryParse(odtTemp.Rows[0]["IDOC_ID"].ToString(), out iReplaceFileObjID);
                            }
                            if (odtTemp.Rows[0]["REV_ID"].ToString() != String.Empty)
                            {
                                Int32.TryParse(odtTemp.Rows[0]["REV_ID"].ToString(), out iRevisionSeriesID);
                            }

                            if (iReplaceFileObjID > 0)
                            {
                                // The oDS row for the same IDOC_ID supplies iMaxUserRevNo. It
                                // stays 0 when no row matches or the REV_ID text is not a number.
                                DataRow[] drDocFileFromExplorer = oDS.Tables[0].Select("IDOC_ID=" + iReplaceFileObjID.ToString());
                                if (drDocFileFromExplorer.Length != 0)
                                {
                                    Int32.TryParse(drDocFileFromExplorer[0]["REV_ID"].ToString(), out iMaxUserRevNo);
                                }
                            }

                            if (odtTemp.Rows[0]["GENO_TYPE"].ToString() != String.Empty)
                            {
                                if (Convert.ToInt32(odtTemp.Rows[0]["GENO_TYPE"].ToString()) == 0)
                                {
                                    sMsg = string.Empty;
                                    if (iRevisionSeriesID != iMaxUserRevNo && iRevisionSeriesID > 0)
                                    {
                                        // Row REV_ID positive and different from the oDS value:
                                        // the row's own series is loaded. If the lookup fails,
                                        // only sMsg is shown.
                                        iRetVal = GetRevisionSeriesDetailsForDocument(iRevisionSeriesID, ref oDsRevNo, ref sMsg);
                                        if (iRetVal > 0)
                                        {
                                            if (oDsRevNo != null && oDsRevNo.Tables.Count > 0 && oDsRevNo.Tables[0].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr1 in oDsRevNo.Tables[0].Rows)
                                                {
                                                    rpiInternal_Rev_No.Items.Add(dr1["EXTERNAL_REV_NO"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                    else if (iRevisionSeriesID != iMaxUserRevNo && iRevisionSeriesID <= 0) // Multiple Replace
                                    {
                                        // Row REV_ID zero or below: the oDS series is loaded
                                        // instead. If the lookup fails, sMsg is shown and the
                                        // method returns.
                                        iRetVal = oDocTools.GetRevisionSeriesDetailsForDocument(iMaxUserRevNo, ref oDsRevNo, ref sMsg);
                                        if (iRetVal > 0)
                                        {
                                            if (oDsRevNo != null && oDsRevNo.Tables.Count > 0 && oDsRevNo.Tables[0].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr1 in oDsRevNo.Tables[0].Rows)
                                                {
                                                    rpiInternal_Rev_No.Items.Add(dr1["EXTERNAL_REV_NO"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                    else if (iMaxUserRevNo == iRevisionSeriesID)
                                    {
                                        // To get data for combobox editor
                                        iRetVal = oDocTools.GetRevisionSeriesDetailsForDocument(iMaxUserRevNo, ref oDsRevNo, ref sMsg);
                                        if (iRetVal > 0)
                                        {
                                            if (oDsRevNo != null && oDsRevNo.Tables.Count > 0 && oDsRevNo.Tables[0].Rows.Count > 0)
                                            {
                                                rpiInternal_Rev_No.Items.Clear();
                                                foreach (DataRow dr1 in oDsRevNo.Tables[0].Rows)
                                                {
                                                    rpiInternal_Rev_No.Items.Add(dr1["EXTERNAL_REV_NO"].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // The log entry uses the same "SaveComboValue" label as the workspace version, and a
            // failed log write is ignored.
            try { oTools.ErrorLog(ex.ToString(), ex.Message, "SaveComboValue", this.Name, "Document"); }
            catch { }
        }
        finally
        {
            objCommomSearch = null;
            selRows = null;
            oDocTools = null;
            oTempDset = null;
            oTempDset1 = null;
            odtTemp = null;
            rsSQl = null;
        }
    }
    
    /// <summary>
    /// Prepares the explorer documents for a bulk replace and binds them to grdReplaceRelDocuments.
    /// Returns 1 on success. On failure it returns -1 with rsErr set, and the grid is left unbound.
    /// </summary>
    private int LoadBulkUpdateDocumentsFromExplorer(ref string rsErr)
    {
        int iRetVal = -1;
        int nRetVal = -1;
        try
        {
            // This assigns a reference, not a copy, so oDS and oDstask are the same DataSet. The
            // columns and values added below are also visible through oDstask.
            oDS = oDstask;
            oDS.AcceptChanges();

            // Each working column is added only when it is missing, so loading the same DataSet
            // again does not throw a duplicate-column error.
            if (!oDS.Tables[0].Columns.Contains("REPLACE_FILE_NAME"))
                oDS.Tables[0].Columns.Add("REPLACE_FILE_NAME", typeof(string));

            if (!oDS.Tables[0].Columns.Contains("REPLACE_COMMENT"))
                oDS.Tables[0].Columns.Add("REPLACE_COMMENT", typeof(string));

            if (!oDS.Tables[0].Columns.Contains("SELECT_REPLACE"))
                oDS.Tables[0].Columns.Add("SELECT_REPLACE", typeof(int));

            if (!oDS.Tables[0].Columns.Contains("MODIFY"))
                oDS.Tables[0].Columns.Add("MODIFY", typeof(int));


            if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_INDEX"))
                oDS.Tables[0].Columns.Add("OLD_USER_REV_INDEX", typeof(int));

            if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_NO"))
                oDS.Tables[0].Columns.Add("OLD_USER_REV_NO", typeof(string));

            if (!oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                oDS.Tables[0].Columns.Add("FILE_COMPOSITION", typeof(int));

            // Accepting changes after the schema change, and after each row below, keeps RowState
            // at Unchanged, so the defaults set here are the baseline for tracking later edits.
            oDS.AcceptChanges();

            int iUserRevNo = 0;
            // Every row starts selected (SELECT_REPLACE 1), and the select-all box is checked to
            // match.
            chkSelectAll.Checked = true;
            foreach (DataRow dr in oDS.Tables[0].Rows)
            {
                dr["SELECT_REPLACE"] = 1;
                if (dr["REPLACE_FILE_NAME"].ToString() == string.Empty)
                {
                    // Empty replacement file names are stored as DBNull, so an empty string and a
                    // missing value are handled the same way.
                    dr["REPLACE_FILE_NAME"] = System.DBNull.Value;
                }
                
                // The current REV_NO_INDEX and REV_NO_VALUE are saved into the OLD_ columns before
                // the next-number step overwrites them. An index that is not a number is saved as
                // 0.
                Int32.TryParse(dr["REV_NO_INDEX"].ToString(), out iUserRevNo);
                dr["OLD_USER_REV_INDEX"] = iUserRevNo;
                dr["OLD_USER_REV_NO"] = dr["REV_NO_VALUE"].ToString();

                if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                {
                    if(dr["FILE_COMPOSITION"].ToString().Length == 0)
                        dr["FILE_COMPOSITION"] = 0;
                }
                
                oDS.AcceptChanges();
            }
            
            // This call must run after the old values are saved and before MODIFY is set. It only
            // moves rows whose MODIFY is not 1, and at this point the new MODIFY column is still
            // empty.
            nRetVal = GetNextRevisionNoforBulkUpdateFromExplorer(ref rsErr);

            // The failure text comes back in rsErr, and throwing it sends control to the catch,
            // which logs it and returns -1.
            if (nRetVal != 1)
                throw new Exception(rsErr);

            if (nRetVal == 1)
            {
                foreach (DataRow dr in oDS.Tables[0].Rows)
                {
                    // Marking every row MODIFY 1 after the move means a later run of the
                    // next-number method leaves these revision values as they are instead of
                    // moving them again.
                    dr["MODIFY"] = 1;
                    oDS.AcceptChanges();
                }
            }

            // The grid is bound to the table's DefaultView, so the edits made above show up in the
            // grid directly.
            grdReplaceRelDocuments.DataSource = oDS.Tables[0].DefaultView;
            iRetVal = 1;
        }
        catch (Exception ex)
        {
            rsErr = ex.Message;
            try
            {
                oTools.ErrorLog(ex.ToString(), rsErr, "LoadBulkUpdateDocuments", this.Name, "Document");
            }
            catch
            { }
        }
        return iRetVal;
    }

    /// <summary>
    /// Moves each eligible oDS row to the next revision in its series, for documents that come from
    /// the explorer. Returns 1 on success, or -1 with rsErr set if any query or conversion fails.
    /// </summary>
    private int GetNextRevisionNoforBulkUpdateFromExplorer(ref string rsErr)
    {
        int iRetVal = -1;
        int returnVal = -1;

        string[] rsSQL = new string[1];
        DataRow[] drRevSeriesIDs = null;
        int riRevisionSeriesId = -1;
        DataSet oDstask_Temp = new DataSet();
        int iIncRevonReplaceVal = 0;
        int iModifyUserRevNo = 0;
        
        try
        {
            // The series mapping is fetched only when it is null or empty. Its return code is not
            // checked: if the fetch fails the mapping stays empty and no row is changed below.
            if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
            {
                rsSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                iRetVal = oTools.GetData(oTools.Native, rsSQL, ref oDsRevisionSeriesMapping, ref rsErr);
            }

            if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
            {
                // If any of INT_REV_NO, REV_SERIES_ID, REV_NO_VALUE, REV_NO_INDEX or DOC_STATUS is
                // missing, these columns are fetched from DOC_INFO for every row and merged in.
                if (!(oDS.Tables[0].Columns.Contains("INT_REV_NO") &&
                oDS.Tables[0].Columns.Contains("REV_SERIES_ID") && oDS.Tables[0].Columns.Contains("REV_NO_VALUE") && oDS.Tables[0].Columns.Contains("REV_NO_INDEX"))
                 || !oDS.Tables[0].Columns.Contains("DOC_STATUS"))
                {
                    string rsDocId = string.Empty;
                    DataSet oDsDocIds = new DataSet();
                    // Builds the IN list from the IDOC_ID values. For example, IDs 12 and 34 give
                    // "12,34". An ID that is not a number is written as 0.
                    for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                    {
                        if (rsDocId.Length > 0) rsDocId += ",";
                        long lDocId = 0;
                        long.TryParse(oDS.Tables[0].Rows[i]["IDOC_ID"].ToString(), out lDocId);
                        rsDocId += lDocId.ToString();
                    }
                    if (rsDocId.Length > 0)
                    {
                        rsSQL[0] = string.Format("*,SELECT IDOC_ID,INT_REV_NO,REV_SERIES_ID,REV_NO_VALUE,REV_NO_INDEX,DOC_STATUS FROM DOC_INFO WHERE IDOC_ID IN ({0}) ", rsDocId);
                        if (oTools.GetData(oTools.Native, rsSQL, ref oDsDocIds, ref rsErr) < 1) throw new Exception(rsErr);
                        // Merge matches rows through these primary keys, so IDOC_ID must be unique
                        // and non-null in both tables. Matching rows take the DOC_INFO values, and
                        // columns missing from oDS are added.
                        oDS.Tables[0].PrimaryKey = new DataColumn[] { oDS.Tables[0].Columns["IDOC_ID"] };
                        oDsDocIds.Tables[0].PrimaryKey = new DataColumn[] { oDsDocIds.Tables[0].Columns["IDOC_ID"] };
                        oDS.Tables[0].Merge(oDsDocIds.Tables[0]);
                    }
                }
            }
            // The copy is taken before any revision is moved, so oDsBulkUpdateCopy keeps the
            // revision values from before this method changed them.
            oDsBulkUpdateCopy = oDS.Copy();

            foreach (DataRow dr in oDS.Tables[0].Rows)
			{
                long lGenoKey = 0;
                long.TryParse(dr["GENO_KEY"].ToString(), out lGenoKey);
                iIncRevonReplaceVal = 0;
                // One DP_LEVEL_DOC query runs for each row. ISNULL maps a missing flag to 0, and
                // the flag is reset first so one row's value cannot carry over to the next row.
                rsSQL[0] = "*, select ISNULL(INC_REV_NO_ON_REPLACE,0) as INC_REV_NO_ON_REPLACE from DP_LEVEL_DOC WHERE GENO_KEY = " + lGenoKey.ToString(); 
                if (oTools.GetData(oTools.Native, rsSQL, ref  oDstask_Temp, ref rsErr) < 1) throw new Exception(rsErr);
                if (oDstask_Temp != null && oDstask_Temp.Tables.Count > 0 && oDstask_Temp.Tables[0].Rows.Count > 0)
                {
                    if (oDstask_Temp.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"] != System.DBNull.Value)
                    {
                        Int32.TryParse(oDstask_Temp.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString(), out iIncRevonReplaceVal);
                    }
                }

                // A row is moved only if it has both a series and a current value, and either its
                // DOC_STATUS is 3 or its flag is 1. The && short-circuits, so DOC_STATUS is
                // converted only for rows that pass the first two checks, and an empty DOC_STATUS
                // there throws.
                if (dr["REV_SERIES_ID"].ToString() != string.Empty && dr["REV_NO_VALUE"].ToString() != string.Empty && (Convert.ToInt32(dr["DOC_STATUS"].ToString()) == 3 || iIncRevonReplaceVal == 1))
                {
                    if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                    {
                        // The next internal number is REV_NO_INDEX plus 1. For example, index 2 in
                        // series 4 gives the filter "REV_SERIES_ID =4 AND INTERNAL_REV_NO =3", and
                        // the first match supplies the new external value and an index of 3.
                        riRevisionSeriesId = Convert.ToInt32(dr["REV_NO_INDEX"].ToString()) + 1;
                        drRevSeriesIDs = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dr["REV_SERIES_ID"].ToString()).ToString() + " AND INTERNAL_REV_NO =" + riRevisionSeriesId.ToString());
                        Int32.TryParse(dr["MODIFY"].ToString(), out iModifyUserRevNo);
                        // Rows already marked MODIFY 1 keep the value they have.
                        if (iModifyUserRevNo != 1)
                        {
                            if (drRevSeriesIDs.Length != 0)
                            {
                                dr["REV_NO_VALUE"] = drRevSeriesIDs[0]["EXTERNAL_REV_NO"].ToString();
                                dr["REV_NO_INDEX"] = drRevSeriesIDs[0]["INTERNAL_REV_NO"].ToString();
                            }
                            else
                            {
                                // If the series has no entry for the next number, the row gets an
                                // empty value and an index of -1.
                                dr["REV_NO_VALUE"] = string.Empty;
                                dr["REV_NO_INDEX"] = -1;
                            }
                        }
                    }
                }
            }
            returnVal = 1;
        }
        catch (Exception ex)
        {
            rsErr = ex.Message;
            try
            {
                oTools.ErrorLog(ex.ToString(), rsErr, "GetNextRevisionNo", this.Name, "Document");
            }
            catch
            { }         
        }
        return returnVal;
    }

    /// <summary>
    /// The workspace version of the next-number step. DOC_INFO columns come back as OBJECT_ID and
    /// REV_ID and are merged on OBJECT_ID. The next number is INT_REV_NO plus 1, looked up in the
    /// series named by REV_ID. Returns 1 on success, or -1 with rsErr set.
    /// </summary>
    private int GetNextRevisionNoforBulkUpdateFromWRKSPC(ref string rsErr)
    {
        int iRetVal = -1;
        int returnVal = -1;

        string[] rsSQL = new string[1];
        DataRow[] drRevSeriesIDs = null;
        int riRevisionSeriesId = -1;
        DataSet oDstask_Temp = new DataSet();
        int iIncRevonReplaceVal = 0;
        int iModifyUserRevNo = 0;

        try
        {
            // The series mapping is loaded lazily, just as in the explorer version, and is shared
            // with the ShowRevSeries methods.
            if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
            {
                rsSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                iRetVal = oTools.GetData(oTools.Native, rsSQL, ref oDsRevisionSeriesMapping, ref rsErr);
            }

            if (oDS != null && oDS.Tables.Count >0 && oDS.Tables[0].Rows.Count >0 )
            {

                if (!(oDS.Tables[0].Columns.Contains("INT_REV_NO") &&
                oDS.Tables[0].Columns.Contains("REV_SERIES_ID") && oDS.Tables[0].Columns.Contains("REV_NO_VALUE") && oDS.Tables[0].Columns.Contains("REV_NO_INDEX"))
					|| !oDS.Tables[0].Columns.Contains("DOC_STATUS"))
				{
                    string rsDocId = string.Empty;
                    DataSet oDsDocIds = new DataSet();
                    // The IN list still reads IDOC_ID while the merge below is keyed on OBJECT_ID,
                    // so this path needs oDS to have both columns.
                    for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                    {
                        if (rsDocId.Length > 0) rsDocId += ",";
                        long lDocId = 0;
                        long.TryParse(oDS.Tables[0].Rows[i]["IDOC_ID"].ToString(), out lDocId);
                        rsDocId += lDocId.ToString();
                    }
                    if (rsDocId.Length > 0)
                    {
                        // The aliases rename IDOC_ID and REV_SERIES_ID to the workspace column
                        // names, so the merged values land in OBJECT_ID and REV_ID.
                        rsSQL[0] = string.Format("*,SELECT IDOC_ID AS OBJECT_ID,INT_REV_NO,REV_SERIES_ID AS REV_ID,REV_NO_VALUE,REV_NO_INDEX,DOC_STATUS FROM DOC_INFO WHERE IDOC_ID IN ({0}) ", rsDocId);
                        if (oTools.GetData(oTools.Native, rsSQL, ref oDsDocIds, ref rsErr) < 1) throw new Exception(rsErr);
                        oDS.Tables[0].PrimaryKey = new DataColumn[] { oDS.Tables[0].Columns["OBJECT_ID"] };
                        oDsDocIds.Tables[0].PrimaryKey = new DataColumn[] { oDsDocIds.Tables[0].Columns["OBJECT_ID"] };
                        oDS.Tables[0].Merge(oDsDocIds.Tables[0]);
					}
				}
			}
            // Saves the values from before the move into oDsBulkUpdateCopy before the loop below
            // changes any row.
            oDsBulkUpdateCopy = oDS.Copy();                
                foreach (DataRow dr in oDS.Tables[0].Rows)
                {
                    long lGenoKey = 0;
                    long.TryParse(dr["GENO_KEY"].ToString(), out lGenoKey);
                    iIncRevonReplaceVal = 0;
                    rsSQL[0] = "*, select ISNULL(INC_REV_NO_ON_REPLACE,0) as INC_REV_NO_ON_REPLACE from DP_LEVEL_DOC WHERE GENO_KEY = " + lGenoKey.ToString(); 
                    if (oTools.GetData(oTools.Native, rsSQL, ref  oDstask_Temp, ref rsErr) < 1) throw new Exception(rsErr);
                    if (oDstask_Temp != null && oDstask_Temp.Tables.Count > 0 && oDstask_Temp.Tables[0].Rows.Count > 0)
                    {
                        if (oDstask_Temp.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"] != System.DBNull.Value)
                        {
                            Int32.TryParse(oDstask_Temp.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString(), out iIncRevonReplaceVal);
                        }
                    }
                    // Eligibility here depends on INT_REV_NO and REV_NO_INDEX being present, plus
                    // the same DOC_STATUS 3 or flag 1 rule. An empty DOC_STATUS on a row that
                    // passes the first two checks throws.
                    if (dr["INT_REV_NO"].ToString() != string.Empty && dr["REV_NO_INDEX"].ToString() != string.Empty &&(Convert.ToInt32(dr["DOC_STATUS"].ToString()) == 3 || iIncRevonReplaceVal == 1 )  ) 
                    {
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // For example, INT_REV_NO 5 with REV_ID 2 looks up internal number 6
                            // in series 2. If no entry exists, the value is set to empty and the
                            // index to -1.
                            riRevisionSeriesId = Convert.ToInt32(dr["INT_REV_NO"].ToString()) + 1;
                            drRevSeriesIDs = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dr["REV_ID"].ToString()).ToString() + " AND INTERNAL_REV_NO =" + riRevisionSeriesId.ToString());
                            Int32.TryParse(dr["MODIFY"].ToString(), out iModifyUserRevNo);
                            if (iModifyUserRevNo != 1)
                            {
                                if (drRevSeriesIDs.Length != 0)
                                {
                                    dr["REV_NO_VALUE"] = drRevSeriesIDs[0]["EXTERNAL_REV_NO"].ToString();
                                    dr["REV_NO_INDEX"] = drRevSeriesIDs[0]["INTERNAL_REV_NO"].ToString();
                                }
                                else
                                {
                                    dr["REV_NO_VALUE"] = string.Empty;
                                    dr["REV_NO_INDEX"] = -1;
                                }
                            }
                        }
                    }
                }
            returnVal = 1;
        }
        catch (Exception ex)
        {
            rsErr = ex.Message;
            try
            {
                oTools.ErrorLog(ex.ToString(), rsErr, "GetNextRevisionNo", this.Name, "Document");
            }
            catch
            { }
        }
        return returnVal;
    }

    /// <summary>
    /// Fills ricboUserRevNo with every EXTERNAL_REV_NO in the series named by REV_SERIES_ID of the
    /// first selected row in grdReplaceRelDocuments. Returns 1 when the selection is empty or the
    /// list is filled, and -1 when the selection array is null or an exception is caught.
    /// </summary>
    private int ShowRevSeries(ref string rsErr)
    {
        int returnValue = -1;
        int retValue = -1;
        DataTable dtGridData = new DataTable();
        int iRevisionSeriesID = -1;
        string[] rsSQL = new string[1];
        DataRow[] drRealSers = null;
        
        try
        {
            // The list is cleared first, so an empty selection or an unknown series leaves it
            // empty rather than holding the previous series.
            ricboUserRevNo.Items.Clear();
            int[] arrRows = (grdReplaceRelDocuments.FocusedView as ColumnView).GetSelectedRows();
            if (arrRows == null)
            {
                return retValue;
            }
            if (arrRows.Length != 0)
            {
                dtGridData = (grdReplaceRelDocuments.FocusedView.DataSource as DataView).ToTable().Clone();
                dtGridData.Rows.Clear();
                // Only the first entry of the selected-row array is used, even when several rows
                // are selected.
                dtGridData.ImportRow(gvReplaceRelDocs.GetDataRow(arrRows[0]));

                if (dtGridData.Rows.Count > 0)
                {
                    // An empty or non-numeric REV_SERIES_ID makes Convert.ToInt32 throw, and the
                    // method then returns -1.
                    iRevisionSeriesID = Convert.ToInt32(dtGridData.Rows[0]["REV_SERIES_ID"].ToString());
                }

                if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                {
                    rsSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                    returnValue = oTools.GetData(oTools.Native, rsSQL, ref oDsRevisionSeriesMapping, ref rsErr);
                }
                if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                {
                    // Every mapping row of this series is added, one item per internal number.
                    drRealSers = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID=" + iRevisionSeriesID.ToString());
                    if (drRealSers.Length != 0)
                    {
                        foreach (DataRow dr in drRealSers)
                        {
                            ricboUserRevNo.Items.Add(dr["EXTERNAL_REV_NO"]);
                        }
                    }
                }
                grdReplaceRelDocuments.Refresh();
            }

            retValue = 1;
        }
        catch (Exception ex)
        {
            rsErr = ex.Message;
            try
            {
                oTools.ErrorLog(ex.ToString(), rsErr, "ShowRevSeries", this.Name, "Document");
            }
            catch
            { }
        }
        return retValue ;
    }

    /// <summary>
    /// Matches ShowRevSeries, except that the series comes from the REV_ID column, the name that
    /// the workspace next-number step merges in.
    /// </summary>
    private int ShowRevSeriesforBulkUpdate(ref string rsErr)
    {
        int returnValue = -1;
        int retValue = -1;
        DataTable dtGridData = new DataTable();
        int iRevisionSeriesID = -1;
        string[] rsSQL = new string[1];
        DataRow[] drRealSers = null;

        try
        {
            ricboUserRevNo.Items.Clear();
            int[] arrRows = (grdReplaceRelDocuments.FocusedView as ColumnView).GetSelectedRows();
            if (arrRows == null)
            {
                return retValue;
            }
            if (arrRows.Length != 0)
            {
                dtGridData = (grdReplaceRelDocuments.FocusedView.DataSource as DataView).ToTable().Clone();
                dtGridData.Rows.Clear();
                dtGridData.ImportRow(gvReplaceRelDocs.GetDataRow(arrRows[0]));

                if (dtGridData.Rows.Count > 0)
                {
                    // REV_ID must be numeric and present on the first selected row; otherwise the
                    // conversion throws and -1 is returned with rsErr set.
                    iRevisionSeriesID = Convert.ToInt32(dtGridData.Rows[0]["REV_ID"].ToString());
                }

                if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                {
                    rsSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                    returnValue = oTools.GetData(oTools.Native, rsSQL, ref oDsRevisionSeriesMapping, ref rsErr);
                }
                if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                {
                    // If the mapping is still empty after the lazy load attempt, the list stays
                    // empty but the method still returns 1.
                    drRealSers = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID=" + iRevisionSeriesID.ToString());
                    if (drRealSers.Length != 0)
                    {
                        foreach (DataRow dr in drRealSers)
                        {
                            ricboUserRevNo.Items.Add(dr["EXTERNAL_REV_NO"]);
                        }
                    }
                }
                grdReplaceRelDocuments.Refresh();
            }

            retValue = 1;
        }
        catch (Exception ex)
        {
            rsErr = ex.Message;
            try
            {
                oTools.ErrorLog(ex.ToString(), rsErr, "ShowRevSeries", this.Name, "Document");
            }
            catch
            { }
        }
        return retValue;
    }
}
}
