/*
 * Runs the document workspace grid's context actions: editing properties of the selected
 * documents, releasing them, routing them into workflow, showing attachment tooltips, and
 * switching the grid into an advanced layout with extra columns. Most actions start the same way.
 * DocumentTools collects the focused view's selection into a DataSet keyed by IDOC_ID, the IDs go
 * to another form or to a DocumentTools call, and DisplayMyDocumentDetails reloads the grid
 * afterwards. ReadCustomChar and RemoveCustomCharFields share the form-level grdlstcl list: the
 * first fills it with generated columns and SQL fragments, the second takes those columns off
 * gridView1 again. Grid layouts are saved to and restored from XML files in the user's Cache
 * folder. Failures are mostly logged through oTools.ErrorLog, and a failure inside logging is
 * itself swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nucleus_GateWay;
using DevExpress.XtraEditors;
using System.Drawing;
using Lassalle.Flow;
using DevExpress.XtraGrid.Columns;
using System.Data;
using DevExpress.LookAndFeel;
using System.IO;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;
using WSecurity;
using Utilities;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using WMsg;
using Shared;

using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using WBizLogics;
namespace Document
{
    public partial class frmMyDocumentWorkspace : Form
    {
        /// <summary>
        /// Menu handler; all the work happens in UpdateDocProperties.
        /// </summary>
        private void updateDocumentPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateDocProperties();
        }

        /// <summary>
        /// Branches on the selection size: exactly one document opens its details through
        /// ShowMyDocDetails, and two or more go to a single bulk-update form that is kept in
        /// oEditMultipleDocument and reused.
        /// </summary>
        private void UpdateDocProperties()
        {
            bool CloseFromWindowsMenu = false;
            int m_Result = 0;
            DataSet dsSelected = new DataSet();
            Utilities.DocumentTools DT = new Utilities.DocumentTools(ref oTools);
            try
            {
                // Fills dsSelected from the focused view's selection, keyed by IDOC_ID; the rest
                // of the method reads only Tables[0].
                DT.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView, "IDOC_ID", ref dsSelected, "");
                // A missing result or a result with no tables returns silently; only an empty
                // first table produces the M_2577 warning below.
                if (dsSelected == null || dsSelected.Tables.Count == 0) return;
                if (dsSelected.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2577"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (dsSelected.Tables[0].Rows.Count == 1)
                {
                    // If IDOC_ID does not parse as an integer, TryParse leaves m_Result at 0, so
                    // ShowMyDocDetails is called with 0.
                    int.TryParse(dsSelected.Tables[0].Rows[0]["IDOC_ID"].ToString(), out m_Result);
                    ShowMyDocDetails(m_Result);
                }
                else
                {
                    List<int> idocs = new List<int>();
                    // Field<int> requires IDOC_ID to be an int column holding no nulls; any other
                    // value throws, and the catch below shows M_4367.
                    idocs.AddRange(dsSelected.Tables[0].AsEnumerable().Select(r => r.Field<int>("IDOC_ID")).ToArray());
                    // The bulk form is created again only when it has never existed or has been
                    // disposed, for example after the user closed it; otherwise the open instance
                    // gets the new ID list.
                    if (oEditMultipleDocument == null)
                    {
                        oEditMultipleDocument = new frmBulkDocumentUpdate(ref oTools);
                    }
                    else if (oEditMultipleDocument.IsDisposed)
                    {
                        oEditMultipleDocument = new frmBulkDocumentUpdate(ref oTools);
                    }
                    // Replaces the form's ID list outright, so IDs from an earlier selection are
                    // not carried over.
                    oEditMultipleDocument.DocIDList = idocs;
                    oEditMultipleDocument.WindowState = FormWindowState.Normal;
                    UIOperations.Load(oEditMultipleDocument.Text, oEditMultipleDocument, ref CloseFromWindowsMenu);
                    // Hosts the bulk form in the MDI parent of the form containing this workspace;
                    // if ParentForm is null this throws and the generic warning is shown.
                    oEditMultipleDocument.MdiParent = this.ParentForm.MdiParent;
                    oEditMultipleDocument.StartPosition = FormStartPosition.CenterScreen;
                    oEditMultipleDocument.Show();
                    oEditMultipleDocument.BringToFront();
                }
            }
            catch (Exception e)
            {
                // The user sees the generic M_4367 warning first; the full exception goes only to
                // the error log, and a logging failure is ignored.
                MessageBox.Show(MsgManager.GetMessage("M_4367"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "Update Document Properties", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                DT = null;
                dsSelected = null;
            }
        }

        /// <summary>
        /// Menu handler that delegates to ReleaseDocuments.
        /// </summary>
        private void tsmReleaseDocs_Click(object sender, EventArgs e)
        {
            ReleaseDocuments();
        }
        #region Implementing Tool tip Usage
        /// <summary>
        /// Builds the attachment tooltip for the grid. Only a row cell hit whose column is
        /// gcAttachments gets a tooltip; every other spot keeps the default.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Any exception, such as Convert.ToInt32 on an empty HAS_FILES_ATTACHED value, falls
            // to the empty catch, and the cell simply gets no tooltip.
            try
            {
                // Builds the tooltip text line by line from up to three optional parts:
                // association status, referred-document count and a cross-reference note.
                string sain = string.Empty;
                if (e.SelectedControl == grdMyDoc)
                {
                    DataRow dr;
                    object HitInfo;
                    ToolTipControlInfo info = null;
                    // GetViewAt resolves the view under the mouse, which may be a nested detail
                    // view rather than gridView1; anything that is not a GridView ends the
                    // handler.
                    GridView view = grdMyDoc.GetViewAt(e.ControlMousePosition) as GridView;
                    if (view == null) return;
                    GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
                    if (hi.HitTest == GridHitTest.RowCell)
                    {
                        if (hi.Column == gcAttachments)
                        {
                            // The object that identifies the tooltip is the hit-test name, the
                            // same string for every attachment cell.
                            HitInfo = hi.HitTest.ToString();
                            dr = view.GetDataRow(hi.RowHandle);
                            // HAS_FILES_ATTACHED is converted without a length check, unlike the
                            // two counts below, so an empty value throws here and the catch
                            // suppresses the tooltip.
                            if (dr != null && Convert.ToInt32(dr["HAS_FILES_ATTACHED"].ToString()) > 0)
                            {
                                int iStatus = 0;
                                string sStatus = string.Empty;
                                int.TryParse(dr["ASSOCIATION_STATUS"].ToString(), out iStatus);
                                Utilities.DocumentTools DT = new Utilities.DocumentTools(ref oTools);
                                DT.GetAssociatedDocumentStatus(iStatus, ref sStatus);
                                sain = sStatus;
                            }

                            // Worked case: status text "S" with REFERRED_DOC_COUNT 3 gives
                            // "S\nReferred Document(s) : 3"; without status text the line stands
                            // alone.
                            if (dr != null && dr["REFERRED_DOC_COUNT"].ToString().Length != 0 && Convert.ToInt32(dr["REFERRED_DOC_COUNT"].ToString()) > 0)
                            {
                                if (sain.Length > 0)
                                {
                                    sain = sain + "\nReferred Document(s) : " + dr["REFERRED_DOC_COUNT"].ToString();
                                }
                                else
                                {
                                    sain = "Referred Document(s) : " + dr["REFERRED_DOC_COUNT"].ToString();
                                }
                            }
                            // The cross-reference line carries no count; any XREF_COUNT above zero
                            // adds the same fixed text.
                            if (dr != null && dr["XREF_COUNT"].ToString().Length != 0 && Convert.ToInt32(dr["XREF_COUNT"].ToString()) > 0)
                            {
                                if (sain.Length > 0)
                                {
                                    sain = sain + "\nX'ref(s) Associated ";
                                }
                                else
                                {
                                    sain = "X'ref(s) Associated";
                                }
                            }
                            // e.Info is set for every attachment cell, even when sain is still
                            // empty because none of the three conditions held.
                            info = new ToolTipControlInfo(HitInfo, sain);
                            e.Info = info;
                        }
                    }
                }
            }
            catch
            { }
        }
        #endregion

        #region Custom char details
        /// <summary>
        /// Both ref strings accumulate: field names and the join clause are appended to whatever
        /// the caller passed in. The generated grid columns are collected in grdlstcl, and nothing
        /// here adds them to gridView1.
        /// </summary>
        private void ReadCustomChar(ref string sCustomFields, ref string sCustomJoinQuery)
        {
            try
            {
                string[] sSQLs = new string[1];
                DataSet dsCustomChars = null;
                int m_CHAR_COUNT = -1;
                int m_ClassColumnCount = 0;
                string m_sMessage = string.Empty;

                // Selects the custom characteristics linked to document object types, restricted
                // by the WS subquery to documents created by the logged-in user with DOC_STATUS 0
                // or 2, not linked to an order or WBS object, and whose FILE_INDEX.DOC_TYPE is not
                // 3.
                sSQLs[0] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE " +
                           "FROM CUSTOM_CHAR_MSTR AS CCM " +
                           "LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID  " +
                           "LEFT OUTER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID  " +
                            "INNER join DOC_INFO AS DI ON DI.GENO_KEY=COTCL.OBJ_TYPE_ID  " +
                            "INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE=0 " +
                            "INNER JOIN (SELECT DOC_INFO.IDOC_ID " +
                                 "FROM DOC_INFO LEFT OUTER JOIN " +
                                      "DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY " +
                                      "INNER JOIN GENEALOGY ON DOC_INFO.GENO_KEY=GENEALOGY.GENO_KEY " +
                                      "LEFT OUTER JOIN DOC_ORG_MSTR ON DP_LEVEL_DOC.DOC_ORIGIN_CODE = DOC_ORG_MSTR.ID " +
                                      "LEFT OUTER JOIN ORDER_DOCUMENTS ON DOC_INFO.IDOC_ID = ORDER_DOCUMENTS.IDOC_ID " +
                                      "LEFT OUTER JOIN WBS_OBJECTS ON WBS_OBJECTS.OBJECT_TYPE=0 AND DOC_INFO.IDOC_ID = WBS_OBJECTS.OBJECT_ID " +
                                       "INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
                                       "WHERE DOC_INFO.CREATED_BY = " +
                                " N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                " And (DOC_INFO.DOC_STATUS = 0 Or DOC_INFO.DOC_STATUS = 2) And ORDER_DOCUMENTS.IDOC_ID IS NULL " +
                                 "And WBS_OBJECTS.OBJECT_ID IS NULL " +
                                   " AND FILE_INDEX.DOC_TYPE <> 3) WS ON WS.IDOC_ID=DI.IDOC_ID " +
                            "WHERE (COTCL.OBJ_TYPE = 0)";

                // Only a GetData result of 1 is treated as success; any other result leaves both
                // ref strings and grdlstcl as they were.
                m_CHAR_COUNT = oTools.GetData(oTools.Native, sSQLs, ref dsCustomChars, ref m_sMessage);
                if (m_CHAR_COUNT == 1)
                {
                    if (dsCustomChars != null && dsCustomChars.Tables.Count > 0 && dsCustomChars.Tables[0].Rows.Count > 0)
                    {
                        // New columns are numbered after the currently visible ones: with 5
                        // visible columns, the pre-increment below gives the first custom column
                        // VisibleIndex 6, the next 7, and so on.
                        if (gridView1.VisibleColumns.Count > 0)
                        {
                            m_ClassColumnCount = gridView1.VisibleColumns.Count;
                        }
                        // Replaces grdlstcl on every successful read, so RemoveCustomCharFields
                        // later removes only the columns from the latest read.
                        grdlstcl = new List<GridColumn>();
                        foreach (DataRow dr in dsCustomChars.Tables[0].Rows)
                        {

                            //Custom Char Fields
                            sCustomFields = sCustomFields + "CUSTOM_DOC_CHAR_DETAILS." + dr["FIELD_NAME"].ToString() + ",";
                            //GridColumn
                            gridColumn = new GridColumn();
                            gridColumn.Caption = dr["CHAR_NAME"].ToString();
                            gridColumn.FieldName = dr["FIELD_NAME"].ToString();
                            // Each column is named after the trimmed FIELD_NAME with a fixed
                            // prefix; FieldName keeps the untrimmed value that binds to the data.
                            gridColumn.Name = "tlcChar_1" + dr["FIELD_NAME"].ToString().Trim();
                            gridColumn.OptionsColumn.AllowEdit = false;
                            gridColumn.Width = 100;
                            // gridColumn is a form-level field, so after the loop it refers to the
                            // last column created.
                            gridColumn.VisibleIndex = ++m_ClassColumnCount;
                            grdlstcl.Add(gridColumn);
                        }
                        // Drops the trailing comma left by the loop: rows with FIELD_NAME A and B
                        // and an empty input give
                        // "CUSTOM_DOC_CHAR_DETAILS.A,CUSTOM_DOC_CHAR_DETAILS.B".
                        if (sCustomFields.Length > 0)
                        {
                            sCustomFields = sCustomFields.Substring(0, sCustomFields.Length - 1);
                        }
                        // Every TABLE_ID names the one table CUSTOM_DOC_CHAR_DETAILS, so it is
                        // joined once, however high the TABLE_ID.
                        int iMax = Convert.ToInt32(dsCustomChars.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                        // The join is added on the first pass only, whether the input string was
                        // empty or not. If MAX(TABLE_ID) is below 1, no join is added; if it is
                        // null, Convert.ToInt32 throws after sCustomFields has already been
                        // extended.
                        for (int i = 1; i <= iMax; i++)
                        {
                            if (sCustomJoinQuery == string.Empty)
                                sCustomJoinQuery = " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID" +
                                                   "=DOC_INFO.IDOC_ID " +
                                                   "  AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE =0 " +
                                                   "AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO";
                            else if (i == 1)
                                sCustomJoinQuery = sCustomJoinQuery +
                                    "  LEFT JOIN CUSTOM_DOC_CHAR_DETAILS ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID" +
                                                   "=DOC_INFO.IDOC_ID " +
                                                   "  AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE =0 " +
                                                   "AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so the caller can get partly updated ref strings with no
                // sign of failure.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Takes the columns recorded in grdlstcl off gridView1 and drops them from the list.
        /// Columns that are no longer in the grid stay in grdlstcl.
        /// </summary>
        private void RemoveCustomCharFields()
        {
            try
            {
                if (grdlstcl != null && grdlstcl.Count > 0)
                {
                    // Loops over an array copy because grdlstcl is changed inside the loop, and a
                    // foreach over a list that changes inside it would throw.
                    GridColumn[] arrGridCols = grdlstcl.ToArray();
                    GridColumn gCol = null;
                    foreach (GridColumn col in arrGridCols)
                    {
                        // Matches by FieldName rather than by object, so a grid column with the
                        // same field is removed even if it is a different instance.
                        gCol = gridView1.Columns.ColumnByFieldName(col.FieldName);
                        if (gCol != null)
                        {
                            gridView1.Columns.Remove(gCol);
                            grdlstcl.Remove(col);
                        }
                    }
                    gridView1.RefreshData();
                }

            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        #endregion
        #region Advanced View
        /// <summary>
        /// Makes the advanced-view columns visible in a fixed order after the columns already
        /// visible, and lists them in the customization form so the user can rearrange or hide
        /// them.
        /// </summary>
        private void DisplayAdvancedViewColumns()
        {
            try
            {
                int m_VisibleIndex = 0;
                // Counting starts one past the visible count, and each block below increments
                // before it assigns: with 4 visible columns the first advanced column,
                // gcLifeCycleStatus, gets VisibleIndex 6.
                if (gridView1 != null) m_VisibleIndex = gridView1.VisibleColumns.Count + 1;

                // m_VisibleIndex is computed once from the starting count and then only
                // incremented; showing these columns does not feed back into it.
                m_VisibleIndex++;
                gcLifeCycleStatus.Visible = true;
                gcLifeCycleStatus.VisibleIndex = m_VisibleIndex;
                gcLifeCycleStatus.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcVersionNumber.Visible = true;
                gcVersionNumber.VisibleIndex = m_VisibleIndex;
                gcVersionNumber.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcSheetNumber.Visible = true;
                gcSheetNumber.VisibleIndex = m_VisibleIndex;
                gcSheetNumber.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcSheetSize.Visible = true;
                gcSheetSize.VisibleIndex = m_VisibleIndex;
                gcSheetSize.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcPercentageCompleted.Visible = true;
                gcPercentageCompleted.VisibleIndex = m_VisibleIndex;
                gcPercentageCompleted.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcFileType.Visible = true;
                gcFileType.VisibleIndex = m_VisibleIndex;
                gcFileType.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcClientDocumentNumber.Visible = true;
                gcClientDocumentNumber.VisibleIndex = m_VisibleIndex;
                gcClientDocumentNumber.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcVendorDocumentNumber.Visible = true;
                gcVendorDocumentNumber.VisibleIndex = m_VisibleIndex;
                gcVendorDocumentNumber.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcInternalApprovalStatusCodeVendor.Visible = true;
                gcInternalApprovalStatusCodeVendor.VisibleIndex = m_VisibleIndex;
                gcInternalApprovalStatusCodeVendor.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcInternalStatusDescription.Visible = true;
                gcInternalStatusDescription.VisibleIndex = m_VisibleIndex;
                gcInternalStatusDescription.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcExternalAgencyTransmittalNumber.Visible = true;
                gcExternalAgencyTransmittalNumber.VisibleIndex = m_VisibleIndex;
                gcExternalAgencyTransmittalNumber.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcExternalAgencyTransmittalReceiptDate.Visible = true;
                gcExternalAgencyTransmittalReceiptDate.VisibleIndex = m_VisibleIndex;
                gcExternalAgencyTransmittalReceiptDate.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcApprovalStatusCodeInternal.Visible = true;
                gcApprovalStatusCodeInternal.VisibleIndex = m_VisibleIndex;
                gcApprovalStatusCodeInternal.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcApprovalStatusCodeClient.Visible = true;
                gcApprovalStatusCodeClient.VisibleIndex = m_VisibleIndex;
                gcApprovalStatusCodeClient.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcApprovalStatusDescription.Visible = true;
                gcApprovalStatusDescription.VisibleIndex = m_VisibleIndex;
                gcApprovalStatusDescription.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcExpectedReceiptDate.Visible = true;
                gcExpectedReceiptDate.VisibleIndex = m_VisibleIndex;
                gcExpectedReceiptDate.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcDocumentStatus.Visible = true;
                gcDocumentStatus.VisibleIndex = m_VisibleIndex;
                gcDocumentStatus.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcCheckOutBy.Visible = true;
                gcCheckOutBy.VisibleIndex = m_VisibleIndex;
                gcCheckOutBy.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcCheckOutOn.Visible = true;
                gcCheckOutOn.VisibleIndex = m_VisibleIndex;
                gcCheckOutOn.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcCheckOutPC.Visible = true;
                gcCheckOutPC.VisibleIndex = m_VisibleIndex;
                gcCheckOutPC.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcCheckOutPath.Visible = true;
                gcCheckOutPath.VisibleIndex = m_VisibleIndex;
                gcCheckOutPath.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcLastEditedCheckedInBy.Visible = true;
                gcLastEditedCheckedInBy.VisibleIndex = m_VisibleIndex;
                gcLastEditedCheckedInBy.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcLastEditedCheckedInOn.Visible = true;
                gcLastEditedCheckedInOn.VisibleIndex = m_VisibleIndex;
                gcLastEditedCheckedInOn.OptionsColumn.ShowInCustomizationForm = true;

                m_VisibleIndex++;
                gcPublish.Visible = true;
                gcPublish.VisibleIndex = m_VisibleIndex;
                gcPublish.OptionsColumn.ShowInCustomizationForm = true;

                // The index goes up by two here, and gcClientReferenceNumber gets an index without
                // its Visible flag being set in this method; tsmAdvancedView_Click sets that flag.
                m_VisibleIndex++;
                m_VisibleIndex++;
                gcClientReferenceNumber.VisibleIndex = m_VisibleIndex;
                gcClientReferenceNumber.OptionsColumn.ShowInCustomizationForm = true;

                // The index also goes up by two before gcReleasedBy; the correspondence and reply
                // columns after it continue one step apart.
                m_VisibleIndex++;
                m_VisibleIndex++;
                gcReleasedBy.Visible = true;
                gcReleasedBy.VisibleIndex = m_VisibleIndex;
                gcReleasedBy.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcCorrespondenceType.Visible = true;
                gcCorrespondenceType.VisibleIndex = m_VisibleIndex;
                gcCorrespondenceType.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcReplyRequired.Visible = true;
                gcReplyRequired.VisibleIndex = m_VisibleIndex;
                gcReplyRequired.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcExpectedReplyReceivedBackDate.Visible = true;
                gcExpectedReplyReceivedBackDate.VisibleIndex = m_VisibleIndex;
                gcExpectedReplyReceivedBackDate.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcReplyExpectedFrom.Visible = true;
                gcReplyExpectedFrom.VisibleIndex = m_VisibleIndex;
                gcReplyExpectedFrom.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcToBeRepliedBy.Visible = true;
                gcToBeRepliedBy.VisibleIndex = m_VisibleIndex;
                gcToBeRepliedBy.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcActualReplyDate.Visible = true;
                gcActualReplyDate.VisibleIndex = m_VisibleIndex;
                gcActualReplyDate.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcLetterDate.Visible = true;
                gcLetterDate.VisibleIndex = m_VisibleIndex;
                gcLetterDate.OptionsColumn.ShowInCustomizationForm = true;
                m_VisibleIndex++;
                gcIssueReceiptDate.Visible = true;
                gcIssueReceiptDate.VisibleIndex = m_VisibleIndex;
                gcIssueReceiptDate.OptionsColumn.ShowInCustomizationForm = true;

            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Hides the advanced-view columns and takes them out of the customization form, so the
        /// user cannot bring them back by hand. The set differs slightly from
        /// DisplayAdvancedViewColumns: gcCreatedOn is hidden here but not shown there, and
        /// gcClientReferenceNumber is not touched here.
        /// </summary>
        private void HideAdvancedViewColumns()
        {
            try
            {

                gcLifeCycleStatus.Visible = false;
                gcLifeCycleStatus.OptionsColumn.ShowInCustomizationForm = false;

                gcVersionNumber.Visible = false;
                gcVersionNumber.OptionsColumn.ShowInCustomizationForm = false;

                gcSheetNumber.Visible = false;
                gcSheetNumber.OptionsColumn.ShowInCustomizationForm = false;

                gcSheetSize.Visible = false;
                gcSheetSize.OptionsColumn.ShowInCustomizationForm = false;

                gcPercentageCompleted.Visible = false;
                gcPercentageCompleted.OptionsColumn.ShowInCustomizationForm = false;

                gcFileType.Visible = false;
                gcFileType.OptionsColumn.ShowInCustomizationForm = false;

                gcClientDocumentNumber.Visible = false;
                gcClientDocumentNumber.OptionsColumn.ShowInCustomizationForm = false;

                gcVendorDocumentNumber.Visible = false;
                gcVendorDocumentNumber.OptionsColumn.ShowInCustomizationForm = false;

                gcInternalApprovalStatusCodeVendor.Visible = false;
                gcInternalApprovalStatusCodeVendor.OptionsColumn.ShowInCustomizationForm = false;

                gcInternalStatusDescription.Visible = false;
                gcInternalStatusDescription.OptionsColumn.ShowInCustomizationForm = false;

                gcExternalAgencyTransmittalNumber.Visible = false;
                gcExternalAgencyTransmittalNumber.OptionsColumn.ShowInCustomizationForm = false;

                gcExternalAgencyTransmittalReceiptDate.Visible = false;
                gcExternalAgencyTransmittalReceiptDate.OptionsColumn.ShowInCustomizationForm = false;

                gcApprovalStatusCodeInternal.Visible = false;
                gcApprovalStatusCodeInternal.OptionsColumn.ShowInCustomizationForm = false;

                gcApprovalStatusCodeClient.Visible = false;
                gcApprovalStatusCodeClient.OptionsColumn.ShowInCustomizationForm = false;

                gcApprovalStatusDescription.Visible = false;
                gcApprovalStatusDescription.OptionsColumn.ShowInCustomizationForm = false;

                gcExpectedReceiptDate.Visible = false;
                gcExpectedReceiptDate.OptionsColumn.ShowInCustomizationForm = false;

                gcDocumentStatus.Visible = false;
                gcDocumentStatus.OptionsColumn.ShowInCustomizationForm = false;

                gcCheckOutBy.Visible = false;
                gcCheckOutBy.OptionsColumn.ShowInCustomizationForm = false;

                gcCheckOutOn.Visible = false;
                gcCheckOutOn.OptionsColumn.ShowInCustomizationForm = false;

                gcCheckOutPC.Visible = false;
                gcCheckOutPC.OptionsColumn.ShowInCustomizationForm = false;

                gcCheckOutPath.Visible = false;
                gcCheckOutPath.OptionsColumn.ShowInCustomizationForm = false;

                gcLastEditedCheckedInBy.Visible = false;
                gcLastEditedCheckedInBy.OptionsColumn.ShowInCustomizationForm = false;

                gcLastEditedCheckedInOn.Visible = false;
                gcLastEditedCheckedInOn.OptionsColumn.ShowInCustomizationForm = false;

                gcPublish.Visible = false;
                gcPublish.OptionsColumn.ShowInCustomizationForm = false;

                gcCreatedOn.Visible = false;
                gcCreatedOn.OptionsColumn.ShowInCustomizationForm = false;

                gcReleasedBy.Visible = false;
                gcReleasedBy.OptionsColumn.ShowInCustomizationForm = false;
                gcCorrespondenceType.Visible = false;
                gcCorrespondenceType.OptionsColumn.ShowInCustomizationForm = false;
                gcReplyRequired.Visible = false;
                gcReplyRequired.OptionsColumn.ShowInCustomizationForm = false;
                gcExpectedReplyReceivedBackDate.Visible = false;
                gcExpectedReplyReceivedBackDate.OptionsColumn.ShowInCustomizationForm = false;
                gcReplyExpectedFrom.Visible = false;
                gcReplyExpectedFrom.OptionsColumn.ShowInCustomizationForm = false;
                gcToBeRepliedBy.Visible = false;
                gcToBeRepliedBy.OptionsColumn.ShowInCustomizationForm = false;
                gcActualReplyDate.Visible = false;
                gcActualReplyDate.OptionsColumn.ShowInCustomizationForm = false;
                gcLetterDate.Visible = false;
                gcLetterDate.OptionsColumn.ShowInCustomizationForm = false;
                gcIssueReceiptDate.Visible = false;
                gcIssueReceiptDate.OptionsColumn.ShowInCustomizationForm = false;
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Switches the mode flags to advanced before reloading, so anything that reads iNoraml or
        /// iAdvancedView during DisplayMyDocumentDetails sees advanced mode.
        /// </summary>
        private void AdvancedView()
        {
            try
            {
                iNoraml = 0;
                iAdvancedView = 1;
                DisplayMyDocumentDetails();
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        #endregion
        /// <summary>
        /// Switches the workspace to the advanced view. The normal layout file is the starting
        /// point, then the bullet marks the active view in the menu, and the advanced reload
        /// follows.
        /// </summary>
        private void tsmAdvancedView_Click(object sender, EventArgs e)
        {
            try
            {
                // This is set before the early return, so the column becomes visible even when the
                // view is already advanced.
                gcClientReferenceNumber.Visible = true;
                // If the advanced flag is set and the menu item already carries the bullet image,
                // the view is already active and nothing more is done.
                if (iAdvancedView == 1 && tsmAdvancedView.Image != null)
                {
                    return;
                }
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                string FilePathAndName = "";
                // The saved normal layout is restored first, so the advanced columns are placed on
                // top of the user's normal arrangement instead of a leftover one.
                FilePathAndName = oTools.LocalUserAppDataPath + "\\Cache\\" + "" + "NormalMyDocWorkspaceView.xml";

                if (File.Exists(FilePathAndName))
                {
                    gridView1.RestoreLayoutFromXml(FilePathAndName);
                }
                ClearBulletImageFromView();
                tsmAdvancedView.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Advanced View";
                AdvancedView();
                // With auto width off, columns keep their own widths and the many advanced columns
                // scroll horizontally instead of being squeezed into the visible width.
                gridView1.OptionsView.ColumnAutoWidth = false;
                spltMain.IsSplitterFixed = false;
            }
            catch (Exception)
            {
                // Unlike the other handlers here, this one rethrows, so any failure reaches the
                // caller instead of being logged.
                throw;
            }
        }

        /// <summary>
        /// Opens the legends dialog modally with SCalledFrom "MYDOC"; a failure is only logged.
        /// </summary>
        private void monbiLegends_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                Utilities.frmLegends oLegends = new Utilities.frmLegends();
                oLegends.SCalledFrom = "MYDOC";
                oLegends.ShowDialog();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "MyDocument");
                }
                catch { }
            }
        }

        /// <summary>
        /// Restores gridView1 from TemporaryWorkspaceView.xml, the file SaveTemporaryLayout writes;
        /// if the file is missing the current layout stays as it is.
        /// </summary>
        public void LoadTemporaryLayout()
        {
            try
            {
                string FilePathAndName = string.Empty;
                FilePathAndName = oTools.LocalUserAppDataPath + "\\Cache\\" + "TemporaryWorkspaceView.xml";
                if (File.Exists(FilePathAndName))
                {
                    gridView1.RestoreLayoutFromXml(FilePathAndName);
                }
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", "", "");
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes the current gridView1 layout to the same temporary file LoadTemporaryLayout
        /// reads, deleting any older copy first; failures, such as a missing Cache folder or a
        /// locked file, are only logged.
        /// </summary>
        public void SaveTemporaryLayout()
        {
            try
            {
                string FilePathAndName = string.Empty;
                FilePathAndName = oTools.LocalUserAppDataPath + "\\Cache\\" + "TemporaryWorkspaceView.xml";
                if (File.Exists(FilePathAndName)) File.Delete(FilePathAndName);
                gridView1.SaveLayoutToXml(FilePathAndName);

            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", "", "");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Start point of a possible row drag, read by gridView1_MouseMove; a drag is attempted
        /// only while this is non-null, and MouseMove resets it to null when a drag starts.
        /// </summary>
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo downHitInfo = null;
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Starts dragging the pressed row once the mouse leaves a system drag rectangle centered
        /// on the press point. Example: DragSize 4x4 and a press at (100,50) give the rectangle
        /// (98,48,4,4), so a move to (103,50) lies outside it and starts the drag.
        /// </summary>
        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                if (e.Button == MouseButtons.Left && downHitInfo != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        // The row is taken from gridView1 through the stored row handle, not from
                        // the view that raised the event.
                        DataRow dr = gridView1.GetDataRow(downHitInfo.RowHandle);

                        gridView1.GridControl.DoDragDrop(dr, DragDropEffects.Move);

                        // Clearing the hit info means one press starts at most one drag, and
                        // marking the event handled stops the grid's own mouse-move handling for
                        // this move.
                        downHitInfo = null;
                        DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch { }
        }

        private void gridView1_MouseMove_1(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Routes the selection: several selected rows go to RouteAll as a copied DataSet, and a
        /// single row goes to Route, which opens the single-object send form.
        /// </summary>
        private void tsmRoute_Click(object sender, EventArgs e)
        {
            GridView vw = (GridView)grdMyDoc.FocusedView;
            DataSet dsSelected = new DataSet();
            Utilities.DocumentTools DT = new Utilities.DocumentTools(ref oTools);

            try
            {
                DT.GetGridsSelectedObjectsAndGroupedObjects(vw, "IDOC_ID", ref dsSelected, "");
                // A multi-document result whose first selected handle is a group row is refused
                // with M_3857, so routing a whole group this way is blocked.
                if (dsSelected != null && dsSelected.Tables.Count > 0 && dsSelected.Tables[0].Rows.Count > 1 && vw.IsGroupRow(vw.GetSelectedRows()[0]))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3857"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                int[] rows = (grdMyDoc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                if (rows.Length > 1)
                {
                    DataSet dsRoute = new DataSet();
                    // Clone copies only the schema of the grid's data source, giving an empty
                    // table with matching columns that the loop fills; a data source that is not a
                    // DataView throws, and the exception is logged.
                    DataTable dtSel = ((DataView)vw.DataSource).ToTable().Clone();
                    dsRoute.Tables.Add(dtSel);
                    DataRow dr = null;

                    // The loop runs 1..SelectedRowsCount and reads index i-1, so every selected
                    // handle is visited once, in selection order.
                    for (int i = 1; i <= vw.SelectedRowsCount; i++)
                    {
                        dr = vw.GetDataRow(vw.GetSelectedRows()[i - 1]);
                        dsRoute.Tables[0].ImportRow(dr);
                    }

                    RouteAll(dsRoute);
                }
                else
                {
                    Route();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmRoute_Click", this.Name, " Document");
                }
                catch (Exception)
                { }
            }
            finally
            {
                vw = null;
                DT = null;
                dsSelected = null;
            }
        }

        /// <summary>
        /// Sends the one selected document into its workflow.
        /// </summary>
        private void Route()
        {
            try
            {
                // Only the first selected row is used, even if more are selected.
                GridView oView = (GridView)grdMyDoc.FocusedView;
                if (oView == null || oView.SelectedRowsCount == 0)
                    return;
                DataRow drRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                if (drRow == null)
                    return;
                Workflow.frmSendObject oSend = new Workflow.frmSendObject(ref oTools);
                // IDOC_ID must convert to an integer; a non-numeric value throws and is logged,
                // and the dialog is not opened.
                oSend.ObjectID = Convert.ToInt32(drRow["IDOC_ID"].ToString());
                oSend.SObj = "";
                oSend.ObjectType = "DOC";
                oSend.CalledFrom = Workflow.cWorkFlow.CalledFrom.WorkSpace;
                oSend.ShowDialog();
                // The grid is reloaded after the modal dialog closes, whether or not anything was
                // sent.
                DisplayMyDocumentDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Route", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends several documents at once.
        /// </summary>
        private void RouteAll(DataSet dsRoute)
        {
            try
            {
                if (dsRoute == null || dsRoute.Tables.Count == 0 || dsRoute.Tables[0].Rows.Count == 0)
                    return;
                // dsRoute is passed by reference with object type "DOC", and the dialog is shown
                // modally before the grid is reloaded.
                Workflow.frmSendTo oSendTo = new Workflow.frmSendTo(ref oTools, ref dsRoute, "DOC", false, Shared.NucleusEnumerators.Nucleus_Objects.None);
                oSendTo.ShowDialog();
                DisplayMyDocumentDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RouteAll", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Releases the selected documents.
        /// </summary>
        private void ReleaseDocuments()
        {
            string sErr = string.Empty;
            DataSet dsSelected = new DataSet();
            try
            {
                // Uses the same selection helper as the other actions, so the IDs come from the
                // focused view's current selection.
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdMyDoc.FocusedView, "IDOC_ID", ref dsSelected, "");
                if (dsSelected == null || dsSelected.Tables.Count == 0 || dsSelected.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2577"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The IDs are joined into one comma-separated string, for example "12,15,40", for
                // a single ReleaseDocuments call.
                string sDocIds = string.Join(",", dsSelected.Tables[0].AsEnumerable().Select(r => r["IDOC_ID"].ToString()));
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // A result other than 1 counts as failure only when an error text comes back; a
                // non-1 result with an empty sErr is treated as success and the grid is reloaded.
                if (oDocTools.ReleaseDocuments(sDocIds, ref sErr) != 1 && sErr.Trim().Length > 0)
                    throw new Exception(sErr);
                DisplayMyDocumentDetails();
            }
            catch (Exception ex)
            {
                // The error text, including a message returned by ReleaseDocuments, is shown to
                // the user; in that case the grid is not reloaded.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReleaseDocuments", this.Name, " Document");
                }
                catch { }
            }
        }
    }
}
