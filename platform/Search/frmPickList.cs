/*
 * Shows a DataTable in a grid through its DefaultView, narrows the rows as the user types, and
 * returns a copy of the selected rows. Pick is the entry point: it shows the form modally and
 * hands back Selected only when Accept closed it with OK. Filtering sets RowFilter on the caller's
 * table view, so that view still carries the last filter after the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Search
{
    // A list to choose from: a filter box, the rows, OK and Cancel. Selected holds the chosen rows.
    internal class frmPickList : Form
    {
        private readonly DataTable oDtList;
        private readonly TextBox txtFilter = new TextBox();
        private readonly DataGridView dgvList = new DataGridView();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();
        public DataTable Selected;

        public frmPickList(DataTable roDtList, string sTitle, bool bMultiSelect)
        {
            oDtList = roDtList;
            Text = sTitle;
            Size = new Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            txtFilter.Dock = DockStyle.Top;
            txtFilter.TextChanged += (s, e) => ApplyFilter();
            dgvList.Dock = DockStyle.Fill;
            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // bMultiSelect decides whether Selected can hold more than one row.
            dgvList.MultiSelect = bMultiSelect;
            dgvList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvList.DataSource = oDtList.DefaultView;
            dgvList.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Accept(); };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            btnOK.Text = "OK"; btnOK.Location = new Point(360, 6); btnOK.Click += (s, e) => Accept();
            btnCancel.Text = "Cancel"; btnCancel.Location = new Point(450, 6); btnCancel.DialogResult = DialogResult.Cancel;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(dgvList);
            // Controls are docked in reverse order of adding, so the button panel takes the bottom
            // first, the filter box takes the top, and the grid fills what remains.
            Controls.Add(txtFilter);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void ApplyFilter()
        {
            // Quotes are doubled, and the LIKE wildcards [, * and % are wrapped in brackets so
            // typed text matches literally; for example, 50% becomes 50[%].
            string sText = txtFilter.Text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            string sFilter = string.Empty;
            // Only string columns are searched, joined with OR, as in [NAME] LIKE '%50[%]%' OR
            // [CODE] LIKE '%50[%]%'. Empty text, or a table with no string columns, leaves the
            // filter empty and shows every row.
            if (sText.Length > 0)
                foreach (DataColumn oCol in oDtList.Columns)
                    if (oCol.DataType == typeof(string))
                        sFilter += (sFilter.Length > 0 ? " OR " : "") + "[" + oCol.ColumnName + "] LIKE '%" + sText + "%'";
            oDtList.DefaultView.RowFilter = sFilter;
        }

        private void Accept()
        {
            // Clone copies only the columns, so Selected starts empty; with no row selected, OK
            // still closes and returns an empty table.
            Selected = oDtList.Clone();
            foreach (DataGridViewRow oRow in dgvList.SelectedRows)
                Selected.ImportRow(((DataRowView)oRow.DataBoundItem).Row);
            DialogResult = DialogResult.OK;
            Close();
        }

        // The rows the user chose, or null when the list was closed without a choice.
        public static DataTable Pick(DataTable oDtList, string sTitle, bool bMultiSelect)
        {
            using (frmPickList oFrm = new frmPickList(oDtList, sTitle, bMultiSelect))
                return oFrm.ShowDialog() == DialogResult.OK ? oFrm.Selected : null;
        }
    }
}
