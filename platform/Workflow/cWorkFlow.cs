using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>
    /// The workflow of an object (document DOC, task TSK ...): a run per object on a workflow team,
    /// one routing per stage visit (WF_RUN_STAGE_STATUS) and one history row per user of it
    /// (WF_RUN_ROUTING_HISTORY, STATUS 0 while the user holds it).
    /// </summary>
    public partial class cWorkFlow
    {
        public enum CalledFrom { WorkSpace = 0, EditWFDetails = 1 }
        public enum DefaultWorkflowTab { WorkInbox = 0, Active = 1, Routing = 2, RoutingAndCurrentStageComments = 3, SendWorkFlow = 4, WorkflowPreview = 5, token = 6, workflow = 7 }
        /// <summary>BeforeDelivery, the details' Send button, routes as Send does (the details' ShowRoute knows Send and ForInformation).</summary>
        public enum SendOption { Send = 0, ForInformation = 1, BeforeDelivery = 0, FROM_WORKSPACE = 3, MULTIPLESTAGE = 4, SendToWFAllowed = 5, StartWFAllowed = 6 }
        public enum SendUIOption { preview = 0, Edit = 1, SendFromWorkSpace = 2 }
        public enum SequenceStatus { Completed = 0, LAST_SEQUENCE = 1, PENDING = 2 }
        /// <summary>WF_RUN.GUIDED_UNGUIDED.</summary>
        public enum WorkflowType { Normal = 0, Guided = 1 }

        private Tools oTools;
        private cWFData oData;
        private readonly Dictionary<string, DataTable> oAssignUsers = new Dictionary<string, DataTable>();
        private readonly Dictionary<string, DataTable> oMailUsers = new Dictionary<string, DataTable>();

        public int iMessageboxResult { get; set; }
        public bool BypassOnStartWf { get; set; }
        public int iUnguidedWFStage { get; set; } = -1;
        public DataTable oDtAddRes { get; set; }
        public int iDocGenoKey { get; set; }
        public int iOrdr_Id { get; set; }

        public cWorkFlow(ref Tools roTools)
        {
            oTools = roTools;
            oData = new cWFData(oTools);
        }

        /// <summary>The caller's diagram control that the workflow is drawn in.</summary>
        private Lassalle.Flow.AddFlow afWorkFlow;

        public cWorkFlow(ref Lassalle.Flow.AddFlow rafWorkFlow, ref Tools roTools) : this(ref roTools)
        {
            afWorkFlow = rafWorkFlow;
        }

        private void Log(Exception ex)
        {
            cWFData.Log(oTools, ex, "cWorkFlow");
        }

        #region Transaction
        public int BeginTrans(ref bool rbInitTran, ref string rsErr)
        {
            try
            {
                oData.Begin();
                rbInitTran = true;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public int Commit(ref bool rbInitTran, ref string rsErr)
        {
            try
            {
                if (rbInitTran) oData.Commit();
                rbInitTran = false;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public void RollBack(ref bool rbInitTran)
        {
            try
            {
                if (rbInitTran) oData.RollBack();
            }
            catch (Exception ex) { Log(ex); }
            rbInitTran = false;
        }

        /// <summary>Runs fnWork in the caller's transaction, or in one of its own.</summary>
        private int InTrans(Func<int> fnWork)
        {
            if (oData.InTransaction) return fnWork();
            oData.Begin();
            try
            {
                int iRet = fnWork();
                if (iRet == 1) oData.Commit(); else oData.RollBack();
                return iRet;
            }
            catch { oData.RollBack(); throw; }
        }
        #endregion

        #region Runs and stages
        /// <summary>The open run (STATUS other than closed) of the object, or null.</summary>
        internal DataRow ActiveRun(int iObjectId, string sObjectType)
        {
            DataTable oDt = oData.Table("SELECT RUN_ID, WF_TEAM_ID, GUIDED_UNGUIDED, STATUS FROM WF_RUN WHERE OBJECT_ID=@o AND OBJECT_TYPE=@t AND STATUS<>1 ORDER BY RUN_ID DESC LIMIT 1",
                "o", iObjectId, "t", sObjectType);
            return oDt.Rows.Count > 0 ? oDt.Rows[0] : null;
        }

        /// <summary>The open history rows of the run (all users, or one user).</summary>
        internal DataTable OpenRoutings(int iRunId, string sLogin)
        {
            return oData.Table("SELECT RH.*, WR.OBJECT_ID, WR.OBJECT_TYPE, WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, RH.SENT_TO_STAGE_ID AS STAGE_ID, SD.STAGE_NAME, SD.STAGE_TYPE " +
                "FROM WF_RUN_ROUTING_HISTORY RH INNER JOIN WF_RUN WR ON WR.RUN_ID=RH.RUN_ID " +
                "LEFT JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID=WR.WF_TEAM_ID AND SD.STAGE_ID=RH.SENT_TO_STAGE_ID " +
                "WHERE RH.RUN_ID=@r AND RH.STATUS=0 AND (@l::citext IS NULL OR RH.SENT_TO=@l) ORDER BY RH.ROUTING_ID, RH.ROUTING_SUB_ID",
                "r", iRunId, "l", (object)sLogin ?? DBNull.Value);
        }

        internal int FirstStage(int iTeamId)
        {
            return oData.Int("SELECT MIN(STAGE_ID) FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID=@w", "w", iTeamId);
        }

        /// <summary>The stage after iStageId: the one its ACCEPTED (REJECTED, MOREINFO for iType 1, 2) names, else the next stage of the team.</summary>
        internal int NextStage(int iTeamId, int iStageId, int iType)
        {
            string sCol = iType == 1 ? "REJECTED" : iType == 2 ? "MOREINFO" : "ACCEPTED";
            int iNext = oData.Int("SELECT " + sCol + " FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID=@w AND STAGE_ID=@s", "w", iTeamId, "s", iStageId);
            if (iNext > 0 || iType != 0) return iNext;
            return oData.Int("SELECT MIN(STAGE_ID) FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID=@w AND STAGE_ID>@s", "w", iTeamId, "s", iStageId);
        }

        /// <summary>The users of a stage of the run: the run's own list, else the team's.</summary>
        internal DataTable StageUsers(int iRunId, int iTeamId, int iStageId)
        {
            DataTable oDt = oData.Table("SELECT LOGIN_NAME, SEQUENCE FROM WF_RUN_STAGE_RES_LIST WHERE RUN_ID=@r AND STAGE_ID=@s ORDER BY SEQUENCE, LOGIN_NAME",
                "r", iRunId, "s", iStageId);
            if (oDt.Rows.Count == 0)
                oDt = oData.Table("SELECT LOGIN_NAME, SEQUENCE FROM WF_TEAM_RES_DET WHERE WF_TEAM_ID=@w AND STAGE_ID=@s ORDER BY SEQUENCE, LOGIN_NAME",
                    "w", iTeamId, "s", iStageId);
            return oDt;
        }

        /// <summary>Starts a run of the object on the team and sends it to the first stage (or iUnguidedWFStage). Returns the run id, or less than 1.</summary>
        internal int StartRun(int iObjectId, string sObjectType, int iTeamId, int iOrderId, DataTable dtUsers, string sComments, ref string rsErr)
        {
            if (ActiveRun(iObjectId, sObjectType) != null) { rsErr = "The object already has a workflow."; return 0; }
            DataTable oTeam = oData.Table("SELECT BYPASS_FIRST_STAGE_ON_START FROM WF_TEAM_MST WHERE WF_TEAM_ID=@w", "w", iTeamId);
            if (oTeam.Rows.Count == 0) { rsErr = "The workflow team does not exist."; return 0; }
            int iFirst = iUnguidedWFStage > 0 ? iUnguidedWFStage : FirstStage(iTeamId);
            if (iFirst < 0) { rsErr = "The workflow team has no stages."; return 0; }

            int iRunId = oData.NextCounter("NEXT_RUN_ID");
            // a run that follows the team's stages is guided (its Send moves on to the next stage); one sent to a stage picked for an unguided assignment is not
            oData.Exec("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, GUIDED_UNGUIDED, STATUS, STARTED_BY, STARTED_ON) VALUES (@r,@o,@t,@w,@g,0,@l,now())",
                "r", iRunId, "o", iObjectId, "t", sObjectType, "w", iTeamId, "g", (int)(iUnguidedWFStage > 0 ? WorkflowType.Normal : WorkflowType.Guided), "l", oTools.LoginName);
            if (dtUsers != null && dtUsers.Columns.Contains("LOGIN_NAME") && dtUsers.Columns.Contains("STAGE_ID"))
            {
                foreach (DataRow oRow in dtUsers.Rows)
                {
                    if (oRow.RowState == DataRowState.Deleted) continue;
                    if (dtUsers.Columns.Contains("ROW_STATUS") && oRow["ROW_STATUS"].ToString() == "D") continue;
                    if (oRow["LOGIN_NAME"].ToString() == "" || oRow["STAGE_ID"].ToString() == "") continue;
                    int iSeq = 1;
                    if (dtUsers.Columns.Contains("SEQUENCE")) int.TryParse(oRow["SEQUENCE"].ToString(), out iSeq);
                    oData.Exec("INSERT INTO WF_RUN_STAGE_RES_LIST (RUN_ID, STAGE_ID, LOGIN_NAME, SEQUENCE) VALUES (@r,@s,@l,@q)",
                        "r", iRunId, "s", Convert.ToInt32(oRow["STAGE_ID"]), "l", oRow["LOGIN_NAME"].ToString(), "q", iSeq);
                }
            }
            if (oTeam.Rows[0]["BYPASS_FIRST_STAGE_ON_START"].ToString() == "1") BypassOnStartWf = true;
            if (RouteToStage(iRunId, iTeamId, 0, iFirst, sComments, "", "", "", null, ref rsErr) != 1) return 0;
            return iRunId;
        }

        /// <summary>The state of a history row when it is sent: guided as its run (@r), open, route status 0, not read, no progress (a hold is the stage status's IS_HELD).</summary>
        internal const string sOpenRow = "GUIDED_UNGUIDED, ROUTE_STATUS, ROUTE_SUB_TYPE, IS_READ, PROGRESS_MODE, PROGRESS_AND_CLOSURE, USR_ACCESS";
        internal const string sOpenValues = "(SELECT GUIDED_UNGUIDED FROM WF_RUN WHERE RUN_ID=@r), 0, 0, 0, '0', '0', '0'";

        /// <summary>Opens a routing of the run at iToStage and sends it to the stage's users (dtUsers when given).</summary>
        internal int RouteToStage(int iRunId, int iTeamId, int iFromStage, int iToStage, string sComments, string sSubject, string sRequest, string sDueDate, DataTable dtUsers, ref string rsErr)
        {
            if (oData.Int("SELECT COUNT(*) FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID=@w AND STAGE_ID=@s", "w", iTeamId, "s", iToStage) <= 0)
            { rsErr = "The stage does not belong to the workflow team."; return 0; }
            DataTable oUsers = null;
            if (dtUsers != null && dtUsers.Columns.Contains("LOGIN_NAME"))
            {
                oUsers = dtUsers.Clone();
                foreach (DataRow oRow in dtUsers.Rows)
                    if (!dtUsers.Columns.Contains("STAGE_ID") || oRow["STAGE_ID"].ToString() == iToStage.ToString())
                        oUsers.ImportRow(oRow);
            }
            if (oUsers == null || oUsers.Rows.Count == 0) oUsers = StageUsers(iRunId, iTeamId, iToStage);
            if (oUsers.Rows.Count == 0) { rsErr = "The stage has no users."; return 0; }

            int iRoutingId = oData.NextCounter("NEXT_ROUTING_ID");
            oData.Exec("INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STAGE_TYPE, IS_EXTERNAL, APPROVAL_OF_STAGE, STATUS) " +
                "SELECT @g, @r, STAGE_ID, COALESCE(STAGE_TYPE,0), COALESCE(IS_EXTERNAL,0), COALESCE(APPROVAL_OF_STAGE,'0'), 0 FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID=@w AND STAGE_ID=@s",
                "g", iRoutingId, "r", iRunId, "w", iTeamId, "s", iToStage);
            DateTime dtDue;
            object oDue = DateTime.TryParse(sDueDate, out dtDue) ? (object)dtDue : DBNull.Value;
            int iSub = 0;
            foreach (DataRow oRow in oUsers.Rows)
            {
                int iSeq = 1;
                if (oUsers.Columns.Contains("SEQUENCE")) int.TryParse(oRow["SEQUENCE"].ToString(), out iSeq);
                iSub++;
                oData.Exec("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_TO, SENT_BY, SENT_DATE, STATUS, SENT_TO_STAGE_ID, FROM_STAGE_ID, SEQUENCE, ROUTING_COMMENTS, SUBJECT, REQUEST, DUE_DATE, " + sOpenRow + ") " +
                    "VALUES (@r,@g,@u,@to,@by,now(),0,@s,@f,@q,@c,@j,@rq,@d," + sOpenValues + ")",
                    "r", iRunId, "g", iRoutingId, "u", iSub, "to", oRow["LOGIN_NAME"].ToString(), "by", oTools.LoginName ?? "", "s", iToStage, "f", iFromStage,
                    "q", iSeq, "c", sComments ?? "", "j", sSubject ?? "", "rq", sRequest ?? "", "d", oDue);
            }
            oData.Exec("UPDATE WF_RUN SET ROUTING_SUB_ID=@u WHERE RUN_ID=@r", "u", iSub, "r", iRunId);
            return 1;
        }

        /// <summary>Closes the routing's open rows and its stage; a copy for information (ROUTE_SUB_TYPE 2) stays open until its user acts on it.</summary>
        internal void CloseRouting(int iRoutingId, int iRouteSubType)
        {
            oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET STATUS=1, ROUTE_SUB_TYPE=@y, COMPLETED_ON=now() WHERE ROUTING_ID=@g AND STATUS=0 AND COALESCE(ROUTE_SUB_TYPE,0)<>2", "y", iRouteSubType, "g", iRoutingId);
            oData.Exec("UPDATE WF_RUN_STAGE_STATUS SET STATUS=1 WHERE ROUTING_ID=@g", "g", iRoutingId);
        }

        /// <summary>
        /// The current user completes his part of the routing. When the stage is done (all its users,
        /// or any one where APPROVAL_OF_STAGE is 1) the run goes to iNextStage (or the team's next
        /// stage); after the last stage the run is closed.
        /// </summary>
        internal int CompleteRouting(int iRunId, int iRoutingId, string sComments, int iNextStage, ref bool rbStageDone, ref string rsErr)
        {
            DataTable oMine = oData.Table("SELECT RH.ROUTING_SUB_ID, RH.SENT_TO_STAGE_ID, RH.ROUTE_STATUS, RH.ROUTE_SUB_TYPE, WR.WF_TEAM_ID FROM WF_RUN_ROUTING_HISTORY RH INNER JOIN WF_RUN WR ON WR.RUN_ID=RH.RUN_ID " +
                "WHERE RH.RUN_ID=@r AND RH.ROUTING_ID=@g AND RH.STATUS=0 AND RH.SENT_TO=@l AND (WR.STATUS=0 OR RH.ROUTE_SUB_TYPE=2)", "r", iRunId, "g", iRoutingId, "l", oTools.LoginName ?? "");
            if (oMine.Rows.Count == 0)
            {
                rsErr = oData.Int("SELECT COUNT(*) FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=@g AND IS_HELD=1", "g", iRoutingId) > 0
                    ? "The workflow of the object is on hold." : "You are not a user of the current stage of this workflow.";
                return 0;
            }
            int iStage = Convert.ToInt32(oMine.Rows[0]["SENT_TO_STAGE_ID"]);
            int iTeamId = Convert.ToInt32(oMine.Rows[0]["WF_TEAM_ID"]);
            oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET STATUS=1, COMPLETED_ON=now(), PERCENT_USER_COMPLETED=100 WHERE ROUTING_ID=@g AND STATUS=0 AND SENT_TO=@l",
                "g", iRoutingId, "l", oTools.LoginName);
            // a copy for information (ROUTE_SUB_TYPE 2) is only taken out of its user's workspace
            if (oMine.Rows[0]["ROUTE_SUB_TYPE"].ToString() == "2") { rbStageDone = false; return 1; }
            int iAnyOne = oData.Int("SELECT APPROVAL_OF_STAGE FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=@g", "g", iRoutingId);
            int iLeft = oData.Int("SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND STATUS=0 AND COALESCE(ROUTE_SUB_TYPE,0)<>2", "g", iRoutingId);
            if (iLeft > 0 && iAnyOne != 1) { rbStageDone = false; return 1; }
            CloseRouting(iRoutingId, 0);
            rbStageDone = true;
            int iNext = iNextStage > 0 ? iNextStage : NextStage(iTeamId, iStage, 0);
            if (iNext <= 0)
            {
                oData.Exec("UPDATE WF_RUN SET STATUS=1 WHERE RUN_ID=@r", "r", iRunId);
                return 1;
            }
            return RouteToStage(iRunId, iTeamId, iStage, iNext, sComments, "", "", "", null, ref rsErr);
        }

        /// <summary>Bypasses the routing: all its users are passed over and the run goes to iToStage (or the stage that follows).</summary>
        internal int BypassRouting(int iRunId, int iRoutingId, int iToStage, string sDueDate, string sComments, string sRequest, string sSubject, DataTable dtUsers, ref string rsErr)
        {
            DataTable oRouting = oData.Table("SELECT SS.STAGE_ID, WR.WF_TEAM_ID FROM WF_RUN_STAGE_STATUS SS INNER JOIN WF_RUN WR ON WR.RUN_ID=SS.RUN_ID WHERE SS.ROUTING_ID=@g AND SS.RUN_ID=@r AND SS.STATUS=0 AND WR.STATUS=0",
                "g", iRoutingId, "r", iRunId);
            if (oRouting.Rows.Count == 0) { rsErr = "The workflow entry has already been acted upon."; return 0; }
            int iStage = Convert.ToInt32(oRouting.Rows[0]["STAGE_ID"]);
            int iTeamId = Convert.ToInt32(oRouting.Rows[0]["WF_TEAM_ID"]);
            CloseRouting(iRoutingId, 1);
            int iNext = iToStage > 0 ? iToStage : NextStage(iTeamId, iStage, 0);
            if (iNext <= 0)
            {
                oData.Exec("UPDATE WF_RUN SET STATUS=1 WHERE RUN_ID=@r", "r", iRunId);
                return 1;
            }
            return RouteToStage(iRunId, iTeamId, iStage, iNext, sComments, sSubject, sRequest, sDueDate, dtUsers, ref rsErr);
        }

        /// <summary>Finds the run and routing of a row handed in by a screen (RUN_ID/ROUTING_ID, or the object).</summary>
        internal bool RowRouting(DataRow oRow, string sDefType, ref int riRunId, ref int riRoutingId)
        {
            DataColumnCollection oCols = oRow.Table.Columns;
            riRunId = -1; riRoutingId = -1;
            if (oCols.Contains("RUN_ID")) int.TryParse(oRow["RUN_ID"].ToString(), out riRunId);
            if (oCols.Contains("ROUTING_ID")) int.TryParse(oRow["ROUTING_ID"].ToString(), out riRoutingId);
            if (riRunId <= 0)
            {
                int iObjectId = -1;
                string sType = oCols.Contains("OBJECT_TYPE") && oRow["OBJECT_TYPE"].ToString() != "" ? oRow["OBJECT_TYPE"].ToString() : sDefType;
                if (oCols.Contains("OBJECT_ID")) int.TryParse(oRow["OBJECT_ID"].ToString(), out iObjectId);
                else if (sType == "TSK" && oCols.Contains("TASK_ID")) int.TryParse(oRow["TASK_ID"].ToString(), out iObjectId);
                else if (oCols.Contains("IDOC_ID")) int.TryParse(oRow["IDOC_ID"].ToString(), out iObjectId);
                if (sType == "TASK") sType = "TSK";
                DataRow oRun = ActiveRun(iObjectId, sType);
                if (oRun == null) return false;
                riRunId = Convert.ToInt32(oRun["RUN_ID"]);
            }
            if (riRoutingId <= 0)
            {
                DataTable oOpen = OpenRoutings(riRunId, null);
                if (oOpen.Rows.Count == 0) return false;
                DataRow[] aoMine = oOpen.Select("SENT_TO='" + (oTools.LoginName ?? "").Replace("'", "''") + "'");
                riRoutingId = Convert.ToInt32((aoMine.Length > 0 ? aoMine[0] : oOpen.Rows[0])["ROUTING_ID"]);
            }
            return true;
        }
        #endregion
    }
}
