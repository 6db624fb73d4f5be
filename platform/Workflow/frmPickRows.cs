/*
 * Generic grid picker over a DataTable. Pick builds the form and shows it modally; on OK it copies
 * the selected grid rows into an empty clone of the source table. An optional key column and value
 * preselect the matching rows once the form is shown. Double-clicking a data row confirms the same
 * way as the OK button.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Workflow
{
    /// <summary>Shows the rows of a table and hands back those the user picks.</summary>
    internal class frmPickRows : Form
    {
        private readonly DataGridView grdRows = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
        private readonly DataTable oTable;

        private frmPickRows(string sTitle, DataTable dtRows, bool bMulti, string sKeyColumn, object oSelectedKey)
        {
            Text = sTitle; Width = 520; Height = 380;
            StartPosition = FormStartPosition.CenterParent;
            oTable = dtRows;
            grdRows.MultiSelect = bMulti;
            grdRows.DataSource = dtRows;
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(grdRows); Controls.Add(pnlButtons);
            AcceptButton = btnOK; CancelButton = btnCancel;
            // The header row has RowIndex -1 and is ignored. Setting DialogResult on a modal form
            // ends it, just as OK does.
            grdRows.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; } };
            // Preselection runs once the form is on screen and the grid holds its bound rows. It
            // applies only when both a key column and a value were given.
            Shown += (s, e) =>
            {
                if (sKeyColumn == null || oSelectedKey == null) return;
                // Values are compared as strings, so an int 5 matches "5". Every other row is
                // deselected, and duplicate keys select several rows.
                foreach (DataGridViewRow oRow in grdRows.Rows)
                    oRow.Selected = Convert.ToString(((DataRowView)oRow.DataBoundItem)[sKeyColumn]) == Convert.ToString(oSelectedKey);
            };
        }

        /// <summary>The picked rows in a copy of dtRows' shape, or null when cancelled.</summary>
        internal static DataTable Pick(string sTitle, DataTable dtRows, bool bMulti, string sKeyColumn = null, object oSelectedKey = null)
        {
            using (var oFrm = new frmPickRows(sTitle, dtRows, bMulti, sKeyColumn, oSelectedKey))
            {
                // Cancel or closing the window gives null. OK with no row selected gives an empty
                // table with the source's columns.
                if (oFrm.ShowDialog() != DialogResult.OK) return null;
                // Clone copies the schema only. ImportRow adds copies, so the result does not
                // share rows with dtRows.
                DataTable oPicked = dtRows.Clone();
                foreach (DataGridViewRow oRow in oFrm.grdRows.SelectedRows)
                    oPicked.ImportRow(((DataRowView)oRow.DataBoundItem).Row);
                return oPicked;
            }
        }
    }
}
