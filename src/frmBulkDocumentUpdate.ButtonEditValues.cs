/*
 * Runs the lookup behind a button-edit cell in the bulk document update grid, then rebuilds
 * list-of-values ids for every row. SaveRibuttonValue checks which column of gvDocuments has focus
 * and opens the matching picker: order, user list, internal or approval status, approval request,
 * template, purpose or file. The picked values go into the focused row, and for some fields into
 * every selected row. It then walks all rows of oDsUpdateDetails and turns text in list-of-values
 * columns into ids, which it stores in companion "<FIELD>_LOV_ID" columns. That second pass
 * depends on oDsLovMaster, which GetLovMasterDetails loads, and the pass is skipped while that
 * table is empty. Both methods share the form's oTools connection, oDsUpdateDetails,
 * iCorrespondence and the grid column objects.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using Shared;
using Nucleus_GateWay;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using WorkspaceCustomer;

#endregion

namespace Document
{
    public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the edit button of the focused grid cell, writes the chosen values into the
        /// grid, and then maps list-of-values text to ids in oDsUpdateDetails. Any exception is
        /// caught at the end, shown to the user and logged, so the method never throws to its
        /// caller. Every early return skips both the id mapping loop and the final AcceptChanges,
        /// although the finally block still runs.
        /// </summary>
        private void SaveRibuttonValue()
        {
            // These stay at -1 unless ValidatingAreaCode and ValidatingSystemCode, which take them
            // by ref, set them. Only a value above 0 leads to the order membership check in the
            // PROJECT_NO branch.
            int iOrderAreaId = -1;
            int iOrderSysId = -1;
            DataSet oDsCaptionDetails = new DataSet();
            string sErrorMsg = string.Empty;
            int ireturnValue = -1;
            int iIdocId = -1;
            string[] sSql=new string[1];
            DataSet dsblock = new DataSet();
            int[] SelectedRows2 = new int[100];
            DataTable oData = new DataTable();
            DataSet dsData = null;
            // The default of 2 is replaced before every ShowUserList call: 3, 0 or 1, depending on
            // which user column has focus.
            int iTeamEstiType = 2;
            // One search helper, bound to the shared oTools, serves the order, internal status,
            // approval request, template and purpose lookups below.
            Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);
            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> listDetails = null;
            cDocument oGatewayDocument = null;
            try
            {
                // When no row is selected, all lookup and mapping work is skipped, but the
                // AcceptChanges after this block still runs.
                if (gvDocuments.SelectedRowsCount > 0)
                {

                    // The row handles come from the grid's focused view and are used only to check
                    // that the selection is not empty.
                    SelectedRows2 = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                    if (SelectedRows2 == null)
                        return;
                    // oData becomes a one-row snapshot of the focused row. ToTable copies the
                    // view's schema and rows, the rows are cleared, and the focused data row is
                    // imported. Branches read PROJECT_ID, IDOC_ID and similar fields from
                    // oData.Rows[0]; writing to this copy would not change the grid. The direct
                    // cast throws if the view's DataSource is not a DataView, and the catch below
                    // handles that.
                    oData = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    oData.Rows.Clear();
                    oData.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));
                    if (SelectedRows2.Length > 0)
                    {
                        // Only one branch runs, chosen by the FieldName of the focused column.
                        // With no focused column the method returns before any change.
                        GridColumn gColumn = gvDocuments.FocusedColumn;
                        if (gColumn == null)
                            return;
                        if (gColumn.FieldName == "PROJECT_NO")
                        {
                            #region "PROJECT_NO"
                            // Get_Order fills oDsCaptionDetails with the chosen order. Only a
                            // negative return counts as failure here, and its message becomes the
                            // exception text. The later lookups are stricter and require a return
                            // of exactly 1.
                            ireturnValue = oCommonSearch.Get_Order(ref oDsCaptionDetails, false, ref sErrorMsg, "", false);
                            if (ireturnValue < 0)
                                throw new Exception(sErrorMsg);
                            // With no tables the method returns, so nothing is written or mapped.
                            // With a table but no rows, control skips the cell updates and still
                            // reaches AcceptChanges.
                            if (oDsCaptionDetails == null || oDsCaptionDetails.Tables.Count == 0)
                            {
                                return;
                            }
                            else if (oDsCaptionDetails != null && oDsCaptionDetails.Tables.Count > 0 && oDsCaptionDetails.Tables[0].Rows.Count > 0)
                            {
                                // Number, description and id all come from the first returned row.
                                // ORDER_ID is converted through its string form, so an empty or
                                // non-numeric value throws FormatException and the user sees the
                                // catch message.
                                gvDocuments.SetFocusedRowCellValue(gcProNo, Convert.ToString(oDsCaptionDetails.Tables[0].Rows[0]["ORDER_NO"]));
                                gvDocuments.SetFocusedRowCellValue(gcProDesc, Convert.ToString(oDsCaptionDetails.Tables[0].Rows[0]["ORDER_DESCRIPTION"]));
                                gvDocuments.SetFocusedRowCellValue(gcProId, Convert.ToInt32(oDsCaptionDetails.Tables[0].Rows[0]["ORDER_ID"].ToString()));
                                string[] strSQLUser = new string[1];
                                DataSet dsuser = new DataSet();
                                // A new project can make the row's current area invalid. If
                                // ORDER_AREA has no row for the new ORDER_ID and the current area
                                // id, the three area cells are cleared. When GetData returns
                                // anything other than 1, the cells are left unchanged without any
                                // message.
                                ValidatingAreaCode(ref iOrderAreaId);
                                if (iOrderAreaId > 0)
                                {

                                    string[] strSQL = new string[1];
                                    DataSet dsAreaCode = new DataSet();
                                    // The filter is built from two integers, the ORDER_ID
                                    // converted to int and then back to text, and the area id.
                                    strSQL[0] = "*,SELECT* FROM ORDER_AREA WHERE ORDER_ID = " + Convert.ToInt32(oDsCaptionDetails.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString() + " AND ORD_AREA_ID = " + iOrderAreaId.ToString();
                                    ireturnValue = oTools.GetData(oTools.Native, strSQL, ref dsAreaCode, ref sErrorMsg);
                                    if (ireturnValue == 1 && dsAreaCode != null && dsAreaCode.Tables.Count > 0 && dsAreaCode.Tables[0].Rows.Count == 0)
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcAreaCodeID, DBNull.Value);
                                        gvDocuments.SetFocusedRowCellValue(gcAreaCode, DBNull.Value);
                                        gvDocuments.SetFocusedRowCellValue(gcAreaDescription, DBNull.Value);
                                    }




                                }
                                // The system code gets the same check as the area code: a system
                                // id that is not linked to the new order through ORDER_SYSTEM
                                // clears the system id, code and description cells.
                                ValidatingSystemCode(ref iOrderSysId);

                                if (iOrderSysId > 0)
                                {

                                    string[] strSQL = new string[1];
                                    DataSet dsSystem = new DataSet();
                                    strSQL[0] = "*,SELECT* FROM ORDER_SYSTEM WHERE ORDER_ID = " + Convert.ToInt32(oDsCaptionDetails.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString() + " AND ORD_SYS_ID = " + iOrderSysId.ToString();
                                    ireturnValue = oTools.GetData(oTools.Native, strSQL, ref dsSystem, ref sErrorMsg);
                                    if (ireturnValue == 1 && dsSystem != null && dsSystem.Tables.Count > 0 && dsSystem.Tables[0].Rows.Count == 0)
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcSystemID, DBNull.Value);
                                        gvDocuments.SetFocusedRowCellValue(gcSystemCode, DBNull.Value);
                                        gvDocuments.SetFocusedRowCellValue(gcSystemDesc, DBNull.Value);
                                    }



                                }
                                // PostEditor pushes any value still held in the active in-place
                                // editor into the grid before changes are accepted.
                                gvDocuments.PostEditor();
                            }
                            // AcceptChanges marks every row of oDsUpdateDetails as Unchanged, so
                            // from here on RowState no longer shows which rows were edited.
                            oDsUpdateDetails.AcceptChanges();
                            #endregion
                        }
                        else if (gColumn.FieldName == "TO_BE_REPLIED_BY_USERNAME")
                        {
                            #region "TO_BE_REPLIED_BY_USERNAME"
                            // The three user-name columns act only when iCorrespondence is 1. Each
                            // one calls ShowUserList with its own type code: 3 here, 0 and 1 in
                            // the next two branches.
                            if (iCorrespondence == 1)
                            {
                                iTeamEstiType = 3;
                                ShowUserList(iTeamEstiType);
                                oDsUpdateDetails.AcceptChanges();
                            }
                            #endregion
                        }
                        else if (gColumn.FieldName == "TOBEREPLY_BY_USER_NAME")
                        {
                            #region "TOBEREPLY_BY_USER_NAME"
                            if (iCorrespondence == 1)
                            {
                                iTeamEstiType = 0;
                                ShowUserList(iTeamEstiType);
                                oDsUpdateDetails.AcceptChanges();
                            }
                            #endregion
                        }
                        else if (gColumn.FieldName == "REPLY_EXPECTED_FROM_USER_NAME")
                        {
                            #region "REPLY_EXPECTED_FROM_USER_NAME"
                            if (iCorrespondence == 1)
                            {
                                iTeamEstiType = 1;
                                ShowUserList(iTeamEstiType);
                                oDsUpdateDetails.AcceptChanges();
                            }

                            #endregion
                        }
                        else if (gColumn.FieldName == "INT_APPR_STATUS_CODE")
                        {
                            #region "INT_APPR_STATUS_CODE"
                            // The status form object is created so that its iOrderId field can
                            // hold the project id that is passed to Get_InternalStatus.
                            sErrorMsg = string.Empty;
                            dsData = new DataSet();
                            Search.frmSelectInternalStatusCode oSsearch = new Search.frmSelectInternalStatusCode(ref oTools);
                            // When PROJECT_ID is empty, iOrderId keeps the value the form's
                            // constructor gave it. When it is non-empty but not numeric, TryParse
                            // sets it to 0.
                            if (oData.Rows[0]["PROJECT_ID"].ToString() != "")
                                int.TryParse(oData.Rows[0]["PROJECT_ID"].ToString(), out oSsearch.iOrderId);
                           
                            ireturnValue = oCommonSearch.Get_InternalStatus(ref dsData, ref sErrorMsg, oSsearch.iOrderId);
                            // Any return other than 1 is treated as failure, and sErrorMsg becomes
                            // the message shown to the user.
                            if (ireturnValue != 1)
                            {
                                throw new Exception(sErrorMsg);
                            }
                            if (dsData != null && dsData.Tables.Count != 0 && dsData.Tables[0].Rows.Count > 0)
                            {
                                // Code and description are trimmed and written only when
                                // non-empty, so an empty field in the result leaves the existing
                                // cell text as it is.
                                if (dsData.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString() != string.Empty)
                                {
                                    gvDocuments.SetFocusedRowCellValue(gcAppstatcodeint, dsData.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim());
                                }
                                if (dsData.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString() != string.Empty)
                                {
                                    gvDocuments.SetFocusedRowCellValue(gcAppstatDesc,dsData.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString().Trim());
                                }

                            }
                            else
                            {
                                // An empty result returns here, which skips AcceptChanges and the
                                // id mapping.
                                return;
                            }
                            oDsUpdateDetails.AcceptChanges();
                            #endregion
                        }
                        else if (gColumn.FieldName == "APP_STAT_CODE")
                        {
                            #region "APP_STAT_CODE"
                            // Approval status codes apply only to non-correspondence documents,
                            // that is, when iCorrespondence is 0.
                            if (iCorrespondence == 0)
                            {
                                dsData = new DataSet();
                                CWTools oCWToolsObj;
                                oCWToolsObj = new CWTools(ref oTools);
                                sErrorMsg = string.Empty;
                                // When PROJECT_ID or IDOC_ID is empty, the defaults of -2 and 0
                                // are passed to Get_ApprovalStatusCode as they are.
                                int iOrderId = -2;
                                int iDocId = 0;
                                int approvalPercent = 0;
                                // The focused-row snapshot is rebuilt in the same way as before
                                // the branch, so oData again holds the same single row.
                                oData = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                                oData.Rows.Clear();
                                oData.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));
                                if (oData == null)
                                    return;
                                if (oData.Rows.Count > 0)
                                {
                                    if (oData.Rows[0]["PROJECT_ID"].ToString() != string.Empty)
                                    {
                                        // Convert.ToInt32 throws on non-numeric text. Only an
                                        // empty value falls back to the default.
                                        iOrderId = Convert.ToInt32(oData.Rows[0]["PROJECT_ID"].ToString());
                                    }
                                    if (oData.Rows[0]["IDOC_ID"].ToString() != string.Empty)
                                    {
                                        iDocId = Convert.ToInt32(oData.Rows[0]["IDOC_ID"].ToString());
                                    }
                                    // The order and document ids drive Get_ApprovalStatusCode, and
                                    // its first result row supplies code, client code, description
                                    // and revision flag.
                                    ireturnValue = oCWToolsObj.Get_ApprovalStatusCode(iOrderId,iDocId, ref dsData, ref sErrorMsg, "", "");
                                    if (ireturnValue != 1)
                                    {
                                        throw new Exception(sErrorMsg);
                                    }
                                    if (dsData != null && dsData.Tables.Count != 0 && dsData.Tables[0].Rows.Count > 0)
                                    {
                                        // Each cell is written only when its source text is
                                        // non-empty, so an empty field in the result never clears
                                        // an existing value.
                                        if (dsData.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() != string.Empty)
                                        {
                                            gvDocuments.SetFocusedRowCellValue(gcAppstatCode,dsData.Tables[0].Rows[0]["APP_STAT_CODE"]);
                                        }
                                        int.TryParse(dsData.Tables[0].Rows[0]["APPR_PERCENT"].ToString(), out approvalPercent);
                                        if (dsData.Tables[0].Rows[0]["CLIENT_CODE"].ToString() != string.Empty)
                                        {
                                            gvDocuments.SetFocusedRowCellValue(gcAppstacodeClient,dsData.Tables[0].Rows[0]["CLIENT_CODE"]);
                                        }
                                        if (dsData.Tables[0].Rows[0]["DESCRIPTION"].ToString() != string.Empty)
                                        {
                                            gvDocuments.SetFocusedRowCellValue(gcAppStatDescommon,dsData.Tables[0].Rows[0]["DESCRIPTION"]);
                                        }
                                        // REV_REQ is reduced to a flag: "0" writes 0 and any other
                                        // integer, such as "2", writes 1. Nothing is written
                                        // unless both REV_REQ and APP_STAT_CODE are present.
                                        if (dsData.Tables[0].Rows[0]["REV_REQ"].ToString() != string.Empty && dsData.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() != string.Empty)
                                        {

                                            if (Convert.ToInt32(dsData.Tables[0].Rows[0]["REV_REQ"].ToString()) == 0)
                                            {
                                                gvDocuments.SetFocusedRowCellValue(gcRevReq, 0);
                                            }
                                            else
                                            {
                                                gvDocuments.SetFocusedRowCellValue(gcRevReq, 1);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        return;
                                    }

                                }
                                oDsUpdateDetails.AcceptChanges();
                            }
                            #endregion
                        }
                        else if (gColumn.FieldName == "APR_REQ_DESC")
                        {
                            #region "APR_REQ_DESC"
                            // The approval request lookup, like the approval status lookup,
                            // applies only when iCorrespondence is 0.
                            if (iCorrespondence == 0)
                            {
                                sErrorMsg = string.Empty;
                                dsData = new DataSet();
                                ireturnValue = oCommonSearch.Get_ApprovalRequest(ref dsData, ref sErrorMsg);
                                if (ireturnValue != 1)
                                {
                                    throw new Exception(sErrorMsg);
                                }
                                if (dsData != null && dsData.Tables.Count != 0 && dsData.Tables[0].Rows.Count > 0)
                                {
                                    // The description goes only to the focused row through the
                                    // grid.
                                    if (dsData.Tables[0].Rows[0]["APR_REQ_DESC"].ToString() != string.Empty)
                                        gvDocuments.SetFocusedRowCellValue(gcAppReDescsecond,dsData.Tables[0].Rows[0]["APR_REQ_DESC"]);
                                    if (dsData.Tables[0].Rows[0]["APR_REQ_CODE"].ToString() != string.Empty)
                                    {
                                        // The code is written straight into the DataRow of every
                                        // selected row. With three rows selected, all three get
                                        // the same APR_REQ_CODE, but only the focused row shows
                                        // the new description.
                                        foreach (int selectedRow in gvDocuments.GetSelectedRows())
                                        {
                                            DataRow dr = gvDocuments.GetDataRow(selectedRow);
                                            dr["APR_REQ_CODE"] = dsData.Tables[0].Rows[0]["APR_REQ_CODE"];
                                        }

                                    }

                                }
                                else
                                {
                                    return;
                                }
                                oDsUpdateDetails.AcceptChanges();
                            }
                            #endregion
                        }
                        else if (gColumn.FieldName == "TEMPLATE_NAME")
                        {
                            #region "TEMPLATE_NAME"
                            sErrorMsg = string.Empty;
                            // iLinkableTemplateID starts from the row's current TEMPLATE_ID, or 0
                            // if that does not parse, and is passed by ref, so
                            // Get_CharacteristicTempaltes can return the new id in the same
                            // variable.
                            int iLinkableTemplateID = 0;
                            string sTemplateDetails = string.Empty;
                            string sFileType = string.Empty;
                            int iOrderId = 0;
                            // iCharacteristicOption starts at -1 and is read after the call. The
                            // DWG block dialog below opens only when the call sets it to 1.
                            int iCharacteristicOption = -1;
                            oData = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                            oData.Rows.Clear();
                            oData.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));
                            if (oData == null)
                                return;
                            if (oData.Rows.Count > 0)
                            {
                                if (oData.Rows[0]["PROJECT_ID"].ToString() != string.Empty)
                                {
                                    iOrderId = Convert.ToInt32(oData.Rows[0]["PROJECT_ID"].ToString());
                                }
                                // FILE_TYPE is passed to the template search and later compared
                                // with ".DWG" using a case-sensitive match.
                                sFileType = oData.Rows[0]["FILE_TYPE"].ToString();

                                int.TryParse(oData.Rows[0]["TEMPLATE_ID"].ToString(), out iLinkableTemplateID);
                                // sFileFromDisk is a form field passed by ref, so the template
                                // search can change it for other code on the form.
                                ireturnValue = oCommonSearch.Get_CharacteristicTempaltes(ref iCharacteristicOption, -1, ref iLinkableTemplateID, ref sTemplateDetails, ref sFileFromDisk, iOrderId, sFileType, ref sErrorMsg);
                                if (ireturnValue != 1)
                                {
                                    throw new Exception(sErrorMsg);
                                }
                                // The template text goes only to the focused row, and only when
                                // the search returned some text.
                                if ((sTemplateDetails != string.Empty))
                                {
                                    gvDocuments.SetFocusedRowCellValue(gcTemplate, sTemplateDetails);
                                }
                                // A template id above 0 goes into every selected row's DataRow.
                                // Zero, which is what an empty or unparsable id gives, leaves all
                                // rows as they were.
                                if (iLinkableTemplateID > 0)
                                {
                                    foreach (int selectedRow in gvDocuments.GetSelectedRows())
                                    {
                                        DataRow dr = gvDocuments.GetDataRow(selectedRow);
                                        dr["TEMPLATE_ID"] = iLinkableTemplateID;
                                    }
                                }
                                // Only for ".DWG" files with characteristic option 1: the block
                                // insertion dialog opens unless BLOCK_INSERT_POSITION holds
                                // DONOT_SHOW = 1 for this document.
                                if (sFileType == ".DWG" && iCharacteristicOption == 1)
                                {

                                    DataSet dsDonotShow = new DataSet();
                                    // IDOC_ID is converted without an empty check, so an empty
                                    // value throws FormatException and ends in the catch block.
                                    iIdocId = Convert.ToInt32(oData.Rows[0]["IDOC_ID"].ToString());
                                    // The shared sSql array is reused for this one query, which is
                                    // built by concatenating the integer document id.
                                    sSql[0] = "*,SELECT DONOT_SHOW FROM BLOCK_INSERT_POSITION WHERE IDOC_ID=" + iIdocId;
                                    ireturnValue = oTools.GetData(oTools.Native, sSql, ref dsDonotShow, ref sErrorMsg);
                                    // The GetData return code is not tested, so only the rows in
                                    // dsDonotShow decide. No row means the dialog opens, and a row
                                    // with any value other than 1 also opens it.
                                    if (dsDonotShow != null && dsDonotShow.Tables.Count > 0 && dsDonotShow.Tables[0].Rows.Count > 0)
                                    {
                                        if (Convert.ToInt32(dsDonotShow.Tables[0].Rows[0]["DONOT_SHOW"].ToString()) != 1)
                                        {
                                            frmBlockInsertionPoints oBlockIns = new frmBlockInsertionPoints(iIdocId, ref oTools);
                                            oBlockIns.ShowDialog();
                                        }
                                    }
                                    else
                                    {
                                        frmBlockInsertionPoints oBlockIns = new frmBlockInsertionPoints(iIdocId, ref oTools);
                                        oBlockIns.ShowDialog();
                                    }
                                }



                            }
                            oDsUpdateDetails.AcceptChanges();
                            #endregion
                        }
                        else if (gColumn.FieldName == "CLIENT_PURPOSE")
                        {
                            #region "CLIENT_PURPOSE"
                            // Purpose selection applies only when iCorrespondence is 0.
                            // Get_AssocPurpose counts as successful on any positive return, and
                            // the first row's ASSOC_PURPOSE goes into the focused row.
                            if (iCorrespondence == 0)
                            {
                                DataSet dsPurpose = new DataSet();
                                sErrorMsg = string.Empty;

                                if (oCommonSearch.Get_AssocPurpose(ref dsPurpose, ref sErrorMsg) > 0)
                                {
                                    if (dsPurpose != null && dsPurpose.Tables.Count > 0 && dsPurpose.Tables[0].Rows.Count > 0)
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcClientPur, dsPurpose.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString());

                                    }
                                }
                            }
                            oDsUpdateDetails.AcceptChanges();
                            #endregion
                        }
                        else if (gColumn.FieldName == "CLIENT_COMMENTS")
                        {
                            #region "CLIENT_COMMENTS"
                            // The form's shared file dialog is set up each time to allow one
                            // existing file. If a file is chosen, its full path goes into the
                            // focused row's client comments cell, and Cancel leaves the cell as it
                            // was.
                            if (iCorrespondence == 0)
                            {


                                ofAd.RestoreDirectory = true;
                                ofAd.CheckFileExists = true;
                                ofAd.CheckPathExists = true;
                                ofAd.Multiselect = false;


                                if (ofAd.ShowDialog() != DialogResult.Cancel)
                                {

                                    gvDocuments.SetFocusedRowCellValue(gcClient_Comm, ofAd.FileName);
                                }
                            }
                            oDsUpdateDetails.AcceptChanges();
                            #endregion
                        }
                        else if (gColumn.FieldName == "LCS_STATUS")
                        {
                            #region "LCS_STATUS"
                            #endregion
                        }

                    }
                    // Id mapping pass: it visits every row of oDsUpdateDetails, not only the
                    // selected ones, and every grid column whose field exists in the table and
                    // holds non-empty text. Each such cell can trigger several DataTable.Select
                    // scans of the master table.
                    for (int iRow = 0; iRow < oDsUpdateDetails.Tables[0].Rows.Count; iRow++)
                    {
                        for (int iCol = 0; iCol < GridColCollection.Count; iCol++)
                        {
                            if (oDsUpdateDetails.Tables[0].Columns.Contains(GridColCollection[iCol].FieldName) && oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()!= string.Empty)
                            {
                                // The pass does nothing until GetLovMasterDetails has filled
                                // oDsLovMaster with at least one row.
                                if (oDsLovMaster != null && oDsLovMaster.Tables.Count > 0 && oDsLovMaster.Tables[0].Rows.Count > 0)
                                {
                                    string[] arrayOfMultiSelectColumns = null;
                                    // The first master row with a matching FIELD_NAME decides the
                                    // list type, and only LOV_TYPE "1" is processed. The field
                                    // name is placed in the filter without escaping.
                                    DataRow[] DrLovMaster = oDsLovMaster.Tables[0].Select("FIELD_NAME='"+ GridColCollection[iCol].FieldName +"'");

                                    if (DrLovMaster.Length > 0)
                                    {
                                        if (DrLovMaster[0]["LOV_TYPE"].ToString() == "1")
                                        {
                                            // The cell text is split on commas without trimming:
                                            // "A,B" gives ["A","B"], but "A, B" gives ["A"," B"].
                                            // When the first entry is "Not Applicable", the whole
                                            // cell is skipped.
                                            arrayOfMultiSelectColumns = oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString().Split(',');
                                            if (arrayOfMultiSelectColumns != null && arrayOfMultiSelectColumns.Length > 0 && arrayOfMultiSelectColumns[0].ToString() != "Not Applicable")
                                            {

                                                // A string column named after the field plus
                                                // "_LOV_ID" is added the first time it is needed.
                                                // This changes the schema of oDsUpdateDetails for
                                                // every row.
                                                if (!oDsUpdateDetails.Tables[0].Columns.Contains((GridColCollection[iCol].FieldName + "_LOV_ID")))
                                                {
                                                    oDsUpdateDetails.Tables[0].Columns.Add((GridColCollection[iCol].FieldName + "_LOV_ID"), typeof(string));

                                                }
                                                // If the table has a PROJECT_NO column, the lookups
                                                // below try project-specific values first. If it
                                                // does not, the single-value lookup in the else
                                                // branch is the only one used.
                                                if (oDsUpdateDetails.Tables[0].Columns.Contains("PROJECT_NO"))
                                                {
                                                    if (oDsUpdateDetails.Tables[0].Rows[iRow]["PROJECT_NO"].ToString() != "")
                                                    {
                                                        // A cell holding several values in a row that has a
                                                        // project number. The loop builds a quoted, escaped
                                                        // IN list: "A,B" becomes "'A','B'" in sConcatValue,
                                                        // with "A,B" kept in sConcatValue1.
                                                        if (arrayOfMultiSelectColumns != null && arrayOfMultiSelectColumns.Length > 1 && arrayOfMultiSelectColumns[0].ToString() != "Not Applicable")
                                                        {
                                                            string sConcatValue = string.Empty;
                                                            string sConcatValue1 = string.Empty;
                                                            string sConcatValue2= string.Empty;
                                                            string sConcatValue3 = string.Empty;
                                                            for (int iIndex = 0; iIndex < arrayOfMultiSelectColumns.Length; iIndex++)
                                                            {
                                                                if (sConcatValue == "")
                                                                {
                                                                    sConcatValue = "'" + oTools.CompileSQL(arrayOfMultiSelectColumns[iIndex].ToString()) + "'";
                                                                    sConcatValue1 = arrayOfMultiSelectColumns[iIndex].ToString();
                                                                }
                                                                else
                                                                {
                                                                    sConcatValue = sConcatValue + ",'" + oTools.CompileSQL(arrayOfMultiSelectColumns[iIndex].ToString()) + "'";
                                                                    sConcatValue1 = sConcatValue1 + "," + arrayOfMultiSelectColumns[iIndex].ToString();
                                                                }
                                                            }
                                                            // This filter matches on ORDER_NO, field and value
                                                            // list. The found ids and values are joined in the
                                                            // order Select returns them, and the cell is
                                                            // rewritten with the matched values only. For
                                                            // example, "A,B,X" with only A and B defined for the
                                                            // project becomes "A,B", and the id column gets both
                                                            // of their ids.
                                                            DataRow[] foundrows = oDsLovMaster.Tables[0].Select("ORDER_NO = '" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow]["PROJECT_NO"].ToString()) + "' AND FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE IN(" + sConcatValue + ")" );
                                                            if (foundrows.Length > 0 && foundrows[0].ToString() != "")
                                                            {
                                                                for (int iInIndex=0;iInIndex<foundrows.Length;iInIndex++)
                                                                {
                                                                    if (sConcatValue2 == "")
                                                                    {
                                                                        sConcatValue2 = foundrows[iInIndex]["LOV_ID"].ToString();
                                                                        sConcatValue3 = foundrows[iInIndex]["LOV_VALUE"].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        sConcatValue2 = sConcatValue2 +","+ foundrows[iInIndex]["LOV_ID"].ToString();
                                                                        sConcatValue3 = sConcatValue3 +"," + foundrows[iInIndex]["LOV_VALUE"].ToString();
                                                                    }

                                                                }
                                                                oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = sConcatValue2;
                                                                oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName] = sConcatValue3;
                                                            }
                                                            else
                                                            {
                                                                // When nothing matches for the project, the whole
                                                                // comma-joined text is looked up as one value in any
                                                                // project. It matches only a master value that
                                                                // equals that full text, and the first match's id is
                                                                // stored.
                                                                DataRow[] foundrows1 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "'");
                                                                if (foundrows1.Length > 0 && foundrows1[0].ToString() != "")
                                                                {
                                                                    oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows1[0]["LOV_ID"];
                                                                }

                                                            }
                                                        }

                                                        else
                                                        {
                                                            // A single value with a project: an exact value
                                                            // match within the row's ORDER_NO is tried first,
                                                            // and the first match's LOV_ID is stored.
                                                            DataRow[] foundrows = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "' AND ORDER_NO='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow]["PROJECT_NO"].ToString()) + "'");

                                                            if (foundrows.Length > 0 && foundrows[0].ToString() != "")
                                                            {
                                                                oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows[0]["LOV_ID"];
                                                            }
                                                            else
                                                            {
                                                                // Fallback with no project filter. It can match a
                                                                // value linked to another project or to none, whose
                                                                // ORDER_NO is null because of the master query's
                                                                // left joins.
                                                                DataRow[] foundrows1 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "'");
                                                                if (foundrows1.Length > 0 && foundrows1[0].ToString() != "")
                                                                {
                                                                    oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows1[0]["LOV_ID"];
                                                                }

                                                            }
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // PROJECT_NO exists but is empty for this row. Input
                                                        // values are de-duplicated by a comma-wrapped
                                                        // containment test: "A,B,A" becomes "'A','B'" and
                                                        // "A,B".
                                                        if (arrayOfMultiSelectColumns != null && arrayOfMultiSelectColumns.Length > 1 && arrayOfMultiSelectColumns[0].ToString() != "Not Applicable")
                                                        {
                                                            string sConcatValue = string.Empty;
                                                            string sConcatValue1 = string.Empty;
                                                            string sConcatValue2 = string.Empty;
                                                            string sConcatValue3 = string.Empty;
                                                            for (int iIndex = 0; iIndex < arrayOfMultiSelectColumns.Length; iIndex++)
                                                            {
                                                                if (sConcatValue == "")
                                                                {
                                                                    sConcatValue = "'" + oTools.CompileSQL(arrayOfMultiSelectColumns[iIndex].ToString())+ "'";
                                                                    sConcatValue1 = arrayOfMultiSelectColumns[iIndex].ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (!("," + sConcatValue1 + ",").Contains("," + arrayOfMultiSelectColumns[iIndex].ToString() + ","))
                                                                    {
                                                                        sConcatValue = sConcatValue + ",'"  + oTools.CompileSQL(arrayOfMultiSelectColumns[iIndex].ToString())+ "'";
                                                                        sConcatValue1 = sConcatValue1 +"," + arrayOfMultiSelectColumns[iIndex].ToString();
                                                                    }
                                                                }
                                                            }
                                                            // Without the ORDER_NO filter, a value linked to
                                                            // several projects appears once per link in the
                                                            // master table. The loop keeps only the first row
                                                            // for each LOV_VALUE, so each value adds one id.
                                                            DataRow[] foundrows = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE IN(" + sConcatValue + ")");
                                                            if (foundrows.Length > 0 && foundrows[0].ToString() != "")
                                                            {
                                                                for (int iInIndex = 0; iInIndex < foundrows.Length; iInIndex++)
                                                                {
                                                                    if (sConcatValue2 == "")
                                                                    {
                                                                        sConcatValue2 = foundrows[iInIndex]["LOV_ID"].ToString();
                                                                        sConcatValue3 = foundrows[iInIndex]["LOV_VALUE"].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!("," + sConcatValue3 + ",").Contains("," + foundrows[iInIndex]["LOV_VALUE"].ToString() + ","))
                                                                        {
                                                                            sConcatValue2 = sConcatValue2 + "," + foundrows[iInIndex]["LOV_ID"].ToString();
                                                                            sConcatValue3 = sConcatValue3 + "," + foundrows[iInIndex]["LOV_VALUE"].ToString();
                                                                        }
                                                                    }

                                                                }
                                                                oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = sConcatValue2;
                                                                // Here the cell is rewritten with the de-duplicated
                                                                // input list, including any value that was not
                                                                // found. The project path writes only the matched
                                                                // values.
                                                                oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName] = sConcatValue1;
                                                            }
                                                            else
                                                            {
                                                                DataRow[] foundrows1 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "'");
                                                                if (foundrows1.Length > 0 && foundrows1[0].ToString() != "")
                                                                {
                                                                    oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows1[0]["LOV_ID"];
                                                                }

                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A single value in a row with an empty project
                                                            // number: the first master row with the same field
                                                            // and value gives the id.
                                                            DataRow[] foundrows = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "'");
                                                            if (foundrows.Length > 0 && foundrows[0].ToString() != "")
                                                            {
                                                                oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows[0]["LOV_ID"];
                                                            }
                                                            else
                                                            {
                                                                DataRow[] foundrows2 = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "'");
                                                                if (foundrows2.Length > 0 && foundrows2[0].ToString() != "")
                                                                {
                                                                    oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows2[0]["LOV_ID"];
                                                                }

                                                            }

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The table has no PROJECT_NO column: the whole cell
                                                    // text, commas included, is looked up once, and the
                                                    // first match's LOV_ID is stored.
                                                    DataRow[] foundrows = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[iCol].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(oDsUpdateDetails.Tables[0].Rows[iRow][GridColCollection[iCol].FieldName].ToString()) + "'");
                                                    if (foundrows.Length > 0 && foundrows[0].ToString() != "")
                                                    {
                                                        oDsUpdateDetails.Tables[0].Rows[iRow][(GridColCollection[iCol].FieldName + "_LOV_ID")] = foundrows[0]["LOV_ID"];
                                                    }

                                                }
                                            }

                                        }


                                    }

                                }


                            }


                        }




                    }
                }
                // The final AcceptChanges also covers the LOV_ID values and rewritten cells from
                // the mapping pass. Early returns never reach it.
                oDsUpdateDetails.AcceptChanges();
            }
            catch (Exception eException)
            {
                // The user sees only the exception message in a warning box titled with the
                // application name.
                MessageBox.Show(eException.Message,oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // The full exception text is written to the error log. If logging itself
                    // fails, that failure is swallowed, so the message box is the only sign of the
                    // error.
                    oTools.ErrorLog(eException.ToString(), eException.Message, "Genealogy Options ", this.Name, " Document");
                   
                }
                catch
                { }
            }
            finally
            {
                // The finally block runs after early returns and after exceptions, and it only
                // drops the local references.
                oDsCaptionDetails = null;
                sSql = null;
                dsblock = null;
                SelectedRows2 = null;
                oData = null;
                oCommonSearch = null;
                oGatewayDocument = null;
                listDetails = null;
            }
        }

        /// <summary>
        /// Gets the LOV master details used by the LOV Search forms
        /// </summary>
        public void GetLovMasterDetails()
        {
            // Loads the list-of-values master table into the form field oDsLovMaster, which the
            // mapping pass in SaveRibuttonValue reads.
            try
            {
                string[] sSql = new string[1];
                string sErrorMsg = string.Empty;
                // The query returns one row per list value per linked project, restricted to
                // characteristics linked with OBJECT_TYPE 0. Values with no project link get null
                // ORDER_ID and ORDER_NO from the left joins. FIELD_NAME, LOV_TYPE, LOV_ID,
                // LOV_VALUE and ORDER_NO are the columns the mapping filters on.
                sSql[0] = "*,   SELECT DISTINCT CCM.CHAR_ID,CCM.CHAR_NAME,COT.FIELD_NAME,CCM.LOV_TYPE,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY,CPL.ORDER_ID,OM.ORDER_NO  \r\n                                    FROM CUSTOM_LOV_MSTR CLM INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0\r\n                                    left join CUSTOM_PROJECT_LOV CPL on CPL.LOV_ID=CLM.LOV_ID \r\n                                    LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=CPL.ORDER_ID ";
                // A return below 1 raises an exception that the empty catch absorbs. Callers get
                // no signal and must check oDsLovMaster themselves, as SaveRibuttonValue does
                // before mapping.
                if (oTools.GetData(oTools.Native, sSql, ref oDsLovMaster, ref sErrorMsg) < 1)
                    throw new System.ApplicationException(sErrorMsg);
            }
            catch
            {
 
            }



        }
    }
}
