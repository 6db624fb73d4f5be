/*
 * Drives the document gateway through the same calls its screens make, against the test database,
 * and checks the results both in the returned DataSets and directly in the tables. Each test logs
 * in as ADMIN first, because every cDocument is built on that logged-in Tools. Inputs follow one
 * pattern: fetch the schema for an operation, add rows to its INPUT_MAIN table, then call the
 * operation with the DataSet by ref. Each row then carries its outcome in _PROCESS_STATUS_ ("1"
 * for done, "-1" for refused), along with any ids the operation assigned. Document numbers are
 * made from fresh GUIDs so that repeated runs never meet a number already stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus_GateWay;
using Shared;
using Xunit;

namespace Tests
{
    public class GatewayTests
    {
        /// <summary>
        /// Returns a Tools logged in as ADMIN. LogIn returns 1 on success, so any other value fails
        /// the calling test here, before its body can run without a user.
        /// </summary>
        private static Tools LoggedIn()
        {
            Tools oTools = TestDb.NewTools();
            string sErr = "";
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            return oTools;
        }

        // Adds a document with its file as the add-document screen fills the schema; returns its id.
        private static int AddDocument(Tools oTools, string sDocNo)
        {
            cDocument oDoc = new cDocument(ref oTools);
            DataSet oDs = null;
            string sErr = "";
            // The dataset starts null and is filled by the call with the empty tables for an add.
            // The row below is built from INPUT_MAIN's columns, so every name written must exist
            // in that schema.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.ADD_DOCUMENT, ref oDs, ref sErr));
            DataRow oDr = oDs.Tables["INPUT_MAIN"].NewRow();
            // Each input row carries its own PROCESS_ID. It is 1 for this single row, just as the
            // bulk update numbers its rows 1 and 2.
            oDr["PROCESS_ID"] = 1;
            oDr["DOC_NO"] = sDocNo;
            oDr["SHEET_NO"] = "1";
            oDr["DOC_DESCRIPTION"] = "Pump layout";
            oDr["REV_NO_VALUE"] = "A";
            oDr["FILE_URL"] = "vault/" + sDocNo + ".dwg";
            oDr["FILE_NAME"] = sDocNo + ".dwg";
            oDr["RELEASED_ON"] = "NULL";
            oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.AddDocument(ref oDs, ref sErr, true, true));
            // The same input row comes back holding both its outcome and the IDOC_ID the add
            // assigned, which is how the new id is returned to the caller.
            Assert.Equal("1", oDs.Tables["INPUT_MAIN"].Rows[0]["_PROCESS_STATUS_"].ToString());
            return Convert.ToInt32(oDs.Tables["INPUT_MAIN"].Rows[0]["IDOC_ID"]);
        }

        [Fact]
        public void AddedDocumentIsReadBackByDetailsAndWorkspace()
        {
            Tools oTools = LoggedIn();
            // "GW-" plus the first eight hex characters of a new GUID gives a number such as
            // "GW-3f9a0c12", so each run adds a number not yet stored.
            string sDocNo = "GW-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            cDocument oDoc = new cDocument(ref oTools);
            string sErr = "";
            DataSet oDs = null;
            // Asking only for the Basic properties returns the document's own row as the first row
            // of the first table.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.GetDocumentDetails(iDocId, -1, new List<NucleusEnumerators.Document.DocumentProperties> { NucleusEnumerators.Document.DocumentProperties.Basic }, ref oDs, ref sErr));
            DataRow oRow = oDs.Tables[0].Rows[0];
            Assert.Equal(sDocNo, oRow["DOC_NO"].ToString());
            Assert.Equal(sDocNo + ".dwg", oRow["ORIGINAL_F_NAME"].ToString());
            // A document just added reads back with DOC_STATUS 0, and its original file name is
            // the FILE_NAME the add was given.
            Assert.Equal("0", oRow["DOC_STATUS"].ToString());

            // routed to the user, it shows in the workspace
            TestDb.Execute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, STATUS) VALUES (@r, @d, 'DOC', 1, 0)", "r", iDocId + 7000, "d", iDocId);
            TestDb.Execute("INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STATUS) VALUES (@g, @r, 1, 0)", "g", iDocId + 7000, "r", iDocId + 7000);
            TestDb.Execute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_BY, SENT_TO, STATUS, ROUTE_STATUS) VALUES (@r, @g, 1, 'ADMIN', 'ADMIN', 0, 0)",
                "r", iDocId + 7000, "g", iDocId + 7000);
            DataSet oWs = new DataSet();
            // The workspace answers INT_RECORD_FOUND, not Success, when it finds rows. The filter
            // text is appended as given and narrows the result to this document, so ADMIN's other
            // workspace rows cannot break Assert.Single.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.INT_RECORD_FOUND, oDoc.GetDocumentWorkspace(oTools.LoginName, 0, "", " AND OBJECT_ID=" + iDocId, ref oWs, ref sErr));
            Assert.Single(oWs.Tables[0].Rows);
            Assert.Equal(sDocNo, oWs.Tables[0].Rows[0]["DOC_NO"].ToString());
            Assert.Equal((iDocId + 7000).ToString(), oWs.Tables[0].Rows[0]["ROUTING_ID"].ToString());
        }

        [Fact]
        public void CheckOutAndCheckInChangeTheFileRows()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "GW-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            cDocument oDoc = new cDocument(ref oTools);
            string sErr = "";
            DataSet oIn = null, oOut = null;
            oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.CHECK_OUT, ref oIn, ref sErr);
            DataRow oDr = oIn.Tables["INPUT_MAIN"].NewRow();
            oDr["PROCESS_ID"] = 1;
            oDr["IDOC_ID"] = iDocId;
            oDr["COUT_PATH"] = "/tmp/out";
            oIn.Tables["INPUT_MAIN"].Rows.Add(oDr);
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.CheckOut(ref oIn, ref oOut, ref sErr));
            // CheckOut writes the document's current FILE_ID into the input row. That id is used
            // to read FILE_INDEX here and is handed back to CheckIn later.
            int iFileId = Convert.ToInt32(oIn.Tables["INPUT_MAIN"].Rows[0]["FILE_ID"]);
            DataSet oDs = new DataSet();
            oTools.GetData(oTools.Native, new[] { "*,SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = " + iFileId }, ref oDs, ref sErr);
            Assert.Equal("ADMIN", oDs.Tables[0].Rows[0][0].ToString());
            // a second check-out is refused
            oIn.Tables["INPUT_MAIN"].Rows[0]["_PROCESS_STATUS_"] = DBNull.Value;
            // The first call left its status on the row. With the status cleared, this call's
            // Failure and the "already checked out" message come from processing the row again.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Failure, oDoc.CheckOut(ref oIn, ref oOut, ref sErr));
            Assert.Contains("already checked out", sErr);

            // ManageFile registers the replacement file and returns its id by ref, starting from
            // 0. That id becomes NEW_FILE_ID for the check-in.
            int iNewFile = 0;
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.ManageFile(ref iNewFile, "new.dwg", "vault/new.dwg", "/tmp/out/new.dwg", 10, ref sErr, "new.dwg"));
            DataSet oCin = null;
            oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.CHECK_IN, ref oCin, ref sErr);
            oDr = oCin.Tables["INPUT_MAIN"].NewRow();
            oDr["PROCESS_ID"] = 1;
            oDr["IDOC_ID"] = iDocId;
            oDr["FILE_ID"] = iFileId;
            oDr["NEW_FILE_ID"] = iNewFile;
            oCin.Tables["INPUT_MAIN"].Rows.Add(oDr);
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.CheckIn(ref oCin, false, ref sErr));
            oDs = new DataSet();
            // Both tables are filtered to one row each, so the join returns one row: the
            // document's current file and version, and the old file's check-out user.
            oTools.GetData(oTools.Native, new[] { "*,SELECT DI.FILE_ID, DI.VERSION_NO, FI.COUT_BY FROM DOC_INFO DI, FILE_INDEX FI WHERE FI.FILE_ID = " + iFileId + " AND DI.IDOC_ID = " + iDocId }, ref oDs, ref sErr);
            Assert.Equal(iNewFile.ToString(), oDs.Tables[0].Rows[0]["FILE_ID"].ToString());
            // One check-in raises the version from 1 to 2, moves the document onto the new file,
            // and clears COUT_BY on the old file.
            Assert.Equal("2", oDs.Tables[0].Rows[0]["VERSION_NO"].ToString());
            Assert.Equal("", oDs.Tables[0].Rows[0]["COUT_BY"].ToString());
            DataSet oVer = null;
            oDoc.GetDocumentDetails(iDocId, -1, new List<NucleusEnumerators.Document.DocumentProperties> { NucleusEnumerators.Document.DocumentProperties.VERSION }, ref oVer, ref sErr);
            // The VERSION properties list one row per version, which makes two after a single
            // check-in.
            Assert.Equal(2, oVer.Tables[0].Rows.Count);
        }

        // Bulk update as the update screen sends it: each row with its number and sheet; a number and sheet another document has is refused for that row only.
        [Fact]
        public void BulkUpdateRefusesTheNumberAndSheetOfAnotherDocument()
        {
            Tools oTools = LoggedIn();
            string[] asNos = { "GW-" + Guid.NewGuid().ToString("N").Substring(0, 8), "GW-" + Guid.NewGuid().ToString("N").Substring(0, 8), "GW-" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            int[] aiDocs = { AddDocument(oTools, asNos[0]), AddDocument(oTools, asNos[1]), AddDocument(oTools, asNos[2]) };
            cDocument oDoc = new cDocument(ref oTools);
            string sErr = "";
            DataSet oDs = null;
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.GetSchema_BulkUpdate(ref oDs, ref sErr));
            // the first keeps its own number, the second is given the third's
            object[,] aoRows = { { aiDocs[0], asNos[0], "Pump layout, second issue" }, { aiDocs[1], asNos[2], "Piping plan" } };
            for (int i = 0; i < 2; i++)
            {
                DataRow oDr = oDs.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = i + 1;
                oDr["IDOC_ID"] = aoRows[i, 0];
                oDr["DOC_NO"] = aoRows[i, 1];
                oDr["SHEET_NO"] = "1";
                oDr["DOC_DESCRIPTION"] = aoRows[i, 2];
                oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
            }
            // The call returns Failure when any row is refused. The row that passes is still
            // applied, as the table read below shows.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Failure, oDoc.BulkUpdate(ref oDs, ref sErr));
            Assert.Equal(new[] { "1", "-1" }, new[] { oDs.Tables["INPUT_MAIN"].Rows[0]["_PROCESS_STATUS_"].ToString(), oDs.Tables["INPUT_MAIN"].Rows[1]["_PROCESS_STATUS_"].ToString() });
            Assert.Contains("already exists", oDs.Tables["INPUT_MAIN"].Rows[1]["_NUCLEUS_ERROR_MESSAGE_"].ToString());
            DataSet oNow = new DataSet();
            oTools.GetData(oTools.Native, new[] { "*,SELECT DOC_NO, DOC_DESCRIPTION FROM DOC_INFO WHERE IDOC_ID IN (" + aiDocs[0] + ", " + aiDocs[1] + ") ORDER BY IDOC_ID" }, ref oNow, ref sErr);
            // The first document keeps its number and takes the new description. The refused
            // second one still has its own number, so a refused row changes nothing in DOC_INFO.
            Assert.Equal(asNos[0] + " Pump layout, second issue", oNow.Tables[0].Rows[0][0] + " " + oNow.Tables[0].Rows[0][1]);
            Assert.Equal(asNos[1], oNow.Tables[0].Rows[1][0].ToString());
        }

        [Fact]
        public void UnknownDocumentGivesFailureAndMessage()
        {
            Tools oTools = LoggedIn();
            cDocument oDoc = new cDocument(ref oTools);
            string sErr = "";
            DataSet oDs = null;
            // An empty property list is enough to reach the existence check, and the error text
            // quotes the missing id.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Failure, oDoc.GetDocumentDetails(987654321, -1, new List<NucleusEnumerators.Document.DocumentProperties>(), ref oDs, ref sErr));
            Assert.Contains("987654321 does not exist", sErr);

            DataSet oIn = null, oOut = null;
            oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.CHECK_OUT, ref oIn, ref sErr);
            DataRow oDr = oIn.Tables["INPUT_MAIN"].NewRow();
            oDr["PROCESS_ID"] = 1;
            oDr["IDOC_ID"] = 987654321;
            oIn.Tables["INPUT_MAIN"].Rows.Add(oDr);
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Failure, oDoc.CheckOut(ref oIn, ref oOut, ref sErr));
            // When the document is unknown, CheckOut marks exactly that input row with -1 and
            // returns Failure overall.
            Assert.Single(oIn.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = -1"));
        }
    }
}
