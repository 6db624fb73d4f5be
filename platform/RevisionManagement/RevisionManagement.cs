/*
 * Lets the user pick a revision series and tells whether a project (ORDER_MASTER) or a genealogy
 * (DP_LEVEL_DOC) has one. Each method returns 1 on success and -1 through Fail, which logs the
 * error and puts the message in rsErr.
 */
using System;
using System.Data;
using Search;
using Shared;


namespace RevisionManagement
{
    // Revision series (REV_SERIES_HDR_MST) and whether a project or a genealogy has one.
    public class RevisionManagement
    {
        private Tools oTools;
        /// <summary>
        /// -1 lists every series; the series constructor sets 1 for DOC and 0 for any other series.
        /// </summary>
        private readonly int iDocSeries = -1;

        public RevisionManagement(ref Tools roTools)
        {
            oTools = roTools;
        }

        public RevisionManagement(ref Tools roTools, WBizLogics.CEnum.RevisionSeries eSeries) : this(ref roTools)
        {
            iDocSeries = eSeries == WBizLogics.CEnum.RevisionSeries.DOC ? 1 : 0;
        }

        private int Fail(Exception ex, string sMethod, ref string rsErr)
        {
            rsErr = ex.Message;
            oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "RevisionManagement", " RevisionManagement");
            return -1;
        }

        // The series to choose from (document series only when made for documents).
        public int Get_RevisionSeries(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // With iDocSeries below 0 every series is listed. Otherwise IS_DOC_SERIES must
                // equal it, with a null flag counting as 1.
                DataTable oDt = SmallDb.Query(oTools, "SELECT REV_SERIES_ID, DESCR FROM REV_SERIES_HDR_MST WHERE (@p0 < 0 OR COALESCE(IS_DOC_SERIES, 1) = @p0) ORDER BY DESCR", iDocSeries).Tables[0];
                // A null result from the list becomes an empty copy with the same columns.
                DataTable oDtChosen = frmPickList.Pick(oDt, "Revision series", false) ?? oDt.Clone();
                roDs = new DataSet();
                roDs.Tables.Add(oDtChosen);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "Get_RevisionSeries", ref rsErr); }
        }

        public int IsRevisionSeriesAttachedWithOrder(int iOrderId, ref bool rbAttached, ref string rsErr)
        {
            try
            {
                DataTable oDt = SmallDb.Query(oTools, "SELECT DOC_REV_SERIES_ID FROM ORDER_MASTER WHERE ORDER_ID = @p0", iOrderId).Tables[0];
                // No row, a null id or an id of 0 or less means not attached; the genealogy check
                // below keeps the same rule.
                rbAttached = oDt.Rows.Count > 0 && oDt.Rows[0][0] != DBNull.Value && Convert.ToInt32(oDt.Rows[0][0]) > 0;
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "IsRevisionSeriesAttachedWithOrder", ref rsErr); }
        }

        public int IsRevisionSeriesAttachedWithGenealogy(int iGenoKey, ref bool rbAttached, ref string rsErr)
        {
            try
            {
                DataTable oDt = SmallDb.Query(oTools, "SELECT REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iGenoKey).Tables[0];
                rbAttached = oDt.Rows.Count > 0 && oDt.Rows[0][0] != DBNull.Value && Convert.ToInt32(oDt.Rows[0][0]) > 0;
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "IsRevisionSeriesAttachedWithGenealogy", ref rsErr); }
        }
    }
}
