/*
 * Collects where an object's workflow should jump to, plus a due date, comments, requirement and
 * subject. On Load it reads the object's run id from its first row through cWorkFlow.RowRouting
 * and lists the stages of that run's team. OK copies the inputs into the public properties and
 * builds ODSRoutingSettring from the target stage's users. Each user row is tagged with the run
 * and stage ids. The caller reads these properties only after a DialogResult of OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>Choosing the stage that an object's workflow jumps to, with the date, comments, requirement and subject of the routing.</summary>
    public class frmByPass : Form
    {
        private Tools oTools;
        private readonly DataSet oDsObjects;
        private readonly string sObjectType;
        private readonly ComboBox cboStage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly DateTimePicker dtpDate = new DateTimePicker { Dock = DockStyle.Fill };
        private readonly TextBox txtComments = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtRequest = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtSubject = new TextBox { Dock = DockStyle.Fill, Text = "ByPassed" };
        /// <summary>
        /// Set by RowRouting on Load. It stays -1 when the object dataset has no row; then the
        /// stage list stays empty and OK does nothing.
        /// </summary>
        private int iRunId = -1;

        public DataSet ODSRoutingSettring { get; private set; }
        /// <summary>
        /// Keeps its -1 default, and the strings below stay empty, unless OK was pressed with a
        /// stage chosen.
        /// </summary>
        public int istageIDRout { get; private set; } = -1;
        public string sAlterDaterout { get; private set; } = "";
        public string scommentrouy { get; private set; } = "";
        public string sReqRout { get; private set; } = "";
        public string ssubrout { get; private set; } = "";

        /// <summary>roDsObjects: the object's row (OBJECT_ID or TASK_ID, RUN_ID); bIsTask: the object is a task.</summary>
        public frmByPass(ref Tools roTools, ref DataSet roDsObjects, bool bIsTask)
        {
            oTools = roTools;
            oDsObjects = roDsObjects;
            // Object type code that RowRouting uses to read the row: "TSK" for tasks, "DOC"
            // otherwise.
            sObjectType = bIsTask ? "TSK" : "DOC";
            Text = "Bypass to stage";
            Width = 420; Height = 250;
            StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel pnl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            pnl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            pnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            string[] asLabels = { "Stage", "Due date", "Comments", "Requirement", "Subject" };
            Control[] aoCtls = { cboStage, dtpDate, txtComments, txtRequest, txtSubject };
            for (int i = 0; i < aoCtls.Length; i++)
            {
                pnl.Controls.Add(new Label { Text = asLabels[i], AutoSize = true }, 0, i);
                pnl.Controls.Add(aoCtls[i], 1, i);
            }
            Button btnOK = new Button { Text = "OK" };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(pnl);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            // The OK button sets no DialogResult of its own. The handler sets it only when a stage
            // is selected, so the dialog stays open otherwise.
            btnOK.Click += btnOK_Click;
            Load += frmByPass_Load;
        }

        private void frmByPass_Load(object sender, EventArgs e)
        {
            if (oDsObjects == null || oDsObjects.Tables.Count == 0 || oDsObjects.Tables[0].Rows.Count == 0) return;
            int iRouting = -1;
            // The routing id is read but not used here; only the run id feeds the stage and user
            // queries.
            new cWorkFlow(ref oTools).RowRouting(oDsObjects.Tables[0].Rows[0], sObjectType, ref iRunId, ref iRouting);
            cboStage.DisplayMember = "STAGE_NAME";
            cboStage.ValueMember = "STAGE_ID";
            // Stages of the team that the run belongs to, in ascending STAGE_ID order. STAGE_NAME
            // is shown and STAGE_ID is the value.
            cboStage.DataSource = new cWFData(oTools).Table("SELECT SD.STAGE_ID, SD.STAGE_NAME FROM WF_TEAM_STAGE_DET SD INNER JOIN WF_RUN WR ON WR.WF_TEAM_ID=SD.WF_TEAM_ID WHERE WR.RUN_ID=@r ORDER BY SD.STAGE_ID", "r", iRunId);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // No stage selected, for example when the list is empty: nothing is stored and the
            // dialog stays open.
            if (cboStage.SelectedValue == null) return;
            istageIDRout = Convert.ToInt32(cboStage.SelectedValue);
            // The date is kept as a text string of four-digit year, month and day separated by
            // hyphens; the time part is dropped.
            sAlterDaterout = dtpDate.Value.ToString("yyyy-MM-dd");
            scommentrouy = txtComments.Text;
            sReqRout = txtRequest.Text;
            ssubrout = txtSubject.Text;
            // The team id is read again from WF_RUN so that StageUsers gets the run, team and
            // target stage together.
            int iTeam = new cWFData(oTools).Int("SELECT WF_TEAM_ID FROM WF_RUN WHERE RUN_ID=@r", "r", iRunId);
            DataTable oUsers = new cWorkFlow(ref oTools).StageUsers(iRunId, iTeam, istageIDRout);
            // Every user row gets the same RUN_ID and the chosen STAGE_ID, so the routing table
            // says on its own where each user is routed.
            oUsers.Columns.Add("RUN_ID", typeof(int));
            oUsers.Columns.Add("STAGE_ID", typeof(int));
            foreach (DataRow oRow in oUsers.Rows) { oRow["RUN_ID"] = iRunId; oRow["STAGE_ID"] = istageIDRout; }
            ODSRoutingSettring = new DataSet();
            ODSRoutingSettring.Tables.Add(oUsers);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
