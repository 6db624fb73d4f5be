/*
 * Provides the document workspace actions that work on the grid selection and the workflow preview
 * pane. The actions are open-with, hold and resume, bulk copy and the read/unread flag. Most
 * actions read the focused grid view's selected rows and pass them, as DataRows or a DataSet, to
 * DocumentTools or Workflow.cWorkFlow. They then update the matching in-memory rows and refresh
 * the grid. The preview depends on iWSPreview and iRoutingID: DispalyPreview shows or collapses
 * the pane, and ShowWorkflowPane fills it for a single selected row, with the embedded preview
 * form's button events coming back through ShowWorkflowFromPreviewPane. Toggle_Document_Options
 * and the two Enable_ methods keep menu and nav-bar items in step with the selection. Most methods
 * log failures through oTools.ErrorLog, with an inner empty catch so that a logging failure is
 * swallowed too.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lassalle.Flow;

using SSH = Shared.NucleusEnumerators;

using Utilities;
using WMsg;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Document
{
    public partial class frmDocumentWorkspace : System.Windows.Forms.Form, Shared.IDocumentWorkspace
    {
        /// <summary>
        /// This Method Open the Selected Doc Through Windows Default Application
        /// </summary>
        private void DocumentOpenWithNativeApplication()
        {
            try
            {
                // The selected rows are marked read before any of the checks below, so a selection
                // that is turned away further down still ends up with IS_READ 1 in the database
                // and in the grid.
                CheckAndUpdateReadStatus();
                DataSet dsSelectedIdocs = new DataSet();

                // CheckMultipleDocsSelected fills dsSelectedIdocs and must return 1 to go on; any
                // other result returns from this method, and the filled DataSet is not used again
                // here.
                if (CheckMultipleDocsSelected(ref dsSelectedIdocs) != 1) return;

                string sErr = string.Empty;
                DevExpress.XtraGrid.Views.Base.ColumnView oView = grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
               
                // The cast yields null when the focused view is not a ColumnView; that case and an
                // empty selection both return without a message.
                if (oView == null) return;
                if (oView.SelectedRowsCount == 0) return;
                else if (oView.SelectedRowsCount > 1)
                {
                    // Open-with acts on exactly one row, so a selection of two or more shows
                    // message M_2644 and stops.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The id is taken from the focused row's display text, and TryParse leaves 0 when
                // that text is not an integer. For example, "1234" gives 1234, while "" gives 0,
                // and the positive-id check below then skips the open.
                int iIDOC_ID = -1;
                int.TryParse(oView.GetFocusedRowCellDisplayText("IDOC_ID").ToString(), out iIDOC_ID);
                if (iIDOC_ID > 0)
                {

                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    // CheckRightForOpenWith must return 1 before the open is attempted; otherwise
                    // message M_3795 is shown and sErr, though filled by the call, is not
                    // displayed.
                    if (oDocumentTools.CheckRightForOpenWith(iIDOC_ID, -1, -1, ref sErr) != 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3795"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    oDocumentTools.DocumentOpenWith(iIDOC_ID, -1, -1, ref sErr);
                }  
            }
            catch (Exception Ex)
            {
                // The exception text is shown to the user first and only then logged, so a failing
                // ErrorLog call cannot hide the message.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "DocumentOpenWithNativeApplication", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// This function is Open the selected document through windows native defaul application
        /// </summary>
        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            try
            {
                // DocumentOpenWithNativeApplication catches and reports its own errors, so this
                // catch only logs what escapes that handler, such as a failure while showing its
                // error box.
                DocumentOpenWithNativeApplication();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmOpenWith_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        private void cmnuHold_Click(object sender, EventArgs e)
        {
            try
            {
                // The value 1 is passed both to WorkFlow_HoldResume and, on success, written into
                // IS_HELD of the matching row.
                int iHold = 1;
                HoldResume(iHold);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuHold_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        private void cmnuResume_Click(object sender, EventArgs e)
        {
            try
            {
                // The value 0 is passed to WorkFlow_HoldResume and becomes the IS_HELD value of
                // the matching row when the call succeeds.
                int iHold = 0;
                HoldResume(iHold);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuResume_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends the single selected row to cWorkFlow.WorkFlow_HoldResume as a one-row table with
        /// iHold. On a result of 1, it sets IS_HELD to iHold on the matching oDsDocuments row,
        /// found by ROUTING_ID and ROUTING_SUB_ID, and redraws gridView1.
        /// </summary>
        private void HoldResume(int iHold)
        {
            // This runs outside the try block below, so an exception here, for example when
            // FocusedView is not a ColumnView, goes to the calling click handler's catch instead.
            int[] selectedrows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
            DataTable oDtDocuments = null;
            DataSet oDsours = new DataSet();
            string sErr = string.Empty;
            string sRef = string.Empty;
            int iR = -1;
            try
            {
                DataSet dsSelectedIdocs = new DataSet();
                if (CheckMultipleDocsSelected(ref dsSelectedIdocs) != 1) return;
                // Only a selection of exactly one row is processed; every other count falls
                // through to the message in the else branch.
                if (selectedrows.Length == 1)
                {
                    // ToTable copies the view's DataView, and clearing its rows keeps only the
                    // column schema, so the table ends up holding just the imported selected row.
                    oDtDocuments = (grdDocuments.FocusedView.DataSource as DataView).ToTable();
                    oDtDocuments.Rows.Clear();
                    for (int iRow = 0; iRow < selectedrows.Length; iRow++)
                    {
                        try
                        {
                            // The loop runs once because exactly one row is selected here; any
                            // exception while importing that row is swallowed, leaving the table
                            // without it.
                            oDtDocuments.ImportRow((grdDocuments.FocusedView as GridView).GetDataRow(selectedrows[iRow]));
                            oDsours.Tables.Add(oDtDocuments);
                            oDsours.AcceptChanges();
                        }
                        catch
                        {
                        }
                    }
                    oDtDocuments.AcceptChanges();
                    Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
                    // WorkFlow_HoldResume must return 1. On any other result, sRef is shown if it
                    // is not empty and the grid data is left unchanged.
                    iR = oWF.WorkFlow_HoldResume(iHold, oDsours, ref sRef);
                    if (iR != 1)
                    {
                        if (sRef != "") MessageBox.Show(sRef, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (iR == 1)
                    {
                        foreach (DataRow drvalue in oDtDocuments.Rows)
                        {
                            // The filter is built by joining the row's ids into text; for example,
                            // ROUTING_ID 12 and ROUTING_SUB_ID 3 give "ROUTING_ID = 12 AND
                            // ROUTING_SUB_ID = 3". Only the first matching row receives the new
                            // IS_HELD value.
                            DataRow[] dtrw = oDsDocuments.Tables[0].Select("ROUTING_ID = " + drvalue["ROUTING_ID"]?.ToString() + " AND ROUTING_SUB_ID = " + drvalue["ROUTING_SUB_ID"]?.ToString());
                            if (dtrw.Length > 0)
                            {
                                dtrw[0]["IS_HELD"] = iHold;
                            }
                        }
                        // RefreshData makes gridView1 re-read its data so the changed IS_HELD
                        // value is displayed.
                        gridView1.RefreshData();
                    }
                }
                else
                {
                    // Reached when the number of selected rows read at the start is anything other
                    // than one, including zero.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "HoldResume ", this.Name, " Document");
                }
                catch { }
            }

        }

        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Help is delegated entirely to oTools.ShowHelp_Event; a failure there is only
                // logged.
                oTools.ShowHelp_Event();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsbHelp_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// With true, saves the grid view state keyed on IDOC_ID. With false, restores it and
        /// re-applies the hold, resume and read options. The helper is created lazily on save and
        /// dropped after each restore, so every restore needs a save before it.
        /// </summary>
        private void HandleGridFocusedRow(bool bIsBeforeRefresh)
        {
            try
            {
                if (bIsBeforeRefresh)
                {
                    // A helper left over from a save that was never restored is reused rather than
                    // replaced.
                    if (oGridFocusedRow == null) oGridFocusedRow = new GridViewRefreshHelper(gridView1, oTools, "IDOC_ID");
                    oGridFocusedRow.SaveViewInfo();
                }
                else if (!bIsBeforeRefresh)
                {
                    try
                    {
                        // SelectionChanged is detached while LoadViewInfo reselects rows, so
                        // gridView1_SelectionChanged does not run during the restore; the finally
                        // block attaches it again even when restoring throws.
                        gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);

                        // Without an earlier save the helper is null and nothing is restored, but
                        // the handler is still reattached and the options are still toggled.
                        if (oGridFocusedRow != null) oGridFocusedRow.LoadViewInfo();
                    }
                    catch { }
                    finally
                    {
                        gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        // Clearing the helper means the next save builds a new one from the
                        // current state of gridView1.
                        oGridFocusedRow = null;
                    }
                    // The hold, resume and read options follow the restored selection, which the detached handler does not see.
                    string sErr = string.Empty;
                    Toggle_Document_Options(true, true, ref sErr);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "HandleGridFocusedRow", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies the current iWSPreview value to the UI without changing it. A value of 1 shows
        /// the second splitter panel and the workflow panel and loads the preview, 0 collapses
        /// both, and any other value changes nothing. The menu text names the action the next click
        /// would take.
        /// </summary>
        private void DispalyPreview()
        {
            string[] sRet = new string[1];
            string sErr = string.Empty;
            try
            {
                if (iWSPreview == 1)
                {
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";

                    // iDisplayWorkflowPane is set to the same 1 or 0 as iWSPreview in each branch.
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;
                    pnlWF.Visible = true;
                    // Passing false lets ShowWorkflowPane skip reloading when the selected row's
                    // routing id equals the iRoutingID remembered from the previous load.
                    ShowWorkflowPane(false);                                       
                }

                if (iWSPreview == 0)
                {
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";

                    iDisplayWorkflowPane = 0;
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DispalyPreview", this.Name, "Document");
                }
                catch { }
            }
        }


        private void tsmWFPane_Click(object sender, EventArgs e)
        {
            try
            {
                // The click re-applies the current iWSPreview setting; the preview setting itself
                // is not flipped here.
                DispalyPreview();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmWFPane_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills pnlWF from the current selection while iWSPreview is 1. One row gets an embedded
        /// frmWorkspacePreview, or a "No Preview Available." label when its document has no
        /// workflow. Several rows get a message label, and no rows get the label plus disabled
        /// nav-bar items. Unless ForcePreview is true, a row whose ROUTING_ID equals iRoutingID is
        /// skipped.
        /// </summary>
        private void ShowWorkflowPane(bool ForcePreview)
        {

            string[] sRet = new string[1];

            int iRetRefreshFromDB = -1;

            int iObjectId = 0;
            int iRtId = -1;
            int isRouted = 0;
            bool bHasWF = false;
            int iCountRecords = 0;
            string sMsg = string.Empty;

            DataSet dsRouting = new DataSet();

            DataRow[] drs = null;
            string sRefNo = string.Empty;

            int iGuided = -1;

            bool bEnableSendButton = false;
            bool bEnableCompleteButton = false;
            bool bEnableCloseButton = false;


            try
            {
                // While the preview is off, nothing in the pane changes and iRtId stays -1, so
                // iRoutingID keeps its value.
                if (iWSPreview == 1)
                {
                    int iNoRows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).RowCount;

                    int[] selectedrows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                    // With nothing selected, the first row is selected so the pane has something
                    // to show; if that still leaves the selection empty, the zero-row branch below
                    // runs.
                    if (selectedrows.Length == 0)
                    {
                        gridView1.SelectRow(0);
                        selectedrows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    }

                    if (selectedrows != null)
                    {
                        drs = new DataRow[selectedrows.Length];
                        if (selectedrows.Length == 1)
                        {
                            drs[0] = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedrows[0]);
                            // Merging one DataRow builds a one-table DataSet with that row's table
                            // schema, so Tables[0].Rows[0] below is a copy of the selected row.
                            dsRouting.Merge(drs);

                            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);

                            // IDOC_ID becomes the object id sent to HasWorkFlow and to the
                            // preview; a non-numeric value parses as 0.
                            int.TryParse(dsRouting.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iObjectId);

                            // ROUTING_ID is optional; without that column iRtId stays -1, so the
                            // assignment at the end of the method leaves iRoutingID as it was.
                            if (dsRouting.Tables[0].Columns.Contains("ROUTING_ID")) int.TryParse(dsRouting.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRtId);

                            // A value that fails to parse yields 0, which is treated like any
                            // value other than 1 in the button choice below.
                            int.TryParse(dsRouting.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString(), out iGuided);

                            // The skip comes after the ids are read but before any UI change. For
                            // example, with iRoutingID 57 from the last load and this row's
                            // ROUTING_ID 57, a non-forced call returns here and the current
                            // preview stays on screen.
                            if (!ForcePreview) if (iRoutingID == iRtId) return;

                            if (dsRouting.Tables[0].Columns.Contains("DOC_NO")) { sRefNo = dsRouting.Tables[0].Rows[0]["DOC_NO"].ToString(); }

                            // A result of -1 is treated as failure and its sMsg is rethrown so the
                            // catch below logs it; otherwise bHasWF decides between the preview
                            // form and the message label.
                            iCountRecords = oWorkflow.HasWorkFlow(iObjectId, "DOC", ref bHasWF, ref isRouted, ref sMsg);
                            if (iCountRecords == -1)
                            {
                                throw new Exception(sMsg);
                            }
                            if (bHasWF)
                            {

                                // The preview form is created once and reused for later
                                // selections; the removal before the add keeps a single
                                // ShowWorkflowFromPreviewPane subscription on its event.
                                if (ofWFPreview == null)
                                {
                                    ofWFPreview = new Workflow.frmWorkspacePreview(ref oTools);

                                    ofWFPreview.evtShowWorkflow -= new Workflow.frmWorkspacePreview.ShowWorkflow(ShowWorkflowFromPreviewPane);

                                    ofWFPreview.evtShowWorkflow += new Workflow.frmWorkspacePreview.ShowWorkflow(ShowWorkflowFromPreviewPane);
                                }

                                // For a guided document (iGuided 1), EnableButtons derives the
                                // Send, Complete and Close states from the routing row; otherwise
                                // only Send is enabled.
                                if (iGuided == 1)
                                {
                                    EnableButtons(dsRouting, ref bEnableSendButton, ref bEnableCompleteButton, ref bEnableCloseButton);
                                }
                                else
                                {
                                    bEnableSendButton = true;
                                    bEnableCloseButton = false;
                                    bEnableCompleteButton = false;
                                }

                                // The routing data, ids and button states are all assigned before
                                // LoadWF, and the form is embedded and shown only after loading.
                                ofWFPreview.oDsWFRouting = dsRouting;

                                ofWFPreview.iObjId = iObjectId;
                                ofWFPreview.sRefNo = dsRouting.Tables[0].Rows[0]["DOC_NO"].ToString();
                                ofWFPreview.sObjType = "DOC";
                                ofWFPreview.isGuided = iGuided;
                                ofWFPreview.iCalledForRcpt = iCalledForRcpt;
                                ofWFPreview.bEnableSendButton = bEnableSendButton;
                                ofWFPreview.bEnableCompleteButton = bEnableCompleteButton;
                                ofWFPreview.bEnableCloseButton = bEnableCloseButton;


                                ofWFPreview.LoadWF();

                                // WinForms does not allow a top-level form to have a parent
                                // control, so clearing TopLevel and removing the border lets the
                                // preview be hosted inside pnlWF.
                                ofWFPreview.FormBorderStyle = FormBorderStyle.None;
                                ofWFPreview.TopLevel = false;

                                // Clearing pnlWF removes the previous preview or message label so
                                // that only the new content is shown.
                                this.pnlWF.Controls.Clear();

                                ofWFPreview.Parent = this.pnlWF;
                                ofWFPreview.Dock = DockStyle.Fill;
                                var DocTools1 = new DocumentTools(ref oTools);

                                // The stored main page, sub page and splitter distance are pushed
                                // into the preview on every load, before Show.
                                ofWFPreview.SelectedPreviewPageMain = sMainPage;
                                ofWFPreview.SelectedPreviewPageSub = sSubPage;
                                ofWFPreview.SplitterDistance = sInternalSpliterDistance;

                                ofWFPreview.Show();

                                // The zoom level comes from oTools and is applied after Show.
                                ofWFPreview.SetZoomTrackBar(oTools.WFZoomLevel);
                   
                            }
                            else
                            {
                                // With no workflow, the shared lblMessage is moved into pnlWF and
                                // fills it in place of the preview form.
                                pnlWF.Controls.Clear();

                                lblMessage.Parent = pnlWF;

                                lblMessage.Visible = true;
                                lblMessage.Dock = DockStyle.Fill;
                                lblMessage.Text = "No Preview Available.";

                            }
                        }//if select row ==1
                        else if (selectedrows.Length > 1)
                        {
                            // With more than one row selected, no preview is loaded and a message
                            // is shown in its place. The remembered routing id is cleared, so the
                            // next single selection loads its preview again.
                            pnlWF.Controls.Clear();
                            iRoutingID = 0;

                            pnlWF.Controls.Add(lblMessage);

                            lblMessage.Text = "Multiple items selected. Can't display preview.";

                            lblMessage.BringToFront();

                            lblMessage.Visible = true;
                        }
                        else if (selectedrows.Length == 0)
                        {
                            // With no selection, nav-bar actions are disabled and both remembered
                            // ids are reset to 0, so a later selection with a positive routing id
                            // loads its preview again.
                            Enable_Document_NavBarOptions(false, ref sMsg);
                            pnlWF.Controls.Clear();

                            iObjectID = 0;
                            iRoutingID = 0;

                            lblMessage.Parent = pnlWF;

                            lblMessage.Visible = true;
                            lblMessage.Enabled = true;

                            lblMessage.Text = "No Preview Available.";

                        }
                    }
                    else
                    {
                        // A null selection array is handled the same way as an empty selection.
                        Enable_Document_NavBarOptions(false, ref sMsg);
                        pnlWF.Controls.Clear();

                        iObjectID = 0;
                        iRoutingID = 0;

                        lblMessage.Parent = pnlWF;

                        lblMessage.Visible = true;
                        lblMessage.Enabled = true;

                        lblMessage.Text = "No Preview Available.";
                    }
                }
                // iRoutingID takes the routing id read only when it is positive; the multiple and
                // empty selections above clear it. This value drives the skip-if-unchanged check
                // above.
                if (iRtId > 0) iRoutingID = iRtId;


            }
            catch (Exception Ex)
            {
                try
                {

                    // Any failure, including a HasWorkFlow error rethrown above, is only logged,
                    // and the pane is left in whatever state it had reached.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
            finally { }

        }


        /// <summary>
        /// Receives the preview form's button events. Operation 1 calls Route, 2 collects the
        /// selected rows and opens a send dialog, 3 calls Complete, and 4 calls CloseRoute; other
        /// values do nothing.
        /// </summary>
        private void ShowWorkflowFromPreviewPane(int iOperation)
        {
            try
            {

                if (iOperation == 1)
                {
                    //Send Button
                    Route();
                }
                else if (iOperation == 2)
                {
                    DataSet dsSend = new DataSet();
                    // Rows are marked read before they are collected, so the copies imported below
                    // already carry the updated IS_READ value.
                    CheckAndUpdateReadStatus();

                    int[] selectedrows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                    if (selectedrows.Length > 0)
                    {

                        int iDocsCnt = 0;
                        for (int iCntr = 0; iCntr < selectedrows.Length; iCntr++)
                        {
                            // Negative handles belong to group rows in the XtraGrid, which have no
                            // data row, so they are skipped in both loops.
                            if (selectedrows[iCntr] < 0) continue;
                            else iDocsCnt++;
                        }
                        int icnt = 0;
                        for (int iCntr = 0; iCntr < selectedrows.Length; iCntr++)
                        {
                            if (selectedrows[iCntr] < 0) continue;
                            
                                DataRow dr = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedrows[iCntr]);

                                // A row is left out only when both PROGRESS_MODE and SENT_TO_WS
                                // are 0; for example, 0 and 1 is sent, while 0 and 0 is skipped.
                                // Convert.ToInt32 throws on a blank or non-numeric value, which
                                // ends the whole operation in the catch below.
                                if (Convert.ToInt32( dr["PROGRESS_MODE"].ToString()) == 0 && Convert.ToInt32(dr["SENT_TO_WS"].ToString())==0)
                                    continue;

                                if (dsSend.Tables.Count == 0)
                                {
                                    // The send set takes oDsDocuments' schema when the first
                                    // qualifying row is found, so if no row qualifies, dsSend
                                    // keeps no tables.
                                    dsSend = oDsDocuments.Clone();
                                }
                                dsSend.Tables[0].ImportRow(dr);
                                dsSend.AcceptChanges();
                                icnt = icnt + 1;
                            
                        }
                    }

                    // When no row qualifies for sending, the user is asked with message M_4618,
                    // and a Yes answer calls CloseRoute instead.
                    if (dsSend == null || dsSend.Tables.Count <= 0 || dsSend.Tables[0].Rows.Count <= 0)
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_4618"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            CloseRoute();
                        }
                        return;
                    }

                    // Several rows go to frmSendTo as one batch, and a single row goes to
                    // frmSendObject with FROM_WORKSPACE; both dialogs are modal.
                    if (dsSend.Tables[0].Rows.Count > 1)
                    {
                        Workflow.frmSendTo oSendTo = new Workflow.frmSendTo(ref oTools, ref dsSend, "DOC", false, SSH.Nucleus_Objects.None);
                        oSendTo.ShowDialog();
                    }
                    else if (dsSend.Tables[0].Rows.Count == 1)
                    {
                        Workflow.frmSendObject oSend = new Workflow.frmSendObject(ref oTools);
                        oSend.WSDetails = dsSend;
                        oSend.SendOption = Workflow.cWorkFlow.SendOption.FROM_WORKSPACE;
                        oSend.ShowDialog();
                    }
                }
                else if (iOperation == 3)
                {
                    //Complete Button
                    Complete();
                }
                else if (iOperation == 4)
                {
                    //Close Button
                    CloseRoute();
                }

            }
            catch (Exception Ex)
            {
                try
                {

                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "DocumentWorkspace");
                }
                catch { }

            }
        }

        /// <summary>
        /// Sets only Enabled on the listed menu items, all to the same flag; Visible is left to
        /// Toggle_Document_Options for the hold, resume and read items. A failure puts its message
        /// into sErr and is logged.
        /// </summary>
        private void Enable_Document_MenuOptions(bool IsEnableMenuItems, ref string sErr)
        {
            try
            {
                showWorkflowToolStripMenuItem.Enabled = IsEnableMenuItems;
                markupsToolStripMenuItem.Enabled = IsEnableMenuItems;
                commentsToolStripMenuItem.Enabled = IsEnableMenuItems;
                tsmChooseColumns.Enabled = IsEnableMenuItems;
                tsmDAcknowledge.Enabled = IsEnableMenuItems;
                tsmDRegret.Enabled = IsEnableMenuItems;
                tsmIDocAttachments.Enabled = IsEnableMenuItems;
                squardCheckToolStripMenuItem.Enabled = IsEnableMenuItems;
                tsmDocBulkCopySpector.Enabled = IsEnableMenuItems;
                tsmSpectorFile.Enabled = IsEnableMenuItems;
                showDetailsToolStripMenuItem.Enabled = IsEnableMenuItems;
                copyToolStripMenuItem.Enabled = IsEnableMenuItems;
                viewToolStripMenuItem.Enabled = IsEnableMenuItems;
                checkInToolStripMenuItem.Enabled = IsEnableMenuItems;
                checkOutToolStripMenuItem.Enabled = IsEnableMenuItems;
                replaceMainDoc.Enabled = IsEnableMenuItems;
                cmnuApproveStatusCodeDoc.Enabled = IsEnableMenuItems;
                tsmUpdateReceiptDetails.Enabled = IsEnableMenuItems;
                tsmCreateTransmittal.Enabled = IsEnableMenuItems;
                tsmShowWorkflow.Enabled = IsEnableMenuItems;
                monbiShowWFDoc.Enabled = IsEnableMenuItems;
                monbiOpenWith.Enabled = IsEnableMenuItems;
                tsmOpenWith.Enabled = IsEnableMenuItems;
                tsmSendACopy.Enabled = IsEnableMenuItems;
                cmnuHold.Enabled = IsEnableMenuItems;
                cmnuResume.Enabled = IsEnableMenuItems;
                tsmUpdateReceiptDetails.Enabled = IsEnableMenuItems;
                cMnuMarkAsRead.Enabled = IsEnableMenuItems;
                cMnuMarkAsUnRead.Enabled = IsEnableMenuItems;
                updateDocumentPropertiesToolStripMenuItem.Enabled = IsEnableMenuItems;

                cMnuAdd.Enabled = IsEnableMenuItems;
                cMnuNew.Enabled = IsEnableMenuItems;
                cMnuExisting.Enabled = IsEnableMenuItems;
                tsmSendToPFolder.Enabled = IsEnableMenuItems;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Enable_Document_MenuOptions", this.Name, "Document");
                }
                catch { }
            }

        }


        /// <summary>
        /// Sets only Enabled on the listed nav-bar items; ShowWorkflowPane calls it with false when
        /// no row is selected.
        /// </summary>
        private void Enable_Document_NavBarOptions(bool IsEnableNavBarItems, ref string sErr)
        {
            try
            {

                monbiAcknowledge.Enabled = IsEnableNavBarItems;
                monbiAttachment.Enabled = IsEnableNavBarItems;
                monbiCheckIn.Enabled = IsEnableNavBarItems;
                monbiCheckOut.Enabled = IsEnableNavBarItems;
                monbiCommentFile.Enabled = IsEnableNavBarItems;
                monbiCopy.Enabled = IsEnableNavBarItems;
                monbiCopySpector.Enabled = IsEnableNavBarItems;
                monbiMarkup.Enabled = IsEnableNavBarItems;
                monbiRegret.Enabled = IsEnableNavBarItems;
                monbiReplace.Enabled = IsEnableNavBarItems;
                monbiRoute.Enabled = IsEnableNavBarItems;
                monbiRouteAll.Enabled = IsEnableNavBarItems;
                monbiShowDetails.Enabled = IsEnableNavBarItems;
                monbiSpectorFile.Enabled = IsEnableNavBarItems;
                monbiSquadCheckFile.Enabled = IsEnableNavBarItems;
                monbiUpdateAppCode.Enabled = IsEnableNavBarItems;
                monbiView.Enabled = IsEnableNavBarItems;
                monbiUpdateReceiptDetails.Enabled = IsEnableNavBarItems;
                monbiAddReplyNew.Enabled = IsEnableNavBarItems;
                monbiAddReplyExisting.Enabled = IsEnableNavBarItems;
                monbiView.Enabled = IsEnableNavBarItems;
                monbiUpdateDocProperties.Enabled = IsEnableNavBarItems;
                monbiShowWFDoc.Enabled = IsEnableNavBarItems;
                monbiSendACopy.Enabled = IsEnableNavBarItems;
                monbiHold.Enabled = IsEnableNavBarItems;
                monbiResume.Enabled = IsEnableNavBarItems;
                monbiOpenWith.Enabled = IsEnableNavBarItems;
                monbiExplandAll.Enabled = IsEnableNavBarItems;
                monbiCollapseAll.Enabled = IsEnableNavBarItems;
                monbiClose.Enabled = IsEnableNavBarItems;
                monbiPerentage.Enabled = IsEnableNavBarItems;
                monbiReAssign.Enabled = IsEnableNavBarItems;
                monbiComplete.Enabled = IsEnableNavBarItems;
                monbiSendMail.Enabled = IsEnableNavBarItems;
                monbiTimesheetdoc.Enabled = IsEnableNavBarItems;
                monbiSendToPFolder.Enabled = IsEnableNavBarItems;
                monbiOpenCheckoutDoc.Enabled = IsEnableNavBarItems;
                monbiInternalResponse.Enabled = IsEnableNavBarItems;
                
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Enable_Document_NavBarOptions", this.Name, "Document");
                }
                catch { }

            }
        }

        /// <summary>
        /// Hold shows when any selected row has IS_HELD 0, and Resume shows when any has IS_HELD 1,
        /// so a mixed selection shows both. Mark as read shows for read state 0 or 2, and Mark as
        /// unread for 1 or 2. With no selection all of these items are hidden, and the two flags
        /// pick which groups are updated.
        /// </summary>
        private void Toggle_Document_Options(bool IsMenuItem, bool IsNavBarItem, ref string sErr)
        {
            try
            {
                int iIs_Held = 0;
                int iIs_Read = 0;
            
                bool bHoldResume = false;
                bool bHoldSuspend =false;
                bool bMarkAsRead = false;
                bool bMarkAsUnread = false;
                DataSet ds = null;
                int iI = -1;
                int iResult = -1;
                // Only the read state from GetSelectedRows is used here; its DataSet and count are
                // ignored.
                GetSelectedRows(ref ds, ref iI,ref iResult);
                int[] selectedrows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                
                if (selectedrows != null && selectedrows.Length > 0)
                {
                    DataRow[] dslectedRows = new DataRow[selectedrows.Length];
                    for (int i = 0; i < dslectedRows.Length; i++)
                    {
                        dslectedRows[i] = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedrows[i]);
                        if (dslectedRows[i] != null)
                        {
                            // Rows from a table without IS_HELD add to neither hold flag, so hold
                            // and resume stay hidden for them.
                            if (dslectedRows[i].Table.Columns.Contains("IS_HELD"))
                            {
                                // A non-numeric IS_HELD parses as 0 and so counts as not held,
                                // making Hold visible.
                                int.TryParse(dslectedRows[i]["IS_HELD"].ToString(), out iIs_Held);
                                int.TryParse(dslectedRows[i]["IS_READ"].ToString(), out iIs_Read);

                                if (iIs_Held == 0)
                                {
                                    bHoldResume = true;
                                }
                                else if (iIs_Held == 1)
                                {
                                    bHoldSuspend = true;
                                }

                                
                            }
                        }
                    }
          
                    // For example, three selected rows with IS_READ 1, 0 and 1 give read state 2,
                    // so both Mark as read and Mark as unread are shown; state -1 shows neither.
                    if (iResult == 0)
                    {
                        bMarkAsRead = true;
                    }
                    else if (iResult == 1)
                    {
                        bMarkAsUnread = true;
                    }
                    else if (iResult == 2)
                    {
                        bMarkAsRead = true;
                        bMarkAsUnread = true;
                    }

                
                }

                // The nav bar is given only the hold and resume states; the read items exist only
                // among the menu items.
                if (IsMenuItem)
                {
                    cmnuResume.Visible = bHoldSuspend;
                    cmnuHold.Visible = bHoldResume;
                    cMnuMarkAsRead.Visible=bMarkAsRead;
                    cMnuMarkAsUnRead.Visible = bMarkAsUnread;
                    tsmMarkAsRead.Visible = bMarkAsRead;
                    tsmMarkAsUnread.Visible = bMarkAsUnread;
                }
                if (IsNavBarItem)
                {
                    monbiResume.Visible = bHoldSuspend;
                    monbiHold.Visible = bHoldResume;
                }
               
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Toogle_Document_Options", this.Name, "Document");
                }
                catch { }

            }
        }

        /// <summary>
        /// This Method Copies the selected Documents Registered, i.e only the 
        /// References.
        /// </summary>
        private void Bulk_Copy()
        {

            int iR = -1;
            string sErr = "";
            string sMsg = "";

            DataSet oDs = new DataSet();
            DataSet oDsSel = new DataSet();

            System.Collections.ArrayList marrDocs = new System.Collections.ArrayList();

            // The status message and wait cursor are set before the try, and the finally block
            // resets both, including on the early returns inside the try.
            oTools.Msg("Initialising");

            Cursor.Current = Cursors.WaitCursor;

            DocumentTools oDocTools = new DocumentTools(ref oTools);

            try
            {

                // An empty grid returns without a message, while rows that are present but not
                // selected show message M_2828.
                if (gridView1.RowCount == 0)
                    return;

                if (gridView1.SelectedRowsCount == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2828"), 713024, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // GetGridsSelectedObjectsAndGroupedObjects fills oDs with an OBJECT_ID table for
                // the grid selection; a missing or empty result returns without a message.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView), "OBJECT_ID", ref oDs, "");

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {

                    // Field<int> throws for a null OBJECT_ID or a column that is not int, which
                    // lands in the catch and is shown to the user.
                    marrDocs.AddRange(oDs.Tables[0].AsEnumerable().Select(r => r.Field<int>("OBJECT_ID")).ToArray());
                }
                else return;

                DocumentTools oDoc = new DocumentTools(ref oTools);

                // Copy_Bulk must return 1, otherwise its sMsg is shown; oDsSel and sErr are filled
                // by the call but not used afterwards.
                iR = oDoc.Copy_Bulk(marrDocs, ref sErr, ref oDsSel, ref sMsg);

                if (iR != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document Workspace");
                }
                catch { }
            }
            finally
            {
                oTools.Msg();

                Cursor.Current = Cursors.Default;
            }

        }




        private void tsmDocBulkCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Bulk_Copy shows and logs its own errors, so this catch only logs what escapes
                // it.
                Bulk_Copy();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmDocBulkCopy_Click", this.Name, " Document");
                }
                catch
                { }
            }
        }



        #region Read / unread
        /// <summary>
        /// The selected data rows (roDsSelected), their count and their read state: 0 none read,
        /// 1 all read, 2 some read.
        /// </summary>
        private void GetSelectedRows(ref DataSet roDsSelected, ref int riCount, ref int riReadState)
        {
            int iRead = 0;
            riCount = 0;
            // The defaults are set before anything can fail. No view, or no data rows, leaves an
            // empty DataSet, count 0 and read state -1, which Toggle_Document_Options treats as
            // neither read nor unread.
            riReadState = -1;
            roDsSelected = new DataSet();
            try
            {
                ColumnView oView = grdDocuments.FocusedView as ColumnView;
                if (oView == null)
                    return;
                List<DataRow> lRows = new List<DataRow>();
                foreach (int iHandle in oView.GetSelectedRows())
                {
                    DataRow drRow = oView.GetDataRow(iHandle);
                    // Group rows have no DataRow and are left out of both the copy and the read
                    // count.
                    if (drRow == null)
                        continue;
                    lRows.Add(drRow);
                    // Only the exact text "1" counts as read; 0, blank or any other value counts
                    // as unread, and so does every row of a table without IS_READ.
                    if (drRow.Table.Columns.Contains("IS_READ") && drRow["IS_READ"].ToString() == "1")
                        iRead++;
                }
                if (lRows.Count == 0)
                    return;
                // Merge copies the rows, with their table's schema, into roDsSelected, so later
                // changes to the grid rows do not reach this DataSet.
                roDsSelected.Merge(lRows.ToArray());
                riCount = lRows.Count;
                // For example, with 4 data rows, 0 read gives 0, 4 read gives 1, and 2 read gives
                // 2.
                riReadState = iRead == 0 ? 0 : (iRead == lRows.Count ? 1 : 2);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetSelectedRows", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opening or acting on routed documents marks them read.
        /// </summary>
        private void CheckAndUpdateReadStatus()
        {
            // With bOnlyChanged true, only selected rows that are not already read are written to
            // the database.
            UpdateReadStatus(1, true);
        }

        /// <summary>
        /// Sets IS_READ of the user's routing entries of the selected rows, in the database and in the grid.
        /// </summary>
        private void UpdateReadStatus(int iIsRead, bool bOnlyChanged)
        {
            try
            {
                ColumnView oView = grdDocuments.FocusedView as ColumnView;
                if (oView == null)
                    return;
                // One connection serves the whole selection and is disposed by the using block;
                // each row gets its own parameterised UPDATE outside any transaction.
                using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
                {
                    oConn.Open();
                    foreach (int iHandle in oView.GetSelectedRows())
                    {
                        DataRow drRow = oView.GetDataRow(iHandle);
                        // Rows without IS_READ or ROUTING_ID, and group rows without a data row,
                        // are skipped without a database call.
                        if (drRow == null || !drRow.Table.Columns.Contains("IS_READ") || !drRow.Table.Columns.Contains("ROUTING_ID"))
                            continue;
                        // The comparison is on text, so a row whose IS_READ already shows the
                        // requested value is skipped; with bOnlyChanged false every row is
                        // written.
                        if (bOnlyChanged && drRow["IS_READ"].ToString() == iIsRead.ToString())
                            continue;
                        // Only the history entry sent to the current login is updated, with the
                        // login cast to PostgreSQL's case-insensitive citext for the SENT_TO
                        // comparison. RUN_ID and ROUTING_SUB_ID must also be columns of the row,
                        // or the indexer throws and the remaining rows are not processed.
                        using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand("UPDATE WF_RUN_ROUTING_HISTORY SET IS_READ = @read WHERE RUN_ID = @run AND ROUTING_ID = @routing AND ROUTING_SUB_ID = @sub AND SENT_TO = CAST(@login AS citext)", oConn))
                        {
                            oCmd.Parameters.AddWithValue("read", iIsRead);
                            oCmd.Parameters.AddWithValue("run", oTools.ConvertToInt(drRow["RUN_ID"].ToString()));
                            oCmd.Parameters.AddWithValue("routing", oTools.ConvertToInt(drRow["ROUTING_ID"].ToString()));
                            oCmd.Parameters.AddWithValue("sub", oTools.ConvertToInt(drRow["ROUTING_SUB_ID"].ToString()));
                            oCmd.Parameters.AddWithValue("login", oTools.LoginName ?? string.Empty);
                            oCmd.ExecuteNonQuery();
                        }
                        // The grid row changes only after its UPDATE succeeds. A failure stops the
                        // loop, keeps the earlier rows' changes in both places and skips
                        // RefreshData.
                        drRow["IS_READ"] = iIsRead;
                    }
                }
                oView.RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateReadStatus", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The menu handlers pass false, so every selected row is written even when it is already
        /// in the requested state.
        /// </summary>
        private void cMnuMarkAsRead_Click_1(object sender, EventArgs e)
        {
            UpdateReadStatus(1, false);
        }

        private void cMnuMarkAsUnRead_Click_1(object sender, EventArgs e)
        {
            UpdateReadStatus(0, false);
        }

        /// <summary>
        /// These handlers drive the tsm read items whose visibility Toggle_Document_Options sets
        /// alongside the cMnu ones.
        /// </summary>
        private void tsmMarkAsRead_Click_1(object sender, EventArgs e)
        {
            UpdateReadStatus(1, false);
        }

        private void tsmMarkAsUnread_Click_1(object sender, EventArgs e)
        {
            UpdateReadStatus(0, false);
        }
        #endregion
    }
}
