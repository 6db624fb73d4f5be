/*
 * Shows the workflow of the routing selected in the work inbox. When the user presses Send,
 * Complete or Close, it raises evtShowWorkflow and leaves the action itself to the subscriber. The
 * caller sets the routing data set, object, reference and button flags, then calls LoadWF. LoadWF
 * takes the run and team from the routing row, falls back to the object's running workflow, and
 * loads the shared view. Zoom and splitter position are read and set as strings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>The workflow pane of the work inbox: the selected routing's workflow with Send, Complete and Close.</summary>
    public class frmWorkspacePreview : Form
    {
        /// <summary>iOperation: 1 send, 3 complete, 4 close.</summary>
        public delegate void ShowWorkflow(int iOperation);
        public event ShowWorkflow evtShowWorkflow;

        private Tools oTools;
        private readonly ucWorkflowView ucView = new ucWorkflowView { Dock = DockStyle.Fill };
        private readonly Label lblRef = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly Button btnSend = new Button { Text = "Send" };
        private readonly Button btnComplete = new Button { Text = "Complete" };
        private readonly Button btnClose = new Button { Text = "Close" };

        public DataSet oDsWFRouting { get; set; }
        public int iObjId { get; set; }
        public string sRefNo { get; set; }
        public string sObjType { get; set; }
        public int isGuided { get; set; }
        public int iCalledForRcpt { get; set; }
        public bool bEnableSendButton { get; set; }
        public bool bEnableCompleteButton { get; set; }
        public bool bEnableCloseButton { get; set; }
        public string SelectedPreviewPageMain { get; set; }
        public string SelectedPreviewPageSub { get; set; }
        public string WFZoom { get { return ucView.iZoom.ToString(); } }

        public new string SplitterDistance
        {
            get { return ucView.splMain.SplitterDistance.ToString(); }
            // Text that is not a positive number is ignored, and an InvalidOperationException from
            // the split container leaves the old distance in place.
            set { int i; if (int.TryParse(value, out i) && i > 0) try { ucView.splMain.SplitterDistance = i; } catch (InvalidOperationException) { } }
        }

        public frmWorkspacePreview(ref Tools roTools)
        {
            oTools = roTools;
            btnSend.Click += (s, e) => Raise(1);
            btnComplete.Click += (s, e) => Raise(3);
            btnClose.Click += (s, e) => Raise(4);
            pnlButtons.Controls.AddRange(new Control[] { btnSend, btnComplete, btnClose });
            Controls.Add(ucView);
            Controls.Add(lblRef);
            Controls.Add(pnlButtons);
        }

        private void Raise(int iOperation)
        {
            // With no subscriber a button press does nothing.
            if (evtShowWorkflow != null) evtShowWorkflow(iOperation);
        }

        /// <summary>Shows the workflow of the routing row (RUN_ID, WF_TEAM_ID) in oDsWFRouting.</summary>
        public void LoadWF()
        {
            string sErr = "";
            int iRunId = -1, iTeamId = -1;
            if (oDsWFRouting != null && oDsWFRouting.Tables.Count > 0 && oDsWFRouting.Tables[0].Rows.Count > 0)
            {
                DataRow oRow = oDsWFRouting.Tables[0].Rows[0];
                // int.TryParse writes 0 when the value is not a number (DBNull gives empty text).
                // A bad RUN_ID therefore becomes 0, which still triggers the lookup below. A bad
                // WF_TEAM_ID also becomes 0, and the view then takes the team from the run.
                if (oRow.Table.Columns.Contains("RUN_ID")) int.TryParse(oRow["RUN_ID"].ToString(), out iRunId);
                if (oRow.Table.Columns.Contains("WF_TEAM_ID")) int.TryParse(oRow["WF_TEAM_ID"].ToString(), out iTeamId);
            }
            if (iRunId <= 0)
                new cWorkFlow(ref oTools).GetRunId(iObjId, sObjType ?? "DOC", ref iRunId, ref sErr);
            lblRef.Text = sRefNo;
            // Button states are copied from the flags on every load, so flags changed later take
            // effect at the next LoadWF.
            btnSend.Enabled = bEnableSendButton;
            btnComplete.Enabled = bEnableCompleteButton;
            btnClose.Enabled = bEnableCloseButton;
            ucView.Load(oTools, iTeamId, iRunId, ref sErr);
        }

        public void SetZoomTrackBar(int iZoom)
        {
            ucView.Zoom(iZoom);
        }
    }
}
