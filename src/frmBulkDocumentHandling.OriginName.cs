/*
 * Sets or clears the origin number and name on the focused document row of whichever grid is
 * visible: the documents grid, or a detail view focused inside the task grid. The button handler
 * on the origin-name editor decides whether to clear or select, then calls the setter. When
 * selecting, the row's genealogy ID gives an origin type, an origin name and number are obtained
 * for that type, and both are written to the row, committed and copied into any open editor.
 * Errors are shown in a warning box and logged.
 */
#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;

#endregion

namespace Document {
    public partial class frmBulkDocumentHandling : Form {
        #region Fields

        #endregion

        /// <summary>
        /// When ClearOrginName is true the lookup is skipped, so OriginNO and OriginName keep their
        /// empty initial values and the row's origin columns are overwritten with empty strings.
        /// </summary>
        private void SetOrginName(bool ClearOrginName = false) {
            int GenID = -1, OriginType = -1;
            string OriginTable = string.Empty, OriginName = string.Empty, OriginNO = string.Empty;
            DataRow DataRow = null;
            DataTable importDt = null;
            DocumentTools objDocTools = null;
            DevExpress.XtraGrid.Views.Grid.GridView docGridView = null;
            try {
                if (grdDocuments.Visible) {
                    if (gvDocuments != null && gvDocuments.IsDataRow(gvDocuments.FocusedRowHandle)) {
                        DataRow = gvDocuments.GetDataRow(gvDocuments.FocusedRowHandle);
                        if (DataRow == null)
                            return;
                        if (!ClearOrginName) {
                            // If the ID is not an integer, TryParse sets GenID to 0 rather than
                            // leaving -1, and that 0 is still passed to the lookup.
                            Int32.TryParse(DataRow["DOCUMENT_GENEALOGYID"].ToString(),out GenID);
                            objDocTools = new DocumentTools(ref oTools);
                            objDocTools.GetDocOriginType(GenID, ref OriginType, ref OriginTable);
                            // A negative origin type, including the initial -1 if the lookup
                            // leaves it unchanged, ends the method without touching the row.
                            if (OriginType < 0)
                                return;
                            oTools.oIShowObj.SelectOriginName(OriginType, ref OriginName, ref OriginNO);
                            // Nothing is written unless a non-blank name and a non-empty number
                            // both come back; only the name is trimmed for this check.
                            if (OriginName.Trim().Equals(string.Empty) || OriginNO.Equals(string.Empty)) {
                                return;
                            }
                        }
                        DataRow["DOC_ORIGIN"] = OriginNO;
                        DataRow["DOC_ORIGIN_NAME"] = OriginName;
                        // AcceptChanges commits the new values, so the row no longer counts as
                        // modified.
                        DataRow.AcceptChanges();
                        gvDocuments.RefreshData();
                        // An open in-cell editor keeps its own text, so it is updated as well;
                        // otherwise it would still show the old name.
                        if (gvDocuments != null && gvDocuments.FocusedColumn == gcDocOriginName && gvDocuments.ActiveEditor != null) {
                            gvDocuments.ActiveEditor.Text = OriginName;
                        }
                    }
                }
                else if (grdTask.Visible) {
                    // The master task view is skipped; only a focused detail view is handled.
                    if (grdTask.FocusedView.Name == "gvTask") {
                        return;
                    }
                    // This cast assumes every other focused view is a GridView; if it is not, the
                    // exception goes to the catch below and is reported.
                    docGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView;
                    if (docGridView != null && docGridView.IsDataRow(docGridView.FocusedRowHandle)) {
                        DataRow = docGridView.GetDataRow( docGridView.FocusedRowHandle);
                        if (DataRow == null)
                            return;
                        if (!ClearOrginName) {
                            Int32.TryParse(DataRow["DOCUMENT_GENEALOGYID"].ToString(), out GenID);
                            objDocTools = new DocumentTools(ref oTools);
                            objDocTools.GetDocOriginType(GenID, ref OriginType, ref OriginTable);
                            if (OriginType < 0)
                                return;
                            oTools.oIShowObj.SelectOriginName(OriginType, ref OriginName, ref OriginNO);
                            if (OriginName.Trim().Equals(string.Empty) || OriginNO.Equals(string.Empty)) {
                                return;
                            }
                        }
                        DataRow["DOC_ORIGIN"] = OriginNO;
                        DataRow["DOC_ORIGIN_NAME"] = OriginName;
                        DataRow.AcceptChanges();
                        docGridView.RefreshData();
                        // Here the focused column is matched by its Name string instead of by
                        // column reference.
                        if (docGridView != null && docGridView.FocusedColumn.Name.Equals("gcTDocOriginName") && docGridView.ActiveEditor != null) {
                            docGridView.ActiveEditor.Text = OriginName;
                        }
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // A failure while logging is swallowed, so reporting one error cannot raise
                // another.
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetOrginName", this.Name, "Document");
                }
                catch {
                }
            }
            finally {
                objDocTools = null;
                DataRow = null;
            }
        }
        private void riTOriginName_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            bool ClearOrginName = false;
            try {
                // The Delete button clears the origin; any other button kind starts a selection.
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) {
                    ClearOrginName = true;
                }
                SetOrginName(ClearOrginName);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiOriginName_ButtonPressed", this.Name, "Document");
                }
                catch {
                }
            }
        }
    }
    }
