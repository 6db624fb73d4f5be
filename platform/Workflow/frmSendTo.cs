/*
 * Sends every row of the first table of a data set on from its current workflow stage. For
 * information, it instead gives the chosen users copies of the sender's open routing row.
 * btnTo_Click fills dtRecipients, which the copy path needs before btnSend_Click runs.
 * btnSend_Click resolves each row's run and routing, hands the row to the routing sender or to
 * SendCopy, and collects one error line for each row that fails. SendCopy writes the copies for
 * one routing in a single transaction, so a routing gets copies for all recipients or for none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>
    /// Sending several workspace rows at once to their next stages, with one comment; the rows that fail are listed.
    /// For information (bForInformation): a copy of each row goes to the users picked, in their workspaces; the sender's routing stays as it is.
    /// </summary>
    public class frmSendTo : Form
    {
        private Tools oTools;
        private DataSet oDsObjects;
        private readonly string sObjectType;
        private readonly bool bForInformation;
        private readonly TextBox txtComments = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private readonly TextBox txtTo = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly Button btnTo = new Button { Text = "To...", Dock = DockStyle.Left, Width = 70 };
        private readonly Button btnSend = new Button { Text = "Send", Dock = DockStyle.Bottom };
        private DataTable dtRecipients;

        public frmSendTo(ref Tools roTools, ref DataSet roDsObjects, string sObjectType, bool bForInformation, NucleusEnumerators.Nucleus_Objects eObject)
        {
            oTools = roTools;
            oDsObjects = roDsObjects;
            this.sObjectType = sObjectType;
            this.bForInformation = bForInformation;
            Text = bForInformation ? "Send a copy" : "Send";
            Width = 380; Height = 200;
            StartPosition = FormStartPosition.CenterParent;
            // The fill box is added before the docked controls, so that under WinForms docking the
            // label, the recipient panel and the Send button claim their edges first and the
            // comments take the space that is left.
            Controls.Add(txtComments);
            Controls.Add(new Label { Text = "Comments", Dock = DockStyle.Top });
            if (bForInformation)
            {
                Panel pnlTo = new Panel { Dock = DockStyle.Top, Height = 24 };
                pnlTo.Controls.Add(txtTo);
                pnlTo.Controls.Add(btnTo);
                Controls.Add(pnlTo);
                btnTo.Click += btnTo_Click;
            }
            Controls.Add(btnSend);
            btnSend.Click += btnSend_Click;
        }

        private void btnTo_Click(object sender, EventArgs e)
        {
            // Lists every enabled user except the one logged in. A null login name becomes an
            // empty string, which leaves all enabled users in the list.
            DataTable dtUsers = new cWFData(oTools).Table("SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE USERDISABLED=0 AND LOGIN_NAME<>@l ORDER BY USER_NAME", "l", oTools.LoginName ?? "");
            DataTable dtPicked = frmPickRows.Pick("Send a copy to", dtUsers, true);
            // Cancelling the pick keeps the recipients and the text of the previous pick.
            if (dtPicked == null) return;
            dtRecipients = dtPicked;
            List<string> lstNames = new List<string>();
            foreach (DataRow oRow in dtRecipients.Rows) lstNames.Add(oRow["USER_NAME"].ToString());
            txtTo.Text = string.Join("; ", lstNames);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            cWorkFlow oWF = new cWorkFlow(ref oTools);
            cSendObjects oSend = new cSendObjects(ref oTools);
            // Checked before the loop, so a copy send without recipients touches no row.
            if (bForInformation && (dtRecipients == null || dtRecipients.Rows.Count == 0))
            {
                MessageBox.Show("Select the users to send a copy to.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string sFailed = "";
            foreach (DataRow oRow in oDsObjects.Tables[0].Rows)
            {
                string sErr = "";
                int iRunId = -1, iRoutingId = -1;
                // RowRouting fills the run and routing ids, and a row it cannot resolve gets a
                // fixed message. Only a result of 1 from SendCopy or Send skips the failure line
                // below, so 0 and -1 are both reported with their sErr.
                if (!oWF.RowRouting(oRow, sObjectType, ref iRunId, ref iRoutingId)) sErr = "The object has no workflow.";
                else if (bForInformation) { if (SendCopy(iRoutingId, ref sErr) == 1) continue; }
                else if (oSend.Send(iRunId, iRoutingId, -1, txtComments.Text, ref sErr) == 1) continue;
                // Example: a row with DOC_NO D-17 for which the user has no open routing row adds
                // "D-17: You are not a user of the current stage of this workflow.". Without a
                // DOC_NO column only the message is listed.
                sFailed += (oRow.Table.Columns.Contains("DOC_NO") ? oRow["DOC_NO"] + ": " : "") + sErr + Environment.NewLine;
            }
            if (sFailed.Length > 0) MessageBox.Show(sFailed, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The dialog ends with OK even when some or all rows failed; the failures are reported
            // only in the message above.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Gives each recipient an open row of the sender's routing, marked as a copy for information (ROUTE_SUB_TYPE 2,
        /// which the workspace counts apart); it neither holds nor moves the stage.
        /// </summary>
        private int SendCopy(int iRoutingId, ref string rsErr)
        {
            cWFData oData = new cWFData(oTools);
            try
            {
                // All inserts for one routing share this transaction, so the first recipient that
                // gets no row rolls back the copies already made for the routing. An exception
                // also rolls back, is logged, and returns -1.
                oData.Begin();
                foreach (DataRow oUser in dtRecipients.Rows)
                {
                    // Copies the sender's open row (SENT_TO is the login, STATUS 0, and LIMIT 1
                    // takes one if there are several). The recipient becomes SENT_TO, the sender
                    // becomes SENT_BY, and both stage columns are set to the current stage.
                    // ROUTING_SUB_ID is the highest so far plus one, computed per insert: with sub
                    // ids up to 3, two recipients get 4 and 5. When the sender has no open row the
                    // SELECT yields nothing, so Exec returns 0.
                    if (oData.Exec("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_TO, SENT_BY, SENT_DATE, STATUS, SENT_TO_STAGE_ID, FROM_STAGE_ID, SEQUENCE, ROUTING_COMMENTS, SUBJECT, REQUEST, DUE_DATE, " + cWorkFlow.sOpenRow + ") " +
                        "SELECT RH.RUN_ID, RH.ROUTING_ID, (SELECT MAX(ROUTING_SUB_ID)+1 FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g), @to, RH.SENT_TO, now(), 0, RH.SENT_TO_STAGE_ID, RH.SENT_TO_STAGE_ID, RH.SEQUENCE, @c, RH.SUBJECT, RH.REQUEST, RH.DUE_DATE, " +
                        "RH.GUIDED_UNGUIDED, 0, 2, 0, RH.PROGRESS_MODE, RH.PROGRESS_AND_CLOSURE, RH.USR_ACCESS FROM WF_RUN_ROUTING_HISTORY RH WHERE RH.ROUTING_ID=@g AND RH.SENT_TO=@by AND RH.STATUS=0 LIMIT 1",
                        "g", iRoutingId, "to", oUser["LOGIN_NAME"].ToString(), "by", oTools.LoginName ?? "", "c", txtComments.Text) != 1)
                    {
                        oData.RollBack();
                        rsErr = "You are not a user of the current stage of this workflow.";
                        return 0;
                    }
                }
                oData.Commit();
                // 1 means every recipient got a copy.
                return 1;
            }
            catch (Exception ex) { oData.RollBack(); rsErr = ex.Message; cWFData.Log(oTools, ex, "frmSendTo"); return -1; }
        }
    }
}
