/*
 * Handles the events of the advanced document search form: building search criteria, running
 * searches, and acting on the documents found. Criteria are rows of oDsLocal.Tables[0], shown in
 * gvDocProperty. Each row carries a FIELD name, a display VALUE, a key list in INTERNAL_VALUE
 * joined by "#ENT#", and an ICHK flag that becomes 1 when a value is typed or picked. Editor
 * events either run SearchResult on Enter, normalise typed dates and list values, or open a picker
 * whose chosen rows SetPickedValues writes into the criterion row. Results sit in gridViewSR; menu
 * handlers read the focused row through GetFocusedDocument or the selection through
 * GetSelectedDocuments, pass document IDs to DocumentTools, workflow, transmittal and mail
 * helpers, and report failures through ShowResult or HandleError. While active, the form is
 * registered in oTools.oDocSearch, and stopping a search or closing the form advances
 * iDocSearchAsyncCallCount.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Utilities;

using Shared;
using DevExpress.XtraNavBar;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using System.IO;
using Search;

namespace Document
{
    public partial class frmAdvancedSearch : Form, Shared.IDocumentSearch
    {

        #region "Context Menu "

        #region Notification
        
        /// <summary>
        /// Sends a workflow notification for one selected document, or a combined notification for
        /// several, using the GENO_KEY and ORDER_ID values read from DOC_INFO.
        /// </summary>
        private void mnuSendNotification_Click(object sender, EventArgs e)
        {
            // iRet is used only by the single-row branch. The multi-row branch tests its own
            // GetData result inline and does not keep it.
            int iRet = -1;
            int iRowFocus = 0;
            string strErrDesc = "";
            // GetData takes the query text as the single element of this array, so each branch
            // overwrites strCols[0] before it calls GetData.
            string[] strCols = new string[1];
            // dsLocal is passed by reference to GetData, which fills it. Both branches then read
            // Tables[0] from it.
            DataSet dsLocal = new DataSet(); ;
            // Both IDs start at -1. If the single-row query returns a table with no rows, the loop
            // below never runs, and SendNotification is still called with -1 for both the order
            // and the user.
            int iOrderID = -1;
            int iUserID = -1;
            // The client is created before the try block. The status text and wait cursor set here
            // are always reset in finally.
            Workflow.cWorkFlow oWFClient = new Workflow.cWorkFlow(ref oTools);
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            // oRow is declared outside the try so that the multi-select loop can reuse it for each
            // selected row.
            DataRow oRow = null;
            try
            {

                #region "MultiSelect"

                // Only one selected row or more than one is handled. With no selection, the
                // handler does nothing apart from the finally block.
                if (gridViewSR.SelectedRowsCount == 1)
                {
                    // GetSelectedRows returns row handles. With exactly one row selected the array
                    // has one element, so rows[0] is that row.
                    int[] rows = gridViewSR.GetSelectedRows();

                    // A negative row handle is a group or header row, not a document, so there is
                    // nothing to notify.
                    if (rows[0] < 0) // head selected
                        return;

                    // An empty IDOC_ID cell leaves iRowFocus at 0, so the query then asks for
                    // IDOC_ID = 0. A null cell value makes ToString throw, and the catch shows the
                    // error and logs it.
                    if (gridViewSR.GetRowCellValue(rows[0], "IDOC_ID").ToString() != String.Empty)
                        iRowFocus = Convert.ToInt32(gridViewSR.GetRowCellValue(rows[0], "IDOC_ID").ToString());

                    // iRowFocus is appended as text. For IDOC_ID 42 the query ends with "WHERE
                    // IDOC_ID = 42".
                    strCols[0] = " *,SELECT GENO_KEY,ORDER_ID from DOC_INFO  WHERE IDOC_ID = " + iRowFocus;
                    // GetData fills dsLocal and writes any error text into strErrDesc. This branch
                    // never shows strErrDesc.
                    iRet = oTools.GetData(oTools.Native, strCols, ref dsLocal, ref strErrDesc);
                    // Notification is sent only when GetData returns 1. Any other result ends the
                    // handler without a message, unlike the multi-select branch.
                    if (dsLocal != null && iRet == 1)
                    {
                        // If several rows come back, the values from the last row are the ones
                        // used. iOrderID stays -1 when ORDER_ID is empty.
                        foreach (DataRow orow in dsLocal.Tables[0].Rows)
                        {
                            // An empty GENO_KEY makes Convert.ToInt32 throw a FormatException.
                            // That leaves the loop and reaches the catch, so no notification is
                            // sent.
                            iUserID = Convert.ToInt32(orow["GENO_KEY"].ToString());
                            if (orow["ORDER_ID"].ToString() != String.Empty)
                                iOrderID = Convert.ToInt32(orow["ORDER_ID"].ToString());
                        }
                        // The document ID taken from the grid is sent together with the object
                        // type DOC_INFO and the order and user values read above.
                        oWFClient.SendNotification(iOrderID, iUserID, iRowFocus, Shared.NucleusEnumerators.Nucleus_Objects.DOC_INFO);
                    }
                }
                else if (gridViewSR.SelectedRowsCount > 1)
                {
                    // Three comma lists are built: document IDs from the grid, then the GENO_KEY
                    // and ORDER_ID values from the query result.
                    string strDocIDs = string.Empty;
                    string strOrderIDs = string.Empty;
                    string strGenoKeys = string.Empty;
                    // SelectedRowsCount bounds the loop, and GetSelectedRows is read again on each
                    // pass. Each pass takes the r1-th handle of the same selection.
                    for (int r1 = 0; r1 < gridViewSR.SelectedRowsCount; r1++)
                    {
                        // Handles are read in the order GetSelectedRows returns them. The IDs join
                        // as "12,15,40".
                        oRow = gridViewSR.GetDataRow(gridViewSR.GetSelectedRows()[r1]);

                        // This list is built from the data row's ITEM_ID, while the single-select
                        // branch reads the IDOC_ID cell; both feed the IDOC_ID filter of the
                        // query. A group row in the selection has no data row, and reading from it
                        // ends in the catch.
                        if (strDocIDs.Length == 0)
                            strDocIDs = oRow["ITEM_ID"].ToString();
                        else
                            strDocIDs = strDocIDs + "," + oRow["ITEM_ID"].ToString();

                    }

                    // strDocIDs is placed inside IN (...). For documents 12 and 15 the filter
                    // reads "IDOC_ID in (12,15)".
                    strCols[0] = " *,SELECT GENO_KEY,ORDER_ID FROM DOC_INFO WHERE IDOC_ID in (" + strDocIDs + ")";

                    // In the multi-select branch, a GetData result below 1 is raised as an
                    // exception so that the catch shows strErrDesc and logs it.
                    if (oTools.GetData(oTools.Native, strCols, ref dsLocal, ref strErrDesc) < 1)
                        throw (new System.ApplicationException(strErrDesc));

                    // A query that returns no rows skips the notification without a message. A
                    // failed GetData call, by contrast, is reported.
                    if (dsLocal != null && dsLocal.Tables.Count > 0 && dsLocal.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow oRow1 in dsLocal.Tables[0].Rows)
                        {
                            // The GENO_KEY list gets one entry per returned row, but ORDER_ID
                            // entries are skipped when empty, so the two lists can differ in
                            // length and are not aligned by position. For example, rows (7, 3) and
                            // (9, empty) give keys "7,9" and orders "3".
                            if (strGenoKeys.Length == 0)
                                strGenoKeys = oRow1["GENO_KEY"].ToString();
                            else
                                strGenoKeys = strGenoKeys + "," + oRow1["GENO_KEY"].ToString();

                            // ORDER_ID is compared as text with the empty string. DBNull converts
                            // to an empty string, so a DBNull ORDER_ID is skipped as well.
                            if (oRow1["ORDER_ID"].ToString() != String.Empty)
                            {
                                if (strOrderIDs.Length == 0)
                                    strOrderIDs = oRow1["ORDER_ID"].ToString();
                                else
                                    strOrderIDs = strOrderIDs + "," + oRow1["ORDER_ID"].ToString();
                            }
                        }
                        // This call is reached only when at least one DOC_INFO row was returned.
                        oWFClient.SendNotificationMultiple(strOrderIDs, strGenoKeys, strDocIDs, Shared.NucleusEnumerators.Nucleus_Objects.DOC_INFO);
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // The exception text is shown with the application name as the caption and an
                // exclamation icon.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Logging sits in its own try with an empty catch, so a failure while writing the
                // log does not raise a second error from the handler.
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
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Transmittals
        
        /// <summary>
        /// Adds the selected result rows to a General transmittal. An empty grid, no selection or a
        /// header selection returns without a message.
        /// </summary>
        private void tsmGeneralTrans_Click(object sender, EventArgs e)
        {

            // dsDocs collects copies of the selected rows and is what the transmittal receives.
            // dsdcs only supplies the column layout.
            DataSet dsDocs = new DataSet();
            DataTable dsdcs = new DataTable();
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView gridview = grdSR.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                // The grid's DataSource is copied and its rows removed, which leaves only the
                // column schema. Merging that into dsDocs creates Tables[0] with matching columns,
                // so ImportRow below has a table to fill. The cast expects a DataView; any other
                // source throws, and the catch shows and logs it.
                dsdcs = ((DataView)((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).DataSource).ToTable();
                dsdcs.Rows.Clear();
                dsDocs.Merge(dsdcs);


                // These guards run after the schema copy, so the DataView cast is attempted even
                // when the grid is empty.
                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).RowCount == 0)
                {
                    return;
                }


                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows().Length == 0)
                {
                    return;
                }


                // Each non-negative handle in this array is a data row of the current view.
                int[] iSelectedRows = ((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows();

                // A negative first handle is a group or header row, and nothing is added in that
                // case.
                if (iSelectedRows[0] < 0) // head selected
                    return;

                // Rows are imported in the order of iSelectedRows, so Rows[0] of dsDocs is the
                // first selected row and is the one whose IN_OUT is checked.
                for (int z = 0; z < iSelectedRows.Length; z++)
                {

                    // ImportRow copies both values and row state. AcceptChanges then marks the
                    // imported rows as unchanged before they are handed over.
                    dsDocs.Tables[0].ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetDataRow(iSelectedRows[z]));
                    dsDocs.AcceptChanges();
                }

                // dsDocs is assigned a new DataSet at the top, so the first operand evaluates to
                // true and this block is entered every time it is reached. Once rows have been
                // imported, Rows[0] exists.
                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // Only the first selected row's IN_OUT is checked. A value of "OUT" there
                    // stops the whole batch with message M_475, and nothing is added.
                    if (dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() != string.Empty && dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() == "OUT")
                    {

                        // The message text comes from WMsg.MsgManager by key and is shown with an
                        // information icon. The handler then returns.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_475"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;

                    }


                }
                // The same test passes again, so every path that gets past the IN_OUT check goes
                // on to the transmittal call.
                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // A new TransmittalTools is created on each click and stored in the form
                    // field. bReArrangeData is not read afterwards.
                    oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                    bool bReArrangeData = false;
                    // bReArrangeData is passed by reference to AddWSDocsToTransmittal, together
                    // with the category and DocumentSearch as the calling screen. All imported
                    // rows go in one call.
                    oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.General, dsDocs, ref bReArrangeData, Shared.Enumerators.Transmittal.UICalledFrom.DocumentSearch);

                }


            }
            catch (Exception ex)
            {
                // An exception with an empty message is not shown to the user, but it is still
                // logged below.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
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
        /// Same steps as the General transmittal, with category ReleaseForDevelopment and message
        /// M_476 when the first row is "OUT".
        /// </summary>
        private void tsmReleaseTrans_Click(object sender, EventArgs e)
        {

            // The steps match the General handler: copy the grid schema, check for rows and a
            // selection, import the selected rows, check the first IN_OUT, then add the rows to
            // the transmittal.
            DataSet dsDocs = new DataSet();
            DataTable dsdcs = new DataTable();
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView gridview = grdSR.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                // The DataSource cast again expects a DataView. Any other source type throws into
                // the catch.
                dsdcs = ((DataView)((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).DataSource).ToTable();
                dsdcs.Rows.Clear();
                dsDocs.Merge(dsdcs);


                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).RowCount == 0)
                {
                    return;
                }


                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows().Length == 0)
                {
                    return;
                }


                int[] iSelectedRows = ((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows();

                // A header or group row as the first handle stops the handler without a message.
                if (iSelectedRows[0] < 0) // head selected
                    return;

                for (int z = 0; z < iSelectedRows.Length; z++)
                {

                    dsDocs.Tables[0].ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetDataRow(iSelectedRows[z]));
                    // AcceptChanges runs after each import and leaves every imported row in the
                    // Unchanged state.
                    dsDocs.AcceptChanges();
                }


                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // Only Rows[0] is tested. Other selected rows marked OUT do not stop the
                    // batch.
                    if (dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() != string.Empty && dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() == "OUT")
                    {

                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_476"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;

                    }


                }

                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // Each click replaces the oTransmittalTools field with a new instance built on
                    // the shared oTools.
                    oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                    bool bReArrangeData = false;
                    // The category argument is the only difference from the General and Final
                    // Release calls.
                    oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.ReleaseForDevelopment, dsDocs, ref bReArrangeData, Shared.Enumerators.Transmittal.UICalledFrom.DocumentSearch);

                }


            }
            catch (Exception ex)
            {
                // As in the other transmittal handlers, an error with an empty message is logged
                // only.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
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
        /// Same steps as the General transmittal, with category FinalRelease and message M_474 when
        /// the first row is "OUT".
        /// </summary>
        private void tsmFinalReleaseTrans_Click(object sender, EventArgs e)
        {

            // The steps match the General handler. Only the category FinalRelease and the message
            // key M_474 differ.
            DataSet dsDocs = new DataSet();
            DataTable dsdcs = new DataTable();
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView gridview = grdSR.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                dsdcs = ((DataView)((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).DataSource).ToTable();
                dsdcs.Rows.Clear();
                dsDocs.Merge(dsdcs);


                // An empty grid returns after the schema copy, without any message.
                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).RowCount == 0)
                {
                    return;
                }


                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows().Length == 0)
                {
                    return;
                }


                int[] iSelectedRows = ((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows();

                if (iSelectedRows[0] < 0) // head selected
                    return;

                for (int z = 0; z < iSelectedRows.Length; z++)
                {

                    // ImportRow copies into dsDocs.Tables[0], which exists because the schema was
                    // merged in above.
                    dsDocs.Tables[0].ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetDataRow(iSelectedRows[z]));
                    dsDocs.AcceptChanges();
                }


                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // IN_OUT is compared exactly, so "out" in lower case does not stop the batch.
                    if (dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() != string.Empty && dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() == "OUT")
                    {

                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_474"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;

                    }


                }
                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // A new TransmittalTools replaces whatever instance the field held from an
                    // earlier click.
                    oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                    bool bReArrangeData = false;
                    // AddWSDocsToTransmittal receives all imported rows at once, not one call per
                    // row.
                    oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.FinalRelease, dsDocs, ref bReArrangeData, Shared.Enumerators.Transmittal.UICalledFrom.DocumentSearch);

                }


            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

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
        
        #endregion

        #region "Events Of nbrDocumentProperties Control"

        /// <summary>
        /// Clicks on the navigation bar take no action here. Group changes are handled in
        /// nbrDocumentProperties_ActiveGroupChanged.
        /// </summary>
        private void nbrDocumentProperties_Click(object sender, EventArgs e)
        {

        }
        
        #endregion

        #region "--------- Workflow Team ------"

        /// <summary>
        /// Button 0 opens the workflow team picker and writes the chosen teams into the property
        /// row. Button 1 clears that row.
        /// </summary>
        private void RITE_WF_Team_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // dsWF receives the teams the user picks. It stays null when button 1 is pressed.
            DataSet dsWF = null;
            DataRow oDataRow = null;
            // oView is the grid view whose open editor is given the new text after a pick.
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;

            try
            {
                // Button index 0 is the pick button and index 1 the clear button. Any other index
                // does nothing.
                if (e.Button.Index == 0)
                {
                    // PostEditor commits the in-place edit to the bound row before AcceptChanges
                    // and before INTERNAL_VALUE is read. Without it, the picker would see the old
                    // value.
                    gvDocProperty.PostEditor();
                    // AcceptChanges then commits the posted edits in every criteria row.
                    oDsLocal.AcceptChanges();

                    // The button Tag holds a grid row handle. With no Tag, the first property row
                    // whose FIELD is WF_TEAM_NAME is used.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Trim().Length > 0)
                        oDataRow = ((GridView)GCDocProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    else
                    {
                        // Select takes a DataTable filter expression. When several rows match, the
                        // first one is used.
                        DataRow[] rowsWFTNs = oDsLocal.Tables[0].Select(@"FIELD = 'WF_TEAM_NAME'");
                        if (rowsWFTNs != null && rowsWFTNs.Length > 0)
                        {
                            oDataRow = rowsWFTNs[0];
                        }
                    }

                    // If no row was found by Tag or by FIELD, nothing happens.
                    if (oDataRow != null)
                    {
                        // Only the workflow team property row may be changed here. Any other row
                        // is left untouched.
                        if (!oDataRow["FIELD"].ToString().Equals("WF_TEAM_NAME"))
                        {
                            return;
                        }

                        int iResult = -1;
                        string sMessage = "";
                        bool bFlag = false;
                        // A new CommonSearch is built on the shared oTools for every click.
                        Workflow.CommonSearch oComSlSrch = new Workflow.CommonSearch(ref oTools);

                        if (oComSlSrch != null)
                        {
                            // ICalledFrom is set to 0 before the picker opens.
                            oComSlSrch.ICalledFrom = 0;
                        }

                        dsWF = new DataSet();

                        // In the advanced search group, the team IDs already stored are passed to
                        // the picker with "#ENT#" replaced by commas. For example, "4#ENT#9"
                        // becomes "4,9".
                        if (nbrDocumentProperties.ActiveGroup == nbrAdvanceSearch)
                        {
                            // ForMultySearch is turned on only in the advanced group. In the
                            // document properties group the picker opens without the stored IDs.
                            oComSlSrch.ForMultySearch = true;
                            oComSlSrch.WFT_IDs = oDataRow["INTERNAL_VALUE"].ToString().Replace("#ENT#", ",");
                        }

                        // Get_WFTeam fills dsWF with the chosen teams. It returns -1 on failure
                        // and puts the reason in sMessage.
                        iResult = oComSlSrch.Get_WFTeam(ref dsWF, ref bFlag, ref sMessage);

                        // A result of -1 is raised so that the catch shows sMessage and logs it.
                        if (iResult == -1)
                        {
                            throw new Exception(sMessage);
                        }
                        else
                        {
                            // A dataset with no tables leaves the row as it was. A table with no
                            // rows clears both VALUE and INTERNAL_VALUE, sets the operator for
                            // zero teams, and makes the editor editable again.
                            if (dsWF != null && dsWF.Tables.Count > 0)
                            {
                                string strInternalValue = string.Empty;
                                string strName = string.Empty;
                                // Two lists are built in the same row order: IDs joined by "#ENT#"
                                // for INTERNAL_VALUE, and names joined by commas for display. For
                                // example, teams (4, Civil) and (9, Piping) give "4#ENT#9" and
                                // "Civil,Piping".
                                for (int i = 0; i < dsWF.Tables[0].Rows.Count; i++)
                                {
                                    // The separator goes before every ID except the first, so
                                    // teams 4, 9 and 11 give "4#ENT#9#ENT#11".
                                    if (strInternalValue.Length > 0)
                                    {
                                        // all the seperation is same (#ENT#)
                                        strInternalValue += "#ENT#";
                                    }

                                    if (strName.Length > 0)
                                    {
                                        strName += ",";
                                    }

                                    // IDs and names are trimmed before they are joined, so padded
                                    // database values add no spaces.
                                    strInternalValue += dsWF.Tables[0].Rows[i]["WF_TEAM_ID"].ToString().Trim();
                                    strName += dsWF.Tables[0].Rows[i]["WF_TEAM_NAME"].ToString().Trim();
                                }
                                // Get in datarow 
                                oDataRow["VALUE"] = strName;
                                // VALUE holds the names the user sees and INTERNAL_VALUE the
                                // matching team IDs. Both are written from the same loop, so they
                                // describe the same teams in the same order.
                                oDataRow["INTERNAL_VALUE"] = strInternalValue;
                                // The search operator depends on how many teams were picked.
                                SetSearchOperator(dsWF.Tables[0].Rows.Count, ref oDataRow);

                                // Set in Grid
                                oView = (GridView)GCDocProperty.FocusedView;
                                // With teams chosen, the editor is made read-only so that typed
                                // text cannot drift from INTERNAL_VALUE. An empty result makes it
                                // editable again.
                                if (oDataRow["VALUE"].ToString().Length > 0)
                                {
                                    // The open editor keeps its own text until it is set here, so
                                    // it is given the new names to match VALUE.
                                    if (oView != null && oView.ActiveEditor != null)
                                        oView.ActiveEditor.Text = strName;
                                    // RITE_WF_Team is a repository item, so ReadOnly applies to
                                    // every cell that uses it.
                                    RITE_WF_Team.ReadOnly = true;
                                }
                                else
                                {
                                    if (oView != null && oView.ActiveEditor != null)
                                        oView.ActiveEditor.Text = string.Empty;
                                    RITE_WF_Team.ReadOnly = false;
                                }
                                // The grid is refreshed so that it shows the VALUE and
                                // INTERNAL_VALUE written to the row.
                                GCDocProperty.MainView.RefreshData();
                            }
                        }
                    }
                }
                else if (e.Button.Index == 1)// ClearAll button
                {
                    // Without a Tag, the row is looked up by FIELD, and only when the criteria
                    // table has rows.
                    if (e.Button.Tag == null)
                    {
                        if (oDsLocal != null && oDsLocal.Tables.Count > 0 && oDsLocal.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] PropNameRow = oDsLocal.Tables[0].Select(@"FIELD='WF_TEAM_NAME'");
                            // The row is cleared only when exactly one WF_TEAM_NAME row exists.
                            // Zero or several matches leave oDataRow null, and the handler
                            // returns.
                            if (PropNameRow.Length == 1)
                                oDataRow = PropNameRow[0];
                        }
                    }
                    else
                        oDataRow = ((GridView)GCDocProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));

                    // A missing row, or a row for another field, ends the clear without any
                    // change.
                    if (oDataRow == null)
                        return;
                    if (!oDataRow["FIELD"].ToString().Equals("WF_TEAM_NAME"))
                    {
                        return;
                    }

                    // ClearRowValues receives both the row and the editor by reference.
                    this.ClearRowValues(ref oDataRow, ref RITE_WF_Team);
                }

            }
            catch (Exception ex)
            {
                // Errors here, including the -1 result of Get_WFTeam, are shown and then logged
                // under the procedure name SelectWorkflowTeam.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectWorkflowTeam", this.Name, "Document");
                }
                catch
                {

                }

            }
            finally
            {
                oDataRow = null;
                oView = null;
                dsWF = null;

            }

        }


        private void RITE_WF_Team_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Every key goes to SearchCriteria_KeyDown, so Enter in the team editor runs the
                // search like the other criteria.
                SearchCriteria_KeyDown(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region

        /// <summary>
        /// Enter starts the search. Errors are shown and not logged.
        /// </summary>
        private void SearchCriteria_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Enter key acts. All other keys pass through with no effect.
                if (e.KeyCode == Keys.Return)
                {
                    SearchResult();
                }
            }
            catch (Exception ex)
            {
                // Errors from SearchResult are shown with the application name but, unlike
                // HandleError, are not written to the error log.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region Misc

        private void richkContainsClientComment_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter runs the search. Unlike SearchCriteria_KeyDown, an exception here is
                // swallowed with no message and no log entry.
                if (e.KeyCode == Keys.Return)
                {
                    SearchResult();
                }
            }
            catch
            {

            }
        }

        #region "Specter Issue"

        #region Header Menu

        #endregion

        #region grdSR Menu

        /// <summary>
        /// Requests a PDF or viewer rendition for the focused row. A client-side rendition is tried
        /// first, then a server request.
        /// </summary>
        private void tsmCreatePDFrequest_Click1(object sender, EventArgs e)
        {
            // The document, file, genealogy and rendition IDs start at -1. The TryParse calls or
            // the status call below replace them.
            Int32 iDocNo = -1;
            Utilities.DocumentTools oDocTools = null;
            AppLink.WrenchAutoCADLink oAutoCAD = new AppLink.WrenchAutoCADLink();
            // blnIsPdfCreated becomes true when any step has produced or requested a rendition. It
            // decides whether the failure message is shown at the end.
            bool blnIsPdfCreated = false;
            int iResult = 0;
            Int32 iFileId = -1;
            Int32 iGenoKey = -1;
            Int32 iSpecterID = -1;
            string sGenForArray = string.Empty;
            // sMsg is shared by every call below and holds the text of whichever call wrote it
            // last.
            string sMsg = string.Empty;
            string sScript = string.Empty;
            try
            {
                // DocumentTools is built on the shared oTools and released in finally.
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // TryParse sets its out value to 0 when parsing fails, which replaces the -1 start
                // value. An empty FILE_ID therefore leaves iFileId at 0 and leads to the M_5613
                // branch below.
                Int32.TryParse(gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "IDOC_ID").ToString(), out iDocNo);
                Int32.TryParse(gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "FILE_ID").ToString(), out iFileId);
                // GENO_KEY feeds the status call that follows. A value that does not parse leaves
                // it at 0.
                Int32.TryParse(gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "GENO_KEY").ToString(), out iGenoKey);
                // A null GENEALOGY_STRING cell makes ToString throw. The catch only logs that
                // error.
                sGenForArray = gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "GENEALOGY_STRING").ToString();

                // Any status other than 1 shows sMsg and ends the request.
                iResult = oDocTools.Get_SpecterFileDisposition_Status(iGenoKey, ref iSpecterID, ref sMsg);
                // Get_SpecterFileDisposition_Status fills iSpecterID. Only a result of 1 lets the
                // request go on.
                if (iResult != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // An ID of 0 stops the request with a message that includes the row's
                // GENEALOGY_STRING.
                if (iSpecterID == 0)
                {
                    // M_9101, the genealogy string and M_9102 are joined into one text.
                    // oTools.GetMessage then processes that text with the two extra arguments as
                    // given.
                    sScript = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9101") + sGenForArray + WMsg.MsgManager.GetMessage("M_9102"), 708106, false);
                    System.Windows.Forms.MessageBox.Show(sScript, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // CreateSpector_Client fills oDsSpectorInfoOnClient through its out parameter.
                DataSet oDsSpectorInfoOnClient;
                string szFileFormat = string.Empty, szFileExtension = string.Empty;
                int iFileFormatKey = -1, iPageCountCu = -1;

                // GetFileType fills the document's format, format key, extension and page count.
                // Only the format is tested below.
                oDocTools.GetFileType(iDocNo, ref iFileFormatKey, ref szFileFormat, ref szFileExtension, ref iPageCountCu);

                // The format is upper-cased and trimmed, then compared including the leading dot.
                // Formats not in this list get message M_650 and no request.
                if (szFileFormat.ToUpper().Trim().Equals(".DWG") || szFileFormat.ToUpper().Trim().Equals(".DOC") ||
                    szFileFormat.ToUpper().Trim().Equals(".DOCX") || szFileFormat.ToUpper().Trim().Equals(".XLS") ||
                    szFileFormat.ToUpper().Trim().Equals(".XLSX") || szFileFormat.ToUpper().Trim().Equals(".PPT") ||
                    szFileFormat.ToUpper().Trim().Equals(".PPTX") || szFileFormat.ToUpper().Trim().Equals(".VSD") ||
                    szFileFormat.ToUpper().Trim().Equals(".VSDX") || szFileFormat.ToUpper().Trim().Equals(".TIF") ||
                    szFileFormat.ToUpper().Trim().Equals(".JPG") || szFileFormat.ToUpper().Trim().Equals(".GIF") ||
                    szFileFormat.ToUpper().Trim().Equals(".RTF"))
                {
                    // Client-side rendition is tried only when GetViewerServer returns 3. Any
                    // other return value goes straight to the server request.
                    if (oDocTools.GetViewerServer(ref sMsg) == 3)
                    {
                        // CreateSpector_Client works on the document ID and reports its outcome in
                        // iResult and sMsg.
                        iResult = oDocTools.CreateSpector_Client(iDocNo, out oDsSpectorInfoOnClient, ref sMsg);

                        // A result of 1 means done. A result of 0 shows sMsg and stops. Any other
                        // result falls through to the server PDF request.
                        if (iResult == 1)
                        {
                            blnIsPdfCreated = true;
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3633"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (iResult == 0)
                        {
                            // A result of 0 also sets blnIsPdfCreated, but the handler returns
                            // right after showing sMsg.
                            blnIsPdfCreated = true;
                            System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    if (blnIsPdfCreated == false)
                    {
                        // A server request needs a positive FILE_ID. Otherwise sMsg becomes M_5613
                        // and is shown below, appended to M_2355.
                        if (iFileId > 0)
                        {
                            // CreatePDFServerRequest takes both the file ID and the document ID
                            // and writes any reason into sMsg.
                            iResult = oDocTools.CreatePDFServerRequest(iFileId, iDocNo, ref sMsg);
                            // Any positive result counts as a request that was accepted.
                            if (iResult > 0)
                            {
                                blnIsPdfCreated = true;
                                // The two success messages are joined with a CR LF pair so that
                                // they show on separate lines.
                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_8007") + "\r\n" + WMsg.MsgManager.GetMessage("M_17198"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        else
                            sMsg = WMsg.MsgManager.GetMessage("M_5613");
                    }

                    // The message joins M_2355 with sMsg from whichever step ran last.
                    if (blnIsPdfCreated == false)
                    {

                        // For example, when the client step returns 2 and FILE_ID is 0, the text
                        // is M_2355 followed by M_5613. When the server call returns 0, M_2355 is
                        // followed by whatever the server call wrote.
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2355") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // An unsupported format gets M_650, and neither the client step nor the server
                    // step runs.
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_650"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


            }
            catch (Exception ex)
            {
                // Exceptions here are logged only. No message box is shown.
                try
                {
                    // The log names tsmCreatePDFrequest_Click, the menu handler that forwards to
                    // this method.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmCreatePDFrequest_Click", this.Name, "Document");
                }
                catch
                {

                }

            }
            finally
            {
                oDocTools = null;
            }
        }

        #endregion
        #endregion

        #endregion
        #region Criteria editors

        /// <summary>
        /// Every editor KeyDown in this region forwards to SearchCriteria_KeyDown. Pressing Enter
        /// in any criterion therefore runs SearchResult, and other keys do nothing.
        /// </summary>
        private void RIITECustomerName_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEAppStatusCodeINTERNAL_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Internal status codes are both shown and stored here. The sibling
            // RITEInternalAppStatus editor shows the description instead.
            PickInternalStatus(e, RITEAppStatusCodeINTERNAL, "INTR_STAT_CODE");
        }

        private void RITEAppStatusCodeINTERNAL_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEApprovedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // User pickers show and store LOGIN_NAME. Picking u1 and u2 gives VALUE "u1,u2" and
            // INTERNAL_VALUE "u1#ENT#u2".
            PickUsers(e, RITEApprovedBy);
        }

        private void RITEApprovedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEApprovedEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEApprovedEnd_Leave(object sender, EventArgs e)
        {
            // Leaving a date editor calls the form's PostEditor. Many date editors below do the
            // same.
            PostEditor();
        }

        private void RITEApprovedEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // ParseDateEditValue turns blank text into null and parseable text into a DateTime
            // before the value is stored.
            ParseDateEditValue(e);
        }

        private void RITEApprovedStart_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEApprovedStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEAreaCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Area codes come from a DISTINCT query, and the same column is shown and stored.
            // Picking A1 and B2 gives VALUE "A1,B2" and INTERNAL_VALUE "A1#ENT#B2".
            PickFromQuery(e, RITEAreaCode, "SELECT DISTINCT AREA_CODE FROM ORDER_AREA ORDER BY AREA_CODE", "AREA_CODE", "AREA_CODE");
        }

        private void RITEAreaCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEBTFullTextSearch_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only button 0 runs the search. Any other button of this editor does nothing.
            if (e.Button.Index == 0) SearchResult();
        }

        private void RITEBTFullTextSearch_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECheckOutBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITECheckOutBy);
        }

        private void RITECheckOutBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEChkOutPc_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEClientDocNum_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEComboDocStatus_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECorrespRefNum_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECorrespondanceType_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECreatedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITECreatedBy);
        }

        private void RITECreatedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECreatedEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECreatedEnd_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITECreatedEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITECreatedStart_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECreatedStart_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITECreatedStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITECustCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The customer code picker lists customers ordered by code and stores CUSTOMER_CODE as
            // both the name and the key.
            PickFromQuery(e, RITECustCode, "SELECT CUSTOMER_CODE, NAME FROM CUSTOMER_MSTR ORDER BY CUSTOMER_CODE", "CUSTOMER_CODE", "CUSTOMER_CODE");
        }

        private void RITECustCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITECustName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The customer name picker shows NAME but stores CUSTOMER_CODE. Picking one customer
            // puts its name in VALUE and its code in INTERNAL_VALUE.
            PickFromQuery(e, RITECustName, "SELECT CUSTOMER_CODE, NAME FROM CUSTOMER_MSTR ORDER BY NAME", "NAME", "CUSTOMER_CODE");
        }

        private void RITECustName_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDToBeRepliedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITEDToBeRepliedBy);
        }

        private void RITEDToBeRepliedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDateChkOutEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDateChkOutEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEDateChkOutStart_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDateChkOutStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEDocCat_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocCateCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Category codes are picked through PickGenealogy, which also records iGeno when
            // exactly one node is chosen.
            PickGenealogy(e, RITEDocCateCode);
        }

        private void RITEDocCateCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocCateT_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocDesc_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocNum_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocOriginPick_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Origins come from the shell's origin picker, one origin per pick.
            PickOrigin(e, RITEDocOriginPick);
        }

        private void RITEDocOriginPick_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocOrigin_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocTypeCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Document type codes use the same genealogy picker as category codes.
            PickGenealogy(e, RITEDocTypeCode);
        }

        private void RITEDocTypeCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocTypeT_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEDocType_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEEndOFLifeTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEEndOFLifeTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEEndOFLifeTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEEndOfLifeFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEEndOfLifeFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEEndOfLifeFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEExtAgncyRecptDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEExtAgncyRecptDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEExtAgncyRecptDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEExtAgncyRecptDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEExtAgncyRecptDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEExtAgncyRecptDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEExternalAgncyTransmNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEFileName_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEFileType_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEInternalAppStatusCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // This editor shows and stores INTR_STAT_CODE.
            PickInternalStatus(e, RITEInternalAppStatusCode, "INTR_STAT_CODE");
        }

        private void RITEInternalAppStatusCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEInternalAppStatus_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // This editor shows INTR_STAT_DESC but still stores INTR_STAT_CODE, so the stored keys
            // stay codes.
            PickInternalStatus(e, RITEInternalAppStatus, "INTR_STAT_DESC");
        }

        private void RITEInternalAppStatus_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEIsEmptyFile_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITELastCheckedEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITELastCheckedEnd_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITELastCheckedEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITELastCheckedStart_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITELastCheckedStart_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITELastCheckedStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITELastCheckeinBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITELastCheckeinBy);
        }

        private void RITELastCheckeinBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITELetterDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITELetterDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITELetterDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITELetterDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITELetterDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITELetterDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEMAIL_BODY_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEMAIL_CC_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEMAIL_FROM_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEMAIL_SUBJECT_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEMAIL_TO_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        /// <summary>
        /// The mail received end date only parses its value. It has no KeyDown or Leave handler
        /// here.
        /// </summary>
        private void RITEMailRcvdDateEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEMailRcvdDate_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEMailRcvdDate_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEMailRcvdDate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEObsoleteBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITEObsoleteBy);
        }

        private void RITEObsoleteBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEObsoleteDateEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEObsoleteDateEnd_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEObsoleteDateEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEObsoleteDateForm_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEObsoleteDateForm_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEObsoleteDateForm_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEOrderNo_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickOrders(e, RITEOrderNo);
        }

        private void RITEOrderNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEOrderType_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Order types are distinct ORDER_TYPE_ID values, shown and stored as they are.
            PickFromQuery(e, RITEOrderType, "SELECT DISTINCT ORDER_TYPE_ID FROM ORDER_TYPE ORDER BY ORDER_TYPE_ID", "ORDER_TYPE_ID", "ORDER_TYPE_ID");
        }

        private void RITEOrderType_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEOrginName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The origin name editor opens the same origin picker as RITEDocOriginPick.
            PickOrigin(e, RITEOrginName);
        }

        private void RITEREplayDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEREplayDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEREplayDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEREplayDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEREplayDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEREplayDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReceiptDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReceiptDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEReceiptDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReceiptDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReceiptDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEReceiptDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReleasedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITEReleasedBy);
        }

        private void RITEReleasedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReleasedEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReleasedEnd_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEReleasedEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReleasedStart_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReleasedStart_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEReleasedStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReplayExpectedFrom_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RITEReplayExpectedFrom);
        }

        private void RITEReplayExpectedFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITERepliedCombo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReplyExpDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReplyExpDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEReplyExpDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReplyExpDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEReplyExpDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITEReplyExpDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEReplyRequired_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITERevisionSeries_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITESheetNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITESheetNumber_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITESheetSize_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITESystemCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // System codes come from a DISTINCT query over ORDER_SYSTEM, shown and stored as they
            // are.
            PickFromQuery(e, RITESystemCode, "SELECT DISTINCT SYSTEM_CODE FROM ORDER_SYSTEM ORDER BY SYSTEM_CODE", "SYSTEM_CODE", "SYSTEM_CODE");
        }

        private void RITESystemCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITETransmittalReleasedEnd_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITETransmittalReleasedEnd_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITETransmittalReleasedEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITETransmittalReleasedStart_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITETransmittalReleasedStart_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RITETransmittalReleasedStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RITEVendorDocNum_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEbtnEdoitPersonalFolder_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // A personal folder pick also sets sPersonalFolderId, the comma list of chosen folder
            // IDs.
            PickPersonalFolder(e, RITEbtnEdoitPersonalFolder);
        }

        private void RITEbtnEdoitPersonalFolder_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RITEchkSearchFolder_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        /// <summary>
        /// The RPI date editors parse their values the same way as the RITE ones.
        /// </summary>
        private void RPIELastTransReleasedOnEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIELastTransReleasedOnStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIExpectedReceiptDateEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIExpectedReceiptDateStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIExpectedReceiveBackDateEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIExpectedReceiveBackDateStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIExpectedReplyDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIExpectedReplyDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RPIExpectedReplyDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIExpectedReplyDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIExpectedReplyDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RPIExpectedReplyDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIFinalReleasedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RPIFinalReleasedBy);
        }

        private void RPIFinalReleasedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIPriority_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIPriority_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // ParseListEditValue turns a null or DBNull priority into an empty string.
            ParseListEditValue(e);
        }

        private void RPIReceiptDateFrom_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIReceiptDateFrom_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RPIReceiptDateFrom_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIReceiptDateTo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIReceiptDateTo_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void RPIReceiptDateTo_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIReceivedBackOnEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIReceivedBackOnStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIReceivedOnEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIReceivedOnStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIReplyToBeRepliedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RPIReplyToBeRepliedBy);
        }

        private void RPIReplyToBeRepliedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIRevokedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, RPIRevokedBy);
        }

        private void RPIRevokedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void RPIRevokedOnEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void RPIRevokedOnStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void nudMaxRecords_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rIBETransNo_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Transmittals are shown by TRANS_REF_NO and stored by TRANS_ID, so VALUE holds
            // reference numbers and INTERNAL_VALUE holds IDs.
            PickFromQuery(e, rIBETransNo, "SELECT TRANS_ID, TRANS_REF_NO FROM TRANSMITTAL_MST ORDER BY TRANS_REF_NO", "TRANS_REF_NO", "TRANS_ID");
        }

        private void rIBETransNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riDateEditGC_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riDateEditGC_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void riLCSUserRevNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riNumberEditGC_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riTextEditGC_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riTextValueGC_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void ribtnLov_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The list of values is read per custom property, using CHAR_ID from the criterion
            // row.
            PickLov(e, ribtnLov);
        }

        private void ribtnLov_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void richkContainsAttachment_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void richkContainsComment_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void richkContainsMarkup_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void richkContainsSpecter_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void richkContainsSquadCheck_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void richkCorrespondence_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riiUserRevNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riiVendorCode_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riiVendorName_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riteCommon_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void riteCommon_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseListEditValue(e);
        }

        private void rpiAppReqDesc_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Approval requests show APR_REQ_DESC and store APR_REQ_CODE.
            PickApprovalRequest(e, rpiAppReqDesc);
        }

        private void rpiAppReqDesc_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rpiAppStatCodeClient_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Client approval status is shown and stored by APP_STAT_CODE.
            PickFromQuery(e, rpiAppStatCodeClient, "SELECT APP_STAT_CODE, DESCRIPTION FROM APPROV_STAT_MSTR ORDER BY APP_STAT_CODE", "APP_STAT_CODE", "APP_STAT_CODE");
        }

        private void rpiAppStatDesc_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // This editor shows DESCRIPTION but stores APP_STAT_CODE.
            PickFromQuery(e, rpiAppStatDesc, "SELECT APP_STAT_CODE, DESCRIPTION FROM APPROV_STAT_MSTR ORDER BY DESCRIPTION", "DESCRIPTION", "APP_STAT_CODE");
        }

        private void rpiAssoType_EditValueChanged(object sender, EventArgs e)
        {
            // Combo-style editors call PostEditor on every value change, not only on Leave.
            PostEditor();
        }

        private void rpiAssoType_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseListEditValue(e);
        }

        private void rpiBtnOrderID_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The order ID editor shares PickOrders with RITEOrderNo.
            PickOrders(e, rpiBtnOrderID);
        }

        private void rpiBtnOrderID_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rpiCorrType_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiCorrType_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseListEditValue(e);
        }

        private void rpiDateEnd_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiDateEnd_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void rpiDateStart_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiDateStart_Leave(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiDateStart_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void rpiDocStatusAdv_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiDocStatusAdv_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseListEditValue(e);
        }

        private void rpiDocTypeAdv_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiOrigintype_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiPartNo_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Parts are shown by PART_NO and stored by PART_ID.
            PickFromQuery(e, rpiPartNo, "SELECT DISTINCT PART_ID, PART_NO FROM PART_MASTER ORDER BY PART_NO", "PART_NO", "PART_ID");
        }

        private void rpiPartNo_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rpiPriorityAdv_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiSheetSizeAdv_EditValueChanged(object sender, EventArgs e)
        {
            PostEditor();
        }

        private void rpiSheetSizeAdv_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseListEditValue(e);
        }

        private void rptAssoCreatedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The association creator and editor pickers store login names, like the other user
            // pickers.
            PickUsers(e, rptAssoCreatedBy);
        }

        private void rptAssoCreatedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptAssoEditedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            PickUsers(e, rptAssoEditedBy);
        }

        private void rptAssoEditedBy_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptAssoFileName_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptAssoPurpose_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptAssoType_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptDateAttachOn_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptDateAttachOn_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void rptDateLastEditAttach_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }

        private void rptDateLastEditAttach_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            ParseDateEditValue(e);
        }

        private void txtContSearch_KeyDown(object sender, KeyEventArgs e)
        {
            SearchCriteria_KeyDown(sender, e);
        }
        #endregion

        #region Form and search events

        private void frmAdvancedSearch_Load(object sender, EventArgs e)
        {
            // sErr receives the reason when LoadSearchCriteria fails.
            string sErr = string.Empty;
            DataRow[] oDrs = null;
            try
            {
                // The status text and wait cursor are reset after the try whether or not setup
                // failed, because the catch does not rethrow.
                oTools.Msg("Initialising");
                Cursor.Current = Cursors.WaitCursor;
                // dDefaultMaxRecords keeps the value nudMaxRecords has when the form loads.
                dDefaultMaxRecords = nudMaxRecords.Value;
                // Application.LocalUserAppDataPath is a per-user local folder for this
                // application. The starting result layout is saved there as
                // DefaultSearchGridView.XML before the criteria load and before any search.
                sDefaultSearchGridViewXMLPath = Path.Combine(Application.LocalUserAppDataPath, "DefaultSearchGridView.XML");
                gridViewSR.SaveLayoutToXml(sDefaultSearchGridViewXMLPath);

                // LoadSearchCriteria must return 1. Any other result raises sErr, and the rest of
                // the setup below is skipped.
                if (LoadSearchCriteria(ref sErr) != 1)
                    throw new Exception(sErr);

                // A picker shows the select button; a single-selection picker selects one row.
                btnSelect.Visible = iCalledForSerachAndSelect > 0;
                // MultiSelect is on only when bIsSingle is false and bAllowMultiSelection is true.
                // For example, bIsSingle false with bAllowMultiSelection true gives !(false ||
                // false), which is true.
                gridViewSR.OptionsSelection.MultiSelect = !(bIsSingle || !bAllowMultiSelection);
                // The more-results link, the stop button and both progress bars start hidden.
                lnklblMoreDtls.Visible = false;
                tsbtnStopSearch.Visible = false;
                pbWorkInProgress.Visible = false;
                pbWorkinProgress_Asso.Visible = false;
                // The form opens on the document properties group.
                nbrDocumentProperties.ActiveGroup = nbrGDocProperties;
                FillSavedSearches();

                // The document, sheet, client or vendor number the caller gave goes into its
                // criterion; with SDefaultSearch "Y" the search runs at once.
                if (!string.IsNullOrEmpty(sDocumentNumber))
                {
                    // Each prefill writes VALUE only when the matching criteria row exists. Unlike
                    // txtDocNo_KeyUp, it does not set ICHK.
                    oDrs = oDsLocal.Tables[0].Select("FIELD = 'DOC_NO'");
                    if (oDrs.Length > 0) oDrs[0]["VALUE"] = sDocumentNumber;
                }
                if (!string.IsNullOrEmpty(sSheetNumber))
                {
                    oDrs = oDsLocal.Tables[0].Select("FIELD = 'SHEET_NO'");
                    if (oDrs.Length > 0) oDrs[0]["VALUE"] = sSheetNumber;
                }
                if (!string.IsNullOrEmpty(sClientDocNumber))
                {
                    oDrs = oDsLocal.Tables[0].Select("FIELD = 'CLIENT_DOC_NO'");
                    if (oDrs.Length > 0) oDrs[0]["VALUE"] = sClientDocNumber;
                }
                if (!string.IsNullOrEmpty(sVendorDocNumber))
                {
                    oDrs = oDsLocal.Tables[0].Select("FIELD = 'VENDOR_DOC_NO'");
                    if (oDrs.Length > 0) oDrs[0]["VALUE"] = sVendorDocNumber;
                }
                // AcceptChanges commits the prefilled values before any search runs.
                oDsLocal.AcceptChanges();
                // The search runs at once when sDefaultSearch is "Y" or when the caller set
                // iIsCallFromDashboard to 1.
                if (sDefaultSearch == "Y" || iIsCallFromDashboard == 1)
                    SearchResult();
            }
            catch (Exception ex)
            {
                // A failure anywhere in setup is shown with a warning icon and logged under
                // frmAdvancedSearch_Load.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "frmAdvancedSearch_Load", this.Name, " Document"); } catch { }
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        private void frmAdvancedSearch_Activated(object sender, EventArgs e)
        {
            // While this form is active, it is the one registered in oTools.oDocSearch.
            oTools.oDocSearch = this;
        }

        private void frmAdvancedSearch_Deactivate(object sender, EventArgs e)
        {
            oTools.Msg();
        }

        private void frmAdvancedSearch_Resize(object sender, EventArgs e)
        {
            grdSR.Refresh();
        }

        /// <summary>
        /// A search still running is dropped: its results no longer come to this form.
        /// </summary>
        private void frmAdvancedSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only this form's own registration is removed, so a search form that became active in
            // the meantime keeps its entry.
            if (oTools.oDocSearch == this)
                oTools.oDocSearch = null;
            // The counter is advanced on close as well as on stop.
            iDocSearchAsyncCallCount++;
        }

        private void tsbtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors from SearchResult go through HandleError, which shows them, logs them and
                // resets the cursor.
                SearchResult();
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsbtnSearch_Click");
            }
        }

        /// <summary>
        /// Stops waiting for the running search: its results are ignored when they come.
        /// </summary>
        private void tsbtnStopSearch_Click(object sender, EventArgs e)
        {
            iDocSearchAsyncCallCount++;
            // The new count is also copied to oTools.iDocAsyncCallCount.
            oTools.iDocAsyncCallCount = iDocSearchAsyncCallCount;
            // The result counters and the message label are reset, and ManageControls is called
            // with true and BYCATEGORY.
            iSearchCount = 0;
            iSearchCountIncrement = 0;
            lblMessage.Text = string.Empty;
            ManageControls(true, NucleusEnumerators.Document.SearchType.BYCATEGORY);
        }

        private void tsbtnSaveSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid editor is posted first so that a value still being typed is saved with
                // the search.
                gvDocProperty.PostEditor();
                ShowOpenSaveSearch((int)enumSearch.SEARCH_SAVE, (int)Attributes.Document);
                // The saved list is filled again so that the new search appears in it.
                FillSavedSearches();
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsbtnSaveSearch_Click");
            }
        }

        /// <summary>
        /// Opens one of the user's saved searches.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // This opens the same dialog as saving, in SEARCH_OPEN mode for document
                // attributes.
                ShowOpenSaveSearch((int)enumSearch.SEARCH_OPEN, (int)Attributes.Document);
            }
            catch (Exception ex)
            {
                HandleError(ex, "toolStripButton1_Click");
            }
        }

        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            // ClearUI is called with true.
            ClearUI(true);
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            this.oTools.ShowHelp_Event();
        }

        private void tsRecentSearches_Click(object sender, EventArgs e)
        {
            // The list is refilled each time before it drops down.
            FillSavedSearches();
            tsRecentSearches.ShowDropDown();
        }

        private void lnklblMoreDtls_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The flags for a follow-on search are set before ManageSearch is called.
                bIsMoreSearch = true;
                ContrlStatus = true;
                iMoreresults = 1;
                ManageSearch();
            }
            catch (Exception ex)
            {
                HandleError(ex, "lnklblMoreDtls_LinkClicked");
            }
        }

        private void lblSearchCriteria_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each ";" in the summary becomes a line break, so "A;B" shows as two lines.
            if (lblSearchCriteria.Text.Length > 0)
                MessageBox.Show(lblSearchCriteria.Text.Replace(";", Environment.NewLine), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Enter in the document number box searches that number.
        /// </summary>
        private void txtDocNo_KeyUp(object sender, KeyEventArgs e)
        {
            DataRow[] oDrs = null;
            // Only Enter acts. Other keys return at once.
            if (e.KeyCode != Keys.Return) return;
            oDrs = oDsLocal.Tables[0].Select("FIELD = 'DOC_NO'");
            if (oDrs.Length == 0) return;
            // The trimmed box text overwrites the DOC_NO criterion, and ICHK 1 marks it checked
            // before AcceptChanges and the search.
            oDrs[0]["VALUE"] = txtDocNo.Text.Trim();
            oDrs[0]["ICHK"] = 1;
            oDsLocal.AcceptChanges();
            SearchResult();
        }

        private void txtDocNo_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the box selects its text, so the next typed number replaces it.
            txtDocNo.SelectAll();
        }

        private void chkSearch_CheckedChanged(object sender, EventArgs e)
        {
            // isAttachSearch follows the check box.
            isAttachSearch = chkSearch.Checked;
        }

        private void chkPreview_CheckedChanged(object sender, EventArgs e)
        {
            // The preview group opens or closes with the check box, and the details are refreshed
            // either way.
            nbrGDocPreview.Expanded = chkPreview.Checked;
            RefreshDocumentDetails();
        }

        private void nbrDocumentProperties_ActiveGroupChanged(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {
            // bIsAdvanceSearch is true only for the advanced group, and the operator column is
            // visible only then.
            bIsAdvanceSearch = e.Group == nbrAdvanceSearch;
            gcOperator.Visible = bIsAdvanceSearch;
            // panel8 moves into whichever of the two groups becomes active. Switching to any other
            // group leaves it where it was.
            if (e.Group == nbrAdvanceSearch || e.Group == nbrGDocProperties)
                panel8.Parent = e.Group == nbrAdvanceSearch ? nbrAdvanceSearch.ControlContainer : nbrGDocProperties.ControlContainer;
        }

        private void nbrAdvanceSearch_ItemChanged(object sender, EventArgs e)
        {
            // Both item-change handlers recompute the flag from the active group.
            bIsAdvanceSearch = nbrDocumentProperties.ActiveGroup == nbrAdvanceSearch;
        }

        private void nbrGDocProperties_ItemChanged(object sender, EventArgs e)
        {
            bIsAdvanceSearch = nbrDocumentProperties.ActiveGroup == nbrAdvanceSearch;
        }

        private void nbrDocumentProperties_MouseDown(object sender, MouseEventArgs e)
        {
            // A mouse press on the navigation bar calls PostEditor.
            PostEditor();
        }

        private void nbrDocPreview_MouseDown(object sender, MouseEventArgs e)
        {
            // A mouse press on the preview area refreshes the document details.
            RefreshDocumentDetails();
        }

        private void xTabSearchResults_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The select button is disabled on the attachments tab and enabled on every other tab.
            btnSelect.Enabled = e.Page != xTabAttachments;
        }

        private void tsbSrExpColl_Click(object sender, EventArgs e)
        {
            // This toggles the criteria panel between shown and hidden.
            nbrDocumentProperties.Visible = !nbrDocumentProperties.Visible;
        }

        private void tsbAssoUpDown_Click(object sender, EventArgs e)
        {
            // This toggles the attachment search options between shown and hidden.
            grdAttachSearchOptions.Visible = !grdAttachSearchOptions.Visible;
        }

        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Over lblSearchCriteria the tooltip shows the full criteria text. Over other controls
            // e.Info is left as it is.
            if (e.SelectedControl == lblSearchCriteria && lblSearchCriteria.Text.Length > 0)
                e.Info = new DevExpress.Utils.ToolTipControlInfo(lblSearchCriteria, lblSearchCriteria.Text);
        }

        #endregion

        #region Criteria grid events

        /// <summary>
        /// Unchecked rows and rows with a picked (read-only) value take no typing.
        /// </summary>
        private void gvDocProperty_ShowingEditor(object sender, CancelEventArgs e)
        {
            // With no focused data row, nothing is cancelled.
            DataRow oDr = gvDocProperty.GetFocusedDataRow();
            if (oDr == null) return;
            // The operator column can be edited only in advanced search. No other column is
            // blocked here.
            if (gvDocProperty.FocusedColumn == gcOperator && !bIsAdvanceSearch)
                e.Cancel = true;
        }

        private void gvDocProperty_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            PostEditor();
        }

        /// <summary>
        /// A value typed into a criterion checks it; a cleared value keeps the row as it is.
        /// </summary>
        private void gvDocProperty_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow oDr = gvDocProperty.GetDataRow(e.RowHandle);
            if (oDr == null) return;
            // A typed value with non-blank text checks the criterion. "ABC" sets ICHK to 1, while
            // "   " leaves ICHK as it was.
            if (e.Column.FieldName == "VALUE" && e.Value != null && e.Value.ToString().Trim().Length > 0)
                oDr["ICHK"] = 1;
            // Clearing VALUE also clears a picked INTERNAL_VALUE, so no key is left without its
            // name. VALUE "Civil" with INTERNAL_VALUE "4", once cleared, leaves both empty and
            // ICHK unchanged.
            if (e.Column.FieldName == "VALUE" && oDr["INTERNAL_VALUE"].ToString().Length > 0 && (e.Value == null || e.Value.ToString().Length == 0))
                oDr["INTERNAL_VALUE"] = string.Empty;
        }

        private void gvDocProperty_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Editing OPERATOR_ORG resets bWrongOpertor.
            if (e.Column.FieldName == "OPERATOR_ORG")
                bWrongOpertor = false;
        }

        private void rpiDateStart_EditValueChanging(object sender, ChangingEventArgs e)
        {
            DateTime dtTemp;
            // Non-empty text that DateTime.TryParse rejects, such as "abc", cancels the change.
            // Blank text and non-string values pass.
            if (e.NewValue is string && e.NewValue.ToString().Trim().Length > 0 && !DateTime.TryParse(e.NewValue.ToString(), out dtTemp))
                e.Cancel = true;
        }

        private void rpiDocStatusAdv_Validating(object sender, CancelEventArgs e)
        {
            PostEditor();
        }

        private void rpiDateEnd_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key clears a date editor to null.
            if (e.KeyCode == Keys.Delete && sender is DevExpress.XtraEditors.BaseEdit)
                ((DevExpress.XtraEditors.BaseEdit)sender).EditValue = null;
        }

        private void rpiDateEnd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in a date editor runs the search through KeyPress.
            if (e.KeyChar == (char)Keys.Return)
                SearchResult();
        }

        private void RITEDocNum_Enter(object sender, EventArgs e)
        {
            // Entering the editor selects its text when the sender is a TextBoxBase.
            if (sender is TextBoxBase) ((TextBoxBase)sender).SelectAll();
        }

        private void RITECorrespondanceType_Enter(object sender, EventArgs e)
        {
            if (sender is TextBoxBase) ((TextBoxBase)sender).SelectAll();
        }

        private void ribtnLov_Click(object sender, EventArgs e)
        {
            // Clicking the LOV editor calls PostEditor.
            PostEditor();
        }

        private void ParseDateEditValue(ConvertEditValueEventArgs e)
        {
            DateTime dtValue;
            // Null and DBNull values are left as they are.
            if (e.Value == null || e.Value == DBNull.Value) return;
            // A value that is already a DateTime is left as it is.
            if (e.Value is DateTime) return;
            // Blank text becomes null. Parseable text becomes a DateTime. Any other text is left
            // as typed.
            if (e.Value.ToString().Trim().Length == 0)
                e.Value = null;
            else if (DateTime.TryParse(e.Value.ToString(), out dtValue))
                e.Value = dtValue;
        }

        private void ParseListEditValue(ConvertEditValueEventArgs e)
        {
            // A null or DBNull list value becomes an empty string. Other values pass unchanged.
            if (e.Value == null || e.Value == DBNull.Value)
                e.Value = string.Empty;
        }

        #endregion

        #region Criteria pickers

        /// <summary>
        /// The criteria row of a picker button: the row handle in the button's Tag, else the
        /// focused row.
        /// </summary>
        private DataRow GetButtonRow(ButtonPressedEventArgs e)
        {
            // The grid editor is posted first so that the row read next holds what was typed.
            gvDocProperty.PostEditor();
            // The Tag holds a row handle as text. Non-numeric text makes int.Parse throw, and the
            // calling picker's catch reports it.
            if (e.Button.Tag != null && e.Button.Tag.ToString().Trim().Length > 0)
                return gvDocProperty.GetDataRow(int.Parse(e.Button.Tag.ToString()));
            return gvDocProperty.GetFocusedDataRow();
        }

        /// <summary>
        /// Button 0 writes the picked rows into the criterion (names joined by commas in VALUE,
        /// keys joined by #ENT# in INTERNAL_VALUE); button 1 clears it.
        /// </summary>
        private void SetPickedValues(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit, DataTable oDtPicked, string sNameCol, string sValueCol)
        {
            string sName = string.Empty;
            string sValue = string.Empty;
            DataRow oDataRow = GetButtonRow(e);
            // With no row, there is nothing to write or clear.
            if (oDataRow == null) return;
            // Button 1 clears the criterion through ClearRowValues and ignores oDtPicked.
            if (e.Button.Index == 1)
            {
                ClearRowValues(ref oDataRow, ref riEdit);
                return;
            }
            // A cancelled picker (null) or an empty pick leaves the row unchanged.
            if (oDtPicked == null || oDtPicked.Rows.Count == 0) return;
            foreach (DataRow oDr in oDtPicked.Rows)
            {
                // Names are joined by commas and keys by "#ENT#" in the same row order. Rows
                // (North, 3) and (South, 7) give VALUE "North,South" and INTERNAL_VALUE "3#ENT#7".
                sName += (sName.Length > 0 ? "," : "") + oDr[sNameCol].ToString().Trim();
                sValue += (sValue.Length > 0 ? "#ENT#" : "") + oDr[sValueCol].ToString().Trim();
            }
            oDataRow["VALUE"] = sName;
            oDataRow["INTERNAL_VALUE"] = sValue;
            // Any pick checks the criterion.
            oDataRow["ICHK"] = 1;
            // SetSearchOperator receives the number of picked rows, so a single pick and a
            // multiple pick can get different operators.
            SetSearchOperator(oDtPicked.Rows.Count, ref oDataRow);
            // An open editor is given the joined names so that it matches VALUE.
            if (gvDocProperty.ActiveEditor != null)
                gvDocProperty.ActiveEditor.Text = sName;
            // The editor becomes read-only after a non-empty pick. riEdit is a repository item, so
            // this applies to every cell that uses it.
            riEdit.ReadOnly = sName.Length > 0;
            // RefreshData makes the grid show the new VALUE.
            GCDocProperty.MainView.RefreshData();
        }

        private void PickUsers(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            try
            {
                // The && short-circuits, so button 1 skips the dialog. Only a dialog on button 0
                // that returns something other than 1 raises sErr.
                if (e.Button.Index == 0 && new CommomSearch(ref oTools).Get_SelectUsers(ref oDs, ref sErr, false, null) != 1)
                    throw new Exception(sErr);
                // With button 1, oDs stays null and SetPickedValues clears the row. With button 0,
                // the first table is passed on.
                SetPickedValues(e, riEdit, oDs == null || oDs.Tables.Count == 0 ? null : oDs.Tables[0], "LOGIN_NAME", "LOGIN_NAME");
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickUsers");
            }
        }

        private void PickOrders(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            try
            {
                if (e.Button.Index == 0 && new CommomSearch(ref oTools).Get_Order(ref oDs, true, ref sErr) != 1)
                    throw new Exception(sErr);
                // Orders are shown by ORDER_NO and stored by ORDER_ID.
                SetPickedValues(e, riEdit, oDs == null || oDs.Tables.Count == 0 ? null : oDs.Tables[0], "ORDER_NO", "ORDER_ID");
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickOrders");
            }
        }

        private void PickGenealogy(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataTable oDt = null;
            int iGenoKey = 0;
            string sErr = string.Empty;
            try
            {
                // Get_Genealogy is asked for document genealogy. It returns the picked nodes in
                // oDt and one key in iGenoKey.
                if (e.Button.Index == 0 && new CommomSearch(ref oTools).Get_Genealogy(Enumerators.Objects.Document, ref iGenoKey, ref oDt, ref sErr, true) != 1)
                    throw new Exception(sErr);
                SetPickedValues(e, riEdit, oDt, "GENEALOGY_STRING", "GENO_KEY");
                // iGeno is updated only when exactly one node is picked. Several nodes, a cancel
                // or a clear leave it as it was.
                if (oDt != null && oDt.Rows.Count == 1) iGeno = iGenoKey;
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickGenealogy");
            }
        }

        private void PickInternalStatus(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit, string sNameCol)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            try
            {
                if (e.Button.Index == 0 && new CommomSearch(ref oTools).Get_InternalStatus(ref oDs, ref sErr, -1) != 1)
                    throw new Exception(sErr);
                // sNameCol chooses whether the code or the description is shown. INTR_STAT_CODE is
                // always what gets stored.
                SetPickedValues(e, riEdit, oDs == null || oDs.Tables.Count == 0 ? null : oDs.Tables[0], sNameCol, "INTR_STAT_CODE");
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickInternalStatus");
            }
        }

        private void PickApprovalRequest(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            try
            {
                if (e.Button.Index == 0 && new CommomSearch(ref oTools).Get_ApprovalRequest(ref oDs, ref sErr) != 1)
                    throw new Exception(sErr);
                // Approval requests are shown by description and stored by code.
                SetPickedValues(e, riEdit, oDs == null || oDs.Tables.Count == 0 ? null : oDs.Tables[0], "APR_REQ_DESC", "APR_REQ_CODE");
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickApprovalRequest");
            }
        }

        private void PickPersonalFolder(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataTable oDt = null;
            try
            {
                // GetTable receives the login name as the value for @p0, so only the user's own
                // folders are listed, ordered by name.
                if (e.Button.Index == 0)
                    oDt = PickRows(GetTable("SELECT FOLDER_ID, FOLDER_NAME FROM PERSONAL_FOLDER WHERE CREATED_USER_ID = dbo.fnGETUSERID(@p0) ORDER BY FOLDER_NAME", oTools.LoginName), "FOLDER_NAME");
                SetPickedValues(e, riEdit, oDt, "FOLDER_NAME", "FOLDER_ID");
                // The picked IDs are joined by commas, so folders 5 and 8 give "5,8". A clear or a
                // cancel sets sPersonalFolderId to empty.
                sPersonalFolderId = oDt == null ? string.Empty : string.Join(",", Array.ConvertAll(oDt.Select(), r => r["FOLDER_ID"].ToString()));
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickPersonalFolder");
            }
        }

        /// <summary>
        /// The document origin through the shell's origin picker.
        /// </summary>
        private void PickOrigin(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataTable oDt = new DataTable();
            string sOriginName = string.Empty;
            string sOriginCode = string.Empty;
            try
            {
                // A two-column table lets SetPickedValues read NAME and CODE as it does for any
                // other pick.
                oDt.Columns.Add("NAME");
                oDt.Columns.Add("CODE");
                // With no oIShowObj the table stays empty, and button 0 changes nothing.
                if (e.Button.Index == 0 && oTools.oIShowObj != null)
                {
                    // SelectOriginName is called with 0 and fills the name and code by reference.
                    oTools.oIShowObj.SelectOriginName(0, ref sOriginName, ref sOriginCode);
                    // An empty name means nothing was chosen, so no row is added.
                    if (sOriginName.Length > 0) oDt.Rows.Add(sOriginName, sOriginCode);
                }
                SetPickedValues(e, riEdit, oDt, "NAME", "CODE");
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickOrigin");
            }
        }

        /// <summary>
        /// The list of values of the focused custom property.
        /// </summary>
        private void PickLov(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit)
        {
            DataTable oDt = null;
            DataRow oDataRow = null;
            try
            {
                // The row is read first because its CHAR_ID is needed for the query.
                oDataRow = GetButtonRow(e);
                if (oDataRow == null) return;
                if (e.Button.Index == 0)
                {
                    // CHAR_ID is converted with oTools.ConvertToInt and passed as @p0. LOV_VALUE
                    // is both shown and stored.
                    oDt = PickRows(GetTable("SELECT LOV_VALUE, LOV_DISPLAY FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = @p0 ORDER BY LOV_VALUE", oTools.ConvertToInt(oDataRow["CHAR_ID"].ToString())), "LOV_VALUE");
                    // MULTY_VALUE is set to 1 when more than one value is picked. A single pick
                    // does not reset it.
                    if (oDt != null && oDt.Rows.Count > 1) oDataRow["MULTY_VALUE"] = 1;
                }
                SetPickedValues(e, riEdit, oDt, "LOV_VALUE", "LOV_VALUE");
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickLov");
            }
        }

        private void PickFromQuery(ButtonPressedEventArgs e, RepositoryItemButtonEdit riEdit, string sSql, string sNameCol, string sValueCol)
        {
            DataTable oDt = null;
            try
            {
                if (e.Button.Index == 0)
                    oDt = PickRows(GetTable(sSql), sNameCol);
                SetPickedValues(e, riEdit, oDt, sNameCol, sValueCol);
            }
            catch (Exception ex)
            {
                HandleError(ex, "PickFromQuery");
            }
        }

        /// <summary>
        /// A plain list to choose rows from; null when the user cancels.
        /// </summary>
        private DataTable PickRows(DataTable oDtList, string sDisplayCol)
        {
            // Clone copies the columns but no rows, so picked rows can be imported into the same
            // schema.
            DataTable oDtPicked = oDtList.Clone();
            // The using block disposes the dialog and its controls once it closes.
            using (Form oFrm = new Form())
            {
                ListBox lstItems = new ListBox();
                Button btnOK = new Button();
                lstItems.Dock = DockStyle.Fill;
                // MultiExtended lets the user pick several items with Shift and Ctrl.
                lstItems.SelectionMode = SelectionMode.MultiExtended;
                // Items are added in row order, so an item's index equals its row index in
                // oDtList.
                foreach (DataRow oDr in oDtList.Rows)
                    lstItems.Items.Add(oDr[sDisplayCol].ToString());
                btnOK.Text = "OK";
                btnOK.Dock = DockStyle.Bottom;
                // The OK button closes the dialog with DialogResult.OK.
                btnOK.DialogResult = DialogResult.OK;
                oFrm.Text = oTools.ApplicationName;
                oFrm.StartPosition = FormStartPosition.CenterParent;
                oFrm.Controls.Add(lstItems);
                oFrm.Controls.Add(btnOK);
                oFrm.AcceptButton = btnOK;
                // Closing the dialog any other way returns null. OK with nothing selected returns
                // an empty table, which SetPickedValues treats the same as a cancel.
                if (oFrm.ShowDialog(this) != DialogResult.OK) return null;
                // Each selected index is also the row index in oDtList, because items were added
                // in row order.
                foreach (int iIndex in lstItems.SelectedIndices)
                    oDtPicked.ImportRow(oDtList.Rows[iIndex]);
            }
            return oDtPicked;
        }

        #endregion

        #region Result grid events

        /// <summary>
        /// The focused result's IDOC_ID and INT_REV_NO; false (with the message) when no row is
        /// selected.
        /// </summary>
        private bool GetFocusedDocument(ref int riDocId, ref int riRevNo)
        {
            DataRow oDr = null;
            // Only a data row counts. An empty grid or a focused group row leaves oDr null.
            if (gridViewSR.RowCount > 0 && gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle))
                oDr = gridViewSR.GetFocusedDataRow();
            if (oDr == null)
            {
                // M_2580 is passed to oTools.GetMessage with 713021 and true, and the result is
                // shown as a warning.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2580"), 713021, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // IDOC_ID is converted with oTools.ConvertToInt.
            riDocId = oTools.ConvertToInt(oDr["IDOC_ID"].ToString());
            // When the result has no INT_REV_NO column, the revision is -1.
            riRevNo = oDr.Table.Columns.Contains("INT_REV_NO") ? oTools.ConvertToInt(oDr["INT_REV_NO"].ToString()) : -1;
            return true;
        }

        /// <summary>
        /// The selected result rows (the focused one when none is selected).
        /// </summary>
        private DataSet GetSelectedDocuments()
        {
            DataSet oDs = new DataSet();
            // GetGridsSelectedObjectsAndGroupedObjects fills oDs from gridViewSR, keyed on
            // IDOC_ID.
            new Utilities.DocumentTools(ref oTools).GetGridsSelectedObjectsAndGroupedObjects(gridViewSR, "IDOC_ID", ref oDs);
            // No table, or a table with no rows, shows M_2580 and returns null. Every caller
            // checks for null.
            if (oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2580"), 713021, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return oDs;
        }

        private void ShowResult(int iResult, string sErr)
        {
            // Only a negative result with text is shown. Zero, a positive result, or a negative
            // result with empty text stays silent.
            if (iResult < 0 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void HandleError(Exception ex, string sProcedure)
        {
            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            try
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, sProcedure, this.Name, " Document");
            }
            catch { }
            // Besides showing and logging the error, HandleError clears the status text and
            // restores the default cursor, so a failure during a long step does not leave the wait
            // cursor on.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        private void gridViewSR_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Moving the focus in the results refreshes the document details.
            RefreshDocumentDetails();
        }

        private void gridViewSR_ShowCustomizationForm(object sender, EventArgs e)
        {
            // Opening the column customization form checks tsChooseColumns.
            tsChooseColumns.Checked = true;
        }

        private void grdSR_Click(object sender, EventArgs e)
        {
            RefreshDocumentDetails();
        }

        /// <summary>
        /// A picker takes the double-clicked document; otherwise its details open.
        /// </summary>
        private void grdSR_DoubleClick(object sender, EventArgs e)
        {
            // In picker mode (iCalledForSerachAndSelect above 0), a double-click selects the
            // documents instead of opening details.
            if (iCalledForSerachAndSelect > 0)
                SelectDocuments();
            else
                tsmShowDetails_Click(sender, e);
        }

        private void grdAttachement_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on an attachment views it.
            tsmViewAsso_Click(sender, e);
        }

        /// <summary>
        /// The result menu only opens over a document.
        /// </summary>
        private void cmnuSearch_Opening(object sender, CancelEventArgs e)
        {
            // The menu is cancelled for an empty grid or a focused group row.
            e.Cancel = gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle);
        }

        private void cmnuAttachSearch_Opening(object sender, CancelEventArgs e)
        {
            // The attachment menu opens only when GetFocusedAssoRow returns a row.
            e.Cancel = GetFocusedAssoRow() == null;
        }

        private void cmnuSearch_Click(object sender, EventArgs e)
        {
            // A click on the result menu calls PostEditor.
            PostEditor();
        }

        #endregion

        #region Views

        private void RunView(string sView)
        {
            string sErr = string.Empty;
            try
            {
                // A negative result with text is raised and reported under the view name. A
                // negative result with empty text is ignored.
                if (ExecuteFunction(sView, ref sErr) < 0 && sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, sView);
            }
        }

        private void tsNormalSearch_Click(object sender, EventArgs e)
        {
            // MiCorrentView is set to Normal before the default view runs. tsNormalSearch and
            // tsDefaultView do the same thing.
            MiCorrentView = SearchView.Normal;
            RunView("DefaultView");
        }

        private void tsDefaultView_Click(object sender, EventArgs e)
        {
            MiCorrentView = SearchView.Normal;
            RunView("DefaultView");
        }

        private void tsAdvancedView_Click(object sender, EventArgs e)
        {
            // The advanced and resource views leave MiCorrentView unchanged.
            RunView("AdvancedView");
        }

        private void tsResourceView_Click(object sender, EventArgs e)
        {
            RunView("ResourceView");
        }

        private void tsCustomViews_Click(object sender, EventArgs e)
        {
            // This only flips chkShowCustomView.
            chkShowCustomView.Checked = !chkShowCustomView.Checked;
        }

        private void tsChooseColumns_Click(object sender, EventArgs e)
        {
            // Column choice for the result grid goes through the shared list picker.
            ChooseColumns(gridViewSR);
        }

        private void tsAssoDefaultView_Click(object sender, EventArgs e)
        {
            // This hides the group panel and removes all grouping from the attachment results.
            gridAssoResultView.OptionsView.ShowGroupPanel = false;
            gridAssoResultView.GroupCount = 0;
        }

        private void tsAssoChooseColumns_Click(object sender, EventArgs e)
        {
            ChooseColumns(gridAssoResultView);
        }

        /// <summary>
        /// The columns with a caption to choose from; the chosen ones are shown, the others hidden.
        /// </summary>
        private void ChooseColumns(GridView oView)
        {
            DataTable oDt = new DataTable();
            DataTable oDtPicked = null;
            oDt.Columns.Add("FIELD_NAME");
            oDt.Columns.Add("CAPTION");
            // Only columns with a non-blank caption are offered. Columns without a caption are
            // never shown or hidden here.
            foreach (GridColumn oCol in oView.Columns)
                if (oCol.Caption.Trim().Length > 0) oDt.Rows.Add(oCol.FieldName, oCol.Caption);
            oDtPicked = PickRows(oDt, "CAPTION");
            // A cancel or an empty pick changes nothing, so the picker never hides every offered
            // column.
            if (oDtPicked == null || oDtPicked.Rows.Count == 0) return;
            foreach (GridColumn oCol in oView.Columns)
                if (oCol.Caption.Trim().Length > 0) oCol.Visible = oDtPicked.Select("FIELD_NAME = '" + oTools.CompileSQL(oCol.FieldName) + "'").Length > 0;
        }

        /// <summary>
        /// Saves the layout of the result grid as the user's view (frmSearchView).
        /// </summary>
        private void tsmConfigure_Click(object sender, EventArgs e)
        {
            try
            {
                // frmSearchView is opened modally over this form.
                frmSearchView oFrm = new frmSearchView(ref oTools);
                oFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmConfigure_Click");
            }
        }

        #endregion

        #region Result operations

        private void tsmView_Click(object sender, EventArgs e)
        {
            // This view action and the next four each call one form method with no arguments.
            ViewDocument();
        }

        private void tsmViewSpecter_Click(object sender, EventArgs e)
        {
            ViewSpecter();
        }

        private void tsmCopy_Click(object sender, EventArgs e)
        {
            BulkCopy();
        }

        private void tsmBulkPrint_Click(object sender, EventArgs e)
        {
            BulkPrint();
        }

        private void tsmPrintRequest_Click(object sender, EventArgs e)
        {
            // With more than one row selected, the bulk print request runs. Otherwise the single
            // request runs.
            if (gridViewSR.SelectedRowsCount > 1)
                PrintRequestBulk();
            else
                PrintRequest();
        }

        private void tsmCreatePDFrequest_Click(object sender, EventArgs e)
        {
            // The menu item and the helper share one body, so both take the same
            // client-then-server route.
            tsmCreatePDFrequest_Click1(sender, e);
        }

        private void tsmShowDetails_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                // Without a focused document, GetFocusedDocument has already shown M_2580, so the
                // handler just returns.
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // The result of DocumentTools.Show goes through ShowResult, so only a negative
                // result with text is shown.
                ShowResult(new DocumentTools(ref oTools).Show(iDocId, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmShowDetails_Click");
            }
        }

        private void tsmUpdateDocProp_Click(object sender, EventArgs e)
        {
            // SearchResult runs after tsmShowDetails_Click returns, so the results are read again.
            tsmShowDetails_Click(sender, e);
            SearchResult();
        }

        private void tsmViewComments_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // Comments are opened for the focused document and its revision.
                ShowResult(new DocumentTools(ref oTools).ViewComments(iDocId, iRevNo, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmViewComments_Click");
            }
        }

        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // DocumentOpenWith receives -1 as its third argument.
                ShowResult(new DocumentTools(ref oTools).DocumentOpenWith(iDocId, iRevNo, -1, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmOpenWith_Click");
            }
        }

        private void tsmCheckOut_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // Checkout fills oDs by reference, and this handler does not read it afterwards.
                ShowResult(new DocumentTools(ref oTools).Checkout(iDocId, ref oDs, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmCheckOut_Click");
            }
        }

        private void tsmCheckIn_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // CheckIn works on every selected document, with true passed as its last argument.
                ShowResult(new DocumentTools(ref oTools).CheckIn(ref oDs, ref sErr, true), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmCheckIn_Click");
            }
        }

        /// <summary>
        /// Opens the working copy of a document the user has checked out.
        /// </summary>
        private void tsmOpenCheckoutFile_Click(object sender, EventArgs e)
        {
            DataRow oDr = null;
            try
            {
                // An empty grid or a focused group row ends the handler without a message.
                if (gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle)) return;
                oDr = gridViewSR.GetFocusedDataRow();
                // Nothing opens unless the result has a COUT_PATH column and that file exists on
                // disk.
                if (!oDr.Table.Columns.Contains("COUT_PATH") || !File.Exists(oDr["COUT_PATH"].ToString()))
                    return;
                // Process.Start opens the file with the program the system associates with it.
                System.Diagnostics.Process.Start(oDr["COUT_PATH"].ToString());
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmOpenCheckoutFile_Click");
            }
        }

        private void tsmReplace_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                ShowResult(new DocumentTools(ref oTools).Replace_Doc(iDocId, ref oDs, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmReplace_Click");
            }
        }

        /// <summary>
        /// Removes the focused document and takes it out of the results.
        /// </summary>
        private void tsmRemove_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // Remove receives the document, its revision and two true flags. A negative result
                // shows sErr and keeps the grid row.
                if (new DocumentTools(ref oTools).Remove(iDocId, iRevNo, true, true, ref sErr) < 0)
                {
                    ShowResult(-1, sErr);
                    return;
                }
                // The row leaves the grid only after Remove has succeeded.
                gridViewSR.DeleteRow(gridViewSR.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmRemove_Click");
            }
        }

        private void tsmSendMail_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // SendMail is called for the focused document with 0 and true as given.
                ShowResult(new Utilities.DocumentTools(ref oTools).SendMail(iDocId, 0, true, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmSendMail_Click");
            }
        }

        private void tsmSendACopy_Click(object sender, EventArgs e)
        {
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                // Without a selection or without oIShowObj, nothing is sent and no message is
                // shown.
                if (oDs == null || oTools.oIShowObj == null) return;
                oTools.oIShowObj.SendDocsByMail(oDs, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmSendACopy_Click");
            }
        }

        private void tsmShowWorkflow_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // The workflow can be shown for one document only. Several selected documents show
                // M_2644.
                if (oDs.Tables[0].Rows.Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The workflow opens on its Routing tab.
                new Workflow.CommonSearch(ref oTools).ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Routing, oDs, ref sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmShowWorkflow_Click");
            }
        }

        private void tsmAssignWorkflow_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            DataTable oDt = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // The first table of the selection is passed by reference to AssignWorkflow.
                oDt = oDs.Tables[0];
                ShowResult(new DocumentTools(ref oTools).AssignWorkflow(ref oDt, false, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmAssignWorkflow_Click");
            }
        }

        private void tsmRoute_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // SentToNextStage receives the document ID and 1.
                ShowResult(new DocumentTools(ref oTools).SentToNextStage(iDocId, 1, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmRoute_Click");
            }
        }

        private void tsmReAssign_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            string sErr = string.Empty;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                // Reassignment works on the focused document only.
                ShowResult(new DocumentTools(ref oTools).ReassignDocument(iDocId, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmReAssign_Click");
            }
        }

        /// <summary>
        /// Closes the running route of the selected documents.
        /// </summary>
        private void tsmFlushWorkflow_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // CloseRoute receives the whole selection table at once.
                ShowResult(new Workflow.cWorkFlow(ref oTools).CloseRoute(oDs.Tables[0], ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmFlushWorkflow_Click");
            }
        }

        private void tsmReleaseDocs_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // The selected IDs are joined by commas, so documents 12, 15 and 40 become
                // "12,15,40".
                ShowResult(new DocumentTools(ref oTools).ReleaseDocuments(string.Join(",", Array.ConvertAll(oDs.Tables[0].Select(), r => r["IDOC_ID"].ToString())), ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmReleaseDocs_Click");
            }
        }

        private void tsmClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tsmOpenForCommenting_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            // This handler and tsmCopyConsolidatedFile_Click call their helper without a try block
            // of their own.
            if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
            OpenDocumentForCommenting(iDocId);
        }

        private void tsmCancelCommentingReview_Click(object sender, EventArgs e)
        {
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // The IDs are converted with oTools.ConvertToInt into a List<int> for the cancel
                // call.
                new DocumentTools(ref oTools).CancelCommentingOrReview(new System.Collections.Generic.List<int>(Array.ConvertAll(oDs.Tables[0].Select(), r => oTools.ConvertToInt(r["IDOC_ID"].ToString()))));
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmCancelCommentingReview_Click");
            }
        }

        private void tsmCopyConsolidatedFile_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
            ConsolidateComment(iDocId, iRevNo);
        }

        /// <summary>
        /// Shared by the five attach menu items, which differ only in the association type they
        /// pass.
        /// </summary>
        private void AttachToFocused(int iAssociationType)
        {
            int iDocId = 0, iRevNo = 0;
            if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
            AddComment(iAssociationType, iDocId);
        }

        private void tsmComments_Click(object sender, EventArgs e)
        {
            AttachToFocused((int)NucleusEnumerators.AssociationType.COMMENT);
        }

        private void tsmAttachComments_Click(object sender, EventArgs e)
        {
            AttachToFocused((int)NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT);
        }

        private void tsmIAttachments_Click(object sender, EventArgs e)
        {
            AttachToFocused((int)NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT);
        }

        private void tsmMarkups_Click(object sender, EventArgs e)
        {
            AttachToFocused((int)NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP);
        }

        private void tsmsquadCheckComments_Click(object sender, EventArgs e)
        {
            AttachToFocused((int)NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK);
        }

        /// <summary>
        /// One document opens its spector page; several go to the bulk spector screen.
        /// </summary>
        private void tsmSpectorFile_Click(object sender, EventArgs e)
        {
            // The spector and client comment bulk items differ only in the form name passed to
            // BulkAttach.
            BulkAttach((int)Shared.Document.Attachment.FormName.SpectorFile);
        }

        private void tsmBulkAttachCComment_Click(object sender, EventArgs e)
        {
            BulkAttach((int)Shared.Document.Attachment.FormName.Comments);
        }

        private void BulkAttach(int iFormName)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // Several documents go to frmBulkAttachSpector. A single document opens its
                // details on the given form.
                if (oDs.Tables[0].Rows.Count > 1)
                {
                    if (oDs.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                        oDs.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOC_DESC";
                    // false and 1 are passed as given, together with oTools, iFormName and the
                    // selected rows.
                    frmBulkAttachSpector oBulkAttachSpector = new frmBulkAttachSpector(false, ref oTools, 1, iFormName, oDs.Tables[0]);
                    oBulkAttachSpector.ShowDialog(this);
                }
                else
                    ShowResult(new DocumentTools(ref oTools).Show(oTools.ConvertToInt(oDs.Tables[0].Rows[0]["IDOC_ID"].ToString()), iFormName, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "BulkAttach");
            }
        }

        private void ReferSelected(DocumentTools.ReferenceAddType eType)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // OBJECT_ID is an expression column that mirrors IDOC_ID, so a row with IDOC_ID 42
                // reads OBJECT_ID 42.
                if (!oDs.Tables[0].Columns.Contains("OBJECT_ID"))
                    oDs.Tables[0].Columns.Add("OBJECT_ID", typeof(int), "IDOC_ID");
                // Only -1 with text is raised. Other results are not reported.
                if (new DocumentTools(ref oTools).AddOrReferDocuments(ref oDs, eType, ref sErr) == -1 && sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "ReferSelected");
            }
        }

        private void tsmAddSingleRefDoc_Click(object sender, EventArgs e)
        {
            // The three reference items differ only in the ReferenceAddType passed to
            // ReferSelected.
            ReferSelected(DocumentTools.ReferenceAddType.New);
        }

        private void tsmAddMultipleRefDoc_Click(object sender, EventArgs e)
        {
            ReferSelected(DocumentTools.ReferenceAddType.NewMultiple);
        }

        private void tsmiExstngRef_Click(object sender, EventArgs e)
        {
            ReferSelected(DocumentTools.ReferenceAddType.Existing);
        }

        private void tsmCreateDocumentLink_Click(object sender, EventArgs e)
        {
            int iDocId = 0, iRevNo = 0;
            try
            {
                if (!GetFocusedDocument(ref iDocId, ref iRevNo)) return;
                frmCreateLinks oFrm = new frmCreateLinks(ref oTools);
                // The document and revision are set on the dialog before it opens.
                oFrm.iDocID = iDocId;
                oFrm.iRevNo = iRevNo;
                oFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmCreateDocumentLink_Click");
            }
        }

        /// <summary>
        /// Asks the vault to replicate the focused document's file.
        /// </summary>
        private void tsmReplicationRequest_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataRow oDr = null;
            try
            {
                // An empty grid or a focused group row ends the handler without a message.
                if (gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle)) return;
                oDr = gridViewSR.GetFocusedDataRow();
                // IDOC_ID and FILE_ID of the focused row are sent with the other arguments as
                // given, and the outcome goes through ShowResult.
                ShowResult(new FileManager.FileManager(ref oTools).CheckAndRaiseReplicationRequest(oTools.ConvertToInt(oDr["IDOC_ID"].ToString()), oTools.ConvertToInt(oDr["FILE_ID"].ToString()), true, false, string.Empty, -1, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmReplicationRequest_Click");
            }
        }

        private void tsmScanRequest_Click(object sender, EventArgs e)
        {
            DataSet oDs = null;
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // The confirmation dialog receives the selected rows.
                frmScanRequestConfirmation oFrm = new frmScanRequestConfirmation(oDs);
                oFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmScanRequest_Click");
            }
        }

        private void mnuCreateTransmittal_Click(object sender, EventArgs e)
        {
            // Creating a transmittal from this menu runs the General transmittal handler.
            tsmGeneralTrans_Click(sender, e);
        }

        private void personalFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (gridViewSR.RowCount == 0) return;
                // SendToPersonalFolder works on the grid directly with the key column IDOC_ID.
                // False with text is raised; false without text stays silent.
                if (!new Utilities.DocumentTools(ref oTools).SendToPersonalFolder(gridViewSR, 0, "IDOC_ID", ref sErr) && sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "personalFolderToolStripMenuItem_Click");
            }
        }

        /// <summary>
        /// A desktop shortcut that opens the focused document's file.
        /// </summary>
        private void desktopCreateShortcutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataRow oDr = null;
            string sPath = string.Empty;
            try
            {
                if (gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle)) return;
                oDr = gridViewSR.GetFocusedDataRow();
                // The shortcut is named after DOC_NO on the desktop, so DOC_NO "A-100" gives
                // "A-100.url". An existing file of that name is overwritten.
                sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), oDr["DOC_NO"].ToString() + ".url");
                // The file has two lines: "[InternetShortcut]" and "URL=document:" followed by
                // IDOC_ID, for example "URL=document:42".
                File.WriteAllText(sPath, "[InternetShortcut]" + Environment.NewLine + "URL=document:" + oDr["IDOC_ID"].ToString() + Environment.NewLine);
            }
            catch (Exception ex)
            {
                HandleError(ex, "desktopCreateShortcutToolStripMenuItem_Click");
            }
        }

        private void CopyOutAssociated(int iAttachmentType)
        {
            string sErr = string.Empty;
            string sLocation = string.Empty;
            DataSet oDs = null;
            DataSet oDsAsso = new DataSet();
            DataSet oDsCopy = new DataSet();
            // One DocumentTools instance serves both the association lookup and the copy.
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // GetAssoDocId reads each document's revision and version under the association's names.
                if (!oDs.Tables[0].Columns.Contains("LINK_OBJECT_INT_REV_NO")) oDs.Tables[0].Columns.Add("LINK_OBJECT_INT_REV_NO", typeof(string), "INT_REV_NO");
                // VERSION_NO is exposed as LINK_OBJECT_VER_NO the same way. Each column is added
                // only when it is missing.
                if (!oDs.Tables[0].Columns.Contains("LINK_OBJECT_VER_NO")) oDs.Tables[0].Columns.Add("LINK_OBJECT_VER_NO", typeof(string), "VERSION_NO");
                // GetAssoDocId fills oDsAsso with the associations of type iAttachmentType for the
                // selected documents.
                oDocTools.GetAssoDocId(oDs, ref oDsAsso, iAttachmentType);
                // When there are no associated files, nothing is copied and no message is shown.
                if (oDsAsso == null || oDsAsso.Tables.Count == 0 || oDsAsso.Tables[0].Rows.Count == 0) return;
                // Copy_Bulk writes the location and copy details into sLocation and oDsCopy. Only
                // its result and sErr are used here.
                ShowResult(oDocTools.Copy_Bulk(oDsAsso, ref sLocation, ref oDsCopy, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "CopyOutAssociated");
            }
        }

        private void tsmiCopyOutSpecters_Click(object sender, EventArgs e)
        {
            // Each copy-out item passes its own association type to CopyOutAssociated.
            CopyOutAssociated((int)NucleusEnumerators.AssociationType.WEI_ASSO_SPECTOR);
        }

        private void tsmiCopyOutRelatedFiles_Click(object sender, EventArgs e)
        {
            CopyOutAssociated((int)NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT);
        }

        private void tsmiCopyOutComments_Click(object sender, EventArgs e)
        {
            CopyOutAssociated((int)NucleusEnumerators.AssociationType.WEI_ASSO_COMMENTS);
        }

        private void tsmiCopyOutClientComments_Click(object sender, EventArgs e)
        {
            CopyOutAssociated((int)NucleusEnumerators.AssociationType.WEI_ASSO_CLIENT_COMMENT);
        }

        private void tsmiCopyOutSquadCheckComments_Click(object sender, EventArgs e)
        {
            CopyOutAssociated((int)NucleusEnumerators.AssociationType.WEI_ASSO_SQUADCHECK);
        }

        private void tsmiCopyOutReferenceDocuments_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string sLocation = string.Empty;
            DataSet oDs = null;
            DataSet oDsCopy = new DataSet();
            try
            {
                oDs = GetSelectedDocuments();
                if (oDs == null) return;
                // Reference documents use their own bulk copy call instead of CopyOutAssociated.
                ShowResult(new DocumentTools(ref oTools).CopyRefDocument_Bulk(oDs, ref sLocation, ref oDsCopy, ref sErr), sErr);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmiCopyOutReferenceDocuments_Click");
            }
        }

        #endregion

        #region Correspondence replies

        private void tsmCorresReplay_Click(object sender, EventArgs e)
        {
            // The reply item and the new reply item run the same code.
            tsmNewCorresReplay_Click(sender, e);
        }

        /// <summary>
        /// A new correspondence in reply to the focused one.
        /// </summary>
        private void tsmNewCorresReplay_Click(object sender, EventArgs e)
        {
            int iParentCorMailId = 0;
            string sErr = string.Empty;
            DataRow oDr = null;
            try
            {
                // The handler needs a focused data row and the shell object. Without them it
                // returns with no message.
                if (gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle) || oTools.oIShowObj == null) return;
                oDr = gridViewSR.GetFocusedDataRow();
                // AddasReply looks up the focused DOC_NO and fills iParentCorMailId. A negative
                // result is raised.
                if (new DocumentTools(ref oTools).AddasReply(oDr["DOC_NO"].ToString(), ref iParentCorMailId, ref sErr) < 0)
                    throw new Exception(sErr);
                // The new correspondence receives -1, the focused GENO_KEY and ORDER_ID, ORDER_NO
                // when that column exists, and the remaining arguments as given.
                oTools.oIShowObj.ShowNewCorrespondence(-1, oTools.ConvertToInt(oDr["GENO_KEY"].ToString()), 0, true,
                    oTools.ConvertToInt(oDr["ORDER_ID"].ToString()), oDr.Table.Columns.Contains("ORDER_NO") ? oDr["ORDER_NO"].ToString() : string.Empty, true, 0, null);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmNewCorresReplay_Click");
            }
        }

        /// <summary>
        /// Links correspondences the user picks as replies to the focused one.
        /// </summary>
        private void tsmExistingCorresReply_Click(object sender, EventArgs e)
        {
            int iParentCorMailId = 0;
            string sErr = string.Empty;
            DataRow oDr = null;
            DataSet oDsPicked = null;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                if (gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle)) return;
                oDr = gridViewSR.GetFocusedDataRow();
                // The parent is resolved first, so no picker opens when AddasReply fails.
                if (oDocTools.AddasReply(oDr["DOC_NO"].ToString(), ref iParentCorMailId, ref sErr) < 0)
                    throw new Exception(sErr);
                // Get_Documents opens a document picker and fills oDsPicked. A negative result is
                // raised.
                if (oDocTools.Get_Documents(ref oDsPicked, true, true, ref sErr) < 0)
                    throw new Exception(sErr);
                // A picker that returns no table ends the handler quietly.
                if (oDsPicked == null || oDsPicked.Tables.Count == 0) return;
                foreach (DataRow oDrPicked in oDsPicked.Tables[0].Rows)
                {
                    // Each picked document is linked to iParentCorMailId, and CORR_ID is 0 when
                    // that column is missing. The first failure stops the loop, and links made
                    // before it stay.
                    if (oDocTools.AddCorrespondenceReply(oTools.ConvertToInt(oDrPicked["IDOC_ID"].ToString()), oDrPicked.Table.Columns.Contains("CORR_ID") ? oTools.ConvertToInt(oDrPicked["CORR_ID"].ToString()) : 0,
                        iParentCorMailId, 0, string.Empty, 0, 0, 0, ref sErr) < 0)
                        throw new Exception(sErr);
                }
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmExistingCorresReply_Click");
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Asks where to save the results in the given format; an empty path when cancelled.
        /// </summary>
        private string AskExportPath(string sFilter, string sExtension)
        {
            using (SaveFileDialog oDlg = new SaveFileDialog())
            {
                // sFilter uses the "Description|pattern" form that SaveFileDialog.Filter expects.
                oDlg.Filter = sFilter;
                oDlg.DefaultExt = sExtension;
                // A cancel returns an empty path, which the callers treat as no export.
                return oDlg.ShowDialog(this) == DialogResult.OK ? oDlg.FileName : string.Empty;
            }
        }

        private void tsmExportToExcel_Click(object sender, EventArgs e)
        {
            string sPath = string.Empty;
            try
            {
                // An empty result grid exports nothing and opens no dialog.
                if (gridViewSR.RowCount == 0) return;
                sPath = AskExportPath("Excel (*.xls)|*.xls", "xls");
                // ExportToXls writes the result view to the chosen file.
                if (sPath.Length > 0) gridViewSR.ExportToXls(sPath);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmExportToExcel_Click");
            }
        }

        private void tsmEXCEL_Click(object sender, EventArgs e)
        {
            // This menu item runs the same Excel export.
            tsmExportToExcel_Click(sender, e);
        }

        /// <summary>
        /// The visible columns of the results as an HTML table.
        /// </summary>
        private void tsmHTMl_Click(object sender, EventArgs e)
        {
            string sPath = string.Empty;
            System.Text.StringBuilder oSb = new System.Text.StringBuilder();
            try
            {
                if (gridViewSR.RowCount == 0) return;
                sPath = AskExportPath("HTML (*.html)|*.html", "html");
                // Cancelling the dialog writes nothing.
                if (sPath.Length == 0) return;
                oSb.Append("<html><body><table border=\"1\"><tr>");
                // Header cells follow the visible column order, and captions are HTML-encoded, so
                // "A&B" becomes "A&amp;B".
                foreach (GridColumn oCol in gridViewSR.VisibleColumns)
                    oSb.Append("<th>" + System.Net.WebUtility.HtmlEncode(oCol.Caption) + "</th>");
                oSb.Append("</tr>");
                // iRow runs from 0 to RowCount - 1 and is passed as the row handle for every cell.
                for (int iRow = 0; iRow < gridViewSR.RowCount; iRow++)
                {
                    oSb.Append("<tr>");
                    foreach (GridColumn oCol in gridViewSR.VisibleColumns)
                        oSb.Append("<td>" + System.Net.WebUtility.HtmlEncode(Convert.ToString(gridViewSR.GetRowCellValue(iRow, oCol.FieldName))) + "</td>");
                    oSb.Append("</tr>");
                }
                oSb.Append("</table></body></html>");
                // WriteAllText replaces any existing file at the path.
                File.WriteAllText(sPath, oSb.ToString());
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmHTMl_Click");
            }
        }

        private void tsmIDPF_Click(object sender, EventArgs e)
        {
            string sPath = string.Empty;
            try
            {
                if (gridViewSR.RowCount == 0) return;
                sPath = AskExportPath("PDF (*.pdf)|*.pdf", "pdf");
                // ExportToPdf writes the result view to the chosen file once a path is given.
                if (sPath.Length > 0) gridViewSR.ExportToPdf(sPath);
            }
            catch (Exception ex)
            {
                HandleError(ex, "tsmIDPF_Click");
            }
        }

        #endregion


    }
}
