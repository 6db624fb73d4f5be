/*
 * Reads the approval status codes a document may take, lets the user pick or set one, and works
 * out a document's next user revision. ApprovalCodes serves the pick in Get_ApprovalStatusCode and
 * both customer status forms. ShowDocumentWorkspace passes the document row to frmCustomerWS and
 * saves the status only when the form marked the row as changed. Public methods return 1 on
 * success and -1 on failure, logging any exception.
 */
using System;
using System.Data;
using Search;
using Shared;

namespace WorkspaceCustomer
{
    // The customer side of a document: the approval status codes its project or genealogy allows, and the next user revision.
    public class CWTools
    {
        private Tools oTools;
        /// <summary>
        /// Read by GetRevisionSeries only when IsFromDocDetails is true.
        /// </summary>
        public int IDocid;
        public bool IsFromDocDetails;

        public CWTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        // The approval codes of the project (those of the document's genealogy when the project has none).
        internal DataTable ApprovalCodes(int iOrderId, int iGenoKey)
        {
            // The second branch runs only when the project has no codes of its own. The result is
            // therefore either all project codes, with an empty CLIENT_CODE, or all genealogy
            // codes with their client codes, sorted by description. A missing REVISION_REQUIRED
            // reads as 0, and APPR_PERCENT is always 0.
            return SmallDb.Query(oTools,
                "SELECT A.APP_STAT_CODE, A.DESCRIPTION, CAST('' AS citext) AS CLIENT_CODE, COALESCE(A.REVISION_REQUIRED, 0) AS REV_REQ, 0 AS APPR_PERCENT FROM ORDER_APP_STATUS_CODES O JOIN APPROV_STAT_MSTR A ON A.APP_STAT_CODE = O.APP_STAT_CODE WHERE O.ORDER_ID = @p0 " +
                "UNION ALL SELECT A.APP_STAT_CODE, A.DESCRIPTION, COALESCE(M.CLIENT_CODE, CAST('' AS citext)), COALESCE(A.REVISION_REQUIRED, 0), 0 FROM DP_LEVEL_DOC_APPR_MAP M JOIN APPROV_STAT_MSTR A ON A.APP_STAT_CODE = M.APP_STAT_CODE " +
                "WHERE M.GENO_KEY = @p1 AND NOT EXISTS (SELECT 1 FROM ORDER_APP_STATUS_CODES WHERE ORDER_ID = @p0) ORDER BY 2", iOrderId, iGenoKey).Tables[0];
        }

        // Chooses an approval status code for the document (Tables[0] of roDs: the chosen code, no rows when closed).
        public int Get_ApprovalStatusCode(int iOrderId, int iDocId, ref DataSet roDs, ref string rsErr, string sFilter, string sClientCode)
        {
            try
            {
                DataTable oDtDoc = SmallDb.Query(oTools, "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId).Tables[0];
                object oGeno = oDtDoc.Rows.Count > 0 ? oDtDoc.Rows[0][0] : null;
                // No document, or no genealogy on it, gives -1.
                int iGeno = oGeno == null || oGeno == DBNull.Value ? -1 : Convert.ToInt32(oGeno);
                DataTable oDt = ApprovalCodes(iOrderId, iGeno);
                // Quotes are doubled for the RowFilter syntax: client A'B filters on 'A''B'.
                // Project codes carry an empty client code, so a client filter leaves none of
                // them.
                if (!string.IsNullOrEmpty(sClientCode)) oDt.DefaultView.RowFilter = "CLIENT_CODE = '" + sClientCode.Replace("'", "''") + "'";
                // ToTable keeps only the filtered rows. Clone copies the columns without any rows,
                // so when Pick returns null the caller still gets a table with the expected
                // columns.
                DataTable oDtChosen = frmPickList.Pick(oDt.DefaultView.ToTable(), "Approval status", false) ?? oDt.Clone();
                // roDs is replaced only on success; after an exception it keeps what the caller
                // passed.
                roDs = new DataSet();
                roDs.Tables.Add(oDtChosen);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_ApprovalStatusCode", "CWTools", " WorkspaceCustomer");
                return -1;
            }
        }

        // The user revision that follows the document's present one in the series (the status's series, or the document's own).
        public int GetRevisionSeries(int iUseExtRevSeries, string sLcsCode, int iLcsRevSeriesId, ref string rsNextUserRevNo)
        {
            try
            {
                // Without IsFromDocDetails the query uses -1 as the id. When no row is found, the
                // series comes only from iLcsRevSeriesId and the present revision is empty.
                DataTable oDoc = SmallDb.Query(oTools, "SELECT USER_REV_NO_VALUE, USER_REV_SERIES_ID FROM DOC_INFO WHERE IDOC_ID = @p0", IsFromDocDetails ? IDocid : -1).Tables[0];
                int iSeries = iLcsRevSeriesId;
                // A series given by the status wins; the document's own series is used only when
                // that one is not positive.
                if (iSeries <= 0 && oDoc.Rows.Count > 0 && oDoc.Rows[0]["USER_REV_SERIES_ID"] != DBNull.Value) iSeries = Convert.ToInt32(oDoc.Rows[0]["USER_REV_SERIES_ID"]);
                string sCurrent = oDoc.Rows.Count > 0 ? Convert.ToString(oDoc.Rows[0]["USER_REV_NO_VALUE"]) : string.Empty;
                // Takes the first entry whose internal number is above the highest internal number
                // of the present revision. With entries (0, A), (1, B), (2, C): present B gives C,
                // and present C gives an empty result. A present revision that is not in the
                // series uses -1 and gives A.
                DataTable oDt = SmallDb.Query(oTools,
                    "SELECT EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND INTERNAL_REV_NO > COALESCE((SELECT MAX(INTERNAL_REV_NO) FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND EXTERNAL_REV_NO = @p1), -1) ORDER BY INTERNAL_REV_NO LIMIT 1",
                    iSeries, sCurrent).Tables[0];
                rsNextUserRevNo = oDt.Rows.Count > 0 ? Convert.ToString(oDt.Rows[0][0]) : string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                // On an error rsNextUserRevNo keeps its old value.
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetRevisionSeries", "CWTools", " WorkspaceCustomer");
                return -1;
            }
        }

        // Shows the document's customer workspace: its approval status, which the user may change.
        public int ShowDocumentWorkspace(int iDocId, DataSet oDsWorkSpaceDetails, bool bInCustomerWorkspace, ref string rsErr)
        {
            try
            {
                // VALUE_CHANGED starts at 0. frmCustomerWS sets it to 1 on OK, and that flag is
                // the only sign that something must be saved.
                DataTable oDt = SmallDb.Query(oTools, "SELECT IDOC_ID, DOC_NO, GENO_KEY, ORDER_ID, APP_STAT_CODE, 0 AS VALUE_CHANGED FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId).Tables[0];
                if (oDt.Rows.Count == 0) { rsErr = "The document does not exist."; return -1; }
                // The form gets the set the table belongs to, so the code it writes into the row
                // is read back below.
                DataSet oDs = oDt.DataSet;
                using (frmCustomerWS oFrm = new frmCustomerWS(ref oTools, ref oDs))
                {
                    oFrm.GenoKey = oDt.Rows[0]["GENO_KEY"] == DBNull.Value ? -1 : Convert.ToInt32(oDt.Rows[0]["GENO_KEY"]);
                    // A null order becomes -2 and a null genealogy becomes -1, matching the form's
                    // own defaults.
                    oFrm.OrderID = oDt.Rows[0]["ORDER_ID"] == DBNull.Value ? -2 : Convert.ToInt32(oDt.Rows[0]["ORDER_ID"]);
                    oFrm.CalledForDocument = 1;
                    oFrm.ShowDialog();
                }
                // A cancelled dialog leaves VALUE_CHANGED at 0, so nothing is written.
                if (oDt.Select("VALUE_CHANGED = 1").Length > 0)
                    SmallDb.Exec(oTools, "UPDATE DOC_INFO SET APP_STAT_CODE = @p1 WHERE IDOC_ID = @p0", iDocId, Convert.ToString(oDt.Rows[0]["APP_STAT_CODE"]));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDocumentWorkspace", "CWTools", " WorkspaceCustomer");
                return -1;
            }
        }
    }
}
