/*
 * Handles the nav-bar links and grid editor buttons of the bulk document form. Each handler reads
 * the selected or focused row of grdDocuments or grdTask and calls document, user-search,
 * workflow-team or number-generator services. It then writes the results into oDsGrid, the data
 * set shared by all handlers, which holds the Documents and Tasks tables and, once merged,
 * WUF_TEAM_USERS. The workflow handlers copy rows into a clone of oDsGrid, let Get_WFTeam edit
 * them, and merge back only when a row returns with VALUE_CHANGED=1. Most handlers end with
 * oDsGrid.AcceptChanges so no row keeps a pending state, and most log errors through
 * oTools.ErrorLog before showing a MsgManager message.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;


using Shared;
using WMsg;
using WSecurity;
using WBizLogics;
using System.Collections;
using System.Linq;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors.Controls;

namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs GetDocumentProperties for the selected document rows. An exception is only logged
        /// and the user sees no message. The logging call has its own empty catch, so a failing log
        /// can never escape the event handler.
        /// </summary>
        private void navBarItemProperties_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                GetDocumentProperties();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
            }
        }


        /// <summary>
        /// Editor button for the to-be-replied-by cell. The argument 2 makes ShowUserList write
        /// into the TOBEREPLY_BY and TOBEREPLY_BY_USER_NAME columns, because any value other than 3
        /// picks those two names.
        /// </summary>
        private void ribtntoberplyby_ButtonClick(System.Object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                ShowUserList(2);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4322"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Correspondence reference button. Tag 0 looks up a related document for the single
        /// selected row and stamps its project and reference onto the selected rows. Tag 1 clears
        /// the reference, and any other Tag does nothing. Convert.ToInt32 turns a null Tag into 0,
        /// so an untagged button takes the lookup path.
        /// </summary>
        private void ribtncorresRefNo_ButtonClick(System.Object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iRetVal = -1;
            DataSet dsReturn = new DataSet();
            DataSet dsDetails = new DataSet();
            DataSet dsFilter = new DataSet();
            DataSet dstask = new DataSet();
            ArrayList aList = new ArrayList();
            string sMessage = string.Empty, sErrorMsg = "";
            int iBankProjectId = -1;
            string sBankCustomerName = String.Empty;

            // Passed as 0 on both Get_Documents calls below.
            int iDOCISACTIVE = 0;
            DocumentTools oDocTools = new DocumentTools(ref oTools);

            try
            {
                if (Convert.ToInt32(e.Button.Tag) == 0)
                {

                    // Continues only when exactly one row is selected in the focused view. With no
                    // selection, or with several rows, the handler ends without a message.
                    if (gvDocuments.SelectedRowsCount > 0)
                    {
                        int[] iRows = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows();
                        if (iRows.Length == 1)
                        {
                            // A non-empty GENO_TYPE other than 1 ends the handler, while an empty
                            // GENO_TYPE is let through like 1. For example, "2" returns at once
                            // and "" goes on to the lookup.
                            if (((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows()[0])["GENO_TYPE"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows()[0])["GENO_TYPE"].ToString()) != 1)
                                {
                                    return;
                                }
                            }

                            // -1 marks "no project". It stays -1, with an empty number, whenever
                            // the row's PROJECT_ID is empty.
                            int iProjectID = -1;
                            string sCustomerDocNumber = String.Empty;
                            if (((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows()[0])["PROJECT_ID"].ToString() != string.Empty)
                            {
                                iProjectID = Convert.ToInt32(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows()[0])["PROJECT_ID"].ToString());
                                sCustomerDocNumber = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows()[0])["PROJECT_NO"].ToString();
                            }

                            // The row's project filters the lookup only when its id is neither -1
                            // nor -2 and its number is non-empty. Otherwise Get_Documents gets 0
                            // and an empty number instead.
                            if (iProjectID != -1 && iProjectID != -2 && sCustomerDocNumber != string.Empty)
                            {
                                iRetVal = oDocTools.Get_Documents(ref dsDetails, (int)CEnum.Relation.Order, iProjectID, sCustomerDocNumber, iDOCISACTIVE, ref sMessage);
                            }
                            else
                            {
                                iRetVal = oDocTools.Get_Documents(ref dsDetails, (int)CEnum.Relation.Order, 0, "", iDOCISACTIVE, ref sMessage);
                            }

                            // A return other than 1, a null set, no tables or no rows each end the
                            // handler silently. From here on only the first row of the first table
                            // is read.
                            if (iRetVal != 1)
                            {
                                return;
                            }
                            if (dsDetails == null)
                            {
                                return;
                            }
                            if (dsDetails.Tables.Count == 0)
                            {
                                return;
                            }
                            if (dsDetails.Tables[0].Rows.Count == 0)
                            {
                                return;
                            }
                            // When the row already had a project, the found document's ORDER_ID
                            // must equal it. An empty ORDER_ID skips this check.
                            if (iProjectID != -1 && iProjectID != -2 && sCustomerDocNumber != string.Empty)
                            {
                                if (dsDetails.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(dsDetails.Tables[0].Rows[0]["ORDER_ID"].ToString()) != iProjectID)
                                    {
                                        // On a mismatch, any access mode other than OfDocument
                                        // shows M_3895 and stops. OfDocument mode instead asks the
                                        // user, with No as the default button, and only a Yes
                                        // adopts the found document's order as the row's project.
                                        if (eCallFrom != WBizLogics.CEnum.MultipleDocumentAccessMode.OfDocument)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3895"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                        else
                                        {
                                            // Taken before the question is asked. The DOC_NO check
                                            // further down sets the same two values again from
                                            // this row when DOC_NO is non-empty.
                                            iBankProjectId = Convert.ToInt32(dsDetails.Tables[0].Rows[0]["IDOC_ID"].ToString());
                                            sBankCustomerName = dsDetails.Tables[0].Rows[0]["DOC_NO"].ToString();

                                            if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3896"), WMsg.GMessageType.LangID_Changeable, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                            {
                                                return;
                                            }
                                            else
                                            {
                                                iProjectID = Convert.ToInt32(dsDetails.Tables[0].Rows[0]["ORDER_ID"].ToString());
                                                sCustomerDocNumber = dsDetails.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a usable starting project, the found document's order is
                                // adopted only when both ORDER_ID and ORDER_NO are filled.
                                // Otherwise the id and number read from the grid row are kept.
                                if (dsDetails.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                                {
                                    if (dsDetails.Tables[0].Rows[0]["ORDER_NO"].ToString() != string.Empty)
                                    {
                                        iProjectID = Convert.ToInt32(dsDetails.Tables[0].Rows[0]["ORDER_ID"].ToString());
                                        sCustomerDocNumber = dsDetails.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                    }
                                }
                            }

                            // IDOC_ID is converted only when DOC_NO is non-empty. An empty DOC_NO
                            // leaves the reference name empty, so the write-back below is skipped,
                            // unless the OfDocument branch already set it.
                            if (dsDetails.Tables[0].Rows[0]["DOC_NO"].ToString() != string.Empty)
                            {
                                iBankProjectId = Convert.ToInt32(dsDetails.Tables[0].Rows[0]["IDOC_ID"].ToString());
                                sBankCustomerName = dsDetails.Tables[0].Rows[0]["DOC_NO"].ToString();
                            }
                            // Writes the project and the correspondence reference into every
                            // selected row of gvDocuments. AcceptChanges on oDsGrid then commits
                            // these edits so they carry no pending row state.
                            if (iBankProjectId != -1 && sBankCustomerName != string.Empty)
                            {
                                foreach (int iRow in ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments).GetSelectedRows())
                                {
                                    DataRow dr = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments).GetDataRow(iRow);
                                    dr["PROJECT_ID"] = iProjectID;
                                    dr["PROJECT_NO"] = sCustomerDocNumber;
                                    dr["COR_PARENT_DOC_ID"] = iBankProjectId;
                                    dr["CORRESPONDENCE_REF_NO"] = sBankCustomerName;
                                }
                                oDsGrid.AcceptChanges();
                            }
                        }
                    }
                }
                else if (Convert.ToInt32(e.Button.Tag) == 1)
                {
                    ((BaseEdit)((DevExpress.XtraGrid.Views.Base.BaseView)(DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments).ActiveEditor).Text = null;

                    // Clear path: each selected row gets a DBNull parent id and an empty reference
                    // number, while its project columns stay as they are. PostEditor after
                    // AcceptChanges pushes the editor text, already set to null, into the focused
                    // cell.
                    foreach (int iRow in ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments).GetSelectedRows())
                    {
                        DataRow dr = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments).GetDataRow(iRow);
                        dr["COR_PARENT_DOC_ID"] = DBNull.Value;
                        dr["CORRESPONDENCE_REF_NO"] = string.Empty;
                    }
                    oDsGrid.AcceptChanges();
                    ((DevExpress.XtraGrid.Views.Base.BaseView)(DevExpress.XtraGrid.Views.Grid.GridView)gvDocuments).PostEditor();
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4316"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Only drops the references; none of these objects is disposed here.
                dsReturn = null; dsDetails = null; dstask = null; aList = null; oDocTools = null; dsFilter = null;
            }
        }
        /// <summary>
        /// Closes the form. Any exception from closing is logged and not shown to the user.
        /// </summary>
        private void tbnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Workflow options for all selected document rows. GetSelectedRows copies the rows, and
        /// Get_WFTeam runs with an empty team name and id 0. oDsGrid changes only if at least one
        /// row comes back with VALUE_CHANGED=1.
        /// </summary>
        private void navBarItemWFOptions_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            int iReturn = -1;
            string sErrorMessage = string.Empty;
            DataSet dsWFData = new DataSet();
            string sUserAccess = string.Empty;
            try
            {
                iReturn = GetSelectedRows(ref dsWFData, ref sErrorMessage);
                // A negative return becomes an exception, so the catch logs sErrorMessage and
                // shows M_4326. No selection at all already arrives here, because GetSelectedRows
                // returns -1 with M_2159 in that case.
                if (iReturn < 0) throw new Exception(sErrorMessage);
                // Covers a copied set with no rows. This happens, for example, when every selected
                // handle is negative, such as group rows, which GetSelectedRows skips.
                if (dsWFData == null || dsWFData.Tables.Count < 1 || dsWFData.Tables[0].Rows.Count < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                iReturn = Get_WFTeam(ref dsWFData, string.Empty, 0, ref sErrorMessage);
                if (iReturn < 0) throw new Exception(sErrorMessage);
                // If no row is flagged, oDsGrid is left as it was apart from the AcceptChanges at
                // the end.
                DataRow[] drChanged = dsWFData.Tables[0].Select("VALUE_CHANGED=1");
                if (drChanged.Length != 0)
                {
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // The Documents table of oDsGrid has a two-column key, TASK_ID and SRLNO,
                        // as the Rows.Find in the number generator shows. Merge uses that key, so
                        // returned rows overwrite their grid rows instead of being appended.
                        oDsGrid.Merge(dsWFData.Tables["Documents"]);
                        if (dsWFData.Tables.Count > 1 && dsWFData.Tables["WUF_TEAM_USERS"].Rows.Count > 0)
                        {
                            DataRow[] drCheckingRule =null;
                            if (oDsGrid.Tables.Contains("WUF_TEAM_USERS"))
                            {
                                // For each returned team user, grid rows with the same LOGIN_NAME
                                // and SRLNO are removed first. The merge then replaces them rather
                                // than adding duplicates.
                                foreach (DataRow drTeamUsers in dsWFData.Tables["WUF_TEAM_USERS"].Rows)
                                {
                                    // Apostrophes in the login are doubled to keep the filter
                                    // expression valid. SRLNO goes in unquoted as a number.
                                    drCheckingRule = oDsGrid.Tables["WUF_TEAM_USERS"].Select("LOGIN_NAME='" + drTeamUsers["LOGIN_NAME"].ToString().Replace("'", "''") + "' AND SRLNO="+drTeamUsers["SRLNO"].ToString());
                                    if (drCheckingRule.Length > 0)
                                    {
                                        foreach (DataRow dr in drCheckingRule)
                                        {
                                            oDsGrid.Tables["WUF_TEAM_USERS"].Rows.Remove(dr);
                                        }
                                    }
                                    
                                }
                             // Commits the removals before the merge below.
                             oDsGrid.Tables["WUF_TEAM_USERS"].AcceptChanges();
                            }
                            // Runs whether or not oDsGrid already had the table. DataSet.Merge
                            // adds a missing WUF_TEAM_USERS table by default.
                            oDsGrid.Merge(dsWFData.Tables["WUF_TEAM_USERS"]);
                        }
                    }
                }
                // Runs even when no row was flagged, committing any pending edits in the grid
                // data.
                oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4326"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dsWFData = null;
  
            }

        }

        /// <summary>
        /// Workflow selector button in the documents grid. It uses only the first selected row,
        /// passes that row's current team when both name and id are set, and merges the result
        /// back. The chosen team name is then shown in the open editor.
        /// </summary>
        private void ribtnWorkflowSelector_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // This array is replaced by GetSelectedRows before it is read.
            int[] iRow = new int[100];
            string sWFTeamName = string.Empty;
            int iWFTeamId = 0;
            DataTable dt = new DataTable();
            DataSet dsWF = new DataSet();
            int iRetval = -1;
            string sErrorMessage = string.Empty;
            int iSRLNO=0;
            try
            {
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView gvGrid = ((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView);
                    iRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetSelectedRows();
                    if (iRow == null)
                        return;
                    if (iRow.Length != 0)
                    {
                        // ToTable copies the view's columns and rows. Clearing it and importing
                        // one row gives a one-row table with the grid's schema, holding the first
                        // selected row.
                        dt = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dt.Rows.Clear();
                        dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(iRow[0]));
                        if (dt.Rows.Count > 0)
                        {

                            if (dt.Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                            {
                                iWFTeamId = Convert.ToInt32(dt.Rows[0]["WF_TEAM_ID"].ToString());
                            }
                            if (dt.Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
                            {
                                sWFTeamName = dt.Rows[0]["WF_TEAM_NAME"].ToString();
                            }
                            if (dt.Rows[0]["SRLNO"].ToString() != string.Empty)
                            {
                                iSRLNO = Convert.ToInt32(dt.Rows[0]["SRLNO"].ToString());
                            }

                        }
                        else
                            return;


                        // Clone copies the schema of oDsGrid without data, so dsWF has the same
                        // tables. The single row goes into its Documents table.
                        dsWF = oDsGrid.Clone();
                        dsWF.Tables["Documents"].Merge(dt);
                        // Name and id are passed only as a pair. If either is missing, Get_WFTeam
                        // is called as for a fresh pick, with an empty name and 0.
                        if (sWFTeamName != string.Empty && iWFTeamId != 0)
                        {
                            iRetval = Get_WFTeam(ref dsWF, sWFTeamName, iWFTeamId, ref sErrorMessage);
                        }
                        else
                        {
                            iRetval = Get_WFTeam(ref dsWF, string.Empty, 0, ref sErrorMessage);
                        }
                        // A negative return is logged through the catch and shown as M_4326.
                        if (iRetval < 0) throw new Exception(sErrorMessage);
                        DataRow[] drChanged = dsWF.Tables["Documents"].Select("VALUE_CHANGED=1");
                        if (drChanged.Length != 0)
                        {
                            if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                            {
                                oDsGrid.Tables["Documents"].Merge(dsWF.Tables["Documents"]);
                                // Here the team users are looked for only when dsWF has more than
                                // two tables.
                                if (dsWF.Tables.Count > 2 && dsWF.Tables["WUF_TEAM_USERS"].Rows.Count > 0)
                                {
                                    if (oDsGrid.Tables.Contains("WUF_TEAM_USERS")) 
                                    {
                                        // Old team users for this row's SRLNO are deleted only
                                        // when both the grid and the returned set have users for
                                        // that SRLNO. For example, if the grid has four users for
                                        // SRLNO 7 and Get_WFTeam returns two, the four are deleted
                                        // and the two merged. If it returns none for SRLNO 7, the
                                        // four stay.
                                        if (oDsGrid.Tables["WUF_TEAM_USERS"].Rows.Count > 0)
                                        {
                                            DataRow[] drTeam = oDsGrid.Tables["WUF_TEAM_USERS"].Select("SRLNO=" + iSRLNO.ToString());
                                            if (drTeam.Length > 0)
                                            {
                                                DataRow[] drTeams = dsWF.Tables["WUF_TEAM_USERS"].Select("SRLNO=" + iSRLNO.ToString());
                                                if (drTeams.Length > 0)
                                                {
                                                    foreach (DataRow dr in drTeam)
                                                    {
                                                        dr.Delete();
                                                    }
                                                    // Turns the Delete calls into real removals before
                                                    // the merge, so merged rows with the same key are
                                                    // not matched against deleted ones.
                                                    oDsGrid.AcceptChanges();
                                                }
                                            }
                                        }
                                    }
                                        // Merged whether or not the old users were deleted; a
                                        // missing WUF_TEAM_USERS table is added to oDsGrid.
                                        oDsGrid.Merge(dsWF.Tables["WUF_TEAM_USERS"]);
                                    
                                }
                            }
                            // Shows the first flagged row's team name, trimmed, in the active
                            // editor of the focused view.
                            if (gvGrid != null)
                                gvGrid.ActiveEditor.Text = drChanged[0]["WF_TEAM_NAME"].ToString().Trim();
                        }
                        // Commits the grid data even when no row was flagged.
                        oDsGrid.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4326"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iRow = null;
                dt = null;
                dsWF = null;

            }
        }


        /// <summary>
        /// Genealogy button in the tasks grid, judged on the first selected row. A RELATION of
        /// "Refer" always opens GenelogyForSelectedDocuments. Any other non-empty relation opens it
        /// only when IS_DOCUMENTTASK is non-empty, whatever its value, so "0" counts too. An empty
        /// RELATION does nothing.
        /// </summary>
        private void riTbtnGenealogy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int[] iRow = new int[10];
            DataTable dt = new DataTable();
            try
            {
                // Commits pending edits in oDsGrid before the row is copied out of the task view.
                oDsGrid.AcceptChanges();
                iRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetSelectedRows();
                if (iRow == null)
                    return;
                if (iRow.Length != 0)
                {
                    // Builds a one-row copy of the first selected task row, with the view's
                    // schema, the same way the document handlers do.
                    dt = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetDataRow(iRow[0]));

                    if (dt.Rows.Count > 0)
                    {


                        if (dt.Rows[0]["RELATION"].ToString() != string.Empty)
                        {
                            if (dt.Rows[0]["RELATION"].ToString() == "Refer")
                            {
                                GenelogyForSelectedDocuments();

                            }
                            else
                            {
                                if (dt.Rows[0]["IS_DOCUMENTTASK"].ToString() != string.Empty)
                                {
                                    GenelogyForSelectedDocuments();
                                }

                            }
                        }



                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iRow = null;
                dt = null;

            }
        }

        /// <summary>
        /// Workflow name button in the tasks grid, acting only on "Refer" rows. It runs Get_WFTeam
        /// on a one-row clone and merges flagged results back into oDsGrid. The third table of dsWF
        /// is merged by index rather than by name.
        /// </summary>
        private void riTbtnWorkflowName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int[] iRow = new int[10];
            DataTable dt = new DataTable();
            DataSet dsWF = new DataSet();
            string sWFTeamName = string.Empty;
            int iWFTeamId = 0;
            int iRetval = -1;
            string sErrorMessage = string.Empty;
            try
            {
                iRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetSelectedRows();
                if (iRow == null)
                    return;
                if (iRow.Length != 0)
                {
                    dt = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetDataRow(iRow[0]));
                    if (dt.Rows.Count > 0)
                    {


                        if (dt.Rows[0]["RELATION"].ToString() != string.Empty)
                        {
                            if (dt.Rows[0]["RELATION"].ToString() == "Refer")
                            {
                                // WF_TEAM_ID is read only when WF_TEAM_NAME is non-empty. An empty
                                // name leaves id 0, so the fresh-pick call below is used.
                                if (dt.Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
                                {
                                    sWFTeamName = dt.Rows[0]["WF_TEAM_NAME"].ToString();
                                    iWFTeamId = Convert.ToInt32(dt.Rows[0]["WF_TEAM_ID"].ToString());
                                }
                                dsWF = oDsGrid.Clone();
                                dsWF.Tables["Documents"].Merge(dt);
                                if (sWFTeamName != string.Empty && iWFTeamId != 0)
                                {
                                    iRetval = Get_WFTeam(ref dsWF, sWFTeamName, iWFTeamId, ref sErrorMessage);
                                }
                                else
                                {
                                    iRetval = Get_WFTeam(ref dsWF, string.Empty, 0, ref sErrorMessage);
                                }
                                if (iRetval < 0) throw new Exception(sErrorMessage);
                                DataRow[] drChanged = dsWF.Tables["Documents"].Select("VALUE_CHANGED=1");
                                if (drChanged.Length != 0)
                                {
                                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                                    {
                                        // Whole-set merge of the returned Documents table; rows
                                        // are matched by the key of oDsGrid's Documents table.
                                        oDsGrid.Merge(dsWF.Tables["Documents"]);
                                        if (dsWF.Tables.Count > 2 && dsWF.Tables[2].Rows.Count > 0)
                                        {
                                            oDsGrid.Merge(dsWF.Tables[2]);
                                        }
                                    }
                                }
                                // Commits even when no row was flagged, but only for "Refer" rows,
                                // because this sits inside that branch.
                                oDsGrid.AcceptChanges();
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iRow = null;
                dt = null;

            }
        }

        /// <summary>
        /// Next stage button. GetStageSelection runs only when the first selected task row has
        /// ROUTE_REQUIERED equal to 1. An empty value or any other number does nothing.
        /// </summary>
        private void riTbtnnextStge_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int[] iRow = new int[10];
            DataTable dt = new DataTable();
            try
            {
                // Commits pending grid edits before the selected row is read.
                oDsGrid.AcceptChanges();
                iRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetSelectedRows();
                if (iRow == null)
                    return;
                if (iRow.Length != 0)
                {
                    dt = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                    dt.Rows.Clear();
                    dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetDataRow(iRow[0]));

                    if (dt.Rows.Count > 0)
                    {


                        if (dt.Rows[0]["ROUTE_REQUIERED"].ToString() != string.Empty)
                        {
                            if (Convert.ToInt32(dt.Rows[0]["ROUTE_REQUIERED"].ToString()) == 1)
                            {
                                GetStageSelection();

                            }

                        }



                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                iRow = null;
                dt = null;

            }
        }

        /// <summary>
        /// Runs on selection changes in gvTaskrelDocuments and decides which columns of the focused
        /// row can be edited. It leaves at once when another view has focus. Focus on the revision
        /// column also opens ShowRevSeries before the rules are applied.
        /// </summary>
        private void gvTaskrelDocuments_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            DataTable dt = new DataTable();
            int[] iRows = new int[100];
            try
            {
                if (grdTask.FocusedView.Name != "gvTaskrelDocuments")
                {
                    return;
                }
                ColumnView columnView = null;
                columnView = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView);
                if (columnView.FocusedColumn.Name == "gcRevisionNumber")
                {
                    ShowRevSeries();
                }
                // Posts the open editor and refreshes the grid so the copied row below holds the
                // latest cell values.
                grdTask.FocusedView.PostEditor();
                grdTask.Refresh();

                dt = ((DataView)grdTask.FocusedView.DataSource).ToTable();
                dt.Rows.Clear();
                // Unlike the button handlers, this copies the focused row rather than the first
                // selected one.
                dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).FocusedRowHandle));
                if (dt == null && dt.Rows.Count == 0)
                    return;

                if (dt.Rows.Count > 0)
                {

                    // Editability is recomputed only when one of these six columns has focus. For
                    // other columns the earlier AllowEdit settings stay, except for the genealogy
                    // column set at the end.
                    if ((columnView.FocusedColumn.Name == "gcDocumentGenealogy") || (columnView.FocusedColumn.Name == "gcDocumentNumber") || (columnView.FocusedColumn.Name == "gcDocumentDescription") || (columnView.FocusedColumn.Name == "gcClientDocumentNumber") || (columnView.FocusedColumn.Name == "gcVendorDocumentNumber") || (columnView.FocusedColumn.Name == "gcWorkflowName"))
                    {
                        if (dt.Rows[0]["RELATION"].ToString() != string.Empty)
                        {
                            // "Refer" rows get all six columns editable, with no further checks.
                            if (dt.Rows[0]["RELATION"].ToString() == "Refer")
                            {
                                gcDocumentGenealogy.OptionsColumn.AllowEdit = true;
                                gcDocumentNumber.OptionsColumn.AllowEdit = true;
                                gcDocumentDescription.OptionsColumn.AllowEdit = true;
                                gcClientDocumentNumber.OptionsColumn.AllowEdit = true;
                                gcVendorDocumentNumber.OptionsColumn.AllowEdit = true;
                                gcWorkflowName.OptionsColumn.AllowEdit = true;
                            }
                            else
                            {
                                Boolean bDocNoAvailable = false;
                                Boolean bClientDocNoAvailable = false;
                                Boolean bVendorDocNoAvailable = false;
                                // The matching task is found in oDsGrid's Tasks table by TASK_ID.
                                // An empty or non-numeric TASK_ID makes int.Parse throw, which
                                // ends in the catch with M_4327.
                                if (oDsGrid.Tables["Tasks"].Rows.Count > 0)
                                {
                                    DataRow[] drHistory = oDsGrid.Tables["Tasks"].Select("TASK_ID=" + int.Parse(dt.Rows[0]["TASK_ID"].ToString()).ToString());
                                    if (drHistory.Length != 0)
                                    {
                                        // For a document task, each of the three numbers counts as
                                        // still open when the task row has it empty. For other
                                        // tasks only DOC_NO is checked, so the client and vendor
                                        // flags stay false.
                                        if (int.Parse(drHistory[0]["IS_DOCUMENTTASK"].ToString()) == 1)
                                        {
                                            if (drHistory[0]["DOC_NO"].ToString() == string.Empty)
                                            {
                                                bDocNoAvailable = true;
                                            }
                                            if (drHistory[0]["CLIENT_DOC_NO"].ToString().Length == 0)
                                            {
                                                bClientDocNoAvailable = true;
                                            }
                                            if (drHistory[0]["VENDOR_DOC_NO"].ToString().Length == 0)
                                            {
                                                bVendorDocNoAvailable = true;
                                            }

                                        }
                                        else
                                        {
                                            if (drHistory[0]["DOC_NO"].ToString() == string.Empty)
                                            {
                                                bDocNoAvailable = true;
                                            }
                                        }
                                    }
                                }

                                // The document number column is editable when the task has no
                                // DOC_NO, and the description becomes editable with it. Otherwise
                                // it is editable only when iUpdateCustomMode is 1 and the grid
                                // row's DOCUMENT_NO is empty. For example, with a task DOC_NO set,
                                // mode 1 and an empty DOCUMENT_NO, it is editable, but mode 0
                                // locks it. In this case the description keeps its earlier
                                // setting.
                                if (!bDocNoAvailable)
                                {
                                    if (iUpdateCustomMode == 1)
                                    {
                                        if (dt.Rows[0]["DOCUMENT_NO"].ToString() == string.Empty)
                                        {
                                            gcDocumentNumber.OptionsColumn.AllowEdit = true;
                                        }

                                        else
                                        {
                                            gcDocumentNumber.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else
                                    {
                                        gcDocumentNumber.OptionsColumn.AllowEdit = false;
                                    }

                                }
                                else
                                {
                                    gcDocumentNumber.OptionsColumn.AllowEdit = true;
                                    gcDocumentDescription.OptionsColumn.AllowEdit = true;
                                }


                                // The same rule applied to the client number: open on the task, or
                                // mode 1 with an empty CLIENT_DOC_NO in the grid row.
                                if (!bClientDocNoAvailable)
                                {
                                    if (iUpdateCustomMode == 1)
                                    {
                                        if (dt.Rows[0]["CLIENT_DOC_NO"].ToString().Length == 0)
                                        {
                                            gcClientDocumentNumber.OptionsColumn.AllowEdit = true;
                                        }

                                        else
                                        {
                                            gcClientDocumentNumber.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else
                                    {
                                        gcClientDocumentNumber.OptionsColumn.AllowEdit = false;
                                    }

                                }
                                else
                                {
                                    gcClientDocumentNumber.OptionsColumn.AllowEdit = true;
                                }


                                // The same rule again for the vendor number, using VENDOR_DOC_NO.
                                if (!bVendorDocNoAvailable)
                                {
                                    if (iUpdateCustomMode == 1)
                                    {
                                        if (dt.Rows[0]["VENDOR_DOC_NO"].ToString().Length == 0)
                                        {
                                            gcVendorDocumentNumber.OptionsColumn.AllowEdit = true;
                                        }

                                        else
                                        {
                                            gcVendorDocumentNumber.OptionsColumn.AllowEdit = false;
                                        }
                                    }
                                    else
                                    {
                                        gcVendorDocumentNumber.OptionsColumn.AllowEdit = false;
                                    }

                                }
                                else
                                {
                                    gcVendorDocumentNumber.OptionsColumn.AllowEdit = true;
                                }




                                // Non-"Refer" rows always get the workflow name column locked.
                                gcWorkflowName.OptionsColumn.AllowEdit = false;
                            }
                            // Applies to "Refer" and other rows alike. Next stage and message are
                            // editable only when ROUTE_REQUIERED is exactly 1, and an empty value
                            // locks them.
                            if (dt.Rows[0]["ROUTE_REQUIERED"].ToString() != string.Empty && Convert.ToInt32(dt.Rows[0]["ROUTE_REQUIERED"].ToString()) == 1)
                            {
                                gcNextstageName.OptionsColumn.AllowEdit = true;
                                gcMessage.OptionsColumn.AllowEdit = true;
                            }
                            else
                            {
                                gcNextstageName.OptionsColumn.AllowEdit = false;
                                gcMessage.OptionsColumn.AllowEdit = false;
                            }
                        }


                    }
                }
                // Runs for every focused column, not just the six above. In mode 1 the custom
                // characteristics are shown and genealogy is locked; any other mode leaves
                // genealogy editable.
                if (iUpdateCustomMode == 1)
                {
                    ShowCustomCharacteristics();
                }
                if (iUpdateCustomMode == 1)
                {
                    gcDocumentGenealogy.OptionsColumn.AllowEdit = false;
                }
                else
                {
                    gcDocumentGenealogy.OptionsColumn.AllowEdit = true;
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4327"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dt = null;
                iRows = null;

            }
        }

        /// <summary>
        /// Number generator button in the tasks grid. It builds a one-row DOC_INFO table with the
        /// first selected row's project id, project number and genealogy string, and calls Generate
        /// with it. The returned reference number is then written into the matching Documents row
        /// of oDsGrid.
        /// </summary>
        private void riTbtndocgen_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iReturn = -1;
            string sReferenceNo = string.Empty;
            string sErrorMesssage = string.Empty;
            DataSet dsOutput = new DataSet();
            DataSet dsMap = new DataSet();
            DataTable dtTemp = new DataTable("DOC_INFO");
            DocGen.Generator oDocGen = new DocGen.Generator(ref oTools);
            int iAppId = -1;
            try
            {
                dtTemp.Columns.Add("ORDER_ID", typeof(int));
                dtTemp.Columns.Add("ORDER_NO", typeof(System.String));
                dtTemp.Columns.Add("GENEALOGY_STRING", typeof(System.String));
                dsMap.Tables.Add(dtTemp);
                // Commits the empty DOC_INFO table so the row added below is its only content.
                dsMap.AcceptChanges();

               // With no selected row, indexing [0] throws, which ends in the catch with M_4301
               // and no number written.
               DataRow drCurrent = ((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView).GetSelectedRows()[0]);
                DataRow drs = dsMap.Tables["DOC_INFO"].NewRow();
                drs["ORDER_ID"] = drCurrent["PROJECT_ID"];
                drs["ORDER_NO"] = drCurrent["PROJECT_NO"].ToString();
                drs["GENEALOGY_STRING"] = drCurrent["DOCUMENT_GENEALOGY"].ToString();
                dsMap.Tables["DOC_INFO"].Rows.Add(drs);
                iReturn = oDocGen.Generate(dsMap, ref sReferenceNo, ref sErrorMesssage, oDsMapFields, ref dsOutput,ref iAppId);
                // A negative return becomes an exception, so no number is written and the user
                // sees M_4301.
                if (iReturn < 0) throw new Exception(sErrorMesssage);
                object[] primarykey = new object[2];
                primarykey[0] = Convert.ToInt32(drCurrent["TASK_ID"].ToString());
                primarykey[1] = Convert.ToInt32(drCurrent["SRLNO"].ToString());
                // Rows.Find needs the Documents table's primary key to be TASK_ID then SRLNO, in
                // that order. If no row matches, the generated number is not written anywhere.
                DataRow drFound = oDsGrid.Tables["Documents"].Rows.Find(primarykey);
                if (drFound != null)
                {
                    drFound["DOCUMENT_NO"] = sReferenceNo;
                }
                oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4301"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                dsOutput = null;
                dsMap = null;
                dtTemp = null;
                oDocGen = null;
            }
        }


        /// <summary>
        /// Copies the selected document rows into rods as its only table; -1 with M_2159 when none is selected.
        /// </summary>
        private int GetSelectedRows(ref DataSet rods, ref string rsErr)
        {
            DataTable odtTable = null;
            try
            {
                // Handles below 0, such as group rows, are skipped, so a selection of only group
                // rows returns 1 with an empty table. The copy is a new table in a new data set,
                // so edits to it do not touch oDsGrid until merged back.
                int[] arrSelRows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (arrSelRows == null || arrSelRows.Length == 0)
                    throw new Exception(MsgManager.GetMessage("M_2159"));
                // Only the schema of this copy is kept; Rows.Clear removes the view's rows before
                // the selected ones are imported.
                odtTable = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                odtTable.Rows.Clear();
                foreach (int iHandle in arrSelRows)
                    if (iHandle >= 0)
                        odtTable.ImportRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iHandle));
                rods = new DataSet();
                rods.Tables.Add(odtTable);
                rods.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // The message goes out through rsErr, and rods keeps whatever it held before.
                return -1;
            }
        }

        /// <summary>
        /// Picks a user for the focused row: 2 the reply-by user of a correspondence, 3 the user it is to be replied by.
        /// </summary>
        private void ShowUserList(int iCalledFrom)
        {
            // Uses the first row returned by Get_GroupUsers. A return other than 1 shows sErrorMsg
            // and stops, and an empty result stops silently, leaving the row unchanged.
            DataSet oDsTemp = new DataSet();
            string sErrorMsg = string.Empty;
            Search.CommomSearch osearch = new Search.CommomSearch(ref oTools);
            if (osearch.Get_GroupUsers(ref oDsTemp, ref sErrorMsg) != 1)
            {
                MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (oDsTemp == null || oDsTemp.Tables.Count == 0 || oDsTemp.Tables[0].Rows.Count == 0) return;
            // Only 3 selects the TO_BE_REPLIED_BY pair; every other value, including 2, selects
            // TOBEREPLY_BY and TOBEREPLY_BY_USER_NAME.
            string sLogin = iCalledFrom == 3 ? "TO_BE_REPLIED_BY" : "TOBEREPLY_BY";
            gvDocuments.SetFocusedRowCellValue(sLogin, oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString());
            gvDocuments.SetFocusedRowCellValue(iCalledFrom == 3 ? "TO_BE_REPLIED_BY_USERNAME" : "TOBEREPLY_BY_USER_NAME", oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString());
            // Pushes the values set in the focused row through the open editor.
            gvDocuments.PostEditor();
        }

        /// <summary>
        /// Opens the properties dialog on the selected rows and takes its values back into the grid.
        /// </summary>
        private void GetDocumentProperties()
        {
            DataSet oDsSelected = new DataSet();
            string sErr = string.Empty;
            // Shows the error text from GetSelectedRows, for example M_2159 when nothing is
            // selected.
            if (GetSelectedRows(ref oDsSelected, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Given the same name as the Documents table in oDsGrid before the set reaches
            // frmDocProperties.
            oDsSelected.Tables[0].TableName = "Documents";
            // The dialog edits the rows in bulk (BulkEdit) and reads some of their values under bulk update's names: the user
            // revision (USER_REV_NO here), its index, the revision index and the description; and the user revision's override flags.
            DataTable oDt = oDsSelected.Tables[0];
            string[,] asNames = { { "REV_NO_VALUE", "USER_REV_NO" }, { "USER_REV_INDEX", "USER_INT_REV_ID" }, { "REV_NO_INDEX", "REV_NO_ID" }, { "DESCRIPTION", "DOCUMENT_DESC" } };
            for (int i = 0; i < asNames.GetLength(0); i++)
            {
                // Each alias column takes the source column's type and a copy of its value. For
                // example, a row with USER_REV_NO "B" gets REV_NO_VALUE "B".
                oDt.Columns.Add(asNames[i, 0], oDt.Columns[asNames[i, 1]].DataType);
                foreach (DataRow oDr in oDt.Rows) oDr[asNames[i, 0]] = oDr[asNames[i, 1]];
            }
            // The two flag columns start empty in every row.
            oDt.Columns.Add("bIsURN_OverRdn", typeof(string));
            oDt.Columns.Add("bIsURN_OverRdnCopy", typeof(string));
            frmDocProperties oFrmProperties = new frmDocProperties(ref oTools, ref oDsSelected);
            oFrmProperties.eMode = CEnum.MultipleDocumentOperationMode.BulkEdit;
            oFrmProperties.StartPosition = FormStartPosition.CenterScreen;
            // The dialog's result is not checked, so the copy-back below runs after any close of
            // the dialog.
            oFrmProperties.ShowDialog();
            // Only the revision value and its index are copied back to the grid's column names.
            // The other alias columns are not mapped back here.
            foreach (DataRow oDr in oDt.Rows)
            {
                oDr["USER_REV_NO"] = oDr["REV_NO_VALUE"];
                oDr["REV_NO_ID"] = oDr["REV_NO_INDEX"];
            }
            // preserveChanges false lets the dialog's values overwrite grid rows matched by key.
            // MissingSchemaAction.Ignore drops the alias and flag columns, which oDsGrid lacks.
            oDsGrid.Tables["Documents"].Merge(oDt, false, MissingSchemaAction.Ignore);
            oDsGrid.AcceptChanges();
            // Redraws the grid from the merged data.
            grdDocuments.RefreshDataSource();
        }

        /// <summary>
        /// Sets the next stage of the focused row to the first stage of its workflow team.
        /// </summary>
        private void GetStageSelection()
        {
            try
            {
                DataRow oDr = FocusedDocRow();
                int iTeam = 0;
                // Stops without a change when no row has focus or when WF_TEAM_ID is empty or not
                // an integer.
                if (oDr == null || !int.TryParse(oDr["WF_TEAM_ID"].ToString(), out iTeam)) return;
                // The team id is passed as the parameter @p0. ORDER BY STAGE_ID with LIMIT 1 picks
                // the lowest stage id; for example, a team with stages 30 and 31 gets 30.
                DataTable oDt = GetParamData("SELECT STAGE_ID, STAGE_NAME FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = @p0 ORDER BY STAGE_ID LIMIT 1", iTeam);
                // A team with no stages leaves the row unchanged.
                if (oDt.Rows.Count == 0) return;
                oDr["NEXT_STAGE_ID"] = oDt.Rows[0]["STAGE_ID"];
                oDr["NEXT_STAGE_NAME"] = oDt.Rows[0]["STAGE_NAME"];
                oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                // Logged with no message to the user. This ErrorLog call has no inner try, unlike
                // the handlers above.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }
    }
}
