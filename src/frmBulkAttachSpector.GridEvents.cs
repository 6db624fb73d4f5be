/*
 * Handles the bulk attach form's grid events and loads details for the selected rows.
 * FindExistingFiles reads the shared table oDtSelectedDoc, builds one SQL query for either tasks
 * or documents, and fills oDsSelected_Details through oTools.GetData. Each of the two grid views
 * has a header checkbox. The MouseUp handlers flip a flag, ChkStateDocuments writes that flag into
 * ICHK on every row of oDtSelectedDoc, and the CustomDrawColumnHeader handlers repaint the
 * checkbox from the same flag. Most handlers show an exception in a message box and then log it,
 * and a failure inside the logging call is swallowed.
 */
using System;
using Shared;
using System.Data;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.IO;

namespace Document
{
    public partial class frmBulkAttachSpector : System.Windows.Forms.Form
    {
        #region "Custom Functions"

        /// <summary>
        /// Turns a cell value into text that is safe to put in an IN list: either the digits of a
        /// parsed long or the literal NULL. long.TryParse accepts surrounding whitespace and a
        /// sign, so " 007" gives "7". Null or non-numeric text such as "abc" gives "NULL".
        /// </summary>
        private static string ToSqlNumber(object oValue)
        {
            long lValue;
            if (oValue != null && long.TryParse(oValue.ToString(), out lValue))
                return lValue.ToString();
            return "NULL";
        }

        /// <summary>
        /// Sends a single query through sSetQuery[0]. The sColErr result from GetData is not
        /// checked, and the filled DataSet is returned by ref in oDsSelected_Details.
        /// </summary>
        private void FindExistingFiles()
        {
            string[] sSetQuery = new string[1];
            string sColErr = string.Empty;
            string sIdocCodes = string.Empty;
            string sTaskIds = string.Empty;
            try
            {
                // When the table is null or has no rows, no query runs and oDsSelected_Details
                // keeps its previous contents.
                if (oDtSelectedDoc != null && oDtSelectedDoc.Rows.Count > 0)
                {
                    // An IS_TASK column means the selected rows are tasks. The query then starts
                    // from WBS_DETAILS and left-joins the documents, so a task with no linked
                    // document still returns a row whose document columns are null.
                    if (oDtSelectedDoc.Columns.Contains("IS_TASK"))
                    {
                        for (int i = 0; i < oDtSelectedDoc.Rows.Count; i++)
                        {
                            string sTaskId = ToSqlNumber(oDtSelectedDoc.Rows[i]["TASK_ID"]);
                            if (i == 0)
                            {
                                sTaskIds = sTaskId;
                            }
                            else
                            {
                                // Wrapping both sides in commas keeps an id from matching inside a
                                // longer one. For example, with sTaskIds "112" and a new id "12",
                                // ",112," does not contain ",12,", so the list becomes "112,12". A
                                // repeated "NULL" is skipped in the same way.
                                if (!("," + sTaskIds + ",").Contains("," + sTaskId + ","))
                                    sTaskIds += "," + sTaskId;
                            }
                        }
                        // ROW_NUMBER ordered by DI.IDOC_ID is returned under the alias IS_TASK, so
                        // the result also carries an IS_TASK column, numbered 1, 2, 3 and so on.
                        // CONVERT style 5 renders dates as dd-mm-yy text.
                        sSetQuery[0] = "*, SELECT DISTINCT DI.IDOC_ID, DI.CLIENT_DOC_NO, DI.CREATED_BY, DOC_DESCRIPTION, GENEALOGY .GENEALOGY_STRING, DI.DOC_NO, DOC_STATUS, FILE_INDEX.ORIGINAL_F_NAME" +
                                        ",DI .RELEASED_BY, LCS_CODE, DI .REV_NO_VALUE, DI.SHEET_NO, DSM.SHT_DESC  AS 'SHEET_SIZE', DI.VENDOR_DOC_NO, CUSTOMER_MSTR.NAME" +
                                        ", TASK_NAME,CONVERT(VARCHAR, ACT_FINISH_DATE, 5)      AS ACT_FINISH_DATE, CONVERT(VARCHAR, ACT_START_DATE, 5)" +
                                        " AS ACT_START_DATE, CONVERT(VARCHAR, BUDGETED_DURATION)       AS BUDGETED_DURATION, WD.CLIENT_DOC_NO" +
                                        "  AS TASK_CLIENT_DOC_NO, CONVERT(VARCHAR, INTR_FINISH_DATE, 5)     AS INTR_FINISH_DATE, CONVERT(VARCHAR, INTR_START_DATE, 5) AS INTR_START_DATE, " +
                                        "CONVERT(VARCHAR, MEETING_DATE, 5) AS MEETING_DATE, CONVERT(VARCHAR, PERCENT_COMPLETED) AS PERCENT_COMPLETED,CONVERT(VARCHAR, WD.TASK_REVNO) AS TASK_REVNO, CONVERT(VARCHAR, FORECAST_FINISH_DATE, 5) AS FORECAST_FINISH_DATE, CONVERT(VARCHAR, FORECAST_START_DATE, 5) " +
                                        " AS FORECAST_START_DATE , WD.APPROVED_BY, WD.SHEET_NO AS 'TASK_SHEET_NO' ," +
                                        "ROW_NUMBER() OVER (ORDER BY DI.IDOC_ID) AS IS_TASK" +
                                        " FROM   WBS_DETAILS WD LEFT JOIN " +
                                        " WBS_OBJECTS WO " +
                                        " ON WD.TASK_ID = WO.TASK_ID AND ISNULL(WO.OBJECT_TYPE,0) = 0 LEFT JOIN DOC_INFO DI ON WO.OBJECT_ID = DI.IDOC_ID LEFT JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID LEFT JOIN " +
                                        "GENEALOGY ON GENEALOGY.GENO_KEY = DI.GENO_KEY LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE = DI.SHEET_SIZE LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DI.ORDER_ID LEFT JOIN" +
                                        " CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";

                        // Any extra customer join is added after the fixed joins and before WHERE,
                        // so it can only add join clauses.
                        if (sCustomerJoinQuery != string.Empty)
                        {
                            sSetQuery[0] += sCustomerJoinQuery;
                        }

                        sSetQuery[0] += "WHERE  WD .TASK_ID IN (" + sTaskIds + ")";
                    }
                    else
                    {
                        // Document ids are not de-duplicated here. A repeated id in the IN list
                        // does not change which rows match.
                        for (int i = 0; i < oDtSelectedDoc.Rows.Count; i++)
                        {
                            if (i == 0)
                            {
                                sIdocCodes = ToSqlNumber(oDtSelectedDoc.Rows[i]["IDOC_ID"]);
                            }
                            else
                            {
                                sIdocCodes += "," + ToSqlNumber(oDtSelectedDoc.Rows[i]["IDOC_ID"]);
                            }
                        }
                        // FILE_INDEX and GENEALOGY are inner joins, so a document without a file
                        // or genealogy row is left out. The WBS tables are left joins, so a
                        // document with no task still returns with null task columns. This branch
                        // requires OBJECT_TYPE = 0 exactly, while the task branch also accepts a
                        // null OBJECT_TYPE through ISNULL.
                        sSetQuery[0] = "*, SELECT DISTINCT DOC_INFO.IDOC_ID, DOC_INFO.CLIENT_DOC_NO, DOC_INFO.CREATED_BY, DOC_DESCRIPTION, GENEALOGY .GENEALOGY_STRING, " +
                            " DOC_INFO.DOC_NO, DOC_STATUS, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO .RELEASED_BY, LCS_CODE, DOC_INFO .REV_NO_VALUE, DOC_INFO.SHEET_NO, " +
                            " DSM.SHT_DESC AS 'SHEET_SIZE', DOC_INFO.VENDOR_DOC_NO" +
                            " ,CUSTOMER_MSTR.NAME, TASK_NAME,CONVERT(VARCHAR,ACT_FINISH_DATE,5) AS ACT_FINISH_DATE" +
                            ",CONVERT(VARCHAR,ACT_START_DATE,5) AS ACT_START_DATE, CONVERT(VARCHAR, BUDGETED_DURATION)" +
                            " AS BUDGETED_DURATION,WD.CLIENT_DOC_NO AS TASK_CLIENT_DOC_NO,CONVERT(VARCHAR,INTR_FINISH_DATE,5)" +
                            " AS INTR_FINISH_DATE, CONVERT(VARCHAR,INTR_START_DATE,5) AS INTR_START_DATE,CONVERT(VARCHAR,MEETING_DATE,5)" +
                            " AS MEETING_DATE,CONVERT(VARCHAR,PERCENT_COMPLETED) AS PERCENT_COMPLETED,CONVERT(VARCHAR,WD.TASK_REVNO) AS TASK_REVNO" +
                            ",CONVERT(VARCHAR,FORECAST_FINISH_DATE,5) AS FORECAST_FINISH_DATE,CONVERT(VARCHAR,FORECAST_START_DATE,5)" +
                            " AS FORECAST_START_DATE,WD.APPROVED_BY,WD.SHEET_NO AS 'TASK_SHEET_NO'" +
                            " FROM   DOC_INFO  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID  INNER JOIN GENEALOGY ON" +
                            " GENEALOGY.GENO_KEY = DOC_INFO.GENO_KEY " +
                            " LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE = DOC_INFO.SHEET_SIZE " +
                            " LEFT OUTER JOIN WBS_OBJECTS WO ON " +
                            " WO.OBJECT_ID = DOC_INFO.IDOC_ID AND WO.OBJECT_TYPE = 0 " +
                            " LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID" +
                            " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DOC_INFO.ORDER_ID " +
                            " LEFT JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE";
                        if (sCustomerJoinQuery != string.Empty)
                        {
                            sSetQuery[0] += sCustomerJoinQuery;
                        }
                        sSetQuery[0] += " WHERE DOC_INFO .IDOC_ID IN (" + sIdocCodes + ")";
                    }
                    oTools.GetData(oTools.Native, sSetQuery, ref oDsSelected_Details, ref sColErr);
                }
            }
            catch (System.Exception Ex)
            {
                // The message is shown before logging. The empty catch around ErrorLog stops a
                // logging failure from escaping the handler.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FindExistingFiles", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region "GridFunctions"
        /// <summary>
        /// Blocks editing of the "Matching  File" column only for rows whose STATUS is "Task
        /// without linked document". Every other column and row stays editable, because e.Cancel is
        /// reset to false first. The row comes from the first selected row of gcBulkSpector's
        /// focused view, not from the sender. With no selection, index [0] throws, and the error is
        /// shown and logged.
        /// </summary>
        private void gvSpectorFromMenu_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gvSpector = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                e.Cancel = false;
                // The caption must match exactly, including the double space, or the restriction
                // silently stops applying.
                if (gvSpector.FocusedColumn.Caption == "Matching  File")
                {
                    DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
                    DataRow oRow = null;
                    oGridView = (GridView)gcBulkSpector.FocusedView;
                    oRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (oRow["STATUS"].ToString() == "Task without linked document")
                        e.Cancel = true;
                    else
                        e.Cancel = false;
                }               
            }
            catch (Exception Ex)
            { MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvSpectorFromMenu_ShowingEditor", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region "Utility"
        /// <summary>
        /// Replaces the grdcolReplace header of the utility grid with a checkbox showing
        /// bQSelectAll. Clearing InnerElements stops the sort and filter glyphs from being painted,
        /// so DrawObject paints only the header background. Setting Handled keeps the default
        /// painting from drawing over the checkbox.
        /// </summary>
        private void gvSpectorUtility_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {//CustomDrawColumnHeader
            try
            {
                if (e.Column == grdcolReplace)
                {
                    e.Info.InnerElements.Clear();
                    e.Painter.DrawObject(e.Info);
                    DrawCheckBox(e, bQSelectAll, " ", DevExpress.Utils.HorzAlignment.Default);
                    e.Handled = true;
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvSpectorUtility_CustomDrawColumnHeader", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Paints a standalone checkbox into the header bounds. It builds a fresh
        /// RepositoryItemCheckEdit, stored in the field edit, on every header paint. It then sets
        /// up view info with the checked state, bounds and header appearance, lays it out with
        /// CalcViewInfo, and draws through a GraphicsCache that wraps e.Graphics. The cache is
        /// disposed after drawing, but the Graphics belongs to the caller.
        /// </summary>
        private void DrawCheckBox(ColumnHeaderCustomDrawEventArgs e, bool Checked, string sColumnName, DevExpress.Utils.HorzAlignment oHA)
        {
            try
            {

                edit = new RepositoryItemCheckEdit();
                edit.Caption = sColumnName;
                edit.GlyphAlignment = oHA;
                CheckEditViewInfo info = edit.CreateViewInfo() as CheckEditViewInfo;
                CheckEditPainter painter = edit.CreatePainter() as CheckEditPainter;
                info.EditValue = Checked;
                info.Bounds = e.Bounds;
                info.Appearance = e.Appearance;
                info.CalcViewInfo(e.Graphics);
                ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(e.Graphics), e.Bounds);
                painter.Draw(args);
                args.Cache.Dispose();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "DrawCheckBox", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Setting bMenu to false makes ChkStateDocuments post the editor of gvSpectorUtility. The
        /// hit test uses the current Control.MousePosition converted to the grid control's client
        /// coordinates, rather than e.Location. A click on the grdcolReplace header flips
        /// bQSelectAll and pushes it to every row. The return value and sErr are ignored.
        /// </summary>
        private void gvSpectorUtility_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bMenu = false;
            string sErr = string.Empty;
            try
            {
                Point hitPoint = gvSpectorUtility.GridControl.PointToClient(Control.MousePosition);
                GridHitInfo hit = gvSpectorUtility.CalcHitInfo(hitPoint);
                if (hit.InColumn == true)
                {
                    if (hit.Column == grdcolReplace)
                    {
                        bQSelectAll = !bQSelectAll;
                        ChkStateDocuments(bQSelectAll, ref sErr, bMenu);
                    }
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvSpectorUtility_MouseUp", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets ICHK to 1 when bSelect is true, and to 0 otherwise, on every row of oDtSelectedDoc.
        /// Both grids toggle through this table. Returns 1 after the update, or -1 when the table
        /// is null or empty or an exception occurs. Exceptions here are only logged, with no
        /// message box.
        /// </summary>
        private int ChkStateDocuments(bool bSelect, ref string sErr, bool bMenuAndUtility)
        {
            int retVal = -1;
            try
            {
                int iChk = 0;
                if (bSelect == true)
                    iChk = 1;
                if (oDtSelectedDoc != null && oDtSelectedDoc.Rows.Count > 0)
                {
                    for (int i = 0; i < oDtSelectedDoc.Rows.Count; i++)
                        oDtSelectedDoc.Rows[i]["ICHK"] = iChk;
                    // AcceptChanges marks every row Unchanged, so this bulk toggle does not appear
                    // as pending edits in RowState.
                    oDtSelectedDoc.AcceptChanges();

                    // Posts the active editor of whichever grid started the toggle:
                    // gvSpectorFromMenu when bMenuAndUtility is true, gvSpectorUtility otherwise.
                    if (bMenuAndUtility)
                    {
                        gvSpectorFromMenu.PostEditor();
                    }
                    else
                    {
                        gvSpectorUtility.PostEditor();
                    }                  
                    retVal = 1;
                }
            }
            catch (System.Exception Ex)
            {
                retVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(),Ex.Message," ChkStateDocuments ", this.Name," Documents");
                }
                catch
                {
                }
            }
            finally
            {
            }
            return retVal;
        }

        /// <summary>
        /// Works like the utility header, but for grdcolumnreplace on the menu grid and the flag
        /// bQSelectAllAdvance. The two flags are independent, so each header keeps its own look
        /// even though both write the same ICHK column.
        /// </summary>
        private void gvSpectorFromMenu_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {//gvSpectorFromMenu_CustomDrawColumnHeader
            try
            {
                if (e.Column == grdcolumnreplace)
                {
                    e.Info.InnerElements.Clear();
                    e.Painter.DrawObject(e.Info);
                    DrawCheckBox(e, bQSelectAllAdvance, " ", DevExpress.Utils.HorzAlignment.Default);
                    e.Handled = true;
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvSpectorFromMenu_CustomDrawColumnHeader", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// bMenu is set to true before the hit test, so a toggle here posts the editor of
        /// gvSpectorFromMenu. A click on the grdcolumnreplace header flips bQSelectAllAdvance and
        /// applies it to all rows.
        /// </summary>
        private void gvSpectorFromMenu_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            string sErr = string.Empty;
            bMenu = true;
            try
            {
                Point hitPoint = gvSpectorFromMenu.GridControl.PointToClient(Control.MousePosition);
                GridHitInfo hit = gvSpectorFromMenu.CalcHitInfo(hitPoint);
                if (hit.InColumn == true)
                {
                    if (hit.Column == grdcolumnreplace)
                    {
                        bQSelectAllAdvance = !bQSelectAllAdvance;
                        ChkStateDocuments(bQSelectAllAdvance, ref sErr, bMenu);
                    }
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvSpectorFromMenu_MouseUp", this.Name, "Document");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Choosing the advanced option disables the basic combo, clears its selection to -1,
        /// empties sBasicValue and enables the advanced link. Otherwise the combo is enabled with
        /// index 1, its second item, and the link is disabled. If the combo has fewer than two
        /// items, setting index 1 throws, and the error is shown and logged.
        /// </summary>
        private void rdbtnBasicOptions_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdbtnAdvancedOption.Checked)
                {
                    cmbBasicOptions.Enabled = false;
                    cmbBasicOptions.SelectedIndex = -1;
                    lnklblAdvancedOption.Enabled = true;
                    sBasicValue = string.Empty;
                }
                else
                {
                    cmbBasicOptions.Enabled = true;
                    cmbBasicOptions.SelectedIndex = 1;
                    lnklblAdvancedOption.Enabled = false;
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "rdbtnBasicOptions_CheckedChanged", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The link is enabled only while the advanced radio button is checked, so this opens
        /// LoadAdvanceOption only in that mode.
        /// </summary>
        private void lnklblAdvancedOption_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LoadAdvanceOption();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "lnklblAdvancedOption_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Asks CommomSearch.Get_AssocPurpose for a purpose. It acts only on a positive return with
        /// at least one row, and then copies the first row's ASSOC_PURPOSE into the selected grid
        /// row. Every exception, including one from having no selected row, is swallowed without a
        /// message or log entry.
        /// </summary>
        private void rpiPurpose_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = (GridView)gcBulkSpector.FocusedView;
            DataRow oRow = null;
            try
            {
                DataSet oDS = new DataSet();
                string sErrMsg = string.Empty;

                oRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                Search.CommomSearch oS = new Search.CommomSearch(ref oTools);
                if (oS.Get_AssocPurpose(ref oDS, ref sErrMsg) > 0)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        oRow["ASSOC_PURPOSE"] = oDS.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();
                        // The open editor's text is also set, so it shows the chosen purpose
                        // instead of its old text when it is later posted back.
                        gvSpectorFromMenu.ActiveEditor.Text = oDS.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();
                    }
                }
            }
            catch
            { }
        }
        #endregion

        private void tsbtnSave_DisplayStyleChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The designer's components container is released only when disposing is true. On the
        /// finalizer path only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
