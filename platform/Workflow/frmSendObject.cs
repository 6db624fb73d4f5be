/*
 * Send dialog for one object. On Load it resolves the run and the current user's open routing,
 * either from the first row of WSDetails or from ObjectID. It then shows the run in ucWorkflowView
 * and fills the target-stage list with the run's team stages after a "(next stage)" entry of -1.
 * Sending is enabled only for a non-obsolete object with an open routing. btnSend passes run,
 * routing, target stage and comments to cSendObjects.Send; on result 1 it sets bSent and closes,
 * otherwise it shows the error and stays open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>The send dialog: the object's workflow, the stage to send it to, comments; Send completes the user's part.</summary>
    public class frmSendObject : Form
    {
        private Tools oTools;
        private readonly ucWorkflowView ucView = new ucWorkflowView { Dock = DockStyle.Fill };
        private readonly TableLayoutPanel pnlSend = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 110, ColumnCount = 2 };
        private readonly ComboBox cboNextStage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox txtComments = new TextBox { Multiline = true, Dock = DockStyle.Fill, Height = 44 };
        private readonly Button btnSend = new Button { Text = "Send" };
        private readonly Button btnCancel = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
        /// <summary>
        /// Both stay -1 until Load resolves them. The routing id is above 0 only when an open
        /// routing was found, which decides whether sending is possible.
        /// </summary>
        private int iRunId = -1, iRoutingId = -1;

        /// <summary>
        /// These properties are read in Load, so they must be set before the form is shown.
        /// </summary>
        public int ObjectID { get; set; }
        public string ObjectType { get; set; } = "DOC";
        public string SObj { get; set; }
        public cWorkFlow.CalledFrom CalledFrom { get; set; }
        public cWorkFlow.DefaultWorkflowTab DefaultTab { get; set; }
        public cWorkFlow.SendOption SendOption { get; set; }
        public DataSet WSDetails { get; set; }
        public bool bIsObsolette { get; set; }
        public bool bRevokedAndNoActiveWFlow { get; set; }
        public bool bIsCalledFromDocDetails { get; set; }
        internal bool bSent { get; private set; }

        public frmSendObject(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Send";
            Width = 700; Height = 520;
            StartPosition = FormStartPosition.CenterParent;
            pnlSend.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            pnlSend.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            pnlSend.Controls.Add(new Label { Text = "Send to stage", AutoSize = true }, 0, 0);
            pnlSend.Controls.Add(cboNextStage, 1, 0);
            pnlSend.Controls.Add(new Label { Text = "Comments", AutoSize = true }, 0, 1);
            pnlSend.Controls.Add(txtComments, 1, 1);
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Height = 30 };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnSend });
            pnlSend.Controls.Add(pnlButtons, 1, 2);
            Controls.Add(ucView);
            Controls.Add(pnlSend);
            CancelButton = btnCancel;
            btnSend.Click += btnSend_Click;
            Load += frmSendObject_Load;
        }

        private void frmSendObject_Load(object sender, EventArgs e)
        {
            string sErr = "";
            cWorkFlow oWF = new cWorkFlow(ref oTools);
            // A row in WSDetails takes precedence. ObjectID is used only when there is no such
            // row.
            if (WSDetails != null && WSDetails.Tables.Count > 0 && WSDetails.Tables[0].Rows.Count > 0)
                oWF.RowRouting(WSDetails.Tables[0].Rows[0], ObjectType, ref iRunId, ref iRoutingId);
            else if (ObjectID > 0)
            {
                oWF.GetRunId(ObjectID, ObjectType, ref iRunId, ref sErr);
                if (iRunId > 0)
                {
                    // Open routings of the run for the login name, with null treated as an empty
                    // name. When there are several, the first row's ROUTING_ID is used.
                    DataTable oMine = oWF.OpenRoutings(iRunId, oTools.LoginName ?? "");
                    if (oMine.Rows.Count > 0) iRoutingId = Convert.ToInt32(oMine.Rows[0]["ROUTING_ID"]);
                }
            }
            // The view is loaded even when no run was found, with a run id of -1.
            ucView.Load(oTools, -1, iRunId, ref sErr);

            DataTable oStages = new DataTable();
            oStages.Columns.Add("STAGE_ID", typeof(int));
            oStages.Columns.Add("STAGE_NAME");
            // The -1 entry comes first, so the default choice, "(next stage)", reaches Send as -1.
            oStages.Rows.Add(-1, "(next stage)");
            // Without a run only the default entry is listed.
            if (iRunId > 0)
                foreach (DataRow oRow in new cWFData(oTools).Table("SELECT SD.STAGE_ID, SD.STAGE_NAME FROM WF_TEAM_STAGE_DET SD INNER JOIN WF_RUN WR ON WR.WF_TEAM_ID=SD.WF_TEAM_ID WHERE WR.RUN_ID=@r ORDER BY SD.STAGE_ID", "r", iRunId).Rows)
                    oStages.Rows.Add(oRow["STAGE_ID"], oRow["STAGE_NAME"]);
            cboNextStage.DisplayMember = "STAGE_NAME";
            cboNextStage.ValueMember = "STAGE_ID";
            cboNextStage.DataSource = oStages;
            // For example, a non-obsolete object whose user has no open routing gets Send, the
            // stage list and comments disabled; only Close is active.
            bool bCanSend = !bIsObsolette && iRoutingId > 0;
            btnSend.Enabled = bCanSend;
            cboNextStage.Enabled = bCanSend;
            txtComments.Enabled = bCanSend;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string sErr = "";
            // A missing selection is treated as -1, the same as "(next stage)".
            int iNext = cboNextStage.SelectedValue == null ? -1 : Convert.ToInt32(cboNextStage.SelectedValue);
            // Any result other than 1 counts as failure. sErr is shown and the dialog stays open
            // for another try.
            if (new cSendObjects(ref oTools).Send(iRunId, iRoutingId, iNext, txtComments.Text, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // bSent tells the caller that the send succeeded, apart from the DialogResult.
            bSent = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
