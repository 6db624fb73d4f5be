/*
 * Records scan requests for a document revision and defines a plain search window. SendScanRequest
 * takes a new id from the NEXT_SCAN_REQUEST_ID counter and inserts one SCAN_MANAGER row stamped
 * with the login name and the local time. It reports 1 with the id, or -1 with the message. Both
 * classes keep the Tools they are given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using Utilities;

namespace WMsg
{
    /// <summary>Requests a scan of a document revision: a SCAN_MANAGER row in the raised state (0) that the scan, attach and approve steps follow.</summary>
    public class ScanManager
    {
        private Tools oTools;

        public ScanManager(ref Tools roTools) { oTools = roTools; }

        /// <summary>
        /// Convenience overload for callers that do not need the request id; the id is discarded.
        /// </summary>
        public int SendScanRequest(int iDocId, int iRevNo, ref string rsErr)
        {
            int iRequestId = -1;
            return SendScanRequest(iDocId, iRevNo, ref iRequestId, ref rsErr);
        }

        public int SendScanRequest(int iDocId, int iRevNo, ref int riRequestId, ref string rsErr)
        {
            try
            {
                int iRequestId = UtilData.NextId(oTools, "NEXT_SCAN_REQUEST_ID");
                UtilData.Execute(oTools, "INSERT INTO SCAN_MANAGER (REQUEST_ID, SCAN_STATUS, IDOC_ID, INT_REV_NO, REQUESTED_BY, REQUESTED_ON) VALUES (@id, 0, @doc, @rev, @by, @on)",
                    "id", iRequestId, "doc", iDocId, "rev", iRevNo, "by", oTools.LoginName, "on", DateTime.Now);
                // The id is written back only after the insert succeeded; on failure riRequestId
                // keeps the caller's value.
                riRequestId = iRequestId;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SendScanRequest", "ScanManager", " WMsg");
                return -1;
            }
        }
    }

    /// <summary>The window that hosts the search screens of the program.</summary>
    public class frmSearchContainer : Form
    {
        private Tools oTools;

        public frmSearchContainer(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Search";
            ClientSize = new Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
