/*
 * Moves workflow runs on outside the normal send and records notices for their users. The bypass
 * hands each routing to BypassRouting inside InTrans, so that when InTrans opens its own
 * transaction a failure on any routing undoes the whole call. When the caller already holds a
 * transaction, committing or rolling back is left to the caller. Notices are written with INSERT
 * ... SELECT, so a pool or run with no users records nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    public partial class cWorkFlow
    {
        /// <summary>
        /// Bypasses the open routings of dsItemIds (RUN_ID, ROUTING_ID): their users are passed over and
        /// each run goes to iStageId, sent to the users of dsRoutingSettings for that stage (LOGIN_NAME),
        /// or to the stage's own users.
        /// </summary>
        public int ByPass(string sTargetDate, int iStageId, string sComments, string sRequirements, string sSubject,
            Enumerators.Workflow.WorkflowOperation iOperation, ref DataSet dsItemIds, ref DataSet dsRoutingSettings, ref string sError, ref string sMsgCode)
        {
            try
            {
                // Empty input returns 0, keeping -1 for an exception.
                if (dsItemIds == null || dsItemIds.Tables.Count == 0 || dsItemIds.Tables[0].Rows.Count == 0) { sError = "Nothing to bypass."; return 0; }
                // Routing settings count only when the first table has LOGIN_NAME; RouteToStage
                // keeps the rows whose STAGE_ID matches the target stage and falls back to the
                // stage's own users when none do.
                DataTable dtUsers = dsRoutingSettings != null && dsRoutingSettings.Tables.Count > 0 && dsRoutingSettings.Tables[0].Columns.Contains("LOGIN_NAME") ? dsRoutingSettings.Tables[0] : null;
                string sErr = "";
                DataTable dtItems = dsItemIds.Tables[0];
                int iRet = InTrans(() =>
                {
                    foreach (DataRow oRow in SelectDistinct(dtItems, new[] { "RUN_ID", "ROUTING_ID" }).Rows)
                    {
                        int iRunId = Convert.ToInt32(oRow["RUN_ID"]);
                        int iRoutingId = Convert.ToInt32(oRow["ROUTING_ID"]);
                        // The first routing that fails, for example one already acted upon, ends
                        // the loop with 0, and InTrans then rolls back the routings bypassed
                        // before it; the reason is left in sErr.
                        if (BypassRouting(iRunId, iRoutingId, iStageId, sTargetDate, sComments, sRequirements, sSubject, dtUsers, ref sErr) != 1) return 0;
                    }
                    return 1;
                });
                if (iRet != 1) { sError = sErr; return iRet; }
                sError = "";
                return 1;
            }
            catch (Exception ex) { sError = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Asks whether the object is to be sent on now: 1 yes.</summary>
        public int Prompt(string sObjectType, Enumerators.ObjectSendType eSendType)
        {
            // "TSK" and "PRT" name a task and a part; any other type is asked about as a document.
            string sObject = sObjectType == "TSK" ? "task" : sObjectType == "PRT" ? "part" : "document";
            return MessageBox.Show("Do you want to send the " + sObject + " to the next stage of its workflow now?", oTools.ApplicationName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? 1 : 0;
        }

        public int Prompt(string sObjectType)
        {
            return Prompt(sObjectType, Enumerators.ObjectSendType.ManualSend);
        }

        /// <summary>Asks for the user to take over sLogin's part of the active run of document iId (each caller passes a document).</summary>
        public int ShowReassignResources(string sLogin, int iId, int iKey, Enumerators.ObjectType eType, ref string rsErr)
        {
            try
            {
                // Closing the picker without a user returns 0 and leaves rsErr unchanged.
                string sNew = frmSelectUser.Pick(oTools, "Reassign to");
                if (string.IsNullOrEmpty(sNew)) return 0;
                // The run is looked up with type "DOC", so iId must be a document id.
                DataRow oRun = ActiveRun(iId, "DOC");
                if (oRun == null) { rsErr = "The document has no workflow."; return -1; }
                // Only sLogin's open rows of the run are handed over, and they show sLogin as the
                // sender with a fresh sent date.
                int iRows = oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO=@n, SENT_BY=@l, SENT_DATE=now() WHERE RUN_ID=@r AND STATUS=0 AND SENT_TO=@l",
                    "n", sNew, "l", sLogin ?? "", "r", Convert.ToInt32(oRun["RUN_ID"]));
                // No rows changed means sLogin holds nothing open in that run.
                if (iRows == 0) { rsErr = "You are not a user of the current stage of this workflow."; return -1; }
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }

        /// <summary>Records a notice for each user of the genealogy's notification pool about the object.</summary>
        public void SendNotification(int iOrderId, int iGenoKey, int iObjectId, NucleusEnumerators.Nucleus_Objects eObject)
        {
            try
            {
                // DISTINCT gives a user listed several times in the pool one notice; failures are
                // only logged.
                oData.Exec("INSERT INTO WF_NOTIFICATION (LOGIN_NAME, OBJECT_ID, OBJECT_TYPE, ORDER_ID, SUBJECT, SENT_BY, SENT_ON) " +
                    "SELECT DISTINCT LOGIN_NAME, @o, @t, @p, @j, @l, now() FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL WHERE GENO_KEY=@k",
                    "o", iObjectId, "t", (int)eObject, "p", iOrderId, "j", "Document updated", "l", oTools.LoginName ?? "", "k", iGenoKey);
            }
            catch (Exception ex) { Log(ex); }
        }

        /// <summary>SendNotification for comma-separated order ids, genealogy keys and object ids taken in step.</summary>
        public void SendNotificationMultiple(string sOrderIds, string sGenoKeys, string sObjectIds, NucleusEnumerators.Nucleus_Objects eObject)
        {
            // None of the three strings may be null.
            string[] asOrders = sOrderIds.Split(','), asGenos = sGenoKeys.Split(','), asObjects = sObjectIds.Split(',');
            // Entries pair by position up to the shorter of the object and genealogy lists; orders
            // "5,x" with keys "10,11" and objects "100,101" give notices (5,10,100) and
            // (0,11,101), since a failed TryParse sets the order to 0.
            for (int i = 0; i < asObjects.Length && i < asGenos.Length; i++)
            {
                int iOrder = -1, iGeno, iObj;
                if (i < asOrders.Length) int.TryParse(asOrders[i], out iOrder);
                if (int.TryParse(asGenos[i], out iGeno) && int.TryParse(asObjects[i], out iObj))
                    SendNotification(iOrder, iGeno, iObj, eObject);
            }
        }

        /// <summary>Records a notice about each object of dtObjects (OBJECT_ID) for the users of its running workflow.</summary>
        public int SendClientCommNotification(int iReceiverType, bool bSendMail, DataTable dtObjects, ref string rsErr)
        {
            try
            {
                // Each OBJECT_ID is taken as a document: the notice type is 1, and only DOC runs
                // that are not closed count, with users from every stage of the run's list.
                foreach (DataRow oRow in dtObjects.Rows)
                    oData.Exec("INSERT INTO WF_NOTIFICATION (LOGIN_NAME, OBJECT_ID, OBJECT_TYPE, SUBJECT, SENT_BY, SENT_ON) " +
                        "SELECT DISTINCT L.LOGIN_NAME, WR.OBJECT_ID, 1, @j, @l, now() FROM WF_RUN WR INNER JOIN WF_RUN_STAGE_RES_LIST L ON L.RUN_ID=WR.RUN_ID " +
                        "WHERE WR.OBJECT_ID=@o AND WR.OBJECT_TYPE='DOC' AND WR.STATUS<>1",
                        "j", "Client comments updated", "l", oTools.LoginName ?? "", "o", Convert.ToInt32(oRow["OBJECT_ID"]));
                // An empty table writes nothing and still returns 1.
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; Log(ex); return -1; }
        }
    }
}
