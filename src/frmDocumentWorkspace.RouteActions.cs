/*
 * Runs the route actions of the document workspace grid and switches the grid between a compact
 * and a full layout when the left split panel is resized. Context-menu items (tsm*) and nav-bar
 * links (monbi*) call the same worker methods: ExpandAllGroup/CollpaseAllGroup, SendMail,
 * UserPercent, ReassignResource, CloseRoute, AddToTimeSheet and Complete. Most workers read the
 * selection of grdDocuments.FocusedView through
 * Utilities.DocumentTools.GetGridsSelectedObjectsAndGroupedObjects into a DataSet and hand its
 * first table to the Workflow classes. CloseRoute and Complete set oTools.iFromSendWindow to 1
 * while they run and reset it to 0 in their finally blocks. The resize handler and its later calls
 * share the bReduced flag and a layout file in the startup folder.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Document
{
    public partial class frmDocumentWorkspace : System.Windows.Forms.Form, Shared.IDocumentWorkspace
    {
        /// <summary>
        /// Switches layouts by comparing the panel width with oTools.PanelWidth, and bReduced makes
        /// each switch run once. With PanelWidth 400, shrinking to 350 while bReduced is false
        /// compacts the grid; widening to 420 while bReduced is true restores it. A width of
        /// exactly 400 triggers neither branch.
        /// </summary>
        private void spltMain_Panel1_SizeChanged(object sender, System.EventArgs e)
        {
            try
            {
                // With no loaded documents the layout is left as it is, so an empty grid is never
                // compacted.
                if (oDsDocuments == null || oDsDocuments.Tables.Count < 1 || oDsDocuments.Tables[0].Rows.Count < 1)
                    return;
                if (grdDocuments != null && gridView1 != null && gridView1.RowCount > 0)
                {
                    // Compact branch: entered only when the panel is narrower than the threshold
                    // and the grid is not already reduced.
                    if (spltMain.Panel1.Width < oTools.PanelWidth && !bReduced)
                    {
                        gridView1.OptionsMenu.EnableColumnMenu = false;
                        // In advanced view, auto width makes the few remaining columns fill the
                        // narrow panel; the restore branch turns it off again.
                        if (iAdvancedView == 1)
                            gridView1.OptionsView.ColumnAutoWidth = true;

                        // The full layout is saved before any column is hidden, so the restore
                        // branch can bring back the user's columns, widths and order. The same
                        // file is overwritten on every compaction.
                        gridView1.SaveLayoutToXml(Application.StartupPath + "\\DocPreviewCache.xml");
                        bReduced = true;
                        // A fixed row height of 35 is used for compact rows; the restore branch
                        // sets it back to -1.
                        gridView1.RowHeight = 35;
                        gridView1.OptionsView.ShowAutoFilterRow = false;
                        
                        // Hides every column first, so that only the five columns placed below, at
                        // positions 0 to 4, stay visible.
                        for (int y = 0; y < gridView1.Columns.Count; y++)
                        {
                            gridView1.Columns[y].VisibleIndex = -1;
                        }

                        // FILE_ICONS is placed first; its width of 30 is set at the end of this
                        // block.
                        gridView1.Columns["FILE_ICONS"].VisibleIndex = 0;                        

                        gridView1.Columns["HAS_FILES_ATTACHED"].VisibleIndex = 1;
                        gridView1.Columns["HAS_FILES_ATTACHED"].Width = 25;

                        gridView1.Columns["MERGE_MESSAGE"].VisibleIndex = 2;
                        gridView1.Columns["MERGE_MESSAGE"].Width = 75;

                        gridView1.Columns["SENT_DATE"].VisibleIndex = 3;
                        
                        gridView1.Columns["SENT_TO_WS"].VisibleIndex = 4;
                        gridView1.Columns["SENT_TO_WS"].Width = 30;
                        gridView1.Columns["FILE_ICONS"].Width = 30;
                    }
                    else if (spltMain.Panel1.Width > oTools.PanelWidth && bReduced)
                    {
                        // Restore branch: entered only when the panel is wider than the threshold
                        // and the grid is currently reduced.
                        gridView1.OptionsMenu.EnableColumnMenu = true;
                        bReduced = false;
                        gridView1.RowHeight = -1;
                        gridView1.OptionsView.ShowAutoFilterRow = true;
                        // The saved layout is restored only if the file exists. Without it, the
                        // columns stay as the compact branch left them, though the menu and filter
                        // row come back.
                        if (System.IO.File.Exists(Application.StartupPath + "\\DocPreviewCache.xml"))
                            gridView1.RestoreLayoutFromXml(Application.StartupPath + "\\DocPreviewCache.xml");
                        if (iAdvancedView == 1)
                            gridView1.OptionsView.ColumnAutoWidth = false;

                    }

                }//	if(grdDocuments != null && gridView1 != null && gridView1.RowCount > 0)

            }//	try
            catch (Exception ie)
            {
                // A failure while logging is swallowed so the resize event never throws back into
                // the UI.
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

        }//private void spltMain_Panel1_SizeChanged(object sender, System.EventArgs e)
             

        /// <summary>
        /// Expands every group row of the grid and logs any failure instead of raising it to the
        /// caller.
        /// </summary>
        void ExpandAllGroup()
        {
            try
            {
                gridView1.ExpandAllGroups();
            }
            catch (System.Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "ExpandAllGroup", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Collapses every group row of the grid and logs any failure instead of raising it to the
        /// caller.
        /// </summary>
        void CollpaseAllGroup()
        {
            try
            {
                gridView1.CollapseAllGroups();
            }
            catch (System.Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "CollpaseAllGroup", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
               

        /// <summary>
        /// Context-menu entry; does the same as the nav-bar Collapse All link.
        /// </summary>
        private void tsmCollpase_Click(object sender, System.EventArgs e)
        {
            try
            {
                CollpaseAllGroup();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "tsmCollpase_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Context-menu entry; does the same as the nav-bar Expand All link.
        /// </summary>
        private void tsmExpand_Click(object sender, System.EventArgs e)
        {
            try
            {
                ExpandAllGroup();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "tsmExpand_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Nav-bar link that collapses all groups through the shared worker.
        /// </summary>
        private void monbiCollapseAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                CollpaseAllGroup();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiCollapseAll_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Nav-bar link that expands all groups through the shared worker.
        /// </summary>
        private void monbiExplandAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                ExpandAllGroup();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiExplandAll_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Nav-bar link for closing the route. Unlike the menu entry, it does not refresh the grid
        /// afterwards.
        /// </summary>
        private void monbiClose_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                CloseRoute();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiClose_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Nav-bar link that opens the user-percentage dialog through UserPercent.
        /// </summary>
        private void monbiPerentage_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                UserPercent();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiPerentage_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Nav-bar link that reassigns resources through ReassignResource.
        /// </summary>
        private void monbiReAssign_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                ReassignResource();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiReAssign_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Nav-bar link for Complete. Unlike the menu entry, it does not refresh the grid
        /// afterwards.
        /// </summary>
        private void monbiComplete_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                Complete();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiComplete_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Nav-bar link that mails the selected documents.
        /// </summary>
        private void monbiSendMail_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                SendMail();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiSendMail_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Groups the selected documents by IDOC_ID and passes a copy of the grouped table to
        /// DocumentTools.SendDocMail. A result other than 1 with a non-empty message is rethrown
        /// into the catch and logged; no message box is shown. A failure with an empty message
        /// passes silently.
        /// </summary>
        void SendMail()
        {
            string strReturnMessage = string.Empty;
            string sErrMsg = string.Empty;
            System.Data.DataTable dtDocs = null;
            System.Data.DataSet dsDocumentsGrouped = null;
            DocumentTools oDoc = null;

            try
            {
                // Nothing is sent when the grid holds no documents.
                if (oDsDocuments != null && oDsDocuments.Tables.Count > 0 && oDsDocuments.Tables[0].Rows.Count > 0)
                {

                    Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                    // This action groups the selection by IDOC_ID, whereas the other actions in
                    // this class group by OBJECT_ID.
                    oDocTool.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView, "IDOC_ID", ref dsDocumentsGrouped, "");

                    dtDocs = new System.Data.DataTable();
                    // DataTable.Copy gives SendDocMail a table with the same schema and rows that
                    // is separate from dsDocumentsGrouped.
                    dtDocs = dsDocumentsGrouped.Tables[0].Copy();

                    oDoc = new DocumentTools(ref oTools);
                    int iReturn = oDoc.SendDocMail(dtDocs, ref strReturnMessage);

                    if (iReturn != 1)
                    {
                        if (strReturnMessage.Length > 0)
                        {
                            // The returned text becomes the exception message, so it reaches the
                            // error log.
                            throw new System.Exception(strReturnMessage);
                        }
                    }
                }
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "SendMail", this.Name, " Document Workspace");
                }
                catch
                {
                }
            }

        }//private void SendMail()


        /// <summary>
        /// Context-menu entry that opens the user-percentage dialog.
        /// </summary>
        private void tsmPercentage_Click(object sender, System.EventArgs e)
        {

            try
            {
                UserPercent();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "tsmPercentage_Click", this.Name, "Document");
                }
                catch
                {
                }
            }

        }//private void tsmPercentage_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Context-menu entry that reassigns resources.
        /// </summary>
        private void tsmReAssign_Click(object sender, System.EventArgs e)
        {
            try
            {
                ReassignResource();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "tsmReAssign_Click", this.Name, "Document");
                }
                catch
                {
                }
            }


        }//private void tsmReAssign_Click(object sender, System.EventArgs e)


        /// <summary>
        /// Context-menu entry that closes the route and then refreshes the grid.
        /// </summary>
        private void tsmClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                CloseRoute();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "tsmReAssign_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
            // The refresh sits outside the try, so it runs whether CloseRoute succeeded or failed.
            tsbRefresh_Click(sender, e);
        }//private void tsmClose_Click(object sender, System.EventArgs e)
        
        
        /// <summary>
        /// Opens the modal frmUserPercentage dialog for exactly one selected document. The run,
        /// routing and routing-sub ids come from the selected row. Every exception is shown as a
        /// warning and then logged.
        /// </summary>
        void UserPercent()
        {
            string sErrorMsg = string.Empty;
            string sObjType = string.Empty;
            Workflow.frmUserPercentage oUsrPrcn = null;
            int iCounter = 1;
            int iRunID = -1;
            int iRoutingId = -1;
            int iRoutingSubId = -1;

            try
            {
                System.Data.DataSet dsDoc = new System.Data.DataSet();

                // Called first, before the selection is checked, so it runs even when the method
                // returns early below.
                CheckAndUpdateReadStatus();
				
                System.Data.DataSet dsCheck = new System.Data.DataSet();
                // Any result other than 1 from the multiple-selection check ends the method
                // silently.
                if (CheckMultipleDocsSelected(ref dsCheck) != 1)
                {
                    return;
                }

                int[] iRowIndex = ((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows();

                // Two or more selected handles raise an ApplicationException, and the catch shows
                // its text to the user.
                if (iRowIndex.Length > 1)
                {
                    throw new System.ApplicationException("Please select a single document and try again.");                    
                }//	if(iRowIndex.Length > 1)

                if (iRowIndex.Length > 0)
                {
                    int iSelectedRows = 0;
                    for (int y = 0; y < iRowIndex.Length; y++)
                    {
                        // Negative handles are group rows in the grid and carry no data row, so
                        // they are skipped.
                        if (iRowIndex[y] < 0)
                        {
                            continue;
                        }
                        else
                            iSelectedRows++;
                    }
                    int i = 0;
                    for (int x = 0; x < iRowIndex.Length; x++)
                    {
                        if (iRowIndex[x] < 0)
                        {
                            continue;
                        }
                        else
                        {
                            // The first data row makes dsDoc a schema-only clone of oDsDocuments.
                            // Each row is then imported into its first table, so dsDoc matches the
                            // grid's source columns.
                            System.Data.DataRow dr = ((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(iRowIndex[x]);
                            if (dsDoc.Tables.Count == 0)
                                dsDoc = oDsDocuments.Clone();

                            dsDoc.Tables[0].ImportRow(dr);
                            dsDoc.AcceptChanges();

                            i++;
                        }
                    }
                }

                if (dsDoc != null && dsDoc.Tables.Count > 0 && dsDoc.Tables[0].Rows.Count > 0)
                {
                    // TryParse writes 0 when the text is not a number, replacing the initial -1.
                    // Such a value then fails the greater-than-zero check below.
                    Int32.TryParse(dsDoc.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunID);
                    Int32.TryParse(dsDoc.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingId);
                    Int32.TryParse(dsDoc.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubId);
                    // The object id is written to the form-level iObjectID rather than to a local
                    // variable.
                    Int32.TryParse(dsDoc.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjectID);

                    sObjType = dsDoc.Tables[0].Rows[0]["OBJECT_TYPE"].ToString(); 
                    // The dialog opens only when all three routing ids are positive; otherwise the
                    // method ends without a message.
                    if (iRunID > 0 && iRoutingId > 0 && iRoutingSubId > 0)
                    {
                        oUsrPrcn = new Workflow.frmUserPercentage(iRunID, iRoutingId, iRoutingSubId, iObjectID, sObjType, ref this.oTools);
                        oUsrPrcn.ShowDialog();
                        // iEndPercent of -1 is the dialog's cancel result. The dialog is closed on
                        // both the cancel path and the normal path.
                        if (oUsrPrcn.iEndPercent == -1) //Cancel Clicked
                        {
                            oUsrPrcn.Close();
                            return;
                        }

                        oUsrPrcn.Close();
                    }//	if(iRunID > 0 && iRoutingId > 0 && iRoutingSubId > 0)
                }//	if(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
            }
            catch (System.Exception ie)
            {
                // Failures, including the single-selection rule above, are shown to the user
                // before being logged.
                MessageBox.Show(ie.Message, this.oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "navBarItemReassignResource_LinkClicked", this.Name, " Document");
                }
                catch
                {
                }
            }
        }//	void UserPercent()

        /// <summary>
        /// Reassigns resources on one of two paths. The bulk path uses cWorkFlow.BulkReassign on
        /// the grouped table. The single path reads ids from the grid's selected row and calls
        /// ShowReassignResources. Exceptions are shown as warnings and logged.
        /// </summary>
        void ReassignResource()
        {
            int iReturn = -1;
            string sReturnMessage = string.Empty;
            Workflow.cWorkFlow oWflw = null;
            int iRunId = -1;
            int iActiveStageId = -1;
            int iProjectId = -1;
            System.Data.DataSet dsDocsAndGroups = new System.Data.DataSet();
            System.Data.DataTable dtObjects = new System.Data.DataTable();

            try
            {
                System.Data.DataSet dsDoc = new System.Data.DataSet();

                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;

                // A missing focused view or an empty selection ends the method without a message.
                if (oView == null)
                    return;

                if (oView.SelectedRowsCount <= 0)
                    return;

                Utilities.DocumentTools doc = new Utilities.DocumentTools(ref oTools);
                doc.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dsDocsAndGroups, "");

                // When grouping finds nothing, message M_1860 is shown and the method returns.
                if (dsDocsAndGroups == null || dsDocsAndGroups.Tables.Count == 0 || dsDocsAndGroups.Tables[0].Rows.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1860"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                dtObjects.Columns.Add("OBJECT_ID", typeof(int));

                // Chooses the bulk path when there is more than one grouped row, or one row whose
                // OBJECT_GUID_UNGUIDED is not "1". For example, 3 rows go bulk, 1 row with "2"
                // goes bulk, and 1 row with "1" goes to the single path.
                if (dsDocsAndGroups.Tables[0].Rows.Count > 1 ||
                    (dsDocsAndGroups.Tables[0].Rows.Count == 1 &&
                    dsDocsAndGroups.Tables[0].Rows[0]["OBJECT_GUID_UNGUIDED"].ToString() != "1"))
                {
                    // Renames IDOC_ID to OBJECT_ID and DOC_NO to OBJECT_NAME, but only where the
                    // target name is missing. It then adds OBJECT_NAME and SHEET_NO if still
                    // absent; added columns hold DBNull for the existing rows.
                    if (!dsDocsAndGroups.Tables[0].Columns.Contains("OBJECT_ID") && dsDocsAndGroups.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        dsDocsAndGroups.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                    }//	if(!dsDocsAndGroups.Tables[0].Columns.Contains("OBJECT_ID") && dsDocsAndGroups.Tables[0].Columns.Contains("IDOC_ID"))
                    if (!dsDocsAndGroups.Tables[0].Columns.Contains("OBJECT_NAME") && dsDocsAndGroups.Tables[0].Columns.Contains("DOC_NO"))
                    {
                        dsDocsAndGroups.Tables[0].Columns["DOC_NO"].ColumnName = "OBJECT_NAME";
                    }//	if(!dsDocsAndGroups.Tables[0].Columns.Contains("OBJECT_NAME") && dsDocsAndGroups.Tables[0].Columns.Contains("DOC_NO"))
                    if (!dsDocsAndGroups.Tables[0].Columns.Contains("OBJECT_NAME"))
                    {
                        dsDocsAndGroups.Tables[0].Columns.Add("OBJECT_NAME", typeof(string));
                    }//	if(!dsDocsAndGroups.Tables[0].Columns.Contains("OBJECT_NAME"))
                    if (!dsDocsAndGroups.Tables[0].Columns.Contains("SHEET_NO"))
                    {
                        dsDocsAndGroups.Tables[0].Columns.Add("SHEET_NO", typeof(string));
                    }//	if(!dsDocsAndGroups.Tables[0].Columns.Contains("SHEET_NO"))
                    Workflow.cWorkFlow oFlw = new Workflow.cWorkFlow(ref this.oTools);
                    // The bulk result and its message are not inspected, and the method returns
                    // right after the call.
                    iReturn = oFlw.BulkReassign(dsDocsAndGroups.Tables[0], "DOC", ref sReturnMessage);
                    return;
                }//	if(dsDocsAndGroups.Tables[0].Rows.Count > 1 || (dsDocsAndGroups.Tables[0].Rows.Count == 1 && 

                // Single-object path, reached only when the one grouped row has
                // OBJECT_GUID_UNGUIDED equal to "1".
                if (dsDocsAndGroups.Tables[0].Rows.Count == 1)
                {
                    // Reads from the grid's first selected row handle, not from the grouped table.
                    // IDOC_ID goes into iRunId, GENO_KEY into iActiveStageId and
                    // OBJECT_GUID_UNGUIDED into iProjectId.
                    System.Data.DataRow dr = ((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows()[0]);
                    Int32.TryParse(dr["IDOC_ID"].ToString(), out iRunId);
                    Int32.TryParse(dr["GENO_KEY"].ToString(), out iActiveStageId);
                    Int32.TryParse(dr["OBJECT_GUID_UNGUIDED"].ToString(), out iProjectId);
                }
                else if (((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).SelectedRowsCount > 1)
                    throw new System.ApplicationException("Please select a single document and try again.");

                oWflw = new Workflow.cWorkFlow(ref oTools);
                // Opens the reassignment for the logged-in user with the DOC object type. A
                // negative result shows the returned message as a warning.
                iReturn = oWflw.ShowReassignResources(oTools.LoginName, iRunId, iActiveStageId,
                                      Shared.Enumerators.ObjectType.DOC, ref sReturnMessage);

                if(iReturn < 0)
                {
                    System.Windows.Forms.MessageBox.Show(sReturnMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);               
                    
                }//	if(iReturn < 0)
            }//	try
            catch (Exception ie)
            {
                MessageBox.Show(ie.Message, this.oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "navBarItemReassignResource_LinkClicked", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            { 
                oWflw = null;
            }//	finally
        }//	ReassignResource()

        /// <summary>
        /// Closes the route for the selected objects and removes them from the grid on success. The
        /// rows are deleted between HandleGridFocusedRow(true) and HandleGridFocusedRow(false),
        /// followed by a navigation-tree refresh. A failure result is thrown, then shown when
        /// non-empty and logged.
        /// </summary>
        void CloseRoute()
        {
            string sReturnMsg = string.Empty;

            DevExpress.XtraGrid.Views.Grid.GridView oView = null;
            System.Data.DataSet dsDocsAndGroups = null;
            Utilities.DocumentTools doc = null;

            // Set before the try, so the finally always resets it to 0, even on the early return
            // for an empty selection.
            oTools.iFromSendWindow = 1;

            try
            {
                oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;

                if (oView.SelectedRowsCount <= 0)
                    return;

                dsDocsAndGroups = new System.Data.DataSet();
                doc = new Utilities.DocumentTools(ref oTools);
                // Groups the selection by OBJECT_ID; the table copy passed to cWorkFlow.CloseRoute
                // is separate from this DataSet.
                doc.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref dsDocsAndGroups, "");

                

                if (dsDocsAndGroups != null && dsDocsAndGroups.Tables.Count > 0 && dsDocsAndGroups.Tables[0].Rows.Count > 0)
                {
                    Workflow.cWorkFlow oFlw = new Workflow.cWorkFlow(ref oTools);

                    System.Data.DataTable dt = new System.Data.DataTable();

                    dt = dsDocsAndGroups.Tables[0].Copy();

                    if (oFlw.CloseRoute(dt, ref sReturnMsg) == 1)
                    {
                        // The flag is set before the focused-row handling and the row deletion
                        // begin.
                        bIsCloseRoute = true;
                        HandleGridFocusedRow(true);
                        
                        try
                        {
                            int[] arrDeleteRows = null;
                            // The array is used only for its length, the number of selected rows.
                            // Deletion runs from the last index down and re-reads the selection
                            // each pass. With handles [2,5,7], it deletes 7, then 5, then 2, so
                            // earlier handles are untouched by later deletes.
                            arrDeleteRows = new int[oView.SelectedRowsCount];
                            // Errors while deleting rows are swallowed, so the tree refresh and
                            // the closing HandleGridFocusedRow(false) still run.
                            for (int i = arrDeleteRows.Length - 1; i >= 0; i--)
                            {
                                oView.DeleteRow(oView.GetSelectedRows()[i]);
                            }
                        }
                        catch
                        {
                        }

                        //Also need to refresh the left side treeview
                        oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.NavigationTree, 0, 0, 0, false);
                        HandleGridFocusedRow(false);
                    }//	if(oFlw.CloseRoute(dt, ref sReturnMsg) == 1)
                    else
                    {
                        // The message returned by CloseRoute becomes the exception text. It is
                        // shown only if non-empty but is always logged.
                        throw new System.ApplicationException(sReturnMsg);
                    }//	else
                }//	if(dsDocsAndGroups != null && dsDocsAndGroups.Tables.Count > 0 && dsDocsAndGroups.Tables[0].Rows.Count > 0)
            }//	try
            catch (System.Exception ie)
            {
                if(ie.Message.Length > 0)
                    MessageBox.Show(ie.Message, this.oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "CloseRoute", this.Name, "Document");
                }
                catch
                {
                }
            }//	catch(System.Exception ie)
            finally
            {
                oView = null;
                doc = null;
                dsDocsAndGroups = null;
                oTools.iFromSendWindow = 0;
            }
        }//	CloseRoute()
        

        #region TimeSheet
        /// <summary>
        /// Nav-bar link that opens the timesheet entry window for the selection.
        /// </summary>
        private void monbiTimesheetdoc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                AddToTimeSheet();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "monbiTimesheetdoc_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Context-menu entry that opens the timesheet entry window for the selection.
        /// </summary>
        private void tsmTimesheet_Click(object sender, System.EventArgs e)
        {
            try
            {
                AddToTimeSheet();
            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "tsmTimesheet_Click", this.Name, "Document");
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Opens the timesheet details window for the selected objects, grouped by OBJECT_ID, or
        /// with an empty DataSet when nothing is selected. The window becomes an MDI child of the
        /// MDI parent of this form's parent. A window with the same title that already exists is
        /// not opened again.
        /// </summary>
        void AddToTimeSheet()
        {
            try
            {
                System.Data.DataSet dsDoc = new System.Data.DataSet();

                int[] iRowIndex = ((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows();

                if (iRowIndex.Length > 0)
                {
                    Utilities.DocumentTools doc = new Utilities.DocumentTools(ref oTools);
                    doc.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dsDoc, "");
                }
                // Passed as true to the window constructor and by reference to UIOperations.Load.
                bool bIsDocument = true;
                Timesheet.frmWorkspaceDetails oAddEditObj = null;

                oAddEditObj = new Timesheet.frmWorkspaceDetails(bIsDocument, dsDoc, ref oTools);
                oAddEditObj.StartPosition = FormStartPosition.CenterScreen;
                oAddEditObj.MaximizeBox = true;
                oAddEditObj.MinimizeBox = true;

                Shared.UIOperations oUIOprns = new Shared.UIOperations();
                // A result below 1 means no open window with this title was found, so the new one
                // is loaded and shown.
                if (oUIOprns.ShowExistingForm(oAddEditObj.Text) < 1)
                {
                    Shared.UIOperations.Load(oAddEditObj.Text, oAddEditObj, ref bIsDocument);
                    // The workspace is hosted inside another form, so the MDI parent is taken from
                    // that form.
                    oAddEditObj.MdiParent = this.ParentForm.MdiParent;
                    oAddEditObj.WindowState = FormWindowState.Normal;
                    oAddEditObj.BringToFront();
                    oAddEditObj.Show();
                }//	if(UIOperations.ShowExistingForm(oAddEditObj) < 1)

            }
            catch (System.Exception ie)
            {
                try
                {
                    oTools.ErrorLog(ie.ToString(), ie.Message, "AddToTimeSheet", this.Name, "Document");
                }
                catch
                {
                }
            }

        }
        #endregion


        /// <summary>
        /// No try here because Complete catches its own exceptions. The refresh then runs on every
        /// outcome.
        /// </summary>
        private void tsmComplete_Click(object sender, System.EventArgs e)
        {
            Complete();
            tsbRefresh_Click(sender, e);

        }//private void tsmComplete_Click(object sender, System.EventArgs e)

        /// <summary>
        /// Completes the selected object. A single grouped object passes three validations before
        /// cWorkFlow.CompleteObject runs and its focused row is deleted. More than one grouped
        /// object goes to RouteAll. In both cases a PDF queue request is then made for the first
        /// row's OBJECT_ID. Any validation failure returns early and skips that request.
        /// </summary>
        void Complete()
        {
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;
            System.Data.DataTable dtObjectId = null;
            System.Data.DataTable dtOwners = null;
            System.Data.DataSet dsDocsAndGroups = null;
            string sReturnMsg = string.Empty;
            string sMessage = string.Empty;
            // Constructed before the try, so it exists for every path; the finally clears it.
            Workflow.cSendObjects sendObj = new Workflow.cSendObjects(ref oTools);
            System.Data.DataSet dsGridDocument = new System.Data.DataSet();
            DataRow[] dsRow = new DataRow[1];
            int iRunId = 0;
            int iRoutingId = 0;
            int iGUID = 0;

            try
            {
                // Set inside the try; the finally resets it to 0 on every exit, including early
                // returns.
                oTools.iFromSendWindow = 1;

                oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;

                if (oView == null)
                    return;

                if (oView.SelectedRowsCount <= 0)
                    return;

                Utilities.DocumentTools doc = new Utilities.DocumentTools(ref oTools);
                doc.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref dsGridDocument, "");

                // Single-object path: exactly one grouped row.
                if (dsGridDocument != null && dsGridDocument.Tables.Count > 0
                    && dsGridDocument.Tables[0].Rows.Count == 1)
                {
                    // dsRow keeps the one grouped row so its DOC_NO, RUN_ID, STAGE_ID, ROUTING_ID
                    // and OBJECT_GUID_UNGUIDED can be read later. It is also passed to
                    // ShowCustomProps.
                    dsRow[0] = dsGridDocument.Tables[0].Rows[0];
                    dsGridDocument.Merge(dsRow);
                    dsGridDocument.AcceptChanges();
                    // A result other than 1 shows the validation message as information and stops
                    // before anything is completed.
                    if (sendObj.ValidateOnComplete(dsGridDocument, dsRow[0]["DOC_NO"].ToString(), "DOC", ref sMessage) != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }//	if (sendObj.ValidateOnComplete(dsGridDocument, dsRow[0]["DOC_NO"].ToString(), "DOC", ref sMessage) != 1)

                        Workflow.cWorkFlow oFlw = new Workflow.cWorkFlow(ref oTools);
                        // Checkout validation runs with 0 as its second argument. On failure, a
                        // message is shown only if one was returned.
                        if (oFlw.validateCheckOut(dsGridDocument, 0, ref sReturnMsg) != 1)
                        {
                            if (sReturnMsg.Length > 0)
                                System.Windows.Forms.MessageBox.Show(sReturnMsg, oTools.ApplicationName,
                                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        else
                        {
                            
                            int iValidation = -1;
                            int iStateID = -1;
                            // iRunId read here is reused for CompleteObject. A non-numeric RUN_ID
                            // or STAGE_ID becomes 0.
                            int.TryParse(dsRow[0]["RUN_ID"].ToString(), out iRunId);
                            int.TryParse(dsRow[0]["STAGE_ID"].ToString(), out iStateID);
                            iValidation = ValidateCustomProperties(iRunId, iStateID, ref sReturnMsg);

                            // On custom-property failure, the warning is shown and the
                            // custom-properties window opens for the row before the method
                            // returns.
                            if (iValidation != 1)
                            {
                                System.Windows.Forms.MessageBox.Show(sReturnMsg, oTools.ApplicationName,
                                                                 MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                ShowCustomProps(dsRow);
                                return;
                            }    
                        }

                    // Cleared so the catch tests only the message from CompleteObject when it
                    // looks for the mandatory-custom-properties text.
                    sReturnMsg = "";
                    int.TryParse(dsRow[0]["ROUTING_ID"].ToString(), out iRoutingId);
                    // The parsed number is cast directly to WorkflowType; a non-numeric value
                    // gives 0.
                    int.TryParse(dsRow[0]["OBJECT_GUID_UNGUIDED"].ToString(), out iGUID);                    

                    // dtObjectId, dtOwners and dsDocsAndGroups are still null at this call. A
                    // result other than 1 is thrown with the returned text.
                    if (sendObj.CompleteObject(iRunId, iRoutingId,
                                    (Workflow.cWorkFlow.WorkflowType)iGUID,
                                    dsGridDocument, dtObjectId, dtOwners, dsDocsAndGroups,
                                    ref sReturnMsg) != 1)
                        throw new System.ApplicationException(sReturnMsg);

                    // The focused row is removed from the view only after CompleteObject returns
                    // 1.
                    int iFocusedIndx = oView.FocusedRowHandle;
                    oView.DeleteRow(iFocusedIndx);
                }//if (dsGridDocument != null && dsGridDocument.Tables.Count > 0 && dsGridDocument.Tables[0].Rows.Count == 1)

                // The counts make this path exclusive with the single-object path above.
                if (dsGridDocument != null && dsGridDocument.Tables.Count > 0 && dsGridDocument.Tables[0].Rows.Count > 1)
                {
                    RouteAll();
                }//	if(dsGridDocument != null && dsGridDocument.Tables.Count > 0 && dsGridDocument.Tables[0].Rows.Count > 1)

                // Reached after either path without an early return, and uses only the first row's
                // OBJECT_ID even when several objects were routed.
                if (dsGridDocument != null && dsGridDocument.Tables.Count > 0 && dsGridDocument.Tables[0].Rows.Count > 0)
                {
                    Utilities.DocumentTools dcmnt = new Utilities.DocumentTools(ref oTools);
                    dcmnt.CreatePDFQueueRequest(dsGridDocument.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                    dcmnt = null;                    
                }//if (dsGridDocument != null && dsGridDocument.Tables.Count > 0 && dsGridDocument.Tables[0].Rows.Count > 0)

                
            }//	try
            catch (System.Exception ie)
            {
                // When the failure text names mandatory custom properties, the message is shown,
                // the custom-properties window opens and the method returns. If that window
                // throws, its message is shown and control falls through to show the original
                // message too.
                if (sReturnMsg.Contains("Mandatory Custom properties are not updated"))
                {
                    System.Windows.Forms.MessageBox.Show(ie.Message, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        ShowCustomProps(dsRow);
                        return;
                    }//	try
                    catch (System.Exception er)
                    {
                        System.Windows.Forms.MessageBox.Show(er.Message, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }//	catch(System.Exception er)
                }//	if (sReturnMsg.Contains("Mandatory Custom properties"))

                // Empty messages are not shown. Nothing in this catch writes to the error log.
                if(ie.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(ie.Message, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            }//catch(System.Exception e)
            finally
            {
                oView = null;
                sendObj = null;
                dtObjectId = null;
                dtOwners = null;
                dsDocsAndGroups = null;
                oTools.iFromSendWindow = 0;
            }
        }//	void Complete()
              
        
    }//	public partial class frmDocumentWorkspace : System.Windows.Forms.Form
}
