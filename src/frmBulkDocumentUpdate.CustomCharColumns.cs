/*
 * Builds and toggles a document grid between a normal view and a custom-attributes view, and fills
 * the custom-attribute cells. CreateCustomCharColumn loads the custom schema, adds one hidden grid
 * column per named characteristic and adds matching columns to the document details table.
 * ViewCreation flips on iUpdateCustomMode: entering custom view it saves the grouping, calls
 * PrepareCustomCharacteristics (which loads definitions and per-document values, then calls
 * AssignCustomValuestoGrid to fill cells and rebind) and shows the columns; leaving it hides them
 * and restores the saved grouping. The view switch finds its columns by the "tlcChar_1" +
 * FIELD_NAME names that CreateCustomCharColumn creates. The methods share form fields such as
 * oDsUpdateDetails, oDsCustomChar, oDsCustomDocDetails and the two saved grouping arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;

using Shared;
using DevExpress.XtraGrid.Columns;

using DevExpress.XtraEditors.Controls;

using Document;
using CustomProperties;

using Workflow;
using Lassalle.Flow;

using System.Collections;
using Utilities;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using System.Security.Policy;

namespace Document
{
    public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
    {
        #region CreateCustomCharColumn

        /// <summary>
        /// Function is to Create Custom Column dynamically
        /// </summary>
        private void CreateCustomCharColumn(ref DataSet oDsDocDeatils)
        {
            Int32 iRetVal = -1;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                Int32 iCount = 0;
                String strErr = String.Empty;
                DataSet oCustomSchemaDS = new DataSet();
                Int32 iStart;
                iStart = gvDocuments.VisibleColumns.Count;

                // Reset before the fetch, so if anything below throws, oDsCustom1 stays this empty
                // DataSet because the copy at the end is skipped.
                oDsCustom1 = new DataSet();
                // GetCustomDetails fills the schema set through ref; only a return of 1 counts as
                // success, and any other value throws with strErr so the catch logs it and shows
                // message M_4258.
                iRetVal = oDocumentTools.GetCustomDetails(ref oCustomSchemaDS, ref strErr);
                if (iRetVal != 1)
                    throw new Exception(strErr);

                // An empty schema skips all column work, but the AcceptChanges calls and the copy
                // into oDsCustom1 still run.
                if (oCustomSchemaDS != null && oCustomSchemaDS.Tables.Count > 0 && oCustomSchemaDS.Tables[0].Rows.Count > 0)
                {


                    // When called from Excel import no grid columns are created; only the data
                    // table columns in the second loop are added.
                    if (!bCallfromExcelImp)
                    {
                        // Rows whose CHAR_NAME is empty get no grid column, though their
                        // FIELD_NAME still becomes a data column below.
                        for (Int32 iRowIndx = 0; iRowIndx < oCustomSchemaDS.Tables[0].Rows.Count; iRowIndx++)
                        {
                            //Create grid columns dynamically for custom attributes.
                            if (oCustomSchemaDS.Tables[0].Rows[iRowIndx]["CHAR_NAME"].ToString().Length > 0)
                            {
                                GridCol = new DevExpress.XtraGrid.Columns.GridColumn();
                                GridCol.Caption = oCustomSchemaDS.Tables[0].Rows[iRowIndx]["CHAR_NAME"].ToString();
                                GridCol.FieldName = oCustomSchemaDS.Tables[0].Rows[iRowIndx]["FIELD_NAME"].ToString();
                                // Name scheme "tlcChar_1" + trimmed FIELD_NAME, e.g. FIELD_NAME
                                // "CHAR_12" gives "tlcChar_1CHAR_12"; ViewCreation finds columns
                                // with ColumnByName using the same prefix, so both places must
                                // change together.
                                GridCol.Name = "tlcChar_1" + oCustomSchemaDS.Tables[0].Rows[iRowIndx]["FIELD_NAME"].ToString().Trim() + "";
                                GridCol.OptionsFilter.AllowFilter = false;
                                // Columns start hidden and unindexed; ViewCreation makes them
                                // visible only while the custom view is active.
                                GridCol.Visible = false;
                                GridCol.VisibleIndex = -1;
                                GridCol.Width = 100;

                                // GridColCollection is a form field, and the whole collection,
                                // including anything already in it, is added to the view in one
                                // AddRange below.
                                GridColCollection.Add(GridCol);
                                iCount++;
                            }
                        }
                        GridColumn[] columns = GridColCollection.ToArray();
                        gvDocuments.Columns.AddRange(columns);
                        gvDocuments.RefreshData();
                    }

                    string sFieldName = string.Empty;

                    // Runs for every schema row, including ones without a CHAR_NAME, so the data
                    // table has a column for each FIELD_NAME the grid may bind to.
                    for (Int32 iIndex = 0; iIndex < oCustomSchemaDS.Tables[0].Rows.Count; iIndex++)
                    {
                        sFieldName = oCustomSchemaDS.Tables[0].Rows[iIndex]["FIELD_NAME"].ToString();

                        // The Contains check stops a duplicate-name exception when the field
                        // already exists, for example on a repeated call; columns added by name
                        // alone are string-typed.
                        if (!oDsDocDeatils.Tables[0].Columns.Contains(sFieldName))
                            oDsDocDeatils.Tables[0].Columns.Add(sFieldName);
                    }
                }
                // Commits pending row states on both sets so that later change tracking starts
                // clean.
                oDsDocDeatils.AcceptChanges();
                oDsUpdateDetails.AcceptChanges();

                // Copy duplicates both schema and rows, so later edits to oDsCustom1 do not touch
                // the local schema set.
                oDsCustom1 = oCustomSchemaDS.Copy();
            }
            catch (Exception Ex)
            {
                // Logging has its own try so a failing logger cannot stop the user message that
                // follows.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4258"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            finally
            {
            }

        }
        #endregion

        #region To Create View and AssignCustomValues
        /// <summary>
        /// Function is to Create View (Normal and Custom View)
        /// </summary>
        private void ViewCreation()
        {

            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
            string sErrmsg = string.Empty;

            // Commits edits before the view changes so the grid rebuild starts from accepted rows.
            oDsUpdateDetails.AcceptChanges();
            string Native = string.Empty;
            string strSQL = string.Empty;
            Int32 iCharCnt = -1;
            DataSet oDsCharacteristics = new DataSet();
            Int32 iStart;
            DataRow[] oDR = null;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                // Only checked when there are rows; an empty set goes straight to the mode switch.
                if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0)
                {
                    // Any row with genealogy id 0 blocks the switch: the user sees M_1089 and
                    // iUpdateCustomMode stays unchanged.
                    oDR = oDsUpdateDetails.Tables[0].Select("DOCUMENT_GENEALOGYID=0");
                    if (oDR.Length != 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1089"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // Mode 0 means the normal view is showing and this call enters the custom view;
                // mode 1 means the reverse. The flag flips at the end of each branch.
                if (iUpdateCustomMode == 0)
                {
                    // Saves the field names of the current grouping so the else branch can restore
                    // them when returning to normal view.
                    sGroupColumnsNoraml = new string[gvDocuments.GroupedColumns.Count];
                    for (Int32 iIndex = 0; iIndex < gvDocuments.GroupedColumns.Count; iIndex++)
                    {
                        sGroupColumnsNoraml[iIndex] = gvDocuments.GroupedColumns[iIndex].FieldName;
                    }

                    iStart = gvDocuments.VisibleColumns.Count;
                    // Sets the genealogy column as the first group and shows the group panel, with
                    // group rows formatted as caption:value.
                    gcDocgen.GroupIndex = 0;

                    gvDocuments.OptionsView.ShowGroupPanel = true;
                    gvDocuments.GroupFormat = "{0}:{1}";
                    gcDocgen.Group();

                    //Code to prepare Custom Characteristics BLock
                    iCharCnt = PrepareCustomCharacteristics(ref oDsUpdateDetails, ref oDsCustomChar, ref oDsCustomDocDetails, ref sErrmsg);

                    if (iCharCnt != 1)
                        throw new Exception(sErrmsg);
                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                    {
                        // One oDsCustomChar row per characteristic; each FIELD_NAME must match a
                        // grid column created earlier by CreateCustomCharColumn.
                        for (int iRowIndex = 0; iRowIndex < oDsCustomChar.Tables[0].Rows.Count; iRowIndex++)
                        {
                            //Create column dynamically for custom attributes.
                            string sColName = oDsCustomChar.Tables[0].Rows[iRowIndex]["FIELD_NAME"].ToString();
                            sColName = "tlcChar_1" + sColName;
                            gvDocuments.Columns.ColumnByName(sColName).Visible = true;
                            // Grouping on custom columns is switched off while they are shown; the
                            // else branch turns it back on.
                            gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
                            gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowMove = true;
                            // Appends columns after the visible ones in schema order, e.g. with 8
                            // visible columns the first custom column gets index 9 and the next
                            // gets 10.
                            gvDocuments.Columns.ColumnByName(sColName).VisibleIndex = iStart + 1;
                            gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.ShowInCustomizationForm = true;
                            iStart++;
                        }
                    }

                    // Flips to custom mode and disables the general options item and the
                    // select-all box for as long as this view lasts.
                    iUpdateCustomMode = 1;
                    navBarItemGenOptions.Enabled = false;
                    tbnUpdateCustom.Text = "Switch to Normal View";
                    chkSelectAll.Visible = false;

                    GridColumn gcNew = null;
                    #region ExpandAllGroup
                    try
                    {


                        // Walks backwards because setting GroupIndex to -1 removes the column from
                        // GroupedColumns, and a forward walk would skip entries. This also undoes
                        // the genealogy grouping set above.
                        for (Int32 iIndex = gvDocuments.GroupedColumns.Count - 1; iIndex >= 0; iIndex--)
                        {
                            gvDocuments.GroupedColumns[iIndex].Visible = true;
                            gvDocuments.GroupedColumns[iIndex].GroupIndex = -1;

                        }
                    }
                    catch (Exception) { }
                    #endregion
                    // sGroupColumnsCustom is null until the custom view has been left once; after
                    // that it holds the grouping to restore.
                    if (sGroupColumnsCustom != null)
                    {
                        for (int iIndex = 0; iIndex < sGroupColumnsCustom.Length; iIndex++)
                        {
                            // The array is sized one larger than the grouped count and may end
                            // with unused null slots, which are skipped here.
                            if (string.IsNullOrWhiteSpace(sGroupColumnsCustom[iIndex]))
                            {
                                continue;
                            }
                            gcNew = null;
                            // The string indexer looks the column up by field name, not by the
                            // column Name used with ColumnByName.
                            gcNew = gvDocuments.Columns[sGroupColumnsCustom[iIndex]];
                            gcNew.Group();
                        }

                    }
                    // If nothing was restored, for example on the first switch, the view falls
                    // back to grouping by the genealogy column.
                    if (gvDocuments.GroupedColumns.Count == 0)
                        gcDocgen.Group();

                    gvDocuments.ExpandAllGroups();
                }
                else
                {
                    // Records the custom-view grouping with DOCUMENT_GENEALOGY always first. For
                    // example, grouped [STATUS, DOCUMENT_GENEALOGY] gives ["DOCUMENT_GENEALOGY",
                    // "STATUS", null].
                    sGroupColumnsCustom = new string[gvDocuments.GroupedColumns.Count + 1];
                    sGroupColumnsCustom[0] = "DOCUMENT_GENEALOGY";
                    Int32 iSecondIndex = 1;
                    for (Int32 iIndex = 0; iIndex < gvDocuments.GroupedColumns.Count; iIndex++)
                    {
                        if (gvDocuments.GroupedColumns[iIndex].FieldName != "DOCUMENT_GENEALOGY")
                        {
                            sGroupColumnsCustom[iSecondIndex] = gvDocuments.GroupedColumns[iIndex].FieldName;
                            iSecondIndex++;
                        }
                    }
                    // The type-name comparison matches only exact ToolStripMenuItem items, so
                    // separators and other item types keep their images.
                    for (Int32 iIndex = 0; iIndex < tlmView.DropDownItems.Count; iIndex++)
                    {
                        if (tlmView.DropDownItems[iIndex].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                            ((ToolStripMenuItem)tlmView.DropDownItems[iIndex]).Image = null;
                    }
                    // Ungroups the genealogy column and keeps it visible in the normal view.
                    gcDocgen.GroupIndex = -1;
                    gcDocgen.Visible = true;
                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                    {

                        for (int iRowIndex = 0; iRowIndex < oDsCustomChar.Tables[0].Rows.Count; iRowIndex++)
                        {
                            //Create column dynamically for custom attributes.
                            string sColName = oDsCustomChar.Tables[0].Rows[iRowIndex]["FIELD_NAME"].ToString();

                            sColName = "tlcChar_1" + sColName;
                            // Hides each custom column, allows grouping on it again and takes it
                            // out of any grouping.
                            gvDocuments.Columns.ColumnByName(sColName).Visible = false;

                            gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                            gvDocuments.Columns.ColumnByName(sColName).GroupIndex = -1;
                        }
                        oDsUpdateDetails.AcceptChanges();
                    }
                    // Back to normal mode: general options are enabled again, while the select-all
                    // box hidden on entry is left as it is.
                    iUpdateCustomMode = 0;
                    navBarItemGenOptions.Enabled = true;
                    tbnUpdateCustom.Text = "Switch to Custom Attributes View";
                    GridColumn gcNew = null;

                    #region ExpandAllGroup
                    try
                    {
                        // Same backward ungroup as on entry, clearing the custom grouping before
                        // the saved normal grouping is reapplied.
                        for (Int32 iIndex = gvDocuments.GroupedColumns.Count - 1; iIndex >= 0; iIndex--)
                        {
                            gvDocuments.GroupedColumns[iIndex].Visible = true;
                            gvDocuments.GroupedColumns[iIndex].GroupIndex = -1;

                        }
                    }
                    catch (Exception) { }
                    #endregion
                    // Entries here came straight from GroupedColumns field names, so unlike the
                    // custom array they are not checked for blanks.
                    if (sGroupColumnsNoraml != null)
                    {
                        for (int iIndex = 0; iIndex < sGroupColumnsNoraml.Length; iIndex++)
                        {
                            gcNew = null;
                            gcNew = gvDocuments.Columns[sGroupColumnsNoraml[iIndex]];
                            gcNew.Group();
                        }

                    }

                }
            }
            catch (Exception Ex)
            {
                try
                {
                    // Errors in the view switch are only logged; the user gets no message and the
                    // view may be left partly changed.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                oDsCharacteristics = null;
            }
        }
        /// <summary>
        /// Function is to Assign Custom Attributes to Grid
        /// </summary>
        private void AssignCustomValuestoGrid()
        {

            DataRow[] oDrSchemas = null;
            string strNoDataFound = "Not Applicable";
            DataRow[] otr = new DataRow[1];
            DataSet oDs = new DataSet();
            DataRow[] oDrIDOCDoc = null;
            DataRow[] oDrs = null;

            try
            {
                // Nothing to fill without characteristics or rows; the grid is not rebound in that
                // case.
                if (oDsCustomChar == null || oDsCustomChar.Tables.Count == 0 || oDsCustomChar.Tables[0].Rows.Count == 0)
                    return;


                if (oDsUpdateDetails == null || oDsUpdateDetails.Tables.Count == 0 || oDsUpdateDetails.Tables[0].Rows.Count == 0)
                    return;



                //Adding Custom Attributes and its Values to the Grid

                for (Int32 iRowCnt = 0; iRowCnt < oDsUpdateDetails.Tables[0].Rows.Count; iRowCnt++)
                {
                    // Visits every cell of every row and runs one Select per cell, so the cost
                    // grows with rows × columns × schema rows.
                    for (Int32 iColCnt = 0; iColCnt < oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns.Count; iColCnt++)
                    {
                        // Looks for a schema row for this row's genealogy id and this column name.
                        // Int32.Parse sits outside the inner try, so a non-integer id jumps to the
                        // outer catch and stops the whole fill.
                        oDrSchemas = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + Int32.Parse(oDsUpdateDetails.Tables[0].Rows[iRowCnt]["DOCUMENT_GENEALOGYID"].ToString()).ToString() + "AND FIELD_NAME='" + oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString() + "'");
                        if (oDrSchemas.Length == 0)
                        {
                            // No schema row for this type: any column whose name contains "CHAR"
                            // is marked "Not Applicable"; other columns are left as they are.
                            if (oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.Contains("CHAR"))
                            {
                                oDsUpdateDetails.Tables[0].Rows[iRowCnt][oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString()] = strNoDataFound;
                                continue;
                            }
                        }
                        else
                        {
                            try
                            {
                                if (oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.Contains("CHAR"))
                                {
                                    // The default from CHAR_VALUE only replaces an empty or "Not
                                    // Applicable" cell, so a value already entered in the grid is
                                    // kept. On a first load CHAR_VALUE was blanked in
                                    // PrepareCustomCharacteristics, so this only clears an old
                                    // "Not Applicable".
                                    if (oDrSchemas[0]["FIELD_NAME"].ToString() == oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString())
                                    {
                                        if (oDsUpdateDetails.Tables[0].Rows[iRowCnt][oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString()].ToString() == string.Empty || oDsUpdateDetails.Tables[0].Rows[iRowCnt][oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString()].ToString() == strNoDataFound)
                                        {

                                            oDsUpdateDetails.Tables[0].Rows[iRowCnt][oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString()] = oDrSchemas[0]["CHAR_VALUE"];
                                        }
                                    }

                                    if (oDsCustomDocDetails != null && oDsCustomDocDetails.Tables.Count > 0 && oDsCustomDocDetails.Tables[0].Rows.Count > 0)
                                    {
                                        // Finds the document's stored properties by matching
                                        // OBJECT_ID to the row's IDOC_ID; columns are matched by
                                        // Caption, not ColumnName.
                                        oDrIDOCDoc = oDsCustomDocDetails.Tables[0].Select("OBJECT_ID=" + Convert.ToInt32(oDsUpdateDetails.Tables[0].Rows[iRowCnt]["IDOC_ID"].ToString()).ToString());
                                        if (oDrIDOCDoc.Length != 0)
                                        {
                                            for (int iIDOCIndex = 0; iIDOCIndex < oDrIDOCDoc[0].Table.Columns.Count; iIDOCIndex++)
                                            {
                                                if (oDrIDOCDoc[0].Table.Columns[iIDOCIndex].Caption == oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString())
                                                {
                                                    if (oDrIDOCDoc[0][oDrIDOCDoc[0].Table.Columns[iIDOCIndex].Caption].ToString().Length > 0)
                                                    {
                                                        // A stored document value is copied only into a cell
                                                        // still empty after the default step, so a non-empty
                                                        // default takes precedence.
                                                        if (oDsUpdateDetails.Tables[0].Rows[iRowCnt][oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString()].ToString() == string.Empty)
                                                        {

                                                            oDsUpdateDetails.Tables[0].Rows[iRowCnt][oDsUpdateDetails.Tables[0].Rows[iRowCnt].Table.Columns[iColCnt].ColumnName.ToString()] = oDrIDOCDoc[0][oDrIDOCDoc[0].Table.Columns[iIDOCIndex].Caption];
                                                        }
                                                    }
                                                    // Stops at the first caption match, whether or not a
                                                    // value was copied.
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            catch
                            {
                                // Any failure for this cell skips only this column, not the row.
                                continue;
                            }
                        }
                    }
                    // Commits each row after its cells are filled so the filled values are not
                    // treated as user edits.
                    oDsUpdateDetails.Tables[0].Rows[iRowCnt].AcceptChanges();
                }
                oDs.AcceptChanges();



                if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0 && oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                {
                    DataRow[] odrgrkgd = null;
                    DateTime dt;
                    dt = new DateTime();
                    for (int k = 0; k < oDsUpdateDetails.Tables[0].Rows.Count; k++)
                    {
                        // Walks columns from the last one backwards and stops at the first whose
                        // name does not start with "CHAR_", so only the trailing run of CHAR_
                        // columns is visited; e.g. [A, CHAR_1, B, CHAR_2, CHAR_3] visits CHAR_3
                        // and CHAR_2, then stops at B.
                        for (int j = (oDsUpdateDetails.Tables[0].Columns.Count) - 0; j >= 1; j--)
                        {
                            if (oDsUpdateDetails.Tables[0].Columns[j - 1].ColumnName.StartsWith("CHAR_"))
                            {
                                // Only columns whose schema row has DATA_TYPE 3 are parsed as
                                // dates here; the name is passed through CompileSQL before being
                                // quoted into the filter.
                                odrgrkgd = oDsCustomChar.Tables[0].Select(" FIELD_NAME = '" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Columns[j - 1].ColumnName) + "' AND DATA_TYPE = 3");
                                if (odrgrkgd != null && odrgrkgd.Length != 0)
                                {
                                    // DBNull and empty cells are skipped, so only existing text is
                                    // reformatted.
                                    if (oDsUpdateDetails.Tables[0].Rows[k][j - 1] != System.DBNull.Value)
                                    {
                                        if (oDsUpdateDetails.Tables[0].Rows[k][j - 1].ToString().Length > 0)
                                        {
                                            bool bParsed = DateTime.TryParse(oDsUpdateDetails.Tables[0].Rows[k][j - 1].ToString(), out dt);
                                            // A failed TryParse leaves dt at DateTime.MinValue.
                                            // Its result is what skips reformatting in that case.
                                            if (bParsed)
                                            {
                                                // Rewrites the parsed value as text in the local
                                                // format; TryParse above used the current culture.
                                                oDsUpdateDetails.Tables[0].Rows[k][j - 1] = dt.ToString(oTools.sLocalDateTimeFormat);
                                                oDsUpdateDetails.AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                                break;
                        }
                    }
                }


                oDsUpdateDetails.AcceptChanges();
                // Rebinds the grid to the table's default view so the filled and reformatted
                // values appear.
                grdDocuments.DataSource = oDsUpdateDetails.Tables[0].DefaultView;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "AssignCustomValuestoGrid", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
            }
        }
        #endregion


        #region PrepareCustomCharacteristics

        /// <summary>
        /// Function is used to prepare the Custom Chracteristics
        /// </summary>
        private Int32 PrepareCustomCharacteristics(ref DataSet oDsUpdate, ref DataSet oDsCustom, ref DataSet oDsCustomDocDetails, ref String rsErr, bool bIsFromUpdate = false)
        {
            // Returns 1 on success and -1 on any failure, with the message in rsErr.
            Int32 iRetVal = -1;
            Int32 iTypeID = 0;
            String sTypeID = string.Empty;
            String sTypeIDs = string.Empty;
            String rsObjectsList = string.Empty;
            string rsTemp = string.Empty;
            DataSet rsCustomResult = new DataSet();
            DataSet rsCustomDocResult = new DataSet();
            DataRow[] oDrCustom = null;
            DataRow[] oDr = null;
            int[] IDOCs = null;
            int[] RevnoIndex = null;
            String rsResults = string.Empty;
            ArrayList TypeArr = new ArrayList();
            ArrayList TypeArrSec = new ArrayList();
            DataRow[] oDrUpdate = null;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                // Two paths: if characteristics are already loaded, only genealogy types missing
                // from them are fetched one by one; otherwise all types are loaded with a single
                // query in the else branch.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsUpdate.Tables[0].Rows.Count; i++)
                    {

                        // A failed parse leaves iTypeID at 0, so such rows are skipped together
                        // with real id 0.
                        int.TryParse(oDsUpdate.Tables[0].Rows[i]["DOCUMENT_GENEALOGYID"].ToString(), out iTypeID);

                        if (iTypeID == 0)
                        {
                            continue;
                        }

                        // A type that already has schema rows needs no fetch.
                        oDrCustom = oDsCustom.Tables[0].Select("OBJ_TYPE_ID=" + iTypeID.ToString());

                        if (oDrCustom.Length == 0)
                        {
                            sTypeID = oDsUpdate.Tables[0].Rows[i]["DOCUMENT_GENEALOGYID"].ToString();

                            // TypeArrSec makes each missing type fetch once even when many rows
                            // share it; it is also read by the cleanup step at the end.
                            if (!TypeArrSec.Contains(sTypeID))
                            {
                                int.TryParse(sTypeID, out iTypeID);
                                oDrUpdate = oDsUpdate.Tables[0].Select("DOCUMENT_GENEALOGYID=" + iTypeID.ToString());
                                TypeArrSec.Add(sTypeID);
                                if (oDrUpdate.Length != 0)
                                {
                                    // Both arrays are sized to all rows of this type; slots for
                                    // repeated IDOC ids stay 0.
                                    IDOCs = new int[oDrUpdate.Length];
                                    RevnoIndex = new int[oDrUpdate.Length];

                                    for (Int32 m = 0; m < oDrUpdate.Length; m++)
                                    {
                                        rsObjectsList = oDrUpdate[m]["IDOC_ID"].ToString();

                                        // rsTemp is a comma list of distinct IDOC ids, wrapped in
                                        // commas for whole-token matching. E.g. rsTemp "10,11" and
                                        // id "1" gives ",10,11,", which lacks ",1,", so it becomes
                                        // "10,11,1". The list is not reset between types.
                                        if (!("," + rsTemp + ",").Contains("," + rsObjectsList + ","))
                                        {
                                            if (rsTemp == string.Empty)
                                                rsTemp = rsObjectsList;
                                            else
                                                rsTemp = rsTemp + "," + rsObjectsList;

                                            IDOCs[m] = oTools.ConvertToInt(oDrUpdate[m]["IDOC_ID"].ToString());
                                            RevnoIndex[m] = oTools.ConvertToInt(oDrUpdate[m]["REV_NO_INDEX"].ToString());
                                        }
                                    }
                                }
                                // Cleared so GetCustomCharacteristics fills a fresh set through
                                // the ref argument.
                                rsCustomResult = null;
                                // sTypeIDs gathers every type fetched so far; it feeds
                                // CollectCustomProperty and later the NOT IN cleanup filter.
                                if (sTypeIDs == string.Empty)
                                    sTypeIDs = sTypeID;
                                else
                                    sTypeIDs = sTypeIDs + "," + sTypeID;
                                iRetVal = oDocumentTools.GetCustomCharacteristics(ref rsCustomResult, sTypeID, 0, ref rsResults);
                                if (iRetVal != 1)
                                    throw new Exception(rsResults);

                                if (rsCustomResult != null && rsCustomResult.Tables.Count > 0 && rsCustomResult.Tables[0].Rows.Count > 0)
                                {
                                    // Loads per-document property rows for the gathered types and
                                    // documents, then LOV values for the same documents.
                                    iRetVal = oDocumentTools.CollectCustomProperty(0, ref rsCustomDocResult, sTypeIDs, rsTemp);
                                    DataSet custoResultsSer = null;
                                    CustomProperties.Custom oCustomSer = new CustomProperties.Custom(ref oTools);
                                    int iRetValSer = oCustomSer.CollectLovValues(IDOCs, 0, RevnoIndex, ref custoResultsSer, ref rsErr);

                                    if (iRetValSer > 0)
                                    {
                                        if (custoResultsSer != null && custoResultsSer.Tables.Count > 0 && custoResultsSer.Tables[0].Rows.Count > 0)
                                        {
                                            DataRow[] odr = null;
                                            for (int iTempData = 0; iTempData < custoResultsSer.Tables[0].Rows.Count; iTempData++)
                                            {
                                                // Each LOV row goes to the document row with the
                                                // same OBJECT_ID, in column "CHAR_" + CHAR_ID, e.g.
                                                // CHAR_ID 7 gives "CHAR_7", and is written only when
                                                // that cell is empty or DBNull.
                                                odr = rsCustomDocResult.Tables[0].Select("OBJECT_ID=" + oTools.ConvertToInt(custoResultsSer.Tables[0].Rows[iTempData]["OBJECT_ID"].ToString()).ToString());
                                                if (odr != null && odr.Length > 0)
                                                {
                                                    if (odr[0].Table.Columns.Contains("CHAR_" + oTools.ConvertToInt(custoResultsSer.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()))
                                                    {
                                                        if (odr[0]["CHAR_" + oTools.ConvertToInt(custoResultsSer.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()].ToString() == "" || odr[0]["CHAR_" + oTools.ConvertToInt(custoResultsSer.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()] == System.DBNull.Value)
                                                            odr[0]["CHAR_" + oTools.ConvertToInt(custoResultsSer.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()] = custoResultsSer.Tables[0].Rows[iTempData]["LOV_VALUE"].ToString();
                                                    }
                                                }
                                            }
                                            rsCustomDocResult.AcceptChanges();
                                        }
                                    }



                                    // Setting OBJECT_ID as primary key makes Merge update matching
                                    // document rows instead of appending duplicates.
                                    oDsCustomDocDetails.Tables[0].PrimaryKey = new DataColumn[] { oDsCustomDocDetails.Tables[0].Columns["OBJECT_ID"] };
                                    oDsCustomDocDetails.Tables[0].Merge(rsCustomDocResult.Tables[0]);
                                }
                                // Adds the new type's characteristic rows so later rows of the
                                // same type find them at the Select above.
                                oDsCustom.Tables[0].Merge(rsCustomResult.Tables[0]);

                            }



                        }
                    }
                    oDsCustomDocDetails.AcceptChanges();
                    oDsCustom.AcceptChanges();
                }
                else
                {
                    String rsObjTypes = string.Empty;
                    string[] rsQueries = new string[2];

                    if (oDsUpdate != null && oDsUpdate.Tables.Count > 0 && oDsUpdate.Tables[0].Rows.Count > 0)
                    {
                        // ToTable(true, ...) gives the distinct genealogy ids; non-numeric ones
                        // are skipped, so only numbers reach the IN list.
                        DataTable dtb = oDsUpdate.Tables[0].DefaultView.ToTable(true, "DOCUMENT_GENEALOGYID");
                        foreach (DataRow dtr in dtb.Rows)
                        {
                            long lTypeID;
                            if (!long.TryParse(dtr[0].ToString(), out lTypeID))
                                continue;
                            if (rsObjTypes == string.Empty)
                                rsObjTypes = lTypeID.ToString();
                            else
                                rsObjTypes = rsObjTypes + "," + lTypeID.ToString();
                        }

                        // Permission columns take the per-user value first, then the summed group
                        // value for the user's groups, then 1. CHAR_VALUE starts as the default
                        // value, and the login name goes through CompileSQL inside an N'' literal.
                        rsQueries[0] = @"* , SELECT DISTINCT COCL.OBJ_TYPE_ID,CCM.CHAR_ID, CCM.CHAR_NAME, COT.FIELD_NAME, CCM.DATA_TYPE, CCM.FIELD_SIZE, CCM.DECIMAL_SIZE, CCCM.IS_MANDATORY, 
                                CCM.LOV_TYPE, CCM.TABLE_ID, CCCM.CLASS_ID,CCLM.CLASS_NAME, CCCM.IS_OBSOLETE, CCCM.MULTIPLE_LOV, COCL.O_C_LINK_ID, 
                                COCL.OBJ_TYPE_ID, COCL.OBJ_TYPE, COCL.IS_MODIFIED,
                                CASE WHEN CSU.CAN_ADD IS NULL THEN CASE WHEN CSG.CAN_ADD IS NULL THEN 1 ELSE CSG.CAN_ADD END ELSE CSU.CAN_ADD END CAN_ADD,
                                CASE WHEN CSU.CAN_MODIFY IS NULL THEN CASE WHEN CSG.CAN_MODIFY IS NULL THEN 1 ELSE CSG.CAN_MODIFY END ELSE CSU.CAN_MODIFY END CAN_MODIFY,
                                CASE WHEN CSU.CAN_VIEW IS NULL THEN CASE WHEN CSG.CAN_VIEW IS NULL THEN 1 ELSE CSG.CAN_VIEW END ELSE CSU.CAN_VIEW END CAN_VIEW,
                                CCM.DEFAULT_VALUE AS CHAR_VALUE, CCM.DEFAULT_VALUE,0 AS CUST_EXISTS
                                FROM CUSTOM_CHAR_MSTR CCM 
                                INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID 
                                INNER JOIN CUSTOM_CLASS_MSTR CCLM ON CCLM.CLASS_ID = CCCM.CLASS_ID
                                INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON CCCM.CLASS_ID = COCL.CLASS_ID
                                LEFT JOIN CUSTOM_CHAR_SEC_USER CSU ON CCM.CHAR_ID = CSU.CHAR_ID AND 
                                COCL.O_C_LINK_ID = CSU.O_C_LINK_ID AND CSU.LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + @"'
                                LEFT JOIN (SELECT CSG1.CHAR_ID, CSG1.O_C_LINK_ID, SUM(CSG1.CAN_ADD) CAN_ADD, SUM(CSG1.CAN_MODIFY) CAN_MODIFY, SUM(CSG1.CAN_VIEW) CAN_VIEW FROM CUSTOM_CHAR_SEC_USER_GRP CSG1 	
                                INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = CSG1.USER_GROUP_ID AND UIG.LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + @"' GROUP BY CSG1.CHAR_ID, CSG1.O_C_LINK_ID) CSG 
                                ON CSG.CHAR_ID = CCM.CHAR_ID AND CSG.O_C_LINK_ID = COCL.O_C_LINK_ID
                                WHERE COCL.OBJ_TYPE = 0 
										AND COCL.OBJ_TYPE_ID in (" + rsObjTypes + ")";

                        // A GetData result of 0 or less throws with the text returned in
                        // rsResults.
                        if (oTools.GetData(oTools.Native, rsQueries, ref rsCustomResult, ref rsResults) <= 0)
                        {
                            throw new Exception(rsResults);
                        }

                        if (rsCustomResult != null && rsCustomResult.Tables.Count > 0 && rsCustomResult.Tables[0].Rows.Count > 0)
                        {
                            // CHAR_VALUE is blanked on this first-load path so
                            // AssignCustomValuestoGrid writes an empty default; DEFAULT_VALUE
                            // keeps the default itself.
                            if (rsCustomResult.Tables[0].Columns.Contains("CHAR_VALUE"))
                            {
                                for (int i = 0; i < rsCustomResult.Tables[0].Rows.Count; i++)
                                {
                                    rsCustomResult.Tables[0].Rows[i]["CHAR_VALUE"] = "";
                                }
                                rsCustomResult.AcceptChanges();
                            }
                            // Sized to every row; slots for repeated IDOC ids stay 0, as in the
                            // first path.
                            IDOCs = new int[oDsUpdate.Tables[0].Rows.Count];
                            RevnoIndex = new int[oDsUpdate.Tables[0].Rows.Count];

                            for (Int32 i = 0; i < oDsUpdate.Tables[0].Rows.Count; i++)
                            {
                                rsObjectsList = oDsUpdate.Tables[0].Rows[i]["IDOC_ID"].ToString();

                                if (!("," + rsTemp + ",").Contains("," + rsObjectsList + ","))
                                {
                                    if (rsTemp == string.Empty)
                                        rsTemp = rsObjectsList;
                                    else
                                        rsTemp = rsTemp + "," + rsObjectsList;

                                    IDOCs[i] = oTools.ConvertToInt(oDsUpdate.Tables[0].Rows[i]["IDOC_ID"].ToString());
                                    RevnoIndex[i] = oTools.ConvertToInt(oDsUpdate.Tables[0].Rows[i]["REV_NO_INDEX"].ToString());
                                }
                            }



                            iRetVal = oDocumentTools.CollectCustomProperty(0, ref rsCustomDocResult, rsObjTypes, rsTemp);


                            DataSet custoResults = null;
                            CustomProperties.Custom oCustom1 = new CustomProperties.Custom(ref oTools);
                            int iRetVal2 = oCustom1.CollectLovValues(IDOCs, 0, RevnoIndex, ref custoResults, ref rsErr);


                            if (iRetVal2 > 0)
                            {
                                if (custoResults != null && custoResults.Tables.Count > 0 && custoResults.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] odr = null;
                                    for (int iTempData = 0; iTempData < custoResults.Tables[0].Rows.Count; iTempData++)
                                    {
                                        odr = rsCustomDocResult.Tables[0].Select("OBJECT_ID=" + oTools.ConvertToInt(custoResults.Tables[0].Rows[iTempData]["OBJECT_ID"].ToString()).ToString());
                                        if (odr != null && odr.Length > 0)
                                        {
                                            if (odr[0].Table.Columns.Contains("CHAR_" + oTools.ConvertToInt(custoResults.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()))
                                            {
                                                if (odr[0]["CHAR_" + oTools.ConvertToInt(custoResults.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()].ToString() == "" || odr[0]["CHAR_" + oTools.ConvertToInt(custoResults.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()] == System.DBNull.Value)
                                                    odr[0]["CHAR_" + oTools.ConvertToInt(custoResults.Tables[0].Rows[iTempData]["CHAR_ID"].ToString()).ToString()] = custoResults.Tables[0].Rows[iTempData]["LOV_VALUE"].ToString();
                                            }
                                        }
                                    }
                                    rsCustomDocResult.AcceptChanges();
                                }
                            }

                            // Merges into the sets directly; unlike the first path, no primary key
                            // is set before this merge.
                            oDsCustomDocDetails.Merge(rsCustomDocResult.Tables[0]);
                            oDsCustom.Merge(rsCustomResult.Tables[0]);

                        }
                        oDsCustomDocDetails.AcceptChanges();
                        oDsCustom.AcceptChanges();
                    }

                }
                // Cleanup: drops characteristic rows for types not present in the update set. E.g.
                // rows of types 5 and 7 with schema rows for 5, 7 and 9 give the filter "NOT
                // IN(5,7)", which removes the type 9 rows.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    sTypeID = string.Empty;
                    for (int i = 0; i < oDsUpdate.Tables[0].Rows.Count; i++)
                    {
                        sTypeID = oDsUpdate.Tables[0].Rows[i]["DOCUMENT_GENEALOGYID"].ToString();
                        // On the first-load path TypeArrSec is still empty, so this builds the
                        // list from every row's type, once each.
                        if (!TypeArrSec.Contains(sTypeID))
                        {
                            if (sTypeIDs == string.Empty)
                                sTypeIDs = sTypeID;
                            else
                                sTypeIDs = sTypeIDs + "," + sTypeID;

                            TypeArrSec.Add(sTypeID);
                        }


                    }
                    // With no type ids oDr stays null and nothing is removed.
                    if (sTypeIDs.Length > 0)
                        oDr = oDsCustom.Tables[0].Select("OBJ_TYPE_ID NOT IN(" + sTypeIDs + ")");

                    if (oDr != null)
                        if (oDr.Length != 0)
                        {
                            for (int i = 0; i < oDr.Length; i++)
                            {
                                oDsCustom.Tables[0].Rows.Remove(oDr[i]);
                            }
                        }
                    oDsCustom.AcceptChanges();
                }
                // Callers passing bIsFromUpdate true get only the prepared data sets; the grid
                // cells and binding are left unchanged.
                if (!bIsFromUpdate)
                {
                    AssignCustomValuestoGrid();
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // The error is logged and its message returned in rsErr with -1, which
                    // ViewCreation turns into a thrown exception.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "PrepareCustomCharacteristics", "Document Tool class", "Document");
                }
                catch { }
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
            }
        }
        #endregion
    }
}
