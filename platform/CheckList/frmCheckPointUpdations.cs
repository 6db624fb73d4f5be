/*
 * Shows the check points stored in OBJECT_CHECKLIST for one object type and id, and saves each
 * tick at once. The query runs on Load and binds to the grid. After binding, only IS_CHECKED stays
 * editable (nothing is when view-only), and CHECK_POINT_ID is hidden but kept for the update.
 * Ticking a box writes IS_CHECKED, the login name and the time to the database, then mirrors them
 * into the bound row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Search;
using Shared;

namespace CheckList
{
    // The check points of an object (OBJECT_CHECKLIST): each can be ticked, with who and when recorded.
    public class frmCheckPointUpdations : Form
    {
        private Tools oTools;
        private readonly int iObjectType;
        private readonly int iObjectId;
        private readonly bool bReadOnly;
        private readonly DataGridView dgvPoints = new DataGridView();
        private DataTable oDtPoints;

        public frmCheckPointUpdations(int iObjType, int iObjId, ref Tools roTools, bool bViewOnly)
        {
            oTools = roTools;
            iObjectType = iObjType;
            iObjectId = iObjId;
            bReadOnly = bViewOnly;
            Text = "Check list";
            dgvPoints.Dock = DockStyle.Fill;
            dgvPoints.AllowUserToAddRows = false;
            dgvPoints.AllowUserToDeleteRows = false;
            dgvPoints.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Columns are generated when the table is bound, so their read-only and visible flags
            // can only be set once binding completes.
            dgvPoints.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn oCol in dgvPoints.Columns)
                {
                    oCol.ReadOnly = bReadOnly || oCol.DataPropertyName != "IS_CHECKED";
                    oCol.Visible = oCol.DataPropertyName != "CHECK_POINT_ID";
                }
            };
            // A check box edit otherwise stays pending until the cell loses focus; committing on
            // the dirty state makes CellValueChanged fire on the click itself.
            dgvPoints.CurrentCellDirtyStateChanged += (s, e) => { if (dgvPoints.IsCurrentCellDirty) dgvPoints.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            dgvPoints.CellValueChanged += dgvPoints_CellValueChanged;
            Controls.Add(dgvPoints);
            Load += frmCheckPointUpdations_Load;
        }

        private void frmCheckPointUpdations_Load(object sender, EventArgs e)
        {
            try
            {
                // The comparison turns a null, 0 or 1 IS_CHECKED into true or false, giving the
                // grid a boolean column for its check boxes.
                oDtPoints = SmallDb.Query(oTools,
                    "SELECT CHECK_POINT_ID, CHECK_POINT, (COALESCE(IS_CHECKED, 0) = 1) AS IS_CHECKED, CHECKED_BY, CHECKED_ON FROM OBJECT_CHECKLIST WHERE OBJECT_TYPE = @p0 AND OBJECT_ID = @p1 ORDER BY CHECK_POINT_ID",
                    iObjectType, iObjectId).Tables[0];
                dgvPoints.DataSource = oDtPoints;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmCheckPointUpdations_Load", "frmCheckPointUpdations", " CheckList");
            }
        }

        private void dgvPoints_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only IS_CHECKED edits are saved; header-row events and changes in any other column
            // return here.
            if (e.RowIndex < 0 || dgvPoints.Columns[e.ColumnIndex].DataPropertyName != "IS_CHECKED") return;
            try
            {
                DataRow oRow = ((DataRowView)dgvPoints.Rows[e.RowIndex].DataBoundItem).Row;
                bool bChecked = Convert.ToBoolean(oRow["IS_CHECKED"]);
                // Unticking also records the user and time. CHECKED_ON uses the database's now(),
                // while the row shows the local clock.
                SmallDb.Exec(oTools, "UPDATE OBJECT_CHECKLIST SET IS_CHECKED = @p1, CHECKED_BY = @p2, CHECKED_ON = now() WHERE CHECK_POINT_ID = @p0",
                    Convert.ToInt32(oRow["CHECK_POINT_ID"]), bChecked ? 1 : 0, oTools.LoginName);
                oRow["CHECKED_BY"] = oTools.LoginName;
                oRow["CHECKED_ON"] = DateTime.Now;
                // AcceptChanges leaves the row unchanged, so the bound table holds no pending
                // edits.
                oRow.AcceptChanges();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "dgvPoints_CellValueChanged", "frmCheckPointUpdations", " CheckList");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
