/*
 * Maintains work-breakdown tasks in WBS_DETAILS and their links in WBS_OBJECTS. ManageTask drives
 * the writes row by row from INPUT_MAIN, each row in its own InTransaction call, and records the
 * outcome in status columns on that row; Link is the only place links are written. The read
 * methods return DataSets with named tables (MATCHING_TASKS, TASK_DETAILS, RELATED_ITEM_DETAILS),
 * and the schema methods return GwSchema templates keyed by class and method name. Errors outside
 * the per-row loop go through Fail, which copies the message to the caller's string and returns
 * Failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // Tasks of the work breakdown (WBS_DETAILS) and the objects linked to them (WBS_OBJECTS; a document is OBJECT_TYPE 0).
    public class cWorkBreakdownStructure
    {
        private Tools oTools;
        private GwData oData;

        public cWorkBreakdownStructure(ref Tools oApp)
        {
            oTools = oApp;
            oData = new GwData(oApp);
        }

        private NucleusEnumerators.ReturnCode_Nucleus Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            // A failure of the logger itself is ignored so that Fail never throws.
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "cWorkBreakdownStructure", " Nucleus_GateWay"); } catch { }
            return NucleusEnumerators.ReturnCode_Nucleus.Failure;
        }

        private NucleusEnumerators.ReturnCode_Nucleus Schema(string sMethod, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The key is the class name plus the method, e.g.
                // "cWorkBreakdownStructure.GetSchema_Task".
                roDs = GwSchema.Build("cWorkBreakdownStructure." + sMethod);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, sMethod, ref rsErr); }
        }

        /// <summary>
        /// Each public schema method passes its own name to Schema, so renaming one changes the
        /// template it gets.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetSchema_Task(NucleusEnumerators.Task.Operations lngOperations, ref DataSet oDsSchemaTask, ref string strMessage) { return Schema("GetSchema_Task", ref oDsSchemaTask, ref strMessage); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaAutoTaskLinking(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaAutoTaskLinking", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaMatchingtasks(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaMatchingtasks", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaWBSFilter(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaWBSFilter", ref roDs, ref rsErr); }

        private void Link(int iTaskId, int iObjectId, int iObjectType, int iLinkType)
        {
            // A missing or non-positive task or object id skips the link silently, with no error.
            if (iTaskId <= 0 || iObjectId <= 0) return;
            // Deleting first keeps one row per task, object and object type; linking again
            // replaces LINK_TYPE instead of adding a duplicate.
            oData.Exec("DELETE FROM WBS_OBJECTS WHERE TASK_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", iTaskId, iObjectId, iObjectType);
            oData.Insert("WBS_OBJECTS", new Dictionary<string, object> { { "TASK_ID", iTaskId }, { "OBJECT_ID", iObjectId }, { "OBJECT_TYPE", iObjectType }, { "LINK_TYPE", iLinkType } });
        }

        // Creates or updates the tasks of INPUT_MAIN, or links the objects given to them (documents, correspondence).
        public NucleusEnumerators.ReturnCode_Nucleus ManageTask(NucleusEnumerators.Task.Operations lngOperations, ref DataSet oDsManageTask, ref string strMessage)
        {
            try
            {
                // The enum name decides the action: a name containing CREATE creates, one starting
                // with UPDATE updates, and any other links. CREATE is checked first, so a name
                // containing both words creates.
                string sOp = lngOperations.ToString().ToUpperInvariant();
                DataSet oDs = oDsManageTask;
                DataTable oMain = oDs.Tables.Contains("INPUT_MAIN") ? oDs.Tables["INPUT_MAIN"] : oDs.Tables[0];
                // Only the first failing row's message is kept for strMessage.
                string sFirstErr = string.Empty;
                foreach (DataRow oDr in oMain.Rows)
                {
                    try
                    {
                        // Each row runs in its own transaction call inside its own try, so a
                        // failing row is marked and the remaining rows still run.
                        oData.InTransaction(() =>
                        {
                            int iTaskId = GwData.Int(oDr, "TASK_ID");
                            // PROCESS_ID is dropped from the values so it is not written to the
                            // task.
                            Dictionary<string, object> d = GwData.Values(oDr);
                            d.Remove("PROCESS_ID");
                            if (sOp.Contains("CREATE"))
                            {
                                // The new id from NEXT_TASK_ID overrides any TASK_ID in the input.
                                // It is written back to the row so the caller sees it, and the
                                // related items below default to it.
                                iTaskId = oData.NextID("NEXT_TASK_ID");
                                d["TASK_ID"] = iTaskId;
                                oData.Insert("WBS_DETAILS", d);
                                // A missing TASK_ID column is added as string, so the id is stored
                                // as text.
                                if (!oDr.Table.Columns.Contains("TASK_ID")) oDr.Table.Columns.Add("TASK_ID", typeof(string));
                                oDr["TASK_ID"] = iTaskId;
                            }
                            else if (sOp.StartsWith("UPDATE"))
                            {
                                // TASK_ID is taken out of the values to set and used only as the
                                // key of the update.
                                d.Remove("TASK_ID");
                                oData.Update("WBS_DETAILS", d, "TASK_ID", iTaskId);
                            }
                            else
                                Link(iTaskId, GwData.Int(oDr, "OBJECT_ID", GwData.Int(oDr, "IDOC_ID")), GwData.Int(oDr, "OBJECT_TYPE"), GwData.Int(oDr, "LINK_TYPE"));
                            // Every related item is linked again for each INPUT_MAIN row; items
                            // without a TASK_ID take the current row's task. With two main rows
                            // and one such item, the item is linked to both tasks.
                            if (oDs.Tables.Contains("INPUT_TASK_RELATED_ITEMS_CREATE"))
                                foreach (DataRow oRi in oDs.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows)
                                    Link(GwData.Int(oRi, "TASK_ID", iTaskId), GwData.Int(oRi, "OBJECT_ID", GwData.Int(oRi, "IDOC_ID")), GwData.Int(oRi, "OBJECT_TYPE"), GwData.Int(oRi, "LINK_TYPE"));
                            // Correspondence is linked as OBJECT_TYPE 0 with LINK_TYPE 0, taking
                            // IDOC_ID and falling back to CORR_ID.
                            foreach (string sTable in new[] { "ATTACH_CORRESPONDENCE", "UPDATE_CORRESPONDENCE" })
                                if (oDs.Tables.Contains(sTable))
                                    foreach (DataRow oC in oDs.Tables[sTable].Rows)
                                        Link(GwData.Int(oC, "TASK_ID", iTaskId), GwData.Int(oC, "IDOC_ID", GwData.Int(oC, "CORR_ID")), 0, 0);
                        });
                        // The status is written only after the transaction call returns without an
                        // exception.
                        Status(oDr, 1, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        Status(oDr, -1, ex.Message);
                        if (sFirstErr.Length == 0) sFirstErr = ex.Message;
                    }
                }
                // PROCESS_DETAILS is a copy of INPUT_MAIN with its status columns. It is made only
                // when absent, so an existing one is left unchanged.
                if (!oDs.Tables.Contains("PROCESS_DETAILS")) { DataTable oPd = oMain.Copy(); oPd.TableName = "PROCESS_DETAILS"; oDs.Tables.Add(oPd); }
                // One failed row makes the whole call return Failure, although other rows may
                // already be saved.
                if (sFirstErr.Length > 0) { strMessage = sFirstErr; return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "ManageTask", ref strMessage); }
        }

        private static void Status(DataRow oDr, int iStatus, string sMsg)
        {
            // The status columns are added as string when missing, so the integer status is stored
            // as text.
            foreach (string s in new[] { "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_" }) if (!oDr.Table.Columns.Contains(s)) oDr.Table.Columns.Add(s, typeof(string));
            oDr["_PROCESS_STATUS_"] = iStatus;
            oDr["_NUCLEUS_ERROR_MESSAGE_"] = sMsg;
        }

        // The tasks whose document number and sheet are the document's (MATCHING_TASKS), beside the input (INPUT_MAIN).
        public NucleusEnumerators.ReturnCode_Nucleus GetMatchingTasks(DataSet oDsInput, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = new DataSet();
                // The input is copied, so the caller's DataSet is not changed; the copy is always
                // named INPUT_MAIN.
                DataTable oMain = (oDsInput.Tables.Contains("INPUT_MAIN") ? oDsInput.Tables["INPUT_MAIN"] : oDsInput.Tables[0]).Copy();
                oMain.TableName = "INPUT_MAIN";
                DataTable oMatch = null;
                foreach (DataRow oDr in oMain.Rows)
                {
                    // PROCESS_ID and UNIQUE_ID are echoed into every match so each match can be
                    // tied to its input row. A task with a null sheet matches an empty input
                    // sheet.
                    DataTable oDt = oData.Table("SELECT WD.TASK_ID, WD.TASK_NAME, WD.DOC_NO, WD.SHEET_NO, CAST(@p2 AS text) AS PROCESS_ID, CAST(@p3 AS text) AS UNIQUE_ID, 1 AS AUTO_TSK_LINK" +
                        " FROM WBS_DETAILS WD WHERE WD.DOC_NO = @p0 AND COALESCE(WD.SHEET_NO, '') = @p1", GwData.Text(oDr, "DOC_NO"), GwData.Text(oDr, "SHEET_NO"), GwData.Text(oDr, "PROCESS_ID"), GwData.Text(oDr, "UNIQUE_ID"));
                    // The first result becomes the base and later results are merged into it.
                    if (oMatch == null) oMatch = oDt; else oMatch.Merge(oDt);
                }
                // With no input rows, WHERE 1 = 0 returns an empty table with the same columns, so
                // MATCHING_TASKS always exists.
                if (oMatch == null) oMatch = oData.Table("SELECT TASK_ID, TASK_NAME, DOC_NO, SHEET_NO, '' AS PROCESS_ID, '' AS UNIQUE_ID, 1 AS AUTO_TSK_LINK FROM WBS_DETAILS WHERE 1 = 0");
                oMatch.TableName = "MATCHING_TASKS";
                oDs.Tables.Add(oMain);
                oDs.Tables.Add(oMatch);
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetMatchingTasks", ref rsErr); }
        }

        // Links each document to the tasks that carry its number and sheet.
        public NucleusEnumerators.ReturnCode_Nucleus AutoTaskLinking(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oMain = roDs.Tables.Contains("INPUT_MAIN") ? roDs.Tables["INPUT_MAIN"] : roDs.Tables[0];
                foreach (DataRow oDr in oMain.Rows)
                {
                    // Each document is handled in its own transaction call; an exception ends the
                    // loop through Fail, so later documents are not processed.
                    int iDocId = GwData.Int(oDr, "IDOC_ID");
                    oData.InTransaction(() =>
                    {
                        // Tasks are matched on DOC_NO and on sheet with nulls read as empty, and
                        // each match is linked with OBJECT_TYPE 0 and LINK_TYPE 0.
                        foreach (DataRow oT in oData.Table("SELECT WD.TASK_ID FROM WBS_DETAILS WD JOIN DOC_INFO DI ON DI.DOC_NO = WD.DOC_NO AND COALESCE(DI.SHEET_NO, '') = COALESCE(WD.SHEET_NO, '') WHERE DI.IDOC_ID = @p0", iDocId).Rows)
                            Link(Convert.ToInt32(oT[0]), iDocId, 0, 0);
                    });
                }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "AutoTaskLinking", ref rsErr); }
        }

        // The task (Tables[0]) and the items linked to it (RELATED_ITEM_DETAILS).
        public NucleusEnumerators.ReturnCode_Nucleus GetTaskDetails(int iTaskId, int iRevNo, List<NucleusEnumerators.Task.TaskProperties> lProperties, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Both statements run in one batch, and their results arrive as Tables[0] and
                // Tables[1] in that order. Because of the OBJECT_TYPE = 0 join condition, links to
                // other objects keep their rows but get null document columns.
                DataSet oDs = oData.Fill("SELECT * FROM WBS_DETAILS WHERE TASK_ID = @p0; SELECT WO.*, DI.DOC_NO, DI.SHEET_NO, DI.DOC_DESCRIPTION, DI.INT_REV_NO, DI.REV_NO_VALUE FROM WBS_OBJECTS WO" +
                    " LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = WO.OBJECT_ID AND WO.OBJECT_TYPE = 0 WHERE WO.TASK_ID = @p0", iTaskId);
                oDs.Tables[0].TableName = "TASK_DETAILS";
                oDs.Tables[1].TableName = "RELATED_ITEM_DETAILS";
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetTaskDetails", ref rsErr); }
        }

        // The project's tasks with the fields asked for; the filter's INPUT_MAIN values narrow them.
        public NucleusEnumerators.ReturnCode_Nucleus GetTaskList(int iProjectId, string[] asFields, bool bWithLookup, ref DataSet roDs, ref DataSet roDsFilter, ref string rsErr)
        {
            try
            {
                // The table's own columns act as a whitelist: field names are trimmed, unknown
                // names are dropped, and WD.* is used when none remain. TASK_ID is always selected
                // first.
                Dictionary<string, string> dCols = oData.Columns("WBS_DETAILS");
                List<string> lFields = new List<string>();
                foreach (string s in asFields) if (dCols.ContainsKey(s.Trim())) lFields.Add("WD." + s.Trim());
                if (lFields.Count == 0) lFields.Add("WD.*");
                List<object> lValues = new List<object> { iProjectId };
                // A project id of 0 or less switches the WBS_ID filter off.
                string sWhere = " WHERE (@p0 <= 0 OR WD.WBS_ID = @p0)";
                // Every WBS_DETAILS column in the filter's first row adds a text equality, bound
                // to @p plus the current list count, so the first one is @p1. IN rows bind VALUE
                // as an int array for ANY: "12, 15" becomes {12, 15}, and a non-numeric id throws
                // and returns Failure.
                if (roDsFilter != null && roDsFilter.Tables.Count > 0 && roDsFilter.Tables[0].Rows.Count > 0)
                    foreach (KeyValuePair<string, object> kv in GwData.Values(roDsFilter.Tables[0].Rows[0]))
                        if (dCols.ContainsKey(kv.Key)) { sWhere += " AND CAST(WD." + kv.Key + " AS text) = @p" + lValues.Count; lValues.Add(Convert.ToString(kv.Value)); }
                // the tasks asked for: CONDITION IN with their TASK_IDs in VALUE ("12,15")
                if (roDsFilter != null && roDsFilter.Tables.Count > 0 && roDsFilter.Tables[0].Columns.Contains("VALUE"))
                    foreach (DataRow oDr in roDsFilter.Tables[0].Rows)
                        if (Convert.ToString(oDr["CONDITION"]) == ((int)NucleusEnumerators.Task.QueryOperators.IN).ToString() && Convert.ToString(oDr["VALUE"]).Length > 0)
                        { sWhere += " AND WD.TASK_ID = ANY(@p" + lValues.Count + ")"; lValues.Add(Array.ConvertAll(Convert.ToString(oDr["VALUE"]).Split(','), sId => int.Parse(sId.Trim()))); }
                // The project id and number come through the task's WBS_HEADER and its order;
                // tasks without a header still appear with nulls.
                roDs = oData.Fill("SELECT WD.TASK_ID, " + string.Join(", ", lFields) + ", OM.ORDER_ID AS PROJECT_ID, OM.ORDER_NO AS PROJECT_NO FROM WBS_DETAILS WD LEFT JOIN WBS_HEADER WM ON WM.WBS_ID = WD.WBS_ID" +
                    " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = WM.ORDER_ID" + sWhere + " ORDER BY WD.TASK_ID", lValues.ToArray());
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetTaskList", ref rsErr); }
        }

        // The tasks linked to the document take its number, sheet and client and vendor numbers.
        public NucleusEnumerators.ReturnCode_Nucleus UpdateRelatedTaskDetails(int iObjectId, NucleusEnumerators.Nucleus_Objects eObject, ref string rsErr)
        {
            try
            {
                // Every task linked to the document as OBJECT_TYPE 0 is updated; a document with
                // no linked task changes nothing and still returns Success.
                oData.Exec("UPDATE WBS_DETAILS WD SET DOC_NO = DI.DOC_NO, SHEET_NO = DI.SHEET_NO, CLIENT_DOC_NO = DI.CLIENT_DOC_NO, VENDOR_DOC_NO = DI.VENDOR_DOC_NO" +
                    " FROM WBS_OBJECTS WO, DOC_INFO DI WHERE WO.TASK_ID = WD.TASK_ID AND WO.OBJECT_TYPE = 0 AND WO.OBJECT_ID = DI.IDOC_ID AND DI.IDOC_ID = @p0", iObjectId);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "UpdateRelatedTaskDetails", ref rsErr); }
        }
    }
}
