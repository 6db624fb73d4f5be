/*
 * Menu commands on the document workspace act on the rows selected in the grdDocuments grid. They
 * bulk-route documents, or open the attachment, markup, comments, squad-check or spector-file
 * dialogs for them. One selected document goes to ShowDocDetails with a FormName value that picks
 * the view. Several documents go to frmBulkAttachSpector. After a single-document dialog, most
 * handlers put a RUN_ID/ROUTING_ID/ROUTING_SUB_ID filter into the shared sWhereCondition field.
 * They may then delete the focused row when the iSend field is 1, with gridView1's
 * SelectionChanged handler detached. Every handler ends with SaveTemporaryLayout,
 * DisplayWorkspaceDetails and LoadTemporaryLayout, then clears sWhereCondition and restores focus.
 * Exceptions are logged through oTools.ErrorLog and never leave a handler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Shared;
using System.Drawing.Printing;
using WMsg;
namespace Document
{
    public partial class frmDocumentWorkspace : Form , IDocumentWorkspace
    {
        #region Menu Option Event Handlers
      
        // Routes all documents that has been selected by user.
        private void routeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Holds copies of the selected data rows; it is the input that BulkRoute receives by
            // reference.
            DataSet dsRouteAll = new DataSet();

            // Filled by BulkRoute with per-document failures; its first table is later read for
            // OBJECT_ID and ERROR_TEXT.
            System.Data.DataSet dsRoute = new System.Data.DataSet();
            System.Data.DataSet dsDocItems = new System.Data.DataSet();
            // Collects one row per failed document; it becomes the grid shown in the failure
            // dialog.
            System.Data.DataTable dtDocuments = new System.Data.DataTable();
            System.Data.DataSet dsDisplayError = new System.Data.DataSet();
            System.Data.DataRow drError = null;
            // Performs the bulk route below; it shares the form's oTools instance by reference.
            Workflow.CommonSearch oCommomSearch = new Workflow.CommonSearch(ref oTools);

            System.Collections.ArrayList arlDocumentNumber = new System.Collections.ArrayList();
            System.Collections.ArrayList arlDocDesc = new System.Collections.ArrayList();
            System.Collections.ArrayList alObjects = new System.Collections.ArrayList();
            DevExpress.XtraGrid.GridControl grdWorkLoad;
            string sRouteResult = string.Empty;
            string sProcessName = string.Empty;
            string sSetName = string.Empty;
            System.Data.DataRow[] drDocuments = null;
            // Stays -1 until BulkRoute returns a code.
            int iRouteStatus = -1;
            
            try
            {
                // Here it runs before the selection is read. The comments, squad-check and spector
                // handlers call it only after they have confirmed a non-empty selection.
                CheckAndUpdateReadStatus();
                
                // IDOC_ID is filled for each failure but removed before display, so the user sees
                // only number, description and error.
                dtDocuments.Columns.Add(new DataColumn("IDOC_ID", typeof(int)));
                dtDocuments.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                dtDocuments.Columns.Add(new DataColumn("DOC_NAME", typeof(string)));
                dtDocuments.Columns.Add(new DataColumn("ERROR", typeof(string)));
                dtDocuments.AcceptChanges();    
                sProcessName = "ORDER_NO";
                int[] iarrDocRows; // Fetching all the selected documents for which the ROUTE needs to be performed

                grdWorkLoad = this.grdDocuments;
                // GetSelectedRows returns row handles; group rows have negative handles in
                // DevExpress grids, so both loops below skip them.
                iarrDocRows = (this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                // Sends documents that has been selected by user
                if (iarrDocRows.Length != 0)
                {
                    // The first pass counts only data-row handles so the array can be sized
                    // exactly; for example, handles {-1, 0, 3} give iDocCount 2.
                    int iDocCount = 0;
                    for (int x = 0; x < iarrDocRows.Length; x++)
                    {
                        if (iarrDocRows[x] >= 0)
                            iDocCount = iDocCount + 1;
                    }

                    // An array of length zero is possible when only group rows are selected; the
                    // emptiness check below catches that case.
                    drDocuments = new System.Data.DataRow[iDocCount];

                    // Fetching the routing lavels and routing levels for the selected documents
                    int iRowCtr = 0;

                    // The second pass copies the data rows in selection order; iRowCtr stays in
                    // step with the count from the first pass, so it never runs past the array.
                    for (int iCount = 0; iCount < iarrDocRows.Length; iCount++)
                    {
                        if (iarrDocRows[iCount] >= 0)
                        {
                            drDocuments[iRowCtr] = (this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iarrDocRows[iCount]);
                            iRowCtr++;
                        }
                    }

                    // Merging a DataRow array copies the rows together with their table schema; an
                    // empty array adds no table, so Tables.Count stays 0.
                    dsRouteAll.Merge(drDocuments);
                    dsRouteAll.AcceptChanges();

                    // Only the else branch acts. With no merged rows the user is asked to pick a
                    // valid document, and the method returns before routing or refreshing.
                    if (dsRouteAll != null && dsRouteAll.Tables.Count > 0 && dsRouteAll.Tables[0].Rows.Count > 0)
                    {

                    }
                    else
                    {
                        //M_1860	 Please select a valid document to route.
                        MessageBox.Show(MsgManager.GetMessage("M_1860"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Returning here also skips the workspace refresh at the end.
                        return;//if no rows selected
                    }

                    // Routes every merged row as object kind "DOC"; dsRoute and sRouteResult come
                    // back filled by reference.
                    iRouteStatus = oCommomSearch.BulkRoute(ref dsRouteAll, "DOC", ref dsRoute, ref sRouteResult);

                    // The following code takes care of displaying the document details for which the route could not be performed
                    if (iRouteStatus != (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // Three codes are handled. Any other non-success code falls through the
                        // switch silently, and the workspace still refreshes afterwards.
                        switch (iRouteStatus)
                        {
                            //M_7812	The following document(s) could not be sent. Do you want to view details?	Error	2400036	DocManagerService_MustRouteRef_3
                            case (int)NucleusEnumerators.ReturnCode_Nucleus.MultipleFailure:
                                // The details grid is built only when the user answers OK; Cancel
                                // goes straight to the refresh.
                                if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7812"), 2400036, true), oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
                                {
                                    // The rename gives the route table the IDOC_ID column name
                                    // before it is passed to GetDocumentName and merged with
                                    // dsDocItems.
                                    dsRoute.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                    dsRoute.AcceptChanges();
                                    // iRouteStatus is overwritten with GetDocumentName's return
                                    // value, and the switch has already chosen its case by then.
                                    iRouteStatus = GetDocumentName(dsRoute, ref dsDocItems, sRouteResult);
                                    // The loop below reads DOC_NO and DOC_DESCRIPTION from
                                    // dsRoute.Tables[0], so those columns must arrive through this
                                    // merge; MissingSchemaAction.Add lets it add columns the route
                                    // table lacks.
                                    dsRoute.Merge(dsDocItems, true, MissingSchemaAction.Add);

                                    // Each row of the first route table becomes one error row,
                                    // with its ERROR_TEXT kept as the error description.
                                    foreach (DataRow dr in dsRoute.Tables[0].Rows)
                                    {
                                        drError = dtDocuments.NewRow();
                                        drError["IDOC_ID"] = System.Convert.ToUInt32(dr["IDOC_ID"].ToString());
                                        drError["DOC_NO"] = dr["DOC_NO"].ToString();
                                        drError["DOC_NAME"] = dr["DOC_DESCRIPTION"].ToString();
                                        drError["ERROR"] = dr["ERROR_TEXT"].ToString();
                                        dtDocuments.Rows.Add(drError);
                                    }

                                    // After IDOC_ID is dropped, the remaining columns are renamed
                                    // to the headers the help grid displays.
                                    dtDocuments.Columns.Remove("IDOC_ID");
                                    dtDocuments.Columns["DOC_NO"].ColumnName = "Document Number";
                                    dtDocuments.Columns["DOC_NAME"].ColumnName = "Document Description";
                                    dtDocuments.Columns["ERROR"].ColumnName = "Error Description";
                                    dtDocuments.AcceptChanges();

                                    // frmHelpGrid takes a DataSet, so the finished table is merged
                                    // into one.
                                    dsDisplayError.Merge(dtDocuments);
                                    dsDisplayError.AcceptChanges();

                                    Utilities.frmHelpGrid frmHelp = new Utilities.frmHelpGrid("The following documents could not be Sent...", dsDisplayError, "Document NumbeR");

                                    frmHelp.ShowDialog();
                                }
                                break;
                            // This code shows no message and goes on to the refresh.
                            case (int)NucleusEnumerators.ReturnCode_Nucleus.RecordDoesNotExist:
                                break;
                            case (int)NucleusEnumerators.ReturnCode_Nucleus.Failure:
                                // For a plain failure the text BulkRoute returned in sRouteResult
                                // is shown as is.
                                MessageBox.Show(sRouteResult, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                        } // end switch
                    }

                    // DisplayWorkspaceDetails reloads the workspace between saving and restoring
                    // the temporary layout; every handler in this region closes with these three
                    // calls.
                    SaveTemporaryLayout();
                    //refresh the counters
                    this.DisplayWorkspaceDetails();
                    LoadTemporaryLayout();
                    // Asks oTools to refresh the counters; both numeric arguments are passed as 0.
                    oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.RefreshCounters, 0, 0);
                }
            }
            catch (Exception exc)
            {
                // The message is kept only in a local variable; nothing is shown to the user.
                sRouteResult = exc.Message;
                try
                {
                    // Logging sits in its own try so that a failure while logging cannot escape
                    // the click handler.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        // Invokes the attachment dialog for attaching files for
        // any multiple documents that have been selected by user.
        private void tsmIDocAttachments_Click(object sender, EventArgs e)
        {
            // Only a few of these locals are read below; the document id, routing ids, row handles
            // and focused row carry the work.
            string sError = "";
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            System.Data.DataRow dtFocusedRow = null;
            int iDocumentID = 0;
            int iRTID = 0;
            int iRTSubID = 0;
            int iFocusedRow = -1;
            int iRSC = 0;
            int iReturnValue = 0;
            int iRTypeRKEY = 0;
            int iFromLevel = 0;
            int iFileAcces;
            int iGridFocusedRow = -1;
            Workflow.cWorkFlow workFlow = new Workflow.cWorkFlow(ref oTools);

            try
            {
                CheckAndUpdateReadStatus();

                System.Data.DataSet dsSelectedDocuments = new System.Data.DataSet();
                // The handler goes on only when CheckMultipleDocsSelected returns 1; any other
                // value ends it quietly.
                if (CheckMultipleDocsSelected(ref dsSelectedDocuments) != 1)
                {
                    return;
                }
                // The as cast yields null when the focused view is not a GridView, and the handler
                // then does nothing.
                gridView = this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView == null)
                {
                    return;
                }

                // This command works on exactly one document; a multi-row selection gets message
                // M_2644 and stops.
                if (gridView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                
                // iFocusedRow acts as a flag: it is 1 only for a single selection, and it gates
                // the filter block after the dialog.
                if (gridView.SelectedRowsCount == 1)
                {
                    iFocusedRow = 1;
                }

                // With no selected rows, GetSelectedRows() is empty and indexing [0] throws; the
                // catch below logs the exception.
                dtFocusedRow = gridView.GetDataRow(gridView.GetSelectedRows()[0]);

                // IDOC_ID passes through ToString before conversion, while the routing ids are
                // converted directly; a DBNull routing id would throw into the catch.
                iDocumentID = Convert.ToInt32(dtFocusedRow["IDOC_ID"].ToString());
                iRTID = Convert.ToInt32(dtFocusedRow["ROUTING_ID"]);
                iRTSubID = Convert.ToInt32(dtFocusedRow["ROUTING_SUB_ID"]);

                // Store the focused row handle
                iGridFocusedRow = gridView.FocusedRowHandle;

                // Called with true before the dialog and with false after the refresh; the two
                // calls bracket the work in every handler except routing.
                HandleGridFocusedRow(true);

                // The AttachmentSpector form name selects the attachment view for this single
                // document.
                ShowDocDetails(iDocumentID, iRTID, iRTSubID, (int)Shared.Document.Attachment.FormName.AttachmentSpector);

                if (iFocusedRow == 1)
                {
                    if (iGridFocusedRow >= 0)
                    {
                        // Builds the filter from the focused row's ids; for RUN_ID 5, ROUTING_ID
                        // 12 and ROUTING_SUB_ID 1 it reads " AND WFRH.RUN_ID=5 AND
                        // WFRH.ROUTING_ID= 12 AND WFRH.ROUTING_SUB_ID=1".
                        sWhereCondition = " AND WFRH.RUN_ID=" + dtFocusedRow["RUN_ID"] + " AND WFRH.ROUTING_ID= " + dtFocusedRow["ROUTING_ID"] + " AND WFRH.ROUTING_SUB_ID=" + dtFocusedRow["ROUTING_SUB_ID"];
                        try
                        {
                            // The handler is detached so that the changes made here do not raise
                            // gridView1_SelectionChanged.
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);

                            if (gridView != null)
                            {
                                // Unlike the other dialog handlers, this one deletes no row; it
                                // only sets iReloadData to 1.
                                this.iReloadData = 1;
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // Removing first and then adding leaves exactly one subscription.
                            // Removing a delegate that is not attached does nothing in C#, so the
                            // handler is never doubled.
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }
                    }
                }
                 
                SaveTemporaryLayout();
                //refresh the counters
                this.DisplayWorkspaceDetails();
                LoadTemporaryLayout();
                // Cleared right after the refresh so that the filter applies only to this reload.
                sWhereCondition = string.Empty;
                // Here HandleGridFocusedRow(false) runs before focus is restored; the markup
                // handler does the two steps the other way round.
                HandleGridFocusedRow(false);
                // Restores the handle saved before the dialog and reselects only that row.
                gridView.FocusedRowHandle = iGridFocusedRow;
                gridView.ClearSelection();
                gridView.SelectRow(iGridFocusedRow);
            }
            catch (Exception exc)
            {
                // The message is kept locally only; the exception itself is logged below.
                sError = exc.Message;

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        // Invokes the markup dialog for any multiple documents that have been selected by user.
        private void markupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sError = "";
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            System.Data.DataRow dtFocusedRow = null;
            int iDocumentID = 0;
            int iRTID = 0;
            int iRTSubID = 0;
            int iFocusedRow = -1;
            int iRSC = 0;
            int iReturnValue = 0;
            int iRTypeRKEY = 0;
            int iFromLevel = 0;
            int iFileAcces = 0;
            int iX = 0;
            int iScanType = 0;
            int iGridFocusedRow = -1;
            Workflow.cWorkFlow workFlow = new Workflow.cWorkFlow(ref oTools);

            try
            {
                CheckAndUpdateReadStatus();
                DataSet dsSelectedDocuments = new DataSet();
                // Same gate as the attachment command: the handler continues only on a return
                // value of 1.
                if (CheckMultipleDocsSelected(ref dsSelectedDocuments) != 1)
                {
                    return;
                }
                gridView = this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView == null)
                {
                    return;
                }

                // Markups, too, accept only one selected document.
                if (gridView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (gridView.SelectedRowsCount == 1)
                {
                    iFocusedRow = 1;
                }

                // Fails into the catch when the selection is empty, just as in the attachment
                // handler.
                dtFocusedRow = gridView.GetDataRow(gridView.GetSelectedRows()[0]);
                
                iDocumentID = Convert.ToInt32(dtFocusedRow["IDOC_ID"].ToString());
                iRTID = Convert.ToInt32(dtFocusedRow["ROUTING_ID"]);
                iRTSubID = Convert.ToInt32(dtFocusedRow["ROUTING_SUB_ID"]);

                // Store the focused row handle
                iGridFocusedRow = gridView.FocusedRowHandle;
                // Paired with HandleGridFocusedRow(false) at the very end of this handler, after
                // focus is restored.
                HandleGridFocusedRow(true);

                // The Markup form name opens the markup view for the single document.
                ShowDocDetails(iDocumentID, iRTID, iRTSubID, (int)Shared.Document.Attachment.FormName.Markup);

                if (iFocusedRow == 1)
                {
                    if (iGridFocusedRow >= 0)
                    {
                        // The null test guards the filter text; the row has already been
                        // dereferenced above, so it cannot be null at this point.
                        if (dtFocusedRow != null)
                        {
                            sWhereCondition = " AND WFRH.RUN_ID=" + dtFocusedRow["RUN_ID"] + " AND WFRH.ROUTING_ID= " + dtFocusedRow["ROUTING_ID"] + " AND WFRH.ROUTING_SUB_ID=" + dtFocusedRow["ROUTING_SUB_ID"];
                        }
                        try
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);

                            // When iSend is 1, the row is removed from the view while gridView1's
                            // handler is detached; any exception from DeleteRow is swallowed by
                            // the empty catch.
                            if (gridView != null && this.iSend == 1)
                                gridView.DeleteRow(iGridFocusedRow);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }

                    }
                }
                SaveTemporaryLayout();
                //refresh the counters
                this.DisplayWorkspaceDetails();
                LoadTemporaryLayout();
                sWhereCondition = string.Empty;
                // Focus goes back to the stored handle even if the row at that handle was deleted
                // above.
                gridView.FocusedRowHandle = iGridFocusedRow;
                gridView.ClearSelection(); 
                gridView.SelectRow(iGridFocusedRow);

                HandleGridFocusedRow(false);
            }
            catch (Exception exc)
            {
                sError = exc.Message;

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        // Invokes the comments dialog for transferring comments for any multiple documents  
        // that have been selected by user.
        private void commentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sError = "";
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            System.Data.DataRow dtFocusedRow = null;
            int[] arrRows=new int[100];
            int iDocumentID = 0;
            int iRTID = 0;
            int iRTSubID = 0;
            int iFocusedRow = -1;//row to be deleted
            int iScanType = 0;
            string sUserName = string.Empty;
            string[] sArrUserName = new string[1];
            // The selected row handles are read when the local is declared, before the try block
            // starts.
            int[] iarrDocRows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
            DataTable dtSelected = null; //all selected and with permission
            System.Data.DataSet dsDocuments = new System.Data.DataSet();
            System.Data.DataRow dr;

            string sConnection = string.Empty;
            int iFocusedRowHandle = -1;//row to be deleted
            int iX = 0;
            int iTemp = 0;
            int iTemp1 = 0;
            int iFileSpectorCount = 0;
            
            int iRTypeRKEY = 0;
            int iFromLevel = 0;
            int iFileAcces = 0;
            Workflow.cWorkFlow workFlow = new Workflow.cWorkFlow(ref oTools);

            int iRSC = 0;
            DataSet dsGrid = new DataSet();
            Utilities.DocumentTools dTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                // No view, no action: a non-GridView focused view ends the handler before any
                // state is touched.
                gridView = this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView == null)
                {
                    return;
                }
                // Fills dsGrid from the view's selection using OBJECT_ID. The row count of its
                // first table picks the path: none returns, more than one opens the bulk dialog,
                // exactly one opens the single-document view.
                dTools.GetGridsSelectedObjectsAndGroupedObjects(gridView, "OBJECT_ID", ref dsGrid);
                if (dsGrid == null || dsGrid.Tables.Count == 0 || dsGrid.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                CheckAndUpdateReadStatus();
                HandleGridFocusedRow(true);

                // Several documents go to the bulk dialog, and no row is deleted or refocused
                // afterwards.
                if (dsGrid.Tables[0].Rows.Count > 1)
                {

                    // This renames the column in dsGrid itself, giving the bulk dialog the
                    // DOC_DESC column name.
                    dsGrid.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOC_DESC";
                    // Opens the bulk dialog for comments with every row of dsGrid's first table;
                    // no permission filter is applied here.
                    frmBulkAttachSpector oBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Document.Attachment.FormName.Comments, dsGrid.Tables[0]);
                    oBulkAttachSpector.bWorkSpace = true;
                    oBulkAttachSpector.ShowDialog();


                }
                else if (dsGrid.Tables[0].Rows.Count == 1)
                {
                    // iFocusedRow is set only on this path, so focus is restored at the end only
                    // after a single-document dialog.
                    iFocusedRow = gridView.FocusedRowHandle;
                    // Store the focused row handle
                    iFocusedRowHandle = gridView.FocusedRowHandle;
                    // The ids come from the dsGrid row, not from the grid, and are converted with
                    // oTools.ConvertToInt.
                    dtFocusedRow = dsGrid.Tables[0].Rows[0];
                    iDocumentID = oTools.ConvertToInt(dtFocusedRow["IDOC_ID"].ToString());
                    iRTID = oTools.ConvertToInt(dtFocusedRow["ROUTING_ID"].ToString());
                    iRTSubID = oTools.ConvertToInt(dtFocusedRow["ROUTING_SUB_ID"].ToString());
                    ShowDocDetails(iDocumentID, iRTID, iRTSubID, (int)Shared.Document.Attachment.FormName.Comments);

                    // The filter and optional deletion run only when the focused handle is a data
                    // row, which means a non-negative handle.
                    if (iFocusedRowHandle >= 0)
                    {
                        if (dtFocusedRow != null)
                        {
                            sWhereCondition = " AND WFRH.RUN_ID=" + dtFocusedRow["RUN_ID"] + " AND WFRH.ROUTING_ID= " + dtFocusedRow["ROUTING_ID"] + " AND WFRH.ROUTING_SUB_ID=" + dtFocusedRow["ROUTING_SUB_ID"];
                        }
                        try
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            if (gridView != null && this.iSend == 1)
                                gridView.DeleteRow(iFocusedRowHandle);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }

                    }


                }

                SaveTemporaryLayout();
                //refresh the counters
                DisplayWorkspaceDetails();
                LoadTemporaryLayout();
                sWhereCondition = string.Empty;
                // After the bulk path iFocusedRow is still -1, so the selection is left as the
                // refresh produced it.
                if (gridView != null && iFocusedRow != -1)
                {
                    gridView.FocusedRowHandle = iFocusedRow;
                    gridView.ClearSelection();
                    gridView.SelectRow(iFocusedRow);
                }
                HandleGridFocusedRow(false);

            }
            catch (Exception exc)
            {
                sError = exc.Message;

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // The finally block runs on the early returns as well. Those returns come before
                // HandleGridFocusedRow(true), so they need no matching false call.
                gridView = null;
                dtFocusedRow = null;
                arrRows = null;
                sArrUserName = null;
                dtSelected = null; //all selected and with permission
                dsDocuments = null;
                dr = null;
                workFlow = null;
                dsGrid = null;
                dTools = null;
            }
        }


        // Invokes the squard-check-file dialog for adding squard check file(s) for any
        // mutiple documents that have been selected by user.
        private void squardCheckToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sError = "";
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            System.Data.DataRow dtFocusedRow = null;
            int iDocumentID = 0;
            int iRTID = 0;
            int iRTSubID = 0;
            int iFocusedRow = -1;//row to be deleted
            int iScanType = 0;

            int iFocusedRowHandle = -1;//row to be deleted
            int iX = 0;
            int iTemp = 0;
            int iTemp1 = 0;
            int iFileSpectorCount = 0;

            int iRTypeRKEY = 0;
            int iFromLevel = 0;
            int iFileAcces = 0;
            Workflow.cWorkFlow workFlow = new Workflow.cWorkFlow(ref oTools);

            int iRSC = 0;
            DataSet dsGrid = new DataSet();
            Utilities.DocumentTools dTools = new Utilities.DocumentTools(ref oTools);
            int iRetvalCheckSquadCheck = -1;
            int iResultCounter = -1;
            int iResultCounterAfterDelete = -1;
            DataSet dsCheckSquadCheck = null; // For Checking Security
            DataSet dsResultSquadCheck = null; // For Checking Security
            DataSet dsDocSet = null; // For Checking Security
            DataTable dtDocs = null;
            DataRow dataRow = null;
            string sErrorMsg = string.Empty;
            string[] sArrMsg = new string[1];
            bool bOpPermitForNone = false;
            bool bOpPermitForSome = false;
            System.Collections.Generic.List<int> iListIDocIds = null;

            try
            {
                gridView = this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (gridView == null)
                {
                    return;
                }
                // Same selection source as the comments command: OBJECT_ID rows gathered into
                // dsGrid, and an empty result returns at once.
                dTools.GetGridsSelectedObjectsAndGroupedObjects(gridView, "OBJECT_ID", ref dsGrid);
                if (dsGrid == null || dsGrid.Tables.Count == 0 || dsGrid.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                CheckAndUpdateReadStatus();
                HandleGridFocusedRow(true);
                // Unlike the comments and spector handlers, this one captures the focused handle
                // before branching, so the filter block after the branches sees it on the bulk
                // path too.
                iFocusedRowHandle = gridView.FocusedRowHandle;

                if (dsGrid.Tables[0].Rows.Count > 1)
                {
                    if (dsGrid != null && dsGrid.Tables.Count > 0 &&
                    dsGrid.Tables[0].Rows.Count > 0)
                    {
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        // Security
                        NucleusEnumerators.SecurityAccess oSecurityAccess = 0;
                        // Checks AddSquadCheckReference permission for all rows at once. The
                        // outcome goes into the form's eSuccess field and into oSecurityAccess.
                        eSuccess = oDocumentTools.CheckDocBulkSecurity(dsGrid, ref oSecurityAccess,
                            Shared.NucleusEnumerators.Document.Security.AddSquadCheckReference, ref sError);
                        // bOpPermitForNone is true when the check failed or returned access None.
                        if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Success &&
                            oSecurityAccess != NucleusEnumerators.SecurityAccess.None)
                        {
                            bOpPermitForNone = false;
                        }
                        else
                        {
                            bOpPermitForNone = true;
                        }
                    }
                    dsDocSet = new System.Data.DataSet();
                    // Keeps only rows with OBJECT_PERMISSION = 1, newest IDOC_ID first. If none
                    // match, the merge adds no table and iResultCounterAfterDelete stays -1.
                    dsDocSet.Merge(dsGrid.Tables[0].Select("OBJECT_PERMISSION = 1", "IDOC_ID DESC"));
                    if (dsDocSet != null && dsDocSet.Tables.Count > 0 &&
                        dsDocSet.Tables[0].Rows.Count > 0)
                    {
                        iResultCounterAfterDelete = dsDocSet.Tables[0].Rows.Count;
                    }
                    // Decision table. If the bulk check passed, all permitted rows proceed. If it
                    // failed and no row is permitted, warning M_4585 ends the handler. If it
                    // failed and some rows are permitted, the user is asked whether to continue
                    // with those.
                    if (bOpPermitForNone)
                    {
                        if (!(iResultCounterAfterDelete > 0))
                        {
                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4585"),
                                oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                                 System.Windows.Forms.MessageBoxIcon.Warning);
                            // Balances the HandleGridFocusedRow(true) call made above, because
                            // this return skips the normal ending.
                            HandleGridFocusedRow(false);
                            return;
                        }
                        else
                        {
                            // showing security error in messagebox and
                            // do you want to proceed with remining options...
                            // yes if : start batch
                            // no if : stop batch
                            System.Data.DataSet dsMsg = new System.Data.DataSet();
                            System.Data.DataTable dtMsg = new System.Data.DataTable();
                            dtMsg.Columns.Add("Document Number", typeof(string));
                            dtMsg.Columns.Add("Document Description", typeof(string));
                            dtMsg.Columns.Add("Error Description", typeof(string));
                            dsMsg.Tables.Add(dtMsg);

                            // Denied rows are those with OBJECT_PERMISSION=0, and their
                            // SEC_MESSAGE fills the error column. If no row carries 0, no dialog
                            // appears and bOpPermitForSome stays false, so nothing opens.
                            System.Data.DataRow[] dr2 = dsGrid.Tables[0].Select("OBJECT_PERMISSION=0");
                            if (dr2.Length > 0)
                            {
                                for (int i = 0; i < dr2.Length; i++)
                                {
                                    System.Data.DataRow dr3 = dtMsg.NewRow();
                                    dr3["Document Number"] = dr2[i]["DOC_NO"].ToString();
                                    dr3["Document Description"] = dr2[i]["DOC_DESCRIPTION"].ToString();
                                    dr3["Error Description"] = dr2[i]["SEC_MESSAGE"].ToString();
                                    dtMsg.Rows.Add(dr3);
                                }
                                dsMsg.AcceptChanges();
                                Utilities.frmMessageDetails msgDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                                msgDetails.sShowMessage = "You do not have security permission for adding squad check files to some of the selected \r\n document(s). Do you want to continue with the rest of the document(s)?";
                                msgDetails.AutoSize = true;
                                msgDetails.sDetailedMsg = "";
                                msgDetails.UIFrom = "MultipleDocAddReference";
                                msgDetails.NoChoice = false;
                                msgDetails.oDsDetails = dsMsg;
                                msgDetails.ShowDialog();
                                // DialogResult on this dialog is read as a string. Only "OK"
                                // continues, "Cancel" or "No" stops, and any other text also
                                // leaves the batch stopped.
                                string sDialogResult = msgDetails.DialogResult;
                                if (sDialogResult.Equals("Cancel") || sDialogResult.Equals("No"))
                                {
                                    bOpPermitForSome = false;
                                }
                                else if (sDialogResult.Equals("OK"))
                                {
                                    bOpPermitForSome = true;
                                }

                            }
                        }
                    }
                    else
                    {
                        bOpPermitForSome = true;
                    }
                    if (bOpPermitForSome)
                    {
                        // Only the permitted subset, with its description column renamed to
                        // DOC_DESC, reaches the squad-check bulk dialog.
                        dsDocSet.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOC_DESC";
                        dsDocSet.Tables[0].AcceptChanges();
                        frmBulkAttachSpector oBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Document.Attachment.FormName.SquardCheck, dsDocSet.Tables[0]);
                        oBulkAttachSpector.bWorkSpace = true;
                        oBulkAttachSpector.ShowDialog();
                    }

                }
                else if (dsGrid.Tables[0].Rows.Count == 1)
                {
                    // A single document goes straight to the SquardCheck view with ids converted
                    // through oTools.ConvertToInt.
                    dtFocusedRow = dsGrid.Tables[0].Rows[0];
                    iDocumentID = oTools.ConvertToInt(dtFocusedRow["IDOC_ID"].ToString());
                    iRTID = oTools.ConvertToInt(dtFocusedRow["ROUTING_ID"].ToString());
                    iRTSubID = oTools.ConvertToInt(dtFocusedRow["ROUTING_SUB_ID"].ToString());
                    ShowDocDetails(iDocumentID, iRTID, iRTSubID, (int)Shared.Document.Attachment.FormName.SquardCheck);


                }

                // This block sits outside both branches, so it also runs after the bulk dialog.
                // There dtFocusedRow is null, so sWhereCondition is left alone and only the iSend
                // deletion can apply.
                if (iFocusedRowHandle >= 0)
                {
                    if (dtFocusedRow != null)
                    {
                        sWhereCondition = " AND WFRH.RUN_ID=" + dtFocusedRow["RUN_ID"] + " AND WFRH.ROUTING_ID= " + dtFocusedRow["ROUTING_ID"] + " AND WFRH.ROUTING_SUB_ID=" + dtFocusedRow["ROUTING_SUB_ID"];
                    }
                    try
                    {
                        this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        if (gridView != null && this.iSend == 1)
                            gridView.DeleteRow(iFocusedRowHandle);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                    }

                }

                // The refresh runs on both paths, including when the user declined the partial
                // batch.
                SaveTemporaryLayout();
                //refresh the counters
                DisplayWorkspaceDetails();
                LoadTemporaryLayout();
                sWhereCondition = string.Empty;
                if (gridView != null)
                {
                    if (iFocusedRowHandle != -1)
                    {
                        gridView.FocusedRowHandle = iFocusedRowHandle;
                        gridView.ClearSelection();
                        gridView.SelectRow(iFocusedRowHandle);
                    }
                }
                HandleGridFocusedRow(false);
            }
            catch (Exception exc)
            {
                sError = exc.Message;

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Releases references on every exit, early returns included; the M_4585 return has
                // already called HandleGridFocusedRow(false).
                workFlow = null;
                dsDocSet = null; // For Checking Security
                dtDocs = null;
                dataRow = null;
                sArrMsg = null;
                iListIDocIds = null;

                gridView = null;
                dtFocusedRow = null;
                dsCheckSquadCheck = null; // For Checking Security
                dsResultSquadCheck = null; // For Checking Security

                dsDocSet = null;

                workFlow = null;
                dsGrid = null;
                dTools = null;
            }
        }


        // Invokes the spector-file dialog for attaching spector file(s) for any mutiple documents that have been selected by user.
        private void tsmSpectorFile_Click(object sender, EventArgs e)
        {
            string sError = "";
            DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
            System.Data.DataRow dtFocusedRow = null;
            int iDocumentID = 0;
            int iRTID = 0;
            int iRTSubID = 0;
            int iFocusedRow = -1;//row to be deleted
            int iScanType = 0;
            string sUserName = string.Empty;
            string[] sArrUserName = new string[1];
            DataTable dtSelected = null; //all selected and with permission
            System.Data.DataSet dsDocuments = new System.Data.DataSet();
            System.Data.DataRow dr;

            string sConnection = string.Empty;
            int iFocusedRowHandle = -1;//row to be deleted
            int iX = 0;
            int iTemp = 0;
            int iTemp1 = 0;
            int iFileSpectorCount = 0;


            int iRTypeRKEY = 0;
            int iFromLevel = 0;
            int iFileAcces = 0;
            Workflow.cWorkFlow workFlow = new Workflow.cWorkFlow(ref oTools);

            int iRSC = 0;
            DataSet dsGrid = new DataSet();
            Utilities.DocumentTools dTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                gridView = this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // The view is passed on as returned by the cast; dsGrid then decides the path by
                // its row count.
                dTools.GetGridsSelectedObjectsAndGroupedObjects(gridView, "OBJECT_ID", ref dsGrid);
                if (dsGrid == null || dsGrid.Tables.Count == 0 || dsGrid.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                CheckAndUpdateReadStatus();
                HandleGridFocusedRow(true);

                // Several documents open the bulk dialog for spector files with every selected
                // row.
                if (dsGrid.Tables[0].Rows.Count > 1)
                {

                    dsGrid.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOC_DESC";
                    frmBulkAttachSpector oBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Document.Attachment.FormName.SpectorFile, dsGrid.Tables[0]);
                    oBulkAttachSpector.bWorkSpace = true;
                    oBulkAttachSpector.ShowDialog();
                }
                else if (dsGrid.Tables[0].Rows.Count == 1)
                {
                    // Store the focused row handle
                    iFocusedRowHandle = gridView.FocusedRowHandle;
                    // The single-document path takes its ids from the dsGrid row and opens the
                    // SpectorFile view.
                    dtFocusedRow = dsGrid.Tables[0].Rows[0];
                    iDocumentID = oTools.ConvertToInt(dtFocusedRow["IDOC_ID"].ToString());
                    iRTID = oTools.ConvertToInt(dtFocusedRow["ROUTING_ID"].ToString());
                    iRTSubID = oTools.ConvertToInt(dtFocusedRow["ROUTING_SUB_ID"].ToString());
                    ShowDocDetails(iDocumentID, iRTID, iRTSubID, (int)Shared.Document.Attachment.FormName.SpectorFile);

                    // As in the comments handler, the filter and optional deletion apply only to a
                    // data-row handle on the single-document path.
                    if (iFocusedRowHandle >= 0)
                    {
                        if (dtFocusedRow != null)
                        {
                            sWhereCondition = " AND WFRH.RUN_ID=" + dtFocusedRow["RUN_ID"] + " AND WFRH.ROUTING_ID= " + dtFocusedRow["ROUTING_ID"] + " AND WFRH.ROUTING_SUB_ID=" + dtFocusedRow["ROUTING_SUB_ID"];
                        }

                        try
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            if (gridView != null && this.iSend == 1)
                                gridView.DeleteRow(iFocusedRowHandle);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            this.gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }
                    }
                }
                // Same save, reload and restore sequence as the other commands.
                SaveTemporaryLayout();
                DisplayWorkspaceDetails();
                LoadTemporaryLayout();
                sWhereCondition = string.Empty;
                // iFocusedRowHandle is set only on the single path, so after the bulk dialog focus
                // is left as the refresh set it.
                if (gridView != null)
                {
                    if (iFocusedRowHandle != -1)
                    {
                        gridView.FocusedRowHandle = iFocusedRowHandle;
                        gridView.ClearSelection();
                        gridView.SelectRow(iFocusedRowHandle);
                    }
                }
                HandleGridFocusedRow(false);
            }
            catch (Exception exc)
            {
                sError = exc.Message;

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Drops local references whether the handler finished, returned early or logged an
                // exception.
                gridView = null;
                dtFocusedRow = null;
                sArrUserName = null;
                dtSelected = null; //all selected and with permission
                dsDocuments = null;
                dr = null;

                workFlow = null;
                dsGrid = null;
                dTools = null;
            }
        }
        #endregion
    }
}
