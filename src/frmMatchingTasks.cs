/*
 * Shows the caller's MATCHING_TASKS rows in a grid with a Link tick box bound to ICHK, and writes
 * the ticks straight into that table. The constructor only stores its arguments. Load builds the
 * columns and the binding, so CalledFromBulkDocumentHandling must be set before the form is shown.
 * OK commits any pending edit, accepts the table's changes and sets iRet to 1; any other way of
 * closing leaves -3.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace Document
{
    // The tasks whose document number matches the documents being added (MATCHING_TASKS): the user
    // ticks (ICHK) the tasks each document is to be linked to.
    public class frmMatchingTasks : Form
    {
        private Tools oTools;
        /// <summary>
        /// Only the value 1 makes the Link column editable; any other value shows the ticks
        /// read-only.
        /// </summary>
        private int iAllowCheck = 0;
        private DataSet oDSSelected = null;

        public DataSet oDsDocDetailsRef = null;
        /// <summary>
        /// Read by the caller after the form closes: 1 after OK, otherwise it keeps -3.
        /// </summary>
        public int iRet = -3;
        public bool CalledFromBulkDocumentHandling { get; set; }

        private DataGridView grdTasks;
        private Button btnOK;
        private Button btnCancel;

        public frmMatchingTasks(ref Tools roTools, DataSet oDsNucleusRef, int viAllowCheck, DataSet oDsSelected)
        {
            oTools = roTools;
            // Holds the caller's DataSet itself, not a copy, so the ICHK column and ticks added
            // here appear in the caller's table.
            oDsDocDetailsRef = oDsNucleusRef;
            iAllowCheck = viAllowCheck;
            oDSSelected = oDsSelected;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            grdTasks = new DataGridView();
            btnOK = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)grdTasks).BeginInit();
            SuspendLayout();
            grdTasks.Location = new Point(12, 12);
            grdTasks.Size = new Size(600, 280);
            grdTasks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdTasks.AutoGenerateColumns = false;
            grdTasks.AllowUserToAddRows = false;
            grdTasks.AllowUserToDeleteRows = false;
            grdTasks.RowHeadersVisible = false;
            grdTasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdTasks.Name = "grdTasks";
            btnOK.Location = new Point(456, 302);
            btnOK.Size = new Size(75, 25);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(537, 302);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(624, 339);
            Controls.AddRange(new Control[] { grdTasks, btnOK, btnCancel });
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmMatchingTasks";
            Text = "Matching Tasks";
            Load += new EventHandler(frmMatchingTasks_Load);
            ((System.ComponentModel.ISupportInitialize)grdTasks).EndInit();
            ResumeLayout(false);
        }

        private void frmMatchingTasks_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable oDt = oDsDocDetailsRef.Tables["MATCHING_TASKS"];
                // A missing ICHK is added as an integer column, so every existing row starts with
                // DBNull there.
                if (!oDt.Columns.Contains("ICHK")) oDt.Columns.Add("ICHK", typeof(int));
                // An existing ICHK column may hold text; the tick values below then become
                // "1"/"0", so the grid writes values of the column's own type.
                bool bText = oDt.Columns["ICHK"].DataType == typeof(string);
                DataGridViewCheckBoxColumn oChk = new DataGridViewCheckBoxColumn();
                oChk.DataPropertyName = "ICHK";
                oChk.Name = "ICHK";
                oChk.HeaderText = "Link";
                oChk.TrueValue = bText ? (object)"1" : 1;
                oChk.FalseValue = bText ? (object)"0" : 0;
                oChk.ReadOnly = iAllowCheck != 1;
                oChk.Width = 40;
                grdTasks.Columns.Add(oChk);
                foreach (string[] asCol in new[] { new[] { "TASK_NAME", "Task" }, new[] { "DOC_NO", "Task Document No." }, new[] { "SHEET_NO", "Sheet No." },
                                                   new[] { "DOCUMENT_NO", "Document No." }, new[] { "DOCUMENT_SHEET_NO", "Document Sheet No." } })
                {
                    // Columns absent from the table are skipped rather than bound, so the grid
                    // shows only fields the table actually has.
                    if (!oDt.Columns.Contains(asCol[0])) continue;
                    DataGridViewTextBoxColumn oCol = new DataGridViewTextBoxColumn();
                    oCol.DataPropertyName = asCol[0];
                    oCol.Name = asCol[0];
                    oCol.HeaderText = asCol[1];
                    oCol.ReadOnly = true;
                    oCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    grdTasks.Columns.Add(oCol);
                }
                // With selected UNIQUE_ID values 5 and 12, the filter below reads "UNIQUE_ID IN
                // (5,12)", each value first passing through oTools.ConvertToInt. Outside bulk
                // mode, or with no selected rows, every row stays visible.
                DataView oDv = new DataView(oDt);
                // From the bulk screen only the tasks of the documents selected there are offered.
                if (CalledFromBulkDocumentHandling && oDSSelected != null && oDSSelected.Tables.Count > 0 && oDSSelected.Tables[0].Rows.Count > 0
                    && oDt.Columns.Contains("UNIQUE_ID"))
                    oDv.RowFilter = "UNIQUE_ID IN (" + string.Join(",", oDSSelected.Tables[0].AsEnumerable().Select(r => oTools.ConvertToInt(r["UNIQUE_ID"].ToString()).ToString())) + ")";
                grdTasks.DataSource = oDv;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The log call has its own empty catch, so a logging failure cannot escape the
                // Load handler after the message has been shown.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmMatchingTasks", " Document"); }
                catch { }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit and then EndCurrentEdit push a tick that is still being edited into its
            // DataRow, so the last click is included in AcceptChanges.
            grdTasks.EndEdit();
            if (BindingContext[grdTasks.DataSource] != null) BindingContext[grdTasks.DataSource].EndCurrentEdit();
            // Clears the rows' modified state, so the caller must read the ICHK values rather than
            // look for changed rows.
            oDsDocDetailsRef.Tables["MATCHING_TASKS"].AcceptChanges();
            iRet = 1;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            iRet = -3;
            Close();
        }
    }
}
