/*
 * A modal grid that lets the user edit the VALUE of each characteristic row handed in through
 * Datasourse, then checks the mandatory ones and saves through Custom.SaveCustomCharValues. The
 * caller sets ObjectId, RevisionNumber, ObjectType and IsUpdatable before showing it and reads
 * bSaveSucceed afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    // Edits the values (VALUE) of the characteristic rows of Datasourse and saves them for the object's revision.
    public class frmCUstomCharValues : Form
    {
        private Tools oTools;
        private readonly Button btnApplyOwner;
        /// <summary>
        /// Stays 1 unless the four-argument constructor passes a lower level, which makes VALUE
        /// read-only.
        /// </summary>
        private readonly int iPermittedSecurity = 1;
        public int ObjectId;
        public int RevisionNumber;
        public int ObjectType;
        public int IsUpdatable = 1;
        public int IsFromDocDetails;
        public bool bSaveSucceed;
        private DataSet oDsChars;
        private readonly DataGridView dgvChars = new DataGridView();
        private readonly Button btnSave = new Button();

        public DataSet Datasourse
        {
            get { return oDsChars; }
            set
            {
                oDsChars = value;
                // Binds the first table; the grid's columns are then set up again in
                // DataBindingComplete.
                dgvChars.DataSource = oDsChars != null && oDsChars.Tables.Count > 0 ? oDsChars.Tables[0] : null;
            }
        }

        public frmCUstomCharValues(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Custom properties";
            Size = new Size(520, 400);
            StartPosition = FormStartPosition.CenterParent;
            dgvChars.Dock = DockStyle.Fill;
            dgvChars.AllowUserToAddRows = false;
            dgvChars.AllowUserToDeleteRows = false;
            dgvChars.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvChars.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn oCol in dgvChars.Columns)
                {
                    // Only the description and the value are shown; VALUE is editable only when
                    // IsUpdatable is 1 and the security level is at least 1.
                    oCol.Visible = oCol.DataPropertyName == "FIELD_DESC" || oCol.DataPropertyName == "VALUE";
                    oCol.ReadOnly = oCol.DataPropertyName != "VALUE" || IsUpdatable != 1 || iPermittedSecurity < 1;
                }
            };
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            btnSave.Text = "Save"; btnSave.Location = new Point(320, 6); btnSave.Click += btnSave_Click;
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(410, 6), DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.AddRange(new Control[] { btnSave, btnCancel });
            Controls.Add(dgvChars);
            Controls.Add(pnlButtons);
            // Pressing Enter runs the same save as the button.
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }

        public frmCUstomCharValues(ref Tools roTools, ref Button rbtnApply, int iPermittedDocSecurity, int iUpdateApprovalStatusCode) : this(ref roTools)
        {
            btnApplyOwner = rbtnApply;
            iPermittedSecurity = iPermittedDocSecurity;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            // Commits an edit still open in a cell so its text is in the row before the checks.
            dgvChars.EndEdit();
            if (oDsChars == null || oDsChars.Tables.Count == 0) { Close(); return; }
            // The first mandatory row with a blank or whitespace value stops the save with a
            // message and leaves the form open.
            foreach (DataRow oRow in oDsChars.Tables[0].Select("IS_MANDATORY = 1"))
                if (Convert.ToString(oRow["VALUE"]).Trim().Length == 0)
                {
                    MessageBox.Show(Convert.ToString(oRow["FIELD_DESC"]) + ": a value is required.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            // A new Custom is built over the same Tools; bSaveSucceed is what ShowCustomCharValues
            // turns into 1 or 0.
            bSaveSucceed = new Custom(ref oTools).SaveCustomCharValues(ObjectType, ObjectId, RevisionNumber, oDsChars.Tables[0], ref sErr) == 1;
            if (!bSaveSucceed)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The caller's apply button, when one was passed in, is enabled only after a
            // successful save.
            if (btnApplyOwner != null) btnApplyOwner.Enabled = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
