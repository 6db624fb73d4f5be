/*
 * Serves the gateway's workflow calls against the workflow tables through the shared oData helper
 * of GwBase. WFProcess writes routing-history columns in one oData.InTransaction call and then
 * reports a status for each main input row. WFProcessBulkAsync hands document starts to
 * Workflow.cWorkFlow on a background thread and returns at once. The other methods are read-only
 * queries, and all errors pass through the base Fail helper, which receives each method's error
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Shared;

namespace Nucleus_GateWay
{
    // The workflow runs of objects (WF_RUN, WF_RUN_STAGE_STATUS, WF_RUN_ROUTING_HISTORY) and the workflow definitions (WF_MST, WF_STAGE_DET, WF_STAGE_LINK).
    public class cWorkFlow : GwBase
    {
        public cWorkFlow(ref Tools oApp) : base(oApp, "cWorkFlow") { }

        public NucleusEnumerators.ReturnCode_Nucleus GetSchema(NucleusEnumerators.WorkFlow.Operations eOperation, ref DataSet roDs, ref string[] rasErr)
        {
            string sErr = string.Empty;
            NucleusEnumerators.ReturnCode_Nucleus e = Schema("GetSchema", ref roDs, ref sErr);
            // rasErr is replaced by a one-element array only when Schema reported text; otherwise
            // the caller's array is left as it was passed.
            if (sErr.Length > 0) rasErr = new[] { sErr };
            return e;
        }

        // UPDATE_ROUTING_DETAILS: each INPUT_ROUTING_DETAILS row sets COLUMN_NAME to VALUE on its routing step.
        public NucleusEnumerators.ReturnCode_Nucleus WFProcess(NucleusEnumerators.WorkFlow.Operations eOperation, ref DataSet roDs, ref string[] rasErr)
        {
            try
            {
                // roDs is copied to a local because a ref parameter cannot be captured by the
                // lambda passed to InTransaction.
                DataSet oDs = roDs;
                // Maps the column names of WF_RUN_ROUTING_HISTORY to their database types, looked
                // up once for all rows.
                Dictionary<string, string> dCols = oData.Columns("WF_RUN_ROUTING_HISTORY");
                oData.InTransaction(() =>
                {
                    foreach (DataRow oDr in oDs.Tables["INPUT_ROUTING_DETAILS"].Rows)
                    {
                        string sCol = GwData.Text(oDr, "COLUMN_NAME").ToUpperInvariant();
                        // The upper-cased name must be a key of dCols before it is put into the
                        // statement text. An unknown name throws, which ends the loop inside the
                        // transaction and reaches the catch below.
                        if (!dCols.ContainsKey(sCol)) throw new Exception("Unknown routing detail " + sCol + ".");
                        // Only the value travels as a parameter: it is sent as text and cast in
                        // SQL to the column's own type from dCols, so an integer column gets
                        // CAST(@p3 AS integer). The step is picked by RUN_ID, ROUTING_ID and
                        // ROUTING_SUB_ID.
                        oData.Exec("UPDATE WF_RUN_ROUTING_HISTORY SET " + sCol + " = CAST(@p3 AS " + dCols[sCol] + ") WHERE RUN_ID = @p0 AND ROUTING_ID = @p1 AND ROUTING_SUB_ID = @p2",
                            GwData.Int(oDr, "RUN_ID"), GwData.Int(oDr, "ROUTING_ID"), GwData.Int(oDr, "ROUTING_SUB_ID"), GwData.Text(oDr, "VALUE"));
                    }
                });
                // Reached only after the whole transaction call returned, so every main row is
                // marked 1 with no message.
                foreach (DataRow oDr in Main(oDs).Rows) Status(oDr, 1, string.Empty);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex)
            {
                // On any failure each INPUT_MAIN row gets -1 with the exception text before Fail
                // fills rasErr.
                if (roDs != null && roDs.Tables.Contains("INPUT_MAIN")) foreach (DataRow oDr in roDs.Tables["INPUT_MAIN"].Rows) Status(oDr, -1, ex.Message);
                return Fail(ex, "WFProcess", ref rasErr);
            }
        }

        // Starts, on a worker, the workflow of each document added (rows with IS_SUCCESS 1 and a workflow team), through Workflow.cWorkFlow.
        public void WFProcessBulkAsync(ref int riBatchStatus, ref DataSet roDs, ref string[] rasObjectIds)
        {
            // Each entry holds the document id, the team id and ORDER_ID, or -1 when that column
            // has no value.
            List<int[]> lStarts = new List<int[]>();
            if (roDs != null && roDs.Tables.Count > 0)
                foreach (DataRow oDr in roDs.Tables[0].Rows)
                {
                    // The team comes from DOC_WF_TEAM_ID, with WF_TEAM_ID's value given as the
                    // fallback argument.
                    int iDocId = GwData.Int(oDr, "IDOC_ID"), iTeam = GwData.Int(oDr, "DOC_WF_TEAM_ID", GwData.Int(oDr, "WF_TEAM_ID"));
                    // Rows without IS_SUCCESS 1, a positive document id or a positive team are
                    // skipped.
                    if (GwData.Int(oDr, "IS_SUCCESS") == 1 && iDocId > 0 && iTeam > 0) lStarts.Add(new[] { iDocId, iTeam, GwData.Int(oDr, "ORDER_ID", -1) });
                }
            List<string> lIds = new List<string>();
            foreach (int[] a in lStarts) lIds.Add(a[0].ToString());
            // These are the ids of the documents queued, not of starts that succeeded; they are
            // set before the worker runs.
            rasObjectIds = lIds.ToArray();
            // 1 when at least one start was queued, else 0.
            riBatchStatus = lStarts.Count > 0 ? 1 : 0;
            Tools oWorkerTools = oTools;
            // The list is complete before the thread starts and is only read by it. The caller
            // never learns the outcome: an Assign result below 1 is only written to the error log
            // with the text Assign returned.
            Thread oWorker = new Thread(() =>
            {
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oWorkerTools);
                foreach (int[] a in lStarts)
                {
                    string sErr = string.Empty;
                    if (oWorkFlow.Assign(a[0], "DOC", a[1], a[2], 0, 0, 0, 1, 0, null, string.Empty, 0, ref sErr, true) < 1)
                        oWorkerTools.ErrorLog(sErr, sErr, "WFProcessBulkAsync", "cWorkFlow", " Nucleus_GateWay");
                }
            });
            // A background thread does not keep the process alive, so any pending starts are
            // dropped if the process exits first.
            oWorker.IsBackground = true;
            oWorker.Start();
        }

        // The workflow run of the object: the stage it stands at. Returns 1 when it has one, 0 when not, -1 on error.
        public int GetObjectLinkedWF(int iObjectType, int iObjectId, ref int riNodeId, ref int riNodeStatus, ref string rsNodeName)
        {
            try
            {
                // Only runs with OBJECT_TYPE 'DOC' are searched. Ordering by RUN_ID, then
                // ROUTING_ID, both descending, with LIMIT 1 picks the newest run's latest routing
                // step. The stage name comes through a LEFT JOIN on the run's team, so a stage
                // with no team entry still returns a row.
                DataTable oDt = oData.Table("SELECT WRSS.STAGE_ID, WRSS.STATUS, WTSD.STAGE_NAME FROM WF_RUN WR JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.RUN_ID = WR.RUN_ID" +
                    " LEFT JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID = WR.WF_TEAM_ID AND WTSD.STAGE_ID = WRSS.STAGE_ID WHERE WR.OBJECT_ID = @p0 AND WR.OBJECT_TYPE = 'DOC'" +
                    " ORDER BY WR.RUN_ID DESC, WRSS.ROUTING_ID DESC LIMIT 1", iObjectId);
                if (oDt.Rows.Count == 0) return 0;
                riNodeId = Convert.ToInt32(oDt.Rows[0]["STAGE_ID"]);
                // A null STATUS reads as 0. A null STAGE_NAME becomes an empty string through
                // Convert.ToString.
                riNodeStatus = oDt.Rows[0]["STATUS"] == DBNull.Value ? 0 : Convert.ToInt32(oDt.Rows[0]["STATUS"]);
                rsNodeName = Convert.ToString(oDt.Rows[0]["STAGE_NAME"]);
                return 1;
            }
            catch (Exception ex) { Fail(ex, "GetObjectLinkedWF", ref rsNodeName); return -1; }
        }

        // The workflow runs of the objects (OBJECT_ID, OBJECT_TYPE, RUN_ID, WF_TEAM_ID).
        public NucleusEnumerators.ReturnCode_Nucleus GetObjectWiseRoutingDetails(Enumerators.Objects eObject, int[] aiObjectIds, string sCondition, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Task maps to TASK, Project to ORDER, and every other object to DOC.
                string sType = eObject == Enumerators.Objects.Task ? "TASK" : eObject == Enumerators.Objects.Project ? "ORDER" : "DOC";
                // A null id array is sent as an empty one, so ANY matches nothing and an empty
                // result comes back. Rows are sorted by object, then run, so each object's runs
                // sit together, oldest first. STATUS is returned as well.
                roDs = oData.Fill("SELECT WR.OBJECT_ID, WR.OBJECT_TYPE, WR.RUN_ID, WR.WF_TEAM_ID, WR.STATUS FROM WF_RUN WR WHERE WR.OBJECT_TYPE = @p0 AND WR.OBJECT_ID = ANY(@p1) ORDER BY WR.OBJECT_ID, WR.RUN_ID",
                    sType, aiObjectIds ?? new int[0]);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetObjectWiseRoutingDetails", ref rsErr); }
        }

        // The workflow (Tables[0]), the moves between its stages with the target's type (Tables[1]) and its stages (Tables[2]).
        public NucleusEnumerators.ReturnCode_Nucleus GetWFProperties(int iWFId, int iTeamId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The three statements run in one Fill and give Tables[0], [1] and [2] in that
                // order. The link query joins each link's target stage (STAGE_ID) within the same
                // workflow, so a link whose target stage is absent from WF_STAGE_DET is left out.
                roDs = oData.Fill("SELECT * FROM WF_MST WHERE WF_ID = @p0;" +
                    " SELECT WSL.SOURCE_STAGE_ID, WSL.STAGE_ID, WSD.STAGE_NAME, WSD.STAGE_TYPE FROM WF_STAGE_LINK WSL JOIN WF_STAGE_DET WSD ON WSD.STAGE_ID = WSL.STAGE_ID AND WSD.WF_ID = WSL.WF_ID WHERE WSL.WF_ID = @p0;" +
                    " SELECT * FROM WF_STAGE_DET WHERE WF_ID = @p0 ORDER BY STAGE_ID", iWFId);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetWFProperties", ref rsErr); }
        }
    }
}
