/*
 * Shows a combo box of the USER_MSTR users with USERDISABLED 0, ordered by name. Pick returns the
 * LOGIN_NAME of the user chosen with OK, or null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>Picks one active user of USER_MSTR (reassign, forward).</summary>
    internal class frmSelectUser : Form
    {
        private readonly ComboBox cboUsers = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

        private frmSelectUser(Tools oTools, string sTitle)
        {
            Text = sTitle;
            Width = 320; Height = 120;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(cboUsers);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            DataSet oDs = new DataSet();
            string sErr = "";
            // The error text is not checked. When no table comes back, the combo stays unbound and
            // Pick returns null.
            oTools.GetData(oTools.Native, new[] { "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE USERDISABLED=0 ORDER BY USER_NAME" }, ref oDs, ref sErr);
            if (oDs.Tables.Count > 0)
            {
                cboUsers.DisplayMember = "USER_NAME";
                // The user sees USER_NAME, but the value handed back is LOGIN_NAME.
                cboUsers.ValueMember = "LOGIN_NAME";
                cboUsers.DataSource = oDs.Tables[0];
            }
        }

        internal static string Pick(Tools oTools, string sTitle)
        {
            using (var oFrm = new frmSelectUser(oTools, sTitle))
                return oFrm.ShowDialog() == DialogResult.OK && oFrm.cboUsers.SelectedValue != null ? oFrm.cboUsers.SelectedValue.ToString() : null;
        }
    }
}
