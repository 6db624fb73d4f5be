/*
 * Answers requests in process by route name: Post runs the route's fixed query through GwData,
 * turns the DataTable into a list of column-name/value dictionaries and wraps it in a DataResponse
 * carrying exactly one ProcessDetail, with status 1 on success or -1 with the message.
 * ConvertDataListToDataSet turns such a list back into a DataSet for callers that work with
 * tables. The request's Token is echoed back when the request is a DataRequest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // The program's web service: each route the module posts is answered by running its query against the database.
    public class cWebAPI
    {
        private Tools oTools;
        private GwData oData;

        public cWebAPI(ref Tools roTools)
        {
            oTools = roTools;
            oData = new GwData(roTools);
        }

        public TResponse Post<TRequest, TResponse>(string sRoute, TRequest oRequest)
        {
            // The response is always a DataResponse, so TResponse must be a type it casts to; any
            // other type throws InvalidCastException at the final cast, outside the try.
            DataResponse oResponse = new DataResponse();
            DataRequest oDataRequest = oRequest as DataRequest;
            // A request that is not a DataRequest, or has a null token, gets an empty token back.
            oResponse.Token = oDataRequest != null && oDataRequest.Token != null ? oDataRequest.Token : string.Empty;
            ProcessDetail oDetail = new ProcessDetail();
            try
            {
                switch (sRoute)
                {
                    case "Master/GetUnGuidedWorkflowStageDetails":
                        // MIN(STAGE_NAME) picks one name for each STAGE_ID even when team rows
                        // disagree; rows without a stage id are dropped.
                        oResponse.DataList = ToDataList(oData.Table("SELECT STAGE_ID, MIN(STAGE_NAME) AS STAGE_NAME FROM WF_TEAM_STAGE_DET " +
                                                                    "WHERE STAGE_ID IS NOT NULL GROUP BY STAGE_ID ORDER BY STAGE_ID"));
                        break;
                    default:
                        // Unknown routes throw into the catch below, so the caller receives status
                        // -1 and this message rather than an exception.
                        throw new Exception("The route " + sRoute + " is not served.");
                }
                oDetail.ProcessStatus = 1;
            }
            catch (Exception ex)
            {
                oDetail.ProcessStatus = -1;
                oDetail.ErrorDetails.Add(new ErrorDetail { ErrorMsg = ex.Message });
                // A failure of the logger itself is ignored so the response is still returned.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "cWebAPI", " Nucleus_GateWay"); }
                catch { }
            }
            oResponse.ProcessDetails.Add(oDetail);
            return (TResponse)(object)oResponse;
        }

        // The rows of a response as one table; with no rows the table has no columns.
        public DataSet ConvertDataListToDataSet(List<Dictionary<string, object>> lstDataList)
        {
            // Each column's type comes from the first dictionary holding that key, with string
            // used when that value is null. Keys missing from a later row leave DBNull in that
            // row.
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add("Table");
            // A null list yields one empty table named "Table", never an empty DataSet.
            if (lstDataList == null) return oDs;
            foreach (Dictionary<string, object> dRow in lstDataList)
            {
                foreach (KeyValuePair<string, object> kv in dRow)
                    if (!oDt.Columns.Contains(kv.Key))
                        oDt.Columns.Add(kv.Key, kv.Value == null || kv.Value == DBNull.Value ? typeof(string) : kv.Value.GetType());
                DataRow oDr = oDt.NewRow();
                foreach (KeyValuePair<string, object> kv in dRow) oDr[kv.Key] = kv.Value ?? DBNull.Value;
                oDt.Rows.Add(oDr);
            }
            // Rows are marked Unchanged, so the result shows no pending edits.
            oDs.AcceptChanges();
            return oDs;
        }

        /// <summary>
        /// DBNull values are copied as they are, so they round-trip through
        /// ConvertDataListToDataSet as DBNull.
        /// </summary>
        private static List<Dictionary<string, object>> ToDataList(DataTable oDt)
        {
            List<Dictionary<string, object>> lst = new List<Dictionary<string, object>>();
            foreach (DataRow oDr in oDt.Rows)
            {
                Dictionary<string, object> dRow = new Dictionary<string, object>();
                foreach (DataColumn oCol in oDt.Columns) dRow[oCol.ColumnName] = oDr[oCol];
                lst.Add(dRow);
            }
            return lst;
        }
    }

    public class DataRequest
    {
        public string Token { get; set; } = string.Empty;
    }

    public class DataResponse
    {
        public string Token { get; set; } = string.Empty;
        /// <summary>
        /// Post always adds exactly one ProcessDetail, so readers can take the first entry.
        /// </summary>
        public List<ProcessDetail> ProcessDetails { get; set; } = new List<ProcessDetail>();
        public List<Dictionary<string, object>> DataList { get; set; } = new List<Dictionary<string, object>>();
    }

    public class ProcessDetail
    {
        /// <summary>
        /// 1 means the route ran and -1 means it failed, with the message in ErrorDetails.
        /// </summary>
        public int ProcessStatus { get; set; }
        public List<ErrorDetail> ErrorDetails { get; set; } = new List<ErrorDetail>();
    }

    public class ErrorDetail
    {
        public string ErrorMsg { get; set; } = string.Empty;
    }

    // A stage of the ad-hoc (unguided) workflow, as the route Master/GetUnGuidedWorkflowStageDetails lists them.
    public class UnGuidedWorkflowStage
    {
    }
}
