/*
 * Two read-only grids in a horizontal split: the stages of a workflow team, with their users and
 * run state, on top, and the routing history of a run below. Load resolves the team from the run
 * when needed, fills both grids, and reports failure as -1 with the message. History takes its
 * data object as an argument and keeps no state. Zoom scales the control's font, which the grids
 * inherit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>The stages of a workflow team with their users and state, and the routing history of a run.</summary>
    internal class ucWorkflowView : UserControl
    {
        internal readonly DataGridView grdStages = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        internal readonly DataGridView grdHistory = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        internal readonly SplitContainer splMain = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        /// <summary>
        /// The last zoom percent applied, 100 when none has been; the workspace preview reads it as
        /// WFZoom.
        /// </summary>
        internal int iZoom = 100;

        public ucWorkflowView()
        {
            splMain.Panel1.Controls.Add(grdStages);
            splMain.Panel2.Controls.Add(grdHistory);
            Controls.Add(splMain);
        }

        /// <summary>Shows the team's stages (STATE Completed, Current, Held or Pending for the run) and the run's history.</summary>
        internal int Load(Tools oTools, int iTeamId, int iRunId, ref string rsErr)
        {
            cWFData oData = new cWFData(oTools);
            try
            {
                if (iTeamId <= 0 && iRunId > 0)
                    iTeamId = oData.Int("SELECT WF_TEAM_ID FROM WF_RUN WHERE RUN_ID=@r", "r", iRunId);
                // STATE takes the first match in this order: an open, held stage status gives
                // Held; an open routing row to the stage gives Current; any earlier row gives
                // Completed; otherwise Pending. A stage with one closed and one open row is
                // Current. With a run id of -1 nothing matches, so every stage is Pending. USERS
                // joins the distinct login names of the stage's members.
                DataTable oStages = oData.Table("SELECT SD.STAGE_ID, SD.STAGE_NAME, " +
                    "(SELECT string_agg(DISTINCT R.LOGIN_NAME::text, ', ') FROM WF_TEAM_RES_DET R WHERE R.WF_TEAM_ID=SD.WF_TEAM_ID AND R.STAGE_ID=SD.STAGE_ID) AS USERS, " +
                    "CASE WHEN EXISTS (SELECT 1 FROM WF_RUN_STAGE_STATUS S WHERE S.RUN_ID=@r AND S.STAGE_ID=SD.STAGE_ID AND S.STATUS=0 AND S.IS_HELD=1) THEN 'Held' " +
                    " WHEN EXISTS (SELECT 1 FROM WF_RUN_ROUTING_HISTORY H WHERE H.RUN_ID=@r AND H.SENT_TO_STAGE_ID=SD.STAGE_ID AND H.STATUS=0) THEN 'Current' " +
                    " WHEN EXISTS (SELECT 1 FROM WF_RUN_ROUTING_HISTORY H WHERE H.RUN_ID=@r AND H.SENT_TO_STAGE_ID=SD.STAGE_ID) THEN 'Completed' ELSE 'Pending' END AS STATE " +
                    "FROM WF_TEAM_STAGE_DET SD WHERE SD.WF_TEAM_ID=@w ORDER BY SD.STAGE_ID", "r", iRunId, "w", iTeamId);
                grdStages.DataSource = oStages;
                grdHistory.DataSource = History(oData, iRunId);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; cWFData.Log(oTools, ex, "ucWorkflowView"); return -1; }
        }

        internal static DataTable History(cWFData oData, int iRunId)
        {
            // Open rows show Open whatever their ROUTE_SUB_TYPE, so a copy for information (sub
            // type 2) shows Open until it is closed and Closed after that. The LEFT JOIN keeps
            // rows whose stage is not in the run's team, with an empty stage name.
            return oData.Table("SELECT RH.ROUTING_ID, RH.ROUTING_SUB_ID, SD.STAGE_NAME, RH.SENT_BY, RH.SENT_TO, RH.SENT_DATE, RH.COMPLETED_ON, " +
                "CASE WHEN RH.STATUS=0 THEN 'Open' WHEN RH.ROUTE_SUB_TYPE=1 THEN 'Bypassed' WHEN RH.ROUTE_SUB_TYPE=2 THEN 'Closed' WHEN RH.ROUTE_SUB_TYPE=3 THEN 'Regretted' ELSE 'Done' END AS STATE, RH.ROUTING_COMMENTS " +
                "FROM WF_RUN_ROUTING_HISTORY RH INNER JOIN WF_RUN WR ON WR.RUN_ID=RH.RUN_ID LEFT JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID=WR.WF_TEAM_ID AND SD.STAGE_ID=RH.SENT_TO_STAGE_ID " +
                "WHERE RH.RUN_ID=@r ORDER BY RH.ROUTING_ID, RH.ROUTING_SUB_ID", "r", iRunId);
        }

        internal void Zoom(int iPercent)
        {
            iZoom = iPercent <= 0 ? 100 : iPercent;
            // The base size of 8.25 points scales with the percent: 150 gives 12.375 points.
            Font = new Font(FontFamily.GenericSansSerif, 8.25f * iZoom / 100f);
        }
    }
}
