/*
 * Loads one document's details and turns them into the rows of a grouped property grid on the
 * document details form, while also setting the form's revision, approval, view and
 * workspace-routing state. Data flows from database reads through oTools and the document tools
 * into oDocDetails, whose table 0 holds the single header row, table 1 the property definitions,
 * table 2 correspondence references and table 3 client and approval data. The definitions are
 * copied into oDsProperties, each definition row gets a VALUE column with display text and a
 * KEY_FIELD column with the underlying key or raw value, and snapshots are taken before
 * customization runs. The grid's FocusedRowChanged handler is detached while the grid is rebuilt
 * and always reattached at the end. Any failure in the main path ends loading and is reported to
 * the user in a message box rather than rethrown.
 */
#region USING DIRECTIVES

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Forms;
using Utilities;
using WBizLogics;
using WMsg;
using WSecurity;

#endregion USING DIRECTIVES

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills oDocDetails and oDsProperties for the form's current document (iDocID) and binds
        /// the property grid. The header and order lookups read the iProject_id field, not the
        /// parameter. Many form fields are written here and read by the other form methods,
        /// including iDocRevNo, iGenoKey, iSelectedGenoKey, iOldRevId, iCurrentRevId,
        /// iRevRequiredSelected, iDocAreaCodeId, iDefaultViewId and the routing ids. Exceptions are
        /// caught inside, so callers get no failure signal beyond the message box.
        /// </summary>
        private void ShowDocumentProperties(int iProjectId)
        {
            Shared.CWEIManager cwei = null;
            DataRow[] drIndexes;
            object objValue = null;
            DataTable dtDefinitions = new DataTable();
            DataRow[] drSelected = null;
            DataRow[] drr_Index = null;
            int irtn = -1;
            string sErr = string.Empty;
            string sMsg = string.Empty;
            string sref = string.Empty;
            string[] sStrSql = new string[1];
            object[] obj = new object[2];
            int iDocType = 0;
            string[] sDate =
            {"CORR_RECEIPT_DATE","EXPECTED_REPLY_DATE","TO_BE_REPLIED_BY"}
            ;
            string[] sDate1pay_applicable_ind =
            {"CORR_ISSUE_DATE","EXPECTED_REPLY_RECEIPT_DATE","REPLY_RECEIVED_BY", "REPLAY_EXPECTED_FROM"}
            ;
            System.Data.DataRow[] Drr_Match;

            DataSet oDsOpt = new DataSet();
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            WBizLogics.cDocument oDocument = new WBizLogics.cDocument();
            // Reset before loading so that a document with no AREACODE_ID keeps -1; only the
            // AREA_CODE mapping below can set a real id.
            iDocAreaCodeId = -1;
            #region fill document details
            try
            {
                // Reads the order id and internal revision number stored for this document. The
                // query text is passed to oTools.GetData exactly as built here, and any return
                // other than 1 aborts loading with the error text.
                sStrSql[0] = "*, SELECT ORDER_ID,INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocID.ToString();

                if (oTools.GetData(oTools.Native, sStrSql, ref oDsOpt, ref sErr) != 1)
                    throw new Exception(sErr);
                // For the current revision, the stored internal revision replaces iDocRevNo, but
                // only when it is not blank. A value such as "3" gives iDocRevNo = 3; a
                // non-numeric value makes int.TryParse set iDocRevNo to 0. When an old revision is
                // requested, the iDocRevNo already on the form is kept.
                if (!iCalledForOldRev)
                {
                    if (oDsOpt != null && oDsOpt.Tables.Count > 0 && oDsOpt.Tables[0].Rows.Count > 0 && !oDsOpt.Tables[0].Rows[0]["INT_REV_NO"].ToString().Trim().Equals(""))
                        int.TryParse(oDsOpt.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iDocRevNo);
                }

                // Old revisions are read with the explicitly chosen revision number. The current
                // revision goes through DocumentTools, which must be given the revision, order id
                // and load flag before DocumentDetailsLoad is called.
                if (iCalledForOldRev)
                    irtn = Get_DocumentDetails(iDocID, iDocRevNo, ref oDocDetails, ref sErr);
                else
                {
                    oDocTools.iDocRevNo = iDocRevNo;
                    oDocTools.iOrder_id = iProject_id;
                    oDocTools.bFromDocDetailsLoad = true;
                    irtn = oDocTools.DocumentDetailsLoad(iDocID, ref oDocDetails, ref sErr);

                    // When the form is opened from a transmittal, the file shown is the one
                    // recorded for that transmittal. ORIGINAL_F_NAME and FILE_ID are replaced only
                    // if a transmittal id and title are set, GetTransmittalVersion returns a
                    // positive value, and both data sets have at least one row. Otherwise iValue
                    // stays -1 and the file from the normal load is kept.
                    if (iCalledFromTransmittal == 1)
                    {
                        int iValue = -1;
                        DataSet jDs = new DataSet();

                        if (iTransId > 0 && sTitleText != string.Empty)
                        {
                            iValue = GetTransmittalVersion(iTransId, iDocID, ref jDs, ref sErr);
                        }
                        if (iValue > 0)
                        {
                            if (jDs != null && jDs.Tables.Count > 0 && jDs.Tables[0].Rows.Count > 0)
                            {
                                if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                                {
                                    oDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"] = jDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"];
                                    oDocDetails.Tables[0].Rows[0]["FILE_ID"] = jDs.Tables[0].Rows[0]["FILE_ID"];
                                }
                            }
                        }
                    }
                }
                // Both load paths report success as 1. Any other result becomes an exception with
                // the M_9105 message, which the outer catch shows to the user.
                if (irtn != 1)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9105"));
                }

                DataSet oDs_VP = new DataSet();
                // Order number and descriptions are written into header row 0 so the ORDER_ID
                // property can show ORDER_NO as its value. If ORDER_MASTER returns no row,
                // indexing row 0 throws and loading stops in the outer catch.
                sStrSql[0] = "*,SELECT ORDER_NO,ORDER_DESCRIPTION,ORDER_SHORT_DESCRIPTION FROM ORDER_MASTER WHERE ORDER_ID=" + iProject_id.ToString();

                if (oTools.GetData(oTools.Native, sStrSql, ref oDs_VP, ref sErr) != 1)
                    throw new System.ApplicationException(sErr);

                oDocDetails.Tables[0].Rows[0]["ORDER_ID"] = iProject_id;
                oDocDetails.Tables[0].Rows[0]["ORDER_NO"] = oDs_VP.Tables[0].Rows[0]["ORDER_NO"].ToString();
                oDocDetails.Tables[0].Rows[0]["ORDER_DESCRIPTION"] = oDs_VP.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                oDocDetails.Tables[0].Rows[0]["ORDER_SHORT_DESCRIPTION"] = oDs_VP.Tables[0].Rows[0]["ORDER_SHORT_DESCRIPTION"].ToString();

                // Replaced by a copy of the filled property table further down; this empty set
                // only covers the time until then.
                oDsDocAllProperties = new DataSet();

                // Table 1 holds the property definitions. It is copied because a DataTable can
                // belong to only one DataSet, and adding the original to oDsProperties would
                // throw. Edits to the grid rows therefore do not change oDocDetails.
                dtDefinitions = oDocDetails.Tables[1].Copy();

                oDsProperties = new DataSet();
                oDsProperties.Tables.Add(dtDefinitions);

                // Enrichment of the header row. Any exception in this block is logged and
                // swallowed, so loading continues with whatever had been set before the failure;
                // for example, iRevRequiredSelected can keep its earlier value.
                try
                {
                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                    {
                        if (oDocDetails.Tables.Count > 2 && oDocDetails.Tables[2].Rows.Count > 0)
                        {
                            for (int k = 0; k < oDocDetails.Tables[2].Rows.Count; k++)
                            {
                                // Builds one comma-separated string from the non-empty
                                // CORRESPONDENCE_REF_NO values of table 2. For example, rows "A1",
                                // "" and "B2" give "A1,B2". The loop repeats the same join over
                                // the whole table, so the result is the same after any number of
                                // passes.
                                sref = string.Join(",", oDocDetails.Tables[2].AsEnumerable()
                                    .Select(r => r.Field<string>("CORRESPONDENCE_REF_NO")).Where(r => r.Length > 0));
                            }
                        }

                        // The column is added when missing so that both this assignment and the
                        // CORRESPONDENCE_REF_NO mapping in the property loop find it. If table 2
                        // is empty, the value written is an empty string.
                        if (!oDocDetails.Tables[0].Columns.Contains("CORRESPONDENCE_REF_NO"))
                        {
                            oDocDetails.Tables[0].Columns.Add("CORRESPONDENCE_REF_NO", typeof(System.String));
                        }
                        oDocDetails.Tables[0].Rows[0]["CORRESPONDENCE_REF_NO"] = sref;

                        // The caption becomes DOC_NO followed by the description in brackets, for
                        // example "D-100[Pump]", or DOC_NO alone when there is no description. Tag
                        // is set again after Shared.UIOperations.Rename so that it holds the final
                        // caption.
                        this.Tag = this.Text;
                        if (oDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString() != string.Empty)
                            this.Text = oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString() + "[" + oDocDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString() + "]";
                        else
                            this.Text = oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString();

                        Shared.UIOperations.Rename(this.Text, this);
                        this.Tag = this.Text;
                        // With iCustomPropRevNo set to 1, the revision comes from the loaded
                        // header row instead of the DOC_INFO read above.
                        if (iCustomPropRevNo == 1)
                        {
                            if (oDocDetails.Tables[0].Columns.Contains("INT_REV_NO"))
                                int.TryParse(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iDocRevNo);
                        }

                        // Stores the genealogy key in the iGenoKey field. Both the approval-code
                        // lookup and the custom property call further down read this field.
                        if (oDocDetails.Tables[0].Columns.Contains("GENO_KEY"))
                            int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);

                        // A USER_REV_NO_STATUS of 2 sets bIsURN_OverRdn; any other number clears
                        // it. A non-numeric value makes Convert.ToInt32 throw into the logging
                        // catch, leaving the flag unchanged.
                        if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"] != DBNull.Value || oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString().Trim().Length > 0)
                        {
                            if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["USER_REV_NO_STATUS"].ToString()) == 2)
                            {
                                bIsURN_OverRdn = true;
                            }
                            else
                            {
                                bIsURN_OverRdn = false;
                            }
                        }

                        // Runs only when the document has an approval status code and table 3 has
                        // rows. CLIENT_CODE and, unless iProject_id is -2, DESCRIPTION are copied
                        // from table 3 into header row 0. Then iRevRequiredSelected is derived
                        // from the approval code list.
                        if (oDocDetails.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() != string.Empty && oDocDetails.Tables.Count > 2 && oDocDetails.Tables[3].Rows.Count > 0)
                        {
                            if (oDocDetails.Tables[3].Rows[0]["CLIENT_CODE"].ToString() != string.Empty)
                            {
                                if (!oDocDetails.Tables[0].Columns.Contains("CLIENT_CODE"))
                                {
                                    oDocDetails.Tables[0].Columns.Add("CLIENT_CODE", typeof(System.String));
                                }
                                // AcceptChanges here commits every pending change in oDocDetails,
                                // including the order fields and the correspondence reference
                                // written earlier, so none of them remain marked as modified.
                                oDocDetails.AcceptChanges();
                                if (oDocDetails.Tables[0].Columns.Contains("CLIENT_CODE"))
                                {
                                    oDocDetails.Tables[0].Rows[0]["CLIENT_CODE"] = oDocDetails.Tables[3].Rows[0]["CLIENT_CODE"];
                                }

                                oDocDetails.AcceptChanges();
                            }
                            if (iProject_id != -2)
                            {
                                if (oDocDetails.Tables[3].Rows[0]["DESCRIPTION"].ToString() != string.Empty)
                                {
                                    if (!oDocDetails.Tables[0].Columns.Contains("DESCRIPTION"))
                                    {
                                        oDocDetails.Tables[0].Columns.Add("DESCRIPTION", typeof(System.String));
                                    }
                                    oDocDetails.AcceptChanges();

                                    if (oDocDetails.Tables[0].Columns.Contains("DESCRIPTION"))
                                    {
                                        oDocDetails.Tables[0].Rows[0]["DESCRIPTION"] = oDocDetails.Tables[3].Rows[0]["DESCRIPTION"];
                                    }
                                    oDocDetails.AcceptChanges();
                                }
                            }
                            DataSet oDs_Appro = new DataSet();
                            Utilities.OrderTools oOrderTools = new Utilities.OrderTools(ref oTools);
                            // Chooses where the approval codes come from. Any project id other
                            // than -2 reads them by project. With -2, the genealogy lookup is
                            // used: by iDocID when iGenoKey is 0, otherwise by iGenoKey with the
                            // extra argument 1.
                            if (iGenoKey == 0)
                            {
                                if (iProject_id != -2)
                                    irtn = oOrderTools.Get_ApprovalCodes(iProject_id, ref oDs_Appro, ref sErr);
                                else
                                    irtn = oOrderTools.Get_ApprovalCodesFromGenealogy(iDocID, ref oDs_Appro, ref sErr);
                            }
                            else
                            {
                                if (iProject_id != -2)
                                    irtn = oOrderTools.Get_ApprovalCodes(iProject_id, ref oDs_Appro, ref sErr);
                                else
                                    irtn = oOrderTools.Get_ApprovalCodesFromGenealogy(iGenoKey, ref oDs_Appro, 1, ref sErr);
                            }
                            // iRevRequiredSelected becomes 0 only when a code row matches the
                            // document's APP_STAT_CODE and its REVISION_REQUIRED is not "1". For
                            // example, status "A" matching a row with REVISION_REQUIRED "0" gives
                            // 0. No matching row, no codes at all, or no status code each give 1.
                            if (oDs_Appro != null && oDs_Appro.Tables.Count > 0 && oDs_Appro.Tables[0].Rows.Count > 0)
                            {
                                Drr_Match = oDs_Appro.Tables[0].Select("APP_STAT_CODE = '" + oDocDetails.Tables[0].Rows[0]["APP_STAT_CODE"]?.ToString() + "'");

                                if (Drr_Match != null && Drr_Match.Length > 0)
                                {
                                    if (Drr_Match[0]["REVISION_REQUIRED"].ToString().Equals("1"))
                                    {
                                        iRevRequiredSelected = 1;
                                    }
                                    else
                                    {
                                        iRevRequiredSelected = 0;
                                    }

                                }
                                else
                                {
                                    iRevRequiredSelected = 1;
                                }
                            }
                            else
                            {
                                iRevRequiredSelected = 1;
                            }
                        }
                        else
                        {
                            iRevRequiredSelected = 1;
                        }
                    }
                }
                catch (Exception excep)
                {
                    // Writing the log is itself guarded, so a logging failure cannot escape and
                    // stop the rest of the load.
                    try
                    {
                        oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, "Document");
                    }
                    catch { }
                }

                // Header row 0 is required by everything below, so its absence stops loading here
                // with a plain error message.
                if (oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0)
                {
                    throw new Exception("Error while get the document details. ");
                }
                // When no user revision is set, it falls back to the system revision. A blank
                // USER_REV_NO_VALUE with REV_NO_VALUE "B" becomes "B". AcceptChanges keeps this
                // fill-in from counting as an edit.
                if (oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"] == DBNull.Value || oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() == string.Empty)
                {
                    oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"] = oDocDetails.Tables[0].Rows[0]["REV_NO_VALUE"];
                    oDocDetails.AcceptChanges();
                }

                // These values are parsed with int.TryParse, so blank or non-numeric values become
                // 0. iCurrentRevId starts equal to iOldRevId, and the two can later be compared to
                // see whether the revision series changed.
                int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iSelectedGenoKey);

                int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iOldRevId);
                if (oDocDetails.Tables[0].Columns.Contains("USER_REV_SERIES_ID"))
                {
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iOldUserRevID);
                }
                iCurrentRevId = iOldRevId;
                int.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);

                // A document with no property definition rows cannot be shown, so loading stops
                // with the M_9106 message.
                if (oDsProperties != null && oDsProperties.Tables[0] != null)
                {
                    if (oDsProperties.Tables[0].Rows.Count == 0) throw new Exception(WMsg.MsgManager.GetMessage("M_9106"));
                }
                else
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9106"));
                }
                // VALUE receives the text shown for each property and KEY_FIELD the underlying id
                // or raw value. For example, for ORDER_ID, VALUE is ORDER_NO and KEY_FIELD is the
                // order id.
                oDsProperties.Tables[0].Columns.Add("VALUE");
                oDsProperties.Tables[0].Columns.Add("KEY_FIELD");
                // For every DOC_TYPE except 2, the definition rows with GROUP_SEQUENCE 6 are
                // removed. When at least one was removed, the group names of every row with a
                // higher sequence, in all language columns, are rewritten through
                // ReplaceWithPrevletter. If no sequence-6 rows exist, the later group names are
                // left as they are.
                if (iDocType != 2)
                {
                    drSelected = oDsProperties.Tables[0].Select("GROUP_SEQUENCE=6");
                    if (drSelected.Length != 0)
                    {
                        for (int ii = 0; ii < drSelected.Length; ii++)
                        {
                            // Rows.Remove detaches each row from the table immediately. The array
                            // from Select still holds the remaining rows, so removing them by
                            // index is not affected.
                            oDsProperties.Tables[0].Rows.Remove(drSelected[ii]);
                            oDsProperties.Tables[0].AcceptChanges();
                        }
                        drSelected = oDsProperties.Tables[0].Select("GROUP_SEQUENCE>6");
                        string sGroupName = "";
                        string sGroupNamees = "";
                        string sGroupNamejp = "";
                        string sGroupNameru = "";
                        string sGroupNamept = "";
                        string sGroupNamede = "";
                        string sGroupNamefr = "";
                        string sGroupNamehi = "";
                        string sGroupNamezhcn = "";
                        // The out buffers are reset for every row so that one row's names cannot
                        // carry over to the next. Each buffer is then written back to its own
                        // language column, and AcceptChanges on the row commits it.
                        for (int ii = 0; ii < drSelected.Length; ii++)
                        {
                            sGroupName = "";
                            sGroupNamees = "";
                            sGroupNamejp = "";
                            sGroupNameru = "";
                            sGroupNamept = "";
                            sGroupNamede = "";
                            sGroupNamefr = "";
                            sGroupNamehi = "";
                            sGroupNamezhcn = "";
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME"].ToString(), ref sGroupName);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_ES"].ToString(), ref sGroupNamees);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_JA"].ToString(), ref sGroupNamejp);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_RU"].ToString(), ref sGroupNameru);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_PT"].ToString(), ref sGroupNamept);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_DE"].ToString(), ref sGroupNamede);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_FR"].ToString(), ref sGroupNamefr);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_HI"].ToString(), ref sGroupNamehi);
                            ReplaceWithPrevletter(drSelected[ii]["GROUP_NAME_ZH_CN"].ToString(), ref sGroupNamezhcn);
                            drSelected[ii]["GROUP_NAME"] = sGroupName;
                            drSelected[ii]["GROUP_NAME_ES"] = sGroupNamees;
                            drSelected[ii]["GROUP_NAME_JA"] = sGroupNamejp;
                            drSelected[ii]["GROUP_NAME_RU"] = sGroupNameru;
                            drSelected[ii]["GROUP_NAME_PT"] = sGroupNamept;
                            drSelected[ii]["GROUP_NAME_DE"] = sGroupNamede;
                            drSelected[ii]["GROUP_NAME_FR"] = sGroupNamefr;
                            drSelected[ii]["GROUP_NAME_HI"] = sGroupNamehi;
                            drSelected[ii]["GROUP_NAME_ZH_CN"] = sGroupNamezhcn;

                            drSelected[ii].AcceptChanges();
                        }
                    }
                }
                // Main mapping loop. For each column of header row 0, it finds the definition row
                // whose FIELD_NAME equals the column name and fills that row's VALUE and
                // KEY_FIELD. The columns skipped here never fill a property of their own; most of
                // them instead supply the key or value of another property below.
                for (int ii = 0; ii < oDocDetails.Tables[0].Columns.Count; ii++)
                {
                    if (oDocDetails.Tables[0].Columns[ii].ColumnName == "ORDER_NO")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "GENO_KEY")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "INT_REV_NO")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "SHT_SIZE")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "APR_REQ_CODE")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "LCS_REV_NO")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "TEMPLATE_ID")
                        continue;
                    else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "IS_PUBLISHED")
                    {
                        // IS_PUBLISHED is shown only when oTools.DocumentPublishing is 1. In that
                        // case the generic lookup below finds the same definition row again and
                        // writes the same raw value. Otherwise the definition row is removed and
                        // the column is skipped.
                        if (oTools.DocumentPublishing == 1)
                        {
                            drr_Index = oDsProperties.Tables[0].Select("FIELD_NAME='IS_PUBLISHED'");
                            if (drr_Index.Length != 0)
                            {
                                drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["IS_PUBLISHED"];
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["IS_PUBLISHED"];
                            }
                        }
                        else
                        {
                            drIndexes = oDsProperties.Tables[0].Select("FIELD_NAME='IS_PUBLISHED'");
                            if (drIndexes.Length != 0)
                            {
                                oDsProperties.Tables[0].Rows.Remove(drIndexes[0]);
                                oDsProperties.AcceptChanges();
                                continue;
                            }
                        }
                    }
                    // The column name passes through oTools.CompileSQL before being placed in the
                    // quoted filter. Only the first matching definition is filled, and columns
                    // without a definition are ignored.
                    drr_Index = oDsProperties.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(oDocDetails.Tables[0].Columns[ii].ColumnName) + "'");
                    if (drr_Index.Length != 0)
                    {
                        if (oDocDetails.Tables[0].Columns[ii].ColumnName == "ORDER_ID")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["ORDER_NO"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["ORDER_ID"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "GENEALOGY_STRING")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["GENEALOGY_STRING"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["GENO_KEY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "APR_REQ_DESC")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["APR_REQ_DESC"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["APR_REQ_CODE"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "TEMPLATE_NAME")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["TEMPLATE_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["TEMPLATE_ID"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "DOC_STATUS")
                        {
                            // Only DOC_STATUS values 0, 1, 3 and 4 map to localized captions. Any
                            // other value, including unparsable text, leaves both VALUE and
                            // KEY_FIELD empty for this property.
                            if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 0)
                            {
                                drr_Index[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_554");
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["DOC_STATUS"];
                            }
                            else if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 1)
                            {
                                drr_Index[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_8601");
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["DOC_STATUS"];
                            }
                            else if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 3)
                            {
                                drr_Index[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_555");
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["DOC_STATUS"];
                            }
                            else if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 4)
                            {
                                drr_Index[0]["VALUE"] = WMsg.MsgManager.GetCaptions("M_556");
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["DOC_STATUS"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "REV_NO_VALUE")
                        {
                            // The revision value is filled only for drawing and document types and
                            // for DOC_TYPE 30. For every other type the property stays blank.
                            // KEY_FIELD carries REV_NO_INDEX, not the text.
                            if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == (int)WNumbering.DocType.Drawing || oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == (int)WNumbering.DocType.Document || oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 30)
                            {
                                drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["REV_NO_VALUE"];
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["REV_NO_INDEX"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "USER_REV_NO_VALUE")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["LCS_REV_NO"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "ORIGINAL_F_NAME")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["FILE_ID"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "SHT_DESC")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["SHT_DESC"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["SHT_SIZE"];

                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "EXT_AGENCY_TRN_RCPT_DATE")
                        {
                            // Date columns follow one pattern: when the date is non-empty, VALUE
                            // gets the date formatted with the local date-time or date-only format
                            // chosen for that field, and KEY_FIELD keeps the raw value. An empty
                            // date leaves both unset. Non-date text makes Convert.ToDateTime throw
                            // and ends the load.
                            if (oDocDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "EXPECTED_RCPT_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"];
                            }
                            else
                            {
                                // When the document has no expected receipt date, the form's
                                // SReceiptDate is used instead. It is formatted for VALUE and
                                // stored unchanged as text in KEY_FIELD.
                                if (SReceiptDate.Trim().Length > 0)
                                {
                                    drr_Index[0]["VALUE"] = Convert.ToDateTime(SReceiptDate).ToString(oTools.sLocalDateFormat);
                                    drr_Index[0]["KEY_FIELD"] = SReceiptDate;
                                }
                            }

                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "CREATED_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["CREATED_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["CREATED_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "CREATED_BY")
                        {
                            // User columns follow one pattern: VALUE takes the matching user-name
                            // column and KEY_FIELD the stored user id. Both of these columns must
                            // exist in the header row, or the indexer throws.
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["CREATED_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["CREATED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "REVOKED_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["REVOKED_BY_USERNAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["REVOKED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "APPROVED_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["APPROVED_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["APPROVED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "RELEASED_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["RELEASED_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["RELEASED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "OBSOLETE_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["OBSOLETE_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["OBSOLETE_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "LAST_EDITED_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["LAST_EDITED_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["LAST_EDITED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "COUT_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["COUT_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["COUT_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "RECIVE_BACK_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["RECIVE_BACK_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["RECIVE_BACK_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["RECIVE_BACK_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "COUT_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["COUT_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["COUT_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["COUT_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "LAST_EDITED_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["LAST_EDITED_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["LAST_EDITED_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "RELEASED_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["RELEASED_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["RELEASED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["RELEASED_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "APPROVED_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["APPROVED_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["APPROVED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["APPROVED_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "REPLAY_RECEIPT_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["REPLAY_RECEIPT_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "LETTER_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["LETTER_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["LETTER_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["LETTER_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "REPLY_RECEIVED_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["REPLY_RECEIVED_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["REPLY_RECEIVED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "TO_BE_REPLIED_BY")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["TO_BE_REPLIED_BY_USER_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["TO_BE_REPLIED_BY"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "END_OF_LIFE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["END_OF_LIFE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["END_OF_LIFE"].ToString()).ToString(oTools.sLocalDateFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["END_OF_LIFE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "EXPECTED_REPLY_RECEIPT_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["EXPECTED_REPLY_RECEIPT_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "EXPECTED_REPLY_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "CORR_ISSUE_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["CORR_ISSUE_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "CORR_RECEIPT_DATE")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["CORR_RECEIPT_DATE"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "OBSOLETE_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["OBSOLETE_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["OBSOLETE_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["OBSOLETE_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "REVOKED_ON")
                        {
                            if (oDocDetails.Tables[0].Rows[0]["REVOKED_ON"].ToString() != string.Empty)
                            {
                                drr_Index[0]["VALUE"] = Convert.ToDateTime(oDocDetails.Tables[0].Rows[0]["REVOKED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                                drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["REVOKED_ON"];
                            }
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "CORRESPONDENCE_REF_NO")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["CORRESPONDENCE_REF_NO"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["CORRESPONDENCE_REF_NO"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "STATUS_DESC")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["STATUS_DESC"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["LCS_CODE"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "DOC_ORIGIN_TYPE")
                        {
                            // For the origin type, VALUE shows the code column and KEY_FIELD keeps
                            // the stored type value.
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["DOC_ORIGIN_TYPE_CODE"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["DOC_ORIGIN_TYPE"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "DOC_ORIGIN")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["DOC_ORIGIN_NAME"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["DOC_ORIGIN"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "AREA_CODE")
                        {
                            // Besides filling the property, this records the area code id for the
                            // rest of the form. A null or empty AREACODE_ID keeps the -1 set at
                            // the start, and non-numeric text throws.
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["AREA_CODE"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["AREACODE_ID"];
                            if (oDocDetails.Tables[0].Rows[0]["AREACODE_ID"] != DBNull.Value && oDocDetails.Tables[0].Rows[0]["AREACODE_ID"].ToString().Length > 0)
                            {
                                iDocAreaCodeId = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["AREACODE_ID"].ToString());
                            }

                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "AREA_DESCRIPTION")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["AREA_DESCRIPTION"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["AREACODE_ID"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "SYSTEM_CODE")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["SYSTEM_CODE"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["SYSTEM_ID"];
                        }
                        else if (oDocDetails.Tables[0].Columns[ii].ColumnName == "ORDER_SYSTEM_DESCRIPTION")
                        {
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0]["ORDER_SYSTEM_DESCRIPTION"];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0]["SYSTEM_ID"];
                        }
                        else
                        {
                            // Columns without special handling show their raw value, and the same
                            // value is used as the key.
                            drr_Index[0]["VALUE"] = oDocDetails.Tables[0].Rows[0][oDocDetails.Tables[0].Columns[ii].ColumnName];
                            drr_Index[0]["KEY_FIELD"] = oDocDetails.Tables[0].Rows[0][oDocDetails.Tables[0].Columns[ii].ColumnName];
                        }
                    }
                    // Committing after each column keeps the property table free of pending
                    // changes before it is copied.
                    oDsProperties.Tables[0].AcceptChanges();
                }

                // Both snapshots hold the mapped properties before GetCustomizeDocDetails changes
                // oDsProperties. oDsDocAllProperties replaces the empty set created earlier.
                oDsDocAllProperties = oDsProperties.Copy();
                oDsTempDetail = oDsProperties.Copy();
                // The default view is looked up only when views are loaded. A failed
                // GetUserPrimaryGroup stops loading only if it returned error text; an empty error
                // lets loading continue.
                if (bLoadViews)
                {
                    // This local shadows the iGenoKey field only inside this block. It stays -1
                    // when the header has no parsable GENO_KEY, while the custom property call
                    // further down reads the field.
                    int iGenoKey = -1;
                    iDefaultViewId = -1;
                    if (GetUserPrimaryGroup(ref sErr) != 1)
                        if (sErr != "" & sErr.Length > 0)
                            throw new System.Exception(sErr);
                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                    int iOrderId = -1;
                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0 && oDocDetails.Tables[0].Columns.Contains("ORDER_ID"))
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                    iDefaultViewId = GetDefaultView(iGenoKey, iOrderId);
                }
                else
                {
                    iDefaultViewId = -1;
                }
                // Applied to the working set after the snapshots, so the snapshots keep the
                // uncustomized values.
                GetCustomizeDocDetails(ref oDsProperties, 0, ref sErr);
                if (bLoadViews)
                {
                    // View choices are added only when views are loaded. The personalized option
                    // is added only for a positive view id.
                    AddGenealogyViews();
                    if (iPersonalizedViewID > 0)
                    {
                        AddPersonalizedRadioBtn(iPersonalizedViewID);
                    }
                }

                // Detached so that rebinding and expanding groups do not fire the focus handler on
                // a half-built grid. The finally block reattaches it whether loading succeeds,
                // returns early or fails.
                grdviewDoc.FocusedRowChanged -= new FocusedRowChangedEventHandler(grdviewDoc_FocusedRowChanged);

                //IR 57875 To Display the Field Name and Field Description based on the Language.
                switch (sClientType)
                {
                    // Binds the group and description columns to the language matching
                    // sClientType. "ZH" uses the ZH_CN columns. Any other value keeps the columns'
                    // existing field names.
                    case "ES":
                        gridColumn8.FieldName = "GROUP_NAME_ES";
                        gridColumn9.FieldName = "FIELD_DESC_ES";
                        break;
                    case "JA":
                        gridColumn8.FieldName = "GROUP_NAME_JA";
                        gridColumn9.FieldName = "FIELD_DESC_JA";
                        break;
                    case "RU":
                        gridColumn8.FieldName = "GROUP_NAME_RU";
                        gridColumn9.FieldName = "FIELD_DESC_RU";
                        break;
                    case "PT":
                        gridColumn8.FieldName = "GROUP_NAME_PT";
                        gridColumn9.FieldName = "FIELD_DESC_PT";
                        break;
                    case "DE":
                        gridColumn8.FieldName = "GROUP_NAME_DE";
                        gridColumn9.FieldName = "FIELD_DESC_DE";
                        break;
                    case "FR":
                        gridColumn8.FieldName = "GROUP_NAME_FR";
                        gridColumn9.FieldName = "FIELD_DESC_FR";
                        break;
                    case "HI":
                        gridColumn8.FieldName = "GROUP_NAME_HI";
                        gridColumn9.FieldName = "FIELD_DESC_HI";
                        break;
                    case "ZH":
                        gridColumn8.FieldName = "GROUP_NAME_ZH_CN";
                        gridColumn9.FieldName = "FIELD_DESC_ZH_CN";
                        break;
                    default:
                        break;
                }
                DataSet oDs_Temp_DD_C = new DataSet();
                // The custom property helper is created once and reused on later loads.
                // OpenShowDialogue is cleared before each call.
                if (oCM == null)
                {
                    oCM = new CustomProperties.Custom(ref oTools);
                }
                oCM.OpenShowDialogue = false;

                // Marks properties whose custom definitions are mandatory by appending " *" to
                // FIELD_DESC. The trimmed EndsWith check keeps repeated loads from stacking marks,
                // so "Weight" becomes "Weight *" while "Weight *" is left as it is. Only
                // FIELD_DESC is marked, not the language-specific description columns.
                if (oCM.ShowCustomCharValues(iGenoKey, iDocID, 0, iDocRevNo, ref oDs_Temp_DD_C, 1, 1, false, ref sErr, false, false) == 1)
                {
                    if (oDs_Temp_DD_C != null && oDs_Temp_DD_C.Tables.Count > 0 && oDs_Temp_DD_C.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] dr_Mandetory = oDs_Temp_DD_C.Tables[0].Select("IS_MANDATORY=1");
                        DataRow[] dr_Temp;
                        string sTemp = string.Empty;

                        if (dr_Mandetory.Length != 0)
                        {
                            for (int iRows = 0; iRows < dr_Mandetory.Length; iRows++)
                            {
                                dr_Temp = oDsProperties.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(dr_Mandetory[iRows]["FIELD_NAME"].ToString()) + "'");
                                if (dr_Temp.Length != 0)
                                {
                                    //mandetory support in custom properties
                                    sTemp = dr_Temp[0]["FIELD_DESC"].ToString().Trim();
                                    if (!sTemp.EndsWith("*"))
                                        dr_Temp[0]["FIELD_DESC"] = dr_Temp[0]["FIELD_DESC"]?.ToString() + " *";
                                }
                            }
                            oDsProperties.Tables[0].AcceptChanges();
                        }
                    }
                }
                // The grid is bound to the table's DefaultView, so removals and edits made earlier
                // are already reflected when it first draws.
                grdDocProperties.DataSource = oDsProperties.Tables[0].DefaultView;
                // With iGroupToExpand 0, every group is expanded. Otherwise the value is negated
                // to form a group row handle, which DevExpress grids give as negative numbers; for
                // example, 2 expands and focuses handle -2, while SelectRow is given the positive
                // 2.
                if (iGroupToExpand == 0)
                {
                    grdviewDoc.ExpandAllGroups();
                }
                else
                {
                    grdviewDoc.SetRowExpanded(-iGroupToExpand, true);
                    grdviewDoc.FocusedRowHandle = -iGroupToExpand;
                    grdviewDoc.SelectRow(iGroupToExpand);
                }
                // These run after binding so that they work on the rows the grid now shows.
                ReplaceInternalValues();
                ManageCorrespondence();

                // For a routed document opened from a workspace, the workspace details must exist
                // and have a table and a row. Each missing level shows the same M_1374 message
                // with its own code and returns early, so ShowOtherOptions is skipped while the
                // finally block still reattaches the handler.
                if (iCalledFromWS == 1 && iIsCalledByRoutedDocument == 1)
                {
                    if (oDsWorkSpaceDetails == null)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1374"), 708014, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oDsWorkSpaceDetails.Tables.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1374"), 708015, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (oDsWorkSpaceDetails.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1374"), 708016, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;

                    }
                    // Run, routing and sub-routing ids are taken only when present. Non-numeric
                    // text makes Convert.ToInt32 throw into the outer catch.
                    if (oDsWorkSpaceDetails.Tables[0].Rows[0]["RUN_ID"].ToString() != string.Empty)
                    {
                        iRunID = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["RUN_ID"].ToString());
                    }
                    if (oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_ID"].ToString() != string.Empty)
                    {
                        iRoutingID = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_ID"].ToString());
                    }
                    if (oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString() != string.Empty)
                    {
                        iRoutingSubID = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString());
                    }

                    // IS_EXTERNAL is read only when the column exists and is non-empty, so
                    // otherwise iIsInCustomerWorkspace keeps its earlier value.
                    if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("IS_EXTERNAL"))
                    {
                        if (oDsWorkSpaceDetails.Tables[0].Rows[0]["IS_EXTERNAL"].ToString() != string.Empty)
                        {
                            iIsInCustomerWorkspace = Convert.ToInt32(oDsWorkSpaceDetails.Tables[0].Rows[0]["IS_EXTERNAL"].ToString());
                        }
                    }
                    if (iCalledForTask == 1)
                        navBarItemUpdateApprovalStatusCode.Enabled = false;// Document cannot be update if the doc is associted with a task.
                }
                else if (iCalledFromWS == 1 && iIsCalledByRoutedDocument == 0)
                {
                    // A workspace document that is not routed, or a document not opened from a
                    // workspace, has no run or routing ids, so all three are set to -1. Any other
                    // iCalledFromWS value leaves them unchanged.
                    iRunID = -1;
                    iRoutingID = -1;
                    iRoutingSubID = -1;
                }
                else if (iCalledFromWS == 0)
                {
                    iRunID = -1;
                    iRoutingID = -1;
                    iRoutingSubID = -1;
                }
                // Reached only when the whole load succeeded and no workspace check returned
                // early.
                ShowOtherOptions();
            }
            catch (Exception Exp)
            {
                // The exception text is shown with an information icon, and an exception with an
                // empty message is not shown at all. Form state stays as far as loading had got.
                if (Exp.Message.ToString().Length > 0)
                {
                    MessageBox.Show(Exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                // Reattaches the handler detached before grid binding. This also runs when loading
                // failed or returned early.
                grdviewDoc.FocusedRowChanged += new FocusedRowChangedEventHandler(grdviewDoc_FocusedRowChanged);
            }
            #endregion
        }
    }
}
