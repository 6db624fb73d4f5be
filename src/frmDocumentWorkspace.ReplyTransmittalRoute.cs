/*
 * Menu and grid handlers on the document workspace for replying to an existing correspondence,
 * creating transmittals, routing documents, opening the workflow view and starting a row drag.
 * Each handler reads the selected rows of grdDocuments and checks them: document type, order, mail
 * direction, checked-out status or workflow validation, with a warning and an early return when a
 * check fails. It then passes the rows to DocumentTools, TransmittalTools or the Workflow classes.
 * Afterwards RefreshSelectedRows reloads the touched rows into oDsDocuments, between paired
 * HandleGridFocusedRow(true) and HandleGridFocusedRow(false) calls. Exceptions go to
 * oTools.ErrorLog, and a failure inside the logging call is ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Security;

using Shared;
using Utilities;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using WMsg;

namespace Document
{
    public partial class frmDocumentWorkspace : Form, IDocumentWorkspace
    {
        #region Existing
        /// <summary>
        /// Links the selected documents as a reply to an existing correspondence. Every selected
        /// row must have DOC_TYPE 2 and share the first row's ORDER_ID. When iType is -1, the
        /// comma-joined IDOC_IDs are passed to AddExisitingCorrespondenceReply in one call. The
        /// other branch fetches a parent through Get_Documents, loads one correspondence per
        /// selected document and requires one mail direction. It adds the first document as the
        /// reply and then attaches the rest under the returned CORR_ID.
        /// </summary>
        private void cMnuExisting_Click(object sender, System.EventArgs e)
        {
            DataSet dsDocumentProperties = new DataSet();
            int iRetVal = -1;
            string sErrorDescription = "";
            int iIdocId = -1;
            int iCorrId = -1;
            int iParentCorrId = -1;
            int iGroupCorrId = -1;
            int iTo = -1;
            int iType = -1;
            string sGroupCaption = "";
            int[] iTemp = null;
            string sIdocId = string.Empty;
            string sTempIdocId = string.Empty;
            DataSet dsAllIDocs = new DataSet();
            DataSet dsSelectedGridRows = new DataSet();
            DataSet dsTempSelected = new DataSet();
            DataSet dslReply = new DataSet();
            string[] Result = new string[1];
            int iExisting = -1;
            int iRTY = -1;
            string[] rgValues = null;
            string sSuccessMessage = "New document is successfully saved";
            int iCorrRetval = -1;
            // oTools is passed by ref to every helper built in this handler, so they all work
            // against the same tools instance.
            Document.DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            DevExpress.XtraGrid.Views.Grid.GridView ActiveView = this.grdDocuments.DefaultView as GridView;
            DataSet dsTempGroupedChecked = null;
            DataSet oDs = new DataSet();

            try
            {
                //Handles Null Condition for Active View
                if (ActiveView == null || ActiveView.SelectedRowsCount == 0)
                    return;

                if (ActiveView.SelectedRowsCount > 0)
                {
                    // Anything other than 1 from the multiple-selection check stops the reply. Any
                    // message it needs is left to that method.
                    int iRetValGrid = CheckMultipleDocsSelected(ref oDsSelectedDocs);
                    if (iRetValGrid != 1)
                        return;

                    int RowCount = ((GridView)this.grdDocuments.FocusedView).SelectedRowsCount;
                    int iActualCount = 0;

                    iTemp = new int[RowCount];
                    // The array sized by RowCount is replaced at once by GetSelectedRows, so its
                    // length comes from the handles the view returns.
                    iTemp = ((GridView)this.grdDocuments.FocusedView).GetSelectedRows();

                    DataRow[] dr = new DataRow[iTemp.Length];
                    // Read status is updated before the rows are read, so it happens even when a
                    // later check rejects the selection.
                    CheckAndUpdateReadStatus();
                    for (int i = 0; i < iTemp.Length; i++)
                    {
                        dr[i] = ((GridView)this.grdDocuments.FocusedView).GetDataRow(iTemp[i]);
                        iActualCount = iActualCount + 1;
                    }

                    // Builds the id list in selection order. For example, rows with IDOC_ID 12 and
                    // 7 give "12,7".
                    for (int i = 0; i < iActualCount; i++)
                    {
                        if (sIdocId == string.Empty)
                            sIdocId = dr[i]["IDOC_ID"].ToString();
                        else
                            sIdocId = sIdocId + "," + dr[i]["IDOC_ID"].ToString();
                    }
                    dsTempGroupedChecked = new DataSet();
                    // Merging the DataRow array copies the rows, with their schema, into a new
                    // dataset. The checks below then work on Tables[0] and do not touch the grid.
                    dsTempGroupedChecked.Merge(dr);
                    dsTempGroupedChecked.AcceptChanges();

                    if (dsTempGroupedChecked != null && dsTempGroupedChecked.Tables.Count > 0 && dsTempGroupedChecked.Tables[0].Rows.Count > 0)
                    {
                        for (int iCount = 0; iCount < dsTempGroupedChecked.Tables[0].Rows.Count; iCount++)
                        {
                            // If DOC_TYPE does not parse, TryParse sets iRTY to 0. That value
                            // fails the check and shows warning M_7814 like any other type that is
                            // not 2.
                            int.TryParse(dsTempGroupedChecked.Tables[0].Rows[iCount]["DOC_TYPE"].ToString(), out iRTY);
                            if (iRTY != 2)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_7814"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // Every row is compared with row 0, so one row on a different ORDER_ID
                            // is enough to stop with M_17328. For example, 5,5,7 stops at the
                            // third row.
                            if (dsTempGroupedChecked.Tables[0].Rows[0]["ORDER_ID"].ToString() != dsTempGroupedChecked.Tables[0].Rows[iCount]["ORDER_ID"].ToString())
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17328"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                return;
                            }
                        }
                    }

                }
                // iType still holds the -1 it was given at declaration when this line runs.
                if (iType == -1)
                {
                    //Single record
                    iRetVal = oDocumentTools.AddExisitingCorrespondenceReply(sIdocId, ref sErrorDescription, null);
                    if (iRetVal != 1)
                    {
                        // When the call fails, the warning appears only if the call filled in a
                        // description. An empty one returns silently.
                        if (sErrorDescription.Trim().Length > 0)
                        {
                            MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return;
                    }
                }
                else
                {
                    //Multiple records - linked.
                    //Need to fetch parent - with desc - I_TO & I_Type.. correspondence and then pass it to SendReply
                    iRetVal = oDocumentTools.Get_Documents(ref dslReply, ref sErrorDescription, true);
                    if (iRetVal != 1)
                        return;

                    if (dslReply == null || dslReply.Tables.Count == 0 || dslReply.Tables[0].Rows.Count == 0)
                        return;

                    if (dslReply.Tables[0].Rows[0]["IDOC_ID"].ToString() != null)
                    {
                        if (dslReply.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                        {
                            int.TryParse(dslReply.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iExisting);
                            // A substring test on the joined id text. When the fetched IDOC_ID
                            // appears in it, the document would reply to itself, so M_3877 is
                            // shown.
                            if (sIdocId.Contains(dslReply.Tables[0].Rows[0]["IDOC_ID"].ToString()))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3877"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                    string sSafeIdocIds = string.Empty;
                    // Rebuilds the id list from integers only, so the text put into the IN clause
                    // holds digits and commas. For example, "12,abc,7" becomes "12,7".
                    foreach (string sId in sIdocId.Split(','))
                    {
                        int iId;
                        if (int.TryParse(sId, out iId))
                            sSafeIdocIds += (sSafeIdocIds.Length > 0 ? "," : "") + iId.ToString();
                    }

                    Result = new string[1];
                    // The query joins correspondence, its detail rows and DOC_INFO for the chosen
                    // documents. Ordering by CORR_ID lets the dedupe below keep the lowest CORR_ID
                    // per document.
                    Result[0] = "*," + "SELECT  " +
                                                 "DOC_CORRESPONDENCE_DET.CORR_ID," +
                                                  "DOC_INFO.DOC_NO," +
                                                  "DOC_INFO.IDOC_ID," +
                                                  "DOC_CORRESPONDENCE_DET.GROUP_CORR_ID," +
                                                  "DOC_CORRESPONDENCE_DET.PARENT_CORR_ID, " +
                                                  "DOC_CORRESPONDENCE_DET.OBJECT_TYPE," +
                                                  "DOC_CORRESPONDENCE_DET.GROUP_CAPTION," +
                                                  "DOC_CORRESPONDENCE_DET.OBJECT_ID," +
                                                  "DOC_CORRESPONDENCE.MAIL_DIRECTION," +
                                                  "DOC_INFO.GENO_KEY " +
                                                  "FROM " +
                                                  "DOC_CORRESPONDENCE " +
                                                  "INNER JOIN DOC_CORRESPONDENCE_DET ON DOC_CORRESPONDENCE_DET.CORR_ID =DOC_CORRESPONDENCE.CORR_ID  " +
                                                  "INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID " +
                                                  "WHERE DOC_CORRESPONDENCE.IDOC_ID IN(" + sSafeIdocIds + ")" +
                                                  "ORDER BY " +
                                                  "DOC_CORRESPONDENCE_DET.CORR_ID";


                    iRetVal = oTools.GetData(oTools.Native, Result, ref oDs, ref sErrorDescription);
                    if (iRetVal != 1)
                        return;

                    //Keep one correspondence per document
                    dsDocumentProperties = oDs.Clone();
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            if (dsDocumentProperties.Tables[0].Rows.Count > 0)
                            {
                                // Keeps the first row seen for each IDOC_ID. For example, rows
                                // (CORR_ID 10, IDOC 3), (11, IDOC 3) and (12, IDOC 4) keep 10 and
                                // 12.
                                DataRow[] dRow = dsDocumentProperties.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(dr["IDOC_ID"].ToString()));
                                if (dRow.Length == 0)
                                {
                                    dsDocumentProperties.Tables[0].ImportRow(dr);
                                    dsDocumentProperties.AcceptChanges();
                                }
                            }
                            else
                            {
                                dsDocumentProperties.Tables[0].ImportRow(dr);
                                dsDocumentProperties.AcceptChanges();
                            }
                        }
                    }
                    Result = null;

                    //Check for Multiple 'In' and 'Out' correspondences...
                    if (dsDocumentProperties != null && dsDocumentProperties.Tables.Count > 0 && dsDocumentProperties.Tables[0].Rows.Count > 0)
                    {
                        for (int tempCount = 1; tempCount < dsDocumentProperties.Tables[0].Rows.Count; tempCount++)
                        {
                            // All kept rows must share row 0's MAIL_DIRECTION. A mix of incoming
                            // and outgoing correspondences reuses message M_17328 and stops.
                            if (dsDocumentProperties.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString() != dsDocumentProperties.Tables[0].Rows[tempCount]["MAIL_DIRECTION"].ToString())
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17328"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                return;
                            }
                        }
                    }
                    if (dsDocumentProperties != null && dsDocumentProperties.Tables.Count > 0 && dsDocumentProperties.Tables[0].Rows.Count > 0)
                    {
                        // Each field of row 0 is read only when its text is non-empty. Otherwise
                        // the -1 or "" defaults set at the top remain.
                        if (dsDocumentProperties.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
                        {
                            iCorrId = Convert.ToInt32(dsDocumentProperties.Tables[0].Rows[0]["CORR_ID"].ToString());
                        }
                        if (dsDocumentProperties.Tables[0].Rows[0]["PARENT_CORR_ID"].ToString() != string.Empty)
                        {
                            iParentCorrId = Convert.ToInt32(dsDocumentProperties.Tables[0].Rows[0]["PARENT_CORR_ID"].ToString());
                        }
                        if (dsDocumentProperties.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString() != string.Empty)
                        {
                            iGroupCorrId = Convert.ToInt32(dsDocumentProperties.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString());
                        }
                        if (dsDocumentProperties.Tables[0].Rows[0]["GROUP_CAPTION"].ToString() != string.Empty)
                        {
                            sGroupCaption = dsDocumentProperties.Tables[0].Rows[0]["GROUP_CAPTION"].ToString();
                        }
                        if (dsDocumentProperties.Tables[0].Rows[0]["OBJECT_TYPE"].ToString() != string.Empty)
                        {
                            iType = Convert.ToInt32(dsDocumentProperties.Tables[0].Rows[0]["OBJECT_TYPE"].ToString());
                        }
                        if (dsDocumentProperties.Tables[0].Rows[0]["OBJECT_ID"].ToString() != string.Empty)
                        {
                            iTo = Convert.ToInt32(dsDocumentProperties.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                        }
                        if (dsDocumentProperties.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                        {
                            iIdocId = Convert.ToInt32(dsDocumentProperties.Tables[0].Rows[0]["IDOC_ID"].ToString());
                        }
                        //Add first replied record - linked.
                        if (iType == 1)
                        {
                            iRetVal = oDocumentTools.AddExisitingCorrespondenceReply(iIdocId, iCorrId, iParentCorrId, iGroupCorrId,
                                                                                    sGroupCaption, 1, iTo,
                                                                                    ref dslReply, ref sErrorDescription);
                            if (iRetVal != 1)
                            {
                                MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        if (iType == 5)
                        {
                            iRetVal = oDocumentTools.AddExisitingCorrespondenceReply(iIdocId, iCorrId, iParentCorrId, iGroupCorrId,
                                                                                   sGroupCaption, 5, iTo,
                                                                                    ref dslReply, ref sErrorDescription);
                            if (iRetVal != 1)
                            {
                                MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        bool iCorrect = true;
                        //Send replies - linked.
                        try
                        {
                            if (dslReply != null && dslReply.Tables.Count > 0 && dslReply.Tables[0].Rows.Count > 0)
                            {
                                // The CORR_ID of the first reply becomes the parent that the
                                // remaining documents are attached to in the loop below.
                                int.TryParse(dslReply.Tables[0].Rows[0]["CORR_ID"].ToString(), out iCorrRetval);
                            }
                            int iCorrSuccCount = 0;
                            // The loop starts at row 1 because row 0 was already added above. It
                            // runs only when more than one document remains after the dedupe.
                            if (dslReply != null && dslReply.Tables.Count > 0 && dsDocumentProperties.Tables[0].Rows.Count > 1)
                            {
                                for (int iTemp1 = 1; iTemp1 < dsDocumentProperties.Tables[0].Rows.Count; iTemp1++)
                                {
                                    int.TryParse(dsDocumentProperties.Tables[0].Rows[iTemp1]["IDOC_ID"].ToString(), out iIdocId);
                                    int.TryParse(dsDocumentProperties.Tables[0].Rows[iTemp1]["CORR_ID"].ToString(), out iCorrId);
                                    int.TryParse(dsDocumentProperties.Tables[0].Rows[iTemp1]["GROUP_CORR_ID"].ToString(), out iGroupCorrId);
                                    sGroupCaption = dsDocumentProperties.Tables[0].Rows[iTemp1]["GROUP_CORR_ID"].ToString();

                                    // The 0 argument and iCorrRetval place each later document
                                    // under the first reply's correspondence, using iType and iTo
                                    // from row 0.
                                    iRetVal = oDocumentTools.AddCorrespondenceReply(iIdocId, iCorrRetval, iCorrId, iGroupCorrId,
                                                                                        sGroupCaption, iType, iTo,
                                                                                        0,
                                                                                        ref sErrorDescription);

                                    // The first failure stops the loop. Documents already attached
                                    // stay attached, and no success message is shown.
                                    if (iRetVal != 1)
                                    {
                                        MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }
                                    if (iRetVal == 1)
                                    {
                                        ++iCorrSuccCount;
                                    }


                                }
                            }
                            else if (dsDocumentProperties.Tables[0].Rows.Count == 1)
                            {
                                // A single document needs no linking loop, so the first reply
                                // alone counts as success.
                                iCorrSuccCount++;
                            }
                            if (iCorrSuccCount > 0)
                            {
                                // Message id 2300078 is looked up, and sSuccessMessage is passed
                                // with it as the default text.
                                MessageBox.Show(oTools.GetMessage(sSuccessMessage, 2300078, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        catch
                        {
                            //do not want to show error to user
                        }
                    }

                }

            }
            catch (Exception Ex)
            {
                // The logging call is wrapped on its own so that a logging failure cannot hide the
                // warning shown after it.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "cMnuExisting_Click", this.Name, "" + " " + "Document");
                }
                catch (Exception eSub)
                {
                }
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region " GridControl Main Events "

        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Starts a drag of the row pressed earlier once the mouse, with the left button held,
        /// leaves a small box around the press point. It acts only when downHitInfo holds a
        /// recorded hit.
        /// </summary>
        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                if (e.Button == MouseButtons.Left && downHitInfo != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // The box is SystemInformation.DragSize centred on the press. With a 4x4 size
                    // and a press at (100,50), it covers x 98–101 and y 48–51, so moving to
                    // (103,50) starts the drag.
                    Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
                                downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        DataRow row = gridView1.GetDataRow(downHitInfo.RowHandle);
                        gridView1.GridControl.DoDragDrop(row, DragDropEffects.Move);
                        // Clearing downHitInfo makes one press start one drag. Further moves do
                        // nothing until a new hit is recorded.
                        downHitInfo = null;
                        // Marking the event handled stops the grid from also treating this move as
                        // a selection drag.
                        DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gridView1_MouseMove", this.Name, "" + " " + "Document");
                }
                catch
                {
                }
            }
        }

        #endregion

        #region TRANSMITTAL_SENDING
        /// <summary>
        /// Creates a General transmittal for the selection. CreateTransmittal already logs its own
        /// exceptions, so this catch only sees failures outside it.
        /// </summary>
        private void tsmGeneralTransmittal_Click(object sender, EventArgs e)
        {
            try
            {
                this.CreateTransmittal(Enumerators.Transmittal.TransmittalCategory.General);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmGenearalTransmittal_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as the general handler, with the ReleaseForReview category.
        /// </summary>
        private void tsmReleaseTransmittal_Click(object sender, EventArgs e)
        {
            try
            {
                this.CreateTransmittal(Enumerators.Transmittal.TransmittalCategory.ReleaseForReview);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmReleaseTransmittal_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same as the general handler, with the FinalRelease category.
        /// </summary>
        private void tsmFinalRelease_Click(object sender, EventArgs e)
        {
            try
            {
                this.CreateTransmittal(Enumerators.Transmittal.TransmittalCategory.FinalRelease);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmFinalRelease_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Sends the selected documents, plus their grouped objects, on a transmittal of the given
        /// category. It refuses when the first row is checked out. It also refuses when documents
        /// with an order are spread over different orders. When the transmittal is sent, the
        /// selected rows are reloaded from the database. Read status is updated at the end on the
        /// normal path, even when nothing was sent.
        /// </summary>
        private void CreateTransmittal(Enumerators.Transmittal.TransmittalCategory eCategory)
        {
            bool bTransmittalSent = false;
            DataRow[] drSelected = null;
            DataRow[] drSelectedItems = null;
            DataSet dsSelectedItems = null;
            int iIdocId = -1;
            int iOrderId = -1;
            TransmittalTools oTransmittal = null;
            Utilities.DocumentTools oDocTools = null;

            try
            {
                GetSelectedRows(ref dsSelectedItems, ref iOrderId, ref iIdocId);
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // This call refills dsSelectedItems through its ref parameter from the focused
                // grid, keyed on OBJECT_ID, adding grouped objects to the selection.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(((GridView)grdDocuments.FocusedView), "OBJECT_ID", ref dsSelectedItems);

                 
                if ((!((dsSelectedItems == null) && dsSelectedItems.Tables.Count <= 0) || (dsSelectedItems.Tables[0].Rows.Count > 0)))
                {
                    // Only row 0's COUT_STATUS is checked. "OUT" builds a message from the
                    // category, for example "Cannot create a release transmittal for a checked out
                    // document".
                    if (dsSelectedItems.Tables[0].Rows[0]["COUT_STATUS"].ToString() != "" &&
                        dsSelectedItems.Tables[0].Rows[0]["COUT_STATUS"].ToString() == "OUT")
                    {
                        string sMsg = string.Empty;
                        sMsg = "Cannot create a";
                        if (eCategory == Enumerators.Transmittal.TransmittalCategory.General)
                            sMsg += " general";
                        else if (eCategory == Enumerators.Transmittal.TransmittalCategory.ReleaseForReview)
                            sMsg += " release";
                        else if (eCategory == Enumerators.Transmittal.TransmittalCategory.FinalRelease)
                            sMsg += " final release";
                        sMsg += " transmittal for a checked out document";
                        MessageBox.Show(sMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (dsSelectedItems.Tables[0].Columns.Contains("ORDER_ID"))
                    {
                        // Takes the rows that have a positive ORDER_ID. Rows with no order do not
                        // take part in the order check.
                        drSelected = dsSelectedItems.Tables[0].Select("ORDER_ID IS NOT NULL AND ORDER_ID > 0 ");
                        if (drSelected != null && drSelected.Length > 0)
                        {
                            // Counts the rows on the first order found. If the two counts differ,
                            // more than one order is selected. For example, ORDER_IDs 5,5,0 give 2
                            // and 2 and pass, while 5,7 give 2 and 1 and show M_9521.
                            drSelectedItems = dsSelectedItems.Tables[0].Select("ORDER_ID ='" + drSelected[0]["ORDER_ID"].ToString() + "'");
                            if (drSelectedItems != null && drSelectedItems.Length > 0)
                            {
                                if (drSelected.Length != drSelectedItems.Length)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_9521"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                    oTransmittal = new TransmittalTools(ref oTools);
                    // bTransmittalSent comes back by ref and decides whether the grid rows are
                    // refreshed below.
                    oTransmittal.AddWSDocsToTransmittal(eCategory, dsSelectedItems, ref bTransmittalSent, Enumerators.Transmittal.UICalledFrom.FromDocWorkspace);

                }

                if (bTransmittalSent)
                {
                    //Fetch selected documents and update
                    GridView Grid = grdDocuments.FocusedView as GridView;
                    //Now fetch selected rows
                    Utilities.DocumentTools oDocTool = null;
                    oDocTool = new Utilities.DocumentTools(ref oTools);
                    DataSet dsUpdatedItems = new DataSet();
                    // The selection is read again from the focused view after sending, and only
                    // those rows are reloaded.
                    oDocTool.GetGridsSelectedObjectsAndGroupedObjects(Grid, "OBJECT_ID", ref dsUpdatedItems);
                    if (dsUpdatedItems != null && dsUpdatedItems.Tables.Count > 0 && dsUpdatedItems.Tables[0].Rows.Count > 0)
                        RefreshSelectedRows(dsUpdatedItems.Tables[0]);
                }
                CheckAndUpdateReadStatus();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CreateTransmittal", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oDocTools = null;
                dsSelectedItems = null;
                oTransmittal = null;
            }
        }

        //Fetch the document information for the specific set of values
        private void RefreshSelectedRows(DataTable oDtSelectedItems)
        {
            // Reloads specific rows of the workspace grid. Each OBJECT_ID in the table that is
            // found in oDsDocuments is removed and collected into a comma list. The workspace
            // query then runs again, restricted to those ids, and the result is merged back.
            // HandleGridFocusedRow(true) is called before the removal and
            // HandleGridFocusedRow(false) after the merge. RouteAll uses the same pair.
            DataRow[] rows = null;
            string sObjectIds = string.Empty;
            string sReturnedObjectIds = string.Empty;
            string sWSQuery = string.Empty;
            string sValues = string.Empty;

            string sQueryToFetchDocTechProperties = string.Empty;
            string[] arrStrTablesToJoin = new string[1];
            DataSet oDataset = new DataSet();


            try
            {
                if (oDtSelectedItems == null || oDtSelectedItems.Rows.Count == 0)
                    return;

                //First Delete Selected 
                HandleGridFocusedRow(true);
                
                for (int iTemp = 0; iTemp < oDtSelectedItems.Rows.Count; iTemp++)
                {
                    // The filter is numeric, for example "OBJECT_ID=15". Ids not shown in the grid
                    // match nothing and are not refetched.
                    rows = oDsDocuments.Tables[0].Select("OBJECT_ID=" + oDtSelectedItems.Rows[iTemp]["OBJECT_ID"].ToString());
                    if (rows.Length > 0)
                    {

                        if (sObjectIds.Length > 0)
                            sObjectIds += ",";
                        // For example, selected ids 15 and 22, with only 15 in the grid, give
                        // "15".
                        sObjectIds += oDtSelectedItems.Rows[iTemp]["OBJECT_ID"].ToString();

                        // Every row matching the id is removed, covering duplicates of the same
                        // object in the grid.
                        for (int iRem = 0; iRem < rows.Length; iRem++)
                            oDsDocuments.Tables[0].Rows.Remove(rows[iRem]);
                        }

                    oDsDocuments.Tables[0].AcceptChanges();

                }

                if (sObjectIds.Length > 0)
                {

                    // In the advanced view, ReadCustomChar fills the two query strings so that the
                    // refetch also brings back the characteristic columns.
                    if (iAdvancedView == 1)
                    {                 //read char value without query 
                        ReadCustomChar(ref sQueryToFetchDocTechProperties, ref sWSQuery);
                    }

                    // If the visible column list can't be built, an empty list is passed on and
                    // left for GetDocumentWorkspaceData to handle.
                    if (GetVisibleColumnsList(ref sValues) != 1)
                        sValues = string.Empty;
                    // The id list is turned into an extra filter clause, for example " AND
                    // OBJECT_ID in (15)", which the fetch receives by ref.
                    sObjectIds = " AND OBJECT_ID in (" + sObjectIds + ")";
                    using (Document.DocumentTools oDocTools = new DocumentTools(ref oTools))
                    {
                        // iAsync is set to 0 before the fetch, so the following call loads
                        // oDataset in this call rather than in the background.
                        oDocTools.iAsync = 0;
                        int iRetValue = oDocTools.GetDocumentWorkspaceData(ref oDataset, ref sReturnedObjectIds, ref sQueryToFetchDocTechProperties, ref sWSQuery, SelectedFolderId, false, ref sObjectIds, ref arrStrTablesToJoin, sValues);

                    }

                    if (oDataset != null && oDataset.Tables.Count > 0 && oDataset.Tables[0].Rows.Count > 0)
                    {
                        // Merging adds the refetched rows back into the table the grid is bound
                        // to. Ids that the query no longer returns stay removed.
                        oDsDocuments.Tables[0].Merge(oDataset.Tables[0]);
                    }

                    oDsDocuments.AcceptChanges();
                }
                HandleGridFocusedRow(false);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CreateTransmittal", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Route
        /// <summary>
        /// Routes the first selected document through the send dialog. The document is first
        /// checked with ValidateOnSend, which gets the row and its DOC_NO. When the dialog reports
        /// a send, the focused row is deleted and focus is moved to a nearby row. The workspace
        /// refresh event is raised after the dialog either way.
        /// </summary>
        private void Route()
        {
            string sError = string.Empty;
            GridView MyView = null;
            DataRow[] drSelectedRow = new DataRow[1];
            GridControl myGridControl = null;
            string sIndex = string.Empty;
            int iDeleteFlag = -1;
            Workflow.cSendObjects oSendObj = new Workflow.cSendObjects(ref oTools);
            try
            {
                CheckAndUpdateReadStatus();
                sIndex = "ORDER_NO";
                myGridControl = this.grdDocuments;

                MyView = (GridView)grdDocuments.FocusedView;
                if (MyView == null)
                    return;
                if (MyView.SelectedRowsCount == 0)
                    return;
                    // Only the first selected row is routed, even when several are selected.
                    drSelectedRow[0] = MyView.GetDataRow(MyView.GetSelectedRows()[0]);
                    DataSet dsSelected = new DataSet();
                dsSelected.Merge(drSelectedRow);
                    int iFocussedRecord = MyView.FocusedRowHandle;

                    // Rows without an IDOC_ID column are not documents here, and nothing is sent
                    // for them.
                    if (dsSelected.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // When validation fails, the reason is shown and nothing is sent.
                        if (oSendObj.ValidateOnSend(0, dsSelected, drSelectedRow[0]["DOC_NO"].ToString(), ref sError) != 1)
                        {
                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        ShowWorkflow(dsSelected, ref iDeleteFlag);
                        // The row is deleted by the handle that was focused before the dialog
                        // opened.
                        if (iDeleteFlag == 1)
                            MyView.DeleteRow(iFocussedRecord);
                        // DontShowMessage_Or_DontMonitor asks the workspace refresh to run without
                        // a message, whether or not the document was sent.
                        oTools.RefreshWorkspace_Event(Tools.RefreshWS.DontShowMessage_Or_DontMonitor, 0, 0, 0,false);
                        if (iDeleteFlag == 1)
                        {
                            grdDocuments.RefreshDataSource();
                            MyView = (GridView)grdDocuments.FocusedView;
                            if (MyView == null)
                                return;
                            // After the delete, when the view reports the last row, focus moves
                            // back one handle. Otherwise the same handle now points at the row
                            // that followed the deleted one.
                            if (MyView.IsLastRow)
                            {
                                iFocussedRecord--;
                                MyView.FocusedRowHandle = iFocussedRecord;
                                MyView.SelectRow(iFocussedRecord);
                            }
                            else
                            {
                                MyView.FocusedRowHandle = iFocussedRecord;
                                MyView.SelectRow(iFocussedRecord);
                            }
                            grdDocuments.RefreshDataSource();
                        }
                    }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Route", this.Name, "" + " " + "Document");
                }
                catch
                {
                }
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oSendObj = null;
                drSelectedRow = null;
            }
        }
        #endregion

        #region RouteAll

        /// <summary>
        /// Routes every selected document, with its grouped objects, in one call to
        /// CommonSearch.BulkRoute. It then works on the return code. A 2 means the route was sent,
        /// so bSend is set and the code is handled as 1. A -3 offers a grid of documents that could
        /// not be sent, -2 does nothing, and -1 shows strError and stops. The routed rows are then
        /// refreshed. HandleGridFocusedRow(false) runs only when the route was not sent.
        /// </summary>
        private void RouteAll()
        {
            DataSet dsSelected = new DataSet();
            DataSet dsSelectedRows = new DataSet();
            DataSet dsErrorRows = new DataSet();
            DataTable dtErrorTable = new DataTable();
            DataSet dsDocName = new DataSet();
            DataRow drRow = null;
            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref this.oTools);

            ArrayList corrIdArr = new ArrayList();
            ArrayList parentCorrIdArr = new ArrayList();
            ArrayList grpCorrIdArr = new ArrayList();

            string sIndex = string.Empty;
            string strError = string.Empty;
            string sSelectStatement = string.Empty;
            GridControl myGridControl = null;
            int iErrorValue = -1;
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                // Paired with the HandleGridFocusedRow(false) near the end. That call is skipped
                // on the send path and on the -1 return.
                HandleGridFocusedRow(true);
                // Holds one row per failed document for the -3 error grid. Its columns are renamed
                // to display headings before it is shown.
                dtErrorTable.Columns.Add(new DataColumn("IDOC_ID", typeof(Int32)));
                dtErrorTable.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                dtErrorTable.Columns.Add(new DataColumn("DOC_NAME", typeof(string)));
                dtErrorTable.Columns.Add(new DataColumn("ERROR", typeof(string)));
                dtErrorTable.AcceptChanges();
                sIndex = "ORDER_NO";
                myGridControl = this.grdDocuments;
                int[] iSelect = ((GridView)this.grdDocuments.FocusedView).GetSelectedRows();
                if (iSelect.Length != 0)
                {
                    //The below line fetches the currently selected rows of the selected tabpage
                    oDocTools.GetGridsSelectedObjectsAndGroupedObjects(((GridView)(grdDocuments.FocusedView)), "OBJECT_ID", ref dsSelected);
                    if (dsSelected == null || dsSelected.Tables.Count == 0 || dsSelected.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1860"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The helper reports the row handles it included, grouped rows among them.
                    // They are selected in the grid so that the selection matches what gets
                    // routed.
                    if (oDocTools.SelectedDataRowHandles != null && oDocTools.SelectedDataRowHandles.Count > 0)
                    {
                        try
                        {
                            gridView1.ClearSelection();
                            for (int iCnt = 0; iCnt < oDocTools.SelectedDataRowHandles.Count; iCnt++)
                            {
                                // The selection handler is detached before each SelectRow so that
                                // reselecting does not run it for every row. The finally block
                                // attaches it again even if selecting throws.
                                gridView1.SelectionChanged -= gridView1_SelectionChanged;
                                {
                                    gridView1.SelectRow(oDocTools.SelectedDataRowHandles[iCnt]);
                                }
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        }
                    }
                    bSend = false;//Reset before BulkRoute, as it may be set while the route is closed there.
                    // dsSelectedRows is filled by BulkRoute. On the -3 path it carries OBJECT_ID
                    // and ERROR_TEXT for each document that was not sent.
                    iErrorValue = oCommonSearch.BulkRoute(ref dsSelected, "DOC", ref dsSelectedRows, ref strError);

                    if (iErrorValue == 2)//2 means Send
                    {
                        bSend = true;
                        iErrorValue = 1;
                    }
                    try
                    {
                        CheckAndUpdateReadStatus();
                    }
                    catch
                    {
                    }

                    if (iErrorValue != 1)
                    {
                        switch (iErrorValue)
                        {
                            //Handle the user pressing ok or cancel on confirmation from the BulkRoute
                            case (-3):
                                if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7812"), 2400036, true), this.oTools.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                {
                                    // Renaming OBJECT_ID to IDOC_ID lets GetDocumentName read the
                                    // ids and lets the merged name columns line up with these
                                    // rows.
                                    dsSelectedRows.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                    dsSelectedRows.AcceptChanges();
                                    iErrorValue = GetDocumentName(dsSelectedRows, ref dsDocName, strError);
                                    // MissingSchemaAction.Add lets the merge add any columns that
                                    // dsSelectedRows lacks.
                                    dsSelectedRows.Merge(dsDocName, true, MissingSchemaAction.Add);
                                    foreach (DataRow row in dsSelectedRows.Tables[0].Rows)
                                    {
                                        drRow = dtErrorTable.NewRow();
                                        drRow["IDOC_ID"] = Convert.ToUInt32(row["IDOC_ID"].ToString());
                                        drRow["DOC_NO"] = row["DOC_NO"].ToString();
                                        drRow["DOC_NAME"] = row["DOC_DESCRIPTION"].ToString();
                                        drRow["ERROR"] = row["ERROR_TEXT"].ToString();
                                        dtErrorTable.Rows.Add(drRow);
                                    }
                                    // IDOC_ID is only needed to fill the rows. It is removed so
                                    // the help grid shows number, description and error only.
                                    dtErrorTable.Columns.Remove("IDOC_ID");
                                    dtErrorTable.Columns["DOC_NO"].ColumnName = "Document Number";
                                    dtErrorTable.Columns["DOC_NAME"].ColumnName = "Document Description";
                                    dtErrorTable.Columns["ERROR"].ColumnName = "Error Description";
                                    dtErrorTable.AcceptChanges();
                                    dsErrorRows.Merge(dtErrorTable);
                                    dsErrorRows.AcceptChanges();
                                    frmHelpGrid objhelpgrd = new frmHelpGrid("The following documents could not be Sent...", dsErrorRows, "Document NumbeR");
                                    objhelpgrd.ShowDialog();
                                }
                                break;
                            //Handle the no selected items
                            case (-2):
                                break;
                            //Handle the other errors by writing to log and showing
                            case (-1):
                                if (strError.Length > 0)
                                    MessageBox.Show(strError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                return;
                        }
                    }
                    // After a -3 or -2 result, control falls through to here as well, so the
                    // selected rows are refreshed in every case except -1.
                    if (dsSelected != null && dsSelected.Tables.Count > 0 && dsSelected.Tables[0].Rows.Count > 0)
                        RefreshSelectedRows(dsSelected.Tables[0]);
                    else
                    {
                        // When there is no selection to refresh, the whole workspace is
                        // redisplayed. The grid layout is saved and restored around the reload so
                        // it is kept.
                        SaveTemporaryLayout();
                        this.DisplayWorkspaceDetails(null, false);
                        LoadTemporaryLayout();
                    }
                    if (!bSend)//Circulation List update - Should not call CloseAndRefreshRoutTab in case of route send, to be called from BulkSend in Workflow.
                        HandleGridFocusedRow(false);
                    //After Route Row Refresh

                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.DontShowMessage_Or_DontMonitor);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    strError = Ex.Message;
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "RouteAll", this.Name, "" + " " + "Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens the workflow view, on its Routing tab, for exactly one selected document. With
        /// more than one selected, warning M_2644 is shown. With none, nothing happens after the
        /// multiple-selection check.
        /// </summary>
        private void tsmShowWorkflow_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                string strError = string.Empty;
                ds.Clear();

                // The selected handles are read before CheckMultipleDocsSelected runs. The
                // single-row test below uses this array.
                int[] iTemp = ((GridView)this.grdDocuments.FocusedView).GetSelectedRows();

                CheckAndUpdateReadStatus();
                int iRetValGrid = CheckMultipleDocsSelected(ref oDsSelectedDocs);
                if (iRetValGrid != 1)
                    return;

                if (iTemp.Length != 0)
                {
                    DataRow[] dr = new DataRow[iTemp.Length];
                    if (iTemp.Length == 1)
                    {
                        dr[0] = ((GridView)this.grdDocuments.FocusedView).GetDataRow(iTemp[0]);
                        ds.Merge(dr);
                        Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
                        // Only the one merged row is passed, so the workflow view opens for that
                        // document alone.
                        oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Routing, ds, ref strError);

                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmShowWorkflow_Click", this.Name, "DocumentWorkspace");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sends the routed document from the workspace; riDeleteFlag is 1 when it was sent, so the row
        /// leaves the grid.
        /// </summary>
        private void ShowWorkflow(DataSet dsSelected, ref int riDeleteFlag)
        {
            // The flag is reset first, so callers see -1 when the dialog is cancelled or throws.
            riDeleteFlag = -1;
            try
            {
                Workflow.frmSendObject oSend = new Workflow.frmSendObject(ref oTools);
                oSend.WSDetails = dsSelected;
                // FROM_WORKSPACE tells the send dialog it was opened from the workspace, with
                // WSDetails holding the rows to send.
                oSend.SendOption = Workflow.cWorkFlow.SendOption.FROM_WORKSPACE;
                if (oSend.ShowDialog() == DialogResult.OK)
                    riDeleteFlag = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkflow", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reuses the tool-strip handler, so both menu entries go through the same selection
        /// checks.
        /// </summary>
        private void showWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmShowWorkflow_Click(sender, e);
        }

        /// <summary>
        /// DOC_NO and DOC_DESCRIPTION of the documents (IDOC_ID) in dsDocuments, one row each in
        /// rdsDocNames. Returns 1, or -1 with sMessage logged.
        /// </summary>
        private int GetDocumentName(DataSet dsDocuments, ref DataSet rdsDocNames, string sMessage)
        {
            // Builds a three-column name table with one lookup per distinct IDOC_ID. For example,
            // ids 4, 4 and 9 give two lookups and two rows. A document with no detail rows is
            // skipped. A failed lookup throws, which is caught, logged with sMessage appended, and
            // returns -1 with rdsDocNames left as it was.
            string sErr = string.Empty;
            try
            {
                DataTable dtNames = new DataTable();
                dtNames.Columns.Add("IDOC_ID", typeof(int));
                dtNames.Columns.Add("DOC_NO", typeof(string));
                dtNames.Columns.Add("DOC_DESCRIPTION", typeof(string));
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                foreach (DataRow drDoc in dsDocuments.Tables[0].Rows)
                {
                    int iDocId = oTools.ConvertToInt(drDoc["IDOC_ID"].ToString());
                    // Skips ids already added, so a document that failed on several objects is
                    // looked up only once.
                    if (dtNames.Select("IDOC_ID=" + iDocId).Length > 0)
                        continue;
                    DataSet dsDetails = new DataSet();
                    // A return below 1 counts as failure, and the exception carries the lookup's
                    // error text into the log.
                    if (oDocTools.Get_DocumentDetails(iDocId, ref dsDetails, ref sErr) < 1)
                        throw new Exception(sErr);
                    if (dsDetails.Tables.Count > 0 && dsDetails.Tables[0].Rows.Count > 0)
                        dtNames.Rows.Add(iDocId, dsDetails.Tables[0].Rows[0]["DOC_NO"].ToString(), dsDetails.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString());
                }
                // rdsDocNames is replaced only after every lookup has worked, so the caller never
                // gets a partly filled table from this path.
                rdsDocNames = new DataSet();
                rdsDocNames.Tables.Add(dtNames);
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message + " " + sMessage, "GetDocumentName", this.Name, "DocumentWorkspace");
                }
                catch { }
                return -1;
            }
        }
    }
}
