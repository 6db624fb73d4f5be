/*
 * Handles the lookup buttons on the bulk document grid: choosing a project (order), a genealogy
 * and a lifecycle status for the document rows. The project button either clears the focused row's
 * project, area, system and lifecycle cells and refills its revision from the genealogy series or
 * the default series, or runs an order search. After a search it checks the row's lifecycle
 * status, area and system against the chosen order and clears the ones that do not belong. It then
 * writes the order and its internal revision series into the row. Three private readers take
 * LCS_STATUS, AREACODE_ID and SYSTEM_ID from the focused row, and every handler writes through
 * gvDocuments and commits to the shared oDsGrid with AcceptChanges. AssignWorkflow and the
 * expected reply date are recomputed after a project or status change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using Nucleus_GateWay;
using WMsg;
using Search;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using System.Threading.Tasks;
using DevExpress.XtraGrid.Views.Base;
using ReturnCode_Nucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus;
using DocumentRevisionSeriesDetails = Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails;
namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region Private Methods

        /// <summary>
        /// Reads LCS_STATUS from the focused row into sSTATUS_CODE. With no selection, the
        /// value passed in is left unchanged. ToTable keeps the grid's columns, so clearing its
        /// rows and importing the one row gives a single-row table with the same schema. Errors are
        /// logged and swallowed, and the caller never learns of them.
        /// </summary>
        private void ValidatingLCS(ref string sSTATUS_CODE)
        {
            int[] iselected;
            DataTable dtfiltered;
            iselected = new int[100];
            dtfiltered = new DataTable();

            try
            {
                // The guard only checks that some row is selected; the value read below comes from
                // the focused row, which need not be one of the selected rows.
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    iselected = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                    if (iselected == null)
                        return;
                    if (iselected.Length <= 0)
                        return;

                    dtfiltered = new DataTable();
                    // If the focused view is not bound to a DataView, this cast throws and the
                    // catch below logs it, so the caller's value stays as it was.
                    dtfiltered = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    dtfiltered.Rows.Clear();
                    dtfiltered.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(((GridView)grdDocuments.FocusedView).FocusedRowHandle));

                    if (dtfiltered.Rows.Count > 0)
                    {
                        // ToString turns DBNull into an empty string, so a row without a status
                        // gives "", which the project handler treats as having no status to check.
                        sSTATUS_CODE = dtfiltered.Rows[0]["LCS_STATUS"].ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    // The inner try keeps a failure inside the logger from escaping, so a broken
                    // log never reaches the grid event.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Reads AREACODE_ID from the focused row. Int32.TryParse writes 0 when the cell is
        /// not a number, replacing the caller's initial value, for example -1 becomes 0. Errors are
        /// logged and swallowed.
        /// </summary>
        private void ValidatingAreaCode(ref int iArea_ID)
        {
            int[] iselected;
            DataTable dtfiltered;
            iselected = new int[100];
            dtfiltered = new DataTable();

            try
            {
                // The guard and the one-row copy work as in ValidatingLCS; only the column read
                // differs.
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    iselected = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                    if (iselected == null)
                        return;
                    if (iselected.Length <= 0)
                        return;

                    dtfiltered = new DataTable();
                    dtfiltered = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    dtfiltered.Rows.Clear();
                    dtfiltered.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(((GridView)grdDocuments.FocusedView).FocusedRowHandle));
                    if (dtfiltered.Rows.Count > 0)
                    {
                        // For example, "12" gives 12, and an empty or DBNull cell gives 0. The
                        // caller acts only on values above 0, so 0 and the initial -1 both skip
                        // the area check.
                        Int32.TryParse(dtfiltered.Rows[0]["AREACODE_ID"].ToString(), out iArea_ID);
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Reads SYSTEM_ID from the focused row, following the same rules as
        /// ValidatingAreaCode: an unparsable value becomes 0 and errors are logged only.
        /// </summary>
        private void ValidatingSystemCode(ref int iSystem_ID)
        {
            int[] iselected;
            DataTable dtfiltered;
            iselected = new int[100];
            dtfiltered = new DataTable();

            try
            {
                // This uses the same guard and one-row copy as ValidatingAreaCode.
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    iselected = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                    if (iselected == null)
                        return;
                    if (iselected.Length <= 0)
                        return;

                    dtfiltered = new DataTable();
                    dtfiltered = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    dtfiltered.Rows.Clear();
                    dtfiltered.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(((GridView)grdDocuments.FocusedView).FocusedRowHandle));

                    if (dtfiltered.Rows.Count > 0)
                    {
                        // A non-numeric or empty SYSTEM_ID gives 0, which the project handler
                        // treats as having no system to check against the order.
                        Int32.TryParse(dtfiltered.Rows[0]["SYSTEM_ID"].ToString(), out iSystem_ID);
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }

        #endregion
        #region Events

        // Project lookup
        private void ribtnProjectSelector_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // -1 marks "not read"; the order area and order system checks below run only when the
            // readers return a value above 0.
            int iRel_area = -1;
            int iRel_sys = -1;

            // This stays empty unless the focused row carries a lifecycle status, and the empty
            // value skips the whole lifecycle check against the new order.
            string sSTATUS_CODE = string.Empty;

            string sErrorMess = string.Empty;
            int iRetVal = -1;
            string[] sSql = new string[3];
            DataSet dsOrder = new DataSet();
            // -1 is what GetGenealogyRevisionSeries receives when the row has no
            // DOCUMENT_GENEALOGYID.
            int iGENEALOGY_DOCID = -1;
            CommomSearch oSearch = new CommomSearch(ref oTools);

            #region Defining Document Revision series
            List<DocumentRevisionSeriesDetails> oFilterTypes = null;
            cDocument oDocument = null;
            DataSet oDT;
            #endregion

            #region Genealogy
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            DataSet oDs = null;
            int iLowestRevNo = 0;
            #endregion

            try
            {
                // Both buttons need at least one selected row, but every read and write below
                // targets the focused row. Button kinds other than Down and Ellipsis do nothing.
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    DataTable oDt;
                    switch (e.Button.Kind)
                    {
                        case DevExpress.XtraEditors.Controls.ButtonPredefines.Down:

                            // The Down button resets the row to "no project": project id -2, area,
                            // system and lifecycle series ids -1, and user revision id 0. The -2
                            // matches the value the lifecycle handler passes when a row has no
                            // project.
                            gvDocuments.SetFocusedRowCellValue(gcProNo, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcProDesc, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcProId, -2);
                            gvDocuments.SetFocusedRowCellValue(gcAreaCode, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcAreaDesc, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcAreaCodeID, -1);
                            gvDocuments.SetFocusedRowCellValue(gcSystemCode, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcSystemDesc, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcSystemID, -1);
                            gvDocuments.SetFocusedRowCellValue(gcLcsRevid, -1);
                            gvDocuments.SetFocusedRowCellValue(gcUserRevNo, DBNull.Value);
                            gvDocuments.SetFocusedRowCellValue(gcUserrevid, 0);
                            gvDocuments.SetFocusedRowCellValue(gcLcsStCode, string.Empty);
                            gvDocuments.SetFocusedRowCellValue(gcLcsStatus, string.Empty);

                            #region Genealogy Series

                            // The focused row is copied into a one-row table with the grid's
                            // schema, the same way the Validating readers do it, so its genealogy
                            // id can be read.
                            oDt = new DataTable();
                            oDt = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                            oDt.Rows.Clear();
                            oDt.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(((GridView)grdDocuments.FocusedView).FocusedRowHandle));

                            // When no row was copied, the handler stops here without PostEditor or
                            // AcceptChanges, so the cleared cells are not committed by this call.
                            if (oDt == null || oDt.Rows.Count == 0)
                                return;

                            // An empty genealogy id leaves -1. Any other value must be numeric,
                            // because Convert.ToInt32 throws and the outer catch then shows the
                            // generic error message.
                            if (oDt.Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != "")
                            {
                                iGENEALOGY_DOCID = Convert.ToInt32(oDt.Rows[0]["DOCUMENT_GENEALOGYID"].ToString());
                            }
                            // The branch below depends only on whether the returned dataset has
                            // rows, not on the return code.
                            iRetVal = oDocumentTools.GetGenealogyRevisionSeries(iGENEALOGY_DOCID, ref iLowestRevNo, ref oDs, ref sErrorMess);

                            // If the genealogy has a series, its first row is used. Otherwise the
                            // default revision series is loaded as a fallback.
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                // An empty REVISION_SERIES_ID leaves the row's revision cells as
                                // they were.
                                if (oDs.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString() != "")
                                {
                                    #region 248. Collaborate users cannot see Revisions
                                    // GENO_TYPE "0" shows the external revision number, while any
                                    // other number or an empty string blanks it. For example, "0"
                                    // gives EXTERNAL_REV_NO and "1" or "" gives DBNull.
                                    string userTypeId = gvDocuments.GetFocusedRowCellValue("GENO_TYPE").ToString();

                                    if (userTypeId.Length > 0 && (Convert.ToInt32(userTypeId) == 0))
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcRevNo, oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString());
                                    }
                                    else
                                        gvDocuments.SetFocusedRowCellValue(gcRevNo, DBNull.Value);

                                    #endregion

                                    // The revision id and the internal revision number are written
                                    // whatever GENO_TYPE is; only the visible revision number
                                    // depends on it.
                                    gvDocuments.SetFocusedRowCellValue(gcRevid, Convert.ToInt32(oDs.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString()));
                                    gvDocuments.SetFocusedRowCellValue(gcRevIntID, Convert.ToInt32(oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString()));
                                }
                            }
                            else
                            {
                                // The default series names its id column REV_SERIES_ID, while the
                                // genealogy series uses REVISION_SERIES_ID, so the two branches
                                // read different columns.
                                iRetVal = oDocumentTools.DefaultRevisionSeries(ref oDs);

                                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                                {
                                    #region 248. Collaborate users cannot see Revisions
                                    string userTypeId = gvDocuments.GetFocusedRowCellValue("GENO_TYPE").ToString();

                                    if (userTypeId.Length > 0 && (Convert.ToInt32(userTypeId) == 0))
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcRevNo, oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString());
                                    }
                                    else
                                        gvDocuments.SetFocusedRowCellValue(gcRevNo, DBNull.Value);

                                    #endregion

                                    gvDocuments.SetFocusedRowCellValue(gcRevid, Convert.ToInt32(oDs.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()));
                                    gvDocuments.SetFocusedRowCellValue(gcRevIntID, Convert.ToInt32(oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString()));
                                }
                            }

                            // PostEditor pushes any open in-place editor value into the row first,
                            // so that AcceptChanges, which marks every oDsGrid row as unchanged,
                            // includes it.
                            gvDocuments.PostEditor();
                            oDsGrid.AcceptChanges();

                            break;
                        #endregion

                        case DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis:

                            #region Task#202208021 - When new document created for released order, revisions to be added automatically basing on project template

                            // When documents are being added for a released transmittal, the
                            // search is tied to that transmittal's order. Without a positive order
                            // id the handler shows a message and stops before searching.
                            if (bNewDocForReleaseTransmittal == true)
                            {
                                oSearch.bFromRelTransDocAdd = true;
                                oSearch.iRelTransOrderId = iOrderIdFromTransmittal;

                                if (iOrderIdFromTransmittal <= 0)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_9536"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }

                            #endregion

                            // A negative result is turned into an exception so the catch below
                            // logs it and shows the generic project message.
                            iRetVal = oSearch.Get_Order(ref dsOrder, false, ref sErrorMess);

                            if (iRetVal < 0)
                                throw new Exception(sErrorMess);


                            // A null result ends the handler with the row unchanged.
                            if (dsOrder == null)
                            {
                                return;
                            }

                            // Only the first row of dsOrder is used as the chosen order in every
                            // step that follows.
                            if (dsOrder != null && dsOrder.Tables.Count > 0 && dsOrder.Tables[0].Rows.Count > 0)
                            {
                                sSql[0] = string.Empty;
                                DataSet oDsTemplate = new DataSet();

                                // The status is read before any cell is changed, so the check
                                // compares the row's existing status with the new order's
                                // lifecycle list.
                                ValidatingLCS(ref sSTATUS_CODE);

                                if (sSTATUS_CODE.Length > 0)
                                {
                                    cProject oReleased = new cProject(ref oTools);
                                    ReturnCode_Nucleus oRetvalue = ReturnCode_Nucleus.status_failed;
                                    string sLCSStatus = string.Empty;
                                    DataSet oLcsdataset = new DataSet();
                                    // This gets the chosen order's lifecycle statuses for the
                                    // logged-in user. ORDER_ID is converted through its string
                                    // form, so a non-numeric value throws into the outer catch.
                                    oRetvalue = oReleased.GetGroupWiseLCSForProject(Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()), oTools.LoginName, ref oLcsdataset, ref sErrorMess);

                                    // The failure message is only shown; processing goes on with
                                    // whatever oLcsdataset holds.
                                    if (oRetvalue == ReturnCode_Nucleus.status_failed)
                                    {
                                        MessageBox.Show(sErrorMess, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }

                                    // An order with no lifecycle statuses at all clears the row's
                                    // lifecycle cells, using the same sentinels as the Down
                                    // button.
                                    if (oLcsdataset != null && oLcsdataset.Tables.Count > 0 && oLcsdataset.Tables[0].Rows.Count == 0)
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcLcsRevid, -1);
                                        gvDocuments.SetFocusedRowCellValue(gcUserRevNo, DBNull.Value);
                                        gvDocuments.SetFocusedRowCellValue(gcUserrevid, 0);
                                        gvDocuments.SetFocusedRowCellValue(gcLcsStCode, string.Empty);
                                        gvDocuments.SetFocusedRowCellValue(gcLcsStatus, string.Empty);
                                    }
                                    else if (oLcsdataset != null && oLcsdataset.Tables.Count > 0 && oLcsdataset.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] oRows = null;
                                        // When some statuses are flagged IS_EXISTS = 1, the row's
                                        // status must be one of those. Otherwise it may match any
                                        // status of the order. For example, with rows A (IS_EXISTS
                                        // 1) and B (IS_EXISTS 0), status B is cleared. If no row
                                        // had the flag, B would be kept.
                                        oRows = oLcsdataset.Tables[0].Select(" IS_EXISTS = 1");
                                        if (oRows != null && oRows.Length > 0)
                                        {
                                            DataRow[] oExistRow = oLcsdataset.Tables[0].Select("STATUS_CODE = '" + sSTATUS_CODE + "' AND IS_EXISTS  = 1");
                                            if (oExistRow != null && oExistRow.Length == 0)
                                            {
                                                gvDocuments.SetFocusedRowCellValue(gcLcsRevid, -1);
                                                gvDocuments.SetFocusedRowCellValue(gcUserRevNo, DBNull.Value);
                                                gvDocuments.SetFocusedRowCellValue(gcUserrevid, 0);
                                                gvDocuments.SetFocusedRowCellValue(gcLcsStCode, string.Empty);
                                                gvDocuments.SetFocusedRowCellValue(gcLcsStatus, string.Empty);
                                            }
                                        }
                                        else if (oRows != null && oRows.Length == 0)
                                        {
                                            DataRow[] oAllRows = oLcsdataset.Tables[0].Select("STATUS_CODE = '" + sSTATUS_CODE + "'");
                                            if (oAllRows != null && oAllRows.Length == 0)
                                            {
                                                gvDocuments.SetFocusedRowCellValue(gcLcsRevid, -1);
                                                gvDocuments.SetFocusedRowCellValue(gcUserRevNo, DBNull.Value);
                                                gvDocuments.SetFocusedRowCellValue(gcUserrevid, 0);
                                                gvDocuments.SetFocusedRowCellValue(gcLcsStCode, string.Empty);
                                                gvDocuments.SetFocusedRowCellValue(gcLcsStatus, string.Empty);
                                            }
                                        }
                                    }
                                }

                                // The row's area is kept only if it belongs to the chosen order in
                                // ORDER_AREA; the query below checks this.
                                ValidatingAreaCode(ref iRel_area);

                                if (iRel_area > 0)
                                {
                                    sSql = new string[1];
                                    DataSet dsRelDocs = new DataSet();
                                    sSql[0] = "*,SELECT* FROM ORDER_AREA " +
                                                    " WHERE ORDER_ID = " +
                                                    Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString() +
                                                    " AND ORD_AREA_ID = " + iRel_area.ToString();

                                    iRetVal = oTools.GetData(oTools.Native, sSql, ref dsRelDocs, ref sErrorMess);
                                    // Only a return of 1 counts as a usable answer. Any other
                                    // result leaves the area cells untouched.
                                    if (iRetVal == 1)
                                    {
                                        if (dsRelDocs != null && dsRelDocs.Tables.Count > 0 && dsRelDocs.Tables[0].Rows.Count == 0)
                                        {
                                            // An area missing from the order is cleared with
                                            // DBNull, unlike the empty string and -1 the Down
                                            // button writes.
                                            gvDocuments.SetFocusedRowCellValue(gcAreaCodeID, DBNull.Value);
                                            gvDocuments.SetFocusedRowCellValue(gcAreaCode, DBNull.Value);
                                            gvDocuments.SetFocusedRowCellValue(gcAreaDesc, DBNull.Value);
                                        }
                                    }
                                }

                                // The row's system gets the same check against ORDER_SYSTEM for
                                // the chosen order.
                                ValidatingSystemCode(ref iRel_sys);

                                if (iRel_sys > 0)
                                {
                                    sSql = new string[1];
                                    DataSet dsRelDocs = new DataSet();
                                    sSql[0] = "*,SELECT* FROM ORDER_SYSTEM " +
                                                    " WHERE ORDER_ID = " +
                                                    Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString() +
                                                    " AND ORD_SYS_ID = " + iRel_sys.ToString();

                                    iRetVal = oTools.GetData(oTools.Native, sSql, ref dsRelDocs, ref sErrorMess);
                                    if (iRetVal == 1)
                                    {
                                        if (dsRelDocs != null && dsRelDocs.Tables.Count > 0 && dsRelDocs.Tables[0].Rows.Count == 0)
                                        {
                                            gvDocuments.SetFocusedRowCellValue(gcSystemID, DBNull.Value);
                                            gvDocuments.SetFocusedRowCellValue(gcSystemCode, DBNull.Value);
                                            gvDocuments.SetFocusedRowCellValue(gcSystemDesc, DBNull.Value);
                                        }
                                    }
                                }

                                // iSelectedTemplateID is form state. The template is looked up
                                // only when one is selected, and otherwise oDsTemplate stays empty
                                // so the next block is skipped.
                                if (iSelectedTemplateID > 0)
                                {
                                    sSql[0] = "*,SELECT* FROM ORDER_DOC_TEMPLATES WHERE TEMPLATE_ID = " + iSelectedTemplateID.ToString();
                                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsTemplate, ref sErrorMess);
                                }

                                // The template check runs only when the template lookup returned
                                // at least one row.
                                if (iRetVal > 0 && oDsTemplate != null && oDsTemplate.Tables.Count > 0 && oDsTemplate.Tables[0].Rows.Count > 0)
                                {
                                    if (iSelectedTemplateID > 0)
                                    {
                                        #region Condition for Template ID of Revisions

                                        // If the chosen order differs from iSelectedOrderID, the
                                        // selected template must also belong to the chosen order.
                                        // For example, with order 10 selected, order 12 chosen and
                                        // template 5, a lookup for ORDER_ID 12 with TEMPLATE_ID 5
                                        // that returns nothing shows the message and stops. Any
                                        // lifecycle, area or system cells already cleared stay
                                        // cleared, while the project cells are not written.
                                        if (iSelectedOrderID != Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()))
                                        {
                                            oDsTemplate = new DataSet();
                                            sSql = new string[1];

                                            sSql[0] = "*,SELECT* FROM ORDER_DOC_TEMPLATES WHERE ORDER_ID = "
                                                        + Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString()
                                                        + " AND TEMPLATE_ID = " + iSelectedTemplateID.ToString();

                                            iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsTemplate, ref sErrorMess);

                                            if (iRetVal == 1 && oDsTemplate != null && oDsTemplate.Tables.Count > 0 && oDsTemplate.Tables[0].Rows.Count == 0)
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_17432"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                                return;
                                            }
                                        }
                                        #endregion
                                    }
                                }

                                // The project cells are written only after every check above has
                                // passed.
                                gvDocuments.SetFocusedRowCellValue(gcProNo, dsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString());
                                gvDocuments.SetFocusedRowCellValue(gcProDesc, dsOrder.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString());
                                gvDocuments.SetFocusedRowCellValue(gcProId, Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()));

                                // AssignWorkflow gets the whole grid dataset after the new project
                                // is in the focused row.
                                AssignWorkflow(ref oDsGrid);
                                string errMSG = string.Empty;
                                oFilterTypes = new List<DocumentRevisionSeriesDetails>();
                                oDocument = new cDocument(ref oTools);
                                oDT = new DataSet();
                                // Only the order's internal revision series is requested for the
                                // revision cells.
                                oFilterTypes.Add(DocumentRevisionSeriesDetails.INTERNAL);

                                // On failure iRetVal keeps its earlier value, and the row-count
                                // checks below then decide whether any revision cell is written.
                                if (oDocument.GetDocumentRevisionSeries(Convert.ToInt32(dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString()), oFilterTypes, ref oDT, ref errMSG) == ReturnCode_Nucleus.status_success)
                                {
                                    iRetVal = 1;
                                }
                                if (iRetVal == 1)
                                {
                                    if (oDT != null && oDT.Tables.Count > 0 && oDT.Tables[0].Rows.Count > 0)
                                    {
                                        // The same GENO_TYPE rule as in the Down branch decides
                                        // whether the external revision number is visible.
                                        if (oDT.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                                        {

                                            #region 248. Collaborate users cannot see Revisions
                                            string userTypeId = gvDocuments.GetFocusedRowCellValue("GENO_TYPE").ToString();

                                            if (userTypeId.Length > 0 && (Convert.ToInt32(userTypeId) == 0))
                                            {
                                                gvDocuments.SetFocusedRowCellValue(gcRevNo, oDT.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString());
                                            }
                                            else
                                                gvDocuments.SetFocusedRowCellValue(gcRevNo, DBNull.Value);

                                            #endregion

                                            gvDocuments.SetFocusedRowCellValue(gcRevid, Convert.ToInt32(oDT.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()));
                                            gvDocuments.SetFocusedRowCellValue(gcRevIntID, Convert.ToInt32(oDT.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString()));
                                        }
                                    }
                                }
                                // Posting before ChangeExpectedReplyDate lets that method read the
                                // focused DataRow with the latest editor value.
                                gvDocuments.PostEditor();

                                #region Change Expected Reply Date

                                ChangeExpectedReplyDate();

                                #endregion
                                oDsGrid.AcceptChanges();
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                 // A failing logger is ignored so the user still sees the message below.
                 try
                 {
                     oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                 }
                 catch
                 { }

                // Every failure in the project lookup, including a Get_Order error, ends in this
                // one generic message.
                MessageBox.Show(MsgManager.GetMessage("M_4321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                 // The locals are only set to null here; nothing is disposed.
                 oSearch = null ;
                 sSql = null;
                 dsOrder = null;

                 oFilterTypes = null;
                 oDocument = null;
                 oDT = null;

            }
        }

        // Genealogy lookup
        private void ribtnSelectGenealogy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int[] iselected;
            DataTable dtfiltered;
            iselected = new int[100];
            dtfiltered = new DataTable();

            try
            {
                // In corporate mode the genealogy lookup is skipped for a first selected row
                // marked "NA". In any other mode it runs at once for the selected documents.
                if (blCorporate)
                {
                    if (gvDocuments.SelectedRowsCount > 0)
                    {
                        iselected = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                        if (iselected == null)
                            return;

                        if (iselected.Length <= 0)
                            return;

                        dtfiltered = new DataTable();
                        dtfiltered = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dtfiltered.Rows.Clear();
                        // This handler copies the first selected row (iselected[0]) rather than
                        // the focused row that the Validating readers use.
                        dtfiltered.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(iselected[0]));

                        if (dtfiltered.Rows.Count > 0)
                        {
                            // An empty or DBNull ROW_STATUS is not "NA", so such rows still get
                            // the genealogy lookup.
                            if (!dtfiltered.Rows[0]["ROW_STATUS"].ToString().Equals("NA"))
                            {
                                GenelogyForSelectedDocuments();
                            }
                        }
                    }
                }
                else
                {
                    GenelogyForSelectedDocuments();
                }

            }
            catch (Exception ex)
            {
                // Errors here are logged only; no message is shown to the user.
                try
                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {
            }
        }

        // Document Lifecycle lookup
        private void ribtnLcsStatus_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataSet oLcsData = new DataSet();
            string errMSG = string.Empty;
            int iRetVal = -1;
            string[] sSql = new string[1];
            DataSet oDsProjects = new DataSet();
            // -2 means "no project" and is passed on when the first selected row has no
            // PROJECT_NO.
            int iSelPro = -2;

            int[] iselected;
            DataTable dtfiltered;
            iselected = new int[100];
            dtfiltered = new DataTable();

            #region Defining Document Revision series
            List<DocumentRevisionSeriesDetails> oFilterTypes = null;
            cDocument oDocument = null;
            CommomSearch oSearch = new CommomSearch(ref oTools);
            #endregion

            try
            {
                if (gvDocuments.SelectedRowsCount > 0)
                {
                    iselected = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                    if (iselected == null)
                        return;

                    if (iselected.Length > 0)
                    {
                        dtfiltered = new DataTable();
                        dtfiltered = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dtfiltered.Rows.Clear();
                        // The project is taken from the first selected row, while the results
                        // below are written to the focused row.
                        dtfiltered.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(iselected[0]));

                        if (dtfiltered.Rows.Count > 0)
                        {
                            // A non-empty PROJECT_NO makes PROJECT_ID required. If that id is not
                            // numeric, Convert.ToInt32 throws and the catch shows the lifecycle
                            // error message.
                            if (dtfiltered.Rows[0]["PROJECT_NO"].ToString() != string.Empty)
                            {
                                iSelPro = Convert.ToInt32(dtfiltered.Rows[0]["PROJECT_ID"].ToString());
                            }
                        }
                    }

                    if (iSelPro == -2)
                    {
                        // Both calls differ only in the project argument, so statuses are listed
                        // for the row's project or, with -2, without one.
                        iRetVal = oSearch.Get_LifeCycleStatus(-1, 1, -2, ref oLcsData, ref errMSG, false);
                    }
                    else
                    {
                        iRetVal = oSearch.Get_LifeCycleStatus(-1, 1, iSelPro, ref oLcsData, ref errMSG, false);
                    }

                    // A negative return is rethrown so it is logged and shown as the lifecycle
                    // error message.
                    if (iRetVal < 0)
                        throw new Exception(errMSG);

                    // Only a return of 1 fills the cells. Other non-negative values go straight to
                    // AcceptChanges and AssignWorkflow.
                    if (iRetVal == 1)
                    {
                        if (oLcsData != null && oLcsData.Tables.Count > 0 && oLcsData.Tables[0].Rows.Count > 0)
                        {
                            // An empty code or description leaves the row's existing cell value in
                            // place rather than blanking it.
                            if (oLcsData.Tables[0].Rows[0]["STATUS_CODE"].ToString() != "")
                                gvDocuments.SetFocusedRowCellValue(gcLcsStCode, oLcsData.Tables[0].Rows[0]["STATUS_CODE"].ToString());
                            if (oLcsData.Tables[0].Rows[0]["STATUS_DESC"].ToString() != "")
                                gvDocuments.SetFocusedRowCellValue(gcLcsStatus, oLcsData.Tables[0].Rows[0]["STATUS_DESC"].ToString());
                            if (oLcsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != "")
                            {
                                // A series id of 0 or more links the status to a revision series.
                                // A negative or empty id resets the lifecycle revision cells to
                                // -1, DBNull and 0, the same sentinels the project Down button
                                // uses.
                                if (Convert.ToInt32(oLcsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()) >= 0)
                                {
                                    gvDocuments.SetFocusedRowCellValue(gcLcsRevid, Convert.ToInt32(oLcsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()));

                                    // oDsRevisionSeriesMapping is a form-level cache of the
                                    // external series. It is loaded on the first click and reused
                                    // later, and if it comes back without rows the next click
                                    // loads it again.
                                    if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                                    {
                                        errMSG = string.Empty;
                                        oFilterTypes = new List<DocumentRevisionSeriesDetails>();
                                        oDocument = new cDocument(ref oTools);
                                        oDsRevisionSeriesMapping = new DataSet();

                                        //Getting Client Series alone
                                        oFilterTypes.Add(DocumentRevisionSeriesDetails.EXTERNAL);

                                        if (oDocument.GetDocumentRevisionSeries(oFilterTypes, ref oDsRevisionSeriesMapping, ref errMSG) == ReturnCode_Nucleus.status_success)
                                        {
                                            iRetVal = 1;
                                        }
                                    }

                                    if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                                    {
                                        if (oDsRevisionSeriesMapping != null)
                                        {
                                            // For example, series id 7 gives the filter
                                            // "REV_SERIES_ID=7". The first match supplies the user
                                            // revision number and id, and with no match those two
                                            // cells keep their values.
                                            DataRow[] r = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID=" + Convert.ToInt32(oLcsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()).ToString());
                                            if (r.Length != 0)
                                            {
                                                gvDocuments.SetFocusedRowCellValue(gcUserRevNo, r[0]["EXTERNAL_REV_NO"].ToString());
                                                // INTERNAL_REV_NO is written to gcUserrevid as a
                                                // string, unlike the integer 0 written when the
                                                // series is reset.
                                                gvDocuments.SetFocusedRowCellValue(gcUserrevid, r[0]["INTERNAL_REV_NO"].ToString());
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    gvDocuments.SetFocusedRowCellValue(gcLcsRevid, -1);
                                    gvDocuments.SetFocusedRowCellValue(gcUserRevNo, DBNull.Value);
                                    gvDocuments.SetFocusedRowCellValue(gcUserrevid, 0);
                                }
                            }
                            else
                            {
                                gvDocuments.SetFocusedRowCellValue(gcLcsRevid, -1);
                                gvDocuments.SetFocusedRowCellValue(gcUserRevNo, DBNull.Value);
                                gvDocuments.SetFocusedRowCellValue(gcUserrevid, 0);
                            }
                        }
                    }

                    // The changes are accepted first and AssignWorkflow runs afterwards; no
                    // PostEditor call is made in this handler.
                    oDsGrid.AcceptChanges();
                    AssignWorkflow(ref oDsGrid);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }

                // Any failure, including a negative search result, ends in this single lifecycle
                // error message.
                MessageBox.Show(MsgManager.GetMessage("M_4320"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oSearch = null;
                oLcsData = null;
                oDsProjects = null;
                sSql = null;
                dtfiltered = null;

                oFilterTypes = null;
                oDocument = null;
            }
        }

        #endregion

        /// <summary>
        /// A correspondence that needs a reply is expected back the project's ageing days after its letter date.
        /// </summary>
        private void ChangeExpectedReplyDate()
        {
            try
            {
                DataRow oDr = gvDocuments.GetFocusedDataRow();
                DateTime dtLetter;
                int iProject = 0;
                // The date is recalculated only for rows with REPLY_REQUIRED "1" and a LETTER_DATE
                // that parses. Otherwise EXPECTED_REPLY_DATE is left as it was.
                if (oDr == null || oDr["REPLY_REQUIRED"].ToString() != "1" || !DateTime.TryParse(oDr["LETTER_DATE"].ToString(), out dtLetter)) return;
                // PROJECT_ID must parse to a positive id, so a row reset to -2 by the project Down
                // button is skipped.
                if (!int.TryParse(oDr["PROJECT_ID"].ToString(), out iProject) || iProject <= 0) return;
                // Because of the AGING_DAYS > 0 filter, a project with zero or negative ageing
                // days returns no row and leaves the date unchanged.
                DataTable oDt = GetParamData("SELECT AGING_DAYS FROM ORDER_MASTER WHERE ORDER_ID = @p0 AND AGING_DAYS > 0", iProject);
                if (oDt.Rows.Count == 0) return;
                // For example, a letter date plus 14 ageing days gives the day 14 days later. It
                // is stored as a string in sLocalDateFormat, not as a DateTime.
                oDr["EXPECTED_REPLY_DATE"] = dtLetter.AddDays(Convert.ToInt32(oDt.Rows[0]["AGING_DAYS"])).ToString(oTools.sLocalDateFormat);
            }
            catch (Exception ex)
            {
                // Errors are logged only, and this logging call is not wrapped in its own try,
                // unlike the handlers above.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }
    }
}
