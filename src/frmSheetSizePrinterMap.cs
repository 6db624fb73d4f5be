/*
 * Lets the user choose, for every sheet size in DOC_SIZE_MSTR, which printer it goes to, and
 * stores the choices in PRINTER_DEFAULTS. Load reads all sheet sizes with their current printer
 * into oDsMap and binds the grid to that table. The printer column's choices are built from the
 * installed printers plus any printer already stored. OK then rewrites PRINTER_DEFAULTS from the
 * edited rows in one transaction, so oDsMap is the only state shared between the two handlers.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using Npgsql;
using Shared;

namespace Document
{
    /// <summary>
    /// The printer each sheet size prints on (PRINTER_DEFAULTS), opened from frmViewerDefaults.
    /// </summary>
    public class frmSheetSizePrinterMap : Form
    {
        private Tools oTools;
        private DataSet oDsMap = new DataSet();
        private DataGridView grdMap;
        private Button btnOk;
        private Button btnCancel;

        public frmSheetSizePrinterMap(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            grdMap = new DataGridView { Name = "grdMap", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            btnOk = new Button { Name = "btnOk", Text = "OK" };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOk);
            btnOk.Click += new EventHandler(btnOk_Click);
            Controls.Add(grdMap);
            Controls.Add(pnlButtons);
            Name = "frmSheetSizePrinterMap";
            Text = "Sheet Size Printer Map";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 300);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Load += new EventHandler(frmSheetSizePrinterMap_Load);
        }

        private void frmSheetSizePrinterMap_Load(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // The outer join keeps sheet sizes that have no printer yet; for those rows
                // DEFAULT_PRINTER comes back as DBNull.
                string[] sSql = new string[] { "*,SELECT DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC, PRINTER_DEFAULTS.DEFAULT_PRINTER FROM DOC_SIZE_MSTR LEFT OUTER JOIN PRINTER_DEFAULTS ON PRINTER_DEFAULTS.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE ORDER BY DOC_SIZE_MSTR.SHT_SIZE" };
                // Any result other than 1 counts as a failure: sErr is shown and the grid stays
                // empty.
                if (oTools.GetData(oTools.Native, sSql, ref oDsMap, ref sErr) != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataGridViewComboBoxColumn colPrinter = new DataGridViewComboBoxColumn { Name = "DEFAULT_PRINTER", DataPropertyName = "DEFAULT_PRINTER", HeaderText = "Printer", FlatStyle = FlatStyle.Flat };
                // The empty item lets the user clear a mapping, which OK turns into a delete with
                // no insert.
                colPrinter.Items.Add("");
                foreach (string sPrinter in PrinterSettings.InstalledPrinters)
                    colPrinter.Items.Add(sPrinter);
                // A bound combo column raises a DataError for a value missing from its Items, so
                // stored printers that are no longer installed are added too.
                foreach (DataRow oRow in oDsMap.Tables[0].Rows)
                    if (oRow["DEFAULT_PRINTER"] != DBNull.Value && !colPrinter.Items.Contains(oRow["DEFAULT_PRINTER"].ToString()))
                        colPrinter.Items.Add(oRow["DEFAULT_PRINTER"].ToString());
                grdMap.Columns.Add(new DataGridViewTextBoxColumn { Name = "SHT_DESC", DataPropertyName = "SHT_DESC", HeaderText = "Sheet Size", ReadOnly = true });
                grdMap.Columns.Add(colPrinter);
                // Binding comes after the columns exist, so AutoGenerateColumns=false leaves
                // SHT_SIZE hidden while the row still carries it for the save.
                grdMap.DataSource = oDsMap.Tables[0];
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmSheetSizePrinterMap", " Document");
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits a combo change still being edited into its DataRow; without it the last
                // edit would not be saved.
                grdMap.EndEdit();
                using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
                {
                    oConn.Open();
                    using (NpgsqlTransaction oTrans = oConn.BeginTransaction())
                    {
                        // Every sheet size is deleted and only non-empty choices are inserted
                        // again, so each size ends with at most one row.
                        foreach (DataRow oRow in oDsMap.Tables[0].Rows)
                        {
                            using (NpgsqlCommand oCmd = new NpgsqlCommand("DELETE FROM PRINTER_DEFAULTS WHERE SHEET_SIZE = @size", oConn, oTrans))
                            {
                                oCmd.Parameters.Add(new NpgsqlParameter("size", oRow["SHT_SIZE"]));
                                oCmd.ExecuteNonQuery();
                            }
                            // DBNull.ToString() is empty too, so sizes that never had a printer
                            // and sizes cleared to "" are both only deleted.
                            if (oRow["DEFAULT_PRINTER"].ToString() == "") continue;
                            using (NpgsqlCommand oCmd = new NpgsqlCommand("INSERT INTO PRINTER_DEFAULTS (SHEET_SIZE, DEFAULT_PRINTER) VALUES (@size, @printer)", oConn, oTrans))
                            {
                                oCmd.Parameters.Add(new NpgsqlParameter("size", oRow["SHT_SIZE"]));
                                oCmd.Parameters.Add(new NpgsqlParameter("printer", oRow["DEFAULT_PRINTER"].ToString()));
                                oCmd.ExecuteNonQuery();
                            }
                        }
                        // Commit only runs after every row succeeds; on an exception the
                        // transaction is disposed without commit and nothing is changed.
                        oTrans.Commit();
                    }
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // On failure the form stays open with the user's edits, so OK can be tried again.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmSheetSizePrinterMap", " Document");
            }
        }
    }
}
