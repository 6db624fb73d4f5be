/*
 * Copies the document grid's selected rows into a separate DataSet, opens a multiple-replace
 * dialog on that copy, and merges rows flagged VALUE_CHANGED=1 into the form-wide update set
 * oDsUpdateDetails. GetSelectedRows builds that copy, and GetReplaceOption throws its error text
 * so the error is logged. Two helpers read the area or system id of the first selected row into a
 * ref parameter. ShowUserList writes the first user returned by a group-user lookup into the
 * focused row. GenerateTemplate passes the custom characteristic and update sets to the Excel
 * template generator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using System.Data.SqlClient;
using Shared;


namespace Document
{
    public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
    {
        #region"Common Methods"

        private void GetReplaceOption()
        {
            DataSet oDsTemp = new DataSet();
            int returnValue = -1;
            try
            {
                string strErrorMsg = string.Empty;
                // On success oDsTemp is replaced by a new DataSet whose only table holds the
                // selected rows; on failure it stays the empty DataSet created above and the
                // return is -1.
                returnValue = GetSelectedRows(ref oDsTemp, ref strErrorMsg);
                // With no selection GetSelectedRows returns -1 with message M_2159, so the throw
                // below sends control to the catch, which only logs it.
                if (returnValue < 0 && strErrorMsg != string.Empty)
                {
                    throw new Exception(strErrorMsg);
                }
                // Reached only after success, so Tables[0] exists; it can still be empty when
                // every selected handle was negative and skipped by GetSelectedRows.
                if (!(oDsTemp.Tables[0].Rows.Count > 0))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2166"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                {
                    List<int> ilstOfDItems = new List<int>();
                    int iDID = 0;
                    foreach (DataRow drTemp in oDsTemp.Tables[0].Rows)
                    {
                        // A value that does not parse adds 0 to the list, because TryParse sets
                        // iDID to 0 on failure.
                        int.TryParse(drTemp["IDOC_ID"].ToString(), out iDID);
                        ilstOfDItems.Add(iDID);
                    }

                    frmMultipleReplace oFmultiReplace = new frmMultipleReplace(ref this.oTools, ref ilstOfDItems, ref oDsTemp);
                    oFmultiReplace.ObjectType = Enumerators.BulkReplace.Documents;
                    oFmultiReplace.ShowDialog();

                    // The same oDsTemp table handed to the dialog is read again after it closes,
                    // so only rows whose VALUE_CHANGED is 1 count as edited.
                    DataRow[] isEditedData = oDsTemp.Tables[0].Select("VALUE_CHANGED=1");
                    if (isEditedData.Length > 0)
                    {
                        // Edited rows are merged only when the update set already has rows;
                        // otherwise the dialog's changes are not carried over.
                        if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0)
                        {

                            oDsUpdateDetails.Merge(oDsTemp.Tables[0]);
                        }

                    }

                    // Commits the update set so merged rows no longer show as added or modified in
                    // their row state; this runs even when nothing was merged.
                    oDsUpdateDetails.AcceptChanges();
                }
            }
            catch (Exception err)
            {
                try
                {
                    // Errors reach only the log, with no message to the user; a failure inside
                    // logging is swallowed.
                    oTools.ErrorLog(err.ToString(), err.Message, "frmBulkDocumentUpdate", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
       

        /// <summary>
        /// Added on 18-09-2011 to validate AreaCode in Bulk Update for selected records only.
        /// </summary>
        /// <param name="iArea_ID"></param>
        private void ValidatingAreaCode(ref int iArea_ID)
        {
            int[] RowHandles = new int[100];        // This will store the selected document  rows indices
            DataTable dtAreaCode = new DataTable(); // Used to Store the selected Document's AreaCode
            try
            {
                if (this.gvDocuments.SelectedRowsCount > 0)
                {
                    // Handles come from the grid's focused view, while the selection count above
                    // is taken from gvDocuments.
                    RowHandles = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    if (RowHandles==null)
                        return;
                    if (RowHandles.Length>0)
                    {
                        // ToTable copies the schema, so the imported row gets matching columns;
                        // Clear then drops the copied rows, leaving an empty table with that
                        // schema.
                        dtAreaCode = ((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dtAreaCode.Rows.Clear();      // Clear the Document Table , We are going to copy the selected observation Search table
                        dtAreaCode.ImportRow((this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(RowHandles[0])); //Index [0] specified to import only the first selected document.
                        if (dtAreaCode.Rows.Count>0)
                        {
                            // If no row is selected, iArea_ID keeps the caller's value; if
                            // AREACODE_ID is DBNull or not numeric, TryParse sets it to 0, and a
                            // value of "17" gives 17.
                            int.TryParse(dtAreaCode.Rows[0]["AREACODE_ID"].ToString(), out iArea_ID);
                        }
                    }
                    
                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            
        }

        /// <summary>
        /// Added on 18-09-2011 to Validate SystemCode in Bulk Document Update for selected records only.
        /// </summary>
        /// <param name="iSystem_ID"></param>
        private void ValidatingSystemCode(ref int iSystem_ID)
        {
            int[] RowHandles = new int[100];        // This will store the selected document  rows indices
            DataTable dtSystem = new DataTable(); // Used to Store the selected Document's SystemCode
            try
            {
                if (this.gvDocuments.SelectedRowsCount > 0)
                {
                     // Uses the same steps as ValidatingAreaCode, but reads SYSTEM_ID from the
                     // first selected row.
                     RowHandles = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    if (RowHandles == null)
                        return;
                    if (RowHandles.Length > 0)
                    {
                        dtSystem = ((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dtSystem.Rows.Clear();      // Clear the Document Table , We are going to copy the selected observation Search table
                        dtSystem.ImportRow((this.grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(RowHandles[0])); //Index [0] specified to import only the first selected document.
                        if (dtSystem.Rows.Count>0)
                        {
                            // As with the area code, text that does not parse sets iSystem_ID to
                            // 0.
                            int.TryParse(dtSystem.Rows[0]["SYSTEM_ID"].ToString(), out iSystem_ID);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            
        }
        #endregion

        private void GenerateTemplate(int iTemplate)
        {
            string sErr = string.Empty;
            // A message appears only when the result is not 1 and sErr has text; a failure with
            // empty text passes silently.
            if (GenerateExcelTemplateDocuments(iTemplate, oDsCustomChar, oDsUpdateDetails, ref sErr) != 1 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Copies the selected rows into rods as its only table; -1 with M_2159 when none is selected.
        /// </summary>
        private int GetSelectedRows(ref DataSet rods, ref string rsErr)
        {
            try
            {
                // Handles come from gvDocuments, while the table schema below is taken from the
                // focused view's DataView.
                int[] arrSelRows = gvDocuments.GetSelectedRows();
                if (arrSelRows == null || arrSelRows.Length == 0)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_2159"));
                DataTable odtTable = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                odtTable.Rows.Clear();
                foreach (int iHandle in arrSelRows)
                    if (iHandle >= 0) odtTable.ImportRow(gvDocuments.GetDataRow(iHandle));
                rods = new DataSet();
                rods.Tables.Add(odtTable);
                // Marks the imported rows unchanged, so later row-state changes in the copy come
                // from edits made after this point.
                rods.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Picks a user for the focused row: 0 reply by, 1 reply expected from, 3 to be replied by.
        /// </summary>
        private void ShowUserList(int iTeamEstiType)
        {
            DataSet oDsTemp = new DataSet();
            string sErrorMsg = string.Empty;
            Search.CommomSearch osearch = new Search.CommomSearch(ref oTools);
            // Any result other than 1 shows the lookup's error text and leaves the row unchanged.
            if (osearch.Get_GroupUsers(ref oDsTemp, ref sErrorMsg) != 1)
            {
                MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (oDsTemp == null || oDsTemp.Tables.Count == 0 || oDsTemp.Tables[0].Rows.Count == 0) return;
            DataRow oDr = gvDocuments.GetFocusedDataRow();
            if (oDr == null) return;
            // The type picks the column pair: 3 selects TO_BE_REPLIED_BY, 1 selects
            // REPLY_EXPECTED_FROM, and any other value, including 0 and 2, falls through to
            // TOBEREPLY_BY.
            string sLogin = iTeamEstiType == 3 ? "TO_BE_REPLIED_BY" : iTeamEstiType == 1 ? "REPLY_EXPECTED_FROM" : "TOBEREPLY_BY";
            string sUser = iTeamEstiType == 3 ? "TO_BE_REPLIED_BY_USERNAME" : iTeamEstiType == 1 ? "REPLY_EXPECTED_FROM_USER_NAME" : "TOBEREPLY_BY_USER_NAME";
            // Only the first row of the lookup result is used, and each column is written only
            // when the focused row's table has it.
            if (oDr.Table.Columns.Contains(sLogin)) oDr[sLogin] = oDsTemp.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
            if (oDr.Table.Columns.Contains(sUser)) oDr[sUser] = oDsTemp.Tables[0].Rows[0]["USER_NAME"].ToString();
            MarkChanged(oDr);
        }
    }
}
