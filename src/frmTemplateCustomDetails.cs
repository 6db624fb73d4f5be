/*
 * Loads every class characteristic as a tickable row and returns the ticked rows to the caller.
 * The query pads each row with default values (TEMPLATE_ID null, CHAR_MODE 0, empty LOCATION,
 * CONTAINER and BOOKMARK_MSG, SIGNATURE and INITIAL 0). This lets the returned rows carry the
 * columns of a template mapping before any of them are filled. Load fills oDsChars and binds it.
 * OK reads the SELECTED flag back out of the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Document
{
    /// <summary>
    /// Picks class characteristics (CUSTOM_CLASS_CHAR_MSTR) to map on a template; the chosen rows are
    /// handed back in oRowSelectedvalues, with the columns of the template's custom mappings.
    /// </summary>
    public class frmTemplateCustomDetails : Form
    {
        private Tools oTools;
        private DataSet oDsChars = new DataSet();
        private DataGridView grdChars;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Holds the live rows of oDsChars, not copies; it is null when nothing was ticked or
        /// nothing loaded.
        /// </summary>
        public DataRow[] oRowSelectedvalues { get; set; }

        public frmTemplateCustomDetails(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            grdChars = new DataGridView { Name = "grdChars", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            btnOk = new Button { Name = "btnOk", Text = "OK" };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOk);
            btnOk.Click += new EventHandler(btnOk_Click);
            Controls.Add(grdChars);
            Controls.Add(pnlButtons);
            Name = "frmTemplateCustomDetails";
            Text = "Custom Properties";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(520, 360);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Load += new EventHandler(frmTemplateCustomDetails_Load);
        }

        private void frmTemplateCustomDetails_Load(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                string[] sSql = new string[] { "*,SELECT 0 AS SELECTED, CAST(NULL AS INT) AS TEMPLATE_ID, CUSTOM_CLASS_CHAR_MSTR.CLASS_ID, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID, 0 AS CHAR_MODE, '' AS LOCATION, '' AS CONTAINER, " +
                    "CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME, 0 AS SIGNATURE, 0 AS INITIAL, CUSTOM_CHAR_MSTR.DATA_TYPE, '' AS BOOKMARK_MSG " +
                    "FROM CUSTOM_CLASS_MSTR INNER JOIN CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CLASS_MSTR.CLASS_ID = CUSTOM_CLASS_CHAR_MSTR.CLASS_ID " +
                    "INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID ORDER BY CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME" };
                if (oTools.GetData(oTools.Native, sSql, ref oDsChars, ref sErr) != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Clears ReadOnly on every column so the grid can write SELECTED and the receiver
                // can fill the padded columns on the returned rows.
                foreach (DataColumn oCol in oDsChars.Tables[0].Columns) oCol.ReadOnly = false;
                // TrueValue 1 and FalseValue 0 match the integer literal 0 from the query, so a
                // tick stores 1 in SELECTED.
                grdChars.Columns.Add(new DataGridViewCheckBoxColumn { Name = "SELECTED", DataPropertyName = "SELECTED", HeaderText = "", TrueValue = 1, FalseValue = 0, Width = 30 });
                grdChars.Columns.Add(new DataGridViewTextBoxColumn { Name = "CLASS_NAME", DataPropertyName = "CLASS_NAME", HeaderText = "Class", ReadOnly = true });
                grdChars.Columns.Add(new DataGridViewTextBoxColumn { Name = "CHAR_NAME", DataPropertyName = "CHAR_NAME", HeaderText = "Characteristic", ReadOnly = true });
                grdChars.DataSource = oDsChars.Tables[0];
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmTemplateCustomDetails", " Document");
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Pushes a checkbox still in edit into its row; otherwise the last tick before OK
            // would be missed.
            grdChars.EndEdit();
            List<DataRow> lstRows = new List<DataRow>();
            // Guards against a load that failed before any table was created.
            if (oDsChars.Tables.Count > 0)
                foreach (DataRow oRow in oDsChars.Tables[0].Rows)
                    if (oRow["SELECTED"].ToString() == "1") lstRows.Add(oRow);
            oRowSelectedvalues = lstRows.Count > 0 ? lstRows.ToArray() : null;
            // OK is returned even when nothing was ticked; the caller has to test
            // oRowSelectedvalues for null.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
