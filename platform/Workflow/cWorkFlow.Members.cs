/*
 * Answers questions about an object's active workflow run, lists stages and their users, starts
 * runs, and moves, closes, holds and reassigns routings. An object is named by its id and a type
 * string such as DOC or TSK; most members start from ActiveRun for that pair and use its RUN_ID,
 * WF_TEAM_ID and STATUS. Users picked before a run starts are kept in oAssignUsers and mail
 * recipients in oMailUsers, both keyed by type plus id (DOC and 42 give DOC42), so
 * InsertAssignTempDetails must come before Assign for its users to count. Writing operations run
 * their statements through oData inside InTrans.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    public partial class cWorkFlow
    {
        #region Questions about an object's workflow
        /// <summary>rbHasWorkFlow: the object has a run that is not closed; riStatus: that run's STATUS (0 running, 2 held).</summary>
        public int HasWorkFlow(int iObjectId, string sObjectType, ref bool rbHasWorkFlow, ref int riStatus, ref string rsErr)
        {
            try
            {
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                rbHasWorkFlow = oRun != null;
                // With no run riStatus is 0, the same value as a running run, so callers need
                // rbHasWorkFlow to tell the two apart.
                riStatus = oRun == null ? 0 : Convert.ToInt32(oRun["STATUS"]);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public int HasWorkFlow(int iDocId, ref bool rbHasWorkFlow, ref string rsErr)
        {
            int iStatus = 0;
            // Document shortcut; the status is read into a local and dropped.
            return HasWorkFlow(iDocId, "DOC", ref rbHasWorkFlow, ref iStatus, ref rsErr);
        }

        public int HasWorkFlowIsGuidedWorkflow(int iObjectId, string sObjectType, ref bool rbHasWorkFlow, ref bool rbIsGuided, ref int riWFTeamId, ref string rsErr)
        {
            try
            {
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                rbHasWorkFlow = oRun != null;
                // GUIDED_UNGUIDED is compared with WorkflowType.Guided; no run gives false and a
                // team id of -1.
                rbIsGuided = oRun != null && Convert.ToInt32(oRun["GUIDED_UNGUIDED"]) == (int)WorkflowType.Guided;
                riWFTeamId = oRun == null ? -1 : Convert.ToInt32(oRun["WF_TEAM_ID"]);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Whether the current user holds the object in the active stage of its run.</summary>
        public int CurrUsrInActStage(int iObjectId, string sObjectType, ref bool rbInActStage, ref string rsErr)
        {
            try
            {
                rbInActStage = false;
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                if (oRun != null)
                    rbInActStage = OpenRoutings(Convert.ToInt32(oRun["RUN_ID"]), oTools.LoginName ?? "").Rows.Count > 0;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public int GetRunId(int iObjectId, string sObjectType, ref int riRunId, ref string rsErr)
        {
            try
            {
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                // -1 stands for no active run.
                riRunId = oRun == null ? -1 : Convert.ToInt32(oRun["RUN_ID"]);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>1 when the object is in a running workflow and the current user can send it on.</summary>
        public int ValidateObjectWorkFlow(int iObjectId, string sObjectType, ref string rsMsg)
        {
            try
            {
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                if (oRun == null) { rsMsg = "The object has no workflow."; return 0; }
                // Any STATUS other than 0 is refused with the hold message, which covers runs held
                // with 2 by WorkFlow_HoldResume.
                if (Convert.ToInt32(oRun["STATUS"]) != 0) { rsMsg = "The workflow of the object is on hold."; return 0; }
                // The checks run in order (no run, not running, not a holder), and the first to
                // fail sets rsMsg and returns 0.
                if (OpenRoutings(Convert.ToInt32(oRun["RUN_ID"]), oTools.LoginName ?? "").Rows.Count == 0)
                { rsMsg = "You are not a user of the current stage of this workflow."; return 0; }
                return 1;
            }
            catch (Exception ex) { rsMsg = ex.Message; Log(ex); return -1; }
        }

        public void IsInReceiptStage(int iObjectId, string sObjectType, ref bool rbInReceipt, ref string rsErr)
        {
            try
            {
                // rbInReceipt is cleared first, so both no run and an exception leave it false;
                // errors return nothing and only set rsErr.
                rbInReceipt = false;
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                if (oRun == null) return;
                // The object is in a receipt stage when its run has an open stage status (STATUS
                // 0) flagged IS_EXTERNAL 1.
                rbInReceipt = oData.Int("SELECT COUNT(*) FROM WF_RUN_STAGE_STATUS WHERE RUN_ID=@r AND STATUS=0 AND IS_EXTERNAL=1", "r", Convert.ToInt32(oRun["RUN_ID"])) > 0;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); }
        }

        /// <summary>Whether the current user is the last one holding the routing.</summary>
        public void IsLastUserInCurrentStage(int iRoutingId, ref bool rbIsLast, ref string rsErr)
        {
            try
            {
                // Counts the open entries of the routing sent to anyone else, and none means the
                // current user is last. Open entries for two users, one of them the current user,
                // give 1 and false. On an exception rbIsLast keeps its incoming value.
                rbIsLast = oData.Int("SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND STATUS=0 AND SENT_TO<>@l", "g", iRoutingId, "l", oTools.LoginName ?? "") == 0;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); }
        }

        /// <summary>Completed when nobody else holds the routing at iSequence; LAST_SEQUENCE when no later sequence waits either.</summary>
        public int IsLastUserInSequence(int iRoutingId, string sLogin, ref SequenceStatus reStatus, int iSequence)
        {
            try
            {
                // sLogin is left out of the count for its own sequence, so its own open entry
                // doesn't keep the sequence pending.
                int iSame = oData.Int("SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND STATUS=0 AND SEQUENCE=@q AND SENT_TO<>@l", "g", iRoutingId, "q", iSequence, "l", sLogin ?? "");
                int iLater = oData.Int("SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND STATUS=0 AND SEQUENCE>@q", "g", iRoutingId, "q", iSequence);
                // With iSequence 2: another user still open at 2 gives PENDING; nobody else at 2
                // but open entries at 3 give Completed; neither gives LAST_SEQUENCE. An exception
                // returns -1 and leaves reStatus unchanged.
                reStatus = iSame > 0 ? SequenceStatus.PENDING : iLater > 0 ? SequenceStatus.Completed : SequenceStatus.LAST_SEQUENCE;
                return 1;
            }
            catch (Exception ex) { Log(ex); return -1; }
        }

        /// <summary>The open routing rows of the object that the current user holds (his work inbox entry).</summary>
        public int GetWorkSpaceObj(ref DataSet roDs, string sObjectType, int iObjectId, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                // Without a run, OpenRoutings is still called with run -1 and an empty login, so a
                // table is always returned and gets the extra columns.
                DataTable oDt = oRun == null ? OpenRoutings(-1, "") : OpenRoutings(Convert.ToInt32(oRun["RUN_ID"]), oTools.LoginName ?? "");
                // SENT_TO_WS is 1 on every row; TASK_ID is the object id for TSK and -1 for any
                // other type.
                oDt.Columns.Add("SENT_TO_WS", typeof(int));
                oDt.Columns.Add("TASK_ID", typeof(int));
                foreach (DataRow oRow in oDt.Rows)
                {
                    oRow["SENT_TO_WS"] = 1;
                    oRow["TASK_ID"] = sObjectType == "TSK" ? iObjectId : -1;
                }
                roDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>1 when the workspace rows are still open routings of the current user.</summary>
        public int CheckEntryStillThere(DataSet oDs, ref string rsMsg)
        {
            try
            {
                // Each row is checked by ROUTING_ID and ROUTING_SUB_ID, and the first one no
                // longer open returns 0. A null oDs or one without tables throws and gives -1.
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                {
                    int iRoutingId = -1, iSubId = -1;
                    // int.TryParse sets its out value to 0 when the text isn't a number, so an
                    // empty cell is looked up as id 0, not -1.
                    int.TryParse(oRow["ROUTING_ID"].ToString(), out iRoutingId);
                    int.TryParse(oRow["ROUTING_SUB_ID"].ToString(), out iSubId);
                    if (oData.Int("SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND ROUTING_SUB_ID=@u AND STATUS=0", "g", iRoutingId, "u", iSubId) == 0)
                    {
                        rsMsg = "The workflow entry has already been acted upon.";
                        return 0;
                    }
                }
                return 1;
            }
            catch (Exception ex) { rsMsg = ex.Message; Log(ex); return -1; }
        }

        /// <summary>The ids of the objects of sObjectType that the current user holds; rbFound when there are any.</summary>
        public int GetWorkFlowDetails(string sObjectType, ref List<string> rlIds, ref bool rbFound, ref string rsErr)
        {
            try
            {
                // Only running runs (STATUS 0) with an open entry sent to the current login count;
                // DISTINCT lists each object once even when it has several open entries.
                DataTable oDt = oData.Table("SELECT DISTINCT WR.OBJECT_ID FROM WF_RUN WR INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID " +
                    "WHERE WR.OBJECT_TYPE=@t AND WR.STATUS=0 AND RH.STATUS=0 AND RH.SENT_TO=@l", "t", sObjectType, "l", oTools.LoginName ?? "");
                // Ids are returned as strings in the order the query gives them.
                rlIds = oDt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
                rbFound = rlIds.Count > 0;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>What the stage the current user holds lets him do with the document (1 allowed).</summary>
        public int GetUserAccessibility(int iObjectId, string sObjectType, ref int riErrorForLock, ref int riErrorForObsolete, ref int riIsTransmittal,
            ref int riIsMail, ref int riIsLetter, ref int riIsCorrespondence, ref int riIsAddRefForMail, ref int riIsAddRefForLetter,
            ref int riIsComplete, ref int riIsDocEditable, ref string rsErr)
        {
            try
            {
                bool bIn = false;
                // A failing stage check returns -1 with its message and leaves the ref flags
                // untouched.
                if (CurrUsrInActStage(iObjectId, sObjectType, ref bIn, ref rsErr) != 1) return -1;
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                // Everything is allowed when the object has no run or the user holds its active
                // stage; a run held by others sets all but the lock and obsolete flags to 0.
                // Completing needs the stage itself, so with no run riIsComplete is 0 while the
                // rest are 1.
                int iAllowed = oRun == null || bIn ? 1 : 0;
                riErrorForLock = 0; riErrorForObsolete = 0; riIsTransmittal = iAllowed; riIsMail = iAllowed; riIsLetter = iAllowed;
                riIsCorrespondence = iAllowed; riIsAddRefForMail = iAllowed; riIsAddRefForLetter = iAllowed; riIsComplete = bIn ? 1 : 0; riIsDocEditable = iAllowed;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }
        #endregion

        #region Stages
        private DataTable StagesOf(int iObjectId, string sObjectType, string sWhere, params object[] aoArgs)
        {
            DataRow oRun = ActiveRun(iObjectId, sObjectType);
            int iTeam = oRun == null ? -1 : Convert.ToInt32(oRun["WF_TEAM_ID"]);
            object[] aoAll = new object[] { "w", iTeam, "o", iObjectId }.Concat(aoArgs).ToArray();
            return oData.Table("SELECT STAGE_ID, STAGE_NAME, STAGE_TYPE, IS_COND, CASE WHEN @o>0 THEN @o END AS TASK_ID FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID=@w" + sWhere + " ORDER BY STAGE_ID", aoAll);
        }

        public int GetStageIds(int iObjectId, string sObjectType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // An empty filter returns every stage of the team.
                roDs.Tables.Add(StagesOf(iObjectId, sObjectType, ""));
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public int GetNextStageIds(int iObjectId, string sObjectType, int iStageId, ref DataSet roDs, ref string rsErr)
        {
            // Follows the accepted path only (type 0).
            return GetNextStageIdsType(iObjectId, sObjectType, iStageId, 0, ref roDs, ref rsErr);
        }

        /// <summary>The stage that follows iStageId when accepted (iType 0), rejected (1) or sent for more information (2).</summary>
        public int GetNextStageIdsType(int iObjectId, string sObjectType, int iStageId, int iType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                // NextStage is asked for the follow-up of the given type; with no run, stage id -1
                // is looked up.
                int iNext = oRun == null ? -1 : NextStage(Convert.ToInt32(oRun["WF_TEAM_ID"]), iStageId, iType);
                roDs = new DataSet();
                roDs.Tables.Add(StagesOf(iObjectId, sObjectType, " AND STAGE_ID=@n", "n", iNext));
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>The users of each stage of the object's run (STAGE_ID, STAGE_NAME, LOGIN_NAME, USER_NAME, SEQUENCE).</summary>
        public int ShowRunTime(int iObjectId, string sObjectType, ref DataTable rdtRunTime, ref string rsErr)
        {
            DataTable dtMail = null;
            // The mail list goes into a table that is thrown away.
            return ShowRunTime(iObjectId, sObjectType, ref rdtRunTime, ref dtMail, ref rsErr);
        }

        public int ShowRunTime(int iObjectId, string sObjectType, ref DataTable rdtRunTime, ref DataTable rdtMail, ref string rsErr)
        {
            try
            {
                DataRow oRun = ActiveRun(iObjectId, sObjectType);
                int iRunId = oRun == null ? -1 : Convert.ToInt32(oRun["RUN_ID"]);
                int iTeam = oRun == null ? -1 : Convert.ToInt32(oRun["WF_TEAM_ID"]);
                // A stage's users come from the run's own list; only stages with no row there for
                // this run fall back to the team's list, through NOT EXISTS. UNION drops duplicate
                // rows, and USER_NAME is null for a login missing from USER_MSTR. Without a run
                // both ids are -1.
                rdtRunTime = oData.Table("SELECT SD.STAGE_ID, SD.STAGE_NAME, R.LOGIN_NAME, UM.USER_NAME, R.SEQUENCE FROM WF_TEAM_STAGE_DET SD " +
                    "INNER JOIN (SELECT STAGE_ID, LOGIN_NAME, SEQUENCE FROM WF_RUN_STAGE_RES_LIST WHERE RUN_ID=@r " +
                    " UNION SELECT STAGE_ID, LOGIN_NAME, SEQUENCE FROM WF_TEAM_RES_DET T WHERE WF_TEAM_ID=@w AND NOT EXISTS (SELECT 1 FROM WF_RUN_STAGE_RES_LIST L WHERE L.RUN_ID=@r AND L.STAGE_ID=T.STAGE_ID)) R ON R.STAGE_ID=SD.STAGE_ID " +
                    "LEFT JOIN USER_MSTR UM ON UM.LOGIN_NAME=R.LOGIN_NAME WHERE SD.WF_TEAM_ID=@w ORDER BY SD.STAGE_ID, R.SEQUENCE, R.LOGIN_NAME", "r", iRunId, "w", iTeam);
                // rdtMail always gets a LOGIN_NAME column; it is filled only from the list
                // InsertMailInformation kept for this type and id, and only when that list has
                // such a column.
                rdtMail = new DataTable();
                rdtMail.Columns.Add("LOGIN_NAME");
                DataTable oMail;
                if (oMailUsers.TryGetValue(sObjectType + iObjectId, out oMail) && oMail.Columns.Contains("LOGIN_NAME"))
                    foreach (DataRow oRow in oMail.Rows) rdtMail.Rows.Add(oRow["LOGIN_NAME"]);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>The team of the given name (WF_TEAM_ID, WF_TEAM_NAME).</summary>
        public int GetTeamInfo(string sTeamName, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                roDs.Tables.Add(oData.Table("SELECT WF_TEAM_ID, WF_TEAM_NAME FROM WF_TEAM_MST WHERE WF_TEAM_NAME=@n AND IS_DELETED=0", "n", sTeamName ?? ""));
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>
        /// Shared select list for the team query; RESOURCE_TYPE 0 and ROW_STATUS 'O' are constants
        /// in every row.
        /// </summary>
        private const string sResourceColumns = "SD.WF_TEAM_ID, SD.STAGE_ID, SD.STAGE_NAME, R.LOGIN_NAME, UM.USER_NAME, R.SEQUENCE, R.LOCK_SEQUENCE, R.SEND_MAIL, 0 AS RESOURCE_TYPE, 'O'::text AS ROW_STATUS ";

        /// <summary>The users of each stage for the object (iObjType 0 document, 1 task): its run's own, else the team's.</summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetWFresources(int iObjectId, int iObjType, int iTeamId, ref DataSet roDs, bool bWithNames, ref string rsErr)
        {
            try
            {
                // iObjType 1 means TSK; any other value is read as DOC.
                DataRow oRun = ActiveRun(iObjectId, iObjType == 1 ? "TSK" : "DOC");
                // With no run, the team given by iTeamId is used.
                if (oRun == null) return GetWFresources(0, 0, 0, 0, iTeamId, ref roDs, bWithNames, ref rsErr);
                roDs = new DataSet();
                // The run's own list has no lock or mail settings, so LOCK_SEQUENCE and SEND_MAIL
                // are fixed at 0 to give the same columns as the team query.
                roDs.Tables.Add(oData.Table("SELECT SD.WF_TEAM_ID, SD.STAGE_ID, SD.STAGE_NAME, R.LOGIN_NAME, UM.USER_NAME, R.SEQUENCE, 0 AS LOCK_SEQUENCE, 0 AS SEND_MAIL, 0 AS RESOURCE_TYPE, 'O'::text AS ROW_STATUS " +
                    "FROM WF_RUN_STAGE_RES_LIST R INNER JOIN WF_RUN WR ON WR.RUN_ID=R.RUN_ID INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID=WR.WF_TEAM_ID AND SD.STAGE_ID=R.STAGE_ID " +
                    "LEFT JOIN USER_MSTR UM ON UM.LOGIN_NAME=R.LOGIN_NAME WHERE R.RUN_ID=@r ORDER BY SD.STAGE_ID, R.SEQUENCE", "r", Convert.ToInt32(oRun["RUN_ID"])));
                // A run with no users of its own falls back to its team's list, using the run's
                // WF_TEAM_ID rather than iTeamId.
                if (roDs.Tables[0].Rows.Count == 0) return GetWFresources(0, 0, 0, 0, Convert.ToInt32(oRun["WF_TEAM_ID"]), ref roDs, bWithNames, ref rsErr);
                return NucleusEnumerators.ReturnCode_Nucleus.Succesful;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
        }

        /// <summary>The users of each stage of the team.</summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetWFresources(int iOrderId, int iAreaCodeId, int iSystemId, int iDocGenoKey, int iTeamId, ref DataSet roDs, bool bWithNames, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // USER_NAME comes through a LEFT JOIN, so a login missing from USER_MSTR keeps its
                // row with a null name.
                roDs.Tables.Add(oData.Table("SELECT " + sResourceColumns + "FROM WF_TEAM_RES_DET R INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID=R.WF_TEAM_ID AND SD.STAGE_ID=R.STAGE_ID " +
                    "LEFT JOIN USER_MSTR UM ON UM.LOGIN_NAME=R.LOGIN_NAME WHERE R.WF_TEAM_ID=@w ORDER BY SD.STAGE_ID, R.SEQUENCE", "w", iTeamId));
                return NucleusEnumerators.ReturnCode_Nucleus.Succesful;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
        }

        /// <summary>The routing history of the object's latest run.</summary>
        public int GetRoutHistory(int iObjectId, string sObjectType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Takes the latest run by highest RUN_ID, closed or not; an object without runs
                // makes MAX null, which Int turns into -1.
                int iRunId = oData.Int("SELECT MAX(RUN_ID) FROM WF_RUN WHERE OBJECT_ID=@o AND OBJECT_TYPE=@t", "o", iObjectId, "t", sObjectType);
                roDs = new DataSet();
                roDs.Tables.Add(ucWorkflowView.History(oData, iRunId));
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>The users to be told about an object of a task (iTaskId) or of a genealogy (iObjectId -2): LOGIN_NAME, SUBJECT, MESSGE.</summary>
        public int CollectResoursePool(int iObjectId, int iKey, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oDt;
                // iObjectId -2 selects genealogy mode: iKey is a GENO_KEY, and the users are those
                // of every team named by that genealogy's documents. Otherwise iKey is the task
                // whose run list is read.
                if (iObjectId == -2)
                    oDt = oData.Table("SELECT DISTINCT R.LOGIN_NAME FROM DP_LEVEL_DOC D INNER JOIN WF_TEAM_RES_DET R ON R.WF_TEAM_ID=D.WORK_FLOW_TEAM_ID WHERE D.GENO_KEY=@k", "k", iKey);
                else
                {
                    DataRow oRun = ActiveRun(iKey, "TSK");
                    oDt = oData.Table("SELECT DISTINCT LOGIN_NAME FROM WF_RUN_STAGE_RES_LIST WHERE RUN_ID=@r", "r", oRun == null ? -1 : Convert.ToInt32(oRun["RUN_ID"]));
                }
                oDt.Columns.Add("SUBJECT");
                oDt.Columns.Add("MESSGE");
                // DefaultValue only applies to rows added later, so the rows already loaded are
                // set to "O" one by one; SUBJECT and MESSGE stay null.
                oDt.Columns.Add("ROW_STATUS").DefaultValue = "O";
                foreach (DataRow oRow in oDt.Rows) oRow["ROW_STATUS"] = "O";
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }
        #endregion

        #region Starting a workflow
        /// <summary>Keeps the stage users chosen for the object until Assign starts its run.</summary>
        public int InsertAssignTempDetails(ref DataSet roDs, bool bManual, string sObjectType, int iObjectId, int iTeamId, ref string rsErr)
        {
            try
            {
                // Nothing to keep is not an error, and a list kept earlier for the object stays as
                // it was.
                if (roDs == null || roDs.Tables.Count == 0) return 1;
                // The table is copied, so later edits by the caller don't change what Assign will
                // use.
                DataTable oDt = roDs.Tables[0].Copy();
                if (!oDt.Columns.Contains("RESOURCE_TYPE")) oDt.Columns.Add("RESOURCE_TYPE", typeof(int));
                foreach (DataRow oRow in oDt.Rows)
                    if (oRow.RowState != DataRowState.Deleted && oRow["RESOURCE_TYPE"] == DBNull.Value) oRow["RESOURCE_TYPE"] = bManual ? 1 : 0;
                // Replaces any list kept earlier under the same key, for example DOC42.
                oAssignUsers[sObjectType + iObjectId] = oDt;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        public int InsertResInTempTable(DataSet oDs, string sObjectType, int iObjectId)
        {
            string sErr = "";
            // Always kept as manual picks, and the error message is dropped.
            return InsertAssignTempDetails(ref oDs, true, sObjectType, iObjectId, 0, ref sErr);
        }

        /// <summary>Keeps the users to be mailed about the object's workflow.</summary>
        public int InsertMailInformation(ref DataSet roDs, string sObjectType, int iObjectId, ref string rsErr)
        {
            // A copy of the first table is kept for ShowRunTime's mail list; empty input leaves
            // the earlier list in place and still returns 1.
            if (roDs != null && roDs.Tables.Count > 0) oMailUsers[sObjectType + iObjectId] = roDs.Tables[0].Copy();
            return 1;
        }

        /// <summary>
        /// Starts the workflow of the team on the object: its run, the stage users (dsUsers, or those
        /// kept by InsertAssignTempDetails, or the team's) and the routing to the first stage.
        /// </summary>
        public int Assign(int iObjectId, string sObjectType, int iWFTeamId, int iOrderId, int iSystemId, int iAreaCodeId, int iDocGenoKey,
            int iAssignAgain, int iWFId, DataSet dsUsers, string sMessage, int iMailRequired, ref string rsErr, bool bFromBulk)
        {
            try
            {
                // dsUsers counts only when its first table has a STAGE_ID column. An empty or
                // missing one falls back to the list kept by InsertAssignTempDetails; otherwise
                // dtUsers stays null.
                DataTable dtUsers = dsUsers != null && dsUsers.Tables.Count > 0 && dsUsers.Tables[0].Columns.Contains("STAGE_ID") ? dsUsers.Tables[0] : null;
                DataTable dtKept;
                if ((dtUsers == null || dtUsers.Rows.Count == 0) && oAssignUsers.TryGetValue(sObjectType + iObjectId, out dtKept)) dtUsers = dtKept;
                string sErr = "";
                // Inside InTrans, a positive StartRun result becomes 1 and anything else 0;
                // StartRun's message is copied out after InTrans returns.
                int iRet = InTrans(() => StartRun(iObjectId, sObjectType, iWFTeamId, iOrderId, dtUsers, sMessage, ref sErr) > 0 ? 1 : 0);
                rsErr = sErr;
                return iRet;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>As Assign; the result of the object is added to roDsResults (OBJECT_ID, OBJECT_TYPE, _PROCESS_STATUS_, _ERROR_MESSAGE_).</summary>
        public int Assign(int iObjectId, string sObjectType, int iWFTeamId, int iOrderId, int iSystemId, int iAreaCodeId, int iDocGenoKey,
            int iAssignAgain, int iWFId, DataSet dsUsers, string sMessage, int iMailRequired, ref string rsErr, ref DataSet roDsResults)
        {
            int iRet = Assign(iObjectId, sObjectType, iWFTeamId, iOrderId, iSystemId, iAreaCodeId, iDocGenoKey, iAssignAgain, iWFId, dsUsers, sMessage, iMailRequired, ref rsErr, true);
            if (roDsResults == null) roDsResults = new DataSet();
            // A results DataSet with no tables gets an INPUT_MAIN table with the four columns. One
            // passed in, for example from CreateDatasetBulkAssign, is used as it is, and only the
            // columns it has are filled.
            if (roDsResults.Tables.Count == 0)
            {
                DataTable oDt = roDsResults.Tables.Add("INPUT_MAIN");
                oDt.Columns.Add("OBJECT_ID", typeof(int));
                oDt.Columns.Add("OBJECT_TYPE");
                oDt.Columns.Add("_PROCESS_STATUS_", typeof(int));
                oDt.Columns.Add("_ERROR_MESSAGE_");
            }
            DataTable oRes = roDsResults.Tables[0];
            DataRow oRow = oRes.NewRow();
            if (oRes.Columns.Contains("OBJECT_ID")) oRow["OBJECT_ID"] = iObjectId;
            if (oRes.Columns.Contains("OBJECT_TYPE")) oRow["OBJECT_TYPE"] = sObjectType;
            // Any result other than 1, including 0, is recorded as -1 along with the error
            // message.
            if (oRes.Columns.Contains("_PROCESS_STATUS_")) oRow["_PROCESS_STATUS_"] = iRet == 1 ? 1 : -1;
            if (oRes.Columns.Contains("_ERROR_MESSAGE_")) oRow["_ERROR_MESSAGE_"] = iRet == 1 ? "" : rsErr;
            oRes.Rows.Add(oRow);
            return iRet;
        }

        /// <summary>The input table of BulkAssign.</summary>
        public int CreateDatasetBulkAssign(ref DataSet roDs, ref string rsErr)
        {
            // The columns cover what BulkAssign reads (OBJECT_ID, OBJECT_TYPE, ORDER_ID,
            // WF_TEAM_ID, MESSAGE) plus the two result columns it writes.
            roDs = new DataSet();
            DataTable oDt = roDs.Tables.Add("INPUT_MAIN");
            foreach (string sCol in new[] { "OBJECT_ID", "ORDER_ID", "WF_TEAM_ID", "SYSTEM_ID", "AREA_CODE_ID", "DOC_GENO_KEY", "IS_DYNAMIC_ASSIGN", "MAIL_REQUIRED", "RUN_ID_NEEDED", "APPROVAL_OF_STAGE", "_PROCESS_STATUS_" })
                oDt.Columns.Add(sCol, typeof(int));
            foreach (string sCol in new[] { "OBJECT_TYPE", "MESSAGE", "_ERROR_MESSAGE_" })
                oDt.Columns.Add(sCol, typeof(string));
            return 1;
        }

        /// <summary>Starts the workflow of each row of roDsInput; each row gets its _PROCESS_STATUS_ and _ERROR_MESSAGE_.</summary>
        public int BulkAssign(ref DataSet roDsInput, ref DataSet roDsOutput, DataSet dsInTransit, ref string rsErr)
        {
            try
            {
                int iRet = 1;
                // Each row is assigned on its own, so a failing row doesn't stop the others, but
                // one failure turns the overall result to -1. dsInTransit is passed as the user
                // list of every row.
                foreach (DataRow oRow in roDsInput.Tables[0].Rows)
                {
                    string sErr = "";
                    int iObj = Convert.ToInt32(oRow["OBJECT_ID"]);
                    string sType = oRow["OBJECT_TYPE"].ToString();
                    // A null ORDER_ID is passed as -1; a null OBJECT_ID or WF_TEAM_ID makes
                    // Convert throw, and the whole call returns -1.
                    int iOrder = oRow["ORDER_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oRow["ORDER_ID"]);
                    int iOne = Assign(iObj, sType, Convert.ToInt32(oRow["WF_TEAM_ID"]), iOrder, 0, 0, 0, 1, 0, dsInTransit, oRow["MESSAGE"].ToString(), 0, ref sErr, true);
                    oRow["_PROCESS_STATUS_"] = iOne == 1 ? 1 : -1;
                    oRow["_ERROR_MESSAGE_"] = sErr;
                    if (iOne != 1) iRet = -1;
                }
                // The output is a copy of the input taken after the status columns are written.
                roDsOutput = roDsInput.Copy();
                return iRet;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }
        #endregion

        #region Routing
        /// <summary>
        /// The current user sends each object of dsObjects on: to iNextStageId, or when it is 0 or
        /// less to the stage that follows. rbSequenceCompleted tells whether a stage was left.
        /// </summary>
        public int RouteOperation(string sComments, int iRoutingId, int iNextStageId, int iRouteType, DataSet dsObjects, bool bShowMessage, bool bCommit, ref bool rbSequenceCompleted)
        {
            string sErr = "";
            try
            {
                bool bDone = false;
                int iRet = InTrans(() =>
                {
                    // All objects go into one InTrans call; the first that has no workflow or
                    // fails CompleteRouting returns 0 and ends the loop.
                    foreach (DataRow oRow in dsObjects.Tables[0].Rows)
                    {
                        // iRouting starts as the caller's routing id and is passed by reference,
                        // so RowRouting may replace it with the row's own.
                        int iRunId = -1, iRouting = iRoutingId;
                        if (!RowRouting(oRow, "TSK", ref iRunId, ref iRouting)) { sErr = "The object has no workflow."; return 0; }
                        if (CompleteRouting(iRunId, iRouting, sComments, iNextStageId, ref bDone, ref sErr) != 1) return 0;
                    }
                    return 1;
                });
                // rbSequenceCompleted holds bDone from the last CompleteRouting that ran; after an
                // exception it is not assigned.
                rbSequenceCompleted = bDone;
                // The message box appears only on failure, when bShowMessage asks for it, and when
                // there is text to show.
                if (iRet != 1 && bShowMessage && sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return iRet;
            }
            catch (Exception ex) { Log(ex); return -1; }
        }

        /// <summary>Closes the runs of the rows of dtObjects (RUN_ID, or OBJECT_ID with OBJECT_TYPE).</summary>
        public int CloseRoute(DataTable dtObjects, ref string rsErr)
        {
            try
            {
                string sErr = "";
                int iRet = InTrans(() =>
                {
                    foreach (DataRow oRow in dtObjects.Rows)
                    {
                        int iRunId = -1, iRouting = -1;
                        // Rows without a workflow are skipped rather than failing the batch.
                        if (!RowRouting(oRow, "DOC", ref iRunId, ref iRouting)) continue;
                        foreach (DataRow oOpen in OpenRoutings(iRunId, null).Rows)
                            CloseRouting(Convert.ToInt32(oOpen["ROUTING_ID"]), 2);
                        oData.Exec("UPDATE WF_RUN SET STATUS=1 WHERE RUN_ID=@r", "r", iRunId);
                    }
                    return 1;
                });
                rsErr = sErr;
                return iRet;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Holds (iHold 1) or resumes (0) the runs of the rows of oDs.</summary>
        public int WorkFlow_HoldResume(int iHold, DataSet oDs, ref string rsErr)
        {
            try
            {
                return InTrans(() =>
                {
                    foreach (DataRow oRow in oDs.Tables[0].Rows)
                    {
                        int iRunId = -1, iRouting = -1;
                        // Rows without a workflow are skipped.
                        if (!RowRouting(oRow, "DOC", ref iRunId, ref iRouting)) continue;
                        // Holding sets the run to STATUS 2 and IS_HELD to 1 on its open stage
                        // statuses; resuming writes 0 to both. Any iHold other than 1 resumes.
                        oData.Exec("UPDATE WF_RUN SET STATUS=@s WHERE RUN_ID=@r", "s", iHold == 1 ? 2 : 0, "r", iRunId);
                        oData.Exec("UPDATE WF_RUN_STAGE_STATUS SET IS_HELD=@s WHERE RUN_ID=@r AND STATUS=0", "s", iHold == 1 ? 1 : 0, "r", iRunId);
                    }
                    return 1;
                });
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>The user takes on (acknowledges) or declines (regrets) the routing he was sent; a declined one goes back to its sender.</summary>
        public int AcknowledgeRegretObject(int iRoutingId, int iGuided, bool bRegret, ref string rsErr, int iRoutingSubId)
        {
            try
            {
                DataTable oDtRouting = oData.Table("SELECT * FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND ROUTING_SUB_ID=@u AND STATUS=0", "g", iRoutingId, "u", iRoutingSubId);
                // The entry must still be open (STATUS 0); otherwise the call returns 0 with the
                // same message as CheckEntryStillThere.
                if (oDtRouting.Rows.Count == 0) { rsErr = "The workflow entry has already been acted upon."; return 0; }
                if (!bRegret)
                    return oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET IS_READ=1, USR_ACCESS=1 WHERE ROUTING_ID=@g AND ROUTING_SUB_ID=@u", "g", iRoutingId, "u", iRoutingSubId) > 0 ? 1 : 0;
                DataRow oOld = oDtRouting.Rows[0];
                return InTrans(() =>
                {
                    // Regretting closes the entry with ROUTE_SUB_TYPE 3 and then opens a new entry
                    // under the next sub id, sent back to the old sender at the same stage and
                    // sequence.
                    oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET STATUS=1, ROUTE_SUB_TYPE=3, COMPLETED_ON=now() WHERE ROUTING_ID=@g AND ROUTING_SUB_ID=@u", "g", iRoutingId, "u", iRoutingSubId);
                    // Read after the close in the same transaction: with sub ids 1 and 2 the new
                    // entry gets 3.
                    int iSub = oData.Int("SELECT MAX(ROUTING_SUB_ID)+1 FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g", "g", iRoutingId);
                    // The old entry's SENT_TO_STAGE_ID is used as both target and source stage, so
                    // the routing stays on its stage; sOpenRow and sOpenValues add further columns
                    // and values to the insert.
                    oData.Exec("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_TO, SENT_BY, SENT_DATE, STATUS, SENT_TO_STAGE_ID, FROM_STAGE_ID, SEQUENCE, ROUTING_COMMENTS, " + sOpenRow + ") " +
                        "VALUES (@r,@g,@u,@to,@by,now(),0,@s,@f,@q,@c," + sOpenValues + ")",
                        "r", oOld["RUN_ID"], "g", iRoutingId, "u", iSub, "to", oOld["SENT_BY"], "by", oTools.LoginName ?? "", "s", oOld["SENT_TO_STAGE_ID"], "f", oOld["SENT_TO_STAGE_ID"],
                        "q", oOld["SEQUENCE"], "c", "Regretted by " + oTools.LoginName);
                    return 1;
                });
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Hands the current user's open routings of the objects of dtObjects (OBJECT_ID) to sLogin.</summary>
        internal int Reassign(DataTable dtObjects, string sObjectType, string sLogin, ref string rsErr)
        {
            string sErr = "";
            // Messages from inside InTrans come out through sErr; there is no catch here, so
            // exceptions reach the caller, and BulkReassign catches them.
            int iRet = InTrans(() =>
            {
                foreach (DataRow oRow in dtObjects.Rows)
                {
                    int iRunId = -1, iRouting = -1;
                    if (!RowRouting(oRow, sObjectType, ref iRunId, ref iRouting)) { sErr = "The object has no workflow."; return 0; }
                    // Every open entry of the run sent to the current user moves to sLogin, with
                    // SENT_BY set to the current user. When no row is updated the object is
                    // refused and the loop stops with 0.
                    if (oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO=@n, SENT_BY=@l, SENT_DATE=now() WHERE RUN_ID=@r AND STATUS=0 AND SENT_TO=@l",
                        "n", sLogin, "l", oTools.LoginName ?? "", "r", iRunId) == 0)
                    { sErr = "You are not a user of the current stage of this workflow."; return 0; }
                }
                return 1;
            });
            rsErr = sErr;
            return iRet;
        }

        /// <summary>Asks for the user to take over the objects of dtObjects and reassigns them.</summary>
        public int BulkReassign(DataTable dtObjects, string sObjectType, ref string rsErr)
        {
            try
            {
                string sLogin = frmSelectUser.Pick(oTools, "Reassign to");
                // A cancelled or empty pick returns 0 and leaves rsErr untouched.
                if (string.IsNullOrEmpty(sLogin)) return 0;
                return Reassign(dtObjects, sObjectType, sLogin, ref rsErr);
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>1 when none of the documents of oDs is checked out (a checked-out document can't be sent on).</summary>
        public int validateCheckOut(DataSet oDs, int iMode, ref string rsMsg)
        {
            try
            {
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                {
                    int iDocId = -1;
                    // The document id comes from OBJECT_ID, else IDOC_ID, else stays -1; TryParse
                    // turns an unreadable cell into 0.
                    if (oDs.Tables[0].Columns.Contains("OBJECT_ID")) int.TryParse(oRow["OBJECT_ID"].ToString(), out iDocId);
                    else if (oDs.Tables[0].Columns.Contains("IDOC_ID")) int.TryParse(oRow["IDOC_ID"].ToString(), out iDocId);
                    // A document counts as checked out when its file has a non-empty COUT_BY; the
                    // first such document returns 0, and the message names that login.
                    DataTable oDt = oData.Table("SELECT FI.COUT_BY FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE DI.IDOC_ID=@d AND COALESCE(FI.COUT_BY,'')<>''", "d", iDocId);
                    if (oDt.Rows.Count > 0)
                    {
                        rsMsg = "The document is checked out by " + oDt.Rows[0][0] + "; check it in before sending it on.";
                        return 0;
                    }
                }
                return 1;
            }
            catch (Exception ex) { rsMsg = ex.Message; Log(ex); return -1; }
        }
        #endregion

        #region Table helpers
        public DataTable SelectDistinct(DataTable dtSource, string[] asColumns)
        {
            // ToTable with distinct set to true keeps one row per distinct combination of the
            // listed columns.
            return dtSource.DefaultView.ToTable(true, asColumns);
        }

        /// <summary>The rows of dtFirst joined with those of dtSecond whose key columns are equal.</summary>
        public DataTable Join(DataTable dtFirst, DataTable dtSecond, DataColumn[] aoFirstKeys, DataColumn[] aoSecondKeys)
        {
            // The result starts with dtFirst's columns; a column of dtSecond is added only when
            // its name isn't taken, so for shared names dtFirst's value wins.
            DataTable oResult = dtFirst.Clone();
            foreach (DataColumn oCol in dtSecond.Columns)
                if (!oResult.Columns.Contains(oCol.ColumnName)) oResult.Columns.Add(oCol.ColumnName, oCol.DataType);
            // A nested loop pairs every row of dtFirst with every row of dtSecond; a first row
            // with no match is left out, and one with two matches appears twice.
            foreach (DataRow oA in dtFirst.Rows)
                foreach (DataRow oB in dtSecond.Rows)
                {
                    bool bMatch = true;
                    // Keys are compared pairwise as strings, so 5 and "5" match, and DBNull
                    // matches an empty string.
                    for (int i = 0; i < aoFirstKeys.Length && bMatch; i++)
                        bMatch = Equals(oA[aoFirstKeys[i].ColumnName].ToString(), oB[aoSecondKeys[i].ColumnName].ToString());
                    if (!bMatch) continue;
                    DataRow oNew = oResult.NewRow();
                    foreach (DataColumn oCol in dtFirst.Columns) oNew[oCol.ColumnName] = oA[oCol];
                    foreach (DataColumn oCol in dtSecond.Columns)
                        if (!dtFirst.Columns.Contains(oCol.ColumnName)) oNew[oCol.ColumnName] = oB[oCol];
                    oResult.Rows.Add(oNew);
                }
            return oResult;
        }
        #endregion
    }
}
