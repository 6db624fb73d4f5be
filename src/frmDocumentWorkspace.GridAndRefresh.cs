/*
 * Handles the document workspace grid's mouse, key and tooltip events and reloads its data. A
 * double-click runs one of three operations: view the file, show routing details and then reload
 * the grid, or open the Specter view. The operation comes from a cached value or from a prompt.
 * While Shift alone is held, which gridView1_KeyDown and gridView1_KeyUp track in bShift, a
 * double-click on a SENT_BY cell instead opens that sender's details using the stored mouse event
 * oMEA. A refresh saves the grid layout, sets bOnLoad around RefreshWorkSpace, reloads through
 * DisplayWorkspaceDetails between a temporary layout save and load, and then rewrites the old
 * filter values into the auto-filter row. ReadCustomChar builds extra grid columns for custom
 * characteristics into grdlstcl, and RemoveCustomCharFields later removes those columns from
 * gridView1.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Utilities;
namespace Document
{
    /// <summary>
    /// Contains methods for controlling the Document WorkSpace
    /// </summary>
    public partial class frmDocumentWorkspace : System.Windows.Forms.Form, Shared.IDocumentWorkspace
    {
        /// <summary>
        /// For showing Document Info
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // An iOperation of 0 means no operation is known yet. Below, 2 opens the file, 1 runs
            // the details-and-reload path and 3 opens Specter.
            int iOperation = 0;
            string sOperation = string.Empty;
            DataRow oRow = null;
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;

            #region Query
            try
            {
                // Nothing can be acted on when the default view has no rows or no data source.
                if (grdDocuments.DefaultView.RowCount <= 0 || grdDocuments.DefaultView.DataSource == null)
                    return;

                // A double-click on a multi-row selection does nothing. A null selection array is
                // let through.
                int[] iSelectedItems = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (iSelectedItems != null)
                {
                    if (iSelectedItems.Length > 1)
                        return;
                }
                oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;
                if (oView == null)
                    return;
                // On a group row or any other non-data handle, oRow stays null, and the Specter
                // branch returns when it sees that.
                if (oView.RowCount > 0 && oView.IsDataRow(oView.FocusedRowHandle))
                {
                    oRow = oView.GetFocusedDataRow();
                    if (oRow == null)
                        return;
                }
            }
            catch (Exception)
            {
                throw;
            }
            #endregion

            Utilities.DocumentTools oDocumentTools = null;

            if (bShift == false)
            {
                // DocumentTools receives the shared oTools by reference and supplies the cached
                // operation. When the cached value is 0, ShowMessageForDoubleClickOperation is
                // asked to fill both the number and the text.
                oDocumentTools = new Utilities.DocumentTools(ref oTools);
                #region Determine the operation
                oDocumentTools.GetCachedOperation(ref iOperation, ref sOperation);
                if (iOperation == 0)
                {
                    oDocumentTools.ShowMessageForDoubleClickOperation(ref iOperation, ref sOperation, true);
                }

                #endregion
                #region Open Document
                if (iOperation == 2) //View
                {
                    ViewDoc(); 
                }
                #endregion

                #region Action
                else if (iOperation == 1)
                {
                    #region Query
                    int ipDocId = 0;
                    int ipRoutingId = 0;
                    int ipRoutingSubId = 0;
                    sOperation = string.Empty;
                    ArrayList alist = new ArrayList();
                    ArrayList alistAddOn = new ArrayList();
                    GridControl grdcontrol;
                    string SelRows = string.Empty;

                    #endregion

                    try
                    {
                        #region Mark As Read
                        // This runs before the focused view is read again, so the read status is
                        // updated even if the checks below return early.
                        CheckAndUpdateReadStatus();
                        #endregion

                        SelRows = "ORDER_NO";
                        grdcontrol = grdDocuments;
                        oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;
                        if (oView == null)
                            return;
                        // Without a selected row there is nothing to show details for or reload
                        // around.
                        if (oView.SelectedRowsCount == 0)
                            return;

                        #region Get the current Row
                        // The first selected row supplies the IDs, and the focused handle is saved
                        // so the same row can be focused and selected again after the grid
                        // reloads.
                        oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                        int iSaveCurrentRowHandle = oView.FocusedRowHandle;
                        #endregion

                        // Only rows whose table has an IDOC_ID column take the details-and-reload
                        // path. For any other table the action ends here. A DBNull in any of the
                        // three IDs makes Convert.ToInt32 throw, and the catch below shows that in
                        // a message box.
                        if (oView.GetDataRow(oView.GetSelectedRows()[0]).Table.Columns.Contains("IDOC_ID"))
                        {
                            #region Get IDOC_ID,ROUTING_ID,ROUTING_SUB_ID to show details
                            ipDocId = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                            ipRoutingId = Convert.ToInt32(oRow["ROUTING_ID"]);
                            ipRoutingSubId = Convert.ToInt32(oRow["ROUTING_SUB_ID"]);
                            #endregion
                            int iSaveParentRowHandle = oView.FocusedRowHandle;

                            // HandleGridFocusedRow is called with true before the details and
                            // reload and with false once selection has been restored, the same
                            // pairing RefreshWorkSpace uses.
                            HandleGridFocusedRow(true);
                            ShowDocDetails(ipDocId, ipRoutingId, ipRoutingSubId);
                            #region Get the block ID and populate the grid
                            // A negative saved handle, as for a group row, skips building the row
                            // condition, so the reload below runs with whatever sWhereCondition
                            // already holds.
                            if (!(iSaveCurrentRowHandle < 0))
                            {
                                if (oView != null && oView.SelectedRowsCount > 0)
                                {
                                    oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                                    // sWhereCondition is the form-level SQL condition text for the
                                    // reload below, and it is emptied right after. For example,
                                    // RUN_ID 5, ROUTING_ID 12 and ROUTING_SUB_ID 1 give " AND
                                    // WFRH.RUN_ID=5 AND WFRH.ROUTING_ID= 12 AND
                                    // WFRH.ROUTING_SUB_ID=1".
                                    sWhereCondition = " AND WFRH.RUN_ID=" + oRow["RUN_ID"].ToString() + " AND WFRH.ROUTING_ID= " +
                                        oRow["ROUTING_ID"].ToString() + " AND WFRH.ROUTING_SUB_ID=" + oRow["ROUTING_SUB_ID"].ToString();
                                    try
                                    {
                                        // The SelectionChanged handler is removed here, then
                                        // removed again and re-added in finally. If it was
                                        // subscribed once, the first removal takes it off, the
                                        // second does nothing and the addition leaves exactly one
                                        // subscription, never two.
                                        gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                        #region Block grid's row
                                        if (oView != null)
                                        {
                                            iReloadData = 1;
                                        }
                                        #endregion
                                    }
                                    catch
                                    {
                                    }
                                    finally
                                    {
                                        //Unblock the Grid's Row
                                        gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                        gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                                    }
                                }
                            }
                            #endregion
                            // The layout is saved before DisplayWorkspaceDetails and loaded after
                            // it, so the user's column arrangement survives the reload.
                            // RefreshWorkSpace wraps its reload the same way.
                            SaveTemporaryLayout();
                            DisplayWorkspaceDetails(null,true);
                            LoadTemporaryLayout();
                            sWhereCondition = string.Empty;
                            if (oView != null)
                            {
                                // The reload can move focus and selection, so the selection is
                                // cleared and the saved handle is focused and selected again.
                                oView.ClearSelection();
                                oView.FocusedRowHandle = iSaveCurrentRowHandle;
                                oView.SelectRow(iSaveCurrentRowHandle);
                            }
                            HandleGridFocusedRow(false);
                        }
                    }
                    catch(Exception e1)
                    {
                        // The error is shown first and then logged. A failure in the logging
                        // itself is swallowed so it cannot hide the message.
                        MessageBox.Show(e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        try
                        {
                            oTools.ErrorLog(e1.ToString(), e1.Message, " ", Name, " Document");
                        }
                        catch
                        {
                        }
                    }
                }
                #endregion

                #region Specter
                else if (iOperation == 3) //Specter
                {

                    DataSet dsDocDetails = new DataSet();

                    // CheckMultipleDocsSelected fills dsDocDetails by reference, and any result
                    // other than 1 ends the Specter operation.
                    if (1 != CheckMultipleDocsSelected(ref dsDocDetails))
                        return;

                    DevExpress.XtraGrid.Views.Base.ColumnView grdView = grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                    // Specter handles one document at a time, so more than one selected row only
                    // shows message M_2644.
                    if (grdView.SelectedRowsCount > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"),
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else
                    {
                        DocumentTools documentTools = new DocumentTools(ref oTools);
                        if (null != oRow)
                        {
                            // A negative result shows sOperation as a message only when it
                            // holds a message; a negative result with an empty message is ignored.
                            if (documentTools.ViewSpecter(
                                oTools.ConvertToInt(oRow["IDOC_ID"].ToString()),
                                oTools.ConvertToInt(oRow["INT_REV_NO"].ToString()),
                                ref sOperation) < 0 && sOperation.Length > 0)
                                MessageBox.Show(sOperation, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                            return;
                    }
                }
                #endregion
            }
            else if (bShift == true)
            {
                try
                {
                    // The Shift path works from the stored mouse event, and without one it does
                    // nothing.
                    if (this.oMEA == null)
                        return;

                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info;
                    DataRow drInfo = null;
                    DevExpress.XtraGrid.Views.Grid.GridView baseView = null;
                    DevExpress.XtraGrid.Views.Grid.GridView grdView = null;
                    grdView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                    baseView = ((sender as DevExpress.XtraGrid.Views.Grid.GridView).GridControl).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // The handler runs only when the sender is the grid's focused view. A
                    // double-click raised by another view of the same grid while it is not focused
                    // is ignored.
                    if (grdView != baseView)
                    {
                        return;
                    }
                    int iRow = 0;
                    if (baseView.GetSelectedRows() != null)
                    {
                        if (baseView.GetSelectedRows().Length >= 1)
                        {
                            // int.MinValue as the first selected handle is treated as having no
                            // usable row.
                            if ((iRow = baseView.GetSelectedRows()[0]) == int.MinValue)
                            {
                                return;
                            }
                        }
                        else
                            return;
                    }
                    else
                        return;

                    // The stored mouse position is hit-tested. If it lands on a row other than the
                    // first selected one, that row becomes iRow and is selected. The old selection
                    // is cleared first only when the clicked row was not already part of it.
                    Point pt = new Point(this.oMEA.X, this.oMEA.Y);
                    info = gridView1.CalcHitInfo(pt);
                    if (info.RowHandle != iRow)
                    {
                        if (!baseView.IsRowSelected(info.RowHandle))
                        {
                            foreach (int iSelRow in baseView.GetSelectedRows())
                                baseView.UnselectRow(iSelRow);
                        }
                        baseView.SelectRow(iRow = info.RowHandle);
                    }
                    drInfo = baseView.GetDataRow(iRow);
                    // Only a left-button click on the SENT_BY column opens user details. Clicks on
                    // any other column do nothing here.
                    if (this.oMEA.Clicks >= 1 && this.oMEA.Button == MouseButtons.Left)
                    {
                        if (bShift == true)
                        {
                            if (info.Column.FieldName == "SENT_BY")
                            {
                                string sLoginName = drInfo["SENT_BY"].ToString();
                                // A row with no sender has no user details to show.
                                if (sLoginName == "")
                                    return;
                                Utilities.frmBasicDetails frmBasicDetails = new Utilities.frmBasicDetails(ref oTools, sLoginName);
                                frmBasicDetails.ShowDialog();
                                // The flag is cleared after the dialog closes, so the next
                                // double-click takes the normal operation path unless Shift is
                                // pressed again.
                                bShift = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, " Document");
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// For Tooltip
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Any exception is swallowed. The grid then shows whatever tooltip e.Info already
            // holds, or none.
            try
            {
                string strTitle = String.Empty;
                if (e.SelectedControl == grdDocuments)//first of all, check if the mouse is over grid
                {
                    DataRow dr;
                    object oToolTipKey;
                    //get the object under the cursor
                    DevExpress.Utils.ToolTipControlInfo toolTipControlInfo1 = null;
                    // The view is taken at the mouse position rather than from gridView1, so the
                    // hit test uses whichever view is under the cursor.
                    DevExpress.XtraGrid.Views.Grid.GridView view = grdDocuments.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (view == null) return;
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    // Tooltips are built only for data cells. Headers, group rows and empty space
                    // get none.
                    if (hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
                    {
                        // On the sender column, the Shift + double-click hint appears only when
                        // the row has a SENT_BY value. Otherwise a tooltip with an empty title is
                        // still assigned.
                        if (hitInfo.Column == gridColumn13)
                        {
                            oToolTipKey = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            if ((dr != null) && (dr["SENT_BY"].ToString() != String.Empty))
                                strTitle = "Shift + Double click to view user details.";
                            //*****create a tooltip info object
                            toolTipControlInfo1 = new DevExpress.Utils.ToolTipControlInfo(oToolTipKey, strTitle);
                            e.Info = toolTipControlInfo1;
                        }
                        else if (hitInfo.Column.Name.ToString() == "gcSendTo")
                        {
                            oToolTipKey = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // SENT_TO_WS values "0" and "1" show "For Information" and "2" shows
                            // "For Action". Any other value assigns no tooltip in this branch.
                            if ((dr != null) && (dr["SENT_TO_WS"].ToString() == "0" || dr["SENT_TO_WS"].ToString() == "1"))
                            {
                                strTitle = "For Information";
                                //*****create a tooltip info object
                                toolTipControlInfo1 = new DevExpress.Utils.ToolTipControlInfo(oToolTipKey, strTitle);
                                e.Info = toolTipControlInfo1;
                            }
                            try
                            {
                                if ((dr != null) && (dr["SENT_TO_WS"].ToString() == "2"))
                                {
                                    strTitle = "For Action";
                                    //*****create a tooltip info object
                                    toolTipControlInfo1 = new DevExpress.Utils.ToolTipControlInfo(oToolTipKey, strTitle);
                                    e.Info = toolTipControlInfo1;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (hitInfo.Column == gcAttachments)
                        {
                            oToolTipKey = hitInfo.HitTest.ToString();
                            dr = view.GetDataRow(hitInfo.RowHandle);
                            // The attachments tooltip joins up to three lines. For example, files
                            // attached with a status text S, REFERRED_DOC_COUNT 3 and XREF_COUNT 1
                            // give "S\nReferred Document(s) : 3\nX'ref(s) Associated ".
                            if ((dr != null) && Convert.ToInt32(dr["HAS_FILES_ATTACHED"].ToString()) > 0)
                            {
                                int status = 0;
                                string strStatus = string.Empty;
                                // When ASSOCIATION_STATUS does not parse, status stays 0 and is
                                // still passed to GetAssociatedDocumentStatus.
                                int.TryParse(dr["ASSOCIATION_STATUS"].ToString(), out status);
                                Utilities.DocumentTools objDT = new Utilities.DocumentTools(ref oTools);
                                objDT.GetAssociatedDocumentStatus(status, ref strStatus);
                                strTitle = strStatus;
                            }
                            // An empty REFERRED_DOC_COUNT is skipped before Convert.ToInt32 is
                            // reached, and the same check guards XREF_COUNT below.
                            if ((dr != null) && dr["REFERRED_DOC_COUNT"].ToString().Length != 0 && Convert.ToInt32(dr["REFERRED_DOC_COUNT"].ToString()) > 0)
                            {
                                if (strTitle.Length > 0)
                                {
                                    strTitle = strTitle + "\nReferred Document(s) : " + dr["REFERRED_DOC_COUNT"].ToString();
                                }
                                else
                                {
                                    strTitle = "Referred Document(s) : " + dr["REFERRED_DOC_COUNT"].ToString();
                                }
                            }

                            if ((dr != null) && dr["XREF_COUNT"].ToString().Length != 0 && Convert.ToInt32(dr["XREF_COUNT"].ToString()) > 0)
                            {
                                if (strTitle.Length > 0)
                                {
                                    strTitle += "\nX'ref(s) Associated ";
                                }
                                else
                                {
                                    strTitle = "X'ref(s) Associated";
                                }
                            }

                            //*****create a tooltip info object
                            toolTipControlInfo1 = new DevExpress.Utils.ToolTipControlInfo(oToolTipKey, strTitle);
                            e.Info = toolTipControlInfo1;
                        }

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Tracks whether only the Shift key is held down
        /// </summary>
        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift combined with Alt or Control clears the flag, so the sender-details path needs
            // Shift held alone.
            if (e.Alt == false && e.Control == false && e.Shift == true)
            {
                bShift = true;
            }
            else
            {
                bShift = false;
            }
        }

        /// <summary>
        /// Resets the Shift key flag
        /// </summary>
        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key clears the flag, including a key other than Shift.
            bShift = false;
        }
        private void tsmClear_Click(object sender, EventArgs e)
        {
        }
        private void tsmView_DropDownOpening(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refresh the Document WorkSpace
        /// </summary>
        private void RefreshWorkSpace()
        {
            DataSet oDsColSequence = null;
            int iRows = -1;
            int iParentRow = -1;
            // oDsDocuments is cleared first, and the route-type counts read it again after the
            // reload. If it is still null there, the exception ends the method in the empty catch.
            oDsDocuments = null;
            try
            {
                #region Check Shared Background thread and Interface background thread
                // While the background routing thread is alive the refresh is skipped. The finally
                // block still re-enables tsbRefresh.
                if (oTools.oBackgroundRouting != null)
                {
                    if (oTools.oBackgroundRouting.IsAlive == true)
                    {
                        return;
                    }
                }
                #endregion
                // The refresh button stays disabled for the whole reload, so a second click cannot
                // start another refresh.
                tsbRefresh.Enabled = false;
                HandleGridFocusedRow(true);
                iInitialCount = -1;
                // An iAdvancedView of 1 reloads with false as DisplayWorkspaceDetails' second
                // argument, and every other value passes true. Both branches keep the layout
                // across the reload.
                if (iAdvancedView == 1)
                {
                    SaveTemporaryLayout();
                    DisplayWorkspaceDetails(null, false);
                    LoadTemporaryLayout();
                }
                else
                {

                    SaveTemporaryLayout();
                    DisplayWorkspaceDetails(null,true);
                    LoadTemporaryLayout();
                }

                // The -1 defaults go in by reference.
                GetSelectedRows(ref oDsColSequence, ref iParentRow, ref iRows);
                // PreQuery is raised with zero counts, and PostQuery with the counts is raised
                // only when iAsyncCallCount differs from oTools.iDocAsyncCallCount.
                oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.PreQuery, 0, 0, 0, false);
                // ISNULL maps a missing ROUTE_SUB_TYPE to 0, so each row falls into exactly one
                // count. For example, sub types 2, null and 1 give counts of 1 and 2.
                int iRouteSubTypeFilter1Count = oDsDocuments.Tables[0].Select(" ISNULL(ROUTE_SUB_TYPE,0)=2").Length;
                int iRouteSubTypeFilter2Count = oDsDocuments.Tables[0].Select(" ISNULL(ROUTE_SUB_TYPE,0)<>2").Length;
                if (iAsyncCallCount != oTools.iDocAsyncCallCount)
                    oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.PostQuery, iRouteSubTypeFilter1Count, iRouteSubTypeFilter2Count, 0, false);
                // Focus handling is released only after the counts are taken, and then the
                // workflow pane is hidden.
                HandleGridFocusedRow(false);
                ShowWorkflowPane(false);
            }
            catch
            {
            }
            finally
            {
                // The button is re-enabled however the refresh ends, including the early return
                // and a swallowed exception.
                tsbRefresh.Enabled = true;
            }
        }

        /// <summary>
        /// Refreshes the grid with the lastest data from DB
        /// </summary>
        /// <remarks>Event done when clicking over tsbRefresh button</remarks>
        /// <seealso cref="RefreshWorkSpace()"/>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            string strfilter = string.Empty;
            try
            {
                // A refresh is only done once documents have been loaded. Before that the click
                // does nothing.
                if ((oDsDocuments != null) && (oDsDocuments.Tables.Count > 0))
                {

                    // Both branches leave a freshly written FiltergridView.XML in the application
                    // path that holds the current layout, including its filter.
                    if (System.IO.File.Exists(oTools.ApplicationPath + "\\FiltergridView.XML"))
                    {
                        System.IO.File.Delete(oTools.ApplicationPath + "\\FiltergridView.XML");
                        gridView1.SaveLayoutToXml(oTools.ApplicationPath + "\\FiltergridView.XML");
                    }
                    else
                        gridView1.SaveLayoutToXml(oTools.ApplicationPath + "\\FiltergridView.XML");

                    // The filter panel text is taken before the reload. An empty text skips the
                    // layout restore and the rewriting of the auto-filter row.
                    strfilter = gridView1.FilterPanelText.ToString();
                    RefreshDocWS();
                    if (strfilter.Length > 0)
                    {
                        if (System.IO.File.Exists(oTools.ApplicationPath + "\\FiltergridView.XML"))
                            gridView1.RestoreLayoutFromXml(oTools.ApplicationPath + "\\FiltergridView.XML");

                        // The active filter is split into conditions by replacing "And" with
                        // commas. Each condition is matched to a column by the field name between
                        // its first "[" and "]".
                        string filterCriteria = gridView1.ActiveFilterString;
                        string[] filterCriteria1 = filterCriteria.Replace("And", ",").Split(new char[] { ',' });
                        for (int i = 0; i < gridView1.Columns.Count; i++)
                        {
                            for (int j = 0; j < filterCriteria1.Length; j++)
                            {
                                int beginIndex = filterCriteria1[j].IndexOf("[") + 1; int endIndex = filterCriteria1[j].IndexOf("]", beginIndex);
                                string substring = filterCriteria1[j].Substring(beginIndex, endIndex - beginIndex);
                                if (substring.ToString().Trim() == gridView1.Columns[i].FieldName.ToString().Trim())
                                {
                                    int new_beginIndex = filterCriteria1[j].IndexOf("'") + 1; int new_endIndex = filterCriteria1[j].IndexOf("'", new_beginIndex);
                                    // The text between the first pair of single quotes is taken
                                    // without its last character, and any brackets are stripped
                                    // from it. For example, "[STATUS] Like 'Open%'" gives "Open".
                                    string new_substring = filterCriteria1[j].Substring(new_beginIndex, new_endIndex - new_beginIndex - 1);
                                    new_substring = new_substring.Replace("[", string.Empty); new_substring = new_substring.Replace("]", string.Empty);
                                    // -999997 is the DevExpress auto-filter row handle, so the
                                    // extracted value is written back into that column's filter
                                    // cell.
                                    gridView1.SetRowCellValue(-999997, gridView1.Columns[i], new_substring);
                                }
                            }
                        }
                        grdDocuments.RefreshDataSource();
                        grdDocuments.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                // Refresh errors are only logged, and the user sees no message.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbRefresh_Click", this.Name, "Document");
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Refreshes the workspace while the load flag is set
        /// </summary>
        private void RefreshDocWS()
        {
            try
            {
                // bOnLoad is true only while RefreshWorkSpace runs. The finally block resets it
                // even when an exception is logged.
                bOnLoad = true;
                RefreshWorkSpace();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RefreshDocWS", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                bOnLoad = false;
            }
        }

        /// <summary>
        /// Closes the Document WorkSpace
        /// </summary>
        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Launches the bulk process to update a receipt details on multiple selected records
        /// </summary>
        private void tsmUpdateReceiptDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from the bulk update are logged only, and nothing is shown to the user.
                BulkUpdateReceiptDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// ReadCustomChar appends "CUSTOM_DOC_CHAR_DETAILS.&lt;FIELD_NAME&gt;," to sCustomFields
        /// for each characteristic row and builds one grid column per row into a new grdlstcl.
        /// sCustomJoinQuery is not changed, and the columns are not added to gridView1 here.
        /// </summary>
        private void ReadCustomChar(ref string sCustomFields, ref string sCustomJoinQuery)
        {
            try
            {
                string[] strQueryInfo = new string[1];
                int ret = -1;
                int iRevColumnIndex = 0;
                string errorMessage = String.Empty;

                if (grdDocuments.InvokeRequired)
                {
                    // Off the UI thread, the call is marshalled through delDisplayWorkspaceDetails
                    // to DisplayWorkspaceDetails with both strings.
                    grdDocuments.Invoke(new delDisplayWorkspaceDetails(DisplayWorkspaceDetails), sCustomFields, sCustomJoinQuery);
                }
                else
                {
                    // The query selects distinct characteristic definitions linked to object type
                    // 0 for documents in the current user's routing with STATUS 0 and ROUTE_STATUS
                    // 0. The login name goes through oTools.CompileSQL before it is embedded in
                    // the SQL.
                    strQueryInfo[0] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE "
                        + "FROM CUSTOM_CHAR_MSTR AS CCM "
                        + "LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID "
                        + " INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND OBJECT_TYPE = 0 "
                        + "LEFT OUTER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID "
                        + " INNER join DOC_INFO AS DI ON DI.GENO_KEY=COTCL.OBJ_TYPE_ID "
                        + " INNER JOIN (SELECT WR.OBJECT_ID FROM WF_RUN_ROUTING_HISTORY WFRH "
                        + " INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WFRH.ROUTING_ID = WRSS.ROUTING_ID "
                        + "INNER JOIN USER_MSTR UM ON WFRH.SENT_BY=UM.LOGIN_NAME "
                        + " INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID "
                        + " WHERE WFRH.SENT_TO =  N'" + oTools.CompileSQL(oTools.LoginName)
                        + "'  AND WFRH.STATUS = 0  AND WR.OBJECT_TYPE = 'DOC' AND WFRH.ROUTE_STATUS=0) WS ON WS.OBJECT_ID=DI.IDOC_ID "
                        + " WHERE (COTCL.OBJ_TYPE = 0)";
                    ret = oTools.GetData(oTools.Native, strQueryInfo, ref oDsCustomChar, ref errorMessage);

                    // Columns are built only when GetData returns 1 and the first table has rows.
                    // Otherwise grdlstcl keeps its previous list.
                    if (ret == 1)
                    {

                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                        {
                            if (gridView1.VisibleColumns.Count > 0)
                            {
                                // New columns are placed after the visible ones. For example, with
                                // 5 visible columns, two characteristics get VisibleIndex 6 and 7,
                                // and sCustomFields ends with
                                // "CUSTOM_DOC_CHAR_DETAILS.F1,CUSTOM_DOC_CHAR_DETAILS.F2,",
                                // trailing comma included.
                                iRevColumnIndex = gridView1.VisibleColumns.Count;
                            }
                            this.gridView1.OptionsView.ShowGroupPanel = true;
                            this.gridView1.OptionsView.ShowGroupedColumns = false;

                            grdlstcl = new System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn>();
                            for (int i = 0; i < oDsCustomChar.Tables[0].Rows.Count; i++)
                            {
                                sCustomFields = sCustomFields + "CUSTOM_DOC_CHAR_DETAILS." + oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString() + ",";
                                // The gridColumn field is reassigned on each pass, so after the
                                // loop it refers only to the last column built.
                                gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                                gridColumn.Caption = oDsCustomChar.Tables[0].Rows[i]["CHAR_NAME"].ToString();
                                gridColumn.FieldName = oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                // The name uses the trimmed field name, but FieldName keeps the
                                // untrimmed value.
                                gridColumn.Name = "tlcChar_1" + oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim();
                                gridColumn.OptionsColumn.AllowEdit = false;
                                gridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                                gridColumn.OptionsColumn.AllowMove = true;
                                gridColumn.OptionsColumn.ShowInCustomizationForm = true;
                                gridColumn.Width = 100;
                                gridColumn.VisibleIndex = iRevColumnIndex = iRevColumnIndex + 1;
                                grdlstcl.Add(gridColumn);

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        private void RemoveCustomCharFields()
        {

            try
            {
                if (grdDocuments.InvokeRequired)
                {
                    // Off the UI thread, the method re-invokes itself on the grid's thread and
                    // does its work there.
                    grdDocuments.Invoke(new delRemoveCustomCharFields(RemoveCustomCharFields));
                }
                else
                {
                    if (grdlstcl != null && grdlstcl.Count > 0)
                    {
                        // The loop walks a copy of grdlstcl because entries are removed from the
                        // list inside it.
                        DevExpress.XtraGrid.Columns.GridColumn[] removeColumns = grdlstcl.ToArray();
                        DevExpress.XtraGrid.Columns.GridColumn cl = null;
                        for (int i = 0; i < removeColumns.Length; i++)
                        {
                            // Columns are found by field name. An entry with no matching grid
                            // column stays in grdlstcl.
                            cl = gridView1.Columns.ColumnByFieldName(removeColumns[i].FieldName);
                            if (cl != null)
                            {
                                gridView1.Columns.Remove(cl);
                                grdlstcl.Remove(removeColumns[i]);
                            }
                        }
                        gridView1.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The double-click "view" operation: opens the file of the focused document.
        /// </summary>
        private void ViewDoc()
        {
            try
            {
                // The file is opened for the focused row, not the selected rows, so a multi-row
                // selection still opens only one document.
                GridView oView = grdDocuments.FocusedView as GridView;
                if (oView == null)
                    return;
                DataRow drRow = oView.GetDataRow(oView.FocusedRowHandle);
                if (drRow == null)
                    return;
                CheckAndUpdateReadStatus();
                // A missing or non-numeric IDOC_ID makes Convert.ToInt32 throw after the read
                // status has been updated, and the error is only logged.
                ViewFile(Convert.ToInt32(drRow["IDOC_ID"].ToString()));
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
    }
}
