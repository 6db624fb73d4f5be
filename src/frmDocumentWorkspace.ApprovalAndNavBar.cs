/*
 * Handles the document workspace's "approve status code" action, its Documents group in the
 * navigator bar, grid selection changes and form closing. The approval handler reads the selected
 * rows, checks that they belong together, and checks workflow or security access for each
 * document. It then sends several rows to a multiple-customer form, or updates a single row
 * directly and reloads the grid. AddMenuItem builds the navigator group through NewNavItem and
 * keeps each item in a field. EnableNavbarItems and the closing handler use those fields to toggle
 * the items and to detach their handlers. On close, the preview pane settings and the workflow
 * pane choice are saved before the form goes away.
 */
#region Using Directives

using System;
using System.Data;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using Lassalle.Flow;
using Shared;
using static Shared.Enumerators;
using System.Windows.Forms;
using Microsoft.Win32;
using WMsg;
using System.ServiceProcess;
using Utilities;

#endregion Using Directives

namespace Document
{
    /// <summary>
    /// Interface to Workspace GUI of Document
    /// </summary>
    public partial class frmDocumentWorkspace : Form, Shared.IDocumentWorkspace
    {
        /// <summary>
        /// Several selected rows go through the multiple-customer form. A single row has its
        /// approval status code updated directly, followed by a grid reload. Every check that fails
        /// shows a message and stops the whole action, so no row is processed until all rows pass.
        /// </summary>
        private void cmnuApproveStatusCodeDoc_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";

            GridView gridview = null;
            DataRow dr = null;
            int iDocId = -1, iRoutingID = -1, iRunID = -1;
            int iRoutingSubId = -1;
            int iIsExternal = 0;
            // These declarations include values shared by both branches below. The external flag
            // and document id are reassigned for each row of the several-row branch.
            int[] arr = new int[100];
            string strIDOCID = string.Empty;
            int[] selection = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
            DataSet ds = new DataSet();
            DataRow newrow = null;
            int orderID = 0;
            int iDocumentID = 0;
            bool bCUIORWFDOC = false;
            int iStageID = 0;
            bool bCurrUsrAndInActStage = false;
            int iWFRoutingID = 0;
            int iCanReassign = 0;
            int iOutput = -1;
            bool slectedSameProject = false;
            string sAPPSTATCODE = string.Empty;
            string[] strStatement = new string[1];
            DataSet dsInvalidTrans = new DataSet();
            int intIntmitalStatus = 0;
            DocumentTools oDc = new DocumentTools(ref oTools);
            DataSet dsApprovalCodeDocsList = new DataSet();
            Utilities.DocumentTools oDTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                // Fills dsApprovalCodeDocsList from the focused grid view, with OBJECT_ID passed
                // as the key column. Every later step reads its document data from this dataset
                // rather than from the grid.
                oDTools.GetGridsSelectedObjectsAndGroupedObjects(grdDocuments.FocusedView as GridView, "OBJECT_ID", ref dsApprovalCodeDocsList);

                // Returns without a message when the dataset is missing, has no tables, or has no
                // rows.
                if (!(dsApprovalCodeDocsList != null && dsApprovalCodeDocsList.Tables.Count != 0) || dsApprovalCodeDocsList.Tables[0].Rows.Count == 0)
                    return;
                // The security object is created on first use and kept in the field, so later
                // clicks reuse it.
                if (oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);


                // Runs before any check below, so it happens even when a later check stops the
                // action.
                CheckAndUpdateReadStatus();

                // More than one row takes the bulk path through the multiple-customer form.
                // Exactly one row takes the direct update path.
                if (dsApprovalCodeDocsList.Tables[0].Rows.Count > 1)
                {
                    // These seven columns match the values copied into each new row further down.
                    // The finished table is what the multiple-customer form receives.
                    ds.Tables.Add();
                    ds.Tables[0].Columns.Add("ROUTING_ID", typeof(int));
                    ds.Tables[0].Columns.Add("ROUTING_SUB_ID", typeof(int));
                    ds.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                    ds.Tables[0].Columns.Add("RUN_ID", typeof(int));
                    ds.Tables[0].Columns.Add("VERSION_NO", typeof(int));
                    ds.Tables[0].Columns.Add("INT_REV_NO", typeof(int));
                    ds.Tables[0].Columns.Add("GENO_KEY", typeof(int));

                    int orderId = 0;
                    int emgenoId;
                    // All rows with a non-empty ORDER_ID must share one value. The first non-empty
                    // value becomes the reference; a value of 0 counts as not yet set, so the next
                    // non-empty value takes its place. Example: 5, empty, 5 passes, while 5 then 7
                    // shows M_3909 and returns.
                    foreach (DataRow inlop in dsApprovalCodeDocsList.Tables[0].Rows)
                    {
                        if (orderId == 0) { if (inlop["ORDER_ID"].ToString() != string.Empty) { orderId = Convert.ToInt32(inlop["ORDER_ID"].ToString()); } }
                        else
                        {
                            if (inlop["ORDER_ID"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(inlop["ORDER_ID"].ToString()) != orderId)
                                {
                                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3909"), (int)Tools.MessageBoxCaption.Document_Workspace, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }

                    }
                    emgenoId = 0;
                    // Only when the shared order id is -2 must the rows also agree on GENO_KEY,
                    // under the same first-non-empty rule. A mismatch shows M_3908.
                    if (orderId == -2)
                    {
                        foreach (DataRow inlop in dsApprovalCodeDocsList.Tables[0].Rows)
                        {
                            if (emgenoId == 0) { if (inlop["GENO_KEY"].ToString() != string.Empty) { emgenoId = Convert.ToInt32(inlop["GENO_KEY"].ToString()); } }
                            else
                            {
                                if (inlop["GENO_KEY"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(inlop["GENO_KEY"].ToString()) != emgenoId)
                                    {
                                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3908"), (int)Tools.MessageBoxCaption.Document_Workspace, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }
                            }

                        }
                    }
                    // Access check for each row. External rows go through the document workflow or
                    // task workflow checks, and other rows go straight to the security check.
                    foreach (DataRow drr in dsApprovalCodeDocsList.Tables[0].Rows)
                    {
                        // Convert.ToInt32 throws on a DBNull value, which ends the action through
                        // the outer catch without a message.
                        iIsExternal = Convert.ToInt32(drr["IS_EXTERNAL"]);

                        if (iIsExternal > 0)
                        {
                            if (drr["IDOC_ID"].ToString() != string.Empty)
                            {
                                iDocumentID = Convert.ToInt32(drr["IDOC_ID"].ToString());
                                Workflow.cWorkFlow ow = new Workflow.cWorkFlow(ref oTools);

                                // A result of zero or less is a failure, and sErrMsg carries the
                                // text to show. On success, the ref arguments report whether a
                                // document workflow applies and which stage the document is in.
                                iCanReassign = ow.HasWorkFlow(iDocumentID, "DOC", ref bCUIORWFDOC, ref iStageID, ref sErrMsg);
                                if (iCanReassign <= 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }

                                if (bCUIORWFDOC == true)
                                {
                                    // The current user is looked up in the active stage only when
                                    // iStageID is 0. For any other stage, bCurrUsrAndInActStage
                                    // stays false, because it is reset here for each row.
                                    bCurrUsrAndInActStage = false;
                                    if (iStageID == 0)
                                    {

                                        iCanReassign = ow.CurrUsrInActStage(iDocumentID, "DOC", ref bCurrUsrAndInActStage, ref sErrMsg);
                                        if (iCanReassign <= 0)
                                        {
                                            System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                            return;
                                        }

                                    }
                                    if (!bCurrUsrAndInActStage)
                                    {
                                        // bSecurity is a form field. It is cleared before each
                                        // check so the outcome reflects only this document.
                                        bSecurity = false;
                                        // Security access value 26 is checked against the document
                                        // for the logged-in user. It is the same check used in
                                        // every branch of this handler.
                                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ACTUAL_DOCUMENT, iDocumentID, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)26, ref sErrMsg);
                                        if (!bSecurity)
                                        {
                                            System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // When the document has no document workflow, the task
                                    // workflow is checked instead, in the same way: access right
                                    // 26 is checked when the user is not in the active stage. The
                                    // flag is reset for each row, as a document without a task
                                    // workflow leaves it as it was.
                                    bCurrUsrAndInActStage = false;
                                    iCanReassign = oDc.CheckCurrUserInTaskWorkFlow(iDocumentID, ref iWFRoutingID, ref bCUIORWFDOC, ref bCurrUsrAndInActStage, ref sErrMsg);
                                    if (iCanReassign <= 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }
                                    if (!bCurrUsrAndInActStage)
                                    {
                                        bSecurity = false;
                                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ACTUAL_DOCUMENT, iDocumentID, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)26, ref sErrMsg);
                                        if (!bSecurity)
                                        {
                                            System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                            return;
                                        }
                                    }
                                }
                            }
                        }


                        else if (!(iIsExternal > 0))
                        {
                            // When IDOC_ID is empty, iDocumentID keeps the value from the previous
                            // row, or 0 for the first row, and that id is what gets checked.
                            if (drr["IDOC_ID"].ToString() != string.Empty)
                                iDocumentID = Convert.ToInt32(drr["IDOC_ID"].ToString());
                            bSecurity = false;
                            bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ACTUAL_DOCUMENT, iDocumentID, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)26, ref sErrMsg);
                            if (!bSecurity)
                            {
                                System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                return;
                            }
                            // A non-empty approval status code makes the row count as external
                            // here. The collecting loop below reads the row's own columns again.
                            sAPPSTATCODE = drr["APP_STAT_CODE"].ToString();
                            if (sAPPSTATCODE.Trim().Length > 0)
                            {
                                iIsExternal = 1;
                            }
                        }
                    }

                    // Collects the rows to send to the form: those with IS_EXTERNAL exactly 1, or
                    // with a non-empty approval status code. The column name "app_STAT_CODE"
                    // resolves to APP_STAT_CODE because DataTable column lookup ignores case when
                    // only one column matches.
                    foreach (DataRow drrList in dsApprovalCodeDocsList.Tables[0].Rows)
                    {
                        if (int.Parse(drrList["IS_EXTERNAL"].ToString()) == 1 || drrList["app_STAT_CODE"].ToString() != string.Empty)
                        {
                            // The first qualifying row fixes orderID. Every qualifying IDOC_ID is
                            // appended to a comma-separated list, e.g. "101,102,105". An empty
                            // ORDER_ID on that first row makes int.Parse throw.
                            if (strIDOCID == string.Empty)
                            {
                                strIDOCID = drrList["IDOC_ID"].ToString();
                                orderID = int.Parse(drrList["ORDER_ID"].ToString());
                            }
                            else strIDOCID = strIDOCID + ',' + drrList["IDOC_ID"].ToString();


                            newrow = ds.Tables[0].NewRow();
                            newrow["ROUTING_ID"] = drrList["ROUTING_ID"];
                            newrow["ROUTING_SUB_ID"] = drrList["ROUTING_SUB_ID"];
                            newrow["IDOC_ID"] = drrList["IDOC_ID"];
                            newrow["RUN_ID"] = drrList["RUN_ID"];
                            newrow["INT_REV_NO"] = drrList["INT_REV_NO"];
                            newrow["VERSION_NO"] = drrList["VERSION_NO"];
                            newrow["GENO_KEY"] = drrList["GENO_KEY"];

                            ds.Tables[0].Rows.Add(newrow);
                        }
                    }

                    // Marks the copied rows as unchanged before the table is handed to the form.
                    ds.AcceptChanges();

                    // slectedSameProject is true only when every row in the list has orderID.
                    // Example: three rows all with ORDER_ID 7 gives 3 of 3 and true, but one empty
                    // ORDER_ID gives 2 of 3 and false.
                    DataRow[] drsIsexternal = dsApprovalCodeDocsList.Tables[0].Select("ORDER_ID=" + orderID.ToString());
                    if (drsIsexternal != null)
                        if (drsIsexternal.Length > 0)
                            if (drsIsexternal.Length == dsApprovalCodeDocsList.Tables[0].Rows.Count)
                                slectedSameProject = true;


                    // An empty list means no row qualified, so M_164 is shown instead of opening
                    // the form.
                    if (strIDOCID != string.Empty)
                    {
                        // The properties are set before ShowDialog because the modal form reads
                        // them when it runs. The grid is not reloaded here after it closes.
                        WorkspaceCustomer.frmMultipleCustumerWS oMCWSDocs = new WorkspaceCustomer.frmMultipleCustumerWS(ds, ref oTools);
                        oMCWSDocs.DocumentID = strIDOCID;
                        oMCWSDocs.CalledForDocument = 1;
                        oMCWSDocs.OrderID = orderID;
                        oMCWSDocs.SelectedSameProject = slectedSameProject;
                        oMCWSDocs.ShowDialog();
                    }

                    else { MessageBox.Show(MsgManager.GetMessage("M_164"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                }
                else if (dsApprovalCodeDocsList.Tables[0].Rows.Count == 1)
                {
                    // The single-row path needs a GridView, because focus and selection are
                    // restored on it after the reload.
                    gridview = grdDocuments.FocusedView as GridView;
                    if (gridview == null)
                        return;
                    // The focused handle is taken before the reload so the same row position can
                    // be focused and selected again afterwards.
                    int iHandle = gridview.FocusedRowHandle;
                    dr = dsApprovalCodeDocsList.Tables[0].Rows[0];

                    DocumentTools oDocTools = new DocumentTools(ref oTools);

                    // These conversions throw on DBNull or empty values. That ends the action
                    // through the outer catch.
                    iDocId = Convert.ToInt32(dr["IDOC_ID"].ToString());
                    iRoutingID = Convert.ToInt32(dr["ROUTING_ID"]);
                    iRunID = Convert.ToInt32(dr["RUN_ID"]);
                    iRoutingSubId = Convert.ToInt32(dr["ROUTING_SUB_ID"]);
                    iIsExternal = Convert.ToInt32(dr["IS_EXTERNAL"]);
                    sAPPSTATCODE = dr["APP_STAT_CODE"].ToString();

                    if (iIsExternal > 0)
                    {
                        if (dr["IDOC_ID"].ToString() != string.Empty)
                        {
                            iDocumentID = Convert.ToInt32(dr["IDOC_ID"].ToString());
                            Workflow.cWorkFlow ow = new Workflow.cWorkFlow(ref oTools);

                            iCanReassign = ow.HasWorkFlow(iDocumentID, "DOC", ref bCUIORWFDOC, ref iStageID, ref sErrMsg);
                            if (iCanReassign <= 0)
                            {
                                System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                return;
                            }

                            if (bCUIORWFDOC == true)
                            {
                                // In this branch the flag starts false and is set only by the
                                // active-stage lookup. For any stage other than 0, the security
                                // check therefore always runs.
                                if (iStageID == 0)
                                {

                                    iCanReassign = ow.CurrUsrInActStage(iDocumentID, "DOC", ref bCurrUsrAndInActStage, ref sErrMsg);
                                    if (iCanReassign <= 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }

                                }
                                if (!bCurrUsrAndInActStage)
                                {
                                    bSecurity = false;
                                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ACTUAL_DOCUMENT, iDocumentID, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)26, ref sErrMsg);
                                    if (!bSecurity)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Without a document workflow, the task workflow decides whether
                                // the user is in the active stage. The security check follows only
                                // when the user is not.
                                iCanReassign = oDc.CheckCurrUserInTaskWorkFlow(iDocumentID, ref iWFRoutingID, ref bCUIORWFDOC, ref bCurrUsrAndInActStage, ref sErrMsg);
                                if (iCanReassign <= 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }
                                if (!bCurrUsrAndInActStage)
                                {
                                    bSecurity = false;
                                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ACTUAL_DOCUMENT, iDocumentID, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)26, ref sErrMsg);
                                    if (!bSecurity)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                        return;
                                    }
                                }
                            }
                        }
                    }

                    else if (!(iIsExternal > 0))
                    {
                        // The document id comes from IDOC_ID of the single row, which was already
                        // converted above.
                        iDocumentID = iDocId;
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ACTUAL_DOCUMENT, iDocumentID, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)26, ref sErrMsg);
                        if (!bSecurity)
                        {
                            System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                            return;
                        }

                        // Unlike the bulk path, this value is passed on to
                        // UpdateApprovalStatusCode. An internal document that has an approval
                        // status code is therefore updated as external.
                        if (sAPPSTATCODE.Trim().Length > 0)
                        {
                            iIsExternal = 1;
                        }

                    }

                    // The wait cursor is set while the lookup and the update run.
                    oTools.Msg("Initialising...");
                    Cursor.Current = Cursors.WaitCursor;
                    // Picks the exact workspace rows for this routing, e.g. "IDOC_ID=101 And
                    // ROUTING_ID = 5 And ROUTING_SUB_ID = 0". Merge copies them into a new dataset
                    // whose table carries the same schema.
                    DataRow[] drDocArrayCUST = oDsDocuments.Tables[0].Select("IDOC_ID=" + iDocId.ToString() + " And ROUTING_ID = " + iRoutingID.ToString() + " And ROUTING_SUB_ID = " + iRoutingSubId.ToString() + "");
                    DataSet dsDocCUST = new DataSet();
                    dsDocCUST.Merge(drDocArrayCUST);

                    // Paired with the call passing false at the end of this branch.
                    HandleGridFocusedRow(true);


                    // Fetches the status of the most recent external-category transmittal that
                    // holds this document. TOP 1 combined with TRANS_ID DESC gives the newest one.
                    strStatement[0] = @"*,  SELECT TOP 1 TM.TRANS_STATUS  FROM   trans_doc_det TDE    INNER JOIN transmittal_mst TM   ON TM.trans_id = TDE.trans_id    WHERE  idoc_id = " + iDocId.ToString() + @"   AND TM.TRANS_CATEGORY = " + (int)Tools.TransmittalCategory.ExternalTransmittal + @"  ORDER BY  TDE.TRANS_ID DESC ";
                    iOutput = oTools.GetData(oTools.Native, strStatement, ref dsInvalidTrans, ref sErrMsg);
                    // Any result other than 1 ends the action without a message.
                    if (iOutput != 1)
                        return;

                    // A document that was never sent on an external transmittal gets M_164 and is
                    // not updated.
                    if (!(dsInvalidTrans != null && dsInvalidTrans.Tables.Count != 0) || dsInvalidTrans.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_164"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // TryParse leaves 0 for an empty or non-numeric status, so such a value is
                    // handled the same as status 0 below.
                    int.TryParse(dsInvalidTrans.Tables[0].Rows[0]["TRANS_STATUS"].ToString(), out intIntmitalStatus);

                    // Status 0 blocks the update with M_1680.
                    if (intIntmitalStatus == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1680"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The dataset passed in holds only the rows matched above. The external flag
                    // may have been raised by the approval status code.
                    oDocTools.UpdateApprovalStatusCode(iDocId, dsDocCUST, iIsExternal, 0);

                    // A negative handle is not a data row, so the routing filter and handler reset
                    // apply only to a real row.
                    if (iHandle >= 0)
                    {
                        // Filters the reload to this run and routing, e.g. " AND WFRH.RUN_ID=3 AND
                        // WFRH.ROUTING_ID= 5 AND WFRH.ROUTING_SUB_ID=0". The field is cleared
                        // again after the reload.
                        sWhereCondition = " AND WFRH.RUN_ID=" + iRunID + " AND WFRH.ROUTING_ID= " + iRoutingID + " AND WFRH.ROUTING_SUB_ID=" + iRoutingSubId + "";
                        try
                        {
                            // Removing a handler that is not attached does nothing. The two
                            // removals followed by one addition leave the handler attached exactly
                            // once, provided it was attached at most twice before.
                            try { gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged); }
                            catch { }
                        }
                        finally
                        {
                            gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                            gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }
                    }

                    // Only the advanced view is reloaded here. The layout is saved first and
                    // restored afterwards so the reload keeps the user's column arrangement.
                    if (iAdvancedView == 1)
                    {
                        SaveTemporaryLayout();
                        DisplayWorkspaceDetails(null, false);
                        LoadTemporaryLayout();
                    }
                    sWhereCondition = string.Empty;
                    // Focuses the remembered handle again and leaves only that row selected.
                    if (gridview != null)
                    {
                        gridview.FocusedRowHandle = iHandle;
                        gridview.ClearSelection();
                        gridview.SelectRow(iHandle);
                    }
                    HandleGridFocusedRow(false);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// To cache preview pages settings like Navbar spliters & present preview page
        /// </summary>
        private void CachePreviewPages(ref string sErr)
        {
            // Settings are saved only while a preview form exists. Failures are not reported to
            // the caller unless the callee fills sErr.
            try
            {
                if (ofWFPreview != null)
                {
                    Utilities.DocumentTools oDTools = new Utilities.DocumentTools(ref oTools);
                    // Reads the preview page choices, the navigation pane state, both splitter
                    // distances and the zoom. They are passed by ref as one page-settings save for
                    // the document object type.
                    sMainPage = ofWFPreview.SelectedPreviewPageMain;
                    sSubPage = ofWFPreview.SelectedPreviewPageSub;
                    sNavBarStatus = nbcContainer.OptionsNavPane.NavPaneState.ToString();
                    sSpliterDis = spltMain.SplitterDistance.ToString();
                    sWFZoom = ofWFPreview.WFZoom;
                    sInternalSpliterDistance = ofWFPreview.SplitterDistance;
                    oDTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref sWFZoom, Enumerators.ObjectType.DOC, Utilities.DocumentTools.PreviewCacheOperation.SavePageSettings, ref sInternalSpliterDistance, ref sErr);
                }
            }
            catch
            {
            }
            finally
            {
                // The preview form reference is dropped even after a failure, so a second call
                // saves nothing.
                if (ofWFPreview != null)
                    ofWFPreview = null;
            }
        }
        /// <summary>
        /// Steps run in a fixed order. Preview settings are cached while the preview form and panes
        /// still exist, the navigator group is torn down, the workflow pane preference is stored,
        /// and then the shell is asked to refresh.
        /// </summary>
        private void frmDocumentWorkspace_FormClosing(object sender, FormClosingEventArgs e)
        {
            string[] strStatement = new string[1];
            string[] sParams = null;
            int iOutput = -1;
            string sErr = string.Empty;
            try
            {
                // Stopping the timer has its own try, so a failure here does not skip the saving
                // below.
                oDocTimer.Stop();
            }
            catch
            {
            }
            try
            {

                CachePreviewPages(ref sErr);
                this.WindowState = FormWindowState.Normal;
                // Detaches the handlers from the navigator items before disposing the group.
                // Setting monbgDetail to null lets AddMenuItem build the group again, because it
                // returns early while the field is set.
                if (monbgDetail != null)
                {
                    this.monbiAcknowledge.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiAcknowledge_LinkClicked);
                    this.monbiAttachment.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiAttachment_LinkClicked);
                    this.monbiCheckIn.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCheckIn_LinkClicked);
                    this.monbiCheckOut.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCheckOut_LinkClicked);
                    this.monbiCommentFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCommentFile_LinkClicked);
                    this.monbiCopy.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCopy_LinkClicked);
                    this.monbiCopySpector.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCopySpector_LinkClicked);
                    this.monbiMarkup.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiMarkup_LinkClicked);
                    this.monbiRegret.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiRegret_LinkClicked);
                    this.monbiReplace.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiReplace_LinkClicked);
                    this.monbiRoute.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiRoute_LinkClicked);
                    this.monbiRouteAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiRouteAll_LinkClicked);
                    this.monbiShowDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiShowDetails_LinkClicked);
                    this.monbiSpectorFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSpectorFile_LinkClicked);
                    this.monbiSquadCheckFile.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSquadCheckFile_LinkClicked);
                    this.monbiUpdateAppCode.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiUpdateAppCode_LinkClicked);
                    this.monbiView.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiView_LinkClicked);
                    this.monbiUpdateReceiptDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiBulkUpdateReceiptDetails_LinkClicked);
                    this.monbiUpdateDocProperties.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiUpdateDocProperties_LinkClicked);
                    this.monbiLegends.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiLegends_LinkClicked);
                    this.monbiShowWFDoc.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiShowWFDoc_LinkClicked);
                    this.monbiSendACopy.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSendACopy_LinkClicked);
                    this.monbiHold.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiHold_LinkClicked);
                    this.monbiResume.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiResume_LinkClicked);
                    this.monbiSendMail.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiSendMail_LinkClicked);
                    this.monbiExplandAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiExplandAll_LinkClicked);
                    this.monbiCollapseAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiCollapseAll_LinkClicked);
                    this.monbiClose.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiClose_LinkClicked);
                    this.monbiPerentage.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiPerentage_LinkClicked);
                    this.monbiReAssign.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiReAssign_LinkClicked);
                    this.monbiComplete.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.monbiComplete_LinkClicked);
                    monbgDetail.Dispose();
                    monbgDetail = null;
                }
                // Stores the workflow pane choice for this login and the document workspace type.
                // An existing row has IS_WF_PANE updated; otherwise a row is inserted with FILE_ID
                // -1. Values of iWSPreview other than 0 and 1 store nothing.
                if (iWSPreview == 1)
                {
                    strStatement[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM "
                       + "WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WorkspaceView.Document + ") UPDATE WS_USER_DEFAULT_VIEWS SET"
                       + " IS_WF_PANE = 1 WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WorkspaceView.Document
                       + " ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) "
                       + " VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,1," + (int)Tools.WorkspaceView.Document + ")";

                    iOutput = oTools.ExecuteSQL(oTools.Native, strStatement, ref sParams, ref sErr);
                    // A failed statement is thrown as an exception, which skips the refresh below
                    // and is only written to the error log.
                    if (iOutput == (int)Tools.ProcessReturnValues.SPFailure)
                    {
                        throw new Exception(sErr);
                    }
                }
                else if (iWSPreview == 0)
                {
                    // Same upsert as above, storing IS_WF_PANE as 0.
                    strStatement[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM "
                        + "WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WorkspaceView.Document + ") UPDATE WS_USER_DEFAULT_VIEWS SET"
                        + " IS_WF_PANE = 0 WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WorkspaceView.Document
                        + " ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) "
                        + " VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,0," + (int)Tools.WorkspaceView.Document + ")";

                    iOutput = oTools.ExecuteSQL(oTools.Native, strStatement, ref sParams, ref sErr);
                    if (iOutput == (int)Tools.ProcessReturnValues.SPFailure)
                    {
                        throw new Exception(sErr);
                    }
                }
                // Asks the shell for a shortcut refresh with zero ids, after the preference has
                // been stored.
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.ShortCut_Refresh, 0, 0, 0, false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmDocumentWorkspace_FormClosing ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Sets the Enabled state of 28 navigator items. Others, such as Legends, Show workflow and
        /// Open with, keep their current state.
        /// </summary>
        private void EnableNavbarItems(bool blStatus)
        {
            this.monbiRoute.Enabled = blStatus;
            this.monbiRouteAll.Enabled = blStatus;
            this.monbiMarkup.Enabled = blStatus;
            this.monbiCommentFile.Enabled = blStatus;
            this.monbiSquadCheckFile.Enabled = blStatus;
            this.monbiSpectorFile.Enabled = blStatus;
            this.monbiShowDetails.Enabled = blStatus;
            this.monbiCopySpector.Enabled = blStatus;
            this.monbiCopy.Enabled = blStatus;
            this.monbiView.Enabled = blStatus;
            this.monbiAttachment.Enabled = blStatus;
            this.monbiReplace.Enabled = blStatus;
            this.monbiUpdateAppCode.Enabled = blStatus;
            this.monbiAcknowledge.Enabled = blStatus;
            this.monbiRegret.Enabled = blStatus;
            this.monbiCheckIn.Enabled = blStatus;
            this.monbiCheckOut.Enabled = blStatus;
            this.monbiSendACopy.Enabled = blStatus;
            this.monbiHold.Enabled = blStatus;
            this.monbiResume.Enabled = blStatus;
            this.monbiExplandAll.Enabled = blStatus;
            this.monbiCollapseAll.Enabled = blStatus;
            this.monbiClose.Enabled = blStatus;
            this.monbiReAssign.Enabled = blStatus;
            this.monbiPerentage.Enabled = blStatus;
            this.monbiComplete.Enabled = blStatus;
            this.monbiSendMail.Enabled = blStatus;
            this.monbiSendToPFolder.Enabled = blStatus;
        }
        /// <summary>
        /// Runs for every selection change in the grid. Nav options and the preview pane are kept
        /// in step with whether a usable row is selected.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            Workflow.cWorkFlow WFLow = new Workflow.cWorkFlow(ref oTools);
            int[] rHandles = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
            String sErrMsg = String.Empty;
            try
            {
                int[] selection = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                if (selection == null || selection.Length == 0)
                {
                    // With nothing selected, the options are disabled and the preview ids are
                    // zeroed. Clearing pnlWF also removes lblMessage, so its parent is set again
                    // before the label is shown.
                    Enable_Document_NavBarOptions(false, ref sErrMsg);
                    pnlWF.Controls.Clear();
                    iObjectID = 0;
                    iRoutingID = 0;
                    lblMessage.Parent = pnlWF;
                    lblMessage.Visible = true;
                    lblMessage.Enabled = true;
                    lblMessage.Text = "No Preview Available.";
                }
                else
                {
                    // At least one row is selected, so the document options are enabled before the
                    // preview is updated.
                    Enable_Document_NavBarOptions(true, ref sErrMsg);
                    Toggle_Document_Options(true, true, ref sErrMsg);

                    // The workflow preview is updated only while the preview pane is on, i.e.
                    // iWSPreview is 1.
                    if (iWSPreview == 1 && rHandles.Length != 0)
                    {
                        // A negative first handle is not a data row, e.g. a group row. It gets the
                        // same "No Preview Available." state as an empty selection.
                        if (rHandles[0] >= 0)
                        {
                            // The pane is shown first and focus is then returned to the grid, so
                            // keyboard navigation stays in the list.
                            this.ShowWorkflowPane(true);
                            this.grdDocuments.FocusedView.Focus();
                        }
                        else
                        {
                            iObjectID = 0;
                            iRoutingID = 0;
                            pnlWF.Controls.Clear();
                            lblMessage.Parent = pnlWF;
                            lblMessage.Visible = true;
                            lblMessage.Enabled = true;
                            lblMessage.Text = "No Preview Available.";
                        }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// The workspace's group of operations in the shell's module navigator bar, and the labels of the
        /// selected view and of the pending count above the grid. The shell calls it once, after the
        /// workspace is made; closing the workspace takes the group away again.
        /// </summary>
        public void AddMenuItem()
        {
            // Collects the links in creation order, and that order is the order in which they
            // appear in the group.
            System.Collections.Generic.List<NavBarItemLink> lLinks = new System.Collections.Generic.List<NavBarItemLink>();
            try
            {
                // Without a navigator control nothing is built. An existing group makes this call
                // return, so at most one Documents group is added per form.
                if (monbCtrl == null || monbgDetail != null)
                    return;
                monbgDetail = new NavBarGroup();
                monbgDetail.Name = "nbgDocWS_Details";
                monbgDetail.Caption = "Documents";
                // Each item is stored in its field so that EnableNavbarItems and the closing
                // handler can reach it later.
                monbiShowDetails = NewNavItem("nbiDocShowDetails", "Show details", monbiShowDetails_LinkClicked, lLinks);
                monbiView = NewNavItem("nbiDocView", "View", monbiView_LinkClicked, lLinks);
                monbiOpenWith = NewNavItem("nbiDocOpenWith", "Open with", monbiDocOpenWith_LinkClicked, lLinks);
                monbiCheckOut = NewNavItem("nbiDocCheckOut", "Check out", monbiCheckOut_LinkClicked, lLinks);
                monbiCheckIn = NewNavItem("nbiDocCheckIn", "Check in", monbiCheckIn_LinkClicked, lLinks);
                monbiOpenCheckoutDoc = NewNavItem("nbiDocOpenCheckedOut", "Open checked-out file", monbiOpenCheckoutDoc_LinkClicked, lLinks);
                monbiReplace = NewNavItem("nbiDocReplace", "Replace", monbiReplace_LinkClicked, lLinks);
                monbiCopy = NewNavItem("nbiDocCopy", "Copy", monbiCopy_LinkClicked, lLinks);
                monbiRoute = NewNavItem("nbiDocRoute", "Send", monbiRoute_LinkClicked, lLinks);
                monbiRouteAll = NewNavItem("nbiDocRouteAll", "Send all", monbiRouteAll_LinkClicked, lLinks);
                monbiSendACopy = NewNavItem("nbiDocSendACopy", "Send a copy", monbiSendACopy_LinkClicked, lLinks);
                monbiAcknowledge = NewNavItem("nbiDocAcknowledge", "Acknowledge", monbiAcknowledge_LinkClicked, lLinks);
                monbiRegret = NewNavItem("nbiDocRegret", "Regret", monbiRegret_LinkClicked, lLinks);
                monbiComplete = NewNavItem("nbiDocComplete", "Complete", monbiComplete_LinkClicked, lLinks);
                monbiClose = NewNavItem("nbiDocCloseRoute", "Close route", monbiClose_LinkClicked, lLinks);
                monbiReAssign = NewNavItem("nbiDocReAssign", "Reassign", monbiReAssign_LinkClicked, lLinks);
                monbiPerentage = NewNavItem("nbiDocPercentage", "Percentage completed", monbiPerentage_LinkClicked, lLinks);
                monbiHold = NewNavItem("nbiDocHold", "Hold", monbiHold_LinkClicked, lLinks);
                monbiResume = NewNavItem("nbiDocResume", "Resume", monbiResume_LinkClicked, lLinks);
                monbiShowWFDoc = NewNavItem("nbiDocShowWorkflow", "Show workflow", monbiShowWFDoc_LinkClicked, lLinks);
                monbiAttachment = NewNavItem("nbiDocAttachments", "Attachments", monbiAttachment_LinkClicked, lLinks);
                monbiMarkup = NewNavItem("nbiDocMarkups", "Markups", monbiMarkup_LinkClicked, lLinks);
                monbiCommentFile = NewNavItem("nbiDocComments", "Comment files", monbiCommentFile_LinkClicked, lLinks);
                monbiSquadCheckFile = NewNavItem("nbiDocSquadCheck", "Squad check comments", monbiSquadCheckFile_LinkClicked, lLinks);
                monbiCopySpector = NewNavItem("nbiDocCopySpecter", "Copy specter", monbiCopySpector_LinkClicked, lLinks);
                monbiSpectorFile = NewNavItem("nbiDocSpecterFile", "Specter file", monbiSpectorFile_LinkClicked, lLinks);
                monbiUpdateAppCode = NewNavItem("nbiDocApprovalCode", "Update approval code", monbiUpdateAppCode_LinkClicked, lLinks);
                monbiUpdateReceiptDetails = NewNavItem("nbiDocReceiptDetails", "Update receipt details", monbiBulkUpdateReceiptDetails_LinkClicked, lLinks);
                monbiInternalResponse = NewNavItem("nbiDocInternalResponse", "Update internal response", monbiInternalResponse_LinkClicked, lLinks);
                monbiUpdateDocProperties = NewNavItem("nbiDocUpdateProperties", "Update properties", monbiUpdateDocProperties_LinkClicked, lLinks);
                monbiAddReplyNew = NewNavItem("nbiDocReplyNew", "Reply with a new document", monbiAddReplyNew_LinkClicked, lLinks);
                monbiAddReplyExisting = NewNavItem("nbiDocReplyExisting", "Reply with an existing document", monbiAddReplyExisting_LinkClicked, lLinks);
                monbiSendMail = NewNavItem("nbiDocSendMail", "Send mail", monbiSendMail_LinkClicked, lLinks);
                // The lambda forwards the link click to the send-to-personal-folder handler.
                monbiSendToPFolder = NewNavItem("nbiDocSendToPFolder", "Send to personal folder", (s, e) => tsmSendToPFolder_Click(s, e), lLinks);
                monbiTimesheetdoc = NewNavItem("nbiDocTimesheet", "Timesheet", monbiTimesheetdoc_LinkClicked, lLinks);
                monbiExplandAll = NewNavItem("nbiDocExpandAll", "Expand all", monbiExplandAll_LinkClicked, lLinks);
                monbiCollapseAll = NewNavItem("nbiDocCollapseAll", "Collapse all", monbiCollapseAll_LinkClicked, lLinks);
                monbiLegends = NewNavItem("nbiDocLegends", "Legends", monbiLegends_LinkClicked, lLinks);
                // The links are added only after every item exists, and the group is then expanded
                // in the navigator.
                monbgDetail.ItemLinks.AddRange(lLinks.ToArray());
                monbCtrl.Groups.Add(monbgDetail);
                monbgDetail.Expanded = true;

                // The pending label shows iTotalDocs as it is at this moment, e.g. "List of
                // documents Pending: 12".
                lbTotalTask = new Label();
                lbTotalTask.AutoSize = true;
                lbTotalTask.Dock = DockStyle.Bottom;
                lbTotalTask.Text = "List of documents Pending: " + iTotalDocs.ToString();
                lblSelectedView = new Label();
                lblSelectedView.AutoSize = true;
                lblSelectedView.Dock = DockStyle.Bottom;
                lblSelectedView.Text = "Workspace View: Default View";
                panel1.Controls.Add(lbTotalTask);
                panel1.Controls.Add(lblSelectedView);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddMenuItem", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds one navigator item with its name, caption and click handler. The item is
        /// registered with monbCtrl, which must be non-null, and its link is appended to lLinks for
        /// the caller to add to the group. The returned item lets the caller keep it in a field.
        /// </summary>
        private NavBarItem NewNavItem(string sName, string sCaption, NavBarLinkEventHandler oClick, System.Collections.Generic.List<NavBarItemLink> lLinks)
        {
            NavBarItem oItem = new NavBarItem();
            oItem.Name = sName;
            oItem.Caption = sCaption;
            oItem.LinkClicked += oClick;
            monbCtrl.Items.Add(oItem);
            lLinks.Add(new NavBarItemLink(oItem));
            return oItem;
        }
    }
}
