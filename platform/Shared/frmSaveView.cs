/*
 * Stores a grid layout file in the vault and then records it as a named view in WS_VIEWS, all from
 * one small modal dialog. The constructor keeps the workspace type, active view, advanced-view
 * flag and file path, and builds the controls. The OK button runs Save, which does both steps in
 * order and returns 1 on success. The dialog closes with OK only after that success, so
 * IViewFileID can be read once ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Npgsql;

namespace Shared
{
    /// <summary>Saves a grid layout (the file sFilePath) as a named view of a workspace: the file goes into the vault and a
    /// WS_VIEWS row names it (TYPE the workspace, VIEW_TYPE the active view, ADV_VIEW_TYPE 1 for an advanced view,
    /// IS_PUBLIC as Enumerators.ViewType). IViewFileID is the vault file of the saved view, or 0.</summary>
    public class frmSaveView : Form
    {
        private Tools oTools;
        private int iActiveView, iType, iAdvancedView;
        private string sFilePath;
        private TextBox txtViewName;
        private CheckBox chkPublic;

        public int PreviewEnabled { get; set; }
        public int IViewFileID { get; private set; }

        public frmSaveView(ref Tools roTools, int viActiveView, int viLoadedFor, int viType, string vsFilePath, int viAdvancedView)
        {
            oTools = roTools;
            iActiveView = viActiveView;
            iType = viType;
            sFilePath = vsFilePath;
            iAdvancedView = viAdvancedView;
            Text = "Save view";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            Controls.Add(new Label { Text = "View name", Left = 10, Top = 14, Width = 80 });
            txtViewName = new TextBox { Left = 95, Top = 10, Width = 255 };
            chkPublic = new CheckBox { Text = "Public view", Left = 95, Top = 40, Width = 200 };
            Button btnOK = new Button { Text = "OK", Left = 190, Top = 72, Width = 75 };
            Button btnCancel = new Button { Text = "Cancel", Left = 275, Top = 72, Width = 75, DialogResult = DialogResult.Cancel };
            // Save shows its own message on failure and returns -1, so the dialog stays open and
            // the user can change the name or try again.
            btnOK.Click += (s, e) => { if (Save() == 1) { DialogResult = DialogResult.OK; Close(); } };
            Controls.AddRange(new Control[] { txtViewName, chkPublic, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private int Save()
        {
            string sErr = string.Empty;
            int iFileId = 0;
            try
            {
                // A blank or all-space name is raised as an exception so it goes through the same
                // message path as a database error; nothing has been stored yet at this point.
                if (txtViewName.Text.Trim().Length == 0)
                    throw new Exception("Enter a name for the view.");
                // The vault file is added before the row because the row needs its id. If the
                // insert then fails, the catch returns -1 and IViewFileID keeps its earlier value.
                if (new Utilities.DocumentTools(ref oTools).Add_File(ref iFileId, sFilePath, ref sErr, NucleusEnumerators.Document.DocumentType.REPORT_VIEW_SETTING_FILE) < 1)
                    throw new Exception(sErr);
                using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
                using (NpgsqlCommand oCmd = new NpgsqlCommand("INSERT INTO WS_VIEWS (FILE_ID, TYPE, VIEW_TYPE, IS_PUBLIC, VIEW_NAME, LOGIN_NAME, ADV_VIEW_TYPE) VALUES (@file, @type, @view, @public, @name, @login, @adv)", oConn))
                {
                    oCmd.Parameters.AddWithValue("file", iFileId);
                    oCmd.Parameters.AddWithValue("type", iType);
                    // VIEW_TYPE is sent as text, while TYPE stays an integer.
                    oCmd.Parameters.AddWithValue("view", iActiveView.ToString());
                    oCmd.Parameters.AddWithValue("public", (int)(chkPublic.Checked ? Enumerators.ViewType.PUBLIC : Enumerators.ViewType.PRIVATE));
                    oCmd.Parameters.AddWithValue("name", txtViewName.Text.Trim());
                    oCmd.Parameters.AddWithValue("login", oTools.LoginName ?? string.Empty);
                    // Only exactly 1 marks an advanced view; 0, 2 or any other value is stored as
                    // "0".
                    oCmd.Parameters.AddWithValue("adv", iAdvancedView == 1 ? "1" : "0");
                    oConn.Open();
                    oCmd.ExecuteNonQuery();
                }
                IViewFileID = iFileId;
                return 1;
            }
            catch (Exception ex)
            {
                // The message is shown before logging, and a failure of the log call itself is
                // swallowed so it cannot replace the original error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Save", "frmSaveView", "Shared");
                }
                catch { }
                return -1;
            }
        }
    }
}
