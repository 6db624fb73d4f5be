/*
 * Connects the document workspace's navigator links and grid menu items to actions on the rows
 * selected in grdDocuments. These actions are copying, viewing, replying, acknowledging or
 * regretting receipts, sending copies, holding and resuming, bulk copying specter files, and
 * updating properties or receipt details. Most navigator handlers forward to the matching menu
 * handler with null event arguments, so a link and its menu item run the same code. Actions read
 * the selection from grdDocuments.FocusedView, and many call CheckAndUpdateReadStatus and
 * CheckMultipleDocsSelected first, going on only when the latter returns 1. gridView1_RowStyle
 * shades and bolds grid rows by their SEQUENCE, MIN_VALUE and IS_READ cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb ;
using System.IO;
using Shared;
using WSecurity; using Tools = Shared.Tools;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;


namespace Document
{
    public partial class frmDocumentWorkspace : System.Windows.Forms.Form, IDocumentWorkspace
    {
        #region -- special navigation controls --

        #region -- copy File --
        /// <summary>
        /// Navigator link for copying: reuses the menu item's copy handler, so both entry points
        /// behave identically.
        /// </summary>
        void monbiCopy_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // The menu handler takes plain EventArgs, so a null one is passed instead of the
            // navigator's NavBarLinkEventArgs.
            System.EventArgs ev = null;
            copyDocumentToolStripMenuItem_Click(sender, ev);
            
        }
        #endregion

        #region -- Document Open with Native Application --

        void monbiDocOpenWith_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Opening with the native application needs no arguments; the shared routine works
            // from the current grid selection.
            DocumentOpenWithNativeApplication();
        }
        #endregion

        #region -- Document View --
        void monbiView_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            System.EventArgs ev = null;
            // Delegates to the view menu handler with null EventArgs, like the copy link above.
            viewDocumentToolStripMenuItem1_Click(sender, ev);
        }
        #endregion

        #region -- Bulk Update Receipt Details --
        void monbiBulkUpdateReceiptDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Any failure in the bulk receipt update is logged here and never shown, so the user
            // sees only what BulkUpdateReceiptDetails itself displays.
            try
            {
                BulkUpdateReceiptDetails();
            }
            catch (Exception ex)
            {
                // The inner try keeps an error raised while logging from leaving the event
                // handler; the same pattern repeats in the handlers below.
                try
                {
                    // ErrorLog gets the full exception text, the short message, a blank third
                    // argument, the form name and the module label.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        #endregion 

        #region -- Document Reply Existing Receipt --
        void monbiAddReplyExisting_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // The read status is updated before the reply starts, so the document is handled
                // as read even if the reply is cancelled later.
                CheckAndUpdateReadStatus();
                // The navigator's own event arguments are passed on to the menu handler unchanged.
                cMnuExisting_Click(sender, e);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion 

        #region -- Document Reply New Receipt --
        void monbiAddReplyNew_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Same order as the existing-receipt reply: update read status, then start a new
                // reply through cMnuNew_Click.
                CheckAndUpdateReadStatus();
                cMnuNew_Click(sender, e);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region -- Document Reply Update Doc Properties --
        void monbiUpdateDocProperties_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // The sender is passed on to UpdateDocProperties, which chooses between
                // single-document details and the bulk editor.
                UpdateDocProperties(sender);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region -- Show Work flow documents --
        void monbiShowWFDoc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {

                string strTable = string.Empty;
                // dstSelected is filled by CheckMultipleDocsSelected and later gets the focused
                // row merged in before it goes to the workflow window.
                DataSet dstSelected = new DataSet();
                dstSelected.Clear();
                // The selected row handles are read before CheckAndUpdateReadStatus runs, so they
                // reflect the selection at the moment of the click.
                int[] selectedRows = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                CheckAndUpdateReadStatus();
                // Only a result of 1 lets the workflow view open; any other value ends the handler
                // quietly.
                if (CheckMultipleDocsSelected(ref dstSelected) != 1)
                    return;
                // An empty selection falls through and nothing opens.
                if (selectedRows.Length != 0)
                {
                    DataRow[] dtRows = new DataRow[selectedRows.Length];

                    // The workflow window handles exactly one document; with two or more rows the
                    // user gets the warning below.
                    if (selectedRows.Length == 1)
                    {
                        dtRows[0] = (grdDocuments.FocusedView as ColumnView).GetDataRow(selectedRows[0]);

                        // DataSet.Merge with a row array copies the row into a table of the
                        // matching name in dstSelected, creating it if needed.
                        dstSelected.Merge(dtRows);
                        // CommonSearch takes oTools by reference and shows the workflow window
                        // opened on the routing and current-stage comments tab; strTable is passed
                        // by reference but not read afterwards.
                        Workflow.CommonSearch ok = new Workflow.CommonSearch(ref oTools);
                        ok.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.RoutingAndCurrentStageComments, dstSelected, ref strTable);
                    }
                    else
                    {
                        // Message M_2644 is the same warning used by the other single-document
                        // actions in this file when more than one row is selected.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Unlike the handlers above, this one logs under the "DocumentWorkspace"
                    // module label.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "DocumentWorkspace");
                }
                catch
                {
                }
            }

        }
        #endregion

        #region -- Send A Copy of selected Document --
        void monbiSendACopy_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) 
        {
          
            try
            {
                // Forwards to tsmSendACopy_Click with null EventArgs; that handler does its own
                // logging, and anything that still escapes is dropped here without a message.
                System.EventArgs ev = null;
                tsmSendACopy_Click(sender, ev); 
            
            }
            catch
            { }
             
        }
        #endregion

        #region -- Hold / Resume selected Document --
        void monbiHold_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // HoldResume takes 1 to put the selected document on hold and 0 to resume it;
                // errors are discarded.
                int iHold = 1;
                HoldResume(iHold);
            }
            catch { }
        }

        void monbiResume_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // A value of 0 asks HoldResume to resume the held document.
                int iHold = 0;
                HoldResume(iHold);
            }
            catch { }
        }
        #endregion

        #region -- GridView1 RowStyle ..  on 20-Feb-10
        /// <summary>
        /// Runs once for each row the grid paints, so it must stay cheap; it recomputes the row's
        /// colors and font from the row's cell values every time.
        /// </summary>
        private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {

            try
            {

                GridView View = sender as GridView;
                // Only data rows are styled; DevExpress gives group rows and other special rows
                // negative handles.
                if (e.RowHandle >= 0)
                {
                    // Display text is read so that an empty cell becomes an empty string, which
                    // the check below treats as nothing to compare.
                    string sequence = View.GetRowCellDisplayText(e.RowHandle, View.Columns["SEQUENCE"]).ToString();
                    string minV = View.GetRowCellDisplayText(e.RowHandle, View.Columns["MIN_VALUE"]).ToString();
                    if (sequence != string.Empty && minV != string.Empty)
                    {
                        // A row whose SEQUENCE is greater than its MIN_VALUE is shaded gray with a
                        // SeaShell gradient; for example SEQUENCE 3 and MIN_VALUE 2 gives gray,
                        // while 2 and 2 keeps the default. Text that is not a number throws here
                        // and lands in the catch below.
                        if (Convert.ToInt32(sequence) > Convert.ToInt32(minV))
                        {
                            e.Appearance.BackColor = System.Drawing.Color.Gray;
                            e.Appearance.BackColor2 = System.Drawing.Color.SeaShell;
                        }
                    }

                    //Set the Font Bold or Regular based on the IS_READ flag

                    string strIS_READ = View.GetRowCellValue(e.RowHandle, View.Columns["IS_READ"]).ToString();
                    // Each styled row gets a new Font built from the grid's row font, changing
                    // only the style.
                    Font myFont = null;

                    // An empty or "0" IS_READ flag marks an unread document and draws it bold; "1"
                    // draws it regular, and any other value leaves the font as it is.
                    if (strIS_READ == string.Empty || strIS_READ == "0")
                    {
                        myFont = new System.Drawing.Font(this.gridView1.Appearance.Row.Font, FontStyle.Bold);
                        e.Appearance.Font = myFont;
                    }
                    else if (strIS_READ == "1")
                    {
                        myFont = new System.Drawing.Font(this.gridView1.Appearance.Row.Font, FontStyle.Regular);
                        e.Appearance.Font = myFont;
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    // Painting errors are logged instead of shown, so one bad row does not raise a
                    // message box on every repaint.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }

        }
        #endregion

        #region -- Document Acknowledge Received Document ..  on 20-Feb-10

        /// <summary>
        /// Acknowledges receipt of the one selected document after the user confirms; the work is
        /// done by ExeAcknowledgeOrRegret with bRegret false.
        /// </summary>
        private void tsmDAcknowledge_Click(object sender, EventArgs e)
        {

            try
            {
                CheckAndUpdateReadStatus();
                DataSet dstSelected = new DataSet();
                // The same CheckAndUpdateReadStatus and CheckMultipleDocsSelected gate as the
                // other actions; anything other than 1 stops here without a message.
                if (CheckMultipleDocsSelected(ref dstSelected) != 1)
                    return;
                GridView myView = (GridView)grdDocuments.FocusedView;
                // The focused view may be a detail view rather than the main grid, so it is
                // checked before rows are read from it.
                if ((object)myView == null)
                    return;
                if (myView.SelectedRowsCount == 0)
                    return;
                if (myView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string sErr = string.Empty;
                // A No answer on the confirmation (M_189) cancels the action with no change.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_189"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                // A result below 1 means ExeAcknowledgeOrRegret failed and set sErr; throwing
                // moves that text into the catch, which shows it and logs it.
                if (ExeAcknowledgeOrRegret(false, ref sErr) < 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                // The exception message is shown to the user before logging, so failed
                // acknowledgements are visible.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shared by acknowledge (bRegret false) and regret (bRegret true), acting on the first
        /// selected row of the focused grid view. Returns 1 on success and -1 on any failure, with
        /// sErr holding the reason; it never throws to its caller.
        /// </summary>
        private int ExeAcknowledgeOrRegret(bool bRegret, ref string sErr)
        {
            try
            {
                // A regret also needs MODIFY rights on outward receipts for the logged-in user; an
                // acknowledgement skips this check.
                if (bRegret)
                {
                    // The CSecurity object is created once when first needed and kept in the
                    // form's oCsecurity field for later calls.
                    if (oCsecurity == null)
                        oCsecurity = new CSecurity(ref oTools);
                    bSecurity = false;
                    bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.OUTWARD_RECEIPTS, -1, oTools.LoginName, CSecurity.SecurityAccess.MODIFY, ref sErr);
                    // A denied check throws with the text SM_CheckSecurity returned in sErr, which
                    // the catch keeps as the method's error.
                    if (bSecurity == false)
                        throw new Exception(sErr);
                }

                GridView myView = (GridView)this.grdDocuments.FocusedView;
                if ((object)myView == null)
                    return -1;
                if (myView.SelectedRowsCount == 0)
                    return -1;
                // Only the first selected row is used; the callers have already rejected
                // selections of more than one row.
                DataRow dr = myView.GetDataRow(myView.GetSelectedRows()[0]);
                // Convert.ToInt32 on empty or non-numeric cell text throws, so a row missing any
                // of these IDs ends in the catch and returns -1.
                int iRUN_ID = Convert.ToInt32(dr["RUN_ID"].ToString());
                int iROUTING_ID = Convert.ToInt32(dr["ROUTING_ID"].ToString());
                int iGUIDED_UNGUIDED = Convert.ToInt32(dr["GUIDED_UNGUIDED"].ToString());
                int iROUTING_SUB_ID = Convert.ToInt32(dr["ROUTING_SUB_ID"].ToString());
                int iGuided = -1;

                Workflow.cWorkFlow ocWorkFlow = new Workflow.cWorkFlow(ref this.oTools);
                // The routing ID and routing sub-ID identify the receipt to the workflow layer;
                // bRegret picks acknowledge or regret, and any return value other than 1 counts as
                // failure.
                int iRetVal = ocWorkFlow.AcknowledgeRegretObject(iROUTING_ID, iGuided, bRegret, ref sErr, iROUTING_SUB_ID);

                if (iRetVal != 1)
                    throw new Exception(sErr);
                return 1;
            }
            catch (Exception exInofo)
            {
                // The exception message overwrites sErr, so callers always get the latest reason
                // with the -1 result.
                sErr = exInofo.Message;
                try
                {
                    oTools.ErrorLog(exInofo.ToString(), exInofo.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                return -1;

            }
        }

        #endregion

        #region -- Document Regret Receipt ..  on 20-Feb-10
        /// <summary>
        /// Regrets the one selected receipt after confirmation, then removes its row from the grid
        /// and moves the focus to a nearby row.
        /// </summary>
        private void tsmDRegret_Click(object sender, EventArgs e)
        {

            try
            {
                CheckAndUpdateReadStatus();
                DataSet dstSelected = new DataSet();
                if (CheckMultipleDocsSelected(ref dstSelected) != 1)
                    return;
                string sErr = string.Empty;
                GridView myView = (GridView)this.grdDocuments.FocusedView;
                if ((object)myView == null)
                    return;
                if (myView.SelectedRowsCount == 0)
                    return;

                if (myView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A No answer on the regret confirmation (M_254) cancels the action.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_254"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;
                // Failing the security check or the workflow call both come back as a result below
                // 1 with sErr set.
                if (ExeAcknowledgeOrRegret(true, ref sErr) < 1)
                    throw new Exception(sErr);
                // The grid and focus updates have their own try, so an error while moving the
                // focus is ignored and is not reported as a failed regret.
                try
                {
                    // The handle is saved before DeleteRow, because after deletion the focused
                    // handle no longer refers to the regretted row.
                    int iFocusID = myView.FocusedRowHandle;
                    myView.DeleteRow(myView.FocusedRowHandle);
                    // Tells the workspace that a record changed, so other views refresh.
                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.RecordModified, 0, 0, 0, false);
                    // If the view reports the focused row as last, focus and selection step back
                    // one handle, for example from 5 to 4. Otherwise the same handle is refocused
                    // and selected, which now points at the row that moved into the deleted row's
                    // place.
                    if (myView.IsLastRow == true)
                    {
                        iFocusID--;
                        myView.FocusedRowHandle = iFocusID;
                        myView.SelectRow(iFocusID);
                    }
                    else
                    {
                        myView.FocusedRowHandle = iFocusID; ;
                        myView.SelectRow(iFocusID);
                    }
                }
                catch
                {

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Bulk job: Copy file with in specter
        /// <summary>
        /// Bulk copies the specter files of the selected documents, then updates the read status;
        /// exceptions from either call are dropped here.
        /// </summary>
        private void tsmDocBulkCopySpector_Click(object sender, EventArgs e)
        {
            try
            {
                BulkCopyDocSpecter();
                CheckAndUpdateReadStatus();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Bulk copies specter files in stages: collect the selected object IDs, check view
        /// permission, keep the documents that have specter files, resolve their specter IDs and
        /// copy them. After the copy, any documents that were not copied can be listed in a report
        /// grid with the reason for each one.
        /// </summary>
        private void BulkCopyDocSpecter()
        {
            int iRetVal = -1;
            bool bValue = true;
            string sErr = string.Empty;
            string sMsg = string.Empty;
            DataSet dstobjectIds = new DataSet();
            DataSet dstSpectreObjectIds = new DataSet();
            DataSet dstSelected = new DataSet();
            DataSet dsCantCopy = new DataSet();
            DataSet dsErrorDetails = new DataSet();

            // ActionReturn starts as Error and is replaced by GetDocumenHavingSpectreCount's
            // result.
            DocumentTools.ActionReturn iRet = DocumentTools.ActionReturn.Error;

            DocumentTools obDocument = new DocumentTools(ref oTools);

            Utilities.DocumentTools objDocumentTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                //gets the selected objectids
                objDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)this.grdDocuments.FocusedView, "OBJECT_ID", ref dstSelected, "");

                // Nothing selected means nothing to copy; this early return also skips the cursor
                // reset at the end of the method.
                if ((dstSelected == null) || (dstSelected.Tables.Count == 0) || (dstSelected.Tables[0].Rows.Count == 0))
                    return;
                //check the permission on the selcted objectids
                iRetVal = obDocument.ViewPermission(dstSelected, ref dsCantCopy, ref bValue, ref sMsg);
                if ((iRetVal != 1) && (sMsg.Length > 0) && bValue)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if ((iRetVal != 1) && (!bValue))
                    return;

                // dstSelected is passed by reference and may come back reduced or emptied, which
                // is why the emptiness check is repeated below.
                iRet = obDocument.GetDocumenHavingSpectreCount(ref dstSelected, ref sMsg);
                if (iRet == DocumentTools.ActionReturn.Error)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // DoNotProceed stops without a message, which leaves any prompt or message to
                // GetDocumenHavingSpectreCount itself.
                if (iRet == DocumentTools.ActionReturn.DoNotProceed)
                    return;

                if ((dstSelected == null) || (dstSelected.Tables.Count == 0) || (dstSelected.Tables[0].Rows.Count == 0))
                    return;
                // Maps the remaining documents to their specter object IDs; -1 stops the copy.
                iRetVal = obDocument.GetSpectreId(dstSelected, ref dstSpectreObjectIds);
                if (iRetVal == -1)
                    return;

                // Copy_Bulk_Specter returns 1 when the copy ran, and fills dsErrorDetails with one
                // row for each document and its IS_COPIED flag; any other result shows sErr.
                iRetVal = obDocument.Copy_Bulk_Specter(dstSpectreObjectIds, ref sMsg, ref dsErrorDetails, ref sErr);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if ((dsErrorDetails != null) && (dsErrorDetails.Tables.Count != 0) && (dsErrorDetails.Tables[0].Rows.Count > 0))
                {
                    // If every row has IS_COPIED=1, everything was copied and only the success
                    // message is shown; for example 3 of 3 copied shows M_9153.
                    DataRow[] dtRows = dsErrorDetails.Tables[0].Select("IS_COPIED=1");
                    if ((dtRows != null) && (dtRows.Length == dsErrorDetails.Tables[0].Rows.Count))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9153"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Looks for the first row that was not copied; the break below makes sure the
                    // user is asked only once, however many rows failed.
                    foreach (DataRow drCantCopyRow in dsErrorDetails.Tables[0].Rows)
                    {
                        if (!drCantCopyRow["IS_COPIED"].ToString().Equals("1"))
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_17128");
                            // Asks whether to see the list of documents that were not copied, with
                            // No as the default button; only Yes builds the report.
                            if (MessageBox.Show(oTools.GetMessage(sErr, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                            {
                                sErr = "Some of selected documents are not copied as they lack 'View Specter' permission or does not have a specter file attached.\r\nDetails of the documents, which are not copied is given below.";
                                // The report works on a copy, so dsErrorDetails keeps its original
                                // rows and columns.
                                dsCantCopy = dsErrorDetails.Copy();
                                dsCantCopy.Tables[0].Columns.Add("REASON_FOR_FAILURE", typeof(string));
                                // AcceptChanges sets the copied rows to Unchanged, so Delete below
                                // only marks them deleted rather than removing them from the
                                // collection the foreach is walking through.
                                dsCantCopy.AcceptChanges();
                                foreach (DataRow dr in dsCantCopy.Tables[0].Rows)
                                {
                                    if (dr["IS_COPIED"].ToString().Equals("1"))
                                    {
                                        dr.Delete();
                                    }
                                    else
                                    {
                                        // A non-empty NO_SPECTER value gives the "no specter
                                        // attached" reason; otherwise the failure is put down to
                                        // missing View Specter rights on the genealogy.
                                        if ((!dr["IS_COPIED"].ToString().Equals("1")) && (!dr["NO_SPECTER"].ToString().Equals(string.Empty)))
                                        {
                                            dr["REASON_FOR_FAILURE"] = "The document do not have any specter files attached to it.";
                                        }
                                        else
                                        {
                                            dr["REASON_FOR_FAILURE"] = "The document do not have View Specter rights on the genealogy.";
                                        }

                                    }

                                }
                                // This second AcceptChanges removes the rows marked deleted, so
                                // only the failed documents remain; for example IS_COPIED 1, 0, 0
                                // leaves two rows.
                                dsCantCopy.AcceptChanges();

                                // These columns are dropped from the report table so they are not
                                // shown in the report grid.
                                dsCantCopy.Tables[0].Columns.Remove("IS_COPIED");
                                dsCantCopy.Tables[0].Columns.Remove("TARGET_PATH");
                                dsCantCopy.Tables[0].Columns.Remove("FILE_ID");
                                dsCantCopy.Tables[0].Columns.Remove("DOC_ID_ASSO");
                                dsCantCopy.Tables[0].Columns.Remove("NO_SPECTER");

                                // Columns are renamed to display headers because frmHelpGrid shows
                                // the table's column names as they are.
                                dsCantCopy.Tables[0].Columns["DOC_NO"].ColumnName = "Document No.";
                                dsCantCopy.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Desc.";
                                dsCantCopy.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "File Name";
                                dsCantCopy.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                dsCantCopy.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                                dsCantCopy.AcceptChanges();
                                dsErrorDetails.AcceptChanges();
                                // frmHelpGrid gets the localised heading, the report table and
                                // LINK_OBJECT_ID as its key column.
                                Utilities.frmHelpGrid ofrmHelpGrid1 = new Utilities.frmHelpGrid(oTools.GetMessage(sErr, 713033, false), dsCantCopy, "LINK_OBJECT_ID");
                                ofrmHelpGrid1.ShowDialog();
                            }
                            break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                // Clears the local references; the DataSets and tool objects are left for garbage
                // collection.
                objDocumentTools = null;
                dstSelected = null;
                dstSpectreObjectIds = null;
                sMsg = null;
                dstSelected = null;
                dsCantCopy = null;
                obDocument = null;
            }
            // Runs only when the try block ended without one of its early returns, or after the
            // catch; oTools.Msg is called and the wait cursor is reset to the default.
            oTools.Msg();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        #endregion

        #endregion

        #region -- navigator items that run the menu operations --
        void monbiAcknowledge_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Navigator acknowledge and regret links reuse the menu handlers with null EventArgs,
            // so the confirmation and the single-row checks also apply here.
            tsmDAcknowledge_Click(sender, null);
        }

        void monbiRegret_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            tsmDRegret_Click(sender, null);
        }

        void monbiAttachment_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            tsmIDocAttachments_Click(sender, null);
        }

        void monbiCheckIn_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Check-in, check-out and the handlers that follow forward to their context menu
            // counterparts, which read the grid selection themselves.
            checkInDocToolStripMenutem_Click(sender, null);
        }

        void monbiCheckOut_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            checkOutDocToolStripMenuItem_Click(sender, null);
        }

        void monbiCommentFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            commentsToolStripMenuItem_Click(sender, null);
        }

        void monbiCopySpector_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Runs the bulk specter copy through the menu handler, so its exceptions are dropped
            // there in the same way.
            tsmDocBulkCopySpector_Click(sender, null);
        }

        void monbiMarkup_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            markupsToolStripMenuItem_Click(sender, null);
        }

        void monbiReplace_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            replaceToolStripMenuItem_Click(sender, null);
        }

        void monbiRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Routing calls Route directly, while "route all" below goes through its menu handler.
            Route();
        }

        void monbiRouteAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            routeAllToolStripMenuItem_Click(sender, null);
        }

        void monbiShowDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            showDetailsToolStripMenuItem_Click(sender, null);
        }

        void monbiSpectorFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            tsmSpectorFile_Click(sender, null);
        }

        void monbiSquadCheckFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            squardCheckToolStripMenuItem_Click(sender, null);
        }

        void monbiUpdateAppCode_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            cmnuApproveStatusCodeDoc_Click(sender, null);
        }

        void monbiLegends_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                Utilities.frmLegends oLegends = new Utilities.frmLegends();
                // SCalledFrom "DOC" tells the legends form which workspace opened it; the form is
                // modal, so the workspace waits until it closes.
                oLegends.SCalledFrom = "DOC";
                oLegends.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }
        #endregion

        #region -- Reply with a new correspondence --
        /// <summary>
        /// Opens a new correspondence in the project of the selected correspondence, as its reply.
        /// </summary>
        private void cMnuNew_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iParentCorrId = -1;
            try
            {
                // The reply needs exactly one row in a GridView; a focused view of another type
                // leaves oView null and ends quietly.
                GridView oView = grdDocuments.FocusedView as GridView;
                if (oView == null || oView.SelectedRowsCount == 0)
                    return;
                if (oView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataRow drRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                if (drRow == null)
                    return;
                // Only rows with DOC_TYPE 2 can be answered with a new correspondence; other types
                // get warning M_7814.
                if (oTools.ConvertToInt(drRow["DOC_TYPE"].ToString()) != 2)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7814"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // AddasReply gets the document number and fills iParentCorrId; any result other
                // than 1 throws with sErr.
                if (oDocumentTools.AddasReply(drRow["DOC_NO"].ToString(), ref iParentCorrId, ref sErr) != 1)
                    throw new Exception(sErr);
                // Opens a new correspondence form with the row's GENO_KEY, ORDER_ID and ORDER_NO,
                // and then the workspace grid is refreshed.
                oTools.oIShowObj.ShowNewCorrespondence(-1, oTools.ConvertToInt(drRow["GENO_KEY"].ToString()), 1, true, oTools.ConvertToInt(drRow["ORDER_ID"].ToString()), drRow["ORDER_NO"].ToString(), true, 1, null);
                RefreshDocWS();
            }
            catch (Exception ex)
            {
                // An exception with an empty or blank message is logged without a message box, for
                // example when AddasReply fails and leaves sErr empty.
                if (ex.Message.Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }
        #endregion

        #region -- Send a copy --
        /// <summary>
        /// Sends a copy of the selected documents to other users; the routing of this user stays as it is.
        /// </summary>
        private void tsmSendACopy_Click(object sender, EventArgs e)
        {
            DataSet dsSend = new DataSet();
            try
            {
                CheckAndUpdateReadStatus();
                // dsSend is first filled by CheckMultipleDocsSelected and then refilled by
                // GetGridsSelectedObjectsAndGroupedObjects below, so the send dialog gets the
                // grid's selected object IDs including grouped rows.
                if (CheckMultipleDocsSelected(ref dsSend) != 1)
                    return;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dsSend, "");
                if (dsSend == null || dsSend.Tables.Count == 0 || dsSend.Tables[0].Rows.Count == 0)
                    return;
                // The send dialog edits dsSend by reference with the "DOC" context; it is shown
                // modally and nothing is refreshed afterwards.
                Workflow.frmSendTo oSendTo = new Workflow.frmSendTo(ref oTools, ref dsSend, "DOC", true, Shared.NucleusEnumerators.Nucleus_Objects.None);
                oSendTo.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }
        #endregion

        #region -- Update document properties --
        private void updateDocumentPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu entry point; the navigator link calls the same UpdateDocProperties.
            UpdateDocProperties(sender);
        }

        /// <summary>
        /// One selected document opens its details; several open the bulk update window beside the workspace.
        /// </summary>
        private void UpdateDocProperties(object sender)
        {
            // Passed by reference to UIOperations.Load, and not read afterwards.
            bool bCloseFromWindowsMenu = false;
            DataSet dsSelected = new DataSet();
            try
            {
                CheckAndUpdateReadStatus();
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdDocuments.FocusedView, "OBJECT_ID", ref dsSelected, "");
                // A missing result table returns quietly, while a table with no rows shows warning
                // M_2577.
                if (dsSelected == null || dsSelected.Tables.Count == 0) return;
                if (dsSelected.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2577"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (dsSelected.Tables[0].Rows.Count == 1)
                {
                    DataRow drRow = dsSelected.Tables[0].Rows[0];
                    // One document opens its details with IDOC_ID, ROUTING_ID and ROUTING_SUB_ID
                    // from the row, then the workspace refreshes when the call returns.
                    ShowDocDetails(oTools.ConvertToInt(drRow["IDOC_ID"].ToString()), oTools.ConvertToInt(drRow["ROUTING_ID"].ToString()), oTools.ConvertToInt(drRow["ROUTING_SUB_ID"].ToString()));
                    RefreshDocWS();
                    return;
                }
                // Two or more documents are gathered as IDOC_ID values for the bulk editor; text
                // that is not a number goes through oTools.ConvertToInt.
                List<int> lDocIds = new List<int>();
                foreach (DataRow drRow in dsSelected.Tables[0].Rows)
                    lDocIds.Add(oTools.ConvertToInt(drRow["IDOC_ID"].ToString()));
                // The bulk editor is kept in the oEditMultipleDocument field and created again
                // only when missing or disposed, so repeated clicks reuse one window and replace
                // its document list.
                if (oEditMultipleDocument == null || oEditMultipleDocument.IsDisposed)
                    oEditMultipleDocument = new frmBulkDocumentUpdate(ref oTools);
                oEditMultipleDocument.DocIDList = lDocIds;
                oEditMultipleDocument.WindowState = FormWindowState.Normal;
                UIOperations.Load(oEditMultipleDocument.Text, oEditMultipleDocument, ref bCloseFromWindowsMenu);
                // Makes the editor a child of the workspace's MDI parent; if ParentForm is null
                // this throws, and the catch shows M_4367.
                oEditMultipleDocument.MdiParent = this.ParentForm.MdiParent;
                oEditMultipleDocument.StartPosition = FormStartPosition.CenterScreen;
                oEditMultipleDocument.Show();
                oEditMultipleDocument.BringToFront();
            }
            catch (Exception ex)
            {
                // Any failure shows the general message M_4367 instead of the exception text, then
                // logs the details.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4367"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Update Document Properties", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion

        #region -- Bulk update receipt details --
        /// <summary>
        /// Receipt details of the selected documents (external agency transmittal number and date).
        /// </summary>
        private void BulkUpdateReceiptDetails()
        {
            string sErrMsg = string.Empty;
            DataSet oDsRetData = new DataSet();
            try
            {
                // The selection is read before the read status is updated, so an empty selection
                // returns without touching read flags.
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdDocuments.FocusedView, "OBJECT_ID", ref oDsRetData, "");
                if (oDsRetData == null || oDsRetData.Tables.Count == 0 || oDsRetData.Tables[0].Rows.Count == 0) return;
                CheckAndUpdateReadStatus();
                // Two parallel arrays hold each row's OBJECT_ID and GUIDED_UNGUIDED at the same
                // index.
                int[] iarryObj = new int[oDsRetData.Tables[0].Rows.Count];
                int[] iarryGuidUnguid = new int[oDsRetData.Tables[0].Rows.Count];
                for (int i = 0; i < oDsRetData.Tables[0].Rows.Count; i++)
                {
                    // TryParse stores 0 when the cell is empty or not a number, so that entry is
                    // passed on as 0 instead of throwing.
                    int.TryParse(oDsRetData.Tables[0].Rows[i]["OBJECT_ID"].ToString(), out iarryObj[i]);
                    int.TryParse(oDsRetData.Tables[0].Rows[i]["GUIDED_UNGUIDED"].ToString(), out iarryGuidUnguid[i]);
                }
                DocumentTools oReceiptDetails = new DocumentTools(ref oTools);
                // ShowBulkUpdateReceiptDetails with the "DOC" context shows the receipt details
                // editor; any result other than 1 shows and logs sErrMsg and skips the refresh.
                if (oReceiptDetails.ShowBulkUpdateReceiptDetails("DOC", iarryObj, iarryGuidUnguid, ref sErrMsg) != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        oTools.ErrorLog(sErrMsg, sErrMsg, "", this.Name, "Document");
                    }
                    catch { }
                    return;
                }
                // The workspace grid is refreshed only after a successful update, so edited
                // receipt details appear in it.
                RefreshDocWS();
            }
            catch (Exception ex)
            {
                // Exceptions show the general message M_1170 instead of their own text, and the
                // details go to the log.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1170"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion
    }
}
