/*
 * Builds SQL text and runs database checks on documents for a Windows Forms client, and totals the
 * size of a folder tree on disk. GetDocDetailsforQuery only assembles a two-statement query
 * string, and BuildIdList turns its comma-separated id input into a list of whole numbers.
 * CanUpdateApprovalStatusCode and CheckDoc_SheetReservedInAnotherTask run their queries through
 * oTools.GetData and report the outcome as numeric return codes plus ref outputs. GetTotalSize
 * walks folders recursively and relies on GetFileSize adding each file's length into the shared
 * field lDirectorySize. The security check reuses the shared oCsecurity instance and writes the
 * shared bSecurity flag.
 */
using System;
using System.Text;
using Shared;
using WSecurity;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region public
        /// <summary>
        /// Returns 1 when the query text was built and -1 when building failed. On failure rsErr
        /// carries the exception message and sQuery is left as the caller passed it. The method
        /// never runs the SQL. It only shows a status message and a wait cursor, and both are reset
        /// before it returns on either path.
        /// </summary>
        public int GetDocDetailsforQuery(string sIdocID,ref string sQuery, ref string rsErr)
        {
            // Stays -1 unless the whole string is assembled, so any exception thrown by
            // BuildIdList or the builder is reported as -1.
            int functionReturn = -1;
            oTools.Msg("Reading document details...");
            Cursor.Current = Cursors.WaitCursor;

            var sb = new StringBuilder();

            try
            {
                // Normalised before any SQL is appended, so a malformed id list throws before
                // sQuery is touched. The catch below then turns it into -1.
                string sIdList = BuildIdList(sIdocID);
                // Many leading columns are constants (0 or empty string). Every row of the first
                // result set therefore carries those fields with fixed starting values alongside
                // the real DOC_INFO data.
                sb.Append(" SELECT DISTINCT ''AS COMMENTS,1 AS SELECTED,0 AS IS_REPLACED,0 AS ORGIN,'' AS REPLY_CAPTION,0 AS WORKSPACE_CALL,0 AS SRLNO,0 AS bIsURN_OverRdn,0 AS bIsURN_OverRdnCopy,0 AS bIsLcsRevNoOverriden,'' AS FILE_PATH,0 AS LCS_STATUS_CODE,0 AS  DOCUMENT_EDITED, 0 AS IS_IMPORTED,");
                sb.Append(" '' AS CLIENT_COMMENTS,'' AS CLIENT_CODE,'' AS FILE_NAME_CHANGE,'' AS CLIENT_PURPOSE,1 AS IS_SUCCESS,0 AS NEED_UPDATE_TEMPLATE,0 AS VALUE_CHANGED,DOC_INFO.IDOC_ID ,");
                sb.Append(" DOC_INFO.INT_REV_NO AS REV_NO_ID,DOC_INFO.REV_NO_INDEX,0 AS IS_CUST_FAIL, ");
                sb.Append(" DOC_INFO.DOC_NO AS DOCUMENT_NO, DOC_INFO.REV_NO_VALUE AS REV_NO, DOC_INFO.VERSION_NO, ");

                sb.Append(" DOC_INFO.REV_REQ,APPROV_STAT_MSTR.DESCRIPTION, ");
                sb.Append(" DOC_INFO.CLIENT_DOC_NO, DOC_INFO.VENDOR_DOC_NO,DOC_INFO.APP_STAT_CODE,DOC_INFO.CLIENT_REF,");

                sb.Append(" DOC_INFO.RECIVE_BACK_ON, DOC_INFO.DOC_DESCRIPTION AS DOCUMENT_DESC, FI.ORIGINAL_F_NAME AS FILE_NAME, DOC_INFO.FILE_ID, ");
                sb.Append(" DOC_INFO.SHEET_NO, DOC_INFO.NO_OF_SHEETS,CONVERT(VARCHAR,DOC_INFO.END_OF_LIFE)AS END_OF_LIFE,DOC_INFO.OBSOLETE_BY,DOC_INFO.OBSOLETE_ON, ");
                sb.Append(" DOC_INFO.REVOKED_ON, DOC_INFO.REVOKED_BY ,DOC_INFO.REVOKE_COMMENTS ,DOC_INFO.OBSOLETE_COMMENTS,0 AS IS_OBSOLETE, ");
                sb.Append(" DOC_INFO.NEXT_LCS_CODE ,DOC_INFO.NEXT_LCS_REV_SER_ID,DOC_INFO.NEXT_USER_REV_NO_VALUE,DOC_INFO.NEXT_USER_REV_NO_INDEX,DOC_INFO.NEXT_REV_OVERRIDDEN,");
                // FILE_ICONS is upper-cased. An empty or null COUT_BY gives the file type, or
                // '.UNKNOWN' when that is empty too. Any non-empty COUT_BY gives '.CHECKOUTICON'.
                // Example: FILE_TYPE '.pdf' with COUT_BY null yields '.PDF'.
                sb.Append(" DOC_INFO.DOC_STATUS, FI.FILE_TYPE,UPPER(CASE ISNULL(FI.COUT_BY,'')");
                sb.Append(" WHEN '' THEN (CASE ISNULL(FI.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE FI.FILE_TYPE END)");
                sb.Append(" ELSE '.CHECKOUTICON' END) AS FILE_ICONS,");
                //PDD ISSUE
                sb.Append(" CASE FI.DOC_TYPE WHEN 2 THEN 'CORRESPONDENCE' ");
                sb.Append(" ELSE 'DOCUMENTS' END AS DOCUMENT_TYPE,");
                // PRO_INI is 0 for documents with a positive ORDER_ID. It is 1 for zero, negative
                // (such as the -2 used in the second statement) or NULL ORDER_ID.
                sb.Append(" CASE WHEN DOC_INFO.ORDER_ID > 0 ");
                sb.Append(" THEN 0 ELSE 1 END AS PRO_INI,");
                //PDD ISSUE
                sb.Append(" FI.DOC_TYPE,DOC_INFO.AUTOCAD_SPACE,'' AS AUTOCAD_SPACE_DESC,");
                sb.Append(" CASE FI.DOC_TYPE WHEN 2 THEN 1 ");
                sb.Append(" ELSE 0 END AS GENO_TYPE,");
                sb.Append("  DOC_INFO.ORDER_ID, DOC_INFO.SRV_ID,");
                sb.Append(" DOC_INFO.REV_SERIES_ID AS REV_ID, ");
                sb.Append(" DOC_INFO.CREATED_BY, DOC_INFO.CREATED_ON,  ");
                sb.Append(" DOC_INFO.APPROVED_BY, DOC_INFO.APPROVED_ON, ");
                sb.Append(" DOC_INFO.RELEASED_BY, DOC_INFO.RELEASED_ON, DOC_INFO.LAST_EDITED_BY, ");
                sb.Append(" DOC_INFO.LAST_EDITED_ON, ");
                sb.Append(" DOC_INFO.GENO_KEY AS DOCUMENT_GENEALOGYID, ");
                sb.Append(" DOC_ORG_MSTR.CODE, DOC_ORG_MSTR.DESCR  AS DOC_ORIGIN_TYPE_DESCR, ");
                sb.Append(" DOC_INFO.DOC_ORIGIN_TYPE, DOC_INFO.DOC_ORIGIN, ");
                sb.Append(" case when DOC_ORG_MSTR.CODE = 'C' then CM.NAME when DOC_ORG_MSTR.CODE = 'I' then DM.DISPLN_NAME ");
                sb.Append(" when DOC_ORG_MSTR.CODE = 'O' then OM.OTHER_UNIT_NAME when DOC_ORG_MSTR.CODE = 'V' then VM.VENDOR_NAME END AS DOC_ORIGIN_NAME, ");
                sb.Append(" DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC AS SHEET_SIZE,DOC_INFO.SHEET_SIZE AS SHEETSIZE_ID,");
                sb.Append(" GENEALOGY.GENEALOGY_STRING AS DOCUMENT_GENEALOGY,");
                sb.Append(" DOC_INFO.ASSOCIATION_STATUS,");
                sb.Append(" ORDER_MASTER.ORDER_NO AS PROJECT_NO, ORDER_MASTER.ORDER_DESCRIPTION AS PROJECT_DESC,");
                sb.Append(" ORDER_MASTER.ORDER_ID AS PROJECT_ID,");
                sb.Append(" ORDER_MASTER.ORDER_SHORT_DESCRIPTION,DOC_INFO.LCS_CODE,");
                sb.Append(" DOC_INFO.INT_APPR_STATUS_CODE,DOC_INFO.APR_REQ_CODE,DOC_APR_REQ_CODES_MSTR.APR_REQ_DESC,");
                // ISNULL prefers the order-specific internal status description and falls back to
                // the global INT_STAT_MSTR text when the order has no override row.
                sb.Append(" DOC_INFO.EXPECTED_RCPT_DATE, DOC_INFO.REV_REQ_INTERNAL,ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC ,");
                sb.Append(" INT_STAT_MSTR.REVISION_REQUIRED, DOC_INFO.EXT_AGENCY_TRN_NO ,DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE,");
                sb.Append(" DOC_INFO.IS_PUBLISHED ,'' AS REPLACE_FILE_NAME,''AS REPLACE_COMMENT,0 AS SELECT_REPLACE,0 AS OLD_USER_REV_INDEX,'' AS OLD_USER_REV_NO,");
                sb.Append(" DOC_CORRESPONDENCE.REPLY_REQUIRED,CONVERT(VARCHAR,DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE) AS EXPECTED_REV_DATE,");
                sb.Append(" CONVERT(VARCHAR,DOC_CORRESPONDENCE.CORR_RECEIPT_DATE)AS CORR_RECEIPT_DATE,DOC_CORRESPONDENCE.TO_BE_REPLIED_BY AS TO_BE_REPLIED_BY,DOC_CORRESPONDENCE.TO_BE_REPLIED_BY AS TO_BE_REPLIED_BY_USERNAME, ");
                sb.Append(" CONVERT(VARCHAR,DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE)AS EXPECTED_REPLY_DATE, ");
                sb.Append(" DOC_CORRESPONDENCE.MAIL_DIRECTION, ");
                // LCS_STATUS follows the same override rule: the ORDER_LCS description wins when
                // present, otherwise LIFECYCLE_STATUS_MASTER supplies it.
                sb.Append(" CASE  WHEN  ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LIFECYCLE_STATUS_MASTER.STATUS_DESC ");
                // The TASK_ID subquery takes TOP 1 without ORDER BY. When a document is linked to
                // several tasks, which task id appears is not fixed by this SQL.
                sb.Append(" END AS LCS_STATUS, DOC_CORRESPONDENCE.REPLY_STATUS,(SELECT TOP 1 TASK_ID FROM WBS_OBJECTS ");
                sb.Append(" WHERE WBS_OBJECTS.OBJECT_TYPE=0 AND WBS_OBJECTS.OBJECT_ID = DOC_INFO.IDOC_ID) TASK_ID, DOC_INFO.TEMPLATE_ID,TEMPLATE_HDR.TEMPLATE_NAME,");
                sb.Append(" CONVERT(VARCHAR,DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE)AS REPLAY_RECEIPT_DATE,DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM  AS REPLY_EXPECTED_FROM,DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM AS REPLY_EXPECTED_FROM_USER_NAME,");
                sb.Append(" CONVERT(VARCHAR,DOC_CORRESPONDENCE.CORR_ISSUE_DATE)AS CORR_ISSUE_DATE, ");
                sb.Append(" DOC_CORRESPONDENCE.REPLY_RECEIVED_BY AS TOBEREPLY_BY ,DOC_CORRESPONDENCE.REPLY_RECEIVED_BY AS TOBEREPLY_BY_USER_NAME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.LETTER_DATE)AS LETTER_DATE,");
                //PDD ISSUE
                sb.Append(" CASE DOC_CORRESPONDENCE.MAIL_DIRECTION WHEN 1 THEN 'OUTGOING' WHEN 0 THEN 'INCOMING' END AS CORRESPONDENCE_TYPE,");
                //PDD ISSUE
                sb.Append(" DOC_INFO.USER_REV_SERIES_ID AS LCS_REV_ID,");
                sb.Append(" REV_SERIES_DTL_MSTR.INTERNAL_REV_NO AS USER_INT_REV_ID,");
                // REV_NO_VALUE shows the user revision when one is set and otherwise the internal
                // REV_NO_VALUE. Example: USER_REV_NO_VALUE NULL and REV_NO_VALUE 'B' yields 'B'.
                sb.Append(" CASE WHEN DOC_INFO.USER_REV_NO_VALUE IS NULL THEN DOC_INFO.REV_NO_VALUE ");
                sb.Append(" ELSE DOC_INFO.USER_REV_NO_VALUE END AS REV_NO_VALUE,");
                sb.Append(" DP_LEVEL_DOC.DOC_ORIGIN_CODE,");
                sb.Append(" DOC_INFO.USER_REV_NO_STATUS  as IS_LCS_USER_REV_NO_OVERRIDEN ,DOC_INFO.FILE_COMPOSITION,0 AS IS_APP_STAT_MODIFIED,  ");
                //EHS DOCUMENT FORMAT.ISSUE
                sb.Append(" 0 AS IS_APP_STAT_MODIFIED ,0 AS DOC_HAVE_WORKFLOW,0 AS TASK_HAVE_WORKFLOW, ");
                sb.Append(" 0 AS DOC_RUN_ID,0 AS DOC_GUIDED_UNGUIDED, ");
                sb.Append(" 0 AS TASK_RUN_ID,0 AS TASK_GUIDED_UNGUIDED,'' AS DOC_CURR_STAGE_USER, ");
                sb.Append(" '' AS TASK_CURR_STAGE_USER,0 AS DOC_WF_TEAM_ID, ");
                sb.Append(" 0 AS TASK_WF_TEAM_ID,0 AS DOC_RECEIPT_STAGE, ");
                sb.Append(" 0 AS TASK_RECEIPT_STAGE,0 AS DOC_HAVE_MORETASK, ");
                sb.Append(" 0 AS TASK_HAVE_MORE_DOC,0 AS IS_DOCUMENTTASK, ");
                sb.Append(" '' AS TK_DOC_NO,'' AS TK_SHEET_NO,'' AS TK_CLIENT_DOC_NO, ");
                sb.Append(" '' AS TK_VENDOR_DOC_NO, ");
                sb.Append(" '' AS TK_APR_REQ_CODE, 0 AS TK_DOC_GENO_KEY,0 AS WBS_ID,0 AS TK_GENO_KEY, ");
                sb.Append(" 0 AS PRO_MANDATORY,0 AS EX_IDOC_ID,0 AS IS_RECEIPT_STAGE,0 AS TASK_GENO_HAVE_RIGHT,0 AS WBS_HAVE_RIGHT, 0 AS DOC_GENO_HAVE_RIGHT,'' AS LOGIN_ID ");

                // FILE_INDEX is the only inner join, so documents without a matching file row are
                // dropped. All other lookups are outer joins and leave their columns NULL when
                // unmatched.
                sb.Append(" FROM  DOC_INFO INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = DOC_INFO.FILE_ID  ");
                sb.Append(" LEFT OUTER JOIN DOC_APR_REQ_CODES_MSTR on DOC_INFO.APR_REQ_CODE=DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE ");
                sb.Append(" LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE ");
                sb.Append(" LEFT OUTER JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE ");
                sb.Append(" LEFT OUTER JOIN DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY ");
                sb.Append(" LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY ");
                sb.Append(" LEFT OUTER JOIN DOC_ORG_MSTR          ON DOC_INFO.DOC_ORIGIN_TYPE = DOC_ORG_MSTR.ID  ");
                sb.Append(" LEFT OUTER JOIN CUSTOMER_MSTR CM      ON CM.CUSTOMER_CODE = DOC_INFO.DOC_ORIGIN ");
                sb.Append(" LEFT OUTER JOIN DISCIPLINE_MSTR DM    ON DM.DISPLN_CODE = DOC_INFO.DOC_ORIGIN ");
                sb.Append(" LEFT OUTER JOIN OTHUNIT_HDR_MSTR OM   ON OM.OTHER_UNIT_CODE = DOC_INFO.DOC_ORIGIN ");
                sb.Append(" LEFT OUTER JOIN VENDOR_HDR_MST VM     ON VM.VENDOR_CODE = DOC_INFO.DOC_ORIGIN ");
           
                sb.Append(" LEFT JOIN DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE ");
                sb.Append(" LEFT OUTER JOIN ORDER_MASTER ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID ");
                sb.Append(" LEFT OUTER JOIN REV_SERIES_HDR_MST ON DOC_INFO.REV_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID ");
                sb.Append(" LEFT OUTER JOIN LIFECYCLE_STATUS_MASTER ON DOC_INFO.LCS_CODE = LIFECYCLE_STATUS_MASTER.STATUS_CODE ");
                sb.Append(" LEFT OUTER JOIN APPROV_STAT_MSTR ON APPROV_STAT_MSTR.APP_STAT_CODE =DOC_INFO.APP_STAT_CODE ");
                sb.Append(" LEFT OUTER JOIN DOC_CORRESPONDENCE ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID ");
                sb.Append(" LEFT OUTER JOIN TEMPLATE_HDR ON DOC_INFO.TEMPLATE_ID = TEMPLATE_HDR.TEMPLATE_ID ");
                sb.Append(" LEFT OUTER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY ");
                sb.Append(" LEFT OUTER JOIN DOC_CORRESPONDENCE_DET ON DOC_CORRESPONDENCE_DET.CORR_ID = DOC_CORRESPONDENCE.CORR_ID ");
                // The revision-series detail row must match both the series id and the user
                // revision value. A document with no user revision therefore gets USER_INT_REV_ID
                // NULL.
                sb.Append(" LEFT OUTER JOIN REV_SERIES_DTL_MSTR ON DOC_INFO.USER_REV_SERIES_ID=REV_SERIES_DTL_MSTR.REV_SERIES_ID ");
                sb.Append(" AND REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO=DOC_INFO.USER_REV_NO_VALUE ");
                sb.Append(" LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=DOC_INFO.ORDER_ID ");
                // sIdList contains only integers produced by BuildIdList, so each IN clause
                // receives a plain comma-separated number list.
                sb.Append(" AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE WHERE DOC_INFO.IDOC_ID IN(" + sIdList + ")");
                // A semicolon ends the first statement so the caller receives two result sets from
                // one string. The first is sorted by genealogy key.
                sb.Append(" ORDER BY DOCUMENT_GENEALOGYID;");

                // The second statement lists client approval codes for the same documents. The
                // first half maps them through order-level status codes on ORDER_ID and
                // APP_STAT_CODE.
                sb.Append(" SELECT CLIENT_CODE,DOC_NO,IDOC_ID,SHEET_NO FROM ORDER_APP_STATUS_CODES ");
                sb.Append(" LEFT OUTER JOIN  DOC_INFO ON DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID");
                sb.Append(" AND DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE");
                sb.Append(" WHERE DOC_INFO.IDOC_ID IN(" + sIdList + ")");
                sb.Append("  UNION ");
                // The second half maps codes through genealogy-level DP_LEVEL_DOC_APPR_MAP rows
                // and applies only to documents whose ORDER_ID is -2. UNION removes rows that both
                // halves return.
                sb.Append(" SELECT DM.CLIENT_CODE,DOC_NO,IDOC_ID,SHEET_NO FROM DP_LEVEL_DOC_APPR_MAP DM ");
                sb.Append(" LEFT OUTER JOIN  DOC_INFO ON DOC_INFO.GENO_KEY = DM.GENO_KEY  ");
                sb.Append(" AND DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE ");
                sb.Append(" WHERE DOC_INFO.IDOC_ID IN(" + sIdList + ")AND DOC_INFO.ORDER_ID =-2");
                //EHS DOCUMENT FORMAT.ISSUE
                sQuery = sb.ToString();
                functionReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // Logging errors are swallowed so a failed ErrorLog call cannot replace the
                // original message already placed in rsErr.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message,
                       " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return functionReturn;
        }
        /// <summary>
        /// Decides whether the approval status code of one document may be updated and reports why
        /// not through the return value. The codes are: -1 exception; GetData's own code if the
        /// first query fails; 2 no count row or no category-2 transmittal; 3 no workflow, workflow
        /// query failure or no active routing row; 4 parallel stage; 5 empty APP_STAT_CODE; 6
        /// security denied with an error text; 1 otherwise. iUpdateApprovalStatusCode is set to 0
        /// on each refusal and to 1 only when bProceed is true.
        /// </summary>
        public int CanUpdateApprovalStatusCode(bool bHasWf, int iDoc_ID, ref int iUpdateApprovalStatusCode, ref int iRight, int iCallFormWorksapce, ref string sErr)
        {

            string[] query = new string[1];
            string[] query1 = new string[2];
            StringBuilder sb;
            DataSet objData = new DataSet();
            DataSet objData2 = new DataSet();
            DataSet objDataWf;

            int functionReturn = 0;

            WSecurity.Tools oSecurityTools = new WSecurity.Tools(ref oTools);
            try
            {
                // Counts transmittal rows in category 2 that include this document. Only a count
                // above zero leads into the workflow checks.
                query[0] = "*,SELECT COUNT(*) AS CNT FROM TRANS_DOC_DET TDE INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TDE.TRANS_ID " +
                " WHERE IDOC_ID=" + iDoc_ID + " AND TM.TRANS_CATEGORY = 2";

                // Any result other than 1 from GetData is returned unchanged to the caller, before
                // the ref outputs are touched.
                functionReturn = oTools.GetData(oTools.Native, query, ref objData, ref sErr);
                if (functionReturn != 1) return functionReturn;
                if (objData == null || objData.Tables.Count == 0 || objData.Tables[0].Rows.Count == 0)
                {
                    iUpdateApprovalStatusCode = 0; //Default value is false
                    functionReturn = 2;
                    return functionReturn;
                }
                if (objData.Tables.Count > 0 && objData.Tables[0].Rows.Count > 0)
                {
                    int iTransCount = 0;
                    bool bProceed = false;

                    int.TryParse(objData.Tables[0].Rows[0]["CNT"].ToString(), out iTransCount);
                    if (iTransCount > 0)
                    {
                        if (bHasWf == false)
                        {
                            iUpdateApprovalStatusCode = 0; //Default value is false
                            // A category-2 transmittal exists but the caller says the document has
                            // no workflow, so updating is refused with code 3.
                            return functionReturn = 3;
                        }
                        #region Get Document Wf Details
                        sb = new StringBuilder();
                        // Reads the stage the active routing (history STATUS 0) was sent to, its
                        // stage type, whether that stage status is external, and the run's guided
                        // flag. Only the first returned row is used below.
                        sb.Append("*,SELECT WTSD.STAGE_TYPE,(SELECT IS_EXTERNAL FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=RH.ROUTING_ID) IS_EXTERNAL,WR.GUIDED_UNGUIDED FROM WF_RUN WR ");
                        sb.Append(" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 ");
                        sb.Append(" INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID ");
                        sb.Append(" AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID ");
                        sb.Append(" WHERE WR.OBJECT_TYPE='DOC' AND WR.OBJECT_ID=" + iDoc_ID);
                        query[0] = sb.ToString();
                        objDataWf = new DataSet();
                        if (oTools.GetData(oTools.Native, query, ref objDataWf, ref sErr) != 1)
                        {
                            iUpdateApprovalStatusCode = 0; //Default value is false
                            return functionReturn = 3;
                        }

                        if (objDataWf == null || objDataWf.Tables.Count == 0 || objDataWf.Tables[0].Rows.Count == 0)
                        {
                            iUpdateApprovalStatusCode = 0; //Default value is false
                            return functionReturn = 3;
                        }

                        if (objDataWf.Tables.Count > 0 && objDataWf.Tables[0].Rows.Count > 0)
                        {

                            int iWfStageType = 0;
                            int iDocWfParallelStageType = 0;
                            int icheck = 0;

                            // The first row's stage type decides the parallel refusal. A
                            // non-numeric or NULL value parses to 0 and does not match PARALLEL.
                            int.TryParse(objDataWf.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iDocWfParallelStageType);
                            if (iDocWfParallelStageType == (int)BravoVelEnums.PROCESS_STAGE_TYPE.PARALLEL)
                            {
                                iUpdateApprovalStatusCode = 0; //Default value is false
                                return functionReturn = 4;
                            }


                            int iDocWf_GuidedUNGUIDED = 0;
                            int.TryParse(objDataWf.Tables[0].Rows[0]["GUIDED_UNGUIDED"].ToString(), out iDocWf_GuidedUNGUIDED);
                            // A GUIDED_UNGUIDED value of 0 takes the sequential branch. Any other
                            // value goes to the stage-type test further down.
                            if (iDocWf_GuidedUNGUIDED == 0)
                            {
                                #region Check for TASK WF SEQUENCIAL - Collaboration
                                int iWf_IsExternal = 0; //COLLABORATION WF - NET STAGE IS INTERNAL
                                int.TryParse(objDataWf.Tables[0].Rows[0]["IS_EXTERNAL"].ToString(), out iWf_IsExternal);
                                // IS_EXTERNAL equal to 1 marks a collaboration workflow. In that
                                // case the queries below are skipped and only a call made with
                                // iCallFormWorksapce 1 may proceed without the security check.
                                if (iWf_IsExternal != 1) //If not a Collaboration Wf
                                {

                                    // query1 holds two statements, so objData2 gets two tables:
                                    // Tables[0] with routing stage types (newest ROUTING_ID first)
                                    // and Tables[1] with the document's APP_STAT_CODE.
                                    query1[0] = "*,SELECT WRSS.STAGE_TYPE  FROM WF_RUN WR " +
                                    " INNER JOIN WF_RUN_ROUTING_HISTORY RH " +
                                    " ON RH.RUN_ID=WR.RUN_ID " +
                                    " AND RH.STATUS=0  " +
                                    " INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID " +
                                    " INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.ROUTING_ID= RH.ROUTING_ID " +
                                    " AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID " +
                                    " WHERE WR.OBJECT_TYPE='DOC' " +
                                    " AND WR.OBJECT_ID= " + iDoc_ID + "   ORDER BY WRSS.ROUTING_ID DESC ";

                                    //Update App Stat Code at last stage(Only for Top-Down level
                                    query1[1] = @"*,SELECT APP_STAT_CODE FROM DOC_INFO WHERE IDOC_ID=" + iDoc_ID;
                                    // If this call does not return 1, no refusal is made here and
                                    // the method continues to the security check.
                                    icheck = oTools.GetData(oTools.Native, query1, ref objData2, ref sErr);

                                    if (icheck == 1)
                                    {
                                        if (objData2 != null && objData2.Tables.Count > 0 && objData2.Tables[0].Rows.Count > 0)
                                        {
                                            iWfStageType = 0;
                                            int.TryParse(objData2.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iWfStageType);
                                            if (iWfStageType == (int)BravoVelEnums.PROCESS_STAGE_TYPE.PARALLEL)
                                            {
                                                iUpdateApprovalStatusCode = 0; //Default value is false
                                                return functionReturn = 4;
                                            }

                                        }

                                        //5th Sep 2012 Start
                                        //Issue: one of the firm can update Approval code; another cannot
                                        if (objData2 != null && objData2.Tables.Count > 1 && objData2.Tables[1].Rows.Count > 0)
                                        {
                                            // An empty approval code in the second table blocks
                                            // the update with code 5. A missing row does not.
                                            if (objData2.Tables[1].Rows[0]["APP_STAT_CODE"].ToString() == string.Empty)
                                            {
                                                //Update Approval Code only when it have some value
                                                iUpdateApprovalStatusCode = 0; //Default value is false
                                                return functionReturn = 5;
                                            }
                                        }
                                        //5th Sep 2012 End // Update app Code
                                    }

                                }
                                else
                                {
                                    //Collaboration WF 
                                    if (iCallFormWorksapce == 1) bProceed = true;
                                }
                                #endregion
                            }
                            else if (iDocWfParallelStageType != 3)
                            {
                                #region Check for In-The-Net Transmittal  PDD - In-The-Net Workflow
                                //If Display AddUpdate_AppStatusCode
                                query1[0] = @"*,SELECT APP_STAT_CODE FROM DOC_INFO WHERE IDOC_ID=" + iDoc_ID;
                                icheck = oTools.GetData(oTools.Native, query1, ref objData2, ref sErr);

                                if (icheck == 1)
                                {

                                    //Issue: one of the firm can update Approval code; another cannot
                                    if (objData2 != null && objData2.Tables.Count > 0 && objData2.Tables[0].Rows.Count > 0)
                                    {
                                        // Uses the same rule as the sequential path: an existing
                                        // but empty APP_STAT_CODE returns 5.
                                        if (objData2.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() == string.Empty)
                                        {
                                            //Update Approval Code only when it have some value
                                            iUpdateApprovalStatusCode = 0; //Default value is false
                                            return functionReturn = 5;
                                        }
                                    }

                                }
                                #endregion
                            }
                            else
                            {
                                //Collaboration WF 
                                if (iCallFormWorksapce == 1) bProceed = true;
                                // for Collaboration Wf - he can update appstatcode in outbox itself
                            }

                            // bProceed is true only for the collaboration cases with
                            // iCallFormWorksapce 1. Every other path goes through the permission
                            // check.
                            if (!bProceed)
                            {
                                // Creates the shared CSecurity instance on first use and reuses it
                                // on later calls.
                                if (oCsecurity == null)
                                    oCsecurity = new WSecurity.CSecurity(ref oTools);
                                bSecurity = false;//Initialization
                                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENTS, iDoc_ID, oTools.LoginName, CSecurity.SecurityAccess.UPDATE_DOCUMENTTRANSMITTAL_APPROVAL_STATUS, ref sErr);
                                // Refusal needs both a false result and a non-empty sErr. A false
                                // result with empty sErr falls through to return 1 without setting
                                // iUpdateApprovalStatusCode.
                                if (!bSecurity && sErr != string.Empty)
                                {
                                    iUpdateApprovalStatusCode = 0; //Default value is false
                                    return functionReturn = 6;
                                }
                            }
                            else
                            {
                                iUpdateApprovalStatusCode = 1;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        iUpdateApprovalStatusCode = 0; //Default value is false
                        functionReturn = 2;
                        return functionReturn;

                    }
                }

                // Reached after every check above passes, including the security check, whether or
                // not iUpdateApprovalStatusCode was set here.
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return functionReturn = -1;
            }
            finally
            {
                // Clears the local references on every exit path, including early returns from
                // inside the try.
                query1 = null;
                objData2 = null;
            }

        }
        #endregion

        #region private
        /// <summary>
        /// Normalises a comma-separated id string, for example " 12, 7" to "12,7". Each piece must
        /// parse as a whole number, or an ArgumentException is thrown. A null or empty input
        /// becomes a single empty piece, which fails to parse and therefore also throws. Empty
        /// pieces such as those in "1,,2" throw as well.
        /// </summary>
        private static string BuildIdList(string sIds)
        {
            var sbIds = new StringBuilder();
            foreach (string sPart in (sIds ?? string.Empty).Split(','))
            {
                long lId;
                // Parsing uses the invariant culture and the integer style. Surrounding whitespace
                // is trimmed first, and a leading sign is accepted, so "-5" stays "-5".
                if (!long.TryParse(sPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lId))
                    throw new ArgumentException("Invalid document id list.", "sIdocID");
                // A comma goes before every id except the first, so the result has no leading or
                // trailing separator.
                if (sbIds.Length > 0) sbIds.Append(',');
                sbIds.Append(lId.ToString(CultureInfo.InvariantCulture));
            }
            return sbIds.ToString();
        }

        /// <summary>
        /// Returns the accumulated lDirectorySize converted from bytes to megabytes. Example:
        /// 3,145,728 bytes gives 3.0. The total is built in the shared field, not from the return
        /// values of the recursive calls. The field is not reset here, so anything it held before
        /// the call is included.
        /// </summary>
        private double GetTotalSize(string sFilePath)
        {
            try
            {
                // Files of the current folder are counted before its subfolders. Each subfolder
                // call adds into the same field.
                string[] sFiles = Directory.GetFiles(sFilePath);
                foreach (string file in sFiles)
                {
                    GetFileSize(file);
                }
                string[] sSubDirs = Directory.GetDirectories(sFilePath);
                foreach (string subdir in sSubDirs)
                {
                    GetTotalSize(subdir);
                }

            }
            catch (Exception ex)
            {
                // A failure to list a folder shows a message box and logs the error. The method
                // still returns the total gathered so far. A failure inside a subfolder is handled
                // at that level, and its parent continues with the remaining subfolders.
                MessageBox.Show(WMsg.MsgManager.GetMessage
                    ("M_1176"), oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "Documet Tools", "Document");
                }
                catch
                {
                }
            }
            // Dividing by Math.Pow(1024, 2), that is 1,048,576, turns the byte count into
            // megabytes.
            return lDirectorySize / Math.Pow(1024, 2);
        }

        /// <summary>
        /// Adds one file's length in bytes to lDirectorySize. A file that cannot be read is logged
        /// and contributes nothing, and the caller's walk continues.
        /// </summary>
        private void GetFileSize(string path)
        {
            try
            {
                FileInfo f = new FileInfo(path);
                lDirectorySize += f.Length;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "Documet Tools", "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns 1 when the document number is free for this task. It returns 0 with a message in
        /// sErr when another task already holds it, and -1 on query failure. Both checks exclude
        /// the given task id, so rows of the task itself never count.
        /// </summary>
        public int CheckDoc_SheetReservedInAnotherTask(int iTaskID, string sDocNo, string sSheetNo,ref string sErr)
        {
            try
            {
                string[] sQuery = new string[2];
                int iRet = -1;
                int iCount = 0;
                DataSet objData = new DataSet();

                // The first count finds other tasks holding the document number with no sheet,
                // where SHEET_NO is NULL or empty. That counts as a reservation whatever sheet is
                // asked for.
                sQuery[0] = "*, SELECT COUNT(*) CNT FROM WBS_DETAILS WHERE TASK_ID <> " +
                    iTaskID + " AND DOC_NO= N'" + oTools.CompileSQL(sDocNo) +
                    "' AND (SHEET_NO IS NULL OR SHEET_NO='')";

                // The second count finds other tasks holding exactly the same document number and
                // sheet number.
                sQuery[1] = "*, SELECT COUNT(*) CNT FROM WBS_DETAILS WHERE TASK_ID <> " +
                    iTaskID + " AND DOC_NO= N'" + oTools.CompileSQL(sDocNo) +
                    "' AND SHEET_NO = N'" + oTools.CompileSQL(sSheetNo) + "'";

                iRet = oTools.GetData(oTools.Native, sQuery, ref objData, ref sErr);

                // On a failed query the M_6119 text is placed in front of whatever error GetData
                // left in sErr.
                if (iRet != 1 || objData == null || objData.Tables.Count == 0) { sErr= WMsg.MsgManager.GetMessage
                     ("M_6119") + sErr; return -1; }

                    // The sheetless reservation is checked first. If both counts are positive, the
                    // M_6439 message is the one returned.
                    if (objData.Tables[0].Rows.Count > 0)
                    {
                        iCount = 0;
                        // A count that does not parse stays 0 and is treated as no reservation.
                        int.TryParse(objData.Tables[0].Rows[0]["CNT"].ToString(), out iCount);
                        if (iCount > 0) { sErr = WMsg.MsgManager.GetMessage("M_6439"); return 0; }
                    }

                    // Checked only when the first table showed no reservation. A positive count
                    // returns M_6438.
                    if (objData.Tables[1].Rows.Count > 0)
                    {
                        iCount = 0;
                        int.TryParse(objData.Tables[1].Rows[0]["CNT"].ToString(), out iCount);
                        if (iCount > 0) { sErr = WMsg.MsgManager.GetMessage("M_6438"); return 0; }
                    }

                    return 1;
            }
            catch (Exception ex)
            {
                // Any exception replaces sErr with its message and returns -1, the same code as a
                // failed query.
                sErr = ex.Message;
                return -1;
            }
        }
        #endregion
    }
}
