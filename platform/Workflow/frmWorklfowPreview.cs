/*
 * Shows an object's workflow: a header with the object's type, name, sheet and description above
 * the shared stage and history view, plus a Close button. Callers set the properties first and
 * then call HandleLoad, which finds the object's run and team when they were not given and loads
 * the view. HideButtons, ShowOptions and the zoom methods adjust the display afterwards.
 * ShowOptions reads RunID as HandleLoad left it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>The workflow of an object: the team's stages, where the run stands, its routing history.</summary>
    public class frmWorklfowPreview : Form
    {
        private Tools oTools;
        private readonly ucWorkflowView ucView = new ucWorkflowView { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
        private readonly Label lblObject = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly Button btnClose = new Button { Text = "Close" };

        public int WFTeamId { get; set; } = -1;
        public int RunID { get; set; } = -1;
        public int RoutingID { get; set; } = -1;
        public int ObjectId { get; set; }
        public string ObjectType { get; set; }
        public int ProjectID { get; set; }
        public DataSet WSDetails { get; set; }
        public int FormCalledFrom { get; set; }
        public int iCalledFrom { get; set; }
        public string ObjectName { get; set; }
        public string SheetNumber { get; set; }
        public string DocDescription { get; set; }
        public bool bShowResGrp { get; set; }
        public int DoubleClickEnabled { get; set; }

        public frmWorklfowPreview(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Workflow";
            Width = 700; Height = 480;
            btnClose.Click += (s, e) => Close();
            pnlButtons.Controls.Add(btnClose);
            Controls.Add(ucView);
            Controls.Add(lblObject);
            Controls.Add(pnlButtons);
        }

        /// <summary>Loads the stages and, when RunID is not given, the object's running workflow.</summary>
        public void HandleLoad()
        {
            string sErr = "";
            // The run is looked up only when none was given and the object is known. RunID and
            // WFTeamId keep -1 when the lookup fails or finds no run.
            if (RunID <= 0 && ObjectId > 0 && !string.IsNullOrEmpty(ObjectType))
            {
                int iRun = -1;
                cWorkFlow oWF = new cWorkFlow(ref oTools);
                if (oWF.GetRunId(ObjectId, ObjectType, ref iRun, ref sErr) == 1 && iRun > 0)
                {
                    RunID = iRun;
                    // A team that was already given is kept, even if it differs from the run's
                    // team.
                    if (WFTeamId <= 0) WFTeamId = new cWFData(oTools).Int("SELECT WF_TEAM_ID FROM WF_RUN WHERE RUN_ID=@r", "r", iRun);
                }
            }
            // Null parts become empty text, so missing values leave extra spaces rather than an
            // error.
            lblObject.Text = string.Join("  ", new[] { ObjectType, ObjectName, SheetNumber, DocDescription });
            if (ucView.Load(oTools, WFTeamId, RunID, ref sErr) != 1)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void HideButtons()
        {
            // The Close panel is hidden only when FormCalledFrom is 1.
            pnlButtons.Visible = FormCalledFrom != 1;
        }

        public void ShowOptions()
        {
            // Without a run there is no history, so the history pane is collapsed.
            ucView.splMain.Panel2Collapsed = RunID <= 0;
        }

        /// <summary>Lets the form be shown inside a panel of its caller.</summary>
        public void DockControl()
        {
            ucView.Dock = DockStyle.Fill;
        }

        public void ZoomAddFlow(object oZoom)
        {
            int iZoom = 100;
            // TryParse writes 0 on failure, and Zoom maps 0 to 100: "150" zooms to 150 percent,
            // while "abc" or null zooms to 100.
            int.TryParse(Convert.ToString(oZoom), out iZoom);
            ucView.Zoom(iZoom);
        }

        public void SetZoomTrackBar(int iZoom)
        {
            ucView.Zoom(iZoom);
        }
    }
}
