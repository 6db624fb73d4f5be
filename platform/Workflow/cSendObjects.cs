/*
 * Checks and sends routings of the work inbox. ValidateOnSend and ValidateOnComplete both lead
 * into ValidateRows, which walks the first table of the selected rows and stops at the first row
 * the current user can't act on. Send wraps cWorkFlow.CompleteRouting between BeginTrans and
 * Commit on a new cWorkFlow, and CompleteObject reaches Send with -1 as the next stage.
 * DrawRoutingHistory turns routing history rows into a vertical chain of diagram nodes. Every
 * method shares the Tools instance given to the constructor.
 */
using System;
using System.Data;
using Shared;

namespace Workflow
{
    /// <summary>Sending and completing the objects of the work inbox.</summary>
    public class cSendObjects
    {
        private Tools oTools;

        /// <summary>
        /// The Tools object is kept and handed to every cWorkFlow and cWFData this class creates,
        /// so they all use the same connection string and login.
        /// </summary>
        public cSendObjects(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>1 when every workspace row of oDs is an open routing that the current user holds.</summary>
        public int ValidateOnSend(cWorkFlow.SendOption eOption, DataSet oDs, string sObjectName, ref string rsMsg)
        {
            return ValidateRows(oDs, sObjectName, "DOC", ref rsMsg);
        }

        /// <summary>
        /// Both ValidateOnSend overloads validate with the object type DOC.
        /// </summary>
        public int ValidateOnSend(int iOption, DataSet oDs, string sObjectName, ref string rsMsg)
        {
            return ValidateRows(oDs, sObjectName, "DOC", ref rsMsg);
        }

        /// <summary>
        /// Completing passes the caller's object type on to RowRouting instead of DOC.
        /// </summary>
        public int ValidateOnComplete(DataSet oDs, string sObjectName, string sObjectType, ref string rsMsg)
        {
            return ValidateRows(oDs, sObjectName, sObjectType, ref rsMsg);
        }

        /// <summary>
        /// Returns 1 when every row passes, 0 with rsMsg set at the first refused row, and -1 after
        /// an exception, which is also logged.
        /// </summary>
        private int ValidateRows(DataSet oDs, string sObjectName, string sObjectType, ref string rsMsg)
        {
            try
            {
                // A null DataSet, one without tables, or an empty first table counts as nothing
                // selected.
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) { rsMsg = "Select the object to send."; return 0; }
                // Begin is never called on this cWFData, so the query below runs on a connection
                // of its own outside any transaction.
                cWorkFlow oWF = new cWorkFlow(ref oTools);
                cWFData oData = new cWFData(oTools);
                foreach (DataRow oRow in oDs.Tables[0].Rows)
                {
                    int iRunId = -1, iRoutingId = -1;
                    // RowRouting fills the run and routing ids of the row; when it returns false
                    // the row is refused as having no workflow.
                    if (!oWF.RowRouting(oRow, sObjectType, ref iRunId, ref iRoutingId)) { rsMsg = sObjectName + ": the object has no workflow."; return 0; }
                    // Finds the open history entry (STATUS 0) of this routing sent to the current
                    // login, joined to its stage status; a null login is matched as the empty
                    // string.
                    DataTable oMine = oData.Table("SELECT SS.IS_HELD FROM WF_RUN_ROUTING_HISTORY RH INNER JOIN WF_RUN_STAGE_STATUS SS ON SS.ROUTING_ID=RH.ROUTING_ID WHERE RH.ROUTING_ID=@g AND RH.STATUS=0 AND RH.SENT_TO=@l",
                        "g", iRoutingId, "l", oTools.LoginName ?? "");
                    if (oMine.Rows.Count == 0) { rsMsg = sObjectName + ": you are not a user of the current stage of this workflow."; return 0; }
                    // Only the first matching row is read; IS_HELD 1 is the value
                    // WorkFlow_HoldResume writes when holding, and it refuses the row.
                    if (Convert.ToInt32(oMine.Rows[0][0]) == 1) { rsMsg = sObjectName + ": the workflow is on hold."; return 0; }
                }
                return 1;
            }
            catch (Exception ex) { rsMsg = ex.Message; cWFData.Log(oTools, ex, "cSendObjects"); return -1; }
        }

        /// <summary>Draws the routing history (GetRoutHistory's rows) in the diagram: one box per stage visit with its users and state, linked in order.</summary>
        public void DrawRoutingHistory(Lassalle.Flow.AddFlow afFlow, DataSet oDs)
        {
            try
            {
                // The diagram is cleared first, so an empty or missing DataSet leaves a blank
                // diagram rather than the previous history.
                afFlow.Clear();
                if (oDs == null || oDs.Tables.Count == 0) return;
                Lassalle.Flow.Node oPrev = null;
                float fTop = 10;
                // One node per distinct pair of ROUTING_ID and STAGE_NAME; a routing that appears
                // with two stage names gets two nodes.
                foreach (DataRow oRouting in new cWorkFlow(ref oTools).SelectDistinct(oDs.Tables[0], new[] { "ROUTING_ID", "STAGE_NAME" }).Rows)
                {
                    string sText = oRouting["STAGE_NAME"].ToString();
                    // The node text is the stage name followed by one line per row of that
                    // routing, giving the recipient and its STATE in brackets.
                    foreach (DataRow oRow in oDs.Tables[0].Select("ROUTING_ID = " + Convert.ToInt32(oRouting["ROUTING_ID"])))
                        sText += Environment.NewLine + oRow["SENT_TO"] + " (" + oRow["STATE"] + ")";
                    // Nodes are 220 by 60 at x 10 and stack at fTop 10, 100, 190 and so on, 90
                    // apart with a 30 gap; Tag carries the ROUTING_ID of the node.
                    Lassalle.Flow.Node oNode = afFlow.AddNode(new Lassalle.Flow.Node(10, fTop, 220, 60, sText) { Tag = oRouting["ROUTING_ID"] });
                    // Each node after the first is linked from the one before, so the history
                    // forms a single chain in row order.
                    if (oPrev != null) afFlow.AddLink(new Lassalle.Flow.Link(oPrev, oNode, ""));
                    oPrev = oNode;
                    fTop += 90;
                }
            }
            catch (Exception ex) { cWFData.Log(oTools, ex, "cSendObjects"); }
        }

        /// <summary>The current user completes his part of the routing iRoutingId of run iRunId; the run goes on to the next stage when the stage is done.</summary>
        public int CompleteObject(int iRunId, int iRoutingId, cWorkFlow.WorkflowType eType, DataSet dsObjects, DataTable dtObjectId, DataTable dtOwners, DataSet dsDocsAndGroups, ref string rsMsg)
        {
            // The next stage is passed as -1, so Send takes the stage that follows.
            return Send(iRunId, iRoutingId, -1, "", ref rsMsg);
        }

        /// <summary>Sends the routing on to iNextStage (or the stage that follows when 0 or less).</summary>
        internal int Send(int iRunId, int iRoutingId, int iNextStage, string sComments, ref string rsMsg)
        {
            try
            {
                cWorkFlow oWF = new cWorkFlow(ref oTools);
                bool bTrans = false, bDone = false;
                string sErr = "";
                // A failing BeginTrans returns -1 with its message before anything is written.
                if (oWF.BeginTrans(ref bTrans, ref sErr) != 1) { rsMsg = sErr; return -1; }
                // A refused completion rolls back and returns 0; -1 is kept for failing
                // transaction calls and exceptions.
                if (oWF.CompleteRouting(iRunId, iRoutingId, sComments, iNextStage, ref bDone, ref sErr) != 1)
                {
                    oWF.RollBack(ref bTrans);
                    rsMsg = sErr;
                    return 0;
                }
                // Only a successful commit gives 1.
                if (oWF.Commit(ref bTrans, ref sErr) != 1) { rsMsg = sErr; return -1; }
                return 1;
            }
            catch (Exception ex) { rsMsg = ex.Message; cWFData.Log(oTools, ex, "cSendObjects"); return -1; }
        }
    }
}
