/*
 * Dialogs for settings and selections that read and write the database through Tools and UtilData.
 * They pick mail recipients and send through MailTools, edit a workflow team's mail rows, tick
 * user groups, show one user's details, maintain STAMP_CONFIG and store the user's working folder.
 * Each form builds its controls in its constructor. Forms that need data from the caller (oDsMail,
 * oDsGroups) read it in Load, so the caller must set that property between construction and
 * ShowDialog. Results go back through DialogResult OK and the public DataSet properties, or
 * straight to the database; the Cancel and Close buttons write nothing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>Lets the user choose the users a mail goes to (_W_SEARCH_RESULT_SEL) and send it.</summary>
    public class frmSelectUsersAdvanced : Form
    {
        public DataGridView grdUsers;
        public TextBox txtSubject;
        public TextBox txtMessage;
        public Button btnSend;
        public Button btnCancel;
        private Tools oTools;
        /// <summary>
        /// The caller's user set, shown in grdUsers; Send needs LOGIN_NAME in its first table and
        /// also reads _W_SEARCH_RESULT_SEL and EXT_MAIL_ID when they are present.
        /// </summary>
        private DataSet oDsUsers;
        /// <summary>
        /// Only the IDOC_ID of the first row of its first table is used, as the object id the mail
        /// is sent against.
        /// </summary>
        private DataSet oDsObjects;
        private string sOperation;

        public int IForDocUpdationMail { get; set; }
        public bool BShowMailConfigure { get; set; }
        /// <summary>
        /// Passed to SendMail as the mail's object type; it stays empty unless the caller sets it
        /// before the user presses Send.
        /// </summary>
        public string SObjectType { get; set; } = string.Empty;

        public frmSelectUsersAdvanced(ref Tools roTools, ref DataSet roDsUsers, string sSubject, string sMessage, ref DataSet roDsObjects, NucleusEnumerators.Nucleus_Objects eObject, string vsOperation)
        {
            // The ref parameters hand over the caller's objects, so ticks made in the grid change
            // the caller's user DataSet itself.
            oTools = roTools;
            oDsUsers = roDsUsers;
            oDsObjects = roDsObjects;
            sOperation = vsOperation;
            Text = "Select Users";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 420);
            grdUsers = new DataGridView { Left = 10, Top = 10, Width = 500, Height = 200, AllowUserToAddRows = false };
            txtSubject = new TextBox { Left = 10, Top = 220, Width = 500, Text = sSubject };
            txtMessage = new TextBox { Left = 10, Top = 250, Width = 500, Height = 120, Multiline = true, Text = sMessage };
            btnSend = new Button { Text = "Send", Left = 350, Top = 380, Width = 75 };
            btnCancel = new Button { Text = "Cancel", Left = 435, Top = 380, Width = 75, DialogResult = DialogResult.Cancel };
            btnSend.Click += (s, e) => Send();
            Controls.AddRange(new Control[] { grdUsers, txtSubject, txtMessage, btnSend, btnCancel });
            CancelButton = btnCancel;
            // The grid binds to the caller's table directly, so the values Send reads are the ones
            // the user edited.
            if (oDsUsers != null && oDsUsers.Tables.Count > 0) grdUsers.DataSource = oDsUsers.Tables[0];
        }

        private void Send()
        {
            string sErr = string.Empty;
            MailTools oMail = new MailTools(ref oTools);
            DataSet oDsMail = new DataSet();
            oMail.CreateMailDatasetTemplate(ref oDsMail, ref sErr);
            // Commits the cell being edited, such as a just-ticked selection box, so its value
            // reaches the row before the loop reads it.
            grdUsers.EndEdit();
            foreach (DataRow oDr in oDsUsers.Tables[0].Rows)
            {
                // A deleted row's fields cannot be read in their current version, so such rows are
                // skipped.
                if (oDr.RowState == DataRowState.Deleted) continue;
                // With the selection column present, only rows holding "1" or "True" (how
                // Convert.ToString renders a true boolean) become recipients, and 0, False or
                // DBNull leave a row out; without the column every row is a recipient.
                if (oDr.Table.Columns.Contains("_W_SEARCH_RESULT_SEL") && Convert.ToString(oDr["_W_SEARCH_RESULT_SEL"]) != "1" && Convert.ToString(oDr["_W_SEARCH_RESULT_SEL"]) != "True") continue;
                // Each recipient becomes a row of the template's TO table, carrying LOGIN_NAME
                // and, when the source has it, EXT_MAIL_ID.
                DataRow oDrTo = oDsMail.Tables["TO"].NewRow();
                oDrTo["LOGIN_NAME"] = oDr["LOGIN_NAME"];
                if (oDr.Table.Columns.Contains("EXT_MAIL_ID")) oDrTo["EXT_MAIL_ID"] = oDr["EXT_MAIL_ID"];
                oDsMail.Tables["TO"].Rows.Add(oDrTo);
            }
            // Stays -1 when the objects set is missing, empty or has no IDOC_ID column.
            int iObjectId = -1;
            if (oDsObjects != null && oDsObjects.Tables.Count > 0 && oDsObjects.Tables[0].Rows.Count > 0 && oDsObjects.Tables[0].Columns.Contains("IDOC_ID"))
                iObjectId = UtilData.ToInt(oDsObjects.Tables[0].Rows[0]["IDOC_ID"]);
            // Any result other than 1 is a failure: its error text is shown and the dialog stays
            // open with the user's edits, so the send can be tried again.
            if (oMail.SendMail(oTools.LoginName, oDsMail, txtSubject.Text, txtMessage.Text, 0, SObjectType, iObjectId, Enumerators.Mail.ExternalMailList.DOC_MGMT, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Setting DialogResult closes the modal dialog; only a successful send reaches here.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>The mails a workflow team sends at each stage (oDsMail Tables[0]: the rows to edit).</summary>
    public class frmConfigureMail : Form
    {
        public DataGridView grdMail;
        public Button btnOk;
        public Button btnCancel;
        /// <summary>
        /// The copy the grid edits; oDsMail is replaced by it only on OK, so Cancel leaves the
        /// caller's DataSet as it was.
        /// </summary>
        private DataSet oDsEdited;

        public DataSet oDsMail { get; set; }

        public frmConfigureMail(int iTeamId, ref Tools roTools, int iMenuAccess, int iObjectId, int iStageId, int iObjectLevel)
        {
            Text = "Configure Mail";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            // A menu access of 0 makes the grid read-only; OK then hands back an unchanged copy.
            grdMail = new DataGridView { Left = 10, Top = 10, Width = 500, Height = 260, AllowUserToAddRows = true, ReadOnly = iMenuAccess == 0 };
            btnOk = new Button { Text = "OK", Left = 350, Top = 282, Width = 75 };
            btnCancel = new Button { Text = "Cancel", Left = 435, Top = 282, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                grdMail.EndEdit();
                // If oDsMail was null at Load there is no copy, and oDsMail stays as it was.
                if (oDsEdited != null) oDsMail = oDsEdited;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { grdMail, btnOk, btnCancel });
            CancelButton = btnCancel;
            Load += (s, e) =>
            {
                // oDsMail must be set before the form is shown, because Load is where it is read.
                if (oDsMail == null) return;
                // Copy takes schema and data, so edited and added rows stay in the copy until OK.
                oDsEdited = oDsMail.Copy();
                if (oDsEdited.Tables.Count > 0) grdMail.DataSource = oDsEdited.Tables[0];
            };
        }
    }

    /// <summary>Lets the user tick user groups (oDsGroups Tables[0]: CHK, GROUP_CODE, GROUP_DESC).</summary>
    public class frmGroupList : Form
    {
        public DataGridView grdGroups;
        public Button btnOk;
        private Tools oTools;
        /// <summary>
        /// When false, ticking one group clears the others (see the handler in LoadGroups).
        /// </summary>
        private bool bMultiSelect;

        /// <summary>
        /// On input, the groups already chosen: rows with GROUP_CODE, and CHK 1 if a CHK column
        /// exists. After Load, the full group list, with CHK marking the choice.
        /// </summary>
        public DataSet oDsGroups { get; set; }

        public frmGroupList(ref Tools roTools, bool vbMultiSelect)
        {
            oTools = roTools;
            bMultiSelect = vbMultiSelect;
            Text = "User Groups";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 320);
            grdGroups = new DataGridView { Left = 10, Top = 10, Width = 380, Height = 260, AllowUserToAddRows = false };
            btnOk = new Button { Text = "OK", Left = 315, Top = 282, Width = 75, DialogResult = DialogResult.OK };
            // Commits a pending cell edit before the OK DialogResult closes the form, so the last
            // tick is kept.
            btnOk.Click += (s, e) => grdGroups.EndEdit();
            Controls.AddRange(new Control[] { grdGroups, btnOk });
            Load += (s, e) => LoadGroups();
        }

        private void LoadGroups()
        {
            // Every group starts unticked; the caller's choice is laid over it below.
            DataTable oDtAll = UtilData.Query(oTools, "SELECT 0 AS CHK, GROUP_CODE, GROUP_DESC FROM USER_GROUP_MSTR ORDER BY GROUP_CODE");
            if (oDsGroups != null && oDsGroups.Tables.Count > 0 && oDsGroups.Tables[0].Columns.Contains("GROUP_CODE"))
            {
                // For each group, a filter on the caller's table looks for its code, with quotes
                // doubled for the filter syntax: code O'N becomes 'O''N'. A match ticks the group;
                // if the caller's table has CHK, only rows with CHK 1 count.
                foreach (DataRow oDr in oDtAll.Rows)
                    if (oDsGroups.Tables[0].Select("GROUP_CODE = '" + Convert.ToString(oDr["GROUP_CODE"]).Replace("'", "''") + "'"
                        + (oDsGroups.Tables[0].Columns.Contains("CHK") ? " AND CHK = 1" : "")).Length > 0)
                        oDr["CHK"] = 1;
            }
            // The caller's set is replaced by a new one holding the full list, so after the dialog
            // the caller reads the ticks from oDsGroups.Tables[0].
            oDsGroups = new DataSet();
            oDsGroups.Tables.Add(oDtAll);
            grdGroups.DataSource = oDtAll;
            grdGroups.CellValueChanged += (s, e) =>
            {
                // Other rows are cleared only in single-select mode and only when this row has
                // just become ticked. Clearing sets CHK to 0, which this check lets through
                // without further action. Example: ticking row 2 while row 0 is ticked sets row 0
                // to 0.
                if (bMultiSelect || e.RowIndex < 0 || Convert.ToString(oDtAll.Rows[e.RowIndex]["CHK"]) != "1") return;
                for (int i = 0; i < oDtAll.Rows.Count; i++)
                    if (i != e.RowIndex) oDtAll.Rows[i]["CHK"] = 0;
            };
        }
    }

    /// <summary>A user's basic details (USER_MSTR).</summary>
    public class frmBasicDetails : Form
    {
        public frmBasicDetails(ref Tools roTools, string sLoginName)
        {
            Text = "User Details - " + sLoginName;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 300);
            DataGridView grd = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            // The login name goes in as the parameter l, not into the SQL text; an unknown login
            // shows an empty grid.
            grd.DataSource = UtilData.Query(roTools, "SELECT LOGIN_NAME, USER_NAME, EXT_MAIL_ID FROM USER_MSTR WHERE LOGIN_NAME = @l", "l", sLoginName);
            Controls.Add(grd);
        }
    }

    /// <summary>The stamps the program affixes to PDF renditions (STAMP_CONFIG).</summary>
    public class frmStampingConfiguration : Form
    {
        public DataGridView grdStamps;
        public Button btnSave;
        public Button btnClose;
        private Tools oTools;
        /// <summary>
        /// Loaded in Load; Save walks its rows by RowState, so the grid's changes must stay pending
        /// in it until AcceptChanges.
        /// </summary>
        private DataTable oDtStamps;

        public frmStampingConfiguration(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Stamping Configuration";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 320);
            grdStamps = new DataGridView { Left = 10, Top = 10, Width = 500, Height = 260 };
            btnSave = new Button { Text = "Save", Left = 350, Top = 282, Width = 75 };
            btnClose = new Button { Text = "Close", Left = 435, Top = 282, Width = 75, DialogResult = DialogResult.Cancel };
            btnSave.Click += (s, e) => Save();
            Controls.AddRange(new Control[] { grdStamps, btnSave, btnClose });
            CancelButton = btnClose;
            Load += (s, e) =>
            {
                oDtStamps = UtilData.Query(oTools, "SELECT STAMP_ID, STAMP_TEXT, POSITION, APP_STAT_CODE FROM STAMP_CONFIG ORDER BY STAMP_ID");
                // STAMP_ID is assigned by the INSERT in Save, so the user cannot type it.
                oDtStamps.Columns["STAMP_ID"].ReadOnly = true;
                grdStamps.DataSource = oDtStamps;
            };
        }

        private void Save()
        {
            try
            {
                grdStamps.EndEdit();
                // the row being edited holds its values until it is ended: then it is Modified or Added
                BindingContext[oDtStamps].EndCurrentEdit();
                // Each row becomes one statement chosen by its state, and unchanged rows are
                // skipped. A new stamp takes the highest stored id plus one inside the INSERT:
                // with ids 1 to 7 stored, a first new row gets 8 and a second 9; on an empty table
                // COALESCE gives 1.
                foreach (DataRow oDr in oDtStamps.Rows)
                {
                    // A deleted row keeps only its original version, so its id must be read with
                    // DataRowVersion.Original.
                    if (oDr.RowState == DataRowState.Deleted)
                        UtilData.Execute(oTools, "DELETE FROM STAMP_CONFIG WHERE STAMP_ID = @i", "i", UtilData.ToInt(oDr["STAMP_ID", DataRowVersion.Original]));
                    else if (oDr.RowState == DataRowState.Added)
                        UtilData.Execute(oTools, "INSERT INTO STAMP_CONFIG (STAMP_ID, STAMP_TEXT, POSITION, APP_STAT_CODE) SELECT COALESCE(MAX(STAMP_ID), 0) + 1, @t, @p, @a FROM STAMP_CONFIG",
                            "t", Convert.ToString(oDr["STAMP_TEXT"]), "p", Convert.ToString(oDr["POSITION"]), "a", Convert.ToString(oDr["APP_STAT_CODE"]));
                    else if (oDr.RowState == DataRowState.Modified)
                        UtilData.Execute(oTools, "UPDATE STAMP_CONFIG SET STAMP_TEXT = @t, POSITION = @p, APP_STAT_CODE = @a WHERE STAMP_ID = @i",
                            "t", Convert.ToString(oDr["STAMP_TEXT"]), "p", Convert.ToString(oDr["POSITION"]), "a", Convert.ToString(oDr["APP_STAT_CODE"]), "i", UtilData.ToInt(oDr["STAMP_ID"]));
                }
                // Marks all rows Unchanged and drops deleted ones, so a second Save does not
                // repeat these statements.
                oDtStamps.AcceptChanges();
                MessageBox.Show("The stamps have been saved.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The logging call is wrapped so that a failure while logging cannot stop the
                // message from being shown.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "Save", "frmStampingConfiguration", " Utilities"); } catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }

    /// <summary>The user's local working folder for documents (USER_MSTR.DEFAULT_CHECK_OUT_PATH).</summary>
    public class WrenchDrivePathConfiguration : Form
    {
        public TextBox txtPath;
        public Button btnBrowse;
        public Button btnOk;
        public Button btnCancel;
        private Tools oTools;

        public WrenchDrivePathConfiguration(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Drive Path Configuration";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 90);
            txtPath = new TextBox { Left = 10, Top = 12, Width = 375 };
            btnBrowse = new Button { Text = "...", Left = 390, Top = 10, Width = 40 };
            btnOk = new Button { Text = "OK", Left = 270, Top = 50, Width = 75 };
            btnCancel = new Button { Text = "Cancel", Left = 355, Top = 50, Width = 75, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += (s, e) =>
            {
                // The browser opens at the folder already typed, and the box changes only when the
                // user confirms a folder.
                using (FolderBrowserDialog oDlg = new FolderBrowserDialog { SelectedPath = txtPath.Text })
                    if (oDlg.ShowDialog(this) == DialogResult.OK) txtPath.Text = oDlg.SelectedPath;
            };
            btnOk.Click += (s, e) =>
            {
                // The trimmed path is stored for the logged-in user only; Cancel leaves the stored
                // path unchanged.
                UtilData.Execute(oTools, "UPDATE USER_MSTR SET DEFAULT_CHECK_OUT_PATH = @p WHERE LOGIN_NAME = @l", "p", txtPath.Text.Trim(), "l", oTools.LoginName);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { txtPath, btnBrowse, btnOk, btnCancel });
            CancelButton = btnCancel;
            // Convert.ToString turns a missing row or a null column into an empty string, so the
            // box is simply empty then.
            Load += (s, e) => txtPath.Text = Convert.ToString(UtilData.Scalar(oTools, "SELECT DEFAULT_CHECK_OUT_PATH FROM USER_MSTR WHERE LOGIN_NAME = @l", "l", oTools.LoginName));
        }
    }
}
