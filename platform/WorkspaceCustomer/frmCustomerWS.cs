/*
 * A small modal dialog. On Load it fills a drop-down with the approval codes for OrderID and
 * GenoKey; on OK it writes the chosen code into every row of the first input table. The caller
 * must set OrderID and GenoKey between construction and ShowDialog, because the list is read only
 * when the form loads. Afterwards the caller reads the changed rows from the data set it passed
 * in.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace WorkspaceCustomer
{
    // Sets the approval status of the rows of the input set (APP_STAT_CODE, VALUE_CHANGED 1) from the codes the project or genealogy allows.
    public class frmCustomerWS : Form
    {
        private Tools oTools;
        private readonly DataSet oDsInput;
        public int CallForBulkUpdate;
        public int GenoKey = -1;
        public int OrderID = -2;
        public int CalledForDocument;
        private readonly ComboBox cboStatus = new ComboBox();

        public frmCustomerWS(ref Tools roTools, ref DataSet roDsInput)
        {
            oTools = roTools;
            oDsInput = roDsInput;
            Text = "Approval status";
            Size = new Size(380, 130);
            StartPosition = FormStartPosition.CenterParent;
            cboStatus.Dock = DockStyle.Top;
            cboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button btnOK = new Button { Text = "OK", Location = new Point(190, 6) };
            // Cancel, or Esc through CancelButton, closes the form without touching the rows.
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(280, 6), DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(cboStatus);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            // Codes load at Load rather than in the constructor, so the keys set after
            // construction are the ones used.
            Load += frmCustomerWS_Load;
        }

        private void frmCustomerWS_Load(object sender, EventArgs e)
        {
            try
            {
                cboStatus.DisplayMember = "DESCRIPTION";
                cboStatus.ValueMember = "APP_STAT_CODE";
                cboStatus.DataSource = new CWTools(ref oTools).ApprovalCodes(OrderID, GenoKey);
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmCustomerWS_Load", "frmCustomerWS", " WorkspaceCustomer");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no code to choose or no input table the form just closes. A modal form closed
            // this way reports Cancel, and the rows stay unchanged.
            if (cboStatus.SelectedValue == null || oDsInput == null || oDsInput.Tables.Count == 0) { Close(); return; }
            DataTable oDt = oDsInput.Tables[0];
            // Missing columns are added, so callers can pass tables without them.
            if (!oDt.Columns.Contains("APP_STAT_CODE")) oDt.Columns.Add("APP_STAT_CODE", typeof(string));
            if (!oDt.Columns.Contains("VALUE_CHANGED")) oDt.Columns.Add("VALUE_CHANGED", typeof(int));
            foreach (DataRow oRow in oDt.Rows)
            {
                // Every row gets the same code.
                oRow["APP_STAT_CODE"] = cboStatus.SelectedValue.ToString();
                oRow["VALUE_CHANGED"] = 1;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
