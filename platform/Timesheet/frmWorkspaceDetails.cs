/*
 * Lets the user book hours against a set of documents or tasks, one grid row per object, and
 * writes the rows that have hours to TIMESHEET_ENTRY. The constructor copies the object ids from
 * the first table of the given data set into a local table bound to the grid. Save inserts all
 * rows in one SmallDb.InTransaction call and then zeroes the hours, so the same work is not booked
 * twice.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Search;
using Shared;

namespace Timesheet
{
    // Books time on the chosen objects: one row per object with the day, the hours and a remark, saved to TIMESHEET_ENTRY.
    public class frmWorkspaceDetails : Form
    {
        private Tools oTools;
        private readonly bool bIsDocument;
        private readonly DataTable oDtEntries = new DataTable("TIMESHEET");
        private readonly DataGridView dgvEntries = new DataGridView();

        public frmWorkspaceDetails(bool bDocument, DataSet dsObjects, ref Tools roTools)
        {
            oTools = roTools;
            bIsDocument = bDocument;
            Text = "Timesheet";
            Size = new Size(640, 400);
            oDtEntries.Columns.Add("OBJECT_ID", typeof(int));
            oDtEntries.Columns.Add("OBJECT_NO", typeof(string));
            oDtEntries.Columns.Add("WORK_DATE", typeof(DateTime));
            oDtEntries.Columns.Add("HOURS", typeof(decimal));
            oDtEntries.Columns.Add("REMARKS", typeof(string));
            // Nothing is listed unless the first table has an OBJECT_ID column. The shown number
            // is DOC_NO when that column exists, otherwise the id again; each row starts at today
            // with 0 hours and an empty remark.
            if (dsObjects != null && dsObjects.Tables.Count > 0 && dsObjects.Tables[0].Columns.Contains("OBJECT_ID"))
                foreach (DataRow oRow in dsObjects.Tables[0].Rows)
                    oDtEntries.Rows.Add(oRow["OBJECT_ID"], dsObjects.Tables[0].Columns.Contains("DOC_NO") ? oRow["DOC_NO"] : oRow["OBJECT_ID"], DateTime.Today, 0m, string.Empty);
            dgvEntries.Dock = DockStyle.Fill;
            dgvEntries.AllowUserToAddRows = false;
            dgvEntries.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvEntries.DataSource = oDtEntries;
            // Grid columns exist only after binding completes, so the identity columns are made
            // read-only here; only the date, hours and remarks stay editable.
            dgvEntries.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn oCol in dgvEntries.Columns) oCol.ReadOnly = oCol.DataPropertyName == "OBJECT_ID" || oCol.DataPropertyName == "OBJECT_NO"; };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button btnSave = new Button { Text = "Save", Location = new Point(450, 6) };
            Button btnClose = new Button { Text = "Close", Location = new Point(540, 6) };
            btnSave.Click += btnSave_Click;
            btnClose.Click += (s, e) => Close();
            pnlButtons.Controls.AddRange(new Control[] { btnSave, btnClose });
            Controls.Add(dgvEntries);
            Controls.Add(pnlButtons);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits the cell still being edited so its value is in the table before the rows
                // are read.
                dgvEntries.EndEdit();
                // bIsDocument decides the OBJECT_TYPE for every row of this save.
                int iType = bIsDocument ? (int)NucleusEnumerators.Nucleus_Objects.Document : (int)NucleusEnumerators.Nucleus_Objects.TASK;
                SmallDb.InTransaction(oTools, (oConn, oTrans) =>
                {
                    // Rows with 0 or negative hours are skipped; for example, three rows with 2, 0
                    // and 1.5 hours give two inserts. The date is stored without its time part.
                    foreach (DataRow oRow in oDtEntries.Rows)
                        if (Convert.ToDecimal(oRow["HOURS"]) > 0)
                            SmallDb.Scalar(oConn, oTrans, "INSERT INTO TIMESHEET_ENTRY (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, WORK_DATE, HOURS, REMARKS) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                                oTools.LoginName, iType, Convert.ToInt32(oRow["OBJECT_ID"]), Convert.ToDateTime(oRow["WORK_DATE"]).Date, Convert.ToDecimal(oRow["HOURS"]), Convert.ToString(oRow["REMARKS"]));
                });
                // Reached only when the transaction call returns without throwing; on an error the
                // hours stay in the grid so the user can save again.
                foreach (DataRow oRow in oDtEntries.Rows) oRow["HOURS"] = 0m;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnSave_Click", "frmWorkspaceDetails", " Timesheet");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
