/*
 * Each test passes SQL Server constructs such as TOP, ISNULL, N'' literals, IF EXISTS,
 * CONTAINSTABLE, OUTER APPLY, DATEDIFF and declared variables to Tools' GetData, ExecuteSQL,
 * GetFieldValue and GetNextID. It then asserts on the returned DataSet tables, the return codes
 * and the error text. A return of 1 means success and anything below 1 means failure, with the ref
 * error string filled. Rows are seeded beforehand with TestDb.Execute so every expected value is
 * traced from known data.
 */
using System.Data;
using Shared;
using Xunit;

namespace Tests
{
    /// <summary>The module's own T-SQL (copied from src/ with its callers' values) through Tools against the PostgreSQL schema.</summary>
    public class DatabaseTests
    {
        [Fact]
        public void BatchOfTopSelectsGivesOneTablePerResultSet()
        {
            // frmReferenceHandler.SelectFilesAndDefaults.cs: N'', TOP, ISNULL, a ';' batch read as Tables[0] and Tables[1]
            Tools oTools = TestDb.NewTools();
            // The first entry is a ';' batch of two SELECTs, the null entry adds nothing, and the
            // last entry adds one more, so three tables are expected.
            string[] sSql = { "*, SELECT TOP 1 1 AS SL_NO,DP_LEVEL_DOC.REVISION_SERIES_ID AS REV_SERIES_ID,REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO FROM  DP_LEVEL_DOC INNER JOIN REV_SERIES_HDR_MST ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID INNER JOIN REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID WHERE DP_LEVEL_DOC.GENO_KEY= 1 ; SELECT TOP 1 1 AS SL_NO,REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_HDR_MST.DESCR, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC) AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID",
                null,
                "*, SELECT ISNULL(MYDOC_DISPLAY_COUNT,100)AS DISPLAY_COUNT FROM USER_MSTR WHERE LOGIN_NAME= N'admin'" };
            DataSet oDs = new DataSet();
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr));
            Assert.Equal(3, oDs.Tables.Count);
            Assert.Single(oDs.Tables[0].Rows);
            // Tables[1] comes from the second SELECT of the batch, which follows CONFIG_DOC's
            // series; series 1 named "Standard" is expected.
            Assert.Equal(1, oDs.Tables[1].Rows[0]["REV_SERIES_ID"]);
            Assert.Equal("Standard", oDs.Tables[1].Rows[0]["DESCR"]);
            // ISNULL turns an unset display count for admin into 100.
            Assert.Equal(100, oDs.Tables[2].Rows[0]["DISPLAY_COUNT"]);
        }

        [Fact]
        public void IfExistsElseAndDeleteWithoutFromRunInOneTransaction()
        {
            // frmDocumentWorkspace.ApprovalAndNavBar.cs (IF EXISTS ... UPDATE ... ELSE INSERT), frmConfigurepensettings.cs (DELETE without FROM)
            Tools oTools = TestDb.NewTools();
            // {0} is the IS_WF_PANE value; the template updates the user's TYPE 0 row if one
            // exists and inserts it otherwise.
            string sUpsert = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'T_DB1' AND TYPE=0) UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = {0} WHERE LOGIN_NAME =  N'T_DB1' AND TYPE=0 ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE )  VALUES ( N'T_DB1',-1,{0},0)";
            // Running the upsert with 1 and then 0 leaves one row holding 0. The pen row is
            // inserted and then removed by a DELETE that has no FROM, so all four statements go in
            // one call.
            string[] sStmts = { string.Format(sUpsert, 1), string.Format(sUpsert, 0), "INSERT INTO PEN_SETTINGS (PEN_ID, COLOR_INDEX, PEN_WIDTH) VALUES (9001, 1, 0.25)", "DELETE PEN_SETTINGS WHERE PEN_ID = 9001" };
            string[] sResults = null;
            string sErr = "";
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, sStmts, ref sResults, ref sErr));
            string sValue = "";
            // The filter uses lowercase 't_db1' while the row holds 'T_DB1', so a count of 1
            // requires the comparison to ignore case; the count comes back as text in sValue.
            Assert.Equal(1, (int)oTools.GetFieldValue("*, SELECT COUNT(*) FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME = N't_db1' AND IS_WF_PANE = 0", ref sValue, ref sErr));
            Assert.Equal("1", sValue);
            // This overload takes the column, the table and the WHERE clause separately; "0"
            // confirms the DELETE ran.
            Assert.Equal(1, (int)oTools.GetFieldValue("COUNT(*)", "PEN_SETTINGS", "PEN_ID = 9001", ref sValue, ref sErr));
            Assert.Equal("0", sValue);
        }

        [Fact]
        public void CatalogCheckFullTextApplyAndProcedureAnswer()
        {
            Tools oTools = TestDb.NewTools();
            // The row starts with TYPE 0 for file 71, and the TRANS_DOC_DET row gives document
            // 9002 a transaction for CAN_DELETE_DOC to see.
            TestDb.Execute("INSERT INTO REPLICATION_VIEW (LOGIN_NAME, FILE_ID, TYPE, VIEW_NAME) VALUES ('T_DB2', 71, 0, 'v')");
            TestDb.Execute("INSERT INTO TRANS_DOC_DET (TRANS_ID, IDOC_ID, INT_REV_NO, VERSION_NO) VALUES (1, 9002, 0, 1)");
            string[] sResults = null;
            string sErr = "";
            // frmSavePrivateViews.cs: SYS.OBJECTS / SYS.COLUMNS checks around the updates
            string[] sStmts = { "IF EXISTS (SELECT * FROM SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID(N'[DBO].[REPLICATION_VIEW]') AND TYPE IN (N'U'))    BEGIN    IF EXISTS(SELECT * FROM SYS.COLUMNS WHERE NAME = N'TYPE'AND OBJECT_ID = OBJECT_ID(N'REPLICATION_VIEW'))    BEGIN    UPDATE REPLICATION_VIEW SET TYPE = 0 WHERE LOGIN_NAME =  N'T_DB2' ; UPDATE REPLICATION_VIEW SET TYPE = 1 WHERE LOGIN_NAME =  N'T_DB2' AND FILE_ID = 71;   END    END " };
            // Both catalog checks must find the table and its column for the inner updates to run:
            // every T_DB2 row is set to 0, then file 71 to 1.
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, sStmts, ref sResults, ref sErr));
            DataSet oDs = new DataSet();
            string[] sSql = {
                "*,SELECT TYPE FROM REPLICATION_VIEW WHERE LOGIN_NAME = N'T_DB2'",
                // DocumentTools.Copy.cs: EXEC of a procedure, read as CAN_DELETE
                "*, EXEC CAN_DELETE_DOC 9002,0,1",
                // frmAdvancedSearch.SearchDocumentsOld.cs: keyword search joined through CONTAINSTABLE
                "*,SELECT ORDER_MASTER.ORDER_NO FROM ORDER_MASTER LEFT JOIN CONTAINSTABLE (ORDER_MASTER,(ORDER_NO,ORDER_DESCRIPTION,ORDER_SHORT_DESCRIPTION),N'\"first*\"') OMF ON ORDER_MASTER.ORDER_ID = OMF.[KEY] WHERE OMF.[KEY] IS NOT NULL",
                // DocumentTools.ForwardDocument.cs: OUTER APPLY, CONVERT with a style
                "*,SELECT U.LOGIN_NAME, CONVERT(VARCHAR, X.D, 5) AS D FROM USER_MSTR U OUTER APPLY (SELECT TOP 1 GETDATE() AS D FROM SYS_CONFIG) X WHERE U.LOGIN_NAME = N'ADMIN'",
                // frmAddDocument.PropertiesAndGenealogy.cs: a procedure called without EXEC, its argument a bare word
                "*,COLLECT_GENEALOGY_LEVELS ADMIN" };
            Assert.Equal(1, oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr));
            // 1 shows the second update ran after the first.
            Assert.Equal(1, oDs.Tables[0].Rows[0]["TYPE"]);
            // With the transaction row seeded above, document 9002 at revision 0, version 1, is
            // expected to be refused deletion.
            Assert.Equal(0, oDs.Tables[1].Rows[0]["CAN_DELETE"]);
            // The prefix term "first*" is expected to match order P-0001 through the CONTAINSTABLE
            // key join.
            Assert.Equal("P-0001", oDs.Tables[2].Rows[0]["ORDER_NO"]);
            // Style 5 formats the date as dd-mm-yy.
            Assert.Equal(System.DateTime.Now.ToString("dd-MM-yy"), oDs.Tables[3].Rows[0]["D"]);
            // The procedure is called without EXEC and its argument is a bare word, not a quoted
            // string.
            Assert.Equal("DOC - Documents", oDs.Tables[4].Rows[0]["LVL_CODE_DISP_STRING"]);
        }

        [Fact]
        public void DateFunctionsNoLockAndUpdateFrom()
        {
            Tools oTools = TestDb.NewTools();
            // DATA_TYPE 3 with '<<CURRENT DATE>>5' sends the CASE to its offset branch, which adds
            // five days.
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, DATA_TYPE, DEFAULT_VALUE, CHAR_NAME) VALUES (9101, 3, '<<CURRENT DATE>>5', 'T_DB4')");
            TestDb.Execute("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (FIELD_NAME, CHAR_ID, OBJECT_TYPE) VALUES ('T_DB4', 9101, 0)");
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, FILE_ID) VALUES (9102, 9102)");
            // A checkout 90 minutes old gives 90 / 60 = 1 hour and 90 % 60 = 30 minutes in the
            // DATEDIFF query.
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, COUT_ON) VALUES (9102, localtimestamp - interval '90 minutes')");
            // STATUS starts at 2 so the UPDATE ... FROM has a visible effect.
            TestDb.Execute("INSERT INTO FILE_REPLICA (FILE_ID, SERVER_ID, STATUS) VALUES (9102, 1, 2)");
            string[] sResults = null;
            string sErr = "";
            // frmPendingReplRequests.cs: UPDATE ... FROM the same table
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { " UPDATE FILE_REPLICA SET STATUS = 0 FROM FILE_REPLICA WHERE FILE_ID=9102 AND SERVER_ID=1" }, ref sResults, ref sErr));
            // sResults[0] holds the affected row count as text.
            Assert.Equal("1", sResults[0]);
            DataSet oDs = new DataSet();
            string[] sSql = {
                // DocumentTools.SaveDocument.cs: CONVERT(NVARCHAR(16), ..., 120), DATEADD(D, ...), CHARINDEX, LEN
                @"*,SELECT COT.FIELD_NAME, LOV_TYPE,DATA_TYPE,CASE WHEN CCM.DATA_TYPE != 3 THEN CCM.DEFAULT_VALUE ELSE CASE WHEN CCM.DEFAULT_VALUE = '<<CURRENT DATE>>' THEN CONVERT(NVARCHAR(16),GETDATE(),120)
                    WHEN CHARINDEX('<<CURRENT DATE>>',CCM.DEFAULT_VALUE) > 0
                    THEN CONVERT(NVARCHAR(16),DATEADD(D, CAST(SUBSTRING(CCM.DEFAULT_VALUE,CHARINDEX('>>',CCM.DEFAULT_VALUE)+2,LEN(CCM.DEFAULT_VALUE)) AS INT),GETDATE()),120)
                    ELSE CCM.DEFAULT_VALUE END END DEFAULT_VALUE,CCM.CHAR_NAME,CCM.CHAR_ID FROM CUSTOM_CHAR_MSTR CCM INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID  WHERE COT.FIELD_NAME IN( N'T_DB4')",
                // DocumentTools.Checkin.cs: DATEDIFF(mi, ...)
                "*,SELECT datediff(mi,isnull(COUT_ON,getdate()),getdate())/60 as newhour, datediff(mi,isnull(COUT_ON,getdate()),getdate())%60 as newmin FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE COUT_ON IS NOT NULL AND IDOC_ID= 9102",
                // DocumentTools.BulkCheckIn.cs: WITH (NOLOCK)
                "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WITH (NOLOCK) WHERE LOGIN_NAME = N'ADMIN'",
                "*,SELECT STATUS FROM FILE_REPLICA WHERE FILE_ID = 9102" };
            Assert.Equal(1, oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr));
            // SUBSTRING starts two characters after '>>' and yields '5', which is cast to 5 and
            // added as days to GETDATE. Style 120 cut to 16 characters begins with yyyy-MM-dd, so
            // only that prefix is compared.
            Assert.StartsWith(System.DateTime.Now.AddDays(5).ToString("yyyy-MM-dd"), oDs.Tables[0].Rows[0]["DEFAULT_VALUE"].ToString());
            Assert.Equal(1, oDs.Tables[1].Rows[0]["NEWHOUR"]);
            Assert.Equal(30, oDs.Tables[1].Rows[0]["NEWMIN"]);
            // The NOLOCK hint must not change the result: the single admin row is returned.
            Assert.Single(oDs.Tables[2].Rows);
            Assert.Equal(0, oDs.Tables[3].Rows[0]["STATUS"]);
        }

        [Fact]
        public void DeclareBatchPicksItsBranch()
        {
            // frmAddDocument.SaveDocument.cs (shortened to two of its branches): variables set from queries decide the IF
            Tools oTools = TestDb.NewTools();
            // When neither pool table has rows for GENO_KEY 1 and OPERATION_TYPE 1, the inner
            // SELECT is null and ISNULL makes both variables 0. The first IF then fails and the
            // ELSE IF branch runs its pool SELECT.
            string sSql = "declare @ifilter int, @iFilterGrp int set @ifilter = (select isnull((select distinct isnull(FILTER_PROJECTS,1) from DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL where geno_key=1 and OPERATION_TYPE=1),0)) set @iFilterGrp = (select isnull((select distinct isnull(FILTER_PROJECTS,1) from DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL where geno_key=1 and OPERATION_TYPE=1),0)) " +
                "if(ISNULL(@ifilter,1) =1 and ISNULL(@iFilterGrp,1)=1) begin SELECT 'both' AS BRANCH end ELSE IF(@ifilter =0 and @iFilterGrp =0) begin SELECT NRP.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL NRP INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=NRP.LOGIN_NAME WHERE UM.USERDISABLED=0 AND NRP.GENO_KEY = 1 AND OPERATION_TYPE=1 end";
            DataSet oDs = new DataSet();
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { sSql }, ref oDs, ref sErr));
            // Only the chosen branch yields a result set, even when it has no rows, so its columns
            // identify which branch ran.
            Assert.Single(oDs.Tables);
            Assert.True(oDs.Tables[0].Columns.Contains("_W_SEARCH_RESULT_ID"));
        }

        [Fact]
        public void BadStatementFailsAndRollsBackTheOthers()
        {
            Tools oTools = TestDb.NewTools();
            string[] sResults = null;
            string sErr = "";
            // A valid insert is followed by an update of a table that does not exist.
            string[] sStmts = { "INSERT INTO PEN_SETTINGS_MSTR (PEN_ID, PEN_NAME) VALUES (9003, N'T_DB3')", "UPDATE NO_SUCH_TABLE SET X = 1" };
            Assert.True(oTools.ExecuteSQL(oTools.Native, sStmts, ref sResults, ref sErr) < 1);
            // The error is expected to carry the table name in lower case.
            Assert.Contains("no_such_table", sErr);
            DataSet oDs = new DataSet();
            sErr = "";
            // A malformed query also returns below 1 with a non-empty error.
            Assert.True(oTools.GetData(oTools.Native, new[] { "*, SELECT FROM_NOWHERE FROM" }, ref oDs, ref sErr) < 1);
            Assert.NotEqual("", sErr);
            string sValue = "";
            // A count of 0 shows the insert before the failing statement was rolled back with it.
            Assert.Equal(1, (int)oTools.GetFieldValue("*, SELECT COUNT(*) FROM PEN_SETTINGS_MSTR WHERE PEN_ID = 9003", ref sValue, ref sErr));
            Assert.Equal("0", sValue);
        }

        [Fact]
        public void NextIdComesFromTheCounters()
        {
            Tools oTools = TestDb.NewTools();
            int iFirst = 0, iSecond = 0, iMaster = 0;
            string sErr = "";
            // Two calls on the same counter are expected to hand out consecutive values.
            Assert.Equal(1, oTools.GetNextID("NEXT_PEN_ID", "SYS_COUNTERS", ref iFirst, ref sErr));
            Assert.Equal(1, oTools.GetNextID("NEXT_PEN_ID", "SYS_COUNTERS", ref iSecond, ref sErr));
            Assert.Equal(iFirst + 1, iSecond);
            // This overload reads the next id from MASTER_MST, keyed by MASTER_ID = 41; only a
            // positive value is required.
            Assert.Equal(1, oTools.GetNextID("NEXT_ID", "MASTER_MST", ref iMaster, "MASTER_ID", "41", ref sErr));
            Assert.True(iMaster > 0);
        }
    }
}
