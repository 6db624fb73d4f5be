/*
 * Shows the projects whose ORDER_ID is in iOrderNumber in a read-only grid and returns the one the
 * user picks. The caller must set iOrderNumber before showing the form, because the Load handler
 * reads it to query ORDER_MASTER. OK, or a double-click on a row, copies that row into a new
 * one-table DataSet in oDsSearchResult and closes the form with DialogResult.OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Search
{
    // Chooses one of the projects of iOrderNumber; oDsSearchResult.Tables[0] holds the chosen project.
    public class frmOrderSearch : Form
    {
        private Tools oTools;
        public int[] iOrderNumber;
        public DataSet oDsSearchResult;
        private readonly DataGridView dgvOrders = new DataGridView();

        public frmOrderSearch(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Projects";
            Size = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            dgvOrders.Dock = DockStyle.Fill;
            dgvOrders.ReadOnly = true;
            dgvOrders.AllowUserToAddRows = false;
            dgvOrders.MultiSelect = false;
            dgvOrders.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvOrders.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // RowIndex is -1 for the header row, so double-clicking a column header does not
            // accept.
            dgvOrders.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Accept(); };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button btnOK = new Button { Text = "OK", Location = new Point(320, 6) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(410, 6), DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) => Accept();
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(dgvOrders);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            Load += frmOrderSearch_Load;
        }

        private void frmOrderSearch_Load(object sender, EventArgs e)
        {
            try
            {
                // A null iOrderNumber becomes an empty array, which matches no rows. The array is
                // bound as one argument to @p0 for ANY.
                DataSet oDs = SmallDb.Query(oTools, "SELECT ORDER_ID, ORDER_NO, ORDER_DESCRIPTION FROM ORDER_MASTER WHERE ORDER_ID = ANY(@p0) ORDER BY ORDER_NO", (object)(iOrderNumber ?? new int[0]));
                dgvOrders.DataSource = oDs.Tables[0];
            }
            catch (Exception ex)
            {
                // A failed load is logged and shown, and the grid keeps no DataSource, so Accept
                // then does nothing.
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmOrderSearch_Load", "frmOrderSearch", " Search");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Accept()
        {
            DataTable oDt = dgvOrders.DataSource as DataTable;
            // With nothing loaded or selected, the form stays open and oDsSearchResult keeps its
            // earlier value.
            if (oDt == null || dgvOrders.SelectedRows.Count == 0) return;
            oDsSearchResult = new DataSet();
            DataTable oDtChosen = oDsSearchResult.Tables.Add();
            // Merging the empty clone gives the new table the grid's columns (ORDER_ID, ORDER_NO,
            // ORDER_DESCRIPTION) before ImportRow copies the selected row into it.
            oDtChosen.Merge(oDt.Clone());
            oDtChosen.ImportRow(((DataRowView)dgvOrders.SelectedRows[0].DataBoundItem).Row);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
