/*
 * A form that lists the fields of one genealogy view from OBJECT_GENO_FIELDS and lets the user
 * tick which ones are displayed. GenealogyID, CustomizeViewID and CustomizeObject must be set
 * before Load, which reads the rows; Save writes back only the changed ticks and sets
 * OperationStatus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Search;
using Shared;

namespace LevelManager
{
    // Chooses which fields the property view of a genealogy shows (OBJECT_GENO_FIELDS.DISPLAY); OperationStatus tells a saved change.
    public class frmObjectProperties : Form
    {
        private Tools oTools;
        public int CustomUICalledFrom;
        public int GenealogyID;
        public int CustomizeViewID;
        public int CustomizeObject;
        public bool CallForPersonalize;
        public bool OperationStatus;
        private readonly DataGridView dgvFields = new DataGridView();
        private DataTable oDtFields;

        public frmObjectProperties(ref Tools roTools)
        {
            oTools = roTools;
            Text = "View fields";
            Size = new Size(460, 420);
            StartPosition = FormStartPosition.CenterParent;
            dgvFields.Dock = DockStyle.Fill;
            dgvFields.AllowUserToAddRows = false;
            dgvFields.AllowUserToDeleteRows = false;
            dgvFields.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Only the DISPLAY check column can be edited.
            dgvFields.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn oCol in dgvFields.Columns) oCol.ReadOnly = oCol.DataPropertyName != "DISPLAY"; };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button btnSave = new Button { Text = "Save", Location = new Point(270, 6) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(360, 6), DialogResult = DialogResult.Cancel };
            btnSave.Click += btnSave_Click;
            pnlButtons.Controls.AddRange(new Control[] { btnSave, btnCancel });
            Controls.Add(dgvFields);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            Load += frmObjectProperties_Load;
        }

        private void frmObjectProperties_Load(object sender, EventArgs e)
        {
            try
            {
                // DISPLAY is turned into a boolean (1 is true, anything else or NULL is false) so
                // the grid shows a check box, and a NULL CUSTOMIZE_OBJECT counts as 0.
                oDtFields = SmallDb.Query(oTools,
                    "SELECT FIELD_NAME, (COALESCE(DISPLAY, 0) = 1) AS DISPLAY FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = @p0 AND VIEW_ID = @p1 AND COALESCE(CUSTOMIZE_OBJECT, 0) = @p2 ORDER BY FIELD_NAME",
                    GenealogyID, CustomizeViewID, CustomizeObject).Tables[0];
                dgvFields.DataSource = oDtFields;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmObjectProperties_Load", "frmObjectProperties", " LevelManager");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Ends the cell edit so the last tick is in the row before RowState is read.
                dgvFields.EndEdit();
                if (oDtFields != null)
                    foreach (DataRow oRow in oDtFields.Rows)
                        if (oRow.RowState == DataRowState.Modified)
                            SmallDb.Exec(oTools, "UPDATE OBJECT_GENO_FIELDS SET DISPLAY = @p3 WHERE GENO_KEY = @p0 AND VIEW_ID = @p1 AND FIELD_NAME = @p2 AND COALESCE(CUSTOMIZE_OBJECT, 0) = @p4",
                                GenealogyID, CustomizeViewID, Convert.ToString(oRow["FIELD_NAME"]), Convert.ToBoolean(oRow["DISPLAY"]) ? 1 : 0, CustomizeObject);
                // OperationStatus is set even when nothing was changed.
                OperationStatus = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnSave_Click", "frmObjectProperties", " LevelManager");
                // On failure the form stays open and OperationStatus keeps its value.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
