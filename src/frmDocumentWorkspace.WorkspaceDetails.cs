/*
 * Loads the document workspace grid and keeps it in step with the database after a document is
 * sent, checked out or checked in. DisplayWorkspaceDetails first moves itself onto the UI thread
 * and sets up the advanced-view and custom character columns. It then either patches the selected
 * grid rows in place from a supplied table and returns, or deletes them, or builds a
 * RUN_ID/ROUTING_ID/ROUTING_SUB_ID filter for a re-query. Next it fetches data when the held
 * dataset is empty, rebinds the grid, reselects the remembered document and reports counts through
 * oTools.RefreshWorkspace_Event. FillDocWorkSpace binds a complete dataset passed in from outside.
 * Both methods share oDsDocuments, iDocId, iAsyncCallCount and iInitialCount, and both detach
 * gridView1_SelectionChanged while they change the selection in code.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Shared;
using DevExpress.Data;
using Nucleus_GateWay;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Globalization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using Utilities;

namespace Document
{
    public partial class frmDocumentWorkspace : Form, IDocumentWorkspace
    {
        #region delegate Section

        #endregion
        /// <summary>
        /// Refreshes the grid. When oDtDocuments holds rows, the selected grid rows with the same
        /// IDOC_ID are updated from it and no query runs. When it is null and bSend or iReloadData
        /// is 1, the selected rows are removed and the data is re-queried. When bForRefresh is
        /// true, the advanced-view columns are not hidden. All exceptions are logged through
        /// oTools.ErrorLog, never rethrown.
        /// </summary>
        public void DisplayWorkspaceDetails(DataTable oDtDocuments = null, bool bForRefresh = false)
        {
            string sError = "";
            DataTable oDtWarnings = new DataTable();
            DataRow drDocuments = null;
            string[] sArrQuery = new string[1];
            // A total row count above this value starts the asynchronous load and shows Panel1 of
            // SplitGrid. At or below it, the synchronous result is used on its own.
            int iCutOff = 10000;
            string sFields = string.Empty;
            string sCustomCharFields = string.Empty;
            string sCustCharFilterStr = string.Empty;
            // Stays empty. It is only passed through to GetDocumentWorkspaceAsync.
            string sCulture = string.Empty;
            StringBuilder sbAppend = new StringBuilder();
            // The label is touched only on the UI thread. On a worker thread, the call marshaled
            // below hides it instead.
            if (!grdDocuments.InvokeRequired)
            {
                lblDocDetails.Enabled = false;
                lblDocDetails.Visible = false;
            }
            // Raising 0 to 1 on the first call lets the comparison with oTools.iDocAsyncCallCount
            // near the end work. FillDocWorkSpace raises the counter on each of its calls.
            if (iAsyncCallCount == 0)
            {
                iAsyncCallCount = iAsyncCallCount + 1;
            }
            frmUtilitiesProcessing oProcessing = null;
            try
            {
                // From a worker thread, the same arguments are sent to the UI thread and the whole
                // method runs there. This outer call then skips everything but the finally block,
                // which still resets bIsCloseRoute.
                if (grdDocuments.InvokeRequired)
                {
                    grdDocuments.Invoke(new delDisplayWorkspaceDetails(this.DisplayWorkspaceDetails), new object[] { oDtDocuments, bForRefresh });
                }
                else
                {
                    // The processing window appears only during the first load of the form.
                    if (bOnLoad)
                    {
                        using (oProcessing = new Utilities.frmUtilitiesProcessing())
                        {
                            oProcessing.Show(this);
                            oProcessing.BringToFront();
                            oProcessing.Refresh();
                        }
                    }
                    int iRes = -1;
                    // Runs before ReadCustomChar fills sCustomCharFields and sCustCharFilterStr.
                    // Both strings are later passed by ref to GetDocumentWorkspaceData.
                    RemoveCustomCharFields();
                    #region Advanced view
                    if (iAdvancedView == 1)
                    {
                        DisplayAdvancedViewColumns();
                    }
                    else
                    {
                        // On a refresh, the advanced-view columns keep their current state.
                        if (bForRefresh == false)
                            HideAdvancedViewColumns();
                    }
                    ReadCustomChar(ref sCustomCharFields, ref sCustCharFilterStr);
                    if (iAdvancedView == 1)
                    {
                        // In advanced view, the columns held in grdlstcl are added to gridView1.
                        if (grdlstcl != null && grdlstcl.Count > 0)
                        {
                            GridColumn[] arr = grdlstcl.ToArray();
                            gridView1.Columns.AddRange(arr);
                            gridView1.RefreshData();
                        }
                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                        {
                            // The column for each custom field is found by adding "tlcChar_1" in
                            // front of its FIELD_NAME. For example, FIELD_NAME "CHAR_5" maps to
                            // column "tlcChar_1CHAR_5". Each such column can be grouped and moved,
                            // is 100 pixels wide, and is listed in the customization form.
                            gridView1.GroupFormat = "{0}:{1}{2}";
                            this.gridView1.OptionsView.ShowGroupPanel = true;
                            for (int iCnt = 0; iCnt < oDsCustomChar.Tables[0].Rows.Count; iCnt++)
                            {
                                string sFieldName = oDsCustomChar.Tables[0].Rows[iCnt]["FIELD_NAME"].ToString().Trim();
                                sFieldName = "tlcChar_1" + sFieldName;
                                gridView1.Columns.ColumnByName(sFieldName).OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                                gridView1.Columns.ColumnByName(sFieldName).OptionsColumn.AllowMove = true;
                                gridView1.Columns.ColumnByName(sFieldName).Width = 100;
                                gridView1.Columns.ColumnByName(sFieldName).OptionsColumn.ShowInCustomizationForm = true;
                            }
                        }
                        gridView1.RefreshData();
                    }
                    #endregion
                    #region Get documents
                    try
                    {
                        // With no focused view the method returns at once. The outer finally block
                        // still runs.
                        GridView oGridView = (GridView)grdDocuments.FocusedView;
                        if (oGridView == null)
                            return;
                        // Selected-row handling runs only after the first load, and not while a
                        // route is being closed (bIsCloseRoute) or when the call comes from a view
                        // (bFromView).
                        if (!bOnLoad)
                        {
                            if (bIsCloseRoute == false)
                            {
                                if (bFromView == false)
                                {
                                    // With several rows selected, the filter is one OR'd group.
                                    // For rows 7/3/1 and 8/4/2 it becomes " AND ( (RUN_ID=7 AND
                                    // ROUTING_ID= 3 AND ROUTING_SUB_ID=1)OR (RUN_ID=8 AND
                                    // ROUTING_ID= 4 AND ROUTING_SUB_ID=2) )". The selected
                                    // IDOC_IDs are gathered as a comma list at the same time.
                                    if (oGridView.GetSelectedRows().Length > 1)
                                    {
                                        try
                                        {
                                            sbAppend.Append(" AND (");
                                            string idoc_ids = string.Empty;
                                            for (int i = 0; i < oGridView.GetSelectedRows().Length; i++)
                                            {
                                                drDocuments = oGridView.GetDataRow(oGridView.GetSelectedRows()[i]);
                                                //Collect the IDOC_IDs of the selected rows
                                                idoc_ids = idoc_ids + drDocuments["IDOC_ID"].ToString() + ",";
                                                if (drDocuments != null)
                                                    sbAppend.Append((i > 0 ? "OR" : "") + " (RUN_ID=" + drDocuments["RUN_ID"].ToString() + " AND ROUTING_ID= " + drDocuments["ROUTING_ID"].ToString() + " AND ROUTING_SUB_ID=" + drDocuments["ROUTING_SUB_ID"].ToString() + ")");
                                            }
                                            // Drops the trailing comma, so "12,15," becomes
                                            // "12,15" for the IN clause below.
                                            idoc_ids = idoc_ids.Substring(0, idoc_ids.Length - 1);
                                            sWhereCondition = sbAppend.ToString() + " )";
                                            // The selection handler is detached so that deleting
                                            // rows or editing them does not run
                                            // gridView1_SelectionChanged. The finally block
                                            // removes it and adds it again, so exactly one
                                            // subscription remains.
                                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                            if (oDtDocuments == null)
                                            {
                                                // With no replacement data, the selected rows are
                                                // removed from the grid. iReloadData is then set to
                                                // 1, so the permission block further down queries
                                                // the database again with sWhereCondition.
                                                if (bSend || iReloadData == 1)
                                                {
                                                    oGridView.DeleteSelectedRows();
                                                    iReloadData = 1;
                                                }
                                            }
                                            else
                                            {
                                                string[] sArrFileQuery = new string[1];
                                                DataSet oDsFileIndex = null;
                                                // A single query returns FILE_TYPE and IS_CHECKEDOUT
                                                // for every selected IDOC_ID. GetData reports
                                                // success with 1, and any other result is thrown as
                                                // an ApplicationException and logged by the catch
                                                // below.
                                                sArrFileQuery[0] = "*,SELECT FILE_TYPE , IDOC_ID ,IS_CHECKEDOUT FROM FILE_INDEX FI (nolock) INNER JOIN DOC_INFO DI (nolock) ON FI.FILE_ID = DI.FILE_ID AND DI.IDOC_ID IN ( " + idoc_ids.ToString() + ")";
                                                if (oTools.GetData(oTools.Native, sArrFileQuery, ref oDsFileIndex, ref sError) != 1)
                                                    throw new ApplicationException(sError);
                                                // For each supplied row, each of its columns and
                                                // each selected grid row, only grid rows with a
                                                // matching IDOC_ID are changed. A column is copied
                                                // only when the grid table has it and its text
                                                // differs.
                                                for (int i1 = 0; i1 < oDtDocuments.Rows.Count; i1++)
                                                {
                                                    for (int j = 0; j < oDtDocuments.Columns.Count; j++)
                                                    {
                                                        for (int cnt = 0; cnt < oGridView.GetSelectedRows().Length; cnt++)
                                                        {
                                                            drDocuments = oGridView.GetDataRow(oGridView.GetSelectedRows()[cnt]);
                                                            if (drDocuments["IDOC_ID"].ToString().Trim() != oDtDocuments.Rows[i1]["IDOC_ID"].ToString().Trim())
                                                            { continue; }
                                                            if (drDocuments.Table.Columns.Contains(oDtDocuments.Columns[j].ColumnName))
                                                                if (drDocuments[oDtDocuments.Columns[j].ColumnName].ToString() != oDtDocuments.Rows[i1][oDtDocuments.Columns[j].ColumnName].ToString())
                                                                    drDocuments[oDtDocuments.Columns[j].ColumnName] = oDtDocuments.Rows[i1][oDtDocuments.Columns[j].ColumnName];
                                                            // The first FILE_INDEX row for the document decides
                                                            // the state. With IS_CHECKEDOUT "1", the row shows
                                                            // the check-out icon, the current login, the machine
                                                            // name, and the current time formatted as
                                                            // "yyyy/MM/dd HH:mm" in en-US.
                                                            if (oDsFileIndex.Tables[0].Select("IDOC_ID = " + drDocuments["IDOC_ID"].ToString())[0]["IS_CHECKEDOUT"].ToString() == "1")
                                                            {
                                                                #region File out
                                                                drDocuments["FILE_ICONS"] = ".CHECKOUTICON";
                                                                drDocuments["COUT_STATUS"] = "OUT";
                                                                drDocuments["COUT_BY"] = oTools.LoginName;
                                                                drDocuments["COUT_ON"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                                                drDocuments["LAST_EDITED_BY"] = oTools.LoginName;
                                                                drDocuments["LAST_EDITED_ON"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                                                drDocuments["COUT_MCID"] = System.Environment.MachineName;
                                                                #endregion
                                                            }
                                                            else
                                                            {
                                                                #region File In
                                                                // A checked-in row shows its FILE_TYPE as the icon
                                                                // key, and its check-out user, time and machine are
                                                                // cleared.
                                                                drDocuments["FILE_ICONS"] = oDsFileIndex.Tables[0].Select("IDOC_ID = " + drDocuments["IDOC_ID"].ToString())[0]["FILE_TYPE"].ToString();
                                                                drDocuments["COUT_STATUS"] = "IN";
                                                                drDocuments["COUT_BY"] = string.Empty;
                                                                drDocuments["COUT_ON"] = DBNull.Value;
                                                                drDocuments["COUT_MCID"] = string.Empty;
                                                                #endregion
                                                            }
                                                        }
                                                    }
                                                }
                                                // The rows were patched in place, so the method ends
                                                // here without querying. The finally block still
                                                // restores the selection handler.
                                                grdDocuments.RefreshDataSource();
                                                return;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // Any failure in this branch is only logged. Control
                                            // then falls through to the loading code below, using
                                            // whatever sWhereCondition was built.
                                            try
                                            {
                                                oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                                            }
                                            catch { }
                                        }
                                        finally
                                        {
                                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                        }
                                    }
                                    else if (oGridView.GetSelectedRows().Length == 1)
                                    {
                                        // With one row selected, the focused row is used. Its
                                        // handle is kept in iSingleRowHandle, and its IDOC_ID goes
                                        // into iDocId so the row can be found again after the grid
                                        // is rebound. If IDOC_ID does not parse, TryParse sets
                                        // iDocId to 0.
                                        try
                                        {
                                            int rowhandle = oGridView.FocusedRowHandle;
                                            iSingleRowHandle = rowhandle;
                                            drDocuments = oGridView.GetFocusedDataRow();
                                            if (drDocuments != null)
                                            {
                                                Int32.TryParse(drDocuments["IDOC_ID"].ToString(), out iDocId);
                                                // Filters the later query to this one routing step,
                                                // for example "AND RUN_ID = 7 AND ROUTING_ID = 3 AND
                                                // ROUTING_SUB_ID = 1 ".
                                                sWhereCondition = "AND RUN_ID = " + drDocuments["RUN_ID"].ToString() + " AND ROUTING_ID = " + drDocuments["ROUTING_ID"].ToString() + " AND ROUTING_SUB_ID = " + drDocuments["ROUTING_SUB_ID"].ToString() + " ";
                                            }
                                            // With no replacement data, the row is only removed
                                            // when sending or reloading. Unlike the multi-row
                                            // branch, iReloadData is not set here.
                                            if (oDtDocuments == null)
                                            {
                                                this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                                if (bSend || iReloadData == 1)
                                                {
                                                    oGridView.DeleteRow(rowhandle);
                                                }
                                            }
                                            else
                                            {
                                                foreach (DataRow drRow in oDtDocuments.Rows)
                                                {
                                                    foreach (DataColumn dc in oDtDocuments.Columns)
                                                    {
                                                        if (drDocuments.Table.Columns.Contains(dc.ColumnName))
                                                            if (drDocuments[dc.ColumnName].ToString() != drRow[dc.ColumnName].ToString())
                                                                drDocuments[dc.ColumnName] = drRow[dc.ColumnName];
                                                    }
                                                    // A supplied table with a FILE_ID column counts as a
                                                    // check-out result. The row is then marked OUT for
                                                    // the current login and machine.
                                                    if (oDtDocuments.Columns.Contains("FILE_ID"))
                                                    {
                                                        drDocuments["FILE_ICONS"] = ".CHECKOUTICON";
                                                        drDocuments["COUT_STATUS"] = "OUT";
                                                        drDocuments["COUT_BY"] = oTools.LoginName;
                                                        drDocuments["COUT_ON"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                                        drDocuments["LAST_EDITED_BY"] = oTools.LoginName;
                                                        drDocuments["LAST_EDITED_ON"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                                        drDocuments["COUT_MCID"] = System.Environment.MachineName;
                                                    }
                                                    else
                                                    {
                                                        // Otherwise the file state is read again for iDocId,
                                                        // and the row is marked IN with the stored editor,
                                                        // check-out user, machine and path.
                                                        string[] sArrFileQuery = new string[1];
                                                        DataSet oDsFileIndex = null;
                                                        sArrFileQuery[0] = "*,SELECT FILE_TYPE , COUT_BY, COUT_ON,LAST_EDITED_BY,LAST_EDITED_ON,COUT_MCID,COUT_PATH FROM FILE_INDEX FI (nolock) INNER JOIN DOC_INFO DI  (nolock) ON FI.FILE_ID = DI.FILE_ID AND DI.IDOC_ID = " + iDocId.ToString();
                                                        if (oTools.GetData(oTools.Native, sArrFileQuery, ref oDsFileIndex, ref sError) != 1)
                                                            throw new ApplicationException(sError);
                                                        // When the query returns no rows, the row keeps only
                                                        // the values copied from oDtDocuments.
                                                        if (oDsFileIndex != null && oDsFileIndex.Tables.Count > 0 && oDsFileIndex.Tables[0].Rows.Count > 0)
                                                        {
                                                            drDocuments["FILE_ICONS"] = oDsFileIndex.Tables[0].Rows[0]["FILE_TYPE"].ToString();
                                                            drDocuments["COUT_STATUS"] = "IN";
                                                            drDocuments["COUT_BY"] = oDsFileIndex.Tables[0].Rows[0]["COUT_BY"].ToString();
                                                            drDocuments["COUT_ON"] = DBNull.Value;
                                                            drDocuments["LAST_EDITED_BY"] = oDsFileIndex.Tables[0].Rows[0]["LAST_EDITED_BY"].ToString();
                                                            drDocuments["LAST_EDITED_ON"] = oDsFileIndex.Tables[0].Rows[0]["LAST_EDITED_ON"].ToString();
                                                            drDocuments["COUT_MCID"] = oDsFileIndex.Tables[0].Rows[0]["COUT_MCID"].ToString();
                                                            drDocuments["COUT_PATH"] = oDsFileIndex.Tables[0].Rows[0]["COUT_PATH"].ToString();
                                                        }
                                                    }
                                                }
                                                grdDocuments.RefreshDataSource();
                                                return;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            try
                                            {
                                                oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                                            }
                                            catch { }
                                        }
                                        finally
                                        {
                                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch 
                    { 
                    
                    }
                    #endregion
                    // GetVisibleColumnsList returns 1 on success. On any other result, an empty
                    // field list is passed to the queries.
                    if (GetVisibleColumnsList(ref sFields) != 1)
                        sFields = string.Empty;
                    // A query runs here only when no documents are held. After a delete, the held
                    // dataset still has rows, so the iReloadData block below does the re-query
                    // instead.
                    if ((oDsDocuments == null) || (oDsDocuments.Tables.Count < 1) || (oDsDocuments.Tables[0].Rows.Count < 1))
                    {
                        #region Get folders and files
                        // Two query slots are passed by ref to GetDocumentWorkspaceData, which
                        // fills oDsDocuments and may also rewrite sWhereCondition and the custom
                        // field strings.
                        sArrQuery = new string[2];
                        using (DocumentTools oDocuments = new DocumentTools(ref oTools))
                        {
                            // iAsync set to 0 makes this fetch synchronous.
                            oDocuments.iAsync = 0;
                            iRes = oDocuments.GetDocumentWorkspaceData(ref oDsDocuments, ref sError, ref sCustomCharFields, ref sCustCharFilterStr, SelectedFolderId, false, ref sWhereCondition, ref sArrQuery, sFields);

                        }
                        // The first cell of the second table holds the total count. A total of
                        // 12000 exceeds iCutOff, so Panel1 opens and GetDocumentWorkspaceAsync
                        // starts with oTools.oDocWKSpace pointing at this form. A total of 500
                        // collapses the panel. If the count does not parse, TryParse gives 0 and
                        // the panel collapses.
                        if (oDsDocuments != null && oDsDocuments.Tables.Count > 1 && oDsDocuments.Tables[1].Rows.Count > 0)
                        {
                            int totalCount = -1;
                            Int32.TryParse(oDsDocuments.Tables[1].Rows[0][0].ToString(), out totalCount);
                            if (totalCount > iCutOff)
                            {
                                SplitGrid.Panel1Collapsed = false;

                                oTools.oDocWKSpace = this;
                                cDocument oDoc = new cDocument(ref oTools);
                                oDoc.GetDocumentWorkspaceAsync(oTools.LoginName, 0, sFields, sWhereCondition, oDsDocuments, sCulture);

                            }
                            else
                            {
                                SplitGrid.Panel1Collapsed = true;
                            }
                        }
                        else
                        {
                            SplitGrid.Panel1Collapsed = true;
                        }
                        #endregion
                    }
                    #region Handling for permission withdrawn
                    // iReloadData is 1 after the display button is used or after selected rows
                    // were deleted above. The filtered query then runs again, and an empty result
                    // hides the workflow pane. The flag is cleared so the next call does not
                    // repeat the query.
                    if (iReloadData == 1)//If User click the display button
                    {
                        if (oDsDocuments != null && oDsDocuments.Tables.Count > 0 && oDsDocuments.Tables[0].Rows.Count > 0)
                        {
                            DocumentTools oDocuments = new DocumentTools(ref oTools);
                            iRes = oDocuments.GetDocumentWorkspaceData(ref oDsDocuments, ref sError, ref sCustomCharFields, ref sCustCharFilterStr, SelectedFolderId, false, ref sWhereCondition, ref sArrQuery, sFields);
                            if ((oDsDocuments == null) || (oDsDocuments.Tables.Count < 1) || (oDsDocuments.Tables[0].Rows.Count < 1))
                            {
                                ShowWorkflowPane(false);
                            }
                        }
                        iReloadData = 0;
                    }
                    #endregion
                    // The filter is used only once. Clearing it keeps a later call from reusing an
                    // old selection.
                    sWhereCondition = string.Empty; //To reset sWhereCondition at the end.
                    // With no documents, the document options in the navigation bar are disabled.
                    // Otherwise they are enabled and the document options are switched on.
                    if ((oDsDocuments == null) || (oDsDocuments.Tables.Count < 1) || (oDsDocuments.Tables[0].Rows.Count < 1))
                    {
                        if (oDsDocuments != null && oDsDocuments.Tables.Count > 1 && oDsDocuments.Tables[0].Rows.Count > 0)
                        {
                            iTotalDocs = oDsDocuments.Tables[0].Rows.Count;
                            if (lbTotalTask != null) lbTotalTask.Text = "List of documents Pending: " + iTotalDocs.ToString();
                            if (oDtWarnings.Columns.Contains("SENT_DATE"))
                                oDtWarnings.DefaultView.Sort = "SENT_DATE DESC";
                            grdDocuments.DataSource = oDtWarnings.DefaultView;
                            lblDocDetails.Enabled = true;
                            lblDocDetails.Visible = true;
                            // Group row handles are negative, so these calls expand the first two
                            // group rows.
                            gridView1.SetRowExpanded(-1, true);
                            gridView1.SetRowExpanded(-2, true);

                            if (oDsDocuments.Tables[0].Rows.Count == 0)
                            {
                                iDocId = 0;
                                pnlWF.Controls.Clear();
                            }
                        }

                        Enable_Document_NavBarOptions(false, ref sError);
                    }
                    else
                    {
                        Enable_Document_NavBarOptions(true, ref sError);
                        Toggle_Document_Options(true, true, ref sError);
                    }
                    // The grid binds to the first table's DefaultView, sorted newest SENT_DATE
                    // first when that column exists.
                    if (oDsDocuments.Tables.Count > 0)
                    {
                        iTotalDocs = oDsDocuments.Tables[0].Rows.Count;
                        lblDocDetails.Enabled = false;
                        lblDocDetails.Visible = false;
                        if (lbTotalTask != null) lbTotalTask.Text = "List of documents Pending: " + iTotalDocs.ToString();
                        if (oDsDocuments.Tables[0].Columns.Contains("SENT_DATE"))
                            oDsDocuments.Tables[0].DefaultView.Sort = "SENT_DATE DESC";
                        grdDocuments.DataSource = oDsDocuments.Tables[0].DefaultView;
                        // The document remembered in iDocId is reselected by matching the display
                        // text of the IDOC_ID column from row 0. Int32.MinValue is treated as not
                        // found, and the selection is then left cleared.
                        if (iDocId > 0)
                        {
                            GridView gv = (GridView)grdDocuments.FocusedView;
                            try
                            {
                                // ClearSelection runs with the handler detached, so
                                // gridView1_SelectionChanged does not fire. The finally block
                                // removes and adds it once more, leaving a single subscription.
                                this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                gv.ClearSelection();
                            }
                            finally
                            {
                                this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            }
                            GridColumn gcDocId = gv.Columns["IDOC_ID"];

                            if (gcDocId != null)
                            {
                                int gridRowToSelect = gv.LocateByDisplayText(0, gcDocId, iDocId.ToString());
                                if (gridRowToSelect != Int32.MinValue)
                                {
                                    gv.FocusedRowHandle = gridRowToSelect;
                                    gv.FocusedColumn = gcDocId;
                                    gv.MakeRowVisible(gridRowToSelect, false);
                                    gv.SelectRow(gridRowToSelect);
                                }
                            }
                        }
                    }
                    // When the local counter differs from the one on oTools, the counts are
                    // published. The first cells of tables 2 and 3 are used when present.
                    // Otherwise rows are counted by ROUTE_SUB_TYPE, with null read as 0. For
                    // example, values 2, null and 1 give an item count of 1 and a forward count of
                    // 2. iInitialCount is then set to -1.
                    if (iAsyncCallCount != oTools.iDocAsyncCallCount)
                    {
                        int iItemCount = -1;
                        int iItemForwardCount = -1;
                        if (oDsDocuments.Tables.Count > 2)
                        {
                            Int32.TryParse(oDsDocuments.Tables[2].Rows[0][0].ToString(), out iItemCount);
                        }
                        else
                        {
                            iItemCount = oDsDocuments.Tables[0].Select(" ISNULL(ROUTE_SUB_TYPE,0)=2").Length;
                        }
                        if (oDsDocuments.Tables.Count > 3)
                        {
                            Int32.TryParse(oDsDocuments.Tables[3].Rows[0][0].ToString(), out iItemForwardCount);
                        }
                        else
                        {
                            iItemForwardCount = oDsDocuments.Tables[0].Select("ISNULL(ROUTE_SUB_TYPE,0)<>2").Length;
                        }

                        oTools.RefreshWorkspace_Event(Tools.RefreshWS.Document, iItemCount, iItemForwardCount, 0, false);
                        iInitialCount = -1;

                    }

                    // The comma-number editor is detached first. It is then attached only to CHAR_
                    // columns whose name appears as a FIELD_NAME in oDsCustmNumeric.
                    this.grdDocuments.RepositoryItems.Remove(riCommaSeperatedNumericValue);

                    foreach (System.Data.DataColumn drField in oDsDocuments.Tables[0].Columns)
                    {
                        if (drField.ColumnName.ToString().StartsWith("CHAR_"))
                        {
                            if (null != oDsCustmNumeric && oDsCustmNumeric.Tables.Count > 0 && oDsCustmNumeric.Tables[0].Rows.Count > 0)
                            {
                                // The match is on the exact column name, for example FIELD_NAME =
                                // 'CHAR_3'.
                                DataRow[] dr = oDsCustmNumeric.Tables[0].Select("FIELD_NAME = '" + drField.ColumnName + "'");
                                if (dr.Length != 0)
                                {
                                    gridView1.Columns[drField.ColumnName].ColumnEdit = riCommaSeperatedNumericValue;
                                    SetRepositoryForCommaSeperated();
                                    this.grdDocuments.RepositoryItems.Add(riCommaSeperatedNumericValue);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // The cleanup runs on every path, including the early returns and the marshaled
                // call. Resetting bIsCloseRoute lets the next call handle the selected rows again.
                if (oProcessing != null)
                { oProcessing.Close(); }
                if (!grdDocuments.InvokeRequired)
                    gridView1.RefreshData();
                sbAppend = null;
                bIsCloseRoute = false;
            }

        }
        #region To Set Repository Item for Comma seperated numbers
        /// <summary>
        /// Sets how the comma-number editor displays values. When oTools.UseCommaNumericValuesUser
        /// is 1, it uses the pattern "##,##0.##" with the invariant culture: 1234567.891 shows as
        /// "1,234,567.89" and 5 shows as "5". Any other setting uses the plain numeric format. Text
        /// is left-aligned in both cases, and errors are ignored.
        /// </summary>
        public void SetRepositoryForCommaSeperated()
        {
            try
            {
                if (oTools.UseCommaNumericValuesUser == 1)
                {
                    riCommaSeperatedNumericValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                    riCommaSeperatedNumericValue.DisplayFormat.FormatString = "##,##0.##";
                    riCommaSeperatedNumericValue.DisplayFormat.Format = CultureInfo.InvariantCulture;
                    riCommaSeperatedNumericValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
                else
                {
                    riCommaSeperatedNumericValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    riCommaSeperatedNumericValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
            }
            catch
            { }
        }
        #endregion

        #region To Add Repository Item
        /// <summary>
        /// Builds the icon editor from oTools.objIconArray, read as object[,,]. For each index i
        /// below objAListIcon.Count, slot [0,i,2] supplies the Icon added to imgIcons and slot
        /// [0,i,1] supplies the key, upper-cased, paired with image index i. Errors are only
        /// logged.
        /// </summary>
        private void AddRepositoryItems()
        {
            try
            {
                riImgeIcons.SmallImages = imgIcons;
                for (int i = 0; i < oTools.objAListIcon.Count; i++)
                {
                    imgIcons.Images.Add((Icon)((object[,,])oTools.objIconArray)[0, i, 2]);
                    riImgeIcons.Items.Add(new ImageComboBoxItem("", (((object[,,])oTools.objIconArray)[0, i, 1]).ToString().ToUpper(), i));
                }
                this.grdDocuments.RepositoryItems.Add(riImgeIcons);
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion
        /// <summary>
        /// Fill document Grid with the given data
        /// </summary>
        /// <param name="oDsContent">Dataset holding the workspace documents</param>
        public void FillDocWorkSpace(DataSet oDsContent)
        {
            string sError = string.Empty;
            try
            {
                // Raising the counter makes it differ from oTools.iDocAsyncCallCount when
                // DisplayWorkspaceDetails compares them next.
                iAsyncCallCount = iAsyncCallCount + 1;
                // The grid binds to a copy, so later changes to the caller's dataset do not reach
                // the grid.
                oDsDocuments = oDsContent.Copy();
                // Paired with the HandleGridFocusedRow(false) call near the end of the method.
                HandleGridFocusedRow(true);
                DocumentTools oDocuments = new DocumentTools(ref oTools);
                // An empty result binds an empty view, clears iDocId and the workflow panel, and
                // disables the document options before returning.
                if ((oDsContent == null) || (oDsContent.Tables.Count < 1) || (oDsContent.Tables[0].Rows.Count < 1))
                {

                    iTotalDocs = oDsDocuments.Tables[0].Rows.Count;
                    if (lbTotalTask != null) lbTotalTask.Text = "List of documents Pending: " + iTotalDocs.ToString();
                    grdDocuments.DataSource = oDsDocuments.Tables[0].DefaultView;
                    lblDocDetails.Enabled = true;
                    lblDocDetails.Visible = true;
                    if (gridView1 != null && gridView1.RowCount > 0)
                    {
                        this.gridView1.ClearSelection();
                        gridView1.SetRowExpanded(-1, true);
                        gridView1.SetRowExpanded(-2, true);
                        this.gridView1.FocusedRowHandle = 0;
                        this.gridView1.SelectRow(0);
                    }
                    // Since the data source is now empty, reset iDocId
                    if (oDsDocuments.Tables[0].Rows.Count == 0)
                    {
                        iDocId = 0;
                        pnlWF.Controls.Clear();
                    }

                    Enable_Document_NavBarOptions(false, ref sError);
                    return;
                }
                else
                {
                    Enable_Document_NavBarOptions(true, ref sError);
                    Toggle_Document_Options(true, true, ref sError);
                }
                if (oDsDocuments.Tables.Count > 0)
                {
                    iTotalDocs = oDsDocuments.Tables[0].Rows.Count;
                    lblDocDetails.Enabled = false;
                    lblDocDetails.Visible = false;
                    if (lbTotalTask != null) lbTotalTask.Text = "List of documents Pending: " + iTotalDocs.ToString();
                    grdDocuments.DataSource = oDsDocuments.Tables[0].DefaultView;
                    // After binding, the first two group rows are expanded and row 0 gets focus
                    // and selection. The reselection below can then move them to the remembered
                    // document.
                    if (gridView1 != null && gridView1.RowCount > 0)
                    {
                        this.gridView1.ClearSelection();
                        gridView1.SetRowExpanded(-1, true);
                        gridView1.SetRowExpanded(-2, true);
                        this.gridView1.FocusedRowHandle = 0;
                        this.gridView1.SelectRow(0);
                    }
                    // Reselects the iDocId row the same way DisplayWorkspaceDetails does, with the
                    // selection handler detached while the selection is cleared.
                    if (iDocId > 0)
                    {
                        GridView gv = (GridView)grdDocuments.FocusedView;
                        try
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            gv.ClearSelection();
                        }
                        finally
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }
                        GridColumn gcDocId = gv.Columns["IDOC_ID"];

                        if (gcDocId != null)
                        {
                            int gridRowToSelect = gv.LocateByDisplayText(0, gcDocId, iDocId.ToString());
                            if (gridRowToSelect != Int32.MinValue)
                            {
                                gv.FocusedRowHandle = gridRowToSelect;
                                gv.FocusedColumn = gcDocId;
                                gv.MakeRowVisible(gridRowToSelect, false);
                                gv.SelectRow(gridRowToSelect);
                            }
                        }
                    }
                    // Counts are published only while iInitialCount is 0 or more, and only from
                    // ROUTE_SUB_TYPE in the first table. Setting it to -1 makes this happen once
                    // until it is set again.
                    if (iInitialCount >= 0)
                    {
                        int iItemCount = oDsDocuments.Tables[0].Select(" ISNULL(ROUTE_SUB_TYPE,0)=2").Length;
                        int iItemForwardCount = oDsDocuments.Tables[0].Select(" ISNULL(ROUTE_SUB_TYPE,0)<>2").Length;

                        oTools.RefreshWorkspace_Event(Tools.RefreshWS.Document, iItemCount, iItemForwardCount, 0, false);
                        iInitialCount = -1;
                    }
                }
                HandleGridFocusedRow(false);
                // Collapses the panel that DisplayWorkspaceDetails opened when the total count was
                // over iCutOff. Any exception in this method is ignored without logging.
                SplitGrid.Panel1Collapsed = true;
            }
            catch { }
        }

    }

}
