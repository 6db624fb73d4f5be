/*
 * Reads and changes a project's data. UpdateProject applies the input DataSet's optional tables in
 * one transaction and in a fixed order: first it attaches documents and correspondence, then it
 * moves links to line items, then it renames correspondence groups. The two readers return the
 * project's life-cycle statuses, or its details with its numbering templates, each as a DataSet
 * filled by one query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // Projects (ORDER_MASTER): their details, life-cycle statuses and the documents and correspondence linked to them.
    public class cProject : GwBase
    {
        public cProject(ref Tools oApp) : base(oApp, "cProject") { }

        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaUpdateProject(ref DataSet roDs, int[] aiOptions, ref string rsErr) { return Schema("GetSchemaUpdateProject", ref roDs, ref rsErr); }

        // Links documents and correspondence to the project (ORDER_DOCUMENTS) and renames correspondence groups.
        public NucleusEnumerators.ReturnCode_Nucleus UpdateProject(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oDs = roDs;
                // The project id comes from the first INPUT_MAIN row; a row of another table that
                // names its own ORDER_ID uses that instead.
                int iOrderId = GwData.Int(Main(oDs).Rows.Count > 0 ? Main(oDs).Rows[0] : null, "ORDER_ID");
                oData.InTransaction(() =>
                {
                    foreach (string sTable in new[] { "ATTACH_DOCUMENT", "ATTACH_CORRESPONDENCE" })
                        if (oDs.Tables.Contains(sTable))
                            foreach (DataRow oDr in oDs.Tables[sTable].Rows)
                            {
                                // Documents come in as IDOC_ID and correspondence as CORR_ID;
                                // CORR_ID is used when IDOC_ID gives none, and either is stored in
                                // ORDER_DOCUMENTS.IDOC_ID.
                                int iDocId = GwData.Int(oDr, "IDOC_ID", GwData.Int(oDr, "CORR_ID"));
                                int iOrder = GwData.Int(oDr, "ORDER_ID", iOrderId);
                                // Deleting before inserting makes a repeated attach replace the
                                // existing link, so attaching the same pair again leaves one link,
                                // carrying the new row's caption and line item.
                                oData.Exec("DELETE FROM ORDER_DOCUMENTS WHERE ORDER_ID = @p0 AND IDOC_ID = @p1", iOrder, iDocId);
                                oData.Insert("ORDER_DOCUMENTS", new Dictionary<string, object> { { "ORDER_ID", iOrder }, { "IDOC_ID", iDocId },
                                    { "GROUP_CAPTION", GwData.Value(oDr, "NEW_GROUP_CAPTION") }, { "ORD_LINE_ITEM_ID", GwData.Value(oDr, "ORD_LINE_ITEM_ID") } });
                            }
                    // Runs after the attachments, so a line item can be set on a link added in the
                    // same call.
                    if (oDs.Tables.Contains("LINK_LINE_ITEMS_DOCS"))
                        foreach (DataRow oDr in oDs.Tables["LINK_LINE_ITEMS_DOCS"].Rows)
                            oData.Exec("UPDATE ORDER_DOCUMENTS SET ORD_LINE_ITEM_ID = @p2 WHERE ORDER_ID = @p0 AND IDOC_ID = @p1", GwData.Int(oDr, "ORDER_ID", iOrderId), GwData.Int(oDr, "IDOC_ID"), GwData.Int(oDr, "ORD_LINE_ITEM_ID"));
                    // Renames a group by rewriting the caption on every link of the project that
                    // carries the old caption.
                    if (oDs.Tables.Contains("UPDATE_CORRESPONDENCE"))
                        foreach (DataRow oDr in oDs.Tables["UPDATE_CORRESPONDENCE"].Rows)
                            oData.Exec("UPDATE ORDER_DOCUMENTS SET GROUP_CAPTION = @p2 WHERE ORDER_ID = @p0 AND GROUP_CAPTION = @p1", GwData.Int(oDr, "ORDER_ID", iOrderId), GwData.Text(oDr, "EXT_GROUP_CAPTION"), GwData.Text(oDr, "NEW_GROUP_CAPTION"));
                });
                // Statuses are written only after the whole transaction has finished; if any step
                // throws, no row is marked and Fail returns the error.
                foreach (DataRow oDr in Main(oDs).Rows) Status(oDr, 1, string.Empty);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "UpdateProject", ref rsErr); }
        }

        // The life-cycle statuses of the project (ORDER_LCS) with their descriptions.
        public NucleusEnumerators.ReturnCode_Nucleus GetGroupWiseLCSForProject(int iOrderId, string sLoginName, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // COALESCE prefers the project's own description over the master's. The LEFT JOIN
                // keeps statuses missing from the master, with a null STATUS_TYPE.
                roDs = oData.Fill("SELECT OL.ORD_LCS_ID, OL.ORDER_ID, OL.STATUS_CODE, COALESCE(OL.STATUS_DESC, LSM.STATUS_DESC) AS STATUS_DESC, OL.REV_SERIES_ID, LSM.STATUS_TYPE" +
                    " FROM ORDER_LCS OL LEFT JOIN LIFECYCLE_STATUS_MASTER LSM ON LSM.STATUS_CODE = OL.STATUS_CODE WHERE OL.ORDER_ID = @p0 ORDER BY OL.ORD_LCS_ID", iOrderId);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetGroupWiseLCSForProject", ref rsErr); }
        }

        // The project (Tables[0]) and its document numbering templates (DOC_NUM_TEMPLATES).
        public NucleusEnumerators.ReturnCode_Nucleus GetProjectDetails(int iOrderId, string sLoginName, ref DataSet roDs, List<NucleusEnumerators.Project.ProjectProperties> lProperties, ref string rsErr)
        {
            try
            {
                // The two statements in one command yield two tables, which are then named. An
                // unknown project gives an empty PROJECT_DETAILS and still returns Success.
                DataSet oDs = oData.Fill("SELECT * FROM ORDER_MASTER WHERE ORDER_ID = @p0; SELECT ODT.DOC_NUM_TEMPLATE_ID, NTM.TEMPLATE_CODE, NTM.TEMPLATE_DESC FROM ORDER_DOC_NUM_TEMPLATE ODT" +
                    " LEFT JOIN NGEN_TEMPLATE_MASTER NTM ON NTM.TEMPLATE_ID = ODT.DOC_NUM_TEMPLATE_ID WHERE ODT.ORDER_ID = @p0", iOrderId);
                oDs.Tables[0].TableName = "PROJECT_DETAILS";
                oDs.Tables[1].TableName = "DOC_NUM_TEMPLATES";
                roDs = oDs;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetProjectDetails", ref rsErr); }
        }
    }
}
