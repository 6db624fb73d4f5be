/*
 * Adds the documents picked in a search to the bulk-update working set without adding any document
 * twice. AddDocumentsfromSearch reads the searched rows through DocumentTools.Get_Documents and
 * drops those already in oDsUpdateDetails. It matches on IDOC_ID, or on document and sheet number
 * when some working rows have IDOC_ID 0. The remaining ids go to GetDocDetails as one
 * comma-separated string. GetDocDetails runs two queries and formats the resulting rows. The
 * caller numbers each row with the next SRLNO, imports it into both oDsDocDeatils and
 * oDsUpdateDetails, and then calls PrepareCustomCharacteristics on the form-level datasets.
 */
using System;
using System.IO; // Streams
using System.Data;
using System.Windows.Forms; // Form
using System.Collections.Generic; // List
using System.Text.RegularExpressions; // For regex
using System.Diagnostics; // For debugging


using System.Collections; // To avail HashTable
using System.Threading; // to Avail Threads
using System.Resources; // For retrieving messages from Resource File(.resx)
using System.Linq;

namespace Document
{
	public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
	{
		#region Add Document
		/// <summary>
		/// This method will be used to add the documents selected in the search screen
		/// </summary>
		private void AddDocumentsfromSearch()
		{
			int iReturn = -1; //-1 No Connection; 0 Failure; 1 Success;
			DocumentTools oDocumentTools = new DocumentTools(ref oTools);
			DataSet oDSDocuments = new DataSet();
			string sMessage = string.Empty;
			DataSet oDsDocumentUnderTask = new DataSet();

			try
			{
				// Only a return of 1 goes on; any other value shows sMessage as a warning and
				// leaves both working datasets untouched.
				iReturn = oDocumentTools.Get_Documents(ref oDSDocuments, true, false, ref sMessage, 0);

				if (iReturn != 1)
				{
					MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// A null dataset, no table or no rows means there is nothing to add, so the method
				// returns quietly without a message.
				if (oDSDocuments == null)
				{
					return;
				}

				if ((oDSDocuments.Tables.Count == 0) || (oDSDocuments.Tables[0].Rows.Count == 0))
				{
					return;
				}

				string sDocDetails = string.Empty;

				if ((oDSDocuments != null) && (oDSDocuments.Tables.Count > 0) && (oDSDocuments.Tables[0].Rows.Count > 0))
				{
					// When the working list already has rows, searched documents are checked
					// against it; otherwise the else branch below adds every searched row.
					if ((oDsUpdateDetails != null) && (oDsUpdateDetails.Tables.Count > 0) && (oDsUpdateDetails.Tables[0].Rows.Count > 0))
					{
						// Any working row with IDOC_ID 0 switches the duplicate check from id
						// matching to document/sheet matching for the whole batch.
						DataRow[] drDocDetails = oDsUpdateDetails.Tables[0].Select("IDOC_ID=0");

						if ((drDocDetails.Length == 0))
						{
							foreach (DataRow drSearchedDocDetails in oDSDocuments.Tables[0].Rows)
							{
								// The id is turned into an int and back so the filter gets a plain
								// integer literal; a non-numeric IDOC_ID throws and ends in the
								// outer catch. Example: working ids 5 and 9, search returns 5 and
								// 7, so only "7," is collected.
								DataRow[] drWorkingDocs = oDsUpdateDetails.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(drSearchedDocDetails["IDOC_ID"].ToString()).ToString());
								if (drWorkingDocs.Length == 0)
								{
									sDocDetails = sDocDetails + drSearchedDocDetails["IDOC_ID"].ToString() + ",";
								}
							}
						}
						else
						{
							//if there is no docid i:e taskdws are there then checking doc_no & sheet no
							foreach (DataRow drSearchedDocDetails in oDSDocuments.Tables[0].Rows)
							{
								// The searched row's DOC_NO is compared with the working
								// DOCUMENT_NO column, which GetDocDetails fills from
								// DOC_INFO.DOC_NO. Both values pass through oTools.CompileSQL
								// before being quoted into the filter. A searched row with
								// document A-100, sheet 2 is skipped if a working row has that
								// same pair.
								DataRow[] drWorkingDocs = oDsUpdateDetails.Tables[0].Select("DOCUMENT_NO='" + oTools.CompileSQL(drSearchedDocDetails["DOC_NO"].ToString()) + "' AND SHEET_NO='" + oTools.CompileSQL(drSearchedDocDetails["SHEET_NO"].ToString()) + "'");
								if ((drWorkingDocs.Length == 0))
								{
									sDocDetails = sDocDetails + drSearchedDocDetails["IDOC_ID"].ToString() + ",";
								}
							}
						}
						// Drops the trailing comma, so "7,12," becomes "7,12"; if every searched
						// document was already listed the string stays empty.
						if ((sDocDetails.Length > 0)) sDocDetails = sDocDetails.Substring(0, sDocDetails.Length - 1);
					}
					else
					{
						// The working list is empty, so every searched document is new.
						foreach (DataRow drSearchedDocDetails in oDSDocuments.Tables[0].Rows)
						{
							// Every searched IDOC_ID is collected without checking for duplicates,
							// because there is nothing to compare against.
							sDocDetails = sDocDetails + drSearchedDocDetails["IDOC_ID"].ToString() + ",";
						}
						if ((sDocDetails.Length > 0)) sDocDetails = sDocDetails.Substring(0, sDocDetails.Length - 1);
					}
				}

				else
				{
					return;
				}
				// An empty list means no new documents, so no details are read and
				// PrepareCustomCharacteristics is not called.
				if (sDocDetails != string.Empty)
				{
					// A non-1 result is rethrown with GetDocDetails' message so it reaches the
					// shared catch, which shows and logs it.
					iReturn = GetDocDetails(sDocDetails, ref oDsDocumentUnderTask, ref sMessage);
					if (iReturn != 1) throw (new Exception(sMessage));

					if ((oDsDocumentUnderTask != null) && (oDsDocumentUnderTask.Tables.Count > 0) && (oDsDocumentUnderTask.Tables[0].Rows.Count > 0))
					{
						foreach (DataRow drLatestJobCheckIn in oDsDocumentUnderTask.Tables[0].Rows)
						{
							// The maximum is recomputed for every row because each ImportRow below
							// adds a row to the same table. Example: existing maximum 4 and three
							// new rows gives serials 5, 6 and 7.
							int MaxSrlNo = 0;
							if (oDsDocDeatils.Tables[0].Rows.Count > 0)
							{
								MaxSrlNo = Convert.ToInt32(oDsDocDeatils.Tables[0].Compute(" MAX(SRLNO)", "").ToString());
							}
							// Both branches give one more than the current maximum, with 1 when
							// oDsDocDeatils has no rows yet.
							if (MaxSrlNo == 0)
							{
								drLatestJobCheckIn["SRLNO"] = 1;
							}
							else
							{
								drLatestJobCheckIn["SRLNO"] = MaxSrlNo + 1;
							}
							// DataTable.ImportRow keeps the source row's state, so accepting the
							// change first makes both imported copies arrive Unchanged rather than
							// Modified.
							drLatestJobCheckIn.AcceptChanges();
							// oDsDocDeatils supplies the SRLNO maximum for the next row.
							oDsDocDeatils.Tables[0].ImportRow(drLatestJobCheckIn);
							oDsDocDeatils.AcceptChanges();

                            // The same row is copied into oDsUpdateDetails, the list checked at
                            // the start of this method, so a later search cannot add it again.
                            oDsUpdateDetails.Tables[0].ImportRow(drLatestJobCheckIn);
                            oDsUpdateDetails.AcceptChanges();
                        }


						// Runs once after all rows are imported, over the whole oDsUpdateDetails,
						// together with the form's custom characteristic datasets; it is reached
						// only when GetDocDetails returned at least one row.
						iReturn = PrepareCustomCharacteristics(ref oDsUpdateDetails, ref oDsCustomChar, ref oDsCustomDocDetails, ref sMessage, false);
						if (iReturn != 1) throw (new Exception(sMessage));

					}
                }

			}
			catch (System.Exception exc)
			{
				// Every failure in this method ends here as a warning box; the log call is wrapped
				// so a logging failure adds no second error.
				MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, "Add Documents from Serach", this.Name, "Documents");
				}
				catch
				{
				}
			}
			finally
			{
				// Only the local references are cleared; rows already imported are copies held by
				// the form's datasets.
				oDSDocuments = null;
				oDocumentTools = null;
			}
		}
		#endregion

		#region "RetrieveDocumentDetails"
		/// <summary>
		/// Fills oDsDocuments with detail rows for the given ids, with a first table of full
		/// document details and a second table of client codes. It then rewrites display columns in
		/// the first table, returns 1 on success and -1 on failure with rsErr set.
		/// </summary>
		private int GetDocDetails(string siDocIDs, ref DataSet oDsDocuments, ref string rsErr)
		{
			int iReturn = -1;
			int i = -1;
			string[] sDocumentDetails = new string[2];

			// Shows a status message and the wait cursor; neither is reset inside this method.
			oTools.Msg("Reading document details...");
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// Rebuilds the id list from the pieces that parse as integers, so "12, x,7," becomes
			// "12,7"; a null or empty input gives an empty list.
			List<string> lstDocIDs = new List<string>();
			foreach (string sDocID in (siDocIDs ?? string.Empty).Split(','))
			{
				int iDocID;
				if (int.TryParse(sDocID.Trim(), out iDocID)) lstDocIDs.Add(iDocID.ToString());
			}
			string sSafeDocIDs = string.Join(",", lstDocIDs.ToArray());

            // Reads one row per document, ordered by genealogy key. Many columns are constants (0
            // or '') that this method or the caller fills later, such as SRLNO,
            // AUTOCAD_SPACE_DESC, bIsURN_OverRdn, WORKSPACE_CALL, REPLY_CAPTION and CLIENT_CODE.
            // DOC_ORIGIN_NAME is taken from the customer, discipline, other-unit or vendor master,
            // depending on the origin code C, I, O or V. Several dates come back as VARCHAR
            // through CONVERT.
            sDocumentDetails[0] = "*,SELECT DISTINCT '' AS COMMENTS, 1 AS SELECTED, 0 AS IS_REPLACED,0 AS ORGIN, '' AS REPLY_CAPTION, 0 AS WORKSPACE_CALL,0 AS SRLNO, 0 " +
                    "	AS bIsURN_OverRdn, 0 AS bIsURN_OverRdnCopy, 0 AS bIsLcsRevNoOverriden, '' AS FILE_PATH, 0 AS LCS_STATUS_CODE, 0 AS DOCUMENT_EDITED, 0  " +
                    "	AS IS_IMPORTED, '' AS CLIENT_COMMENTS, '' AS CLIENT_CODE,'' AS FILE_NAME_CHANGE,'' AS CLIENT_PURPOSE, 1 AS IS_SUCCESS, 0 AS NEED_UPDATE_TEMPLATE, 0  " +
                    "	AS VALUE_CHANGED, DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO AS REV_NO_ID, DOC_INFO.REV_NO_INDEX,0 AS IS_CUST_FAIL, DOC_INFO.DOC_NO AS DOCUMENT_NO,  " +
                    "	DOC_INFO.REV_NO_VALUE AS REV_NO, DOC_INFO.VERSION_NO, DOC_INFO.REV_REQ, APPROV_STAT_MSTR.DESCRIPTION, DOC_INFO.CLIENT_DOC_NO, DOC_INFO.VENDOR_DOC_NO, " +
                    "	DOC_INFO.APP_STAT_CODE, DOC_INFO.CLIENT_REF, DOC_INFO.RECIVE_BACK_ON, DOC_INFO.DOC_DESCRIPTION AS DOCUMENT_DESC, FILE_INDEX.ORIGINAL_F_NAME  " +
                    "	, DOC_INFO.FILE_ID, DOC_INFO.SHEET_NO, DOC_INFO.NO_OF_SHEETS, CONVERT(VARCHAR, DOC_INFO.END_OF_LIFE) AS END_OF_LIFE,  " +
                    "	DOC_INFO.OBSOLETE_BY, DOC_INFO.OBSOLETE_ON, DOC_INFO.REVOKED_ON, DOC_INFO.REVOKED_BY, DOC_INFO.REVOKE_COMMENTS,  " +
                    "	DOC_INFO.OBSOLETE_COMMENTS, 0   AS IS_OBSOLETE, DOC_INFO.NEXT_LCS_CODE, DOC_INFO.NEXT_LCS_REV_SER_ID, DOC_INFO.NEXT_USER_REV_NO_VALUE,  " +
                    "	DOC_INFO.NEXT_USER_REV_NO_INDEX, DOC_INFO.NEXT_REV_OVERRIDDEN, DOC_INFO.DOC_STATUS, FILE_INDEX.FILE_TYPE,  " +
                    "	Upper(CASE Isnull(FILE_INDEX.COUT_BY, '')  WHEN '' THEN ( CASE Isnull(FILE_INDEX.FILE_TYPE, '') WHEN '' THEN '.UNKNOWN'  " +
                    "	ELSE FILE_INDEX.FILE_TYPE END ) ELSE '.CHECKOUTICON'  END) AS FILE_ICONS, CASE FILE_INDEX.DOC_TYPE  WHEN 2 THEN 'CORRESPONDENCE'  " +
                    "	ELSE 'DOCUMENTS' END  AS DOCUMENT_TYPE, CASE   WHEN DOC_INFO.ORDER_ID > 0 THEN 0   ELSE 1 END     AS PRO_INI, FILE_INDEX.DOC_TYPE, DOC_INFO.AUTOCAD_SPACE, '' AS AUTOCAD_SPACE_DESC, CASE FILE_INDEX.DOC_TYPE" +
                    "  WHEN 2 THEN 1   ELSE 0 END    \tAS GENO_TYPE ,DOC_INFO.ORDER_ID, DOC_INFO.SRV_ID, DOC_INFO.REV_SERIES_ID AS REV_ID, DOC_INFO.CREATED_BY, DOC_INFO.CREATED_ON,  " +
                    "	DOC_INFO.APPROVED_BY, DOC_INFO.APPROVED_ON, DOC_INFO.RELEASED_BY, DOC_INFO.RELEASED_ON, DOC_INFO.LAST_EDITED_BY, DOC_INFO.LAST_EDITED_ON,  " +
                    "	DOC_INFO.GENO_KEY  AS DOCUMENT_GENEALOGYID,    DOC_ORG_MSTR.CODE, DOC_ORG_MSTR.DESCR  AS DOC_ORIGIN_TYPE_DESCR,    DOC_INFO.DOC_ORIGIN_TYPE, DOC_INFO.DOC_ORIGIN,    " +
                    "case when DOC_ORG_MSTR.CODE = 'C' then CM.NAME when DOC_ORG_MSTR.CODE = 'I' then DM.DISPLN_NAME    when DOC_ORG_MSTR.CODE = 'O' then OM.OTHER_UNIT_NAME " +
                    "when DOC_ORG_MSTR.CODE = 'V' then VM.VENDOR_NAME END AS DOC_ORIGIN_NAME,    DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC     AS SHEET_SIZE, " +
                    "DOC_INFO.SHEET_SIZE  AS SHEETSIZE_ID, GENEALOGY.GENEALOGY_STRING  AS DOCUMENT_GENEALOGY, DOC_INFO.ASSOCIATION_STATUS,  " +
                    "	ORDER_MASTER.ORDER_NO  AS PROJECT_NO, ORDER_MASTER.ORDER_DESCRIPTION   AS PROJECT_DESC, ORDER_MASTER.ORDER_ID   AS PROJECT_ID,  " +
                    "	ORDER_MASTER.ORDER_SHORT_DESCRIPTION, DOC_INFO.LCS_CODE, DOC_INFO.INT_APPR_STATUS_CODE, DOC_INFO.APR_REQ_CODE, DOC_APR_REQ_CODES_MSTR.APR_REQ_DESC,  " +
                    "	DOC_INFO.EXPECTED_RCPT_DATE, DOC_INFO.REV_REQ_INTERNAL, Isnull(ORDER_INT_STATUS_CODES.INT_STATUS_DESC, " +
                    "INT_STAT_MSTR.INTR_STAT_DESC) AS  " +
                    "	INTR_STAT_DESC, INT_STAT_MSTR.REVISION_REQUIRED, DOC_INFO.EXT_AGENCY_TRN_NO, DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE, DOC_INFO.IS_PUBLISHED, ''  AS  " +
                    "	REPLACE_FILE_NAME, ''  AS REPLACE_COMMENT, 0   AS SELECT_REPLACE, 0  AS OLD_USER_REV_INDEX, ''    AS OLD_USER_REV_NO,  " +
                    "	DOC_CORRESPONDENCE.REPLY_REQUIRED,  " +
                    "	 CASE WHEN FILE_INDEX.DOC_TYPE = 2 THEN CONVERT(VARCHAR, DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE) ELSE CONVERT(VARCHAR, DOC_INFO.EXPECTED_RECEIVE_BACK_DATE) END EXPECTED_REV_DATE, CONVERT(VARCHAR, " +
                    "DOC_CORRESPONDENCE.CORR_RECEIPT_DATE)       AS CORR_RECEIPT_DATE,DOC_CORRESPONDENCE.TO_BE_REPLIED_BY AS TO_BE_REPLIED_BY, DOC_CORRESPONDENCE.TO_BE_REPLIED_BY  " +
                    "AS TO_BE_REPLIED_BY_USERNAME,  " +
                    "	CONVERT(VARCHAR, DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE)   AS EXPECTED_REPLY_DATE , DOC_CORRESPONDENCE.MAIL_DIRECTION," +
                    "CASE   WHEN ORDER_LCS.STATUS_DESC  " +
                    "	IS NOT NULL THEN ORDER_LCS.STATUS_DESC   ELSE LIFECYCLE_STATUS_MASTER.STATUS_DESC END  AS LCS_STATUS, DOC_CORRESPONDENCE.REPLY_STATUS,  " +
                    "	(SELECT TOP 1 TASK_ID  FROM   WBS_OBJECTS WHERE  WBS_OBJECTS.OBJECT_TYPE=0 AND WBS_OBJECTS.OBJECT_ID = DOC_INFO.IDOC_ID)   TASK_ID, " +
                    "DOC_INFO.TEMPLATE_ID,  " +
                    "	TEMPLATE_HDR.TEMPLATE_NAME,  " +
                    "	CONVERT(VARCHAR, DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE) AS REPLAY_RECEIPT_DATE,DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM  AS REPLY_EXPECTED_FROM,  " +
                    "	DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM  AS REPLY_EXPECTED_FROM_USER_NAME, " +
                    "CONVERT(VARCHAR, DOC_CORRESPONDENCE.CORR_ISSUE_DATE)  AS  " +
                    "	CORR_ISSUE_DATE, DOC_CORRESPONDENCE.REPLY_RECEIVED_BY    AS TOBEREPLY_BY, DOC_CORRESPONDENCE.REPLY_RECEIVED_BY   AS TOBEREPLY_BY_USER_NAME,  " +
                    "	CONVERT(VARCHAR, DOC_CORRESPONDENCE.LETTER_DATE)  AS LETTER_DATE, CASE DOC_CORRESPONDENCE.MAIL_DIRECTION   WHEN 1 THEN " +
                    "'OUTGOING'  " +
                    "	WHEN 0 THEN 'INCOMING' END   AS CORRESPONDENCE_TYPE,  DOC_INFO.USER_REV_SERIES_ID  AS LCS_REV_ID, DOC_INFO.USER_REV_NO_INDEX AS  " +
                    "	USER_INT_REV_ID, CASE   WHEN DOC_INFO.USER_REV_NO_VALUE IS NULL THEN DOC_INFO.REV_NO_VALUE   ELSE DOC_INFO.USER_REV_NO_VALUE  " +
                    "	END  AS REV_NO_VALUE, DOC_INFO.USER_REV_NO_STATUS, DOC_INFO.FILE_COMPOSITION, 0 AS IS_APP_STAT_MODIFIED,  " +
                    "	0 AS IS_APP_STAT_MODIFIED,0   AS DOC_HAVE_WORKFLOW, 0  AS TASK_HAVE_WORKFLOW, 0 AS DOC_RUN_ID, 0 AS DOC_GUIDED_UNGUIDED,  " +
                    "	0 AS TASK_RUN_ID,0 AS TASK_GUIDED_UNGUIDED, '' AS DOC_CURR_STAGE_USER,''AS TASK_CURR_STAGE_USER,ISNULL(DOC_WF_TEAM_ID,0) AS DOC_WF_TEAM_ID,0 AS TASK_WF_TEAM_ID,  " +
                    "	0  AS DOC_RECEIPT_STAGE, 0  AS TASK_RECEIPT_STAGE, 0  AS DOC_HAVE_MORETASK, 0  AS TASK_HAVE_MORE_DOC, 0  AS IS_DOCUMENTTASK, ''    AS TK_DOC_NO " +
                    ", ''   AS TK_SHEET_NO, '' AS TK_CLIENT_DOC_NO,'' AS TK_VENDOR_DOC_NO,''AS TK_APR_REQ_CODE, 0  AS TK_DOC_GENO_KEY,  " +
                    "	0   AS WBS_ID, 0   AS TK_GENO_KEY,0   AS PRO_MANDATORY, 0 AS EX_IDOC_ID, 0 AS IS_RECEIPT_STAGE, 0 AS TASK_GENO_HAVE_RIGHT, 0  AS WBS_HAVE_RIGHT,  " +
                    "	0   AS DOC_GENO_HAVE_RIGHT, '' AS LOGIN_ID,ORDER_AREA.ORD_AREA_ID AS AREACODE_ID, ORDER_AREA.AREA_CODE ,ORDER_AREA.AREA_DESCRIPTION," +
                    "ORDER_SYSTEM.ORD_SYS_ID AS SYSTEM_ID,ORDER_SYSTEM.SYSTEM_CODE,PART_GROUP_MSTR.GROUP_DESC AS ORDER_SYSTEM_DESCRIPTION FROM DOC_INFO    INNER JOIN FILE_INDEX ON " +
                    "FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID   " +
                    " LEFT OUTER JOIN ORDER_AREA ON ORDER_AREA.ORD_AREA_ID = DOC_INFO.AREACODE_ID   LEFT OUTER JOIN ORDER_SYSTEM ON ORDER_SYSTEM.ORD_SYS_ID = DOC_INFO.SYSTEM_ID   " +
                    "LEFT JOIN   PART_GROUP_MSTR ON ORDER_SYSTEM.SYSTEM_CODE = PART_GROUP_MSTR.GROUP_CODE" +
                    "	LEFT OUTER JOIN DOC_APR_REQ_CODES_MSTR  ON DOC_INFO.APR_REQ_CODE = DOC_APR_REQ_CODES_MSTR.APR_REQ_CODE  " +
                    "	LEFT OUTER JOIN INT_STAT_MSTR           ON DOC_INFO.INT_APPR_STATUS_CODE = INT_STAT_MSTR.INTR_STAT_CODE  " +
                    "	LEFT OUTER JOIN ORDER_INT_STATUS_CODES         ON ORDER_INT_STATUS_CODES.ORDER_ID = DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE =  " +
                    "	DOC_INFO.INT_APPR_STATUS_CODE  " +
                    "	LEFT OUTER JOIN DP_LEVEL_DOC            ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY  " +
                    "	LEFT OUTER JOIN GENEALOGY               ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY  " +
                    "	LEFT OUTER JOIN DOC_ORG_MSTR            ON DOC_INFO.DOC_ORIGIN_TYPE = DOC_ORG_MSTR.ID     " +
                    "LEFT OUTER JOIN CUSTOMER_MSTR CM        ON CM.CUSTOMER_CODE = DOC_INFO.DOC_ORIGIN    " +
                    "LEFT OUTER JOIN DISCIPLINE_MSTR DM      ON DM.DISPLN_CODE = DOC_INFO.DOC_ORIGIN    " +
                    "LEFT OUTER JOIN OTHUNIT_HDR_MSTR OM     ON OM.OTHER_UNIT_CODE = DOC_INFO.DOC_ORIGIN    " +
                    "LEFT OUTER JOIN VENDOR_HDR_MST VM       ON VM.VENDOR_CODE = DOC_INFO.DOC_ORIGIN " +
                    "	LEFT JOIN DOC_SIZE_MSTR                 ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE  " +
                    "	LEFT OUTER JOIN ORDER_MASTER            ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID  " +
                    "	LEFT OUTER JOIN REV_SERIES_HDR_MST      ON DOC_INFO.REV_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID  " +
                    "	LEFT OUTER JOIN LIFECYCLE_STATUS_MASTER ON DOC_INFO.LCS_CODE = LIFECYCLE_STATUS_MASTER.STATUS_CODE  " +
                    "	LEFT OUTER JOIN APPROV_STAT_MSTR        ON APPROV_STAT_MSTR.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE  " +
                    "	LEFT OUTER JOIN DOC_CORRESPONDENCE      ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID  " +
                    "	LEFT OUTER JOIN TEMPLATE_HDR            ON DOC_INFO.TEMPLATE_ID = TEMPLATE_HDR.TEMPLATE_ID  " +
                    "	LEFT OUTER JOIN USER_MSTR               ON USER_MSTR.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY " +
                    "	LEFT OUTER JOIN DOC_CORRESPONDENCE_DET  ON DOC_CORRESPONDENCE_DET.CORR_ID = DOC_CORRESPONDENCE.CORR_ID  " +
                    "	LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID = DOC_INFO.ORDER_ID AND DOC_INFO.LCS_CODE = ORDER_LCS.STATUS_CODE  " +
                    "	WHERE  DOC_INFO.IDOC_ID IN(" + sSafeDocIDs + " ) ORDER  BY DOCUMENT_GENEALOGYID  ";

            // Second result set: CLIENT_CODE per IDOC_ID from order-level approval status codes,
            // combined by UNION with the genealogy-level map for documents whose ORDER_ID is -2.
            sDocumentDetails[1] = "*,SELECT CLIENT_CODE,DOC_NO,IDOC_ID,SHEET_NO FROM ORDER_APP_STATUS_CODES  LEFT OUTER JOIN  DOC_INFO ON DOC_INFO.ORDER_ID = " +
                    "ORDER_APP_STATUS_CODES.ORDER_ID AND DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE WHERE DOC_INFO.IDOC_ID IN(" + sSafeDocIDs + ")  UNION  SELECT DM.CLIENT_CODE,DOC_NO,IDOC_ID,SHEET_NO FROM DP_LEVEL_DOC_APPR_MAP DM  LEFT OUTER JOIN  DOC_INFO ON DOC_INFO.GENO_KEY = " +
                    "DM.GENO_KEY   AND DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE  WHERE DOC_INFO.IDOC_ID IN(" + sSafeDocIDs + ")AND DOC_INFO.ORDER_ID =-2";

            try
			{
				// Runs both query strings against oTools.Native; the results arrive as Tables[0]
				// and Tables[1] in that order, and a non-1 result is rethrown to the catch below.
				iReturn = oTools.GetData(oTools.Native, sDocumentDetails, ref oDsDocuments, ref rsErr);
				if (iReturn != 1)
				{
					throw (new Exception(rsErr));
				}

				if ((oDsDocuments != null) && (oDsDocuments.Tables.Count > 0) && (oDsDocuments.Tables[0].Rows.Count > 0))
				{
					foreach (DataRow drRetrievedDoc in oDsDocuments.Tables[0].Rows)
					{

						// Maps the AUTOCAD_SPACE code to a caption. Codes outside 0 to 3 leave the
						// caption empty, and a value that does not parse becomes 0, giving "Model
						// Space".
						if (drRetrievedDoc["AUTOCAD_SPACE"].ToString() != string.Empty)
						{
							int iCadSpace = 0;
							int.TryParse(drRetrievedDoc["AUTOCAD_SPACE"].ToString(), out iCadSpace);
							switch (iCadSpace)
							{
								case 0:
									drRetrievedDoc["AUTOCAD_SPACE_DESC"] = "Model Space";
									break;
								case 1:
									drRetrievedDoc["AUTOCAD_SPACE_DESC"] = "All Spaces";
									break;
								case 2:
									drRetrievedDoc["AUTOCAD_SPACE_DESC"] = "First Paper Space";
									break;
								case 3:
									drRetrievedDoc["AUTOCAD_SPACE_DESC"] = "Model Space & First Paper Space";
									break;
							}
						}

						// A status of 1 sets bIsURN_OverRdn to 1; any other numeric status sets it
						// to 0.
						if ((drRetrievedDoc["USER_REV_NO_STATUS"] != DBNull.Value)
												|| (drRetrievedDoc["USER_REV_NO_STATUS"].ToString().Trim().Length > 0))
						{
							if (Convert.ToInt32(drRetrievedDoc["USER_REV_NO_STATUS"].ToString()) == 1)
							{
								drRetrievedDoc["bIsURN_OverRdn"] = 1;
							}
							else
							{
								drRetrievedDoc["bIsURN_OverRdn"] = 0;
							}
						}

						// iCallFromWorkspace is form state; when it is 1 every returned row is
						// flagged with WORKSPACE_CALL = 1.
						if (iCallFromWorkspace == 1) // for workspace
						{
							drRetrievedDoc["WORKSPACE_CALL"] = 1;
						}

						// REPLY_REQUIRED 1 gives "Yes" and any other number "No"; an empty value
						// leaves REPLY_CAPTION as the empty string from the query.
						if (drRetrievedDoc["REPLY_REQUIRED"].ToString() != string.Empty)
						{
							if (Convert.ToInt32(drRetrievedDoc["REPLY_REQUIRED"].ToString()) == 1)
							{
								drRetrievedDoc["REPLY_CAPTION"] = "Yes";
							}
							else
							{
								drRetrievedDoc["REPLY_CAPTION"] = "No";
							}
						}
						// Each date column below follows the same pattern: a non-empty value is
						// parsed and written back as text in oTools.sLocalDateTimeFormat. A value
						// that fails to parse is left as it was, because the catch is empty.
						if (drRetrievedDoc["RECIVE_BACK_ON"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["RECIVE_BACK_ON"] = Convert.ToDateTime(drRetrievedDoc["RECIVE_BACK_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}
						if (drRetrievedDoc["CREATED_ON"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["CREATED_ON"] = Convert.ToDateTime(drRetrievedDoc["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["LAST_EDITED_ON"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["LAST_EDITED_ON"] = Convert.ToDateTime(drRetrievedDoc["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["APPROVED_ON"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["APPROVED_ON"] = Convert.ToDateTime(drRetrievedDoc["APPROVED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["RELEASED_ON"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["RELEASED_ON"] = Convert.ToDateTime(drRetrievedDoc["RELEASED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["EXPECTED_RCPT_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["EXPECTED_RCPT_DATE"] = Convert.ToDateTime(drRetrievedDoc["EXPECTED_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["EXT_AGENCY_TRN_RCPT_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["EXT_AGENCY_TRN_RCPT_DATE"] = Convert.ToDateTime(drRetrievedDoc["EXT_AGENCY_TRN_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["EXPECTED_REV_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["EXPECTED_REV_DATE"] = Convert.ToDateTime(drRetrievedDoc["EXPECTED_REV_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["CORR_RECEIPT_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["CORR_RECEIPT_DATE"] = Convert.ToDateTime(drRetrievedDoc["CORR_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["REPLAY_RECEIPT_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["REPLAY_RECEIPT_DATE"] = Convert.ToDateTime(drRetrievedDoc["REPLAY_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["CORR_ISSUE_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["CORR_ISSUE_DATE"] = Convert.ToDateTime(drRetrievedDoc["CORR_ISSUE_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["EXPECTED_REPLY_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["EXPECTED_REPLY_DATE"] = Convert.ToDateTime(drRetrievedDoc["EXPECTED_REPLY_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						if (drRetrievedDoc["LETTER_DATE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["LETTER_DATE"] = Convert.ToDateTime(drRetrievedDoc["LETTER_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						// END_OF_LIFE arrives as text through CONVERT in the query, so it is
						// parsed from that text before being reformatted.
						if (drRetrievedDoc["END_OF_LIFE"].ToString() != string.Empty)
						{
							try
							{
								drRetrievedDoc["END_OF_LIFE"] = Convert.ToDateTime(drRetrievedDoc["END_OF_LIFE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
							}
							catch { }
						}

						try
						{
							// REV_NO_VALUE is filled from REV_NO only when it is null or empty,
							// for example when the user revision value is stored as an empty
							// string; any error here is ignored.
							if (drRetrievedDoc["REV_NO"].ToString() != string.Empty)
							{
								if ((drRetrievedDoc["REV_NO_VALUE"] == DBNull.Value) || (drRetrievedDoc["REV_NO_VALUE"].ToString() == string.Empty))
								{
									drRetrievedDoc["REV_NO_VALUE"] = drRetrievedDoc["REV_NO"];
								}
							}
						}
						catch
						{
						}

						try
						{
							// Takes CLIENT_CODE from the first matching row of the second table;
							// when both query sources return a row for one id the first one wins,
							// and with no match the column stays empty.
							if (oDsDocuments.Tables.Count > 1 && oDsDocuments.Tables[1].Rows.Count > 0)
							{
								if ((drRetrievedDoc["IDOC_ID"] != DBNull.Value) && (drRetrievedDoc["IDOC_ID"].ToString() != string.Empty))
								{
									DataRow[] drClientCode = oDsDocuments.Tables[1].Select("IDOC_ID=" + Convert.ToInt32(drRetrievedDoc["IDOC_ID"].ToString()).ToString());
									if (drClientCode != null && drClientCode.Length > 0)
										drRetrievedDoc["CLIENT_CODE"] = drClientCode[0]["CLIENT_CODE"];
								}
							}
						}
						catch
						{
						}
					}
					// Accepts the edits made above so the returned rows carry no pending changes
					// into the caller.
					oDsDocuments.AcceptChanges();
				}
				// Success is returned even when no rows came back; the caller checks the row count
				// itself.
				i = 1;
				return i;
			}
			catch (System.Exception exc)
			{
				// Failure path: rsErr gets the message, the error is logged, and i is still -1,
				// which the caller treats as failure.
				rsErr = exc.Message;
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
				}
				catch
				{
				}
				return i;
			}
			finally
			{
			}
		}
		#endregion

		#region "Remove Custom Chars"
		/// <summary>
		/// This method is used to remove the custom character columns
		/// </summary>
		private void RemoveCustomCharColumn()
		{
			try
			{
			}
			catch (System.Exception exc)
			{
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
				}
				catch
				{
				}
			}
			finally
			{
			}
		}

		#endregion

	}
}
