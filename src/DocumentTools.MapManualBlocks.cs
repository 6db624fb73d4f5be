/*
 * Builds or refreshes a FIELD_NAME to VALUE map for manual blocks out of a property dataset and a
 * data query. MapValuesinManualBlocks first reads single values for one property view from the
 * first table of oDsDOCpropCommon. It then upserts the custom fields named by the third table,
 * then a fixed set of fields chosen by iCalledForCorrespondence, then the project, sheet and login
 * values. Last, it asks oTools.GetData for the user's DISPLN_CODE and, when a GENO key is given,
 * the level row, and maps values taken from those results. Every write is a find-by-FIELD_NAME
 * upsert on oDsMapFields.Tables[0], so a later write to the same name replaces an earlier one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.Utils;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// oDsDOCpropCommon must hold at least three tables: Tables[0] with FIELD_NAME, VIEW_ID,
        /// DEFAULT_VALUE, DEFAULT_VALUE_INTERNAL and IS_CUSTOM columns, and Tables[2] with a
        /// FIELD_NAME column. iPropertyViewValue filters the fixed lookups. An iDOC_GENO_Key of -1
        /// skips the level query. iCalledForCorrespondence 0 maps revision and agency fields, 1
        /// maps correspondence fields, and any other value maps neither. oDsMapFields may be null
        /// or have no tables, in which case it is created. An existing map is updated in place, and
        /// writes made before an exception stay in it.
        /// </summary>
        void MapValuesinManualBlocks(DataSet oDsDOCpropCommon, int iPropertyViewValue, int iDOC_GENO_Key, int iCalledForCorrespondence, ref DataSet oDsMapFields)
        {
            // Receives the result tables of oTools.GetData. The later lookups by table name depend
            // on the renaming done after that call.
            DataSet ds = new DataSet();
            // Receives Tables[2] through Merge, so the custom-field loop walks dsTmp rather than
            // the caller's dataset.
            DataSet dsTmp = new DataSet();
            String sProjNo = string.Empty, sSheetNo = string.Empty, sMail_Direction = string.Empty;
            DataRow[] drTmp = null;
            // iOrderCategoryID stays -2 only when no ORDER_ID row exists. A found row whose
            // internal value is not numeric leaves it at 0, because TryParse writes 0 on failure.
            int iLeafLevelCode = -1, iOrderCategoryID = -2;
            string sUserRevNo = string.Empty, sRevNo = string.Empty, sAgencyTransmittalNo = string.Empty;
            // Defaults to DateTime.MinValue. That value is what gets mapped when there is no
            // receipt-date row or its text fails to parse.
            DateTime dtAgencyTransRecpDate = new DateTime();
            string sExpectedReply = string.Empty, sExpReplyReceiptDate = string.Empty, sLetterDate = string.Empty;
            string sCorrIssueDate = string.Empty, sCorrRcptDate = string.Empty;
            string sRplyReq = string.Empty, sReplyRecvdBy = string.Empty, sTobeRepliedBy = string.Empty;
            string sRefNum = string.Empty, sProposedDocno = string.Empty;
            try
            {

                //adding custom dataset into getting contents
                dsTmp.Merge(oDsDOCpropCommon.Tables[2]);
                dsTmp.AcceptChanges();


                // Each fixed lookup keeps only the first matching row's DEFAULT_VALUE. For
                // example, iPropertyViewValue 5 builds the filter FIELD_NAME='ORDER_ID'AND
                // VIEW_ID=5. A missing row leaves the variable empty, and a DBNull value also
                // becomes an empty string through ToString.
                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                {
                    // DEFAULT_VALUE becomes the PROJ_NO text, while the internal value is parsed
                    // separately into iOrderCategoryID.
                    sProjNo = drTmp[0]["DEFAULT_VALUE"].ToString();
                    int.TryParse(drTmp[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iOrderCategoryID);
                }

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SHEET_NO'AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sSheetNo = drTmp[0]["DEFAULT_VALUE"].ToString();

                // REV_NO_VALUE feeds the mapped USER_REV_NO, whereas the REVISION_NO lookup below
                // feeds REVISION_NO.
                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sUserRevNo = drTmp[0]["DEFAULT_VALUE"].ToString();


                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REVISION_NO' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sRevNo = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_NO' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sAgencyTransmittalNo = drTmp[0]["DEFAULT_VALUE"].ToString();

                // Only this date is parsed into a DateTime, using the current culture. The other
                // dates are kept as the text read.
                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_RCPT_DATE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    DateTime.TryParse(drTmp[0]["DEFAULT_VALUE"].ToString(), out dtAgencyTransRecpDate);

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXPECTED_REPLY_DATE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sExpectedReply = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='LETTER_DATE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sLetterDate = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORR_ISSUE_DATE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sCorrIssueDate = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORR_RECEIPT_DATE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sCorrRcptDate = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXPECTED_REPLY_RECEIPT_DATE' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sExpReplyReceiptDate = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_REQUIRED' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sRplyReq = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_RECEIVED_BY' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sReplyRecvdBy = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='TO_BE_REPLIED_BY' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sTobeRepliedBy = drTmp[0]["DEFAULT_VALUE"].ToString();

                drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORRESPONDENCE_REF_NO' AND VIEW_ID=" + iPropertyViewValue);
                if (drTmp != null && drTmp.Length > 0)
                    sRefNum = drTmp[0]["DEFAULT_VALUE"].ToString();


                // Creates the map only when none exists: one table with two string columns and a
                // primary key on FIELD_NAME. Every Rows.Find in this method needs that key. A
                // caller-supplied table without a primary key makes Find throw, and control goes
                // to the catch block.
                if (oDsMapFields == null || oDsMapFields.Tables.Count <= 0)
                {
                    if (oDsMapFields == null)
                        oDsMapFields = new DataSet();
                    oDsMapFields.Tables.Add();
                    oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapFields.AcceptChanges();
                    oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                    oDsMapFields.AcceptChanges();
                }
                DataRow r = null;
                DataRow dr1 = null;

                // Custom fields are upserted before the fixed ones. A custom field that shares a
                // name with a fixed field, such as REVISION_NO, is therefore overwritten later in
                // the method.
                if (dsTmp != null && dsTmp.Tables.Count > 0)
                {
                    if (dsTmp.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drtmp in dsTmp.Tables[0].Rows)
                        {
                            // This match ignores VIEW_ID and treats a null IS_CUSTOM as 0. Suppose
                            // Tables[0] has two custom rows named X with values a and b: both are
                            // upserted in turn, and X ends as b. A name listed twice in Tables[2]
                            // repeats the same upserts.
                            DataRow[] drIsCustom = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + drtmp["FIELD_NAME"].ToString() + "' AND ISNULL(IS_CUSTOM,0)=1 ");
                            if (drIsCustom != null && drIsCustom.Length > 0)
                            {
                                foreach (DataRow dr in drIsCustom)
                                {
                                    // Upsert pattern used throughout: Find by key, overwrite VALUE
                                    // if the row exists, otherwise add a new row. AcceptChanges
                                    // then marks the map's rows as unchanged.
                                    r = oDsMapFields.Tables[0].Rows.Find(dr["FIELD_NAME"]);
                                    if (r != null)
                                    {
                                        r["VALUE"] = dr["DEFAULT_VALUE"];
                                        oDsMapFields.AcceptChanges();
                                    }
                                    else
                                    {
                                        dr1 = oDsMapFields.Tables[0].NewRow();
                                        dr1["FIELD_NAME"] = dr["FIELD_NAME"];
                                        dr1["VALUE"] = dr["DEFAULT_VALUE"];
                                        oDsMapFields.Tables[0].Rows.Add(dr1);
                                        oDsMapFields.AcceptChanges();
                                    }
                                    r = null;
                                }
                            }
                        }
                    }
                }

                // Revision and agency block, which runs only for 0.
                if (iCalledForCorrespondence == 0)
                {
                    // An existing REVISION_NO row receives sRevNo as read, while a new row
                    // receives it trimmed. The same holds for USER_REV_NO and EXT_AGENCY_TRN_NO.
                    r = oDsMapFields.Tables[0].Rows.Find("REVISION_NO");
                    if (r != null)
                    {
                        r["VALUE"] = sRevNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "REVISION_NO";
                        dr1["VALUE"] = sRevNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("USER_REV_NO");
                    if (r != null)
                    {
                        r["VALUE"] = sUserRevNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "USER_REV_NO";
                        dr1["VALUE"] = sUserRevNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("EXT_AGENCY_TRN_NO");
                    if (r != null)
                    {
                        r["VALUE"] = sAgencyTransmittalNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "EXT_AGENCY_TRN_NO";
                        dr1["VALUE"] = sAgencyTransmittalNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    // VALUE is a string column, so the DateTime is stored as text. The stored
                    // value is DateTime.MinValue when the date was absent or unparsable.
                    r = oDsMapFields.Tables[0].Rows.Find("EXT_AGENCY_TRN_RCPT_DATE");
                    if (r != null)
                    {
                        r["VALUE"] = dtAgencyTransRecpDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "EXT_AGENCY_TRN_RCPT_DATE";
                        dr1["VALUE"] = dtAgencyTransRecpDate;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                }



                // Correspondence block, which runs only for 1. It maps ten fields, and only
                // REVISION_NO is shared with the block above.
                if (iCalledForCorrespondence == 1)
                {

                    r = null;
                    // Dates in this block are stored as the strings read from the property table,
                    // untrimmed and not validated.
                    r = oDsMapFields.Tables[0].Rows.Find("EXPECTED_REPLY_DATE");
                    if (r != null)
                    {
                        r["VALUE"] = sExpectedReply;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "EXPECTED_REPLY_DATE";
                        dr1["VALUE"] = sExpectedReply;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("REVISION_NO");
                    if (r != null)
                    {
                        r["VALUE"] = sRevNo;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "REVISION_NO";
                        dr1["VALUE"] = sRevNo.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    // The trimmed value is stored only when the row is new. An existing row
                    // receives the raw text.
                    r = oDsMapFields.Tables[0].Rows.Find("TO_BE_REPLIED_BY");
                    if (r != null)
                    {
                        r["VALUE"] = sTobeRepliedBy;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "TO_BE_REPLIED_BY";
                        dr1["VALUE"] = sTobeRepliedBy.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("REPLY_RECEIVED_BY");
                    if (r != null)
                    {
                        r["VALUE"] = sReplyRecvdBy;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "REPLY_RECEIVED_BY";
                        dr1["VALUE"] = sReplyRecvdBy.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("REPLY_REQUIRED");
                    if (r != null)
                    {
                        r["VALUE"] = sRplyReq;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "REPLY_REQUIRED";
                        dr1["VALUE"] = sRplyReq.Trim();
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    // New rows for these date and reference fields take the value as read, without
                    // Trim.
                    r = oDsMapFields.Tables[0].Rows.Find("EXPECTED_REPLY_RECEIPT_DATE");
                    if (r != null)
                    {
                        r["VALUE"] = sExpReplyReceiptDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "EXPECTED_REPLY_RECEIPT_DATE";
                        dr1["VALUE"] = sExpReplyReceiptDate;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("CORR_RECEIPT_DATE");
                    if (r != null)
                    {
                        r["VALUE"] = sCorrRcptDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "CORR_RECEIPT_DATE";
                        dr1["VALUE"] = sCorrRcptDate;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("LETTER_DATE");
                    if (r != null)
                    {
                        r["VALUE"] = sLetterDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "LETTER_DATE";
                        dr1["VALUE"] = sLetterDate;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    r = oDsMapFields.Tables[0].Rows.Find("CORR_ISSUE_DATE");
                    if (r != null)
                    {
                        r["VALUE"] = sCorrIssueDate;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "CORR_ISSUE_DATE";
                        dr1["VALUE"] = sCorrIssueDate;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }
                    r = null;

                    // Reference number is stored untrimmed in both the update and insert branches.
                    r = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_REF_NO");
                    if (r != null)
                    {
                        r["VALUE"] = sRefNum;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        dr1 = oDsMapFields.Tables[0].NewRow();
                        dr1["FIELD_NAME"] = "CORRESPONDENCE_REF_NO";
                        dr1["VALUE"] = sRefNum;
                        oDsMapFields.Tables[0].Rows.Add(dr1);
                        oDsMapFields.AcceptChanges();
                    }

                }


                // PROJ_NO and SHEET_NO are mapped on every call, whatever the value of
                // iCalledForCorrespondence. An empty string is stored when the lookups found
                // nothing.
                r = oDsMapFields.Tables[0].Rows.Find("PROJ_NO");
                if (r != null)
                {
                    r["VALUE"] = sProjNo;
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    dr1 = oDsMapFields.Tables[0].NewRow();
                    dr1["FIELD_NAME"] = "PROJ_NO";
                    dr1["VALUE"] = sProjNo.ToString().Trim();
                    oDsMapFields.Tables[0].Rows.Add(dr1);
                    oDsMapFields.AcceptChanges();
                }
                r = null;

                r = oDsMapFields.Tables[0].Rows.Find("SHEET_NO");
                if (r != null)
                {
                    r["VALUE"] = sSheetNo.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    dr1 = oDsMapFields.Tables[0].NewRow();
                    dr1["FIELD_NAME"] = "SHEET_NO";
                    dr1["VALUE"] = sSheetNo.ToString();
                    oDsMapFields.Tables[0].Rows.Add(dr1);
                    oDsMapFields.AcceptChanges();
                }
                dr1 = null;



                #region Default Client Scripting
                // LOGIN_NAME is refreshed from oTools.LoginName on every call, replacing any value
                // a caller or custom field put there.
                dr1 = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME"); // For Login Name
                if (dr1 != null)
                {
                    dr1["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    r = oDsMapFields.Tables[0].NewRow();
                    r["FIELD_NAME"] = "LOGIN_NAME";
                    r["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.Tables[0].Rows.Add(r);
                    oDsMapFields.AcceptChanges();
                }

                #region Getting User and Level Details
                // Slot 0 always queries the user's DISPLN_CODE, with the login name passed through
                // oTools.CompileSQL before it is quoted. Slot 1 stays null when iDOC_GENO_Key is
                // -1.
                string[] oParam = new string[2];
                oParam[0] = "*,SELECT DISPLN_CODE FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName.ToString().Trim()) + "'";
                if (iDOC_GENO_Key != -1)
                {

                    // Joins GENEALOGY to DP_LEVEL_DOC on GENO_KEY and places the integer key
                    // directly in the text.
                    oParam[1] = "*,SELECT GN.LEVEL_CODE ,DL.DOC_ORIGIN_CODE," + "DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC " +
                                "FROM GENEALOGY GN INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY WHERE GN.GENO_KEY = " +
                                iDOC_GENO_Key;
                }
                // Tables are renamed only when GetData returns 1. sProposedDocno is passed by ref
                // but not read afterwards in this method.
                if (oTools.GetData(oTools.Native, oParam, ref ds, ref sProposedDocno) == 1)
                {
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // The first result becomes DISPLN_CODE_INFO. The second result, present
                        // only when the level query ran, becomes LEVEL_CODE_INFO.
                        ds.Tables[0].TableName = "DISPLN_CODE_INFO";
                        if (ds.Tables.Count > 1)
                            ds.Tables[1].TableName = "LEVEL_CODE_INFO";
                    }
                }

                // LEAF_LEVEL is written whenever a GENO key is given. It holds the first row's
                // LEVEL_CODE, or an empty string when no level row came back.
                if (iDOC_GENO_Key != -1)
                {
                    string sLeafLevel = string.Empty;
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables["LEVEL_CODE_INFO"].Rows.Count > 0)
                    {
                        sLeafLevel = ds.Tables["LEVEL_CODE_INFO"].Rows[0]["LEVEL_CODE"].ToString();
                    }
                    dr1 = null;
                    dr1 = oDsMapFields.Tables[0].Rows.Find("LEAF_LEVEL");
                    if (dr1 != null)
                    {
                        dr1["VALUE"] = sLeafLevel;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        r = oDsMapFields.Tables[0].NewRow();
                        r["FIELD_NAME"] = "LEAF_LEVEL";
                        r["VALUE"] = sLeafLevel;
                        oDsMapFields.Tables[0].Rows.Add(r);
                        oDsMapFields.AcceptChanges();
                    }
                }
                #endregion

                // MAIL_DIRECTION is mapped as CORRESPONDENCE_TYPE and cut to its first character.
                // For example, Outgoing becomes O, and an empty value stays empty.
                if (iCalledForCorrespondence == 1)
                {
                    drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION' AND VIEW_ID=" + iPropertyViewValue);
                    if (drTmp != null && drTmp.Length > 0)
                        sMail_Direction = drTmp[0]["DEFAULT_VALUE"].ToString();

                    if (sMail_Direction.Length > 0)
                        sMail_Direction = sMail_Direction.Substring(0, 1);

                    dr1 = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_TYPE");
                    if (dr1 != null)
                    {
                        dr1["VALUE"] = sMail_Direction;
                        oDsMapFields.AcceptChanges();
                    }
                    else
                    {
                        r = oDsMapFields.Tables[0].NewRow();
                        r["FIELD_NAME"] = "CORRESPONDENCE_TYPE";
                        r["VALUE"] = sMail_Direction;
                        oDsMapFields.Tables[0].Rows.Add(r);
                        oDsMapFields.AcceptChanges();
                    }
                }


                // DISPLN_CODE is taken from the first row of the first result and is written only
                // when that row exists.
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables["DISPLN_CODE_INFO"].Rows.Count > 0)
                    {
                        string sUserWorkspaceCode = string.Empty;
                        sUserWorkspaceCode = ds.Tables["DISPLN_CODE_INFO"].Rows[0]["DISPLN_CODE"].ToString();
                        dr1 = null;
                        dr1 = oDsMapFields.Tables[0].Rows.Find("DISPLN_CODE");
                        if (dr1 != null)
                        {
                            dr1["VALUE"] = sUserWorkspaceCode;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            r = oDsMapFields.Tables[0].NewRow();
                            r["FIELD_NAME"] = "DISPLN_CODE";
                            r["VALUE"] = sUserWorkspaceCode;
                            oDsMapFields.Tables[0].Rows.Add(r);
                            oDsMapFields.AcceptChanges();
                        }
                    }
                    // DOC_ORIGIN_CODE is read from the level row only if the column exists.
                    // Non-numeric text becomes 0, and the int is stored as text in VALUE, for
                    // example 0.
                    if (ds.Tables.Count > 1 && ds.Tables["LEVEL_CODE_INFO"].Rows.Count > 0)
                    {
                        int iDocOriginCode = 0;
                        if (ds.Tables["LEVEL_CODE_INFO"].Columns.Contains("DOC_ORIGIN_CODE"))
                        {
                            int.TryParse(ds.Tables["LEVEL_CODE_INFO"].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iDocOriginCode);
                            dr1 = null;
                            dr1 = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN_CODE");
                            if (dr1 != null)
                            {
                                dr1["VALUE"] = iDocOriginCode;
                                oDsMapFields.AcceptChanges();
                            }
                            else
                            {
                                r = oDsMapFields.Tables[0].NewRow();
                                r["FIELD_NAME"] = "DOC_ORIGIN_CODE";
                                r["VALUE"] = iDocOriginCode;
                                oDsMapFields.Tables[0].Rows.Add(r);
                                oDsMapFields.AcceptChanges();
                            }
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged through oTools.ErrorLog and not
                // rethrown, and a failure of the logging call itself is ignored. The caller then
                // sees whatever upserts finished before the error.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "MapValuesinManualBlocks", "DocumentTools1", "Document");
                }
                catch
                {
                }
            }
            finally
            {
                // Clears only local references. The caller's oDsMapFields and its contents are
                // left as they are.
                ds = null;
                sProjNo = null; sSheetNo = null; sMail_Direction = null;
                drTmp = null;
                sUserRevNo = null; sRevNo = null; sAgencyTransmittalNo = null;
                sExpectedReply = null; sExpReplyReceiptDate = null;
                sCorrIssueDate = null; sCorrRcptDate = null; sLetterDate = null;
                sRplyReq = null; sReplyRecvdBy = null; sTobeRepliedBy = null;
                sRefNum = null;

            }

        }//method ends

    }
}
