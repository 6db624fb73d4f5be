/*
 * A dialog listing a characteristic's list values for picking one or several, narrowed to a
 * project's or personal folder's own values when those have any. The query runs on Load, so
 * iOrderID and Folder_ID must be set before the form is shown; rows already in dtExisting start
 * selected. OK copies the selected rows into coDs and their display texts into sLOVvalues.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Search;
using Shared;

namespace CustomProperties
{
    // Chooses list values of a characteristic (those of the project or the personal folder when given); coDs.Tables[0] holds the choice.
    public class frmSearchLOV : Form
    {
        private Tools oTools;
        private readonly int iClassId;
        private readonly int iCharId;
        private readonly DataTable oDtExisting;
        public string sLOVvalues = string.Empty;
        public bool WrenchDriveEnabled;
        public int GenoKey;
        public int iOrderID;
        public int Folder_ID;
        public bool bfromAddDocument;
        public bool bfromBulkUpdate;
        public DataSet coDs = new DataSet();
        private readonly DataGridView dgvLov = new DataGridView();

        public frmSearchLOV(ref Tools roTools, int iClass, int iChar, int iObjectType, int iObjectId, int iRevNo, DataTable dtExisting, bool bSingle)
        {
            oTools = roTools;
            iClassId = iClass;
            iCharId = iChar;
            oDtExisting = dtExisting;
            Text = "List of values";
            Size = new Size(480, 380);
            dgvLov.Dock = DockStyle.Fill;
            dgvLov.ReadOnly = true;
            dgvLov.AllowUserToAddRows = false;
            // bSingle limits the choice to one row.
            dgvLov.MultiSelect = !bSingle;
            dgvLov.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvLov.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button btnOK = new Button { Text = "OK", Location = new Point(290, 6) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(380, 6), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(dgvLov);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            Load += frmSearchLOV_Load;
        }

        private void frmSearchLOV_Load(object sender, EventArgs e)
        {
            try
            {
                // Each restriction applies only when its id is positive and the project or folder
                // has rows of its own: a project with values 7 and 9 linked shows just those,
                // while a project with none linked shows every value of the characteristic.
                DataTable oDt = SmallDb.Query(oTools,
                    "SELECT L.LOV_ID, L.LOV_VALUE, L.LOV_DISPLAY, L.LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR L WHERE L.CHAR_ID = @p0 AND (@p1 <= 0 OR L.CLASS_ID = @p1) " +
                    "AND (@p2 <= 0 OR NOT EXISTS (SELECT 1 FROM CUSTOM_PROJECT_LOV P WHERE P.ORDER_ID = @p2) OR EXISTS (SELECT 1 FROM CUSTOM_PROJECT_LOV P WHERE P.ORDER_ID = @p2 AND P.LOV_ID = L.LOV_ID)) " +
                    "AND (@p3 <= 0 OR NOT EXISTS (SELECT 1 FROM PERSONAL_FOLDER_CUSTOM_CHAR_LOV F WHERE F.FOLDER_ID = @p3) OR EXISTS (SELECT 1 FROM PERSONAL_FOLDER_CUSTOM_CHAR_LOV F WHERE F.FOLDER_ID = @p3 AND F.LOV_ID = L.LOV_ID)) ORDER BY L.LOV_DISPLAY",
                    iCharId, iClassId, iOrderID, Folder_ID).Tables[0];
                dgvLov.DataSource = oDt;
                // Clears the row the grid selects by itself on binding, so only the earlier choice
                // is marked.
                dgvLov.ClearSelection();
                // Rows whose LOV_ID is in the existing table are preselected; without a LOV_ID
                // column nothing is.
                if (oDtExisting != null && oDtExisting.Columns.Contains("LOV_ID"))
                    foreach (DataGridViewRow oRow in dgvLov.Rows)
                        if (oDtExisting.Select("LOV_ID = " + Convert.ToInt32(((DataRowView)oRow.DataBoundItem)["LOV_ID"])).Length > 0) oRow.Selected = true;
            }
            catch (Exception ex)
            {
                // A failed load leaves the grid unbound, and OK then returns without doing
                // anything.
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmSearchLOV_Load", "frmSearchLOV", " CustomProperties");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataTable oDt = dgvLov.DataSource as DataTable;
            if (oDt == null) return;
            // Clone copies only the columns, and ImportRow brings in each selected row with its
            // values.
            DataTable oDtChosen = oDt.Clone();
            foreach (DataGridViewRow oRow in dgvLov.SelectedRows) oDtChosen.ImportRow(((DataRowView)oRow.DataBoundItem).Row);
            // coDs is replaced only here; Cancel leaves the value it had.
            coDs = new DataSet();
            coDs.Tables.Add(oDtChosen);
            // sLOVvalues joins the display texts, not LOV_VALUE.
            sLOVvalues = string.Join(",", Array.ConvertAll(oDtChosen.Select(), r => Convert.ToString(r["LOV_DISPLAY"])));
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
