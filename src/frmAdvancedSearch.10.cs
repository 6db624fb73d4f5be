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
            int r = -1;
            int iRowFocus = 0;
            string strErrDesc = "";
            string[] strCols = new string[1];
            DataSet dsLocal = new DataSet(); ;
            int iOrderID = -1;
            int iUserID = -1;
            // The client is created before the try block. The status text and wait cursor set here
            // are always reset in finally.
            Workflow.cWorkFlow oWFClient = new Workflow.cWorkFlow(ref oTools);
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            DataRow oRow = null;
            try
            {

                #region "MultiSelect"

                // Only one selected row or more than one is handled. With no selection, the
                // handler does nothing apart from the finally block.
                if (gridViewSR.SelectedRowsCount == 1)
                {
                    int[] rows = gridViewSR.GetSelectedRows();

                    // A negative row handle is a group or header row, not a document, so there is
                    // nothing to notify.
                    if (rows[0] < 0) // head selected
                        return;

                    if (gridViewSR.GetRowCellValue(rows[0], "IDOC_ID").ToString() != String.Empty)
                        iRowFocus = Convert.ToInt32(gridViewSR.GetRowCellValue(rows[0], "IDOC_ID").ToString());

                    strCols[0] = " *,SELECT GENO_KEY,ORDER_ID from DOC_INFO  WHERE IDOC_ID = " + iRowFocus;
                    r = oTools.GetData(oTools.Native, strCols, ref dsLocal, ref strErrDesc);
                    // Notification is sent only when GetData returns 1. Any other result ends the
                    // handler without a message, unlike the multi-select branch.
                    if (dsLocal != null && r == 1)
                    {
                        // If several rows come back, the values from the last row are the ones
                        // used. iOrderID stays -1 when ORDER_ID is empty.
                        foreach (DataRow orow in dsLocal.Tables[0].Rows)
                        {
                            iUserID = Convert.ToInt32(orow["GENO_KEY"].ToString());
                            if (orow["ORDER_ID"].ToString() != String.Empty)
                                iOrderID = Convert.ToInt32(orow["ORDER_ID"].ToString());
                        }
                        oWFClient.SendNotification(iOrderID, iUserID, iRowFocus, Shared.NucleusEnumerators.Nucleus_Objects.DOC_INFO);
                    }
                }
                else if (gridViewSR.SelectedRowsCount > 1)
                {
                    string strDocIDs = string.Empty;
                    string strOrderIDs = string.Empty;
                    string strGenoKeys = string.Empty;
                    for (int r1 = 0; r1 < gridViewSR.SelectedRowsCount; r1++)
                    {
                        // Handles are read in the order GetSelectedRows returns them. The IDs join
                        // as "12,15,40".
                        oRow = gridViewSR.GetDataRow(gridViewSR.GetSelectedRows()[r1]);

                        if (strDocIDs.Length == 0)
                            strDocIDs = oRow["ITEM_ID"].ToString();
                        else
                            strDocIDs = strDocIDs + "," + oRow["ITEM_ID"].ToString();

                    }

                    strCols[0] = " *,SELECT GENO_KEY,ORDER_ID FROM DOC_INFO WHERE IDOC_ID in (" + strDocIDs + ")";

                    // In the multi-select branch, a GetData result below 1 is raised as an
                    // exception so that the catch shows strErrDesc and logs it.
                    if (oTools.GetData(oTools.Native, strCols, ref dsLocal, ref strErrDesc) < 1)
                        throw (new System.ApplicationException(strErrDesc));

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
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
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


                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).RowCount == 0)
                {
                    return;
                }


                if (((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows().Length == 0)
                {
                    return;
                }


                int[] iSelectedRows = ((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetSelectedRows();

                // A negative first handle is a group or header row, and nothing is added in that
                // case.
                if (iSelectedRows[0] < 0) // head selected
                    return;

                for (int z = 0; z < iSelectedRows.Length; z++)
                {

                    // ImportRow copies both values and row state. AcceptChanges then marks the
                    // imported rows as unchanged before they are handed over.
                    dsDocs.Tables[0].ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetDataRow(iSelectedRows[z]));
                    dsDocs.AcceptChanges();
                }

                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // Only the first selected row's IN_OUT is checked. A value of "OUT" there
                    // stops the whole batch with message M_475, and nothing is added.
                    if (dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() != string.Empty && dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() == "OUT")
                    {

                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_475"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;

                    }


                }
                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    // A new TransmittalTools is created on each click and stored in the form
                    // field. bReArrangeData is not read afterwards.
                    oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                    bool bReArrangeData = false;
                    oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.General, dsDocs, ref bReArrangeData, Shared.Enumerators.Transmittal.UICalledFrom.DocumentSearch);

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
        
        /// <summary>
        /// Same steps as the General transmittal, with category ReleaseForDevelopment and message
        /// M_476 when the first row is "OUT".
        /// </summary>
        private void tsmReleaseTrans_Click(object sender, EventArgs e)
        {

            DataSet dsDocs = new DataSet();
            DataTable dsdcs = new DataTable();
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView gridview = grdSR.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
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

                if (iSelectedRows[0] < 0) // head selected
                    return;

                for (int z = 0; z < iSelectedRows.Length; z++)
                {

                    dsDocs.Tables[0].ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetDataRow(iSelectedRows[z]));
                    dsDocs.AcceptChanges();
                }


                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    if (dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() != string.Empty && dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() == "OUT")
                    {

                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_476"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;

                    }


                }

                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                    bool bReArrangeData = false;
                    oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.ReleaseForDevelopment, dsDocs, ref bReArrangeData, Shared.Enumerators.Transmittal.UICalledFrom.DocumentSearch);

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
        
        /// <summary>
        /// Same steps as the General transmittal, with category FinalRelease and message M_474 when
        /// the first row is "OUT".
        /// </summary>
        private void tsmFinalReleaseTrans_Click(object sender, EventArgs e)
        {

            DataSet dsDocs = new DataSet();
            DataTable dsdcs = new DataTable();
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView gridview = grdSR.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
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

                if (iSelectedRows[0] < 0) // head selected
                    return;

                for (int z = 0; z < iSelectedRows.Length; z++)
                {

                    dsDocs.Tables[0].ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)(gridViewSR)).GetDataRow(iSelectedRows[z]));
                    dsDocs.AcceptChanges();
                }


                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    if (dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() != string.Empty && dsDocs.Tables[0].Rows[0]["IN_OUT"].ToString() == "OUT")
                    {

                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_474"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;

                    }


                }
                if (!(dsDocs == null && dsDocs.Tables.Count <= 0) || dsDocs.Tables[0].Rows.Count > 0)
                {
                    oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                    bool bReArrangeData = false;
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
            DataSet dsWF = null;
            DataRow oDataRow = null;
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;

            try
            {
                if (e.Button.Index == 0)
                {
                    // PostEditor commits the in-place edit to the bound row before AcceptChanges
                    // and before INTERNAL_VALUE is read. Without it, the picker would see the old
                    // value.
                    gvDocProperty.PostEditor();
                    oDsLocal.AcceptChanges();

                    // The button Tag holds a grid row handle. With no Tag, the first property row
                    // whose FIELD is WF_TEAM_NAME is used.
                    if (e.Button.Tag != null && e.Button.Tag.ToString().Trim().Length > 0)
                        oDataRow = ((GridView)GCDocProperty.MainView).GetDataRow(int.Parse(e.Button.Tag.ToString()));
                    else
                    {
                        DataRow[] rowsWFTNs = oDsLocal.Tables[0].Select(@"FIELD = 'WF_TEAM_NAME'");
                        if (rowsWFTNs != null && rowsWFTNs.Length > 0)
                        {
                            oDataRow = rowsWFTNs[0];
                        }
                    }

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
                        Workflow.CommonSearch oComSlSrch = new Workflow.CommonSearch(ref oTools);

                        if (oComSlSrch != null)
                        {
                            oComSlSrch.ICalledFrom = 0;
                        }

                        dsWF = new DataSet();

                        // In the advanced search group, the team IDs already stored are passed to
                        // the picker with "#ENT#" replaced by commas. For example, "4#ENT#9"
                        // becomes "4,9".
                        if (nbrDocumentProperties.ActiveGroup == nbrAdvanceSearch)
                        {
                            oComSlSrch.ForMultySearch = true;
                            oComSlSrch.WFT_IDs = oDataRow["INTERNAL_VALUE"].ToString().Replace("#ENT#", ",");
                        }

                        iResult = oComSlSrch.Get_WFTeam(ref dsWF, ref bFlag, ref sMessage);

                        // A result of -1 is raised so that the catch shows sMessage and logs it.
                        if (iResult == -1)
                        {
                            throw new Exception(sMessage);
                        }
                        else
                        {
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
                                    if (strInternalValue.Length > 0)
                                    {
                                        // all the seperation is same (#ENT#)
                                        strInternalValue += "#ENT#";
                                    }

                                    if (strName.Length > 0)
                                    {
                                        strName += ",";
                                    }

                                    strInternalValue += dsWF.Tables[0].Rows[i]["WF_TEAM_ID"].ToString().Trim();
                                    strName += dsWF.Tables[0].Rows[i]["WF_TEAM_NAME"].ToString().Trim();
                                }
                                // Get in datarow 
                                oDataRow["VALUE"] = strName;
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
                                    if (oView != null && oView.ActiveEditor != null)
                                        oView.ActiveEditor.Text = strName;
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

                    if (oDataRow == null)
                        return;
                    if (!oDataRow["FIELD"].ToString().Equals("WF_TEAM_NAME"))
                    {
                        return;
                    }

                    this.ClearRowValues(ref oDataRow, ref RITE_WF_Team);
                }

            }
            catch (Exception ex)
            {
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
                if (e.KeyCode == Keys.Return)
                {
                    SearchResult();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region Misc

        private void richkContainsClientComment_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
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
            Int32 iDocNo = -1;
            Utilities.DocumentTools oDocTools = null;
            AppLink.WrenchAutoCADLink oAutoCAD = new AppLink.WrenchAutoCADLink();
            bool blnIsPdfCreated = false;
            int iResult = 0;
            Int32 iFileId = -1;
            Int32 iGenoKey = -1;
            Int32 iSpecterID = -1;
            string sGenForArray = string.Empty;
            string sMsg = string.Empty;
            string sScript = string.Empty;
            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // TryParse sets its out value to 0 when parsing fails, which replaces the -1 start
                // value. An empty FILE_ID therefore leaves iFileId at 0 and leads to the M_5613
                // branch below.
                Int32.TryParse(gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "IDOC_ID").ToString(), out iDocNo);
                Int32.TryParse(gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "FILE_ID").ToString(), out iFileId);
                Int32.TryParse(gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "GENO_KEY").ToString(), out iGenoKey);
                sGenForArray = gridViewSR.GetRowCellValue(gridViewSR.FocusedRowHandle, "GENEALOGY_STRING").ToString();

                // Any status other than 1 shows sMsg and ends the request.
                iResult = oDocTools.Get_SpecterFileDisposition_Status(iGenoKey, ref iSpecterID, ref sMsg);
                if (iResult != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // An ID of 0 stops the request with a message that includes the row's
                // GENEALOGY_STRING.
                if (iSpecterID == 0)
                {
                    sScript = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9101") + sGenForArray + WMsg.MsgManager.GetMessage("M_9102"), 708106, false);
                    System.Windows.Forms.MessageBox.Show(sScript, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                DataSet oDsSpectorInfoOnClient;
                string szFileFormat = string.Empty, szFileExtension = string.Empty;
                int iFileFormatKey = -1, iPageCountCu = -1;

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
                            iResult = oDocTools.CreatePDFServerRequest(iFileId, iDocNo, ref sMsg);
                            // Any positive result counts as a request that was accepted.
                            if (iResult > 0)
                            {
                                blnIsPdfCreated = true;
                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_8007") + "\r\n" + WMsg.MsgManager.GetMessage("M_17198"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        else
                            sMsg = WMsg.MsgManager.GetMessage("M_5613");
                    }

                    // The message joins M_2355 with sMsg from whichever step ran last.
                    if (blnIsPdfCreated == false)
                    {

                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2355") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_650"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


            }
            catch (Exception ex)
            {
                // Exceptions here are logged only. No message box is shown.
                try
                {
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

    }
}
