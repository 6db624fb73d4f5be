/*
 * These handlers run the in-grid editors of the bulk document update form. They take values from
 * gvDocuments editors, dialogs and lookup tables and write them into grid data rows or into rows
 * of oDsUpdateDetails.Tables[0]. Several of them end by posting the editor, calling AcceptChanges
 * and refreshing the view, so the grid shows the written values. The date editors share one parse
 * step and one time-of-day rule. The dropdowns of the wrench and auto combos are cancelled, so
 * values arrive through button dialogs or the common selector.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using System.IO.Compression;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
namespace Document
{
    public partial class frmBulkDocumentUpdate : Form
    {
        /// <summary>
        /// Reads the active editor's text for the focused column and works only on fields whose
        /// name starts with "CHAR_", and only when the custom LOV table has rows. It builds a
        /// temporary LOV_DISPLAY column, finds the LOV row whose display text equals the editor
        /// text, and writes that row's LOV_ID to every selected grid row. Errors are logged and
        /// swallowed, and a failure while logging is swallowed too.
        /// </summary>
        private void SaveLovComboValue()
        {
            DataRow[] drs = null;
            try
            {
                // The field name is read from the focused column before posting and is used later
                // to name the id column.
                string _strFieldValue = gvDocuments.FocusedColumn.FieldName;
                string strRpiComboText = string.Empty;
                // PostEditor pushes the pending editor value into the row, and AcceptChanges then
                // commits all pending row changes in oDsUpdateDetails.
                grdDocuments.MainView.PostEditor();
                oDsUpdateDetails.AcceptChanges();
                GridView gridView = (GridView)grdDocuments.FocusedView;
                // If no editor is active the text stays empty, and only the closing accept, post
                // and refresh steps run.
                if (gridView != null && gridView.ActiveEditor != null)
                {
                    strRpiComboText = gridView.ActiveEditor.Text;
                }

                if (strRpiComboText != string.Empty)
                {
                    if (_strFieldValue.StartsWith("CHAR_"))
                    {
                        if (strRpiComboText != string.Empty)
                        {
                            if (oDsCustomLovValues != null && oDsCustomLovValues.Tables.Count > 0 && oDsCustomLovValues.Tables[0].Rows.Count > 0)
                            {
                                // Dropping and re-adding the column gives a fresh, empty
                                // LOV_DISPLAY on each call, so text built under an earlier display
                                // style cannot linger.
                                if (oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY")) oDsCustomLovValues.Tables[0].Columns.Remove("LOV_DISPLAY");
                                if (!oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY")) oDsCustomLovValues.Tables[0].Columns.Add("LOV_DISPLAY", Type.GetType("System.String"));
                                for (int i = 0; i < oDsCustomLovValues.Tables[0].Rows.Count; i++)
                                {
                                    // Example: for LOV_VALUE "A1" and LOV_DESCRIPTION "Alpha",
                                    // style 0 gives "A1", style 1 gives "Alpha", style 2 gives
                                    // "A1(Alpha)" and style 3 gives "Alpha(A1)". Any other style
                                    // leaves LOV_DISPLAY null, so no row can match the text.
                                    switch (oTools.iCustomLOVDisplayStyle)
                                    {
                                        case 0:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_VALUE"].ToString();
                                            break;
                                        case 2:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_VALUE"].ToString() + "(" + oDsCustomLovValues.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString() + ")";
                                            break;
                                        case 1:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString();
                                            break;
                                        case 3:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString() + "(" + oDsCustomLovValues.Tables[0].Rows[i]["LOV_VALUE"].ToString() + ")";
                                            break;
                                    }
                                }
                                // The editor text goes through oTools.CompileSQL before it is
                                // placed in the Select filter. If several LOV rows share the same
                                // display text, only the first match's LOV_ID is used below.
                                drs = oDsCustomLovValues.Tables[0].Select("LOV_DISPLAY ='" + oTools.CompileSQL(strRpiComboText) + "'");
                                // Every selected row gets the same id. Row handles are mapped
                                // to their data rows through the grid.
                                foreach (int rowhandle in gvDocuments.GetSelectedRows())
                                {
                                    // When nothing matches, the selected rows keep whatever id
                                    // they already had.
                                    if (drs != null && drs.Length > 0)
                                    {
                                        // The id column is added on demand as a string column
                                        // named after the field, for example "CHAR_5" gives
                                        // "CHAR_5_LOV_ID". LOV_ID goes through Convert.ToInt32
                                        // first, so a non-numeric id throws and ends in the catch.
                                        if (!oDsUpdateDetails.Tables[0].Columns.Contains(_strFieldValue + "_LOV_ID")) oDsUpdateDetails.Tables[0].Columns.Add(_strFieldValue + "_LOV_ID", Type.GetType("System.String"));
                                        DataRow selDataRow = gvDocuments.GetDataRow(rowhandle);
                                        if (selDataRow != null) selDataRow[_strFieldValue + "_LOV_ID"] = Convert.ToInt32(drs[0]["LOV_ID"].ToString());
                                    }
                                }

                                // The helper column is removed again so the LOV table keeps its
                                // loaded columns. If an exception skips this line, the removal at
                                // the start of the next call still clears it.
                                if (oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY")) oDsCustomLovValues.Tables[0].Columns.Remove("LOV_DISPLAY");
                            }
                        }
                    }
                   
                }
                oDsUpdateDetails.AcceptChanges();
                gvDocuments.PostEditor();
                gvDocuments.RefreshData();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document Properties");
                }
                catch
                {
                }
            }
        }

        private void rpiComboAuto_SelectedValueChanged(object sender, EventArgs e)
        {
            SaveLovComboValue();
        }

        /// <summary>
        /// If the new value parses as a date whose hour is 0, the current time of day is added and
        /// the value is rewritten in oTools.sLocalDateFormat. Example: a value of 00:00 picked at
        /// 14:05:30 becomes the same day at 14:05:30. Only the hour is checked, so 00:45 picked at
        /// 14:05 becomes 14:50. A null NewValue or a parse failure leaves the value unchanged,
        /// because any exception is swallowed.
        /// </summary>
        private void RPIEndOfLife_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DateTime dt;
                bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dt);
                if (bParsed && dt.Hour == 0)
                {
                    DateTime ndt = dt.Add(System.DateTime.Now.TimeOfDay);
                    e.NewValue = ndt.ToString(oTools.sLocalDateFormat);
                }
            }
            catch (Exception)
            {
            }
        }

        private void richkSelection_EditValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts only when the focused column is gcDocOriginType. It looks up the chosen description
        /// in oDsOriginMaster and copies its ID, DESCR and CODE into every oDsUpdateDetails row
        /// whose IDOC_ID matches a selected grid row. DOC_ORIGIN and DOC_ORIGIN_NAME are cleared
        /// whenever a type is set. Any exception is swallowed without logging.
        /// </summary>
        private void rpoCMBOriginType_SelectedValueChanged(object sender, EventArgs e)
        {
            int[] selectedRows = new int[100];
            DataTable dt = new DataTable();
            DevExpress.XtraEditors.ComboBoxEdit combo = (DevExpress.XtraEditors.ComboBoxEdit)sender;
            try
            {
                if (gvDocuments.FocusedColumn.Name == "gcDocOriginType")
                {
                    if (gvDocuments.SelectedRowsCount > 0)
                    {
                        selectedRows = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                        if (selectedRows == null) return;
                        if (selectedRows.Length > 0)
                        {
                            // ToTable followed by Rows.Clear gives an empty table with the view's
                            // columns, into which ImportRow copies the selected rows.
                            dt = ((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable();
                            dt.Rows.Clear();
                            // Every selected row is copied, and their IDOC_IDs pick the
                            // update rows to change.
                            foreach (int selHandle in selectedRows) dt.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(selHandle));
                            if (dt.Rows.Count > 0)
                            {
                                string strValue = string.Empty;
                                strValue = combo.EditValue.ToString();
                                // The IDOC_ID value is placed unquoted into the filter expression,
                                // and every update row with that id is changed.
                                foreach (DataRow selRow in dt.Rows)
                                foreach (DataRow ldr in oDsUpdateDetails.Tables[0].Select("IDOC_ID = " + selRow["IDOC_ID"].ToString()))
                                {
                                    // Single quotes in the description are doubled so the filter
                                    // text stays one string literal. If no DESCR matches, the
                                    // update row is left unchanged.
                                    DataRow[] dr = oDsOriginMaster.Tables[0].Select("DESCR='" + strValue.ToString().Replace("'", "''") + "'");
                                    if (dr.Length > 0)
                                    {
                                        ldr["DOC_ORIGIN_TYPE"] = Convert.ToInt32(dr[0]["ID"].ToString());
                                        ldr["DOC_ORIGIN_TYPE_DESCR"] = dr[0]["DESCR"].ToString();
                                        ldr["CODE"] = dr[0]["CODE"].ToString();
                                        ldr["DOC_ORIGIN"] = string.Empty;
                                        ldr["DOC_ORIGIN_NAME"] = string.Empty;

                                    }
                                }
                            }
                        }
                    }
                    // These closing steps run whenever the origin type column is focused, even
                    // when no rows were selected.
                    oDsUpdateDetails.AcceptChanges();
                    gvDocuments.PostEditor();
                    gvDocuments.RefreshData();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the wrench LOV search dialog modally for the current class and characteristic ids,
        /// passing oTools by reference. On OK, the chosen value is written into the focused
        /// column's field of the focused row.
        /// </summary>
        private void ShowWrenchLovValues()
        {
            GridView gridView = null;
            try
            {
                string _strFieldValue = gvDocuments.FocusedColumn.FieldName;
                
                CustomProperties.frmSearchWrenchLOV oFrmSearch = new CustomProperties.frmSearchWrenchLOV(ref oTools, iCurClassId, icurCharId);
                oFrmSearch.StartPosition = FormStartPosition.CenterScreen;
                oFrmSearch.ShowDialog();
                if (oFrmSearch.DialogResult == DialogResult.OK)
                {
                    // The chosen value is written to the data row of the focused grid row.
                    DataRow dr = gvDocuments.GetDataRow(gvDocuments.FocusedRowHandle);
                    dr[_strFieldValue] = oFrmSearch.sSelectedValue;

                    // The active editor's text is also set, so the cell does not keep showing the
                    // old text that it could post back over the new value.
                    gridView = (GridView)grdDocuments.FocusedView;
                    if (gridView != null && gridView.ActiveEditor != null)
                    {
                        gridView.ActiveEditor.Text = oFrmSearch.sSelectedValue;
                    }
                }
                // AcceptChanges runs whether the dialog was confirmed or cancelled. Errors are
                // logged and then shown unless their message is blank.
                oDsUpdateDetails.AcceptChanges();

            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exp.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Wraps the dialog call in its own log-and-show handler, the same pattern the other wrench
        /// handlers use.
        /// </summary>
        private void rpiComboWrench_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                ShowWrenchLovValues();
            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exp.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Any key press switches the editor to HideTextEditor, so the text cannot be typed into
        /// and the value has to come from the button dialog.
        /// </summary>
        private void rpiComboWrench_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                rpiComboWrench.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exp.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Setting Cancel stops the dropdown from opening. rpiComboAuto_QueryPopUp reuses this
        /// handler, so both combos depend on their buttons.
        /// </summary>
        private void rpiComboWrench_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (exp.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Managed components are released only on an explicit dispose, not during finalization.
        /// The base class is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
            /// <summary>
            /// Turns a parsable edit value into a DateTime, so the grid stores a date instead of
            /// text. Null or unparsable values pass through unchanged. Every ParseEditValue handler
            /// below routes here.
            /// </summary>
            private void OnDateParse(DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            DateTime dt;
            if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dt)) e.Value = dt;
        }

        private void RPIEndOfLife_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void RPIExpectedReplydate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void RPIReceiptDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void ridtpExpectedreplydate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void ridtpletterdate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void rireceiptdate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void riCustomDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void rpiDateCommon_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        private void rpiDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e) { OnDateParse(e); }
        /// <summary>
        /// These date editors reuse the midnight-to-current-time rule of the end-of-life editor.
        /// </summary>
        private void rpiDateCommon_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) { RPIEndOfLife_EditValueChanging(sender, e); }
        private void rpiDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e) { RPIEndOfLife_EditValueChanging(sender, e); }

        /// <summary>
        /// After the time rule runs, the resulting value is parsed into odttimeCustomDate. On
        /// failure, TryParse sets it to DateTime.MinValue.
        /// </summary>
        private void riCustomDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            RPIEndOfLife_EditValueChanging(sender, e);
            DateTime.TryParse(Convert.ToString(e.NewValue), out odttimeCustomDate);
        }

        /// <summary>
        /// Posting on Leave commits a typed custom date to the row even if the user never pressed
        /// Enter.
        /// </summary>
        private void riCustomDate_Leave(object sender, EventArgs e)
        {
            gvDocuments.PostEditor();
        }

        private void grdDocuments_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets VALUE_CHANGED to 1 for any edit to another column, but only when the row's table
        /// has that column. The field-name check keeps an edit of the flag itself from counting.
        /// Errors are logged, not shown.
        /// </summary>
        private void gvDocuments_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                DataRow oRow = gvDocuments.GetDataRow(e.RowHandle);
                if (oRow != null && oRow.Table.Columns.Contains("VALUE_CHANGED") && e.Column.FieldName != "VALUE_CHANGED")
                    oRow["VALUE_CHANGED"] = 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmBulkDocumentUpdate", " Document");
            }
        }

        private void gvDocuments_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
        }

        /// <summary>
        /// A right click opens mnuManage at the click point, placed relative to grdDocuments.
        /// </summary>
        private void gvDocuments_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) mnuManage.Show(grdDocuments, e.Location);
        }

        private void mnuChooseColumn_Click(object sender, EventArgs e)
        {
            gvDocuments.ColumnsCustomization();
        }

        private void tsiChooseColumns_Click(object sender, EventArgs e)
        {
            gvDocuments.ColumnsCustomization();
        }

        /// <summary>
        /// The layout is written to a fixed file name under the user's Cache folder, so each save
        /// replaces the previous one. Failures, such as a missing folder, are logged.
        /// </summary>
        private void tsiSaveView_Click(object sender, EventArgs e)
        {
            string sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentBulkUpdateUiView.xml";
            try
            {
                this.gvDocuments.SaveLayoutToXml(sFile);
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmBulkDocumentUpdate", " Document");
            }
        }

        private void navBarCustomProperties_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowCustomCharacteristics();
        }

        /// <summary>
        /// The chosen path is written to REPLACE_FILE_NAME of the focused row. Cancelling the
        /// dialog leaves the cell unchanged.
        /// </summary>
        private void riSelectFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (OpenFileDialog oDlg = new OpenFileDialog())
            {
                if (oDlg.ShowDialog(this) != DialogResult.OK) return;
                gvDocuments.SetRowCellValue(gvDocuments.FocusedRowHandle, "REPLACE_FILE_NAME", oDlg.FileName);
            }
        }

        /// <summary>
        /// These editor buttons all forward to ribtnCommonSelector_ButtonClick with their own
        /// sender and arguments.
        /// </summary>
        private void rpiAreaCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) { ribtnCommonSelector_ButtonClick(sender, e); }
        private void rpiSystemCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) { ribtnCommonSelector_ButtonClick(sender, e); }
        private void rpiLCS_ButtonClick_1(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) { ribtnCommonSelector_ButtonClick(sender, e); }
        private void rpiOriginName_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) { ribtnCommonSelector_ButtonClick(sender, e); }
        private void rpiComboAuto_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) { ribtnCommonSelector_ButtonClick(sender, e); }
        private void rpiComboAuto_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e) { rpiComboWrench_QueryPopUp(sender, e); }
    }
}
