/*
 * Event handlers for the bulk document grid that keep the focused row's dependent fields
 * consistent after an edit. The pattern starts by posting the active editor and committing
 * oDsGrid, then copies the focused row into a one-row table to read it. The real changes go to the
 * matching row in the grid's own dataset, found by its SRLNO value. Revision numbers are mapped to
 * internal revision ids through a revision-series table that is fetched once and cached in
 * oDsRevisionSeriesMapping. Changing the correspondence type or genealogy clears fields that no
 * longer apply, and clicks on the vendor columns are gated by EnableVendorDetails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Document;
using Nucleus_GateWay;
using WMsg;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using System.Data.OleDb;


namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        /// <summary>
        /// Resolves the internal revision id for the focused row's user revision number and stores
        /// it in USER_INT_REV_ID of the matching Documents row. The series id comes from LCS_REV_ID
        /// when present and otherwise from REV_ID. Rows with neither get a placeholder id.
        /// </summary>
        private void grdDocuments_Validated(object sender, EventArgs e)
        {
            DataTable lDt = new DataTable();
            // This array and lsInputs are never read in this handler.
            int[] lsWBSNodeId = new int[100];
            DataRow[] lDRForMapping = null;
            // Starts at -1 and keeps that value unless a mapping row is found. A row whose
            // revision cannot be mapped therefore gets -1 written to its USER_INT_REV_ID.
            int iMappingWSCorpId = -1;
            int iOldSrlNo = 0;
            string[] lsInputs = new string[1];
            int iTaskError = 0;
            List<DocumentRevisionSeriesDetails> lLstDocumentRevisionSeriesDetails = null;
            cDocument lcDocument = null;
            try
            {
                // The handler does nothing at all while bAddtoWrenchClick is set.
                if (bAddtoWrenchClick) return;
                // Posting the editor and committing first makes the in-progress cell value part of
                // the focused data row before it is copied.
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
                // ToTable gives a table with the focused view's columns. Clearing it and importing
                // only the focused row leaves a detached one-row copy, so later writes to lDt
                // never reach the grid.
                lDt = (((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable());
                lDt.Rows.Clear();
                lDt.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));
                if (lDt == null)
                    return;
                if (lDt.Rows.Count > 0)
                {
                    if (lDt.Rows[0]["LCS_REV_ID"].ToString() != string.Empty && lDt.Rows[0]["USER_REV_NO"].ToString() != string.Empty)
                    {
                        // The mapping set is loaded only when the cache is missing or empty. After
                        // one successful load, later validations reuse it without another call.
                        if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                        {
                            string sMessage = string.Empty;
                            lLstDocumentRevisionSeriesDetails = new List<DocumentRevisionSeriesDetails>();
                            lcDocument = new cDocument(ref oTools);
                            oDsRevisionSeriesMapping = new DataSet();
                            // AllMappings asks for every series mapping at once, so one cached set
                            // can serve any row's series id.
                            lLstDocumentRevisionSeriesDetails.Add(DocumentRevisionSeriesDetails.AllMappings);
                            if (lcDocument.GetDocumentRevisionSeries(lLstDocumentRevisionSeriesDetails, ref oDsRevisionSeriesMapping, ref sMessage) == ReturnCode_Nucleus.Successful)
                            {
                                iTaskError = 1;
                            }
                        }
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Looks for the mapping row with the row's series id and external
                            // revision number. Single quotes are doubled so that an apostrophe in
                            // the value stays inside the filter string literal; for example A'1
                            // becomes 'A''1'. Convert.ToInt32 throws on a non-numeric id, and the
                            // catch block logs it.
                            lDRForMapping = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(lDt.Rows[0]["LCS_REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO" + " ='" + lDt.Rows[0]["USER_REV_NO"].ToString().Replace("'", "''") + "'");
                            if (lDRForMapping.Length != 0)
                            {
                                // This updates only the detached copy. The grid row itself is
                                // updated through the SRLNO lookup below.
                                lDt.Rows[0]["USER_INT_REV_ID"] = Convert.ToInt32(lDRForMapping[0]["INTERNAL_REV_NO"].ToString());
                                lDt.AcceptChanges();
                                // TryParse sets the variable to 0 if INTERNAL_REV_NO is not
                                // numeric. That 0 then replaces the -1 default.
                                int.TryParse(lDRForMapping[0]["INTERNAL_REV_NO"].ToString(), out iMappingWSCorpId);
                            }
                            // SRLNO is the key that links the copy back to its row in the
                            // Documents table. A missing or non-positive serial number skips the
                            // write-back.
                            int.TryParse(lDt.Rows[0]["SRLNO"].ToString(), out iOldSrlNo);
                            if (iOldSrlNo > 0)
                            {
                                lDRForMapping = oDsGrid.Tables["Documents"].Select("SRLNO =" + iOldSrlNo.ToString());
                                if (lDRForMapping.Length != 0)
                                {
                                    // This writes the mapped id, or -1 when no mapping matched,
                                    // into the real grid row. AcceptChanges then commits it so the
                                    // row is not left marked as modified.
                                    lDRForMapping[0]["USER_INT_REV_ID"] = iMappingWSCorpId;
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }
                    }
                    else if (lDt.Rows[0]["REV_ID"].ToString() != string.Empty && lDt.Rows[0]["USER_REV_NO"].ToString() != string.Empty)
                    {
                        // This branch mirrors the LCS_REV_ID branch above, except that the series
                        // id is read from REV_ID. The same lazy load of the cached mapping set
                        // applies here.
                        if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                        {
                            string sMessage = string.Empty;
                            lLstDocumentRevisionSeriesDetails = new List<DocumentRevisionSeriesDetails>();
                            lcDocument = new cDocument(ref oTools);
                            oDsRevisionSeriesMapping = new DataSet();
                            lLstDocumentRevisionSeriesDetails.Add(DocumentRevisionSeriesDetails.AllMappings);
                            if (lcDocument.GetDocumentRevisionSeries(lLstDocumentRevisionSeriesDetails, ref oDsRevisionSeriesMapping, ref sMessage) == ReturnCode_Nucleus.Successful)
                            {
                                iTaskError = 1;
                            }
                        }
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Same filter as the LCS_REV_ID branch, built from REV_ID. Quotes in
                            // the user revision number are escaped the same way.
                            lDRForMapping = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(lDt.Rows[0]["REV_ID"].ToString()).ToString() + "AND EXTERNAL_REV_NO" + " ='" + lDt.Rows[0]["USER_REV_NO"].ToString().Replace("'", "''") + "'");
                            if (lDRForMapping.Length != 0)
                            {
                                lDt.Rows[0]["USER_INT_REV_ID"] = Convert.ToInt32(lDRForMapping[0]["INTERNAL_REV_NO"].ToString());
                                lDt.AcceptChanges();
                                int.TryParse(lDRForMapping[0]["INTERNAL_REV_NO"].ToString(), out iMappingWSCorpId);
                            }
                            int.TryParse(lDt.Rows[0]["SRLNO"].ToString(), out iOldSrlNo);
                            if (iOldSrlNo > 0)
                            {
                                lDRForMapping = oDsGrid.Tables["Documents"].Select("SRLNO =" + iOldSrlNo.ToString());
                                if (lDRForMapping.Length != 0)
                                {
                                    lDRForMapping[0]["USER_INT_REV_ID"] = iMappingWSCorpId;
                                    oDsGrid.AcceptChanges();
                                }
                            }
                        }
                    }

                    else
                    {
                        // No series id is present, so no lookup happens and iMappingWSCorpId is
                        // still -1 here. A row with a user revision number gets -1, and one
                        // without gets 0.
                        int.TryParse(lDt.Rows[0]["SRLNO"].ToString(), out iOldSrlNo);
                        if (iOldSrlNo > 0)
                        {
                            lDRForMapping = oDsGrid.Tables["Documents"].Select("SRLNO =" + iOldSrlNo.ToString());
                            if (lDRForMapping.Length != 0)
                            {
                                if (lDt.Rows[0]["USER_REV_NO"].ToString() != string.Empty)
                                {
                                    lDRForMapping[0]["USER_INT_REV_ID"] = iMappingWSCorpId;
                                }
                                else
                                {
                                    lDRForMapping[0]["USER_INT_REV_ID"] = 0;
                                }
                                oDsGrid.AcceptChanges();
                            }
                        }
                    }
                }
                // The editor is posted and the dataset committed again, so any edit made during
                // this handler also ends up in the Unchanged state.
                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                // Errors are only logged and no message is shown. The inner empty catch keeps a
                // failure in the logger from escaping the event handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                lsWBSNodeId = null;
                lDt = null;
                lcDocument = null;
                lLstDocumentRevisionSeriesDetails = null;
            }
        }

        /// <summary>
        /// Opens the user picker for the to-be-replied-by cell through ShowUserList, passing mode
        /// 3. If that throws, the error is logged and message M_4325 is shown to the user.
        /// </summary>
        private void RPIbtnTobeRepliedBy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                ShowUserList(3);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
                MessageBox.Show(MsgManager.GetMessage("M_4325"), oTools.ApplicationName,
                   MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }
        /// <summary>
        /// When the correspondence-type editor loses focus, clears the fields that belong to the
        /// opposite direction. OUTGOING clears the reply-expected and receipt fields, and INCOMING
        /// clears the issue and revision-date fields. Any other value, or an empty one, leaves the
        /// row untouched.
        /// </summary>
        private void ricboCorresponType_Leave(object sender, EventArgs e)
        {
            System.Data.DataTable lDt = new System.Data.DataTable();
            string sMaxCorrNumber = string.Empty;
            string sErrorDesc = string.Empty;
            DataRow[] lDrResult = null;
            try
            {

                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
                lDt = (((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable());
                lDt.Rows.Clear();
                // A detached copy of the focused row is used only to read SRLNO. Edits go to the
                // dataset row found below.
                lDt.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));
                if (lDt == null)
                    return;
                if (lDt.Rows.Count > 0)
                {
                    // The row is looked up in oDsGrid.Tables[1] by serial number. An empty SRLNO
                    // makes Convert.ToInt32 throw, which is logged in the catch block.
                    lDrResult = oDsGrid.Tables[1].Select("SRLNO=" + Convert.ToInt32(lDt.Rows[0]["SRLNO"].ToString()).ToString());
                    if (lDrResult.Length == 0)
                        return;
                    if (lDrResult[0]["CORRESPONDENCE_TYPE"] != System.DBNull.Value && lDrResult[0]["CORRESPONDENCE_TYPE"].ToString() != string.Empty)
                    {
                        // The value is upper-cased so that a value such as Outgoing still matches
                        // the comparisons below.
                        sMaxCorrNumber = lDrResult[0]["CORRESPONDENCE_TYPE"].ToString().ToUpper();
                    }
                    if (sMaxCorrNumber == "OUTGOING")
                    {
                        // Each column is checked before it is cleared, so a layout without one of
                        // these columns is skipped instead of throwing.
                        if (lDrResult[0].Table.Columns.Contains("EXPECTED_REPLY_DATE"))
                            lDrResult[0]["EXPECTED_REPLY_DATE"] = System.DBNull.Value;
                        if (lDrResult[0].Table.Columns.Contains("TO_BE_REPLIED_BY_USERNAME"))
                            lDrResult[0]["TO_BE_REPLIED_BY_USERNAME"] = System.DBNull.Value;
                        if (lDrResult[0].Table.Columns.Contains("RECEIPT_DATE"))
                            lDrResult[0]["RECEIPT_DATE"] = System.DBNull.Value;
                        // Commits the cleared values so the row does not stay flagged as modified.
                        oDsGrid.Tables["Documents"].AcceptChanges();
                    }

                    else if (sMaxCorrNumber == "INCOMING")
                    {
                        if (lDrResult[0].Table.Columns.Contains("REPLY_EXPECTED_FROM_USER_NAME"))
                            lDrResult[0]["REPLY_EXPECTED_FROM_USER_NAME"] = System.DBNull.Value;
                        if (lDrResult[0].Table.Columns.Contains("TOBEREPLY_BY_USER_NAME"))
                            lDrResult[0]["TOBEREPLY_BY_USER_NAME"] = System.DBNull.Value;
                        if (lDrResult[0].Table.Columns.Contains("EXPECTED_REV_DATE"))
                            lDrResult[0]["EXPECTED_REV_DATE"] = System.DBNull.Value;
                        if (lDrResult[0].Table.Columns.Contains("CORR_ISSUE_DATE"))
                            lDrResult[0]["CORR_ISSUE_DATE"] = System.DBNull.Value;
                        oDsGrid.Tables["Documents"].AcceptChanges();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                sErrorDesc = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }
                return;
            }
            finally
            {
                lDt = null;
            }
        }

        /// <summary>
        /// Reads DOC_ORIGIN_CODE for a genealogy key and parses it into iOriginType. A key of 0 or
        /// less, a failed query or no matching row leaves the caller's value unchanged. A
        /// non-numeric code sets it to 0, because TryParse assigns its out value even on failure.
        /// </summary>
        private void CheckGenealogyOrigin(int iGenoKey, ref int iOriginType)
        {
            string[] lsInputs = new string[1];
            DataSet lDsData = new DataSet();
            string lsErrorMsg = string.Empty;
            int iReturnCode = -1;
            try
            {
                if (iGenoKey > 0)
                {
                    // The query text is passed as the only element of the input array that
                    // oTools.GetData expects.
                    lsInputs[0] = "*, SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();
                    iReturnCode = oTools.GetData(oTools.Native, lsInputs, ref lDsData, ref lsErrorMsg);
                    if (iReturnCode == (int)ReturnCode_Nucleus.Successful)
                    {
                        if (lDsData != null && lDsData.Tables.Count > 0 && lDsData.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(lDsData.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iOriginType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same lookup as the integer overload, but it returns the raw DOC_ORIGIN_CODE text without
        /// parsing it. The same no-key and no-row cases leave sOriginType unchanged.
        /// </summary>
        private void CheckGenealogyOrigin(int iGenoKey, ref string sOriginType)
        {
            string[] lsInputs = new string[1];
            DataSet lDsData = new DataSet();
            string lsErrorMsg = string.Empty;
            int iReturnCode = -1;
            try
            {
                if (iGenoKey > 0)
                {
                    lsInputs[0] = "*, SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();
                    iReturnCode = oTools.GetData(oTools.Native, lsInputs, ref lDsData, ref lsErrorMsg);
                    if (iReturnCode == (int)ReturnCode_Nucleus.Successful)
                    {
                        if (lDsData != null && lDsData.Tables.Count > 0 && lDsData.Tables[0].Rows.Count > 0)
                        {
                            sOriginType = lDsData.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        
        /// <summary>
        /// When the genealogy selector loses focus, clears the external agency transmittal number
        /// and receipt date unless iDOcOriginType is 1. The row is committed either way.
        /// </summary>
        private void ribtnSelectGenealogy_Leave(object sender, EventArgs e)
        {
            System.Data.DataTable lDt = new System.Data.DataTable();
            string sErrorDesc = string.Empty;
            DataRow[] lDrResult = null;
            try
            {

                gvDocuments.PostEditor();
                oDsGrid.AcceptChanges();
                lDt = (((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable());
                lDt.Rows.Clear();
                lDt.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));
                if (lDt == null)
                    return;
                if (lDt.Rows.Count > 0)
                {
                    // Same SRLNO lookup as the correspondence-type handler. A missing match
                    // returns before anything is cleared or committed.
                    lDrResult = oDsGrid.Tables[1].Select("SRLNO=" + Convert.ToInt32(lDt.Rows[0]["SRLNO"].ToString()).ToString());
                    if (lDrResult.Length == 0)
                        return;
                    // iDOcOriginType is a form field set elsewhere, so this handler relies on it
                    // already reflecting the genealogy just chosen.
                    if (iDOcOriginType != 1)
                    {
                        if (lDrResult[0].Table.Columns.Contains("EXT_AGENCY_TRN_NO"))
                            lDrResult[0]["EXT_AGENCY_TRN_NO"] = System.DBNull.Value;
                        if (lDrResult[0].Table.Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE"))
                            lDrResult[0]["EXT_AGENCY_TRN_RCPT_DATE"] = System.DBNull.Value;
                    }
                    
                    oDsGrid.Tables["Documents"].AcceptChanges();
                }
                return;
            }
            catch (Exception ex)
            {
                sErrorDesc = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }
                return;
            }
            finally
            {
                lDt = null;
            }


        }

        /// <summary>
        /// Before the user edits the external agency columns, asks EnableVendorDetails whether
        /// vendor details may be entered. If not, its message is shown as a warning.
        /// </summary>
        private void gvDocuments_MouseDown(object sender, MouseEventArgs e)
        {
            string sMessage = string.Empty;
            int iReturnCode = -1;
            try
            {
                // In bulk attach to multiple tasks with the second match option selected, the
                // check is skipped entirely.
                if (bBulkAttachDocsToMultyTasks && cmbMatch.SelectedIndex == 1)
                    return;
                // Both vendor columns trigger the same check. Any other column leaves iReturnCode
                // at -1 and sMessage empty, so no warning appears.
                if ((this.gvDocuments.FocusedColumn).Name == "gcExtAgncyRecptDate")
                {
                    iReturnCode = EnableVendorDetails(ref sMessage);
                }
                if ((this.gvDocuments.FocusedColumn).Name == "gcExtAgncyTransmNum")
                {
                    iReturnCode = EnableVendorDetails(ref sMessage);
                }

                // A warning needs both a non-1 return code and a message. A failure that comes
                // back without any text is silently ignored.
                if (iReturnCode != 1 && sMessage != string.Empty)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // A null FocusedColumn would throw above; that error and any other are only
                    // logged, with no message shown to the user.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

    }



}
