/*
 * Handles cell editing in the bulk document grid. It copies a characteristic value from the top
 * selected row to the other selected rows, switches column editing on and off, and reformats date
 * cells after an edit. When a document number is entered, it also fills in the row from earlier
 * sheets of that document. The change and leave handlers build a one-row copy of the focused row
 * and pass it to InheritDocProps and SetAutoSheetNo. Those methods find the matching row in
 * oDsGrid.Tables[1] by SRLNO and write back into it. Most failures are swallowed or logged; a few
 * appear in a message box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies the value of the first cell's column from the lowest selected row into every
        /// other selected row, together with its "_LOV_ID" companion value. Example: with row
        /// handles {3, 5, 7} selected, row 3 is the source and rows 5 and 7 receive its value. Any
        /// exception is swallowed, so a missing column or a failed cast simply leaves the grid
        /// unchanged.
        /// </summary>
        private void DuplicateCellValue(DevExpress.XtraGrid.Views.Base.GridCell[] oCells, ref DevExpress.XtraGrid.GridControl oGridControl, int iFillDirection = 1/*CDown*/)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            int[] iRows = null;
            try
            {
                /// This will help to Duplicate cell values and also manage cell Alow Edit properties.
                if (oCells != null && oCells.Length != 0)
                {
                    string sDragdropedCellValue = string.Empty;
                    string sLovID = string.Empty;
                    string sDragdropedChr = string.Empty;
                    sDragdropedChr = oCells[0].Column.FieldName;
                    // Runs before the prefix check, so the first cell's column is made editable
                    // even when it is not a CHAR_ column. Pending editor input is also posted.
                    SetCellEditableProperties(true, oCells[0]);
                    if (!sDragdropedChr.StartsWith("CHAR_")) /// Bcoz RevNo & DocNo columns should not be cretaed for drag droped cell
                        return;
                    // The cast throws if the focused view is not a GridView, and the catch below
                    // ends the method silently.
                    oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)oGridControl.FocusedView;
                    iRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).GetSelectedRows();
                    if (iRows.Length != 0)
                    {
                        int iMinRow = int.MaxValue;
                        foreach (int i in iRows)
                        {
                            // Negative handles are skipped, so the source is always a real data
                            // row. Example: {-1, 4, 2} gives 2.
                            if (i < iMinRow && i >= 0)
                                iMinRow = i;
                        }
                        // A single selected row does nothing, because there is nowhere to copy to.
                        if (iRows != null && iRows.Length > 1 && iMinRow >= 0)
                        {
                            string sTargetCell = string.Empty;
                            int iSrc = -1;
                            iSrc = iMinRow;
                            // Indexing the DataRow by column name throws if the column is absent.
                            // The same holds for the "_LOV_ID" companion column read next, so both
                            // columns must exist in the data source.
                            sDragdropedCellValue = ((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).GetDataRow(iSrc)[oCells[0].Column.FieldName].ToString();
                            if (((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).GetDataRow(iSrc)[oCells[0].Column.FieldName + "_LOV_ID"].ToString() != "")
                                sLovID = ((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).GetDataRow(iSrc)[oCells[0].Column.FieldName + "_LOV_ID"].ToString();
                            // A source value containing "Not Applicable" is never spread to other
                            // rows.
                            if (sDragdropedCellValue != null && !sDragdropedCellValue.Contains("Not Applicable"))
                            {
                                for (int iTargetRow = 0; iTargetRow < iRows.Length; iTargetRow++)
                                {
                                    if (iRows[iTargetRow] > 0)  ///wont do paste operation for the drag droped row
                                    {
                                        sTargetCell = ((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).GetRowCellValue(iRows[iTargetRow], sDragdropedChr).ToString();
                                        if (!(sTargetCell.Contains("Not Applicable"))) ///Added to manage empty Row Avail
                                        {
                                            ((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).SetRowCellValue(iRows[iTargetRow], sDragdropedChr, sDragdropedCellValue);
                                            // sLovID starts as an empty string and is only set
                                            // from ToString(), so this runs for every pasted row.
                                            // An empty ID is written when the source row had none.
                                            if (sLovID != null)
                                            {
                                                // The LOV ID is written into the data row behind
                                                // the row handle, so it follows the view's sort
                                                // and filter.
                                                ((DevExpress.XtraGrid.Views.Base.ColumnView)oGridView).GetDataRow(iRows[iTargetRow])[sDragdropedChr + "_LOV_ID"] = sLovID;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
            }

        }
        /// <summary>
        /// Adds five field names to lRiestrictedFields. Each call adds them again, with no check
        /// for names already present.
        /// </summary>
        private void CreateRestrictedFieldForDragCellValues()
        {
            // This will crete the drag-drop restricted columns in a temp surface
            try
            {
                lRiestrictedFields.Add("DOCUMENT_GENEALOGY");
                lRiestrictedFields.Add("WF_TEAM_NAME");
                lRiestrictedFields.Add("PROJECT_NO");
                lRiestrictedFields.Add("TASK_GENEALOGY");
                lRiestrictedFields.Add("DOCUMENT_NO");
            }
            catch (Exception oEx)
            {
            }
        }

        #region "User Defined Controls"

        #region "RepositoryItemTextEdit - Numeric"

        /// <summary>
        /// With no cell passed, SetCellEditableProperties ignores the false flag. It only posts the
        /// editor, reformats a date cell and moves the selection off the edited cell.
        /// </summary>
        private void riNumericText_EditValueChanged(object sender, EventArgs e)
        {
            SetCellEditableProperties(false);
        }

        #endregion

        #region "RepositoryItemDateEdit"

        private void riCustomDate_EditValueChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region "RepositoryItemTimeSpanEdit - RepositoryItemTimeSpanEdit"

        private void ritnumCustProperties_EditValueChanged(object sender, EventArgs e)
        {
            SetCellEditableProperties(false);
        }

        #endregion

        #region "RepositoryItemTimeEdit - RepositoryItemTimeEdit"

        private void riTdtpCustprperties_EditValueChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region "RepositoryItemLookUpEdit - LOV"

        /// <summary>
        /// Same path as the other value-changed handlers: post the editor, normalize a date, then
        /// leave edit mode.
        /// </summary>
        private void ribLoVcombo_EditValueChanged(object sender, EventArgs e)
        {

            SetCellEditableProperties(false);

        }                                              

        #endregion

        #region "RepositoryItemMemoExEdit - RepositoryItemMemoExEdit"

        private void rptCustomText_EditValueChanged(object sender, EventArgs e)
        {
            SetCellEditableProperties(false);
        }

        #endregion

        #endregion

        #region "Custom Functionalities"
        /// <summary>
        /// Posts pending editor input and rewrites a date held in the first selected CHAR_ cell
        /// into oTools.sLocalDateTimeFormat. The documents grid is used when it alone is visible
        /// outside RQCTask mode; the task grid is used in RQCTask mode when it alone is visible.
        /// After that, it either sets AllowEdit on the given cell's column or, with no cell,
        /// reselects the row on gcRevNo.
        /// </summary>
        private void SetCellEditableProperties(bool isEditable, DevExpress.XtraGrid.Views.Base.GridCell oGridCell = null)
        {
            try
            {
                gvDocuments.PostEditor();
                if (eCallFrom != WBizLogics.CEnum.MultipleDocumentAccessMode.RQCTask && grdDocuments.Visible && !grdTask.Visible) /// For Force DocWorkflow this condition is required
                {
                    DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments;
                    DevExpress.XtraGrid.Views.Base.GridCell[] oCells = gridView.GetSelectedCells();
                    // With no selected cells, oCells[0] throws and the outer catch ends the
                    // method. In that case the editability step at the end is skipped too.
                    DataRow oRowcell = ((DevExpress.XtraGrid.Views.Base.ColumnView)gridView).GetDataRow(oCells[0].RowHandle);
                    if (oCells[0].Column.FieldName.StartsWith("CHAR_"))
                    {
                        // Only columns edited by riCustomDate with non-empty text are reformatted
                        // in the documents grid.
                        if (oCells[0].Column.ColumnEditName == "riCustomDate" && oRowcell[oCells[0].Column.FieldName].ToString().Length > 0)
                        {
                            try
                            {
                                DateTime oResult = new DateTime();
                                oResult = default(DateTime);
                                // Convert.ToDateTime throws on text it cannot parse. The inner
                                // catch then leaves the cell's text as it was.
                                oResult = Convert.ToDateTime(oRowcell[oCells[0].Column.FieldName].ToString());
                                DateTime.TryParse(oRowcell[oCells[0].Column.FieldName].ToString(), out oResult);
                                // The date is stored back as text in the local format. The column
                                // therefore keeps a string, not a DateTime.
                                oRowcell[oCells[0].Column.FieldName] = oResult.ToString(oTools.sLocalDateTimeFormat);
                                gvDocuments.RefreshData();

                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.RQCTask && !grdDocuments.Visible && grdTask.Visible)/// For RQCTask related Characteristics
                {
                    DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView;
                    gridView.PostEditor();
                    DevExpress.XtraGrid.Views.Base.GridCell[] oCells = gridView.GetSelectedCells();
                    DataRow oRowcell = ((DevExpress.XtraGrid.Views.Base.ColumnView)gridView).GetDataRow(oCells[0].RowHandle);
                    if (oCells[0].Column.FieldName.StartsWith("CHAR_"))
                    {
                        // In the task grid, the date column is recognised by the
                        // riTdtpCustprperties editor instead of riCustomDate.
                        if (oCells[0].Column.ColumnEditName == "riTdtpCustprperties" && oRowcell[oCells[0].Column.FieldName].ToString().Length > 0)
                        {
                            try
                            {
                                DateTime oResult = new DateTime();
                                oResult = default(DateTime);
                                oResult = Convert.ToDateTime(oRowcell[oCells[0].Column.FieldName].ToString());
                                DateTime.TryParse(oRowcell[oCells[0].Column.FieldName].ToString(), out oResult);
                                oRowcell[oCells[0].Column.FieldName] = oResult.ToString(oTools.sLocalDateTimeFormat);
                                gridView.RefreshData();

                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // isEditable only takes effect when a cell is passed. Without one, this branch
                // just moves the selection.
                if (oGridCell == null)
                {
                    DevExpress.XtraGrid.Views.Base.GridCell[] oCells = gvDocuments.GetSelectedCells();
                    if (oCells.Length != 0)
                    {
                        /// Drag drop doesnot work well if cell is in edit-mode so added this code
                        gvDocuments.SelectCell(oCells[0].RowHandle, gcRevNo);
                    }
                }
                else
                {
                    // AllowEdit belongs to the column, so the setting applies to every row in that
                    // column, not just the given cell.
                    oGridCell.Column.OptionsColumn.AllowEdit = isEditable;
                }
            }
            catch (Exception oEx)
            {
            }
        }

        /// <summary>
        /// A double-click on a CHAR_ cell makes its column editable. Custom characteristics are
        /// shown whenever iUpdateCustomMode is 1, whichever cell was clicked.
        /// </summary>
        private void gvDocuments_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                /// For To Provide Ability to Edit the CHAR Cell
                DevExpress.XtraGrid.Views.Base.GridCell[] oCells = gvDocuments.GetSelectedCells();
                if ((oCells != null && oCells.Length != 0) && oCells[0].Column.FieldName.StartsWith("CHAR_"))
                {
                    SetCellEditableProperties(true, oCells[0]);
                }
                if (iUpdateCustomMode == 1)
                {
                    ShowCustomCharacteristics();
                }
            }
            catch (Exception oEx)
            {
            }
        }

        #endregion

        /// <summary>
        /// Reacts only to the document number column, and only when the new value is not blank
        /// after trimming. A whitespace-only entry does nothing.
        /// </summary>
        private void gvDocuments_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column.ToString() == "Document Number *")
                {
                    if(e.Value.ToString().Trim().Length > 0)
                    {
                        DataTable dtSelectedDocuments = new DataTable();
                        gvDocuments.PostEditor();
                        // Commits all pending changes in oDsGrid first, so the rows the later
                        // methods write into start from an unchanged state.
                        oDsGrid.AcceptChanges();
                        // ToTable gives a table with the view's columns. Clearing it and importing
                        // the focused row leaves a one-row table that holds only the edited
                        // document.
                        dtSelectedDocuments = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dtSelectedDocuments.Rows.Clear();
                        dtSelectedDocuments.ImportRow(
                            (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView)
                    .GetDataRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                        // Inheritance runs before sheet numbering, so SetAutoSheetNo works on the
                        // row after any inherited values are written.
                        InheritDocProps(dtSelectedDocuments);
                        SetAutoSheetNo(dtSelectedDocuments);
                    }
                    
                }
            }
            catch (Exception oEx)
            {
                // Errors from the casts or the row import reach the user here. Errors inside the
                // two called methods are logged there and do not reach this catch.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally { }
        }

        /// <summary>
        /// Leaving the document number editor repeats only the sheet numbering. There is no blank
        /// check and no inheritance prompt.
        /// </summary>
        private void rpiMemoExEditDocNo_Leave(object sender, EventArgs e)
        {
            try
            {
                DataTable dtSelectedDocuments = new DataTable();
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
                dtSelectedDocuments = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                dtSelectedDocuments.Rows.Clear();
                dtSelectedDocuments.ImportRow(
                    (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView)
            .GetDataRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                SetAutoSheetNo(dtSelectedDocuments);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally { }
        }

        /// <summary>
        /// Assigns the next sheet number to the grid row that matches each passed document. This
        /// happens only when CONFIG_DOC enables it and DOC_INFO already has a record with the same
        /// document and sheet number. Errors are logged rather than shown.
        /// </summary>
        private void SetAutoSheetNo(DataTable dtSelectedDocuments)
        {
            string sError = string.Empty;
            DataRow[] oDR = null;
            string[] sReq = null;
            DataSet oDS = null;
            DataSet oDsValue = null;
            string[] sSql = null;
            DataSet oDstemp = null;
            try
            {
                if (dtSelectedDocuments == null || dtSelectedDocuments.Rows.Count <= 0)
                    return;
                int iEnabled = -1;
                sSql = new string[1];
                oDstemp = new DataSet();
                string sConfigError = string.Empty;
                sSql[0] = "*, select SHEETNO_AUTO_INCREMENT from CONFIG_DOC";
                // Throws only when the call does not return 1 and also reports error text. A
                // failure without text falls through with iEnabled still at -1.
                if (oTools.GetData(oTools.Native, sSql, ref oDstemp, ref sConfigError) != 1 && sConfigError.Length > 0)
                    throw (new Exception(sConfigError));
                if (oDstemp != null && oDstemp.Tables.Count > 0 && oDstemp.Tables[0].Rows.Count > 0)
                    int.TryParse(oDstemp.Tables[0].Rows[0]["SHEETNO_AUTO_INCREMENT"].ToString(), out iEnabled);

                if (iEnabled == 1)
                {
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables[1].Rows.Count > 0)
                    {
                        int iResult = -1;
                        int iSheetMax = 0;
                        int iSheetPerMax = 0;
                        int iRows = 0;
                        int iSrlNo = 0;
                        sReq = new string[1];
                        oDS = new DataSet();
                        oDsValue = new DataSet();
                        // For each checked item
                        for (iRows = 0; iRows < dtSelectedDocuments.Rows.Count; iRows++)
                        {
                            iSheetMax = 0;
                            iSheetPerMax = 0;
                            // Matches the passed row to its grid row by SRLNO. If none is found,
                            // the whole method ends rather than moving to the next document.
                            oDR = oDsGrid.Tables[1].Select("SRLNO=" + Convert.ToInt32(dtSelectedDocuments.Rows[iRows]["SRLNO"].ToString()).ToString());
                            if (oDR.Length == 0)
                                return;
                            int iShtNoCnt = -1;
                            for (int iCnt = 0; iCnt < oDsGrid.Tables[1].Rows.Count; iCnt++)
                            {
                                iShtNoCnt = -1;
                                // iSheetMax ends as the highest integer SHEET_NO among grid rows
                                // with the same document number. Example: sheets 2, 4 and "A" give
                                // 4.
                                if (oDsGrid.Tables[1].Rows[iCnt]["DOCUMENT_NO"].ToString() == dtSelectedDocuments.Rows[0]["Document_No"].ToString())
                                {
                                    int.TryParse(oDsGrid.Tables[1].Rows[iCnt]["SHEET_NO"].ToString(), out iShtNoCnt);
                                    if (iShtNoCnt > iSheetMax)
                                        int.TryParse(oDsGrid.Tables[1].Rows[iCnt]["SHEET_NO"].ToString(), out iSheetMax);

                                    iShtNoCnt = -1;
                                    int.TryParse(oDsGrid.Tables[1].Rows[iCnt]["SHEET_NO"].ToString(), out iShtNoCnt);
                                    if (iShtNoCnt > iSheetPerMax)
                                        int.TryParse(oDsGrid.Tables[1].Rows[iCnt]["NO_OF_SHEETS"].ToString(), out iSheetPerMax);
                                }
                            }
                            // Numbering proceeds only if this exact document and sheet pair
                            // already exists in DOC_INFO. A pair not yet stored keeps its sheet
                            // number.
                            sReq[0] = "*, SELECT * "
                                        + "FROM DOC_INFO WHERE DOC_NO = N'" + oTools.CompileSQL(dtSelectedDocuments.Rows[iRows]["Document_No"].ToString()) + "' AND SHEET_NO= N'" + oTools.CompileSQL(dtSelectedDocuments.Rows[iRows]["Sheet_No"].ToString()) + "'";
                            iResult = oTools.GetData(oTools.Native, sReq, ref oDsValue, ref sError);
                            if (iResult < 0 && sError.Length > 0)
                                throw (new Exception(sError));
                            if (oDsValue != null && oDsValue.Tables.Count > 0 && oDsValue.Tables[0].Rows.Count > 0)
                            {
                                if (oDR[0].Table.Columns.Contains("SHEET_NO"))
                                {
                                    // Takes the highest numeric SHEET_NO among DOC_INFO records
                                    // linked by IDOC_ID to rows with this document number, and
                                    // adds 1. ISNULL yields 1 when no numeric sheet exists.
                                    // Example: sheets "1", "2" and "X" give 3.
                                    sReq[0] = "*, SELECT ISNULL(MAX(ISNULL(cast(SHEET_NO as int),0))+1,1) AS "
                                                + " SHEET_NO "
                                                + " FROM (SELECT DOC_INFO2.SHEET_NO,DOC_INFO1.NO_OF_SHEETS "
                                                + " FROM "
                                                + " DOC_INFO DOC_INFO1 "
                                                + " LEFT JOIN DOC_INFO DOC_INFO2 ON DOC_INFO1.IDOC_ID=DOC_INFO2.IDOC_ID AND ISNUMERIC(DOC_INFO2.SHEET_NO)=1 "
                                                + " WHERE "
                                                + " DOC_INFO1.DOC_NO =  N'" + oTools.CompileSQL(dtSelectedDocuments.Rows[0]["Document_No"].ToString()) + "' "
                                                + " ) DOC_INFO ";
                                    iResult = oTools.GetData(oTools.Native, sReq, ref oDS, ref sError);
                                    if (iResult < 0 && sError.Length > 0)
                                        throw (new Exception(sError));

                                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                                    {
                                        int iResultSheet = 0;
                                        int.TryParse(oDS.Tables[0].Rows[0]["SHEET_NO"].ToString(), out iResultSheet);

                                        // The larger of the database's next number and the grid's
                                        // highest sheet plus one wins. Example: the database says
                                        // 3 and the grid max is 4, giving 5. The database says 7
                                        // and the grid max is 4, giving 7.
                                        if (!(iSheetMax < iResultSheet))
                                        {
                                            iResultSheet = iSheetMax + 1;
                                        }
                                        if (iResultSheet > 0)
                                        {
                                            oDR[0]["SHEET_NO"] = iResultSheet;
                                        }
                                    }
                                }
                                // Commits the new sheet number so the Documents table shows no
                                // pending change for it.
                                oDsGrid.Tables["Documents"].AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                sError = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "SetAutoSheetNo", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                sSql = null;
                oDstemp = null;
                oDsValue = null;
                dtSelectedDocuments = null;
                oDR = null;
                sReq = null;
                oDS = null;
            }
        }

        /// <summary>
        /// If an earlier sheet of the entered document number exists, the user is asked whether to
        /// copy its genealogy, document type, description and workflow team into the matching grid
        /// row. Workflow business rule mode and task-details mode skip this entirely. Inner errors
        /// are logged; errors outside the inner block are shown.
        /// </summary>
        private void InheritDocProps(DataTable dtSelectedDocuments)
        {
            try
            {
                if (dtSelectedDocuments == null || dtSelectedDocuments.Rows.Count <= 0)
                    return;
                if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.WorkflowBusinessRule || IsFromTaskDetails == 1)
                { return; }
                int iResult = -1;
                Document.DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                string sError = string.Empty;
                DataRow[] oDR = null;
                string[] sReq = null;
                DataSet oDs = null;

                try
                {
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
                int iRetVal = -1;
                int iRows = 0;
                oDR = null;
                sReq = new string[1];
                oDs = new DataSet();
                for (iRows = 0; iRows < dtSelectedDocuments.Rows.Count; iRows++)
                {
                    // No grid row with this SRLNO ends the method, although the finally block
                    // still clears the locals.
                    oDR = oDsGrid.Tables[1].Select("SRLNO=" + Convert.ToInt32(dtSelectedDocuments.Rows[iRows]["SRLNO"].ToString()).ToString());
                    if (oDR.Length == 0)
                        return;
                    //// Inherit on IF-- > If document is aleady Avail
                    sReq[0] = "*, select DI.DOC_NO,DI.IDOC_ID,DI.SHEET_NO,DI.DOC_DESCRIPTION,DI.DOC_WF_TEAM_ID "
                                + " ,G.GENO_KEY,G.GENEALOGY_STRING "
                                + " ,DLD.WORK_FLOW_TEAM_ID as GENO_WF_TEAM_ID , ISNULL(DLD.GENO_CORRES,0) GENO_CORRES "
                                + " ,WFT1.WF_TEAM_NAME as DOC_WF_TEAM_NAME,WFT2.WF_TEAM_NAME as GENO_WF_TEAM_NAME "
                                + " from DOC_INFO DI "
                                + " inner join FILE_INDEX FI on FI.FILE_ID = DI.FILE_ID "
                                + " inner join GENEALOGY G ON DI.GENO_KEY=G.GENO_KEY "
                                + " inner join DP_LEVEL_DOC DLD on DLD.GENO_KEY = DI.GENO_KEY "
                                + " left join WF_TEAM_MST WFT1 on WFT1.WF_TEAM_ID = DI.DOC_WF_TEAM_ID "
                                + " left join WF_TEAM_MST WFT2 on WFT2.WF_TEAM_ID = DLD.WORK_FLOW_TEAM_ID "
                                + " where FI.DOC_TYPE IN(1,2) and DI.DOC_NO = N'" + oTools.CompileSQL(dtSelectedDocuments.Rows[0]["Document_No"].ToString()) + "'";

                    sError = string.Empty;
                    iResult = oTools.GetData(oTools.Native, sReq, ref oDs, ref sError);
                    if (iResult < 0 && sError.Length > 0)
                        throw (new Exception(sError));
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // The answer comes back in iRetVal: 2 stops the method, 1 copies the
                        // values, and any other value leaves the row unchanged.
                        if (oDocumentTools.GetUserChoice("INHERIT_DOC_PROPS", "InheritDocProps", "Do you want to inherit Document properties(Document Description, Genealogy,"
                                                        + System.Environment.NewLine + "Workflow) from previous sheets?", ref iRetVal, ref sError) != 1 && sError.Length > 0)
                            throw (new Exception(sError));

                        if (iRetVal == 2)
                            return;
                        else if (iRetVal == 1)
                        {
                            // To Import Genealogy, DocumentDesc
                            string sGenealogyPath = string.Empty;
                            int iGenoKey = 0;
                            sGenealogyPath = oDs.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                            int.TryParse(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                            // Genealogy fields are copied only when the earlier sheet has a
                            // genealogy string. GENO_CORRES is already turned to 0 by ISNULL in
                            // the query when missing.
                            if (sGenealogyPath.Length > 0)
                            {
                                oDR[0]["DOCUMENT_GENEALOGY"] = sGenealogyPath.ToString();
                                oDR[0]["DOCUMENT_GENEALOGYID"] = iGenoKey;
                                oDR[0]["GENO_TYPE"] = oDs.Tables[0].Rows[0]["GENO_CORRES"];
                                // A type of 0 gives "Documents". Any other non-null value reaches
                                // the next branch and gives "Correspondence".
                                if (oDR[0]["GENO_TYPE"] == DBNull.Value || oDR[0]["GENO_TYPE"].ToString().Equals("0"))
                                {
                                    oDR[0]["DOCUMENT_TYPE"] = "Documents";
                                }
                                else if (oDR[0]["GENO_TYPE"] != DBNull.Value || oDR[0]["GENO_TYPE"].ToString().Equals("1"))
                                {
                                    oDR[0]["DOCUMENT_TYPE"] = "Correspondence";
                                }
                            }
                            string sGenoDefaultDocDesc = string.Empty;
                            // A description built from the genealogy's file-name rules takes
                            // priority. The earlier sheet's own description is the fallback, used
                            // only if it is non-empty. iGenoKey is 0 when GENO_KEY is not an
                            // integer.
                            sGenoDefaultDocDesc = GetGenoDefaultDocDesc_BasedOnFile(oDR[0], iGenoKey);

                            if (sGenoDefaultDocDesc.Length > 0)
                            {
                                oDR[0]["DOCUMENT_DESC"] = oTools.CompileSQL(sGenoDefaultDocDesc);
                            }
                            else
                            {
                                string sDocumentDesc = string.Empty;
                                sDocumentDesc = oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                                if (sDocumentDesc.Length > 0)
                                {
                                    oDR[0]["DOCUMENT_DESC"] = oTools.CompileSQL(sDocumentDesc);
                                }
                            }
                            int iGenoWFTeam = -1;
                            int iDocWFTeam = -1;
                            int.TryParse(oDs.Tables[0].Rows[0]["GENO_WF_TEAM_ID"].ToString(), out iGenoWFTeam);
                            int.TryParse(oDs.Tables[0].Rows[0]["DOC_WF_TEAM_ID"].ToString(), out iDocWFTeam);
                            // The genealogy's team is preferred, then the document's own team. An
                            // ID of 1 or less is passed over, and if both are, the row keeps its
                            // current team. Example: genealogy team 1 and document team 7 give 7.
                            if (iGenoWFTeam > 1)
                            {
                                oDR[0]["WF_TEAM_ID"] = iGenoWFTeam;
                                oDR[0]["WF_TEAM_NAME"] = oTools.CompileSQL(oDs.Tables[0].Rows[0]["GENO_WF_TEAM_NAME"].ToString());
                            }
                            else if (iGenoWFTeam <= 1 && iDocWFTeam > 1)
                            {
                                oDR[0]["WF_TEAM_ID"] = iDocWFTeam;
                                oDR[0]["WF_TEAM_NAME"] = oTools.CompileSQL(oDs.Tables[0].Rows[0]["DOC_WF_TEAM_NAME"].ToString());
                            }

                            oDsGrid.Tables["Documents"].AcceptChanges();
                        }
                    }
                    //// END-- > Inherit on IF-- > If document is aleady Avail
                }
                }
                catch (Exception oEx)
                {
                    sError = oEx.Message;
                    try
                    {
                        oTools.ErrorLog(oEx.ToString(), oEx.Message, "InheritDocProps", this.Name, "Document");
                    }
                    catch
                    {
                        
                    }
                }
                finally
                {
                    oDR = null;
                    sReq = null;
                    oDs = null;
                    oDocumentTools = null;
                }
            }
            catch (Exception oEx)
            {
                // Catches failures outside the inner block, such as building DocumentTools, and
                // shows them to the user.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds a description from the row's file name using the numbering options stored for the
        /// genealogy key. It returns an empty string when there are no options, when the builder
        /// does not return 1, or after any error has been shown.
        /// </summary>
        private string GetGenoDefaultDocDesc_BasedOnFile(DataRow oDrDocInfo, int iGenoKey)
        {
            string sDocumentDesc = string.Empty;
            try
            {
                if (oDrDocInfo != null)
                {
                    string[] sReq = new string[1];
                    sReq[0] = "*,SELECT OBJECT_PROPERTIES,NUMBER_FROM,NUMBER_LENGTH FROM DP_LEVEL_DOC_AD_NUMBER_OPTION WHERE GENO_KEY =" + iGenoKey.ToString();
                    DataSet oDS = new DataSet();
                    string sError = string.Empty;
                    // As elsewhere, only a non-1 result together with error text throws. Otherwise
                    // an empty result just yields an empty description.
                    if (oTools.GetData(oTools.Native, sReq, ref oDS, ref sError) != 1 && sError.Length > 0)
                        throw (new Exception(sError));
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        try
                        {
                            // Setting Unique to true throws if OBJECT_PROPERTIES already holds
                            // duplicate values, and that is reported as the message below.
                            // Switching it back off removes the constraint again, so the check
                            // leaves the table as it was.
                            oDS.Tables[0].Columns["OBJECT_PROPERTIES"].Unique = true;
                            oDS.Tables[0].Columns["OBJECT_PROPERTIES"].Unique = false;
                        }
                        catch
                        {
                            throw new Exception("Properties cannot be duplicated.");
                        }
                        DocumentTools oDocumentTools = new DocumentTools(ref this.oTools);
                        DataSet oTemp = new DataSet();
                        oTemp.Tables.Add("FILE_INFO");
                        oTemp.Tables[0].Columns.Add("FILE_ID", typeof(int));
                        oTemp.Tables[0].Columns.Add("FILE_NAME", typeof(string));
                        // The builder receives a one-row FILE_INFO table whose FILE_ID is the grid
                        // row's SRLNO. On success, its DOC_DESCRIPTION column is read back from
                        // that same row.
                        DataRow dr = oTemp.Tables[0].NewRow();
                        dr["FILE_ID"] = oDrDocInfo["SRLNO"];
                        dr["FILE_NAME"] = oDrDocInfo["FILE_NAME"];
                        oTemp.Tables[0].Rows.Add(dr);
                        if (oDocumentTools.CreateDocPropetiesBasedonFileName(ref oTemp, oDS, ref sError) == 1)
                        {
                            sDocumentDesc = oTools.CompileSQL(oTemp.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Trim());
                        }
                    }
                }
                return sDocumentDesc;
            }
            catch (Exception oEx)
            {
                sDocumentDesc = string.Empty;
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return sDocumentDesc;
            }
        }
    }
}
