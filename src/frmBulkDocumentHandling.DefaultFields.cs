/*
 * Loads lookup data for bulk document handling and builds tables that map display labels to column
 * names. Get_Geno_ProjId_WFId_Template sends five queries to oTools.GetData in one call, which
 * fills the caller's DataSet. FillWrenchDefaultFields and FillExcelDefaultFields each add one
 * three-column table (FIELD label, LINK set to 1, ORGINAL column name) to the caller's DataSet,
 * for either "DOC" or "TSK". getLoginNameFromUserName looks up a display name for a login and
 * falls back to the login itself. Every method logs exceptions through oTools.ErrorLog and ignores
 * any error the logger throws.
 */
using System;
using System.Windows.Forms;
using System.Data;
namespace Document
{
	public partial class frmBulkDocumentHandling : Form
	{

		/// <summary>
		/// Fills oDsMaster through a single GetData call that carries all five queries. Exceptions
		/// are logged and not rethrown, and the method returns nothing, so the caller learns the
		/// outcome only from what the DataSet holds afterwards.
		/// </summary>
		private void Get_Geno_ProjId_WFId_Template(ref DataSet oDsMaster)
		{
			try
			{
				string[] sSQLs = new string[5];
				string sErrMsg = string.Empty;
				int iRetVal = -1;

				// Each query string starts with a "*," prefix before the SQL text, the same form
				// used in getLoginNameFromUserName; oTools.GetData reads this format.
				sSQLs[0] = "*,SELECT DOC_REV_SERIES_ID,ORDER_ID,ORDER_NO FROM ORDER_MASTER ";
				// Both joins are inner joins, so a genealogy row is returned only if it has a
				// DP_LEVEL_DOC row and that row's origin code exists in DOC_ORG_MSTR.
				sSQLs[1] = "*,SELECT GE.GENO_KEY,GE.GENEALOGY_STRING,DLD.REVISION_SERIES_ID,DLD.GENO_CORRES,\r\n                                DLD.DOC_ORIGIN_CODE AS DOC_ORIGIN_TYPE, DOM.DESCR AS DOC_ORIGIN_TYPE_DESCR  \r\n                                FROM GENEALOGY GE INNER JOIN DP_LEVEL_DOC DLD ON  DLD.GENO_KEY = GE.GENO_KEY\r\n                                INNER JOIN DOC_ORG_MSTR DOM ON DOM.ID = DLD.DOC_ORIGIN_CODE";
				sSQLs[2] = "*,SELECT TEMPLATE_ID AS TMPL_ID,GEN_NO from NGEN_NUMBER_DETAILS";
				sSQLs[3] = "*,SELECT  WF_TEAM_ID,WF_TEAM_NAME FROM WF_TEAM_MST";
				sSQLs[4] = "*,Select SHT_SIZE, SHT_DESC From DOC_SIZE_MSTR";
				iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsMaster, ref sErrMsg);
			}
			catch (Exception exp)
			{
				try { oTools.ErrorLog(exp.ToString(), exp.Message, "GetGeno_ProjId_WFId_Template", this.Name, "Documents"); }
				catch { }
			}
		}

		/// <summary>
		/// Returns 1 on success, and also for any sType other than "DOC" or "TSK", in which case no
		/// table is added. Returns -1, with rsErr set to the exception message, only when an
		/// exception reaches the outer catch.
		/// </summary>
		private int FillWrenchDefaultFields(ref DataSet oDs, string sType, ref string rsErr)
		{
			DataTable oDtbl = new DataTable();
			DataColumn DispColumn = new DataColumn("FIELD", typeof(string));
			DataColumn FileColumn = new DataColumn("LINK", typeof(int));
			DataColumn SEDSColumn = new DataColumn("ORGINAL", typeof(string));

			try
			{

				DataRow oRow;
				string[,] defaultFields;
				// The comparison is ordinal and case-sensitive, so "doc" falls through to the else
				// branch and produces no table.
				if (sType == "DOC")
					defaultFields = new string[,] { {"Genealogy", "GENEALOGY_STRING" },{ "Document Number", "DOCUMENT_NO" },
					{ "Document Description", "DOC_DESCRIPTION" },
					{ "Internal Revision Number", "USER_REV_NO" },
					{ "Add As Old Revision", "REVISION_STATUS"},
					{ "Date Of Revision", "REVISED_ON" },
					{ "Sheet Number", "SHEET_NO" },{ "Sheet Size", "SHEET_SIZE"},
							{ "Number of sheets", "NO_OF_SHEETS" },{ "End Of Life", "END_OF_LIFE" },{ "File Path", "ORIGINAL_F_NAME" },
					{ "Project Number", "PROJECT_NO" },
					{ "Project No", "PROJECT_NO" },
					{ "Client Document Number", "CLIENT_DOC_NO" },
					{ "Vendor Document Number", "VENDOR_DOC_NO" },
					{ "External Agency Transmittal Number", "EXT_AGENCY_TRN_NO" },
					{ "External Agency Transmittal Receipt Date", "EXT_AGENCY_TRN_RCPT_DATE" },
					{ "Workflow Team", "WF_TEAM_NAME" },
					{ "Add as Released", "IS_RELEASED"},
					{ "Correspondence Type", "CORRESPONDENCE_TYPE" },
					{ "Reply Required", "REPLY_REQUIRED" },
					{ "Priority", "AGEING_DAYS_PRIORITY" },
					{ "Expected Receive Back Date", "EXPECTED_REV_DATE" },
					{ "Reply to be received By", "TOBEREPLY_BY" },
					{ "Reply Expected From", "REPLY_EXPECTED_FROM" },
					{ "Letter Date", "LETTER_DATE" },
					{ "Issue Date", "CORR_ISSUE_DATE" },
					{ "Expected Reply Date", "EXPECTED_REPLY_DATE" },
					{ "To Be Replied By", "TO_BE_REPLIED_BY" },
					{ "Receipt Date", "RECEIPT_DATE" },
					{ "Correspondence Reference Number", "CORRESPONDENCE_REF_NO" },
					{ "Revision Number", "USER_REV_NO_1" },
					{ "Approval Requirement Description", "APR_REQ_DESC" },
					{ "Client Comment Number","Client_Comment_Number"},
					{ "Client Comment Path","Client_Comment_Path"},
					{ "Life Cycle Status/Issue Purpose","Status_Code"},


			};
				else if (sType == "TSK")
					defaultFields = new string[,]{{ "Task Id", "TASK_ID" },{ "Task Revision Number", "TASK_REVNO" },{ "Task Name", "TASK_NAME" },
					{ "Document Number", "DOCUMENT_NO" },{ "Document Internal Revision Number", "REV_NO" },
					{ "Document Genealogy", "DOCUMENT_GENEALOGY" },{ "Document Description", "DOCUMENT_DESC" },{ "Client Document Number", "CLIENT_DOC_NO" },
					{ "Project No", "PROJECT_NO" },{ "Client Document Number", "CLIENT_DOC_NO" },{ "Vendor Document Number", "VENDOR_DOC_NO" },
					{ "External Agency Transmittal Number", "EXT_AGENCY_TRN_NO" },{ "External Agency Transmittal Receipt Date", "EXT_AGENCY_TRN_RCPT_DATE" },
					{ "Sheet Number", "SHEET_NO" },{ "Number of Sheets", "NO_OF_SHEETS" },{ "End Of Life", "END_OF_LIFE" },{ "File Path", "FILE_PATH" },{ "Send Required", "ROUTE_REQUIERED" },
					{ "Stages", "NEXT_STAGE_NAME" },{ "Message for next stage", "MESSAGE" } };

				else
				{
					return 1;
				}

				try
				{
					oDtbl.Columns.Add(DispColumn);
					oDtbl.Columns.Add(FileColumn);
					oDtbl.Columns.Add(SEDSColumn);
					// Length divided by Rank gives the row count only because each row holds
					// exactly two entries and the array's rank is 2. For example, the TSK list has
					// 20 pairs, so Length is 40, 40 / 2 = 20, and the loop makes 20 rows.
					for (int i = 0; i < defaultFields.Length / (defaultFields.Rank > 0 ? defaultFields.Rank : 1); i++)
					{
						oRow = oDtbl.NewRow();
						oRow["FIELD"] = defaultFields[i, 0];
						oRow["ORGINAL"] = defaultFields[i, 1];
						oRow["LINK"] = 1;
						oDtbl.Rows.Add(oRow);
						// Calling AcceptChanges after each add leaves every row in the Unchanged
						// state, so later change tracking on this table does not see these rows as
						// additions.
						oDtbl.AcceptChanges();
					}
					// The inner catch swallows any failure while the table is built or added. In
					// that case the method still returns 1, no table is added, and rsErr is left
					// as it was.
					oDs.Tables.Add(oDtbl);
					oDs.AcceptChanges();
				}
				catch
				{
				}

				return 1;
			}
			catch (Exception exp)
			{
				try { oTools.ErrorLog(exp.ToString(), exp.Message, "FillWrenchDefaultFields", this.Name, "Document"); }
				catch { }
				rsErr = exp.Message;
				return -1;
			}
			finally
			{

			}
		}

		/// <summary>
		/// Follows the same contract and steps as FillWrenchDefaultFields; only the label-to-column
		/// lists differ. For example, the DOC label "Genealogy" maps to DOCUMENT_GENEALOGY here but
		/// to GENEALOGY_STRING there.
		/// </summary>
		private int FillExcelDefaultFields(ref DataSet oDs, string sType, ref string rsErr)
		{
			DataTable oDtbl = new DataTable();
			DataColumn DispColumn = new DataColumn("FIELD", typeof(string));
			DataColumn FileColumn = new DataColumn("LINK", typeof(int));
			DataColumn SEDSColumn = new DataColumn("ORGINAL", typeof(string));

			try
			{

				DataRow oRow;
				string[,] defaultFields;
				if (sType == "DOC")
					defaultFields = new string[,] { {"Genealogy", "DOCUMENT_GENEALOGY" },{ "Document Number", "DOCUMENT_NO" },
					{ "Document Description", "DOCUMENT_DESC" },{ "Internal Revision Number", "REV_NO" },{ "Sheet Number", "SHEET_NO" },{ "Sheet Size", "SHEET_SIZE"},
							{ "Number of sheets", "NO_OF_SHEETS" },{ "File Path", "FILE_PATH" },{ "Project Number", "PROJECT_NO" },
					{ "Client Document Number", "CLIENT_DOC_NO" },{ "Vendor Document Number", "VENDOR_DOC_NO" },
					{ "Workflow Team", "WF_TEAM_NAME" },
					{ "Add as Released", "ADD_AS_RELEASED"},{ "Correspondence Type", "CORRESPONDENCE_TYPE" },
					{ "Reply Required", "REPLY_REQUIRED" },
					{ "Priority", "AGEING_DAYS_PRIORITY" },
					{ "Expected Receive Back Date", "EXPECTED_REV_DATE" },
					{ "Reply to be received By", "TOBEREPLY_BY" },
					{ "Reply Expected From", "REPLY_EXPECTED_FROM" },
					{ "Letter Date", "LETTER_DATE" },
					{ "Issue Date", "CORR_ISSUE_DATE" },
					{ "Receipt Date", "RECEIPT_DATE" },
					{ "Expected Reply Date", "EXPECTED_REPLY_DATE" },
					{ "To Be Replied By", "TO_BE_REPLIED_BY" },
					{ "Correspondence Reference Number", "CORRESPONDENCE_REF_NO" },
					{ "Revision Number", "USER_REV_NO" },
					{ "Origin Name", "DOC_ORIGIN_NAME" },
					{ "Life Cycle Status/Issue Purpose","Status_Code"},

			};
				else if (sType == "TSK")
					defaultFields = new string[,]{{ "Task Id", "TASK_ID" },{ "Task Revision Number", "TASK_REVNO" },
					{ "Task Name", "TASK_NAME" },{ "Document Number", "DOCUMENT_NO" },{ "Document Internal Revision Number", "REV_NO" },
					{ "Document Genealogy", "DOCUMENT_GENEALOGY" },{ "Document Description", "DOCUMENT_DESC" },{ "Client Document Number", "CLIENT_DOC_NO" },
					{ "Project No", "PROJECT_NO" },{ "Client Document Number", "CLIENT_DOC_NO" },{ "Vendor Document Number", "VENDOR_DOC_NO" },
					{ "Sheet Number", "SHEET_NO" },{ "Number of Sheets", "NO_OF_SHEETS" },{ "File Path", "FILE_PATH" },{ "Send Required", "ROUTE_REQUIERED" },
					{ "Stages", "NEXT_STAGE_NAME" },{ "Message for next stage", "MESSAGE" } };

				else
				{
					return 1;
				}

				try
				{
					oDtbl.Columns.Add(DispColumn);
					oDtbl.Columns.Add(FileColumn);
					oDtbl.Columns.Add(SEDSColumn);
					// The DOC list here has 28 pairs, so Length is 56 and 56 / 2 = 28 rows. The
					// trailing comma in that initializer adds no extra row.
					for (int i = 0; i < defaultFields.Length / (defaultFields.Rank > 0 ? defaultFields.Rank : 1); i++)
					{
						oRow = oDtbl.NewRow();
						oRow["FIELD"] = defaultFields[i, 0];
						oRow["ORGINAL"] = defaultFields[i, 1];
						// LINK is set to 1 for every row in both methods.
						oRow["LINK"] = 1;
						oDtbl.Rows.Add(oRow);
						oDtbl.AcceptChanges();
					}
					oDs.Tables.Add(oDtbl);
					oDs.AcceptChanges();
				}
				catch
				{
				}

				return 1;
			}
			catch (Exception exp)
			{
				try { oTools.ErrorLog(exp.ToString(), exp.Message, "FillExcelDefaultFields", this.Name, "Document"); }
				catch { }
				rsErr = exp.Message;
				return -1;
			}
			finally
			{

			}
		}
		/// <summary>
		/// Takes a login name and writes the matching USER_NAME into sUserName. It returns 1
		/// whenever no exception occurs, even when the query fails or finds no row, and in those
		/// cases sUserName is the login name. It returns -1 only after an exception.
		/// </summary>
		private int getLoginNameFromUserName(string sLoginName,ref string sUserName)
		{
			// Cleared first, so an exception thrown before any branch assigns it leaves sUserName
			// empty rather than holding a stale value.
			sUserName = string.Empty;
			DataSet oDsDocDtls = null;
			string[] sSQLs = null;
			string sErrMsg = string.Empty;
			int iReturn = -1;
			try
			{
				sSQLs = new string[1];
				// Single quotes are doubled, so O'Brien becomes N'O''Brien' and stays inside the
				// literal. The N prefix makes the literal Unicode. A null login concatenates as an
				// empty string and gives LOGIN_NAME= N''.
				sSQLs[0] = "*, SELECT USER_NAME FROM USER_MSTR WHERE  LOGIN_NAME= N'" + (sLoginName == null ? null : sLoginName.Replace("'", "''")) + "'";
				oDsDocDtls = new DataSet();
				if (oTools.GetData(oTools.Native, sSQLs, ref oDsDocDtls, ref sErrMsg) == 1)
				{
					if (oDsDocDtls != null && oDsDocDtls.Tables.Count > 0 && oDsDocDtls.Tables[0].Rows.Count > 0 )
					{
						// Only the first returned row is used. A USER_NAME that is empty or only
						// whitespace after trimming counts as missing, and the login name is used
						// instead.
						if(oDsDocDtls.Tables[0].Rows[0]["USER_NAME"].ToString().Trim().Length > 0) sUserName = oDsDocDtls.Tables[0].Rows[0]["USER_NAME"].ToString().Trim();
						else sUserName = sLoginName;
					}
					else sUserName = sLoginName;
				}
				else sUserName = sLoginName;
				iReturn = 1;
			}
			catch (Exception exp)
			{
				iReturn = -1;
				try { oTools.ErrorLog(exp.ToString(), exp.Message, "FillExcelDefaultFields", this.Name, "Document"); }
				catch { }
			}
			finally
			{
				// Clearing these locals only drops references; it does not affect the value
				// already written to sUserName.
				sSQLs = null;
				oDsDocDtls = null;
			}
			return iReturn;
		}
	}
}
