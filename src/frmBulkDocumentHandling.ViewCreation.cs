/*
 * Switches the bulk document form between a normal view and a custom attributes view, and offers
 * template generation and Excel export for the search results. ViewCreation reads
 * iUpdateCustomMode to choose the direction and flips it at the end. It keeps each view's grouping
 * in sGroupColumnsNoraml and sGroupColumnsCustom, so toggling back restores that grouping. In the
 * lookup mode it works on gvDocuments alone; otherwise it also rebuilds the Tasks table as one row
 * per document genealogy and relates it to Documents through a new DataRelation. Characteristic
 * values come from oDsCustomChar, which PrepareCustomCharacteristics fills, and, when blCorporate
 * is set, from oDsCustom. Failures are logged through oTools.ErrorLog instead of being thrown to
 * the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using static WBizLogics.CEnum;

namespace Document
{

    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        #region Private Methods

        /// <summary>
        /// Logic for create columns in grid
        /// </summary>   
       
        private void ViewCreation()
        {

            // Each call toggles the view once: mode 0 builds the custom attributes view and sets
            // the mode to 1, and any other value restores the normal view and sets the mode to 0.
            // Documents data and grid settings are changed in place, and nothing is returned.
            CustomProperties.Custom oCustomProperties = new CustomProperties.Custom(ref oTools);
            string sMessage = string.Empty;
            // All pending row changes in the grid dataset are committed before the toggle; this
            // call sits outside the try, so an exception here reaches the caller.
            oDsGrid.AcceptChanges();
            // sTagertIDs collects the distinct genealogy IDs as a comma-separated list, used only
            // to avoid duplicate Tasks rows.
            string sTagertIDs = string.Empty, sTargetID = string.Empty;
            int iResult = -1;
            DataSet oDsLocal = new DataSet();
            int iColIndex = 0;
            DataRow[] dRow = null;
            // Sorting and data refresh of gvDocuments stay suspended until the finally block,
            // which ends them even on the early return or after an exception.
            gvDocuments.BeginSort();
            gvDocuments.BeginDataUpdate();
            try
            {

                if (oDsGrid != null && oDsGrid.Tables.Count > 0)
                {
                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // A document with genealogy ID 0 blocks the toggle entirely: the method
                        // returns with the mode, button and grouping unchanged, and only the
                        // finally block runs.
                        dRow = oDsGrid.Tables["Documents"].Select("DOCUMENT_GENEALOGYID=0");
                        if (dRow.Length > 0)
                        {
                            return;
                        }
                    }
                }
                if (iUpdateCustomMode == 0)
                {
                    // The current normal-view grouping is saved by field name so the switch back
                    // can regroup gvDocuments the same way; the array is sized to the grouped
                    // count, so it has no empty slots.
                    sGroupColumnsNoraml = new string[gvDocuments.GroupedColumns.Count];
                    for (int iIndx = 0; iIndx < gvDocuments.GroupedColumns.Count; iIndx++)
                    {
                        sGroupColumnsNoraml[iIndx] = gvDocuments.GroupedColumns[iIndx].FieldName;

                    }


                    if ((eCallFrom == MultipleDocumentAccessMode.MultipleDocumentLookUp))
                    {
                        // Characteristic columns are placed one after another behind the columns
                        // already visible; e.g. with 6 visible columns the first goes to index 7,
                        // the next to 8.
                        iColIndex = gvDocuments.VisibleColumns.Count;
                        gvDocuments.OptionsView.ShowGroupPanel = true;
                        gvDocuments.GroupFormat = "{0}:{1}{2}";
                        // This grouping by genealogy is temporary: once the columns are filled,
                        // all grouping is cleared and rebuilt from sGroupColumnsCustom, or from
                        // gcDocgen alone when none was saved.
                        gcDocgen.Group();
                        gcDocgen.GroupIndex = 0;

                        // PrepareCustomCharacteristics fills oDsCustomChar; any result other than
                        // 1 ends the switch in the outer catch, which logs sMessage and leaves the
                        // mode and button text unchanged.
                        iResult = PrepareCustomCharacteristics(ref sMessage);
                        if (iResult != 1) throw new Exception(sMessage);
                        if (oDsCustomChar != null)
                        {
                            if (oDsCustomChar.Tables.Count > 0)
                            {
                                if (oDsCustomChar.Tables[0].Rows.Count > 0)
                                {
                                    for (int iChar = 0; iChar < oDsCustomChar.Tables[0].Rows.Count; iChar++)
                                    {
                                        // Each characteristic's grid column is found by the name
                                        // tlcChar_1 plus FIELD_NAME; a FIELD_NAME with no such
                                        // column makes the property access throw, which ends the
                                        // switch in the outer catch.
                                        string sColName = oDsCustomChar.Tables[0].Rows[iChar]["FIELD_NAME"].ToString();
                                        sColName = "tlcChar_1" + sColName;
                                        gvDocuments.Columns.ColumnByName(sColName).Visible = true;
                                        // Grouping is disabled on characteristic columns while the
                                        // custom view is shown; the switch back to normal view
                                        // enables it again.
                                        gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
                                        gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowMove = true;
                                        gvDocuments.Columns.ColumnByName(sColName).VisibleIndex = iColIndex + 1;
                                        gvDocuments.Columns.ColumnByName(sColName).OptionsFilter.AllowFilter = true;
                                        gvDocuments.Columns.ColumnByName(sColName).OptionsFilter.AllowAutoFilter = true;
                                        gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.ShowInCustomizationForm = true;

                                        iColIndex = iColIndex + 1;
                                    }

                                    // Every Documents row is filled cell by cell: for each column,
                                    // oDsCustomChar is searched for the row whose OBJ_TYPE_ID is
                                    // the document's genealogy ID and whose FIELD_NAME is the
                                    // column name.
                                    foreach (System.Data.DataRow drInfo in oDsGrid.Tables["Documents"].Rows)
                                    {

                                        foreach (DataColumn dc in drInfo.Table.Columns)
                                        {
                                            // The filter is built from the parsed genealogy ID and
                                            // the column name; e.g. ID 12 and column CHAR3 give
                                            // OBJ_TYPE_ID=12AND FIELD_NAME='CHAR3'. A non-numeric
                                            // ID makes int.Parse throw, and only the outer catch
                                            // handles it.
                                            dRow = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + int.Parse(drInfo["DOCUMENT_GENEALOGYID"].ToString()) + "AND FIELD_NAME='" + dc.ColumnName + "'");
                                            if (dRow.Length == 0)
                                            {
                                                // A characteristic that the document's genealogy
                                                // does not define gets Not Applicable in its CHAR
                                                // column, except in columns whose names contain
                                                // _LOV_ID. The change is committed on the row at
                                                // once.
                                                if (dc.ColumnName.Contains("CHAR"))
                                                {
                                                    if (!dc.ColumnName.Contains("_LOV_ID"))
                                                    {

                                                        drInfo[dc.ColumnName] = "Not Applicable";
                                                        drInfo.AcceptChanges();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (dc.ColumnName.Contains("CHAR"))
                                                    {
                                                        // Only an empty cell is filled from CHAR_VALUE, so a
                                                        // value the document row already holds is kept.
                                                        if (dRow[0]["FIELD_NAME"].ToString() == dc.ColumnName.ToString())
                                                        {
                                                            if (drInfo[dc.ColumnName].ToString() == string.Empty)
                                                            {
                                                                // Rows with DATA_TYPE 3 are handled as dates.
                                                                // CHAR_VALUE is parsed and stored as the DateTime's
                                                                // string form, an empty CHAR_VALUE gives DBNull, and
                                                                // text that fails to parse is stored as the string
                                                                // of DateTime.MinValue, which TryParse leaves in
                                                                // ddt.
                                                                if (dRow[0]["DATA_TYPE"].ToString() == "3")
                                                                {

                                                                    DateTime ddt;
                                                                    ddt = new DateTime();

                                                                    if (dRow != null && dRow[0]["CHAR_VALUE"].ToString().Length > 0)
                                                                    {
                                                                        DateTime.TryParse(dRow[0]["CHAR_VALUE"].ToString(), out ddt);
                                                                        drInfo[dc.ColumnName] = ddt.ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        drInfo[dc.ColumnName] = DBNull.Value;
                                                                    }
                                                                }
                                                                else

                                                                    drInfo[dc.ColumnName] = dRow[0]["CHAR_VALUE"];

                                                                drInfo.AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    // ignore ex at the time of column name like chat group
                                                }
                                            }


                                        }
                                        // When blCorporate is set, values from oDsCustom are
                                        // written last for this row. They are matched to
                                        // oDsCustomChar by CHAR_NAME, with single quotes doubled
                                        // for the filter, so they overwrite whatever the loop
                                        // above put in the same FIELD_NAME column. A CHAR_NAME
                                        // with no match is skipped.
                                        if (blCorporate)
                                        {
                                            if (oDsCustom != null)
                                            {
                                                if (oDsCustom.Tables.Count > 0)
                                                {
                                                    if (oDsCustom.Tables[0].Rows.Count > 0)
                                                    {
                                                        string sCharName;
                                                        DataRow[] dtcol = null;
                                                        foreach (System.Data.DataRow drCustom in oDsCustom.Tables[0].Rows)
                                                        {
                                                            sCharName = string.Empty;
                                                            sCharName = drCustom["CHAR_NAME"].ToString();
                                                            dtcol = oDsCustomChar.Tables[0].Select("CHAR_NAME='" + sCharName.ToString().Replace("'", "''") + "'");
                                                            if (dtcol.Length > 0)
                                                            {
                                                                drInfo[dtcol[0]["FIELD_NAME"].ToString()] = drCustom["CHAR_VALUE"].ToString();

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Commits the corporate overrides, which are not accepted row
                                    // by row like the other filled values.
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }
                    }
                    else
                    {
                        // In task mode, characteristic columns are appended behind the columns
                        // already visible in gvTaskrelDocuments, and the Tasks table is refilled
                        // with genealogy rows.
                        iColIndex = gvTaskrelDocuments.VisibleColumns.Count;
                        sTargetID = string.Empty;
                        try
                        {
                            oDsGobal = null;
                            // A copy of the full dataset is kept in oDsGobal before Tasks is
                            // changed. The task relation is removed and constraints are turned off
                            // so that Tasks can be cleared and refilled without that relation or
                            // constraint checks tying it to Documents.
                            oDsGobal = oDsGrid.Copy();
                            oDsGrid.Relations.Remove(oDrTaskRelation);

                            oDsGrid.AcceptChanges();


                            oDsGrid.EnforceConstraints = false;

                            if (oDsGrid != null)
                            {
                                // Tasks is rebuilt only when it already has rows; otherwise it
                                // stays empty, but the genealogy relation below is still
                                // attempted.
                                if (oDsGrid.Tables["Tasks"].Rows.Count > 0)
                                {
                                    oDsGrid.Tables["Tasks"].Rows.Clear();
                                    foreach (System.Data.DataRow dr in oDsGrid.Tables["Documents"].Rows)
                                    {
                                        sTargetID = dr["DOCUMENT_GENEALOGYID"].ToString();

                                        // An ID is added only when it is not already an entry
                                        // in the comma-separated list built so far.
                                        if (!("," + sTagertIDs + ",").Contains("," + sTargetID + ","))
                                        {
                                            // e.g. with sTagertIDs holding 4,7, the ID 7 is
                                            // skipped because ,4,7, contains ,7, while 17 is added
                                            // because ,17, is not found; the wrapping commas
                                            // prevent such partial matches.
                                            if (sTagertIDs == string.Empty)
                                                sTagertIDs = sTargetID;
                                            else
                                                sTagertIDs = sTagertIDs + "," + sTargetID;

                                            // Each new Tasks row carries the genealogy ID as
                                            // GENO_KEY and its text as GENO_STRING, giving one row
                                            // per distinct ID in the order of first appearance.
                                            DataRow dRws = oDsGrid.Tables["Tasks"].NewRow();

                                            dRws["GENO_KEY"] = dr["DOCUMENT_GENEALOGYID"];
                                            dRws["GENO_STRING"] = dr["DOCUMENT_GENEALOGY"];
                                            oDsGrid.Tables["Tasks"].Rows.Add(dRws);
                                        }
                                    }
                                }

                                try
                                {
                                    // The new relation links each genealogy row in Tasks to the
                                    // documents with that genealogy ID. Any exception from
                                    // creating or adding it is ignored, so the grid is still set
                                    // up without it.
                                    oDrGenealogyRelation = new DataRelation("TaskDetailsRelation", oDsGrid.Tables["Tasks"].Columns["GENO_KEY"], oDsGrid.Tables["Documents"].Columns["DOCUMENT_GENEALOGYID"]);
                                    oDsGrid.Relations.Add(oDrGenealogyRelation);

                                }
                                catch
                                {
                                }
                                oDsGrid.AcceptChanges();
                                // The task grid shows the genealogy column first at a fixed width
                                // and hides the task name and serial number columns, also from the
                                // customization form; the switch back reverses this.
                                gcGenealogy.VisibleIndex = 0;
                                gcGenealogy.Width = 849;
                                gcGenealogy.OptionsColumn.ShowInCustomizationForm = true;
                                gcTaskName.VisibleIndex = 1;
                                gcTASK_NAME.Visible = false;
                                gcTASK_NAME.OptionsColumn.ShowInCustomizationForm = false;
                                gcSerialNo.Visible = false;
                                gcSerialNo.OptionsColumn.ShowInCustomizationForm = false;


                                // DataSource is cleared before it is reassigned so grdTask binds
                                // afresh to the rebuilt rows. The name TASKS finds the Tasks table
                                // because a DataTableCollection name lookup ignores case when only
                                // one table matches.
                                grdTask.DataSource = null;
                                grdTask.DataSource = oDsGrid.Tables["TASKS"].DefaultView;


                            }


                        }
                        catch (Exception exce1111)
                        {
                            try
                            {
                                // Errors in the Tasks rebuild are only logged, and the method goes
                                // on to fill the characteristic columns; a failure of the logger
                                // itself is ignored.
                                oTools.ErrorLog(exce1111.ToString(), exce1111.Message, " ", this.Name, " Document");
                            }
                            catch
                            {
                            }
                        }

                        // This is the task-grid version of the document-grid fill above; here
                        // every unmatched CHAR column other than LOV ID columns gets "Not
                        // Applicable", and date values are not converted.
                        iResult = PrepareCustomCharacteristics(ref sMessage);
                        if (iResult != 1) throw new Exception(sMessage);
                        if (oDsCustomChar != null)
                        {
                            if (oDsCustomChar.Tables.Count > 0)
                            {
                                if (oDsCustomChar.Tables[0].Rows.Count > 0)
                                {
                                    for (int iChar = 0; iChar < oDsCustomChar.Tables[0].Rows.Count; iChar++)
                                    {
                                        string sColName = oDsCustomChar.Tables[0].Rows[iChar]["FIELD_NAME"].ToString();
                                        sColName = "tlcChar_1" + sColName;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).Visible = true;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).VisibleIndex = iColIndex + 1;
                                        iColIndex = iColIndex + 1;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).OptionsFilter.AllowAutoFilter = true;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).OptionsFilter.AllowFilter = true;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).OptionsColumn.ShowInCustomizationForm = true;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowMove = true;
                                    }
                                    foreach (System.Data.DataRow drInfo in oDsGrid.Tables["Documents"].Rows)
                                    {

                                        foreach (DataColumn dc in drInfo.Table.Columns)
                                        {
                                            dRow = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + int.Parse(drInfo["DOCUMENT_GENEALOGYID"].ToString()) + "AND FIELD_NAME='" + dc.ColumnName + "'");
                                            if (dRow.Length == 0)
                                            {

                                                if (dc.ColumnName.Contains("CHAR") && !dc.ColumnName.Contains("_LOV_ID"))
                                                {
                                                    drInfo[dc.ColumnName] = "Not Applicable";
                                                    drInfo.AcceptChanges();
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (dc.ColumnName.Contains("CHAR"))
                                                    {
                                                        if (dRow[0]["FIELD_NAME"].ToString() == dc.ColumnName.ToString())
                                                        {

                                                            if (drInfo[dc.ColumnName].ToString() == string.Empty)
                                                            {
                                                                drInfo[dc.ColumnName] = dRow[0]["CHAR_VALUE"];
                                                                drInfo.AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }


                                        }
                                        // As in the lookup path, corporate values overwrite this
                                        // row's cells after the per-cell fill and are committed
                                        // only by the AcceptChanges after the loop.
                                        if (blCorporate)
                                        {
                                            if (oDsCustom != null)
                                            {
                                                if (oDsCustom.Tables.Count > 0)
                                                {
                                                    if (oDsCustom.Tables[0].Rows.Count > 0)
                                                    {
                                                        string sCharName;
                                                        DataRow[] dtcol = null;
                                                        foreach (System.Data.DataRow drCustom in oDsCustom.Tables[0].Rows)
                                                        {
                                                            sCharName = string.Empty;
                                                            sCharName = drCustom["CHAR_NAME"].ToString();
                                                            dtcol = oDsCustomChar.Tables[0].Select("CHAR_NAME='" + sCharName.ToString().Replace("'", "''") + "'");
                                                            if (dtcol.Length > 0)
                                                            {
                                                                drInfo[dtcol[0]["FIELD_NAME"].ToString()] = drCustom["CHAR_VALUE"].ToString();

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    oDsGrid.AcceptChanges();

                                }
                            }
                        }

                    }
                    // Mode and button are switched only when the code gets this far; an exception
                    // thrown earlier leaves the mode at 0, so the next toggle tries the custom
                    // view again.
                    iUpdateCustomMode = 1;
                    tbnUpdateCustom.Text = "Switch to Normal View";
                    // Image index 1 goes with the custom view and index 0 with the normal view,
                    // matching the button text.
                    tbnUpdateCustom.Image = imlView.Images[1];



                    DevExpress.XtraGrid.Columns.GridColumn gridColumn;

                    try
                    {
                        // Grouped columns are ungrouped from last to first because setting
                        // GroupIndex to -1 removes a column from GroupedColumns, which would shift
                        // the indexes of a forward loop. Each one is made visible again before it
                        // is ungrouped.
                        for (int indx = (gvDocuments.GroupedColumns.Count - 1); indx >= 0; indx--)
                        {

                            gvDocuments.GroupedColumns[indx].Visible = true;
                            gvDocuments.GroupedColumns[indx].GroupIndex = -1;

                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    // sGroupColumnsCustom holds the grouping saved on the last switch to normal
                    // view, with DOCUMENT_GENEALOGY first. It is null on the first switch, and its
                    // blank slots are skipped.
                    if (sGroupColumnsCustom != null)
                    {
                        for (int iIndx = 0; iIndx < sGroupColumnsCustom.Length; iIndx++)
                        {
                            if (string.IsNullOrWhiteSpace(sGroupColumnsCustom[iIndx])) continue;

                            gridColumn = null;
                            gridColumn = gvDocuments.Columns[sGroupColumnsCustom[iIndx]];
                            gridColumn.Group();
                        }
                    }
                    // With no saved custom grouping, the view falls back to grouping by genealogy
                    // alone.
                    if (gvDocuments.GroupedColumns.Count == 0)
                        gcDocgen.Group();
                    gvDocuments.ExpandAllGroups();

                }
                else
                {

                    // The custom grouping is saved with DOCUMENT_GENEALOGY forced into the first
                    // slot and the other grouped fields after it. e.g. grouping by
                    // DOCUMENT_GENEALOGY then STATUS gives [DOCUMENT_GENEALOGY, STATUS, null], and
                    // the trailing null is the slot left over by the field that was skipped.
                    sGroupColumnsCustom = new string[gvDocuments.GroupedColumns.Count + 1];
                    sGroupColumnsCustom[0] = "DOCUMENT_GENEALOGY";
                    int iCol = 1;
                    for (int j = 0; j < gvDocuments.GroupedColumns.Count; j++)
                    {
                        if (gvDocuments.GroupedColumns[j].FieldName != "DOCUMENT_GENEALOGY")
                        {
                            sGroupColumnsCustom[iCol] = gvDocuments.GroupedColumns[j].FieldName;
                            iCol++;
                        }
                    }
                    for (int iII = 0; iII < tlmView.DropDownItems.Count; iII++)
                    {
                        // Only items whose runtime type is exactly ToolStripMenuItem lose their
                        // image; the comparison is on the full type name, so separators, other
                        // item types and subclasses keep theirs.
                        if (tlmView.DropDownItems[iII].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                            ((System.Windows.Forms.ToolStripMenuItem)tlmView.DropDownItems[iII]).Image = null;
                    }
                    if ((eCallFrom == MultipleDocumentAccessMode.MultipleDocumentLookUp))
                    {
                        // In lookup mode, sorting is cleared and the characteristic columns are
                        // hidden, ungrouped and made groupable again; their filled cell values
                        // stay in oDsGrid.
                        gvDocuments.SortInfo.Clear();
                        gcDocgen.Visible = true;
                        if (oDsCustomChar != null)
                        {
                            if (oDsCustomChar.Tables.Count > 0)
                            {
                                if (oDsCustomChar.Tables[0].Rows.Count > 0)
                                {
                                    for (int iChar = 0; iChar < oDsCustomChar.Tables[0].Rows.Count; iChar++)
                                    {
                                        string sColName = oDsCustomChar.Tables[0].Rows[iChar]["FIELD_NAME"].ToString();
                                        sColName = "tlcChar_1" + sColName;
                                        gvDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                                        gvDocuments.Columns.ColumnByName(sColName).Visible = false;
                                        gvDocuments.Columns.ColumnByName(sColName).GroupIndex = -1;
                                    }
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // RemoveReleationDataSetRelation must return 1; any other result or
                            // exception is logged, and the switch back continues anyway.
                            iResult = RemoveReleationDataSetRelation(ref sMessage);
                            if (iResult != 1) throw new Exception(sMessage);

                        }
                        catch (Exception excep)
                        {
                            try
                            {
                                oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, " Document");
                            }
                            catch
                            {
                            }
                        }
                        if (oDsCustomChar != null)
                        {
                            if (oDsCustomChar.Tables.Count > 0)
                            {
                                if (oDsCustomChar.Tables[0].Rows.Count > 0)
                                {

                                    for (int iChar = 0; iChar < oDsCustomChar.Tables[0].Rows.Count; iChar++)
                                    {
                                        string sColName = oDsCustomChar.Tables[0].Rows[iChar]["FIELD_NAME"].ToString();
                                        sColName = "tlcChar_1" + sColName;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).Visible = false;
                                        gvTaskrelDocuments.Columns.ColumnByName(sColName).GroupIndex = -1;
                                    }
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }

                        // Restores the task grid's normal layout, the reverse of the custom one:
                        // genealogy hidden, task name and serial number shown, then the grid is
                        // rebound to Tasks.
                        gcGenealogy.Visible = false;
                        gcGenealogy.OptionsColumn.ShowInCustomizationForm = false;
                        gcTASK_NAME.Visible = true;
                        gcTASK_NAME.OptionsColumn.ShowInCustomizationForm = true;
                        gcSerialNo.Visible = true;
                        gcSerialNo.OptionsColumn.ShowInCustomizationForm = true;

                        grdTask.DataSource = null;
                        grdTask.DataSource = oDsGrid.Tables["TASKS"].DefaultView;
                    }

                    // Mode 0 makes the next call build the custom view again; the button text and
                    // image show which view a click switches to.
                    iUpdateCustomMode = 0;
                    navBarItemGenOptions.Enabled = true;
                    tbnUpdateCustom.Text = "Switch to Custom Attributes View";
                    tbnUpdateCustom.Image = imlView.Images[0];

                    DevExpress.XtraGrid.Columns.GridColumn gridColumn;

                    try
                    {
                        // Same reverse ungrouping as in the custom switch; after it, the normal
                        // grouping saved at the start of that switch is restored.
                        for (int indx = (gvDocuments.GroupedColumns.Count - 1); indx >= 0; indx--)
                        {

                            gvDocuments.GroupedColumns[indx].Visible = true;
                            gvDocuments.GroupedColumns[indx].GroupIndex = -1;

                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    // sGroupColumnsNoraml has no blank slots, so nothing is skipped. A name with
                    // no matching column makes Group throw into the outer catch, after the mode
                    // has already been set to 0.
                    if (sGroupColumnsNoraml != null)
                    {
                        for (int iDTInde = 0; iDTInde < sGroupColumnsNoraml.Length; iDTInde++)
                        {
                            gridColumn = null;
                            gridColumn = gvDocuments.Columns[sGroupColumnsNoraml[iDTInde]];
                            gridColumn.Group();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Any error not handled inside the branches ends up here and is only logged; a
                    // failure of the logger itself is ignored.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                oDsLocal = null;
                // Ending the data update and then the sort applies the suspended changes to
                // gvDocuments once, on every exit path.
                gvDocuments.EndDataUpdate();
                gvDocuments.EndSort();
            }


        }

        /// <summary>
        /// Generate Custom Properties Template for Search Results.
        /// </summary>
        private void GenerateCustomPropertiesTemplate(string sColumns)
        {
            // Picks the document or task template generator by eCallFrom. For documents it passes
            // 1, the column list and false, and sColumns is not used on the task path. A result
            // other than 1 becomes an exception, so it is logged and a message box shows sMessage
            // as the generator left it, not the exception text.
            int iResult = -1;
            string sMessage = string.Empty;

            try
            {
                if ((eCallFrom == MultipleDocumentAccessMode.MultipleDocumentLookUp))
                {
                    iResult = GenerateExcelTemplateDocuments(1, sColumns, false, ref sMessage);
                    if (iResult != 1) throw new Exception(sMessage);
                }
                else
                {
                    iResult = GenerateExcelTemplateTaskDocuments(1, ref sMessage);
                    if (iResult != 1) throw new Exception(sMessage);
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {

            }


        }

        /// <summary>
        /// Same as GenerateCustomPropertiesTemplate, except that the document path calls the _New
        /// generator with iTemplateID; the task path ignores both sColumns and iTemplateID.
        /// </summary>
        private void GenerateCustomPropertiesTemplate_New(string sColumns, int iTemplateID)
        {
            int iResult = -1;
            string sMessage = string.Empty;

            try
            {
                if ((eCallFrom == MultipleDocumentAccessMode.MultipleDocumentLookUp))
                {
                    iResult = GenerateExcelTemplateDocuments_New(1, sColumns, false, ref sMessage, iTemplateID);
                    if (iResult != 1) throw new Exception(sMessage);
                }
                else
                {
                    iResult = GenerateExcelTemplateTaskDocuments(1, ref sMessage);
                    if (iResult != 1) throw new Exception(sMessage);
                }
            }
            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {

            }


        }

        /// <summary>
        /// Use to Export Search Results to Excel.
        /// </summary>
        private void ExportSearchResultsToExcel()
        {
            // Asks for a file name, by default one stamped with the current date and time, then
            // exports gvDocuments to that file in XLS format. Cancelling the dialog writes
            // nothing.
            try
            {
                SaveFileDialog myCmd = new SaveFileDialog();
                myCmd.RestoreDirectory = true;
                myCmd.OverwritePrompt = true;
                // The existence checks are off, so any path typed in is accepted, and problems
                // appear only during the export, where the catch below ignores them.
                myCmd.CheckFileExists = false;
                myCmd.CheckPathExists = false;
                myCmd.FileName = "Document Search Results - " + System.DateTime.Now.ToString("dd-MMM-yyyy HHmmssnn") + ".XLS";
                if (myCmd.ShowDialog() == DialogResult.OK)
                {
                    gvDocuments.ExportToXls(myCmd.FileName);
                }
            }
            catch
            {
                //Should continue ignore exceptions here
            }
        }

        #endregion
    }
}
