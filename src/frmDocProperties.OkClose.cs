/*
 * Copies what the user entered on the document properties form into the rows of the first table of
 * oDsInput, then accepts the changes and hides the form. First it reads the origin type, origin,
 * area and system choices into locals. It then branches on eMode. In SingleEdit it writes each row
 * field by field, checks the row's template against the chosen order and genealogy with database
 * lookups and may prompt the user, and fills in missing expected correspondence dates through
 * DocumentTools. In BulkEdit it checks the revision series and the user revision number, applies
 * the filled-in values to each row not marked CAN_UPDATE False, and copies status fields from the
 * matching oDsInputTemp row. An exception is logged and reported, and the form stays open.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Shared;
using WBizLogics;
using Nucleus_GateWay; using cDocument = Nucleus_GateWay.cDocument;
using Utilities;

namespace Document
{
    public partial class frmDocProperties : System.Windows.Forms.Form
    {
        #region ---------------------btnOKClose----------------
        /// <summary>
        /// Edits go straight into the rows of oDsInput. The form is hidden only when the try block
        /// runs to its end. An early return (the user cancels the bulk validation, or the user
        /// revision number is rejected) or an exception leaves the dialog open. The rows edited up
        /// to that point keep their new values but are not accepted.
        /// </summary>
        private void btnOKClose_Click(object sender, System.EventArgs e)
        {
            // sValue holds the correspondence direction as the text INCOMING or OUTGOING. It stays
            // empty when no direction is known, and the code that writes correspondence columns
            // tests for that empty value.
            string sValue = string.Empty;
            int iReply = 0;
            string sExpRevDate = string.Empty;
            string sReplyDate = string.Empty;
            int iIntRevNo = 0;

            string sAreaCode = string.Empty;
            string sAreaDesc = string.Empty;
            string sAreaCodeTag = string.Empty;
            string sSystemCode = string.Empty;
            string sSystemDesc = string.Empty;
            string sSystemCodeTag = string.Empty;

            // dsCorr is a one-row scratch copy of the schema of oDsInput. It is used only to let
            // DocumentTools compute expected dates for a single row at a time.
            DataSet dsCorr = null;
            DocumentTools DC = null;

            DataRow[] Dro = null;
            string doc_origin_code = string.Empty;
            string sDocOriginCode = string.Empty;
            string doc_origin_name = string.Empty;
            string sDocOrgName = string.Empty;

            // iT stays -1 unless a non-negative origin type is selected. Every later write of the
            // origin type columns is guarded by iT > -1, so -1 means the rows keep their current
            // origin type.
            int iT = -1;
            int iUserRevID = -1;
            int ii = 0;
            // bOverRDN is declared false and is read only in the bulk revision-number conditions
            // below.
            bool bOverRDN = false;
            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> revisionSeriesDetails = null;
            cDocument oDocument = null;
            int iRetCode=-1;
            string sMsg = string.Empty;

            try
            {
                #region origin type
                // SelectedValue is converted with Convert.ToInt32, so a selection of -1 or no
                // selection skips the origin-type lookup entirely.
                if (cmbOriginType.SelectedValue != null && Convert.ToInt32(cmbOriginType.SelectedValue) > -1)
                {
                    iT = Convert.ToInt32(cmbOriginType.SelectedValue);
                    // The filter becomes, for example, "ID=7". When no master row has that ID, iT
                    // is still set but the code and name stay empty. The rows then get the new
                    // type number with an empty code and description.
                    Dro = oDsOriginMaster.Tables[0].Select("ID=" + iT.ToString());
                    if (Dro.Length > 0)
                    {
                        doc_origin_code = Dro[0]["CODE"].ToString();
                        doc_origin_name = Dro[0]["DESCR"].ToString();
                    }
                }
                // The origin is taken only when the box has both a non-empty Tag (stored as
                // DOC_ORIGIN) and non-empty text (stored as DOC_ORIGIN_NAME). Otherwise
                // sDocOriginCode stays empty and no row origin is changed.
                if (txtOriginName.Tag != null && txtOriginName.Tag.ToString().Length > 0 && txtOriginName.Text.ToString().Length > 0)
                {
                    sDocOriginCode = txtOriginName.Tag.ToString();
                    sDocOrgName = txtOriginName.Text;
                }

                // The area Tag holds the value written to AREACODE_ID and the text holds
                // AREA_CODE. Both must be non-empty to be read.
                if (txtAreaCode.Tag != null && txtAreaCode.Text.ToString().Length > 0 && txtAreaCode.Tag.ToString().Length > 0)
                {
                    sAreaCode = txtAreaCode.Tag.ToString();
                    sAreaCodeTag = txtAreaCode.Text;
                }
                // The area description is read separately. Rows get area values only when the id,
                // the code and this description are all non-empty.
                if (txtAreaDesc.Text.ToString().Length > 0)
                {
                    sAreaDesc = txtAreaDesc.Text;
                }
                // Same pattern as the area: the Tag goes to SYSTEM_ID and the text to SYSTEM_CODE.
                // Both must be filled.
                if (txtSystemCode.Tag != null && txtSystemCode.Text.ToString().Length > 0 && txtSystemCode.Tag.ToString().Length > 0)
                {
                    sSystemCode = txtSystemCode.Tag.ToString();
                    sSystemCodeTag = txtSystemCode.Text;
                }
                if (txtSystemDesc.Text.ToString().Length > 0)
                {
                    sSystemDesc = txtSystemDesc.Text;
                }
                #endregion

                // The SingleEdit and BulkEdit blocks are two independent ifs. In any other mode,
                // neither runs, and the rows are just accepted and the form hidden.
                if ((WBizLogics.CEnum.MultipleDocumentOperationMode)eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleEdit )
                {
                    #region SINGLE
                    // Reads the correspondence controls once, before the row loop, so every row in
                    // this mode gets the same direction, reply flag and dates. If neither radio
                    // button is checked, sValue stays empty.
                    if (iCorrespondence == 1)
                    {
                        if (rbtIncoming.Checked)
                            sValue = "INCOMING";
                        else if (rbtOutgoing.Checked)
                            sValue = "OUTGOING";

                        if (chkReplyReq.Checked)
                            iReply = 1;
                        else
                            iReply = 0;

                        // An expected date is captured only when a reply is required and the
                        // picker is checked. Otherwise sExpRevDate stays empty, and the loop later
                        // asks DocumentTools for a date instead.
                        if (iReply == 1)
                            if (dtpRcvBackDate.Checked)
                            {
                                DateTime d1 = dtpRcvBackDate.Value;
                                d1 = System.Convert.ToDateTime(d1.ToString());
                                // The pattern gives day, abbreviated month name, four-digit year
                                // and 12-hour time with AM/PM. The en-US culture fixes the month
                                // names and the AM/PM markers whatever the user's regional
                                // settings are.
                                sExpRevDate = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                            }

                        // The actual reply receipt date does not depend on the reply-required
                        // checkbox. It is captured whenever its picker is checked.
                        if (dtpActReReceDate.Checked)
                        {
                            DateTime d1 = dtpActReReceDate.Value;
                            d1 = System.Convert.ToDateTime(d1.ToString());
                            sReplyDate = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }

                    if ((WBizLogics.CEnum.MultipleDocumentOperationMode)eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleEdit)
                    {
                        // When oDsInputTemp has team users, the WUF_TEAM_USERS table in oDsInput
                        // is replaced: the old table is removed, an empty one with the same name
                        // is added, and Merge copies in both the columns and the rows. Without the
                        // removal, Tables.Add would throw on the duplicate name.
                        if (oDsInputTemp.Tables.Contains("WUF_TEAM_USERS") && oDsInputTemp.Tables["WUF_TEAM_USERS"].Rows.Count > 0)
                        {
                            if (oDsInput.Tables.Contains("WUF_TEAM_USERS")) oDsInput.Tables.Remove("WUF_TEAM_USERS");

                            oDsInput.Tables.Add("WUF_TEAM_USERS");
                            oDsInput.Tables["WUF_TEAM_USERS"].Merge(oDsInputTemp.Tables["WUF_TEAM_USERS"]);

                        }

                    }
                    // Clone copies the tables and columns but no rows. Removing Tasks leaves
                    // dsCorr with the tables needed for the date calculation, and its first table
                    // is cleared and refilled for each row below.
                    dsCorr = oDsInput.Clone();
                    if (dsCorr.Tables.Contains("Tasks"))
                        dsCorr.Tables.Remove("Tasks");
                    DC = new DocumentTools(ref oTools);

                    // Each row of the first table is updated in place. Later steps read values
                    // that earlier steps in the same iteration have just written, such as
                    // TEMPLATE_ID and DOCUMENT_GENEALOGYID.
                    foreach (DataRow oRow1 in oDsInput.Tables[0].Rows)
                    {
                        // The reserved flags are reset to 0 for every row. They become 1 only
                        // through the workspace link check below, and a value of 1 stops the form
                        // from overwriting the matching document number.
                        int iDocNoReserved = 0;
                        int iClientDocReservedNo = 0;
                        int iVendorDocReservedNo = 0;
                        int iTemplateID = 0;
                        int iKeyID = 0;
                        // The missing columns are added on the first pass only, because of the
                        // Contains checks. This lets the area and system assignments below run on
                        // tables that arrived without them.
                        if (!oDsInput.Tables[0].Columns.Contains("AREACODE_ID")) oDsInput.Tables[0].Columns.Add("AREACODE_ID", typeof(int));
                        if (!oDsInput.Tables[0].Columns.Contains("AREA_CODE")) oDsInput.Tables[0].Columns.Add("AREA_CODE", typeof(string));
                        if (!oDsInput.Tables[0].Columns.Contains("AREA_DESCRIPTION")) oDsInput.Tables[0].Columns.Add("AREA_DESCRIPTION", typeof(string));

                        // Area values are written only as a complete set. If any of the id, code
                        // or description is empty, the row keeps its existing area.
                        if (sAreaCode.ToString() != string.Empty && sAreaCodeTag.ToString() != string.Empty && sAreaDesc.ToString() != string.Empty)
                        {
                            oRow1["AREACODE_ID"] = sAreaCode;
                            oRow1["AREA_CODE"] = sAreaCodeTag;
                            oRow1["AREA_DESCRIPTION"] = sAreaDesc;
                        }
                        if (!oDsInput.Tables[0].Columns.Contains("SYSTEM_ID")) oDsInput.Tables[0].Columns.Add("SYSTEM_ID", typeof(int));
                        if (!oDsInput.Tables[0].Columns.Contains("SYSTEM_CODE")) oDsInput.Tables[0].Columns.Add("SYSTEM_CODE", typeof(string));
                        if (!oDsInput.Tables[0].Columns.Contains("ORDER_SYSTEM_DESCRIPTION")) oDsInput.Tables[0].Columns.Add("ORDER_SYSTEM_DESCRIPTION", typeof(string));
                        if (sSystemCode.ToString() != string.Empty && sSystemCodeTag.ToString() != string.Empty && sSystemDesc.ToString() != string.Empty)
                        {
                            oRow1["SYSTEM_ID"] = sSystemCode;
                            oRow1["SYSTEM_CODE"] = sSystemCodeTag;
                            oRow1["ORDER_SYSTEM_DESCRIPTION"] = sSystemDesc;

                        }

                        // Reserved numbers are read only for rows that are project-related, opened
                        // from the workspace, linked (RELATION is "Link") and flagged
                        // IS_DOCUMENTTASK 1. int.Parse throws on a non-numeric IS_DOCUMENTTASK
                        // value, which sends control to the catch block. TryParse leaves the flag
                        // at 0 for an unreadable reserved value.
                        if (iProjRelated == 1)
                        {
                            if (iCalledFromWorkspace == 1)
                            {
                                if (oRow1["RELATION"].ToString() != string.Empty && oRow1["RELATION"].ToString() == "Link")
                                {
                                    if (oRow1["IS_DOCUMENTTASK"].ToString() != string.Empty && int.Parse(oRow1["IS_DOCUMENTTASK"].ToString()) == 1)
                                    {
                                        if (oRow1.Table.Columns.Contains("DOC_NO_RESERVED") && oRow1["DOC_NO_RESERVED"].ToString().Length > 0)
                                        {
                                            int.TryParse(oRow1["DOC_NO_RESERVED"].ToString(), out iDocNoReserved);

                                        }

                                        if (oRow1.Table.Columns.Contains("CLIENT_DOC_RESERVED") && oRow1["CLIENT_DOC_RESERVED"].ToString().Length > 0)
                                        {
                                            int.TryParse(oRow1["CLIENT_DOC_RESERVED"].ToString(), out iClientDocReservedNo);

                                        }

                                        if (oRow1.Table.Columns.Contains("VENDOR_DOC_RESERVED") && oRow1["VENDOR_DOC_RESERVED"].ToString().Length > 0)
                                        {
                                            int.TryParse(oRow1["VENDOR_DOC_RESERVED"].ToString(), out iVendorDocReservedNo);
                                        }
                                    }


                                }

                            }

                        }

                        // The order/template check runs for rows that are not project-related, or
                        // whenever bRefType is set.
                        if (iProjRelated != 1 || bRefType)
                        {
                            string[] sSelectCommand = new string[1];
                            DataSet dsT = new DataSet();
                            // When the row has no TEMPLATE_ID value, no query runs and dsT stays a
                            // DataSet with no tables. The condition below is then false whatever
                            // iRet holds, and the order is applied directly in the else branch.
                            if (oRow1.Table.Columns.Contains("TEMPLATE_ID") && oRow1["TEMPLATE_ID"].ToString().Length > 0)
                            {
                                int.TryParse(oRow1["TEMPLATE_ID"].ToString(), out iTemplateID);
                                // GetData receives a one-element command array. Its result count
                                // goes to iRet and any message to sErr.
                                sSelectCommand[0] = "*,SELECT* FROM ORDER_DOC_TEMPLATES WHERE TEMPLATE_ID = " + iTemplateID.ToString();
                                iRet = oTools.GetData(oTools.Native, sSelectCommand, ref dsT, ref sErr);
                            }
                            // The template exists in ORDER_DOC_TEMPLATES. The second query checks
                            // whether it is mapped to the order whose id is in txtOrder.Tag.
                            if (iRet > 0 && dsT != null && dsT.Tables.Count > 0 && dsT.Tables[0].Rows.Count > 0)
                            {
                                if (txtOrder.Text != null && txtOrder.Text != string.Empty && txtOrder.Tag != null)
                                {
                                    string[] sSelectCommand1 = new string[1];
                                    DataSet dsT1 = new DataSet();
                                    // A Tag that is not a number leaves iKeyID at 0, so the query
                                    // looks for ORDER_ID = 0 and normally finds no mapping.
                                    int.TryParse(txtOrder.Tag.ToString(), out iKeyID);
                                    sSelectCommand1[0] = "*,SELECT* FROM ORDER_DOC_TEMPLATES WHERE ORDER_ID = " + iKeyID.ToString() + " AND TEMPLATE_ID = " + iTemplateID.ToString();
                                    iRet = oTools.GetData(oTools.Native, sSelectCommand1, ref dsT1, ref sErr);
                                    // With a mapping for this order and template, the row simply
                                    // takes the order. The same text is stored as both
                                    // PROJECT_DESC and PROJECT_NO.
                                    if (iRet > 0 && dsT1 != null && dsT1.Tables.Count > 0 && dsT1.Tables[0].Rows.Count > 0)
                                    {
                                        oRow1["PROJECT_DESC"] = txtOrder.Text;
                                        oRow1["PROJECT_ID"] = txtOrder.Tag;
                                        oRow1["PROJECT_NO"] = txtOrder.Text;
                                    }
                                    else
                                    {
                                        //"FIND THE MAPPING MODE AND PROCEED ACCORDINGLY-START"
                                        if (iMessageboxResult == -1 || iMessageboxResult == 0 || iMessageboxResult == 1)  // INCASE OF LAST LEVEL TEMPLATE - THIS WINDOW WILL DISPLAY FOR EVERY TIME WHILE US SAVE 
                                        {
                                            // The prompt is shown only while iMessageboxResult is
                                            // -1, 0 or 1. Because iMessageboxResult is a form
                                            // field, an answer of 2 or 3 is kept and reused
                                            // without asking for later rows and later saves. For
                                            // example, after a 3, every unmapped row silently
                                            // takes the order and loses its template.
                                            sMsg = WMsg.MsgManager.GetMessage("M_17434"); //"This Combined Template Is Not There In This Order < Order_No > , Do You Want To Proceed With This Template ?",
                                            frmMessageBox frm = new frmMessageBox(ref oTools, 3, sMsg, ref iRetCode);
                                            frm.sFrom = "DOCPROPERTIES";
                                            frm.ShowDialog();
                                            iMessageboxResult = frm.iMessageBoxResult;
                                        }
                                        // Answers 0 and 3 take the entered order and drop the
                                        // template: TEMPLATE_ID becomes DBNull and TEMPLATE_NAME
                                        // empty.
                                        if (iMessageboxResult == 0 || iMessageboxResult == 3)
                                        {
                                            oRow1["PROJECT_DESC"] = txtOrder.Text;
                                            oRow1["PROJECT_ID"] = txtOrder.Tag;
                                            oRow1["PROJECT_NO"] = txtOrder.Text;
                                            oRow1["TEMPLATE_ID"] = System.DBNull.Value;
                                            oRow1["TEMPLATE_NAME"] = string.Empty;
                                        }
                                        else if (iMessageboxResult == 1 || iMessageboxResult == 2)
                                        {
                                            // Answers 1 and 2 keep the row's current project and
                                            // template values. Any other answer leaves the row
                                            // unchanged as well.
                                            oRow1["PROJECT_DESC"] = oRow1["PROJECT_DESC"];
                                            oRow1["PROJECT_ID"] = oRow1["PROJECT_ID"];
                                            oRow1["PROJECT_NO"] = oRow1["PROJECT_NO"];
                                            oRow1["TEMPLATE_ID"] = oRow1["TEMPLATE_ID"];
                                            oRow1["TEMPLATE_NAME"] = oRow1["TEMPLATE_NAME"];
                                        }

                                        //"FIND THE MAPPING MODE AND PROCEED ACCORDINGLY-END"
                                    }
                                }
                            }

                            else
                            {
                                // This runs when the template is not in ORDER_DOC_TEMPLATES or the
                                // row has no template. An entered order is then written without
                                // any mapping check.
                                if (txtOrder.Text != null && txtOrder.Text != string.Empty && txtOrder.Tag != null)
                                {
                                    if (txtOrder.Text != string.Empty) { oRow1["PROJECT_NO"] = txtOrder.Text.ToString(); }
                                    if (txtOrder.Text == string.Empty)
                                    {
                                        txtOrder.Tag = 0;
                                    }
                                    // ii is a method-level local. A Tag of "0" or a non-numeric
                                    // Tag gives 0, and the row's project number, description and
                                    // id are then cleared to empty, empty and 0.
                                    int.TryParse(txtOrder.Tag.ToString(), out ii);

                                    if (txtOrder.Tag != null && txtOrder.Tag.ToString() != string.Empty) { oRow1["PROJECT_ID"] = ii; }
                                    // sProDesc is a form field. A non-empty value overwrites
                                    // PROJECT_DESC here, but a 0 order id clears it again just
                                    // below.
                                    if (sProDesc != string.Empty) { oRow1["PROJECT_DESC"] = sProDesc.ToString(); }
                                    if (ii == 0)
                                    {
                                        oRow1["PROJECT_NO"] = string.Empty;
                                        oRow1["PROJECT_DESC"] = string.Empty;
                                        oRow1["PROJECT_ID"] = 0;

                                    }
                                }
                            }
                        }

                        // The lifecycle status and user revision fields come from the form only
                        // when it was not opened from the workspace. Labels and combo values that
                        // are empty leave the row's values alone.
                        if (!(iCalledFromWorkspace == 1))
                        {
                            if (lblLCSStatus.Tag != null && lblLCSStatus.Tag.ToString() != string.Empty) { oRow1["LCS_STATUS_CODE"] = lblLCSStatus.Tag.ToString(); }
                            if (lblLCSStatus.Text != string.Empty) { oRow1["LCS_STATUS"] = lblLCSStatus.Text.ToString(); }

                            if (lblReVid.Tag != null && lblReVid.Tag.ToString() != string.Empty) { oRow1["LCS_REV_ID"] = Convert.ToInt32(lblReVid.Tag.ToString()); }  //"Sorting data for Rev id conversion
                            if (cboUserRevNo.DataSource != null)
                            {
                                if (cboUserRevNo.Text != string.Empty) { oRow1["USER_REV_NO"] = cboUserRevNo.Text.ToString(); }

                                // USER_INT_REV_ID set here is later replaced in the same
                                // iteration, by the mapping lookup or by 0, so the user revision
                                // text decides the final value.
                                if (cboUserRevNo.SelectedIndex != -1) { oRow1["USER_INT_REV_ID"] = Convert.ToInt32(cboUserRevNo.SelectedValue); }

                                if (lblReVid.Tag != null && lblReVid.Tag.ToString() != string.Empty) { oRow1["LCS_REV_ID"] = Convert.ToInt32(lblReVid.Tag.ToString()); }  //"Sorting data for Rev id conversion
                            }
                        }

                        // The document number is written only when iDocNoNeedChange is 0 and the
                        // number is not reserved. An empty text box also leaves the current number
                        // in place.
                        if (iDocNoNeedChange == 0)
                        {
                            if (!(iDocNoReserved == 1))
                            {
                                if (txtDocNo.Text != string.Empty) { oRow1["DOCUMENT_NO"] = txtDocNo.Text.ToString(); }
                            }
                        }

                        // An unchecked end-of-life picker leaves END_OF_LIFE unchanged rather than
                        // clearing it.
                        if (dtpEndOfLife.Checked) { oRow1["END_OF_LIFE"] = dtpEndOfLife.Value; }
                        if (txtDocDesc.Text != string.Empty) { oRow1["DOCUMENT_DESC"] = txtDocDesc.Text.ToString(); }

                        // Same rule as the document number, applied to the client document number
                        // with its own change flag and reserved flag.
                        if (iClientDocNoNeedChange == 0)
                        {
                            if (!(iClientDocReservedNo == 1))
                                if (txtClientDocNo.Text != string.Empty) { oRow1["CLIENT_DOC_NO"] = txtClientDocNo.Text.ToString(); }
                        }

                        // Same rule for the vendor document number, gated by iVendoerDocNoChange
                        // and the vendor reserved flag.
                        if (iVendoerDocNoChange == 0)
                        {
                            if (!(iVendorDocReservedNo == 1))
                                if (txtVendorDocNo.Text != string.Empty) { oRow1["VENDOR_DOC_NO"] = txtVendorDocNo.Text.ToString(); }
                        }

                        // The origin type and the external agency fields are written only when the
                        // table carries a DOC_ORIGIN_TYPE column. DOC_ORIGIN_CODE and CODE each
                        // get the same master code only if that column exists.
                        if (oRow1.Table.Columns.Contains("DOC_ORIGIN_TYPE"))
                        {
                            if (iT > -1)
                            {
                                if (oRow1.Table.Columns.Contains("DOC_ORIGIN_CODE")) oRow1["DOC_ORIGIN_CODE"] = doc_origin_code;
                                if (oRow1.Table.Columns.Contains("CODE")) oRow1["CODE"] = doc_origin_code;
                                oRow1["DOC_ORIGIN_TYPE_DESCR"] = doc_origin_name;
                                oRow1["DOC_ORIGIN_TYPE"] = iT;

                            }
                            int.TryParse(oRow1["DOC_ORIGIN_TYPE"].ToString(), out int iValue);
                            if (iValue.ToString() != string.Empty)
                            {
                                // A non-empty transmittal number and a checked receipt-date picker
                                // overwrite the row's external agency values. Empty or unchecked
                                // controls keep what the row has.
                                if (txtExtAgncyTrnsmNum.Text != string.Empty) { oRow1["EXT_AGENCY_TRN_NO"] = txtExtAgncyTrnsmNum.Text.ToString(); }
                                if (dtpExternalAgncyRecptDate.Checked)
                                {
                                    oRow1["EXT_AGENCY_TRN_RCPT_DATE"] = dtpExternalAgncyRecptDate.Value;
                                }
                            }
                        }
                        // The origin code and name are written together, and only when a code was
                        // read from the origin box.
                        if (sDocOriginCode.Trim().Length > 0) { oRow1["DOC_ORIGIN_NAME"] = sDocOrgName; oRow1["DOC_ORIGIN"] = sDocOriginCode; }

                        // The revision series combo is applied only when it is bound. Its text
                        // goes to REV_NO, its value to REV_NO_ID unless that value is DBNull, and
                        // iRev_id to REV_ID unless it is -1.
                        if (cboRevisionSeriesMap.DataSource != null)
                        {
                            if (cboRevisionSeriesMap.Text != string.Empty) { oRow1["REV_NO"] = cboRevisionSeriesMap.Text.ToString(); }
                            if (cboRevisionSeriesMap.SelectedIndex != -1 && !(cboRevisionSeriesMap.SelectedValue == System.DBNull.Value))
                            {
                                oRow1["REV_NO_ID"] = Convert.ToInt32(cboRevisionSeriesMap.SelectedValue);
                            }
                            if (!(iRev_id == -1)) { oRow1["REV_ID"] = iRev_id; }
                        }

                        // VALUE_CHANGED is set to 1 on every row processed, whether or not any
                        // field actually changed.
                        oRow1["VALUE_CHANGED"] = 1;
                        if (txtSheetNo.Text.ToString() != string.Empty) { oRow1["SHEET_NO"] = txtSheetNo.Text.ToString(); }
                        // NO_OF_SHEETS is written only for a non-zero count, so a spinner left at
                        // 0 keeps the stored sheet count.
                        if (nudNoSheets.Value.ToString() != string.Empty && int.Parse(nudNoSheets.Value.ToString()) != 0)
                        {
                            oRow1["NO_OF_SHEETS"] = Convert.ToInt32(nudNoSheets.Value);
                        }
                        // In this mode SHEET_SIZE gets the combo's selected value and SHEET_DESC
                        // gets its text.
                        if ((cboSS.SelectedValue != null || cboSS.SelectedIndex != -1))
                        {
                            if (oRow1.Table.Columns.Contains("SHEET_SIZE")) oRow1["SHEET_SIZE"] = cboSS.SelectedValue;
                            oRow1["SHEET_DESC"] = cboSS.Text;
                        }

                        // iUserRevID is reset per row so a value found for one row cannot carry
                        // over to the next.
                        iUserRevID = -1;
                        if (cboUserRevNo.Text.Trim().Length > 0)
                        {
                            oRow1["USER_REV_NO"] = cboUserRevNo.Text.Trim();
                            if (lblLCSStatus.Text.Length > 0)
                            {
                                // This narrows the shared DefaultView to the entered external
                                // revision, copies the match with ToTable, and then puts back the
                                // INTERNAL_REV_NO<>-999 filter that other users of the view
                                // expect. For example, text "B" matching a row with
                                // INTERNAL_REV_NO 2 gives USER_INT_REV_ID 2. No match, or an empty
                                // lifecycle status label, stores -1.
                                oDsRevisionSeriesMapping.Tables[0].DefaultView.RowFilter = "EXTERNAL_REV_NO='" + oTools.CompileSQL(cboUserRevNo.Text.ToString().Trim()) + "'";
                                DataTable dtT = new DataTable();
                                dtT = oDsRevisionSeriesMapping.Tables[0].DefaultView.ToTable();
                                oDsRevisionSeriesMapping.Tables[0].DefaultView.RowFilter = "INTERNAL_REV_NO<>-999";
                                if (dtT != null && dtT.Rows.Count != 0)
                                {
                                    int.TryParse(dtT.Rows[0]["INTERNAL_REV_NO"].ToString(), out iUserRevID);
                                }
                                dtT = null;
                            }
                            oRow1["USER_INT_REV_ID"] = iUserRevID;
                        }
                        else
                        {
                            // With no user revision text, the internal id is set to 0, not -1.
                            // This tells "no revision entered" apart from "revision not found".
                            oRow1["USER_INT_REV_ID"] = 0;
                        }
                        // For correspondence, REV_NO is always cleared. Direction, reply flag and
                        // dates come from the values captured before the loop.
                        if (iCorrespondence == 1)
                        {

                            oRow1["REV_NO"] = System.DBNull.Value;
                            if (sValue.Length > 0) oRow1["CORRESPONDENCE_TYPE"] = sValue.ToString();
                            if (iReply == 1) { oRow1["REPLY_REQUIRED"] = iReply; }

                            if (sExpRevDate != string.Empty)
                            {
                                // The direction test also accepts the row's stored
                                // CORRESPONDENCE_TYPE, so a row that already has a type gets its
                                // expected date routed even when no radio button was checked.
                                // Outgoing uses EXPECTED_REV_DATE, incoming uses
                                // EXPECTED_REPLY_DATE, and the other column is nulled.
                                if (sValue.ToUpper() == "OUTGOING" || oRow1["CORRESPONDENCE_TYPE"].ToString() == "OUTGOING")
                                {
                                    oRow1["EXPECTED_REV_DATE"] = sExpRevDate.ToString();
                                    oRow1["EXPECTED_REPLY_DATE"] = System.DBNull.Value;
                                }
                                else if (sValue.ToUpper() == "INCOMING" || oRow1["CORRESPONDENCE_TYPE"].ToString() == "INCOMING")
                                {
                                    oRow1["EXPECTED_REPLY_DATE"] = sExpRevDate.ToString();
                                    oRow1["EXPECTED_REV_DATE"] = System.DBNull.Value;
                                }

                            }
                            if (sReplyDate != string.Empty) { oRow1["REPLAY_RECEIPT_DATE"] = sReplyDate.ToString(); }
                            // The letter date is stored as formatted text, like the other
                            // correspondence dates, not as a DateTime.
                            if (dtpLetterDate.Checked)
                            {
                                DateTime d1 = dtpLetterDate.Value;
                                d1 = System.Convert.ToDateTime(d1.ToString());
                                oRow1["LETTER_DATE"] = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                            }

                            // For outgoing mail the receipt-date picker fills CORR_ISSUE_DATE and
                            // RECEIPT_DATE is nulled. The replied-by box fills the TOBEREPLY_BY
                            // columns and the TO_BE_REPLIED_BY columns are nulled. The incoming
                            // branch below mirrors this, so only one set of columns holds values
                            // per direction.
                            if (sValue.ToUpper() == "OUTGOING" || oRow1["CORRESPONDENCE_TYPE"].ToString() == "OUTGOING")
                            {
                                if (dtpReceiptDate.Checked)
                                {
                                    DateTime d1 = dtpReceiptDate.Value;
                                    d1 = System.Convert.ToDateTime(d1.ToString());
                                    oRow1["CORR_ISSUE_DATE"] = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                }
                                oRow1["RECEIPT_DATE"] = System.DBNull.Value;

                                if (txtrepliedby.Text != string.Empty) oRow1["TOBEREPLY_BY_USER_NAME"] = txtrepliedby.Text.ToString();
                                if (txtrepliedby.Tag != null && txtrepliedby.Tag.ToString() != string.Empty) oRow1["TOBEREPLY_BY"] = txtrepliedby.Tag.ToString();

                                oRow1["TO_BE_REPLIED_BY_USERNAME"] = System.DBNull.Value;
                                oRow1["TO_BE_REPLIED_BY"] = System.DBNull.Value;

                                if (txtRepExpectedfrom.Text != string.Empty) oRow1["REPLY_EXPECTED_FROM_USER_NAME"] = txtRepExpectedfrom.Text.ToString();
                                if (txtRepExpectedfrom.Tag != null && txtRepExpectedfrom.Tag.ToString() != string.Empty) oRow1["REPLY_EXPECTED_FROM"] = txtRepExpectedfrom.Tag.ToString();

                            }
                            else if (sValue.ToUpper() == "INCOMING" || oRow1["CORRESPONDENCE_TYPE"].ToString() == "INCOMING")
                            {

                                // For incoming mail the same picker fills RECEIPT_DATE instead.
                                // The outgoing-only columns, including the reply-expected-from
                                // pair, are nulled.
                                if (dtpReceiptDate.Checked)
                                {
                                    DateTime d1 = dtpReceiptDate.Value;
                                    d1 = System.Convert.ToDateTime(d1.ToString());
                                    oRow1["RECEIPT_DATE"] = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                }
                                oRow1["CORR_ISSUE_DATE"] = System.DBNull.Value;

                                if (txtrepliedby.Text != string.Empty) oRow1["TO_BE_REPLIED_BY_USERNAME"] = txtrepliedby.Text.ToString();
                                if (txtrepliedby.Tag != null && txtrepliedby.Tag.ToString() != string.Empty) oRow1["TO_BE_REPLIED_BY"] = txtrepliedby.Tag.ToString();

                                oRow1["TOBEREPLY_BY_USER_NAME"] = System.DBNull.Value;
                                oRow1["TOBEREPLY_BY"] = System.DBNull.Value;

                                oRow1["REPLY_EXPECTED_FROM_USER_NAME"] = System.DBNull.Value;
                                oRow1["REPLY_EXPECTED_FROM"] = System.DBNull.Value;
                            }

                            // The reference typed in the add-as-reply box is stored as
                            // CORRESPONDENCE_REF_NO only when non-empty.
                            if (txtAddasreply.Text.ToString().Length > 0) { oRow1["CORRESPONDENCE_REF_NO"] = txtAddasreply.Text.ToString(); }
                        }

                        // This repeats the template check of the order block, this time against
                        // the genealogy in DOC_GENO_TEMPLATES.
                        if ((WBizLogics.CEnum.MultipleDocumentOperationMode)eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleEdit)
                        {
                            string[] sSelectCommand = new string[1];
                            DataSet dsT = new DataSet();
                            if (oRow1.Table.Columns.Contains("TEMPLATE_ID"))
                            {
                                // The query runs whenever the column exists. A TEMPLATE_ID that is
                                // DBNull (for example, just cleared by the order prompt) parses to
                                // 0, so the lookup is for TEMPLATE_ID = 0.
                                int.TryParse(oRow1["TEMPLATE_ID"].ToString(), out iTemplateID);
                                sSelectCommand[0] = "*,SELECT* FROM DOC_GENO_TEMPLATES WHERE TEMPLATE_ID = " + iTemplateID.ToString();
                                iRet = oTools.GetData(oTools.Native, sSelectCommand, ref dsT, ref sErr);
                            }
                            if (iRet > 0 && dsT != null && dsT.Tables.Count > 0 && dsT.Tables[0].Rows.Count > 0)
                            {
                                if (txtGenealogy.Text != null && txtGenealogy.Text != string.Empty && txtGenealogy.Tag != null)
                                {
                                    string[] sSelectCommand1 = new string[1];
                                    DataSet dsT1 = new DataSet();
                                    // txtGenealogy.Tag is read as the GENO_KEY. A non-numeric Tag
                                    // becomes 0.
                                    int.TryParse(txtGenealogy.Tag.ToString(), out iKeyID);
                                    sSelectCommand1[0] = "*,SELECT* FROM DOC_GENO_TEMPLATES WHERE GENO_KEY = " + iKeyID.ToString() + " AND TEMPLATE_ID = " + iTemplateID.ToString();
                                    iRet = oTools.GetData(oTools.Native, sSelectCommand1, ref dsT1, ref sErr);
                                    if (iRet > 0 && dsT1 != null && dsT1.Tables.Count > 0 && dsT1.Tables[0].Rows.Count > 0)
                                    {
                                        oRow1["DOCUMENT_GENEALOGY"] = txtGenealogy.Text;
                                        oRow1["DOCUMENT_GENEALOGYID"] = txtGenealogy.Tag;
                                    }
                                    else
                                    {
                                        //"FIND THE MAPPING MODE AND PROCEED ACCORDINGLY-START"
                                        if (iMessageboxResult == -1 || iMessageboxResult == 0 || iMessageboxResult == 1)  // INCASE OF LAST LEVEL TEMPLATE - THIS WINDOW WILL DISPLAY FOR EVERY TIME WHILE US SAVE 
                                        {
                                            // This prompt shares iMessageboxResult with the order
                                            // prompt above. An answer of 2 or 3 given there
                                            // suppresses this question and is applied to the
                                            // genealogy as well.
                                            sMsg = WMsg.MsgManager.GetMessage("M_17433"); //"This Combined Template Is Not There In This Genealogy , Do You Want To Proceed With This Template ?",
                                            frmMessageBox frm = new frmMessageBox(ref oTools, 3, sMsg, ref iRetCode);
                                            frm.sFrom = "DOCPROPERTIES";
                                            frm.ShowDialog();
                                            iMessageboxResult = frm.iMessageBoxResult;
                                        }
                                        // As with the order, answers 0 and 3 take the entered
                                        // genealogy and drop the template. Answers 1 and 2 keep
                                        // the row's genealogy and template.
                                        if (iMessageboxResult == 0 || iMessageboxResult == 3)
                                        {
                                            oRow1["DOCUMENT_GENEALOGY"] = txtGenealogy.Text;
                                            oRow1["DOCUMENT_GENEALOGYID"] = txtGenealogy.Tag;
                                            oRow1["TEMPLATE_ID"] = System.DBNull.Value;
                                            oRow1["TEMPLATE_NAME"] = string.Empty;
                                        }
                                        else if (iMessageboxResult == 1 || iMessageboxResult == 2)
                                        {
                                            oRow1["DOCUMENT_GENEALOGY"] = oRow1["DOCUMENT_GENEALOGY"];
                                            oRow1["DOCUMENT_GENEALOGYID"] = oRow1["DOCUMENT_GENEALOGYID"];
                                            oRow1["TEMPLATE_ID"] = oRow1["TEMPLATE_ID"];
                                            oRow1["TEMPLATE_NAME"] = oRow1["TEMPLATE_NAME"];
                                        }
                                        //"FIND THE MAPPING MODE AND PROCEED ACCORDINGLY-END"
                                    }
                                }

                            }
                            else
                            {
                                // With no template mapping to check, an entered genealogy and its
                                // Tag are copied only if the matching columns exist.
                                if (txtGenealogy.Text != null && txtGenealogy.Text != string.Empty && txtGenealogy.Tag != null)
                                {
                                    if (oDsInput.Tables[0].Columns.Contains("DOCUMENT_GENEALOGY") && txtGenealogy.Text != null && txtGenealogy.Text != string.Empty) oRow1["DOCUMENT_GENEALOGY"] = txtGenealogy.Text;
                                    if (oDsInput.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID") && txtGenealogy.Text != null && txtGenealogy.Text != string.Empty) oRow1["DOCUMENT_GENEALOGYID"] = txtGenealogy.Tag;
                                }
                            }

                                // When an order or a genealogy is entered, the revision series is
                                // applied again. Any index below 1 is forced to 0, so a combo with
                                // nothing selected takes its first entry before REV_NO, REV_NO_ID
                                // and REV_ID are written.
                                if ((txtGenealogy.Text != null && txtGenealogy.Text != string.Empty) || (txtOrder.Text != null && txtOrder.Text != string.Empty))
                                {
                                    if (cboRevisionSeriesMap.DataSource != null)
                                    {
                                        if (cboRevisionSeriesMap.SelectedIndex < 1) cboRevisionSeriesMap.SelectedIndex = 0;
                                        if (cboRevisionSeriesMap.Text != string.Empty) { oRow1["REV_NO"] = cboRevisionSeriesMap.Text.ToString(); }
                                        if (cboRevisionSeriesMap.SelectedIndex != -1 && !(cboRevisionSeriesMap.SelectedValue == System.DBNull.Value))
                                        {
                                            oRow1["REV_NO_ID"] = Convert.ToInt32(cboRevisionSeriesMap.SelectedValue);
                                        }
                                        if (!(iRev_id == -1)) { oRow1["REV_ID"] = iRev_id; }
                                    }
                                }
                            // Reverse mapping: for each column of the input table, the rows of
                            // oDsRevMapping whose REVERSE_MAPPING_FIELD names that column are
                            // found. Only columns whose name contains CHAR_ are changed, and only
                            // for rows with a genealogy id other than empty or "0".
                            if (oDsRevMapping != null && oDsRevMapping.Tables.Count > 0 && oDsRevMapping.Tables[0].Rows.Count > 0)
                            {
                                for (int iT1 = 0; iT1 < oDsInput.Tables[0].Columns.Count; iT1++)
                                {
                                    oDrRevMapping = oDsRevMapping.Tables[0].Select("REVERSE_MAPPING_FIELD= '" + oDsInput.Tables[0].Columns[iT1].ToString() + "'");
                                    if (oDrRevMapping != null && oDrRevMapping.Length != 0)
                                    {
                                        if (oDsInput.Tables[0].Columns[iT1].ToString().Contains("CHAR_"))
                                        {
                                            if (oRow1["DOCUMENT_GENEALOGYID"].ToString() != string.Empty && oRow1["DOCUMENT_GENEALOGYID"].ToString() != "0")
                                            {
                                                // The row's CHAR_ column is set to the trimmed
                                                // BLK_NEW_VALUE of the first mapping match. This
                                                // happens only when oDsChar lists that field for the
                                                // row's genealogy key.
                                                DataRow[] drChar = oDsChar.Tables[0].Select("GENO_KEY = " + oRow1["DOCUMENT_GENEALOGYID"]?.ToString() + "AND FIELD_NAME = '" + oDsInput.Tables[0].Columns[iT1].ToString() + "'");
                                                if (drChar != null && drChar.Length != 0)
                                                {
                                                    oRow1[oDsInput.Tables[0].Columns[iT1].ToString()] = oDrRevMapping[0]["BLK_NEW_VALUE"].ToString().Trim();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // When no expected date was entered, DocumentTools computes one. The row
                        // is accepted first so the copy taken by ImportRow is in the Unchanged
                        // state.
                        if (!(sExpRevDate.Trim().Length > 0))
                        {
                            oRow1.AcceptChanges();
                            // Clearing the first table before ImportRow keeps dsCorr at exactly
                            // one row, which is why the results are read back from Rows[0].
                            dsCorr.Tables[0].Rows.Clear();
                            dsCorr.Tables[0].ImportRow(oRow1); //"assigning current row of dataset - since user can do the changes for one object at a time"

                            // The second argument is true only when a single document is being
                            // edited. With several rows it is false for each of them.
                            if (oDsInput.Tables[0].Rows.Count > 1) DC.SetDateForCorrespondance(ref dsCorr, false);
                            else DC.SetDateForCorrespondance(ref dsCorr, true);
                            if (dsCorr != null && dsCorr.Tables.Count > 0 && dsCorr.Tables[0].Rows.Count > 0)
                            {
                                // Only non-empty computed dates are copied back, so an existing
                                // date in the row is never replaced by an empty one. The second
                                // AcceptChanges makes the row Unchanged again.
                                if (dsCorr.Tables[0].Rows[0]["EXPECTED_REV_DATE"].ToString().Length > 0) oRow1["EXPECTED_REV_DATE"] = dsCorr.Tables[0].Rows[0]["EXPECTED_REV_DATE"];
                                if (dsCorr.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"].ToString().Length > 0) oRow1["EXPECTED_REPLY_DATE"] = dsCorr.Tables[0].Rows[0]["EXPECTED_REPLY_DATE"];

                                oRow1.AcceptChanges();
                            }
                        }
                    }
                    #endregion
                }
                if ((WBizLogics.CEnum.MultipleDocumentOperationMode)eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.BulkEdit)
                {
                    #region BulkUpdate
                    // CAN_UPDATE is added as a bool column when missing. Its new cells are DBNull,
                    // whose text is empty rather than "False", so such rows count as updatable.
                    if (!oDsInput.Tables[0].Columns.Contains("CAN_UPDATE")) oDsInput.Tables[0].Columns.Add("CAN_UPDATE", typeof(bool));

                    // Revision-series validation runs only when the series combo has text. If the
                    // mapping data is not loaded yet, it is fetched with the file-extension
                    // detail. iRet is set to 1 only on Success.
                    if (cboRevisionSeriesMap != null && cboRevisionSeriesMap.Text != string.Empty)
                    {
                        if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                        {
                            string sMessage = string.Empty;
                            revisionSeriesDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                            oDocument = new cDocument(ref oTools);
                            oDsRevisionSeriesMapping = new DataSet();
                            revisionSeriesDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.NLC_DRS_File_Extension);

                            if (oDocument.GetDocumentRevisionSeries(revisionSeriesDetails, ref oDsRevisionSeriesMapping, ref sMessage) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                iRet = 1;
                            }
                        }
                        bool blnError = false;
                        DataTable ErrorTable = null;

                        // oDsRevTemp is filled from the mapping only when it is null or has no
                        // tables. Once filled, it is kept for later saves.
                        if (oDsRevTemp == null || oDsRevTemp.Tables.Count <= 0) oDsRevTemp = oDsRevisionSeriesMapping.Copy();
                        // Validation results are used only when ValidateNewGenealogy returns 1 and
                        // blnError stays false. Otherwise the bulk update continues with no error
                        // dialog.
                        if (ValidateNewGenealogy(ref oDsInput, ref blnError, ref ErrorTable, oDsRevTemp, ref sErr) == 1)
                        {
                            if (!blnError)
                            {
                                if (ErrorTable != null && ErrorTable.Rows.Count > 0) //"If there is validation Error.?
                                {
                                    frmMessageDetails frm = new frmMessageDetails(MessageBoxIcon.Asterisk, ref oTools);
                                    frm.UIFrom = "BulkUpdate_Genealogy";
                                    // When every selected row failed, the first error text is
                                    // shown with OK/Cancel only, and the handler returns after the
                                    // dialog. With only some failures, a general message lets the
                                    // user go on with the remaining rows.
                                    if (ErrorTable.Rows.Count == oDsInput.Tables[0].Rows.Count) //"If All selected objects cann't save
                                    {
                                        frm.sShowMessage = ErrorTable.Rows[0]["Error"].ToString();
                                        frm.ShowOKCancelOnly = true;
                                    }
                                    else frm.sShowMessage = WMsg.MsgManager.GetMessage("M_17278");
                                    DataSet DS = new DataSet();
                                    DS.Tables.Add(ErrorTable);
                                    frm.oDsValues = DS;
                                    frm.ShowDialog();
                                    if (frm.ShowOKCancelOnly) return; //"This is OK Click Handle for Validation Error Window.
                                    // frm.DialogResult is compared with the names of the Cancel
                                    // and No results as strings. Either answer ends the save
                                    // before any row is changed.
                                    if (frm.DialogResult == DialogResult.Cancel.ToString() || frm.DialogResult == DialogResult.No.ToString()) return; //"This is Cancel and No - Operation Cancel -Continue Implementation - Remaining Objects.
                                }
                            }
                        }
                    }

                    // A user revision number rejected by IsAlphaNumeric (-1) is still accepted
                    // when it matches an EXTERNAL_REV_NO in the mapping. With no match, or with no
                    // mapping loaded, the message is shown, focus returns to the combo, and
                    // nothing is saved.
                    if (cboUserRevNo.Text.Trim().Length > 0)
                    {
                        if (IsAlphaNumeric(cboUserRevNo.Text.Trim()) == -1)
                        {
                            DataTable dtMatch = null;
                            if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0)
                            {
                                oDsRevisionSeriesMapping.Tables[0].DefaultView.RowFilter = "EXTERNAL_REV_NO='" + oTools.CompileSQL(cboUserRevNo.Text.ToString().Trim()) + "'";
                                dtMatch = new DataTable();
                                dtMatch = oDsRevisionSeriesMapping.Tables[0].DefaultView.ToTable();
                                // The view filter is put back after the lookup, just as in the
                                // single-edit path.
                                oDsRevisionSeriesMapping.Tables[0].DefaultView.RowFilter = "INTERNAL_REV_NO<>-999";
                            }
                            if (dtMatch == null || dtMatch.Rows.Count == 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3598"), /*"User Revision Number Should Alpha Numeric."*/
                                this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                cboUserRevNo.Focus();
                                return;
                            }
                            dtMatch = null;
                        }
                    }
                    // In this loop no area or system columns are added, so the table must already
                    // have them whenever area or system values are filled in. Otherwise the
                    // assignment throws and the catch block reports it.
                    foreach (DataRow oRow in oDsInput.Tables[0].Rows)
                    {
                        if (sAreaCode.ToString() != string.Empty && sAreaCodeTag.ToString() != string.Empty && sAreaDesc.ToString() != string.Empty)
                        {
                            oRow["AREACODE_ID"] = sAreaCode;
                            oRow["AREA_CODE"] = sAreaCodeTag;
                            oRow["AREA_DESCRIPTION"] = sAreaDesc;
                        }
                        if (sSystemCode.ToString() != string.Empty && sSystemCodeTag.ToString() != string.Empty && sSystemDesc.ToString() != string.Empty)
                        {
                            oRow["SYSTEM_ID"] = sSystemCode;
                            oRow["SYSTEM_CODE"] = sSystemCodeTag;
                            oRow["ORDER_SYSTEM_DESCRIPTION"] = sSystemDesc;

                        }


                        // A row is skipped only when CAN_UPDATE reads "False". Everything in the
                        // else branch applies the form's values to it.
                        if (oRow["CAN_UPDATE"].ToString().Trim() == "False")
                        {
                        }
                        else
                        {
                            if (txtOrder.Text.ToString() != "" && txtOrder.Text.ToString() != string.Empty)
                            {
                                // Entering any order resets PRO_INI to 0 on each updatable row.
                                oRow["PRO_INI"] = 0;//Order Initials Changes
                            }

                            if (txtOrder.Text != string.Empty) { oRow["PROJECT_NO"] = txtOrder.Text.ToString(); }


                            // An empty order box sets its Tag to 0. The row then gets a positive
                            // order id when one exists. When the id is 0 and iOrderIDcheck is
                            // above 0, the project fields are cleared and PROJECT_ID is set to -2.
                            // Otherwise the row's project is left as it was.
                            if (txtOrder.Text == string.Empty)
                                txtOrder.Tag = 0;
                            int.TryParse(txtOrder.Tag.ToString(), out ii);
                            if (ii > 0) { oRow["PROJECT_ID"] = ii; }
                            else if (ii == 0 && iOrderIDcheck > 0)
                            {
                                oRow["PROJECT_NO"] = string.Empty;
                                oRow["PROJECT_DESC"] = string.Empty;
                                oRow["PROJECT_ID"] = -2;
                            }

                            // In bulk mode each of these fields changes only when the box is
                            // filled, so untouched boxes keep each row's own value.
                            if (txtDocNo.Text != string.Empty) { oRow["DOCUMENT_NO"] = txtDocNo.Text.ToString(); }
                            if (txtDocDesc.Text != string.Empty) { oRow["DOCUMENT_DESC"] = txtDocDesc.Text.ToString(); }
                            if (txtClientDocNo.Text != string.Empty) { oRow["CLIENT_DOC_NO"] = txtClientDocNo.Text.ToString(); }
                            if (txtVendorDocNo.Text != string.Empty) { oRow["VENDOR_DOC_NO"] = txtVendorDocNo.Text.ToString(); }
                            if (dtpEndOfLife.Checked) { oRow["END_OF_LIFE"] = dtpEndOfLife.Value; }

                            if (cboRevisionSeriesMap.DataSource != null) // "cbo rev no is not empty, then assign internal \external reo no based on lcs status."
                            {
                                // Rows with no lifecycle status use their own stored values when
                                // bIsURN_OverRdn is 0 and USER_REV_NO_STATUS is not "1". If
                                // LCS_REV_ID is not positive, REV_NO_VALUE takes the row's REV_NO,
                                // USER_INT_REV_ID takes REV_NO_INDEX and LCS_REV_ID takes REV_ID,
                                // not the combo's values.
                                if (oRow["LCS_STATUS"].ToString() == string.Empty && !bOverRDN) // " cbo genny combo validation - validation with LCS status and revision series click
                                {
                                    if (oRow["bIsURN_OverRdn"].ToString() != string.Empty)
                                    {
                                        // An empty bIsURN_OverRdnCopy is treated as not set.
                                        if (Convert.ToInt32(oRow["bIsURN_OverRdn"].ToString()) == 0 && oRow["USER_REV_NO_STATUS"].ToString().Trim() != "1")
                                        {
                                            int.TryParse(oRow["LCS_REV_ID"].ToString(), out iIntRevNo);
                                            if (cboRevisionSeriesMap.Text != string.Empty && !(iIntRevNo > 0))
                                            {
                                                oRow["REV_NO_VALUE"] = oRow["REV_NO"];
                                                if (!(cboRevisionSeriesMap.SelectedIndex == -1))
                                                {
                                                    oRow["USER_INT_REV_ID"] = oRow["REV_NO_INDEX"];
                                                }
                                                if (!(iRev_id == -1))
                                                {
                                                    oRow["LCS_REV_ID"] = oRow["REV_ID"];
                                                }
                                            }

                                            // After the row's own revision values are applied, a
                                            // copy flag of 1 is cleared back to 0.
                                            if (oRow["bIsURN_OverRdnCopy"].ToString() != string.Empty)
                                            {
                                                if (Convert.ToInt32(oRow["bIsURN_OverRdnCopy"].ToString()) == 1)
                                                {
                                                    oRow["bIsURN_OverRdnCopy"] = 0;
                                                }
                                            }

                                        }
                                        else if (oRow["bIsURN_OverRdnCopy"].ToString() != string.Empty && Convert.ToInt32(oRow["bIsURN_OverRdnCopy"].ToString()) == 1 && oRow["REV_NO"].ToString() == oRow["REV_NO_VALUE"].ToString())
                                        {
                                            // For an overridden row, the copy flag is cleared only
                                            // when its REV_NO still equals REV_NO_VALUE.
                                            oRow["bIsURN_OverRdnCopy"] = 0;
                                        }
                                    }
                                }
                                else if (oRow["LCS_REV_ID"].ToString() != string.Empty && Convert.ToInt32(oRow["LCS_REV_ID"].ToString()) <= 0 && !bOverRDN)
                                {
                                    if (oRow["REV_NO_VALUE"].ToString() != string.Empty)
                                    {
                                        if (oRow["REV_NO_VALUE"].ToString() != oRow["REV_NO"].ToString())
                                        {
                                            if (cboRevisionSeriesMap.Text != string.Empty)
                                            {
                                                oRow["REV_NO_VALUE"] = cboRevisionSeriesMap.Text.ToString();
                                                if (cboRevisionSeriesMap.SelectedIndex != -1)
                                                {
                                                    oRow["USER_INT_REV_ID"] = Convert.ToInt32(cboRevisionSeriesMap.SelectedValue);
                                                }
                                                if (!(iRev_id == -1)) { oRow["LCS_REV_ID"] = iRev_id; }
                                            }
                                        }
                                    }

                                }
                            }
                            oRow["VALUE_CHANGED"] = 1;
                            if (txtSheetNo.Text.ToString() != string.Empty) { oRow["SHEET_NO"] = txtSheetNo.Text.ToString(); }
                            if (nudNoSheets.Value.ToString() != string.Empty && int.Parse(nudNoSheets.Value.ToString()) != 0)
                            {
                                oRow["NO_OF_SHEETS"] = Convert.ToInt32(nudNoSheets.Value);
                            }
                            // Unlike single edit, SHEET_SIZE here gets the combo text.
                            // SHEETSIZE_ID is looked up by description in oDsSheetSize. An empty
                            // combo text with no match sets it to 0, and a non-empty text with no
                            // match leaves it unchanged.
                            if ((cboSS.SelectedValue != null || cboSS.SelectedIndex != -1))
                            {
                                if (oRow.Table.Columns.Contains("SHEET_SIZE"))
                                {
                                    oRow["SHEET_SIZE"] = cboSS.Text;
                                }
                                if (oRow.Table.Columns.Contains("SHEETSIZE_ID"))
                                {
                                    Dro = oDsSheetSize.Tables[0].Select("SHT_DESC ='" + oTools.CompileSQL(cboSS.Text) + "'");
                                    if (Dro != null && Dro.Length > 0)
                                    {
                                        if (cboSS.Text != null && cboSS.Text.Length > 0)
                                        {
                                            oRow["SHEETSIZE_ID"] = Dro[0]["SHT_SIZE"];
                                        }
                                    }
                                    else
                                    {
                                        if (cboSS.Text == null || cboSS.Text.Length == 0)
                                        {
                                            oRow["SHEETSIZE_ID"] = 0;

                                        }
                                    }

                                }

                            }


                            // For rows without a lifecycle status, the user revision combo
                            // supplies REV_NO_VALUE, USER_INT_REV_ID and LCS_REV_ID.
                            iUserRevID = -1;
                            if (cboUserRevNo.DataSource != null && !bOverRDN)
                            {
                                if (oRow["LCS_STATUS"].ToString() == string.Empty)
                                {
                                    if (cboUserRevNo.Text != string.Empty)
                                    {
                                        oRow["REV_NO_VALUE"] = cboUserRevNo.Text.ToString();
                                        if (cboUserRevNo.SelectedIndex != -1) { oRow["USER_INT_REV_ID"] = Convert.ToInt32(cboUserRevNo.SelectedValue); }
                                        if (!(iRev_id == -1)) { oRow["LCS_REV_ID"] = iRev_id; }
                                    }

                                    if (cboRevisionSeriesMap.SelectedIndex != -1)
                                    {
                                        // When the series combo and the user revision combo point
                                        // at different positions (for example, indexes 2 and 3),
                                        // the row is marked bIsURN_OverRdnCopy 1.
                                        if (cboRevisionSeriesMap.SelectedIndex != cboUserRevNo.SelectedIndex)
                                        {
                                            oRow["bIsURN_OverRdnCopy"] = 1;
                                        }
                                    }
                                }
                            }
                            // For non-correspondence documents with user revision text, a mapping
                            // match sets REV_NO_VALUE, USER_INT_REV_ID from INTERNAL_REV_NO and
                            // LCS_REV_ID from REV_SERIES_ID. This replaces what the combo block
                            // above wrote.
                            if (iOnlyCorrespondence == 0 && iCorrespondence == 0)
                            {
                                if (cboUserRevNo.Text.Trim().Length > 0)
                                {
                                    DataTable dtMatch = null;
                                    if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0)
                                    {
                                        oDsRevisionSeriesMapping.Tables[0].DefaultView.RowFilter = "EXTERNAL_REV_NO='" + oTools.CompileSQL(cboUserRevNo.Text.ToString().Trim()) + "'";
                                        dtMatch = new DataTable();
                                        dtMatch = oDsRevisionSeriesMapping.Tables[0].DefaultView.ToTable();
                                        oDsRevisionSeriesMapping.Tables[0].DefaultView.RowFilter = "INTERNAL_REV_NO<>-999";
                                    }
                                    if (dtMatch != null && dtMatch.Rows.Count != 0)
                                    {
                                        if (!bOverRDN)
                                        {
                                            oRow["REV_NO_VALUE"] = cboUserRevNo.Text.Trim();
                                            int.TryParse(dtMatch.Rows[0]["INTERNAL_REV_NO"].ToString(), out iUserRevID);
                                            oRow["USER_INT_REV_ID"] = iUserRevID;
                                            oRow["LCS_REV_ID"] = Convert.ToInt32(dtMatch.Rows[0]["REV_SERIES_ID"].ToString());
                                        }
                                    }


                                    else
                                    {
                                        // With no match, the text is kept as an overridden
                                        // revision: USER_INT_REV_ID is -1, because iUserRevID was
                                        // reset above, LCS_REV_ID is 0, and both override flags
                                        // are set to 1.
                                        oRow["REV_NO_VALUE"] = cboUserRevNo.Text.Trim();
                                        oRow["USER_INT_REV_ID"] = iUserRevID;
                                        oRow["LCS_REV_ID"] = 0;
                                        oRow["bIsURN_OverRdn"] = 1;
                                        oRow["bIsLcsRevNoOverriden"] = 1;
                                    }
                                    dtMatch = null;
                                }

                            }

                            // For correspondence, the direction comes from each row's
                            // MAIL_DIRECTION: 0 means incoming and any other number outgoing. An
                            // empty value leaves sValue as it is, and Convert.ToInt32 throws on
                            // non-numeric text.
                            if (iOnlyCorrespondence == 1 || iCorrespondence == 1)
                            {
                                if (oRow["MAIL_DIRECTION"].ToString() != string.Empty)
                                {
                                    int gsType = -1;
                                    gsType = Convert.ToInt32(oRow["MAIL_DIRECTION"].ToString());
                                    if (gsType == 0) sValue = "INCOMING";
                                    else sValue = "OUTGOING";
                                }

                                sExpRevDate = string.Empty;
                                if (sValue != string.Empty)
                                {
                                    if (sValue == "INCOMING")
                                    {

                                        // sExpRevDate is cleared for each row, so no date is kept
                                        // from an earlier row when this picker is unchecked.
                                        if (dtpInExReplyDate.Checked)
                                        {
                                            DateTime d1 = dtpInExReplyDate.Value;
                                            d1 = System.Convert.ToDateTime(d1.ToString());
                                            sExpRevDate = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));

                                        }
                                        // Reply-required follows the incoming combo text. Only the
                                        // exact text "Yes" gives 1, and REPLY_CAPTION mirrors the
                                        // choice.
                                        if (cboInReplyreq.Text == "Yes") { iReply = 1; oRow["REPLY_CAPTION"] = "Yes"; }
                                        else { iReply = 0; oRow["REPLY_CAPTION"] = "No"; }
                                        if (dtpInletterDate.Checked)
                                        {

                                            DateTime d1 = dtpInletterDate.Value;
                                            d1 = System.Convert.ToDateTime(d1.ToString());
                                            oRow["LETTER_DATE"] = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        if (dtpInReceiptDate.Checked)
                                        {

                                            DateTime d1 = dtpInReceiptDate.Value;
                                            d1 = System.Convert.ToDateTime(d1.ToString());
                                            // Incoming mail stores the receipt picker as
                                            // CORR_RECEIPT_DATE and nulls CORR_ISSUE_DATE.
                                            oRow["CORR_RECEIPT_DATE"] = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        oRow["CORR_ISSUE_DATE"] = System.DBNull.Value;
                                        //change in date values
                                        if (sExpRevDate != string.Empty)
                                        {
                                            // The expected reply date is written when present.
                                            // Otherwise both expected-date columns are nulled, so
                                            // bulk edit clears any earlier expected date.
                                            oRow["EXPECTED_REPLY_DATE"] = sExpRevDate;
                                            oRow["EXPECTED_REV_DATE"] = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            oRow["EXPECTED_REPLY_DATE"] = System.DBNull.Value;
                                            oRow["EXPECTED_REV_DATE"] = System.DBNull.Value;
                                        }
                                        oRow["REPLY_REQUIRED"] = iReply;

                                        // Incoming mail fills the TO_BE_REPLIED_BY pair and nulls
                                        // the outgoing-only reply columns.
                                        if (txtInTobeRepliedBy.Text != string.Empty) oRow["TO_BE_REPLIED_BY_USERNAME"] = txtInTobeRepliedBy.Text.ToString();
                                        if (txtInTobeRepliedBy.Tag != null && txtInTobeRepliedBy.Tag.ToString() != string.Empty) oRow["TO_BE_REPLIED_BY"] = txtInTobeRepliedBy.Tag.ToString();


                                        oRow["TOBEREPLY_BY_USER_NAME"] = System.DBNull.Value;
                                        oRow["TOBEREPLY_BY"] = System.DBNull.Value;

                                        oRow["REPLY_EXPECTED_FROM_USER_NAME"] = System.DBNull.Value;
                                        oRow["REPLY_EXPECTED_FROM"] = System.DBNull.Value;

                                    }
                                    else
                                    {
                                        //for outgoing this ReceivedBack date is Reply By Date
                                        if (dtpOutReceBackDate.Checked)
                                        {

                                            // For outgoing mail the expected date comes from
                                            // dtpOutReceBackDate and goes to EXPECTED_REV_DATE.
                                            DateTime d1 = dtpOutReceBackDate.Value;
                                            d1 = System.Convert.ToDateTime(d1.ToString());
                                            sExpRevDate = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        if (cboOutRepReq.Text == "Yes") { iReply = 1; oRow["REPLY_CAPTION"] = "Yes"; }
                                        else { iReply = 0; oRow["REPLY_CAPTION"] = "No"; }

                                        //change in date values
                                        if (sExpRevDate != string.Empty)
                                        {
                                            oRow["EXPECTED_REV_DATE"] = sExpRevDate.ToString();
                                            oRow["EXPECTED_REPLY_DATE"] = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            oRow["EXPECTED_REPLY_DATE"] = System.DBNull.Value;
                                            oRow["EXPECTED_REV_DATE"] = System.DBNull.Value;
                                        }
                                        oRow["REPLY_REQUIRED"] = iReply;

                                        // The letter date is written only when checked.
                                        // CORR_RECEIPT_DATE is always nulled for outgoing mail.
                                        if (dtpOutlettDate.Checked)
                                        {

                                            DateTime d1 = dtpOutlettDate.Value;
                                            d1 = System.Convert.ToDateTime(d1.ToString());
                                            oRow["LETTER_DATE"] = d1.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        oRow["CORR_RECEIPT_DATE"] = System.DBNull.Value;

                                        // The issue date uses its own local d2 but the same fixed
                                        // en-US pattern as the other dates.
                                        if (dtpOutissueDate.Checked)
                                        {
                                            DateTime d2 = dtpOutissueDate.Value;
                                            d2 = System.Convert.ToDateTime(d2.ToString());
                                            oRow["CORR_ISSUE_DATE"] = d2.ToString("dd/MMM/yyyy hh:mm tt", (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                        }


                                        // Outgoing mail fills the TOBEREPLY_BY and
                                        // REPLY_EXPECTED_FROM pairs and nulls the incoming-only
                                        // TO_BE_REPLIED_BY pair.
                                        if (txtOutRetoReceivedBy.Text != string.Empty) oRow["TOBEREPLY_BY_USER_NAME"] = txtOutRetoReceivedBy.Text.ToString();
                                        if (txtOutRetoReceivedBy.Tag != null && txtOutRetoReceivedBy.Tag.ToString() != string.Empty) oRow["TOBEREPLY_BY"] = txtOutRetoReceivedBy.Tag.ToString();


                                        oRow["TO_BE_REPLIED_BY_USERNAME"] = System.DBNull.Value;
                                        oRow["TO_BE_REPLIED_BY"] = System.DBNull.Value;

                                        if (txtOutRExFrom.Text != string.Empty) oRow["REPLY_EXPECTED_FROM_USER_NAME"] = txtOutRExFrom.Text.ToString();
                                        if (txtOutRExFrom.Tag != null && txtOutRExFrom.Tag.ToString() != string.Empty) oRow["REPLY_EXPECTED_FROM"] = txtOutRExFrom.Tag.ToString();
                                    }
                                }
                            }

                            // The genealogy text and Tag are applied to every updatable row when
                            // entered. The Tag is copied as an object, not parsed.
                            if (oDsInput.Tables[0].Columns.Contains("DOCUMENT_GENEALOGY") && txtGenealogy.Text != null && txtGenealogy.Text != string.Empty) oRow["DOCUMENT_GENEALOGY"] = txtGenealogy.Text;
                            if (oDsInput.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID") && txtGenealogy.Text != null && txtGenealogy.Text != string.Empty) oRow["DOCUMENT_GENEALOGYID"] = txtGenealogy.Tag;
                            // Unlike single edit, the origin type columns are written without
                            // checking that they exist.
                            if (iT > -1)
                            {
                                oRow["CODE"] = doc_origin_code;
                                oRow["DOC_ORIGIN_TYPE_DESCR"] = doc_origin_name;
                                oRow["DOC_ORIGIN_TYPE"] = iT;

                            }
                            if (sDocOriginCode.Trim().Length > 0) { oRow["DOC_ORIGIN_NAME"] = sDocOrgName; oRow["DOC_ORIGIN"] = sDocOriginCode; }


                            // The row is matched in oDsInputTemp by trimmed IDOC_ID, and only the
                            // first match is used. Each of the following values is copied only
                            // when its trimmed text is non-empty, so blanks in the temp row never
                            // clear the edited row.
                            if (oDsInputTemp.Tables[0].Select("IDOC_ID = '" + oRow["IDOC_ID"].ToString().Trim() + "'").Length > 0)
                            {
                                DataRow dr = oDsInputTemp.Tables[0].Select("IDOC_ID = '" + oRow["IDOC_ID"].ToString().Trim() + "'")[0];
                                if (dr["INT_APPR_STATUS_CODE"].ToString().Trim().Length > 0) oRow["INT_APPR_STATUS_CODE"] = dr["INT_APPR_STATUS_CODE"].ToString().Trim();
                                if (dr["INTR_STAT_DESC"].ToString().Trim().Length > 0) oRow["INTR_STAT_DESC"] = dr["INTR_STAT_DESC"].ToString().Trim();
                                // A filled-in transmittal number on the form wins over the stored
                                // one.
                                if (txtExtAgncyTrnsmNum.Text != string.Empty) oRow["EXT_AGENCY_TRN_NO"] = txtExtAgncyTrnsmNum.Text;
                                else if (dr["EXT_AGENCY_TRN_NO"].ToString().Trim().Length > 0) oRow["EXT_AGENCY_TRN_NO"] = dr["EXT_AGENCY_TRN_NO"].ToString().Trim();
                                if (dtpExternalAgncyRecptDate.Checked)
                                {
                                    DateTime dat = dtpExternalAgncyRecptDate.Value;
                                    dat = System.Convert.ToDateTime(dat.ToString());
                                    // This date uses oTools.sLocalDateTimeFormat instead of the
                                    // fixed pattern used for the correspondence dates. An
                                    // unchecked picker falls back to the stored value.
                                    oRow["EXT_AGENCY_TRN_RCPT_DATE"] = dat.ToString(oTools.sLocalDateTimeFormat, (IFormatProvider)CultureInfo.CreateSpecificCulture("en-US"));
                                    //"sending time to save - Global format"
                                }
                                else if (dr["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Trim().Length > 0) oRow["EXT_AGENCY_TRN_RCPT_DATE"] = dr["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Trim();
                                if (dr["EXPECTED_RCPT_DATE"].ToString().Trim().Length > 0) oRow["EXPECTED_RCPT_DATE"] = dr["EXPECTED_RCPT_DATE"].ToString().Trim();
                                if (dr["APP_STAT_CODE"].ToString().Trim().Length > 0) oRow["APP_STAT_CODE"] = dr["APP_STAT_CODE"].ToString().Trim();
                                if (dr["CLIENT_REF"].ToString().Trim().Length > 0) oRow["CLIENT_REF"] = dr["CLIENT_REF"].ToString().Trim();
                                if (dr["CLIENT_COMMENTS"].ToString().Trim().Length > 0) oRow["CLIENT_COMMENTS"] = dr["CLIENT_COMMENTS"].ToString().Trim();
                                if (dr["CLIENT_PURPOSE"].ToString().Trim().Length > 0) oRow["CLIENT_PURPOSE"] = dr["CLIENT_PURPOSE"].ToString().Trim();
                                if (dr["RECIVE_BACK_ON"].ToString().Trim().Length > 0) oRow["RECIVE_BACK_ON"] = dr["RECIVE_BACK_ON"].ToString().Trim();
                                if (dr["NEXT_LCS_CODE"].ToString().Trim().Length > 0) oRow["NEXT_LCS_CODE"] = dr["NEXT_LCS_CODE"].ToString().Trim();
                                if (dr["NEXT_LCS_REV_SER_ID"].ToString().Trim().Length > 0) oRow["NEXT_LCS_REV_SER_ID"] = dr["NEXT_LCS_REV_SER_ID"].ToString().Trim();
                                if (dr["NEXT_USER_REV_NO_VALUE"].ToString().Trim().Length > 0) oRow["NEXT_USER_REV_NO_VALUE"] = dr["NEXT_USER_REV_NO_VALUE"].ToString().Trim();
                                if (dr["NEXT_USER_REV_NO_INDEX"].ToString().Trim().Length > 0) oRow["NEXT_USER_REV_NO_INDEX"] = dr["NEXT_USER_REV_NO_INDEX"].ToString().Trim();
                                if (dr["DESCRIPTION"].ToString().Trim().Length > 0) oRow["DESCRIPTION"] = dr["DESCRIPTION"].ToString().Trim();
                            }
                        }

                    }
                    #endregion

                }
                // AcceptChanges marks every edited row as Unchanged, so the caller reads the new
                // values as the current state of oDsInput.
                oDsInput.AcceptChanges();
                // Hide keeps the form object and its data sets alive for the caller, where Close
                // could dispose it.
                this.Hide();
            }
            catch (System.Exception exc)
            {
                // Logging is wrapped in its own try so that a failure while logging still lets the
                // user see the message.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4338"),
               this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Only the method's own references are dropped. oDsInput keeps whatever edits were
                // made before any exception.
                dsCorr = null;
                DC = null;
            }
        }
        #endregion
    }

}
