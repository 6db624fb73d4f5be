using System;
using System.Data;
using Shared;

namespace EPCBL
{
    // The tasks of the work breakdown structure (WBS_DETAILS).
    public class WBS
    {
        private Tools oTools;

        public WBS(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// The task other than iTaskID that has reserved document number sDocNo with sheet sSheetNo.
        /// Returns its TASK_ID (rsErr tells which task), 0 when none, -1 on failure.
        /// </summary>
        public int GetReservedTaskForDocNo(string sDocNo, string sSheetNo, int iTaskID, ref string rsReservedDocNo, ref string rsReservedSheetNo, ref string rsErr)
        {
            try
            {
                DataTable oDt = new Nucleus_GateWay.GwData(oTools).Table(
                    "SELECT TASK_ID, TASK_NAME, DOC_NO, SHEET_NO FROM WBS_DETAILS WHERE DOC_NO = @p0 AND COALESCE(SHEET_NO, '') = @p1 AND TASK_ID <> @p2 ORDER BY TASK_ID LIMIT 1",
                    sDocNo, sSheetNo ?? string.Empty, iTaskID);
                if (oDt.Rows.Count == 0) return 0;
                rsReservedDocNo = oDt.Rows[0]["DOC_NO"].ToString();
                rsReservedSheetNo = oDt.Rows[0]["SHEET_NO"].ToString();
                rsErr = "Document number " + rsReservedDocNo + (rsReservedSheetNo.Length > 0 ? " (sheet " + rsReservedSheetNo + ")" : "") +
                        " is reserved by task " + oDt.Rows[0]["TASK_NAME"].ToString() + ".";
                return Convert.ToInt32(oDt.Rows[0]["TASK_ID"]);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "WBS", " EPCBL");
                return -1;
            }
        }
    }
}
