/*
 * Loads one document's details and turns them into the rows of the document-properties grid on
 * this form. It reads the order id and internal revision, then loads the full details through one
 * of two paths: old revision or current revision, with transmittal attachment data applied where
 * relevant. It copies the property definitions and fills each one's VALUE (display text) and
 * KEY_FIELD (underlying id or raw value) from the single DOC_DETAILS row. It then marks mandatory
 * fields, caches list-of-values tables, binds and localizes the grid, and sets the routing ids.
 * Many form fields are read and written along the way, including oDocDetails, oDsProperties,
 * iDocRevNo, iProject_id and iGenoKey. The grid's focused-row handler is detached before rebinding
 * and attached again in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Shared;
using CustomProperties;
using static Nucleus_GateWay.NucleusGateway_Enum;
namespace Document
{
    public partial class frmDocDetails
    {
        #region "Custom Methods"
        /// <summary>
        /// Takes no arguments and returns nothing; it works entirely on form fields such as iDocID,
        /// iCalledForOldRev, iCalledFromTransmittal, bLoadViews and iCalledFromWS, which must be
        /// set before it runs. Any exception with a message ends in a message box rather than
        /// reaching the caller. A validation return in the workspace section also ends the method
        /// early.
        /// </summary>
        private void ShowDocumentProperties()
        {
            CWEIManager CWEIM = null;
            DataRow[] arrRow;
            DataRow[] foundRows;
            object arrMetadataProfiles = null;
            DataTable dNewTable = new DataTable();
            DataRow[] foundrows = null;
            int iReturn = -1;
            int iDocType = -1;
            string sCorrRefIDs = String.Empty;
            string sCorrRefNos = String.Empty;
            string sResult = String.Empty;
            string[] sMultipleQueries = new string[1];
            object[] sParameter = new object[2];
            int iCount = 0;
            string[] sarray_CORR_DATES = { "CORR_RECEIPT_DATE", "EXPECTED_REPLY_DATE", "TO_BE_REPLIED_BY" };
            string[] sarray_INST_DATES = { "CORR_ISSUE_DATE", "EXPECTED_REPLY_RECEIPT_DATE", "REPLY_RECEIVED_BY", "REPLAY_EXPECTED_FROM" };
            DataSet dsDocInfo = new DataSet();
            // The helper is built over the form's own oTools, so its data access goes through the
            // same tools object as the rest of this method.
            DocumentTools oDocumentTools = new DocumentTools(ref this.oTools);
            WBizLogics.cDocument objcDocInfo = new WBizLogics.cDocument();
            // Reset first so the field stays -1 unless the AREA_CODE property row is matched below
            // and AREACODE_ID holds a value.
            this.iDocAreaCodeId = -1;
            // Used only further down, to fetch the filtered list-of-values data for
            // characteristics whose LOV_TYPE is 2.
            CustomProperties.Custom oCustomFrmLoadDoc = new CustomProperties.Custom(ref this.oTools);

            // Holds the list-of-values data for one characteristic at a time; the loop near the
            // end creates a new instance for each row.
            DataSet dsFilteredData = new DataSet();
            string sWreKeyFieldName = string.Empty;

            try
            {
                // The query is built from iDocID and asks for the order id and internal revision
                // number of that document; the result lands in dsDocInfo.
                sMultipleQueries[0] = "*, SELECT ORDER_ID,INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + this.iDocID.ToString();
                // GetData signals success with 1; any other result throws with the text it wrote
                // into sResult, and the outer catch shows that text.
                if (this.oTools.GetData(this.oTools.Native, sMultipleQueries, ref dsDocInfo, ref sResult) != 1)
                    throw (new Exception(sResult));

                // iProject_id is only overwritten when ORDER_ID is present and non-blank, so an
                // empty column keeps the value the form already had. A non-numeric value such as
                // "X12" makes TryParse set iProject_id to 0.
                if (dsDocInfo != null && dsDocInfo.Tables.Count > 0 && dsDocInfo.Tables[0].Rows.Count > 0 && !dsDocInfo.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim().Equals(""))
                    int.TryParse(dsDocInfo.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iProject_id);

                // For the current revision the revision number comes from the database; when an
                // old revision was requested, the caller-supplied iDocRevNo is kept so the details
                // below load for that revision.
                if (!iCalledForOldRev)
                {
                    if (dsDocInfo != null && dsDocInfo.Tables.Count > 0 && dsDocInfo.Tables[0].Rows.Count > 0 && !dsDocInfo.Tables[0].Rows[0]["INT_REV_NO"].ToString().Trim().Equals(""))
                        int.TryParse(dsDocInfo.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iDocRevNo);
                }

                // Both branches fill oDocDetails and report success as 1 in iReturn. The
                // old-revision path passes the explicit revision number; the current path goes
                // through DocumentTools.
                if (iCalledForOldRev)
                    iReturn = Get_DocumentDetails(iDocID, iDocRevNo, ref this.oDocDetails, ref sResult);
                else
                {
                    // These three properties must be set before DocumentDetailsLoad so the helper
                    // knows the revision, the order, and that it is being called from this form's
                    // load.
                    oDocumentTools.iDocRevNo = this.iDocRevNo;
                    oDocumentTools.iOrder_id = this.iProject_id;
                    oDocumentTools.bFromDocDetailsLoad = true;
                    iReturn = oDocumentTools.DocumentDetailsLoad(this.iDocID, ref this.oDocDetails, ref sResult);
                    // Only for the transmittal case: the attachment name and file id on the detail
                    // row are replaced by those of the transmitted version. Both iTransId > 0 and
                    // a non-empty sTitleText are needed; otherwise m_iRet stays -1 and nothing is
                    // replaced.
                    if (iCalledFromTransmittal == 1)
                    {
                        int m_iRet = -1;
                        DataSet dsOriginalAttachment = new DataSet();
                        if (iTransId > 0 && sTitleText != string.Empty)
                        {
                            m_iRet = GetTransmittalVersion(iTransId, iDocID, ref dsOriginalAttachment, ref sResult);
                        }
                        if (m_iRet > 0)
                        {
                            if (dsOriginalAttachment != null && dsOriginalAttachment.Tables.Count > 0
                               && dsOriginalAttachment.Tables[0].Rows.Count > 0)
                            {
                                // The overwrite needs a DOC_DETAILS row to exist; ORIGINAL_F_NAME
                                // and FILE_ID later feed the ORIGINAL_F_NAME property row as VALUE
                                // and KEY_FIELD.
                                if (this.oDocDetails != null && this.oDocDetails.Tables.Count > 0 &&
                                this.oDocDetails.Tables["DOC_DETAILS"].Rows.Count > 0)
                                {
                                    this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["ORIGINAL_F_NAME"] = dsOriginalAttachment.Tables[0].Rows[0]["ORIGINAL_F_NAME"];
                                    this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["FILE_ID"] = dsOriginalAttachment.Tables[0].Rows[0]["FILE_ID"];
                                }
                            }
                        }
                    }
                }
                // Either loading path must have returned exactly 1; anything else stops the method
                // with a generic retrieval message.
                if (iReturn != 1)
                {
                    throw (new Exception(WMsg.MsgManager.GetMessage("M_9105")));// Error while retrieving information. 
                }
                // oDsProperties gets a copy of DOC_PROPERTIES. The VALUE and KEY_FIELD columns,
                // the row removals and the renames below therefore change only the grid's data and
                // leave oDocDetails untouched.
                this.oDsDocAllProperties = new DataSet();
                this.oDsProperties = new DataSet();
                dNewTable = this.oDocDetails.Tables["DOC_PROPERTIES"].Copy();
                this.oDsProperties.Tables.Add(dNewTable);

                // Errors inside this block are only logged; execution carries on to the check
                // after it, so the title, client code and revision-required flag may be left unset
                // when something here fails.
                try
                {
                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables["DOC_DETAILS"].Rows.Count > 0)
                    {
                        // The Tables.Count > 2 test guards access to the CORR_REF_NO table.
                        // Non-empty reference numbers are joined with commas; for example, rows
                        // "R1", "" and "R7" give "R1,R7".
                        if (oDocDetails.Tables.Count > 2 && oDocDetails.Tables["CORR_REF_NO"].Rows.Count > 0)
                        {
                            for (int j = 0; j < oDocDetails.Tables["CORR_REF_NO"].Rows.Count; j++)
                            {
                                sCorrRefNos = String.Join(",", oDocDetails.Tables["CORR_REF_NO"].AsEnumerable().Select(r => r.Field<string>("CORRESPONDENCE_REF_NO")).Where(r => r.Length > 0));
                            }
                        }

                        // The column is added when the loaded details lack it, so the assignment
                        // below cannot fail. The CORRESPONDENCE_REF_NO property row later picks
                        // this joined value up as both VALUE and KEY_FIELD.
                        if (!oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("CORRESPONDENCE_REF_NO"))
                        {
                            oDocDetails.Tables["DOC_DETAILS"].Columns.Add("CORRESPONDENCE_REF_NO", Type.GetType("System.String"));
                        }
                        oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORRESPONDENCE_REF_NO"] = sCorrRefNos;

                        // The window caption becomes DOC_NO, followed by the description in
                        // brackets when there is one; for example, "D-100" with "Pump" gives
                        // "D-100[Pump]". Tag is set to the caption again after
                        // UIOperations.Rename.
                        Tag = Text;

                        if (oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_DESCRIPTION"].ToString() != String.Empty)
                            Text = oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_NO"].ToString()
                                   + "[" + oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_DESCRIPTION"].ToString() + "]";
                        else
                            Text = oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_NO"].ToString();

                        UIOperations.Rename(Text, this);
                        Tag = Text;

                        // When iCustomPropRevNo is 1, the revision number is taken again from the
                        // loaded detail row, overriding the value set earlier in this method.
                        if (iCustomPropRevNo == 1)
                            if (oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("INT_REV_NO"))
                                int.TryParse(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["INT_REV_NO"].ToString(), out iDocRevNo);

                        // The genealogy key read here chooses how approval codes are fetched
                        // below, and it is also the key later passed to ShowCustomCharValues.
                        if (oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("GENO_KEY"))
                            int.TryParse(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);

                        ///USER Rev No over ridable flag set.
                        if (oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_NO_STATUS"] != DBNull.Value || oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_NO_STATUS"].ToString().Trim().Length > 0)
                        {
                            // A status of 2 sets the override flag, and any other number clears
                            // it. When the column is DBNull, neither test passes and the flag
                            // keeps its previous value.
                            if (Convert.ToInt32(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_NO_STATUS"].ToString()) == 2)
                            {
                                bIsURN_OverRdn = true;
                            }
                            else
                            {
                                bIsURN_OverRdn = false;
                            }
                        }

                        ///Returns is_revrequired & client code
                        if (oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APP_STAT_CODE"].ToString() != String.Empty && oDocDetails.Tables.Count > 2 && oDocDetails.Tables["CLIENT_CODE"].Rows.Count > 0)
                        {
                            // The client code is copied into a new or existing column on the
                            // detail row so it can be matched like any other DOC_DETAILS column.
                            // AcceptChanges commits the schema change and the value so neither is
                            // pending.
                            if (oDocDetails.Tables["CLIENT_CODE"].Rows[0]["CLIENT_CODE"].ToString() != string.Empty)
                            {
                                if (!oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("CLIENT_CODE"))
                                {
                                    oDocDetails.Tables["DOC_DETAILS"].Columns.Add("CLIENT_CODE", Type.GetType("System.String"));
                                }
                                oDocDetails.AcceptChanges();
                                if (oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("CLIENT_CODE"))
                                {
                                    oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CLIENT_CODE"] = oDocDetails.Tables["CLIENT_CODE"].Rows[0]["CLIENT_CODE"];
                                }
                                oDocDetails.AcceptChanges();

                            }

                            //EPC 361: don't replace the client code description for transmittal, since its return same as doc no description
                            if (!(iProject_id == -2))
                            {
                                // The client-code description is copied onto DESCRIPTION the same
                                // way. The whole step is skipped when iProject_id is -2, the same
                                // value that switches the approval-code lookup to genealogy below.
                                if (oDocDetails.Tables["CLIENT_CODE"].Rows[0]["DESCRIPTION"].ToString() != string.Empty)
                                {
                                    if (!oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("DESCRIPTION"))
                                    {
                                        oDocDetails.Tables["DOC_DETAILS"].Columns.Add("DESCRIPTION", Type.GetType("System.String"));
                                    }
                                    oDocDetails.AcceptChanges();
                                    if (oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("DESCRIPTION"))
                                    {
                                        oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DESCRIPTION"] = oDocDetails.Tables["CLIENT_CODE"].Rows[0]["DESCRIPTION"];
                                    }
                                    oDocDetails.AcceptChanges();
                                }
                            }


                            DataSet dsDocAppCodes = new DataSet();
                            Utilities.OrderTools oOrderTool = new Utilities.OrderTools(ref oTools);
                            // There are four cases. A normal project always uses the project's
                            // codes, whatever the genealogy key. For iProject_id -2, a genealogy
                            // key of 0 looks codes up by document id, while a key such as 15 calls
                            // the overload with 15 and the extra argument 1.
                            if (iGenoKey == 0)
                            {
                                if (!(iProject_id == -2))
                                    iReturn = oOrderTool.Get_ApprovalCodes(iProject_id, ref dsDocAppCodes, ref sResult);
                                else
                                    iReturn = oOrderTool.Get_ApprovalCodesFromGenealogy(iDocID, ref dsDocAppCodes, ref sResult);
                            }
                            else
                            {
                                if (!(iProject_id == -2))
                                    iReturn = oOrderTool.Get_ApprovalCodes(iProject_id, ref dsDocAppCodes, ref sResult);
                                else
                                    iReturn = oOrderTool.Get_ApprovalCodesFromGenealogy(iGenoKey, ref dsDocAppCodes, 1, ref sResult);
                            }
                            if (dsDocAppCodes != null && dsDocAppCodes.Tables.Count > 0 && dsDocAppCodes.Tables[0].Rows.Count > 0)
                            {
                                // The approval status is read from table index 0, which this
                                // method also uses for the DOC_DETAILS row elsewhere.
                                // REVISION_REQUIRED "1" sets RequiresRevision, and any other value
                                // sets NoRevisionRequired. No matching code, or no codes at all,
                                // also falls back to RequiresRevision.
                                foundrows = dsDocAppCodes.Tables[0].Select("APP_STAT_CODE = '" + oDocDetails.Tables[0].Rows[0]["APP_STAT_CODE"]?.ToString() + "'");
                                if (foundrows != null && foundrows.Length > 0)
                                {
                                    if (foundrows[0]["REVISION_REQUIRED"].ToString().Equals("1"))
                                    {
                                        iRevRequiredSelected = (int)WorkQualityStatus.RequiresRevision;
                                    }
                                    else
                                    {
                                        iRevRequiredSelected = (int)WorkQualityStatus.NoRevisionRequired;
                                    }
                                }
                                else
                                {
                                    iRevRequiredSelected = (int)WorkQualityStatus.RequiresRevision;
                                }

                            }
                            else
                            {
                                iRevRequiredSelected = (int)WorkQualityStatus.RequiresRevision;
                            }
                        }
                        else
                        {
                            iRevRequiredSelected = (int)WorkQualityStatus.RequiresRevision;
                        }
                    }
                }
                catch (Exception ER)
                {
                    // Logging failures are swallowed so that a broken log cannot hide the original
                    // flow; the method continues either way.
                    try
                    {
                        oTools.ErrorLog(ER.ToString(), ER.Message, " ", this.Name, "Document");
                    }
                    catch
                    {

                    }
                }

                // This check runs even after the logged-and-ignored block above, so a missing
                // detail row still stops loading here.
                if (this.oDocDetails.Tables.Count == 0 || this.oDocDetails.Tables["DOC_DETAILS"].Rows.Count == 0)
                {
                    throw (new Exception("Error while get the document details. "));
                }

                // A document without a user revision shows its system revision instead. For
                // example, an empty USER_REV_NO_VALUE with REV_NO_VALUE "B" becomes "B", and that
                // is what the USER_REV_NO_VALUE property row displays later.
                if (oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_NO_VALUE"] == DBNull.Value
                    || oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() == string.Empty)
                {
                    oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_NO_VALUE"] = oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REV_NO_VALUE"];
                    oDocDetails.AcceptChanges();
                }
                // These fields record the loaded genealogy key and revision series; iCurrentRevId
                // starts equal to the loaded series id. A non-numeric value makes TryParse store
                // 0.
                int.TryParse(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["GENO_KEY"].ToString(), out this.iSelectedGenoKey);
                int.TryParse(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REV_SERIES_ID"].ToString(), out this.iOldRevId);
                if (oDocDetails.Tables["DOC_DETAILS"].Columns.Contains("USER_REV_SERIES_ID"))
                {
                    int.TryParse(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_SERIES_ID"].ToString(), out this.iOldUserRevID);
                }
                this.iCurrentRevId = iOldRevId;
                int.TryParse(oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_TYPE"].ToString(), out iDocType);

                // Without any property definitions there is nothing to show, so loading stops with
                // a message.
                if (this.oDsProperties == null || this.oDsProperties.Tables[0] == null || this.oDsProperties.Tables[0].Rows.Count == 0)
                    throw (new Exception(WMsg.MsgManager.GetMessage("M_9106")));
                // VALUE holds the text shown in the grid and KEY_FIELD the underlying id or raw
                // value. For example, the ORDER_ID row gets ORDER_NO as VALUE and ORDER_ID as
                // KEY_FIELD.
                this.oDsProperties.Tables[0].Columns.Add("VALUE");
                this.oDsProperties.Tables[0].Columns.Add("KEY_FIELD");

                ///Correspondance Doc
                if (iDocType == 2)
                {
                    iCorrType = 1;
                }
                else
                {
                    iCorrType = 0;
                    foundRows = this.oDsProperties.Tables[0].Select("GROUP_SEQUENCE=6");
                    if (foundRows.Length > 0)
                    {
                        // Each matched row is removed and committed one at a time; the later
                        // re-select then sees only the remaining rows.
                        for (int m = 0; m < foundRows.Length; m++)
                        {
                            this.oDsProperties.Tables[0].Rows.Remove(foundRows[m]);
                            this.oDsProperties.Tables[0].AcceptChanges();
                        }

                        // The names of the groups after the removed one are rewritten in every
                        // language column, so whichever localized column the grid binds to below
                        // shows the new name.
                        foundRows = this.oDsProperties.Tables[0].Select("GROUP_SEQUENCE>6");
                        for (int i = 0; i < foundRows.Length; i++)
                        {
                            string sTempEn = "";
                            string sTempEs = "";
                            string sTempJa = "";
                            string sTempRu = "";
                            string sTempPt = "";
                            string sTempDe = "";
                            string sTempFr = "";
                            string sTempHi = "";
                            string sTempZh_CN = "";
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME"].ToString(), ref sTempEn);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_ES"].ToString(), ref sTempEs);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_JA"].ToString(), ref sTempJa);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_RU"].ToString(), ref sTempRu);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_PT"].ToString(), ref sTempPt);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_DE"].ToString(), ref sTempDe);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_FR"].ToString(), ref sTempFr);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_HI"].ToString(), ref sTempHi);
                            ReplaceWithPrevletter(foundRows[i]["GROUP_NAME_ZH_CN"].ToString(), ref sTempZh_CN);

                            foundRows[i]["GROUP_NAME"] = sTempEn;
                            foundRows[i]["GROUP_NAME_ES"] = sTempEs;
                            foundRows[i]["GROUP_NAME_JA"] = sTempJa;
                            foundRows[i]["GROUP_NAME_RU"] = sTempRu;
                            foundRows[i]["GROUP_NAME_PT"] = sTempPt;
                            foundRows[i]["GROUP_NAME_DE"] = sTempDe;
                            foundRows[i]["GROUP_NAME_FR"] = sTempFr;
                            foundRows[i]["GROUP_NAME_HI"] = sTempHi;
                            foundRows[i]["GROUP_NAME_ZH_CN"] = sTempZh_CN;
                            // Committing each renamed row keeps these edits from showing as
                            // pending changes on the bound table.
                            foundRows[i].AcceptChanges();
                        }
                    }
                }
                // Walks every column of the single detail row and copies its value into the
                // property row whose FIELD_NAME matches. The columns skipped below are not shown
                // on their own; all but INT_REV_NO serve as the VALUE or KEY_FIELD of another
                // property row.
                for (iCount = 0; iCount < this.oDocDetails.Tables["DOC_DETAILS"].Columns.Count; iCount++)
                {
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "ORDER_NO")
                        continue;
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "GENO_KEY")
                        continue;
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "INT_REV_NO")
                        continue;
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "SHT_SIZE")
                        continue;
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "APR_REQ_CODE")
                        continue;
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "LCS_REV_NO")
                        continue;
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "TEMPLATE_ID")
                        continue;

                    // With publishing enabled, the raw IS_PUBLISHED value goes into both VALUE and
                    // KEY_FIELD. With publishing off, the property row is removed and the column
                    // is skipped. When no such row exists, the column falls through to the general
                    // lookup and matches nothing.
                    if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "IS_PUBLISHED")
                    {
                        if (this.oTools.DocumentPublishing == 1)
                        {
                            arrRow = this.oDsProperties.Tables[0].Select("FIELD_NAME='IS_PUBLISHED'");
                            if (arrRow.Length > 0)
                            {
                                arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["IS_PUBLISHED"];
                                //for editor which shows radio buttons yes or no
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["IS_PUBLISHED"];
                            }
                        }
                        else
                        {
                            arrRow = this.oDsProperties.Tables[0].Select("FIELD_NAME='IS_PUBLISHED'");
                            if (arrRow.Length > 0)
                            {
                                this.oDsProperties.Tables[0].Rows.Remove(arrRow[0]);
                                this.oDsProperties.AcceptChanges();
                                continue;
                            }
                        }
                    }

                    // The column name is passed through CompileSQL before it is used inside the
                    // Select filter. When no property row has this FIELD_NAME the column is
                    // ignored, and when several match only the first is filled.
                    arrRow = this.oDsProperties.Tables[0].Select("FIELD_NAME='" + this.oTools.CompileSQL(this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName) + "'");

                    if (arrRow.Length > 0)
                    {
                        // Each branch in this chain pairs a display column with its key column.
                        // ORDER_ID shows the order number, GENEALOGY_STRING is keyed by GENO_KEY,
                        // APR_REQ_DESC by APR_REQ_CODE and TEMPLATE_NAME by TEMPLATE_ID.
                        if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "ORDER_ID")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["ORDER_NO"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["ORDER_ID"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "GENEALOGY_STRING")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["GENEALOGY_STRING"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["GENO_KEY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "APR_REQ_DESC")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APR_REQ_DESC"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APR_REQ_CODE"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "TEMPLATE_NAME")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["TEMPLATE_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["TEMPLATE_ID"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "DOC_STATUS")
                        {
                            // Statuses 0, 1, 3 and 4 are shown as localized captions while keeping
                            // the numeric status as the key. Any other status, such as 2, leaves
                            // VALUE and KEY_FIELD empty.
                            if (this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"].ToString()) == 0)
                            {
                                arrRow[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_554");
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"];
                            }
                            else if (this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"].ToString()) == 1)
                            {
                                arrRow[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_8601");
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"];
                            }
                            else if (this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"].ToString()) == 3)
                            {
                                arrRow[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_555");
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"];
                            }
                            else if (this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"].ToString()) == 4)
                            {
                                arrRow[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_556");
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_STATUS"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "REV_NO_VALUE")
                        {
                            // The revision is shown only for document types 1, 5 and 30, keyed by
                            // its revision index; for every other type the row stays empty.
                            if (this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_TYPE"].ToString()) == 1 ||
                                this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_TYPE"].ToString()) == 5 ||
                                this.oTools.ConvertToInt(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_TYPE"].ToString()) == 30
                                )
                            {
                                arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REV_NO_VALUE"];
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REV_NO_INDEX"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "USER_REV_NO_VALUE")
                        {
                            // This shows the user revision, which may have been filled from
                            // REV_NO_VALUE above, keyed by LCS_REV_NO.
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["USER_REV_NO_VALUE"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LCS_REV_NO"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "ORIGINAL_F_NAME")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["ORIGINAL_F_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["FILE_ID"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "SHT_DESC")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["SHT_DESC"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["SHT_SIZE"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "EXT_AGENCY_TRN_RCPT_DATE")
                        {
                            // Date columns are shown as text in the local date-time format while
                            // the raw value is kept as the key. An empty date leaves both columns
                            // unset, since Convert.ToDateTime would fail on an empty string.
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "EXPECTED_RCPT_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_RCPT_DATE"].ToString() != string.Empty)
                            {
                                // Unlike the other dates, this one uses the default
                                // DateTime.ToString format. When empty, it falls back to
                                // SReceiptDate, which is formatted date-only with sLocalDateFormat
                                // and also kept as the key.
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_RCPT_DATE"].ToString()).ToString();
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_RCPT_DATE"];
                            }
                            else
                            {
                                //in 361 custom prop window use SReceiptDate which will be set for receipt doc after saving doc properties
                                if (this.SReceiptDate.Trim().Length > 0)
                                {
                                    arrRow[0]["VALUE"] = Convert.ToDateTime(SReceiptDate).ToString(oTools.sLocalDateFormat);
                                    arrRow[0]["KEY_FIELD"] = SReceiptDate;
                                }
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "CREATED_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CREATED_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CREATED_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "CREATED_BY")
                        {
                            // The user columns show the user name and keep the user id as the key;
                            // the same pattern repeats for the revoked, approved, released,
                            // obsolete, last-edited, checkout and reply-user branches.
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CREATED_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CREATED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "REVOKED_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REVOKED_BY_USERNAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REVOKED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "APPROVED_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APPROVED_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APPROVED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "RELEASED_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RELEASED_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RELEASED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "OBSOLETE_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["OBSOLETE_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["OBSOLETE_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "LAST_EDITED_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LAST_EDITED_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LAST_EDITED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "COUT_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["COUT_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["COUT_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "RECIVE_BACK_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RECIVE_BACK_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RECIVE_BACK_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RECIVE_BACK_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "COUT_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["COUT_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["COUT_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["COUT_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "LAST_EDITED_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LAST_EDITED_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LAST_EDITED_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "RELEASED_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RELEASED_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RELEASED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["RELEASED_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "APPROVED_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APPROVED_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APPROVED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["APPROVED_ON"];
                            }
                        }

                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "REPLAY_RECEIPT_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REPLAY_RECEIPT_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REPLAY_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REPLAY_RECEIPT_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "LETTER_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LETTER_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LETTER_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LETTER_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "REPLY_RECEIVED_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REPLY_RECEIVED_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REPLY_RECEIVED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "TO_BE_REPLIED_BY")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["TO_BE_REPLIED_BY_USER_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["TO_BE_REPLIED_BY"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "END_OF_LIFE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["END_OF_LIFE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["END_OF_LIFE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["END_OF_LIFE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "EXPECTED_REPLY_RECEIPT_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "EXPECTED_REPLY_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_REPLY_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_REPLY_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["EXPECTED_REPLY_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "CORR_ISSUE_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORR_ISSUE_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORR_ISSUE_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORR_ISSUE_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "CORR_RECEIPT_DATE")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORR_RECEIPT_DATE"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORR_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORR_RECEIPT_DATE"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "OBSOLETE_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["OBSOLETE_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["OBSOLETE_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["OBSOLETE_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "REVOKED_ON")
                        {
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REVOKED_ON"].ToString() != string.Empty)
                            {
                                arrRow[0]["VALUE"] = Convert.ToDateTime(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REVOKED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["REVOKED_ON"];
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "CORRESPONDENCE_REF_NO")
                        {
                            // The comma-joined reference numbers built earlier are used as both
                            // the shown value and the key.
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORRESPONDENCE_REF_NO"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["CORRESPONDENCE_REF_NO"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "STATUS_DESC")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["STATUS_DESC"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["LCS_CODE"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "DOC_ORIGIN_TYPE")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_ORIGIN_TYPE_CODE"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_ORIGIN_TYPE"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "DOC_ORIGIN")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_ORIGIN_NAME"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["DOC_ORIGIN"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "AREA_CODE")
                        {
                            // Besides filling the row, this branch is the only place that sets
                            // iDocAreaCodeId, and only when AREACODE_ID is present; otherwise the
                            // field stays at its -1 reset.
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREA_CODE"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREACODE_ID"];
                            if (this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREACODE_ID"] != DBNull.Value && this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREACODE_ID"].ToString().Length > 0)
                            {
                                this.iDocAreaCodeId = Convert.ToInt32(this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREACODE_ID"].ToString());
                            }
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "AREA_DESCRIPTION")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREA_DESCRIPTION"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["AREACODE_ID"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "SYSTEM_CODE")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["SYSTEM_CODE"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["SYSTEM_ID"];
                        }
                        else if (this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName == "ORDER_SYSTEM_DESCRIPTION")
                        {
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["ORDER_SYSTEM_DESCRIPTION"];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0]["SYSTEM_ID"];
                        }
                        else
                        {
                            // Every column without a special case shows its raw value and uses the
                            // same value as its key.
                            arrRow[0]["VALUE"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0][this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName];
                            arrRow[0]["KEY_FIELD"] = this.oDocDetails.Tables["DOC_DETAILS"].Rows[0][this.oDocDetails.Tables["DOC_DETAILS"].Columns[iCount].ColumnName];
                        }

                    }
                    // Changes are committed after each column, so the bound table carries no
                    // pending edits when the grid is attached.
                    this.oDsProperties.Tables[0].AcceptChanges();
                }

                // Two snapshots of the filled properties are taken before oDsProperties is passed
                // by reference to GetCustomizeDocDetails below.
                this.oDsDocAllProperties = this.oDsProperties.Copy();
                oDsTempDetail = this.oDsProperties.Copy();

                if (bLoadViews)
                {
                    // This local is separate from the iGenoKey field; it lives only inside this
                    // block, and the ShowCustomCharValues call further down uses the field set
                    // from GENO_KEY earlier.
                    int iGenoKey = -1;
                    this.iDefaultViewId = -1;
                    // A failed primary-group lookup stops loading only when it also returned an
                    // error text; a failure with an empty sResult is ignored.
                    if (GetUserPrimaryGroup(ref sResult) != 1)
                        if (sResult != "" & sResult.Length > 0)
                            throw (new Exception(sResult));

                    if (this.oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);

                    int iOrderID = -1;
                    if (this.oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0 && oDocDetails.Tables[0].Columns.Contains("ORDER_ID"))
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderID);

                    // The default view is chosen from the document's genealogy key and order id.
                    // Either one stays -1 when the detail row or the ORDER_ID column is missing.
                    this.iDefaultViewId = GetDefaultView(iGenoKey, iOrderID);
                }
                else
                {
                    this.iDefaultViewId = -1;
                }

                // The property rows are customized for the current iViewID before the genealogy
                // and personalized views are added.
                GetCustomizeDocDetails(ref this.oDsProperties, this.iViewID, ref sResult);
                if (bLoadViews)
                {
                    AddGenealogyViews(); //Genealogy Level Docs
                    if (this.iPersonalizedViewID > 0)
                    {
                        AddPersonalizedRadioBtn(this.iPersonalizedViewID);
                    }
                }
                // The focused-row handler is detached so rebinding and expanding the grid do not
                // trigger it; the finally block attaches it again on every exit path.
                grdviewDoc.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewDoc_FocusedRowChanged);
                // The group and field-description columns are switched to the localized data
                // columns. A client type not listed, such as "EN", leaves the columns bound to
                // their current field names.
                switch (this.sClientType)
                {
                    case "ES":
                        this.gridColumn8.FieldName = "GROUP_NAME_ES";
                        this.gridColumn9.FieldName = "FIELD_DESC_ES";
                        break;
                    case "JA":
                        this.gridColumn8.FieldName = "GROUP_NAME_JA";
                        this.gridColumn9.FieldName = "FIELD_DESC_JA";
                        break;
                    case "RU":
                        this.gridColumn8.FieldName = "GROUP_NAME_RU";
                        this.gridColumn9.FieldName = "FIELD_DESC_RU";
                        break;
                    case "PT":
                        this.gridColumn8.FieldName = "GROUP_NAME_PT";
                        this.gridColumn9.FieldName = "FIELD_DESC_PT";
                        break;
                    case "DE":
                        this.gridColumn8.FieldName = "GROUP_NAME_DE";
                        this.gridColumn9.FieldName = "FIELD_DESC_DE";
                        break;
                    case "FR":
                        this.gridColumn8.FieldName = "GROUP_NAME_FR";
                        this.gridColumn9.FieldName = "FIELD_DESC_FR";
                        break;
                    case "HI":
                        this.gridColumn8.FieldName = "GROUP_NAME_HI";
                        this.gridColumn9.FieldName = "FIELD_DESC_HI";
                        break;
                    case "ZH":
                        this.gridColumn8.FieldName = "GROUP_NAME_ZH_CN";
                        this.gridColumn9.FieldName = "FIELD_DESC_ZH_CN";
                        break;
                }

                DataSet dsDatabaseCharDet = new DataSet();
                // The custom-properties helper is created only once and reused on later loads; its
                // dialog is turned off so the call below only returns data.
                if (oCM == null)
                {
                    oCM = new Custom(ref oTools);
                }
                oCM.OpenShowDialogue = false;

                // A result of 1 means the characteristic data was loaded; otherwise the mandatory
                // markers and list-of-values caching are skipped.
                if (oCM.ShowCustomCharValues(iGenoKey, this.iDocID, 0, this.iDocRevNo, ref dsDatabaseCharDet, 1, 1, false, ref sResult, false, false) == 1)
                {
                    if (dsDatabaseCharDet != null && dsDatabaseCharDet.Tables.Count > 0 && dsDatabaseCharDet.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] arr_Mandary = dsDatabaseCharDet.Tables[0].Select("IS_MANDATORY=1");
                        if (arr_Mandary.Length != 0)
                        {
                            DataRow[] foundRowsMandatory = null;
                            string sFieldDesc = string.Empty;
                            for (int iCountMandatory = 0; iCountMandatory < arr_Mandary.Length; iCountMandatory++)
                            {
                                foundRowsMandatory = oDsProperties.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(arr_Mandary[iCountMandatory]["FIELD_NAME"].ToString()) + "'");
                                if (foundRowsMandatory.Length != 0)
                                {
                                    sFieldDesc = foundRowsMandatory[0]["FIELD_DESC"].ToString().Trim();
                                    // Mandatory fields get a trailing marker. For example,
                                    // "Weight" becomes "Weight *", while a description already
                                    // ending in "*" is left as it is, so reloading does not stack
                                    // markers.
                                    if (sFieldDesc.Substring(sFieldDesc.Length - 1, 1) != "*") foundRowsMandatory[0]["FIELD_DESC"] = foundRowsMandatory[0]["FIELD_DESC"]?.ToString() + " *";


                                }

                            }
                            oDsProperties.Tables[0].AcceptChanges();
                        }
                    }

                    /*Load Char wheere  Lov types=2: means WRENCH LOV TYPE*/
                    //load extra table in  typed dataset with 'field_name' as table name
                    if (dsDatabaseCharDet != null && dsDatabaseCharDet.Tables.Count > 0 && dsDatabaseCharDet.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] foundRowsWrenchLov = null;
                        int iClassId = -1;
                        int iCharId = -1;
                        // For each characteristic whose LOV_TYPE is 2, the filtered values are
                        // loaded once and stored in oDsWrenchLOVLoad as a table named after its
                        // FIELD_NAME.
                        foundRowsWrenchLov = dsDatabaseCharDet.Tables[0].Select("LOV_TYPE = 2");
                        if (foundRowsWrenchLov != null && foundRowsWrenchLov.Length > 0)
                        {
                            for (int i = 0; i < foundRowsWrenchLov.Length; i++)
                            {
                                dsFilteredData = new DataSet();
                                int.TryParse(foundRowsWrenchLov[i]["CLASS_ID"].ToString(), out iClassId);
                                int.TryParse(foundRowsWrenchLov[i]["CHAR_ID"].ToString(), out iCharId);
                                sWreKeyFieldName = foundRowsWrenchLov[i]["FIELD_NAME"].ToString();
                                // When a table for this field is already cached, no load happens
                                // and dsFilteredData stays the new empty set, so nothing is added.
                                // This avoids adding a second table with the same name, which
                                // DataSet does not allow.
                                if (oDsWrenchLOVLoad.Tables.Contains(sWreKeyFieldName) == false)
                                {
                                    //passing dsFilteredData to get  filtered char data in config based on filter.
                                    oCustomFrmLoadDoc.LoadWrenchLov(iClassId, iCharId, ref dsFilteredData, ref sResult);
                                }
                                if (dsFilteredData != null && dsFilteredData.Tables.Count > 0 && dsFilteredData.Tables[0].Rows.Count > 0)
                                {
                                    dsFilteredData.Tables[0].TableName = sWreKeyFieldName;
                                    DataTable dtWrench = new DataTable();
                                    dtWrench = dsFilteredData.Tables[0].Copy();
                                    oDsWrenchLOVLoad.Tables.Add(dtWrench);
                                    oDsWrenchLOVLoad.AcceptChanges();
                                }
                            }
                        }
                    }
                }
                // The grid binds to the default view of the filled and customized property table.
                grdDocProperties.DataSource = this.oDsProperties.Tables[0].DefaultView;

                // A value of 0 expands every group. Otherwise the value is negated into a group
                // row handle; for example, 3 expands and focuses handle -3, and SelectRow receives
                // 3.
                if (this.iGroupToExpand == 0)
                {
                    this.grdviewDoc.ExpandAllGroups();
                }
                else
                {
                    this.grdviewDoc.SetRowExpanded(-this.iGroupToExpand, true);
                    this.grdviewDoc.FocusedRowHandle = -this.iGroupToExpand;
                    this.grdviewDoc.SelectRow(this.iGroupToExpand);
                }
                // Both calls run after the grid is bound, so they work on the data the user will
                // see.
                ReplaceInternalValues();
                ManageCorrespondence();
                // Only routed documents opened from a workspace take their run and routing ids
                // from oDsWorkSpaceDetails. Each failed check shows the same message with a
                // different number (4014, 4015 or 4016) and returns before ShowOtherOptions runs.
                if (this.iCalledFromWS == 1 && this.iIsCalledByRoutedDocument == 1)
                {

                    if (this.oDsWorkSpaceDetails == null)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1374"), (int)WMsgClass.DOCUMENT_MANAGEMENT + 4014, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (this.oDsWorkSpaceDetails.Tables.Count == 0)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1374"), (int)WMsgClass.DOCUMENT_MANAGEMENT + 4015, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (this.oDsWorkSpaceDetails.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1374"), (int)WMsgClass.DOCUMENT_MANAGEMENT + 4016, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Each id is set only when its column is non-empty, so an empty RUN_ID,
                    // ROUTING_ID or ROUTING_SUB_ID keeps the field's previous value. IS_EXTERNAL
                    // is optional and read only when the column exists.
                    if (this.oDsWorkSpaceDetails.Tables[0].Rows[0]["RUN_ID"].ToString() != string.Empty)
                    {
                        this.iRunID = Convert.ToInt32(this.oDsWorkSpaceDetails.Tables[0].Rows[0]["RUN_ID"].ToString());
                    }
                    if (this.oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_ID"].ToString() != string.Empty)
                    {
                        this.iRoutingID = Convert.ToInt32(this.oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_ID"].ToString());
                    }
                    if (this.oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString() != string.Empty)
                    {
                        this.iRoutingSubID = Convert.ToInt32(this.oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString());
                    }
                    if (this.oDsWorkSpaceDetails.Tables[0].Columns.Contains("IS_EXTERNAL"))
                    {
                        if (this.oDsWorkSpaceDetails.Tables[0].Rows[0]["IS_EXTERNAL"].ToString() != string.Empty)
                        {
                            this.iIsInCustomerWorkspace = Convert.ToInt32(this.oDsWorkSpaceDetails.Tables[0].Rows[0]["IS_EXTERNAL"].ToString());
                        }
                    }

                    // When opened for a task, updating the approval status code from the side menu
                    // is disabled.
                    if (iCalledForTask == 1)
                        navBarItemUpdateApprovalStatusCode.Enabled = false;
                }
                else if (this.iCalledFromWS == 1 && this.iIsCalledByRoutedDocument == 0)
                {
                    this.iRunID = -1;
                    this.iRoutingID = -1;
                    this.iRoutingSubID = -1;
                }
                else if (this.iCalledFromWS == 0)
                {
                    this.iRunID = -1;
                    this.iRoutingID = -1;
                    this.iRoutingSubID = -1;
                }
                // Reached only when every step above succeeded without an early return.
                ShowOtherOptions();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so callers cannot tell that loading failed. An
                // exception with an empty message produces no message box at all.
                if (ex.Message.ToString().Length > 0)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            finally
            {
                // The handler is reattached even after an error or an early return, so the grid
                // responds to focus changes again.
                grdviewDoc.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(grdviewDoc_FocusedRowChanged);
            }

        }
        #endregion
    }
}
