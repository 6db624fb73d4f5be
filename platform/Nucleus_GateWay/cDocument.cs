/*
 * Gives the document operations their input schemas and a shared frame for running them. Each
 * public GetSchema method passes its own name to Schema, which builds the DataSet the caller then
 * fills. Operations read their rows from the main input table through Main. EachRow runs a piece
 * of work per row and records the outcome on that row with SetStatus, so the caller reads per-row
 * results from the same DataSet it passed in. Every failure is reduced to a return code and a
 * message through Fail, which also logs it; oTools and oData, both built from the same Tools, are
 * shared by all of these.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Shared;

namespace Nucleus_GateWay
{
    // The document gateway: the schemas of the document operations, and the operations on DOC_INFO, DOC_INFO_REV and FILE_INDEX.
    public partial class cDocument
    {
        /// <summary>How a document's number was generated (GENO_TYPE).</summary>
        public enum GenerationType { FRESH_VERSION_SERIES = 0 }

        /// <summary>
        /// The application context, used here for error logging and passed on to GwData.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Database access built from the same Tools; every query and transaction in this class
        /// goes through it.
        /// </summary>
        private GwData oData;

        public cDocument(ref Tools oApp)
        {
            oTools = oApp;
            oData = new GwData(oApp);
        }

        /// <summary>
        /// Copies the exception's message to the caller and logs the full exception. If the logging
        /// itself throws, that is swallowed, so the original error still comes back as Failure.
        /// </summary>
        private NucleusEnumerators.ReturnCode_Nucleus Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            try { oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "cDocument", " Nucleus_GateWay"); } catch { }
            return NucleusEnumerators.ReturnCode_Nucleus.Failure;
        }

        /// <summary>
        /// The schema is looked up by the key "cDocument." plus the given method name, so changing
        /// a GetSchema method's string changes which schema it gets.
        /// </summary>
        private NucleusEnumerators.ReturnCode_Nucleus Schema(string sMethod, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = GwSchema.Build("cDocument." + sMethod);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, sMethod, ref rsErr); }
        }

        /// <summary>
        /// Falls back to the first table when there is no INPUT_MAIN. On a DataSet with no tables
        /// the fallback throws, which is why EachRow checks for tables first.
        /// </summary>
        private static DataTable Main(DataSet oDs)
        {
            return oDs.Tables.Contains("INPUT_MAIN") ? oDs.Tables["INPUT_MAIN"] : oDs.Tables[0];
        }

        /// <summary>
        /// The status columns are added as string columns on first use, so the status is stored as
        /// text ("1" or "-1" as EachRow sets it) and the input table itself carries the results
        /// back.
        /// </summary>
        private static void SetStatus(DataRow oDr, int iStatus, string sMsg)
        {
            DataTable oDt = oDr.Table;
            if (!oDt.Columns.Contains("_PROCESS_STATUS_")) oDt.Columns.Add("_PROCESS_STATUS_", typeof(string));
            if (!oDt.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_")) oDt.Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));
            oDr["_PROCESS_STATUS_"] = iStatus;
            oDr["_NUCLEUS_ERROR_MESSAGE_"] = sMsg;
        }

        /// <summary>
        /// Like SetStatus, adds a missing column as a string column; a null value is written as
        /// DBNull because a DataRow cell cannot hold null.
        /// </summary>
        private static void Set(DataRow oDr, string sCol, object oValue)
        {
            if (!oDr.Table.Columns.Contains(sCol)) oDr.Table.Columns.Add(sCol, typeof(string));
            oDr[sCol] = oValue ?? DBNull.Value;
        }

        // The current row of DOC_INFO, or an error naming the unknown id.
        private DataRow Doc(int iDocId)
        {
            // Parameters are positional: @p0 takes the first value after the SQL text.
            DataTable oDt = oData.Table("SELECT * FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId);
            if (oDt.Rows.Count == 0) throw new Exception("Document " + iDocId + " does not exist.");
            return oDt.Rows[0];
        }

        // Runs the work on each row of INPUT_MAIN in one transaction; a row that fails is marked, and the first failure is returned.
        private NucleusEnumerators.ReturnCode_Nucleus EachRow(ref DataSet roDs, string sMethod, ref string rsErr, Action<DataRow> aWork)
        {
            try
            {
                // An empty input goes through the outer catch, so it is logged and returned as
                // Failure like any other error.
                if (roDs == null || roDs.Tables.Count == 0) throw new Exception("No input for " + sMethod + ".");
                DataTable oDt = Main(roDs);
                string sErr = string.Empty;
                foreach (DataRow oDr in oDt.Rows)
                {
                    // The fields of a deleted row cannot be read, so such rows get no work and no
                    // status.
                    if (oDr.RowState == DataRowState.Deleted) continue;
                    try
                    {
                        // Each row gets its own InTransaction call, so a row that throws does not
                        // stop the rows after it; every row is visited.
                        oData.InTransaction(() => aWork(oDr));
                        SetStatus(oDr, 1, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        SetStatus(oDr, -1, ex.Message);
                        // Only the first message becomes rsErr; later rows keep their messages in
                        // their own _NUCLEUS_ERROR_MESSAGE_ cells.
                        if (sErr.Length == 0) sErr = ex.Message;
                    }
                }
                if (sErr.Length > 0) { rsErr = sErr; return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, sMethod, ref rsErr); }
        }

        #region Schemas
        public NucleusEnumerators.ReturnCode_Nucleus GetSchema_Document(NucleusEnumerators.Document.Operations eOperation, ref DataSet roDs, ref string rsErr) { return Schema("GetSchema_Document", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaUpdateDocument(ref DataSet oDsSchemaUpdateDoc, ref string strMessage) { return Schema("GetSchemaUpdateDocument", ref oDsSchemaUpdateDoc, ref strMessage); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchema_BulkUpdate(ref DataSet roDs, ref string rsErr) { return Schema("GetSchema_BulkUpdate", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaAddAssoDocument(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaAddAssoDocument", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaLinkCorrespondence(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaLinkCorrespondence", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaLogOperation(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaLogOperation", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaAddXrefFiles(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaAddXrefFiles", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaCheckoutPrerequisites(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaCheckoutPrerequisites", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaReplace(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaReplace", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaCommentConsolidation(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaCommentConsolidation", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaCreateReplicationRequest(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaCreateReplicationRequest", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaDelinkCorrespondence(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaDelinkCorrespondence", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaDelinkDocument(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaDelinkDocument", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaNotificationForCorrespondence(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaNotificationForCorrespondence", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaProcessReplicationRequest(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaProcessReplicationRequest", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaReplaceAssoDocument(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaReplaceAssoDocument", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaReviewedComments(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaReviewedComments", ref roDs, ref rsErr); }
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaUpdateAssoDocumentWithLatest(ref DataSet roDs, ref string rsErr) { return Schema("GetSchemaUpdateAssoDocumentWithLatest", ref roDs, ref rsErr); }
        #endregion
    }
}
