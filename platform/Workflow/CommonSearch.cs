/*
 * Wraps the workflow dialogs and bulk routing in methods that return 1 on success, 0 when nothing
 * was chosen or some rows failed, and -1 after an exception. On -1 the exception message goes to
 * rsErr and is logged through cWFData.Log. The settable properties steer the dialogs: WFT_IDs
 * narrows the team list, ForMultySearch goes to the row picker, and SendUIInvokedFrom becomes
 * CalledFrom on every frmSendObject. BulkRoute walks the input rows one by one, bypassing or
 * sending according to bBulkRouteFromBypassOnStartWf, and collects the failures.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>Choosing a workflow team, showing the send dialog, routing many objects at once.</summary>
    public class CommonSearch
    {
        private Tools oTools;

        public int ICalledFrom { get; set; }
        public int WS_CalledFromOutBox { get; set; }
        public cWorkFlow.CalledFrom SendUIInvokedFrom { get; set; }
        public bool CallFromWFConfigAlert { get; set; }
        public bool ForMultySearch { get; set; }
        /// <summary>Comma-separated team ids that the choice is limited to.</summary>
        public string WFT_IDs { get; set; }
        /// <summary>BulkRoute bypasses the first stage (all its users) instead of completing the user's part.</summary>
        public bool bBulkRouteFromBypassOnStartWf { get; set; }

        public CommonSearch(ref Tools roTools)
        {
            oTools = roTools;
        }

        private void Log(Exception ex) { cWFData.Log(oTools, ex, "CommonSearch"); }

        public int Get_WFTeam(ref DataSet roDs, ref bool rbFlag, ref string rsErr)
        {
            // -1 is passed as the preselected team id.
            return Get_WFTeam(ref roDs, ref rbFlag, ref rsErr, -1);
        }

        /// <summary>Lets the user choose a workflow team (WF_TEAM_ID, WF_TEAM_NAME, BYPASS_FIRST_STAGE_ON_START). 1 chosen, 0 cancelled.</summary>
        public int Get_WFTeam(ref DataSet roDs, ref bool rbFlag, ref string rsErr, int iSelectedTeamId)
        {
            try
            {
                DataTable oTeams = new cWFData(oTools).Table("SELECT WF_TEAM_ID, WF_TEAM_NAME, BYPASS_FIRST_STAGE_ON_START FROM WF_TEAM_MST WHERE IS_DELETED=0 ORDER BY WF_TEAM_NAME");
                if (!string.IsNullOrEmpty(WFT_IDs))
                    oTeams.DefaultView.RowFilter = "WF_TEAM_ID IN (" + string.Join(",", Array.ConvertAll(WFT_IDs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => int.Parse(s.Trim()).ToString())) + ")";
                // ToTable copies only the rows the filter lets through, so the picker never sees
                // other teams.
                DataTable oPicked = frmPickRows.Pick("Workflow team", oTeams.DefaultView.ToTable(), ForMultySearch, "WF_TEAM_ID", iSelectedTeamId);
                // Cancelling or picking nothing returns 0 and leaves roDs as it was; only a real
                // choice replaces it.
                if (oPicked == null || oPicked.Rows.Count == 0) return 0;
                roDs = new DataSet();
                roDs.Tables.Add(oPicked);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Shows the stages of a workflow team.</summary>
        public int Show_WFTeam(int iTeamId, ref string rsErr)
        {
            try
            {
                frmWorklfowPreview oFrm = new frmWorklfowPreview(ref oTools) { WFTeamId = iTeamId, FormCalledFrom = 1 };
                // The form is loaded and its options shown before ShowDialog, which blocks until
                // the preview is closed.
                oFrm.HandleLoad();
                oFrm.ShowOptions();
                oFrm.ShowDialog();
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Shows the send dialog of the workspace row(s) of oDs.</summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet oDs, cWorkFlow.SendUIOption eOption, ref string rsErr)
        {
            try
            {
                frmSendObject oFrm = new frmSendObject(ref oTools) { WSDetails = oDs, DefaultTab = eTab, CalledFrom = SendUIInvokedFrom };
                oFrm.ShowDialog();
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, DataSet oDs, ref string rsErr)
        {
            // Defaults the option to SendFromWorkSpace.
            return ShowWorkFlow(eTab, oDs, cWorkFlow.SendUIOption.SendFromWorkSpace, ref rsErr);
        }

        /// <summary>Shows the workflow of the object.</summary>
        public int ShowWorkFlow(cWorkFlow.DefaultWorkflowTab eTab, int iObjectId, string sObjectType, ref string rsErr)
        {
            try
            {
                frmSendObject oFrm = new frmSendObject(ref oTools) { ObjectID = iObjectId, ObjectType = sObjectType, DefaultTab = eTab, CalledFrom = SendUIInvokedFrom };
                oFrm.ShowDialog();
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Shows the send dialog with the option; riMessageId is 1 when the object was sent.</summary>
        public int SendOption(DataSet oDs, cWorkFlow.SendOption eOption, ref int riMessageId, ref string rsErr)
        {
            try
            {
                frmSendObject oFrm = new frmSendObject(ref oTools) { WSDetails = oDs, SendOption = eOption, CalledFrom = SendUIInvokedFrom };
                oFrm.ShowDialog();
                // riMessageId is a flag, not an id: it is 1 when the dialog reports it sent, else
                // 0. The return value is 1 either way.
                riMessageId = oFrm.bSent ? 1 : 0;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>
        /// Sends each workspace row of roDsIn (RUN_ID, ROUTING_ID or OBJECT_ID) to its next stage.
        /// roDsOut gets the rows that failed (OBJECT_ID, IDOC_ID, DOC_NO, DOC_DESCRIPTION, ERROR_TEXT); 1 when none did.
        /// </summary>
        public int BulkRoute(ref DataSet roDsIn, string sObjectType, ref DataSet roDsOut, ref string rsErr)
        {
            try
            {
                DataTable oErr = new DataTable("Table");
                foreach (string sCol in new[] { "OBJECT_ID", "IDOC_ID", "DOC_NO", "DOC_DESCRIPTION", "ERROR_TEXT" }) oErr.Columns.Add(sCol);
                cWorkFlow oWF = new cWorkFlow(ref oTools);
                cSendObjects oSend = new cSendObjects(ref oTools);
                DataTable oIn = roDsIn.Tables[0];
                // Each row is routed on its own. An exception midway jumps to the catch, leaving
                // roDsOut unchanged while the rows before it stay routed.
                foreach (DataRow oRow in oIn.Rows)
                {
                    string sErr = "";
                    int iRunId = -1, iRoutingId = -1, iRet;
                    // RowRouting resolves the run and routing ids from the row; a row without a
                    // workflow is reported as failed and nothing is sent.
                    if (!oWF.RowRouting(oRow, sObjectType, ref iRunId, ref iRoutingId)) { sErr = "The object has no workflow."; iRet = 0; }
                    else if (bBulkRouteFromBypassOnStartWf) iRet = oWF.BypassRouting(iRunId, iRoutingId, -1, "", "", "", "", null, ref sErr);
                    else iRet = oSend.Send(iRunId, iRoutingId, -1, "", ref sErr);
                    // Only a return of 1 counts as success; 0, -1 or any other value adds the row
                    // to the failures.
                    if (iRet == 1) continue;
                    DataRow oE = oErr.NewRow();
                    foreach (string sCol in new[] { "OBJECT_ID", "IDOC_ID", "DOC_NO", "DOC_DESCRIPTION" })
                        if (oIn.Columns.Contains(sCol)) oE[sCol] = oRow[sCol];
                    // IDOC_ID falls back to OBJECT_ID, so a row with only OBJECT_ID still names
                    // its document.
                    if (oE["IDOC_ID"] == DBNull.Value) oE["IDOC_ID"] = oE["OBJECT_ID"];
                    oE["ERROR_TEXT"] = sErr;
                    oErr.Rows.Add(oE);
                }
                roDsOut = new DataSet();
                roDsOut.Tables.Add(oErr);
                // Returns 0 if even one row failed; roDsOut holds an empty table when every row
                // went through.
                return oErr.Rows.Count == 0 ? 1 : 0;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }
    }
}
