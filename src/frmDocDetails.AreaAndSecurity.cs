/*
 * Loads custom-property lookup values, fills or blanks the area and system property rows of
 * oDsProperties from the document's order, and stores Yes/No combo choices as 1/0 in KEY_FIELD. It
 * also works out the form's permission flags. GetSecurityForDocument sets iPermittedDocSecurity
 * from a read-access check and then from workflow stage, linked document and transmittal checks,
 * calling IsReleaseStage along the way. CanUpdateApprovalStatusCode sets
 * iUpdateApprovalStatusCode, and sometimes iEditClientRefNo, from transmittal counts, the active
 * workflow stage and an approval-code permission. Both security methods create oCsecurity on
 * demand and set it back to null in their finally blocks, so every later call builds a new one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using WSecurity;
namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads, in one query, every LOV entry of a characteristic linked to object type 0 into
        /// oDsLovMaster, sorted by CHAR_ID, CLASS_ID and LOV_DISPLAY. The left joins keep LOVs that
        /// have no project link; for those, ORDER_ID and ORDER_NO come back null. Any failure is
        /// caught and dropped so the details screen stays open, and callers get no error signal.
        /// </summary>
        private void GetLovMasterDetails()
        {
            try
            {
                string[] sSql = new string[1];
                string sErr = string.Empty;
                //Takes Display field as well along with LOV Id and LOV Value
                sSql[0] = @"*,   SELECT DISTINCT CCM.CHAR_ID,CLM.CLASS_ID,CCM.CHAR_NAME,COT.FIELD_NAME,CCM.LOV_TYPE,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY,CPL.ORDER_ID,OM.ORDER_NO  
                                    FROM CUSTOM_LOV_MSTR CLM INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID
                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0
                                    left join CUSTOM_PROJECT_LOV CPL on CPL.LOV_ID=CLM.LOV_ID 
                                    LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=CPL.ORDER_ID 	ORDER BY  CHAR_ID, CLASS_ID,LOV_DISPLAY";


                // A GetData result below 1 counts as failure; the exception carries sErr but is
                // swallowed by the catch below.
                if (oTools.GetData(oTools.Native, sSql, ref oDsLovMaster, ref sErr) < 1) throw (new System.ApplicationException(sErr));
            }
            catch (System.Exception e)
            {
                //Not closing the Document Detail Screen
                return;
            }
        }

        /// <summary>
        /// To set the custom property system of the document as the system of the project.
        /// </summary>
        private void SelectSystem(int iOrder_id)
        {
            // Reads the order structure for iOrder_id and uses only its first row. ORD_SYS_ID,
            // SYSTEM_CODE and GROUP_DESC are written into the SYSTEM_CODE and
            // ORDER_SYSTEM_DESCRIPTION property rows: the text goes to VALUE and the id to
            // KEY_FIELD. The code is also shown in the grid's open editor. Errors end as a warning
            // box, and nothing is returned to the caller.
            int iRetVal = -1;
            string sErr = "";
            System.Data.DataSet oDsArea = new System.Data.DataSet();
            Search.CommomSearch oSearch;

            string sSystemCode = string.Empty;
            string sSystemDescription = string.Empty;
            int iOrdSysId = -1;

            System.Data.DataRow[] drSelect = null;
            System.Data.DataRow[] drSelectDesc = null;

            // Reset before any lookup, and nothing in this method sets it again, so it is -1 after
            // every call; only SelectArea gives it a real id.
            iDocAreaCodeId = -1;
            try
            {

                oSearch = new Search.CommomSearch(ref oTools);
                // Only a return value of exactly 1 counts as success; any other value turns sErr
                // into an exception that the catch shows as a warning.
                iRetVal = oSearch.Get_OrderStructure(ref iOrder_id, ref oDsArea, ref sErr, ref oTools);
                if (iRetVal != 1)
                    throw (new System.Exception(sErr));

                // A missing table or zero rows returns silently and leaves both property rows as
                // they were.
                if (!(oDsArea != null && oDsArea.Tables.Count > 0) || oDsArea.Tables[0].Rows.Count <= 0)
                {
                    return;
                }

                // TryParse sets iOrdSysId to 0 on failure, so an empty or non-numeric ORD_SYS_ID
                // stores 0 in KEY_FIELD, not the -1 set above.
                Int32.TryParse(oDsArea.Tables[0].Rows[0]["ORD_SYS_ID"].ToString(), out iOrdSysId);

                sSystemCode = oDsArea.Tables[0].Rows[0]["SYSTEM_CODE"].ToString();
                sSystemDescription = oDsArea.Tables[0].Rows[0]["GROUP_DESC"].ToString();

                // Added on 29-Nov 
                drSelect = oDsProperties.Tables[0].Select("FIELD_NAME='SYSTEM_CODE' ");

                // Only the first row whose FIELD_NAME is SYSTEM_CODE is updated; any further rows
                // with the same name keep their old values.
                if (drSelect != null && drSelect.Length > 0)
                {
                    drSelect[0]["VALUE"] = sSystemCode;
                    drSelect[0]["KEY_FIELD"] = iOrdSysId;
                    // Committing the row keeps its state Unchanged, so the filled-in code is not
                    // tracked as a pending user edit.
                    drSelect[0].AcceptChanges();
                    // Makes the cell being edited show the new code. If no editor is open,
                    // ActiveEditor is null and the exception goes to the catch; by then the code
                    // row is updated but the description row is not.
                    grdviewDoc.ActiveEditor.Text = drSelect[0]["VALUE"].ToString();
                }


                // The description row gets the same KEY_FIELD id as the code row, so both
                // properties refer to one order system.
                drSelectDesc = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION'");

                if (drSelectDesc != null && drSelectDesc.Length > 0)
                {
                    drSelectDesc[0]["VALUE"] = sSystemDescription;
                    drSelectDesc[0]["KEY_FIELD"] = iOrdSysId;
                    drSelectDesc[0].AcceptChanges();
                }

                // Commits the whole DataSet, including any other pending edits in oDsProperties,
                // not just the two rows set here.
                oDsProperties.AcceptChanges();



            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// To clear the values of system on Clearing of system customfield in dataset.
        /// </summary>
        private void ClearSystem()
        {
            // Blanks DEFAULT_VALUE and DEFAULT_VALUE_INTERNAL on the first SYSTEM_CODE row and the
            // first ORDER_SYSTEM_DESCRIPTION row. VALUE and KEY_FIELD are left untouched.
            System.Data.DataRow[] Selectrow = null;
            System.Data.DataRow[] SelectDesc = null;
            try
            {
                try
                {

                    // ISNULL maps DBNull to '' inside the filter, so a row is picked only if at
                    // least one default column holds text. Example: DEFAULT_VALUE null and
                    // DEFAULT_VALUE_INTERNAL 'X' is selected; both null or both '' is skipped.
                    Selectrow = oDsProperties.Tables[0].Select("FIELD_NAME='SYSTEM_CODE' AND ( ISNULL(DEFAULT_VALUE,'') <> '' OR ISNULL(DEFAULT_VALUE_INTERNAL,'') <> '' ) ");
                    if (Selectrow != null && Selectrow.Length > 0)
                    {
                        Selectrow[0]["DEFAULT_VALUE"] = string.Empty;
                        Selectrow[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                    }

                    SelectDesc = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION' AND ( ISNULL(DEFAULT_VALUE,'') <> '' OR ISNULL(DEFAULT_VALUE_INTERNAL,'') <> '' ) ");
                    if (SelectDesc != null && SelectDesc.Length > 0)
                    {
                        SelectDesc[0]["DEFAULT_VALUE"] = string.Empty;
                        SelectDesc[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                    }
                    // Commits the blanked defaults so they are not left as pending changes in
                    // oDsProperties.
                    oDsProperties.AcceptChanges();


                }
                catch (System.Exception e)
                {
                    // The error is shown first, then logged. The inner empty catch stops a failure
                    // in ErrorLog from raising a second error out of this handler.
                    System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(e.ToString(), e.Message, "ClearOriginName", this.Name, "Document");
                    }
                    catch { }
                }
            }
            finally
            {
                // Only the local row arrays are dropped here; oDsProperties keeps the changes
                // already accepted.
                Selectrow = null;
                SelectDesc = null;
            }
        }

        /// <summary>
        /// To set the custom property area of the document as the area of the project.
        /// </summary>
        private void SelectArea(int iOrder_id)
        {
            // Works like SelectSystem but reads the project area: first row's ORD_AREA_ID,
            // AREA_CODE and AREA_DESCRIPTION go into the AREA_CODE and AREA_DESCRIPTION property
            // rows. Unlike SelectSystem, it also leaves the area id in iDocAreaCodeId.
            int iRetVal = -1;
            string sErr = "";
            System.Data.DataSet oDsArea = new System.Data.DataSet();
            Search.CommomSearch oSearch;

            string sAreaCode = string.Empty;
            string sAreaDescription = string.Empty;
            int iOrdAreaId = -1;

            System.Data.DataRow[] drSelect = null;
            System.Data.DataRow[] drSelectDesc = null;

            // Reset first, so a failed lookup or an empty result leaves iDocAreaCodeId at -1.
            iDocAreaCodeId = -1;
            try
            {

                oSearch = new Search.CommomSearch(ref oTools);
                // Get_ProjectArea takes the order id by value, unlike Get_OrderStructure; a return
                // value other than 1 is turned into an exception.
                iRetVal = oSearch.Get_ProjectArea(iOrder_id, ref oDsArea, ref sErr, ref oTools);
                if (iRetVal != 1)
                    throw (new System.Exception(sErr));

                if (!(oDsArea != null && oDsArea.Tables.Count > 0) || oDsArea.Tables[0].Rows.Count <= 0)
                {
                    return;

                }
                // If ORD_AREA_ID is empty or not numeric, TryParse gives 0, so iDocAreaCodeId
                // becomes 0 rather than staying -1.
                Int32.TryParse(oDsArea.Tables[0].Rows[0]["ORD_AREA_ID"].ToString(), out iOrdAreaId);
                iDocAreaCodeId = iOrdAreaId;
                sAreaCode = oDsArea.Tables[0].Rows[0]["AREA_CODE"].ToString();
                sAreaDescription = oDsArea.Tables[0].Rows[0]["AREA_DESCRIPTION"].ToString();

                // Added on 29-Nov 
                drSelect = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_CODE' ");

                // Only the first AREA_CODE row is filled; its KEY_FIELD holds the same id that
                // iDocAreaCodeId now holds.
                if (drSelect != null && drSelect.Length > 0)
                {
                    drSelect[0]["VALUE"] = sAreaCode;
                    drSelect[0]["KEY_FIELD"] = iOrdAreaId;
                    drSelect[0].AcceptChanges();
                    // Shows the area code in the open editor; with no editor open, the exception
                    // is caught after the code row is set but before the description row is
                    // filled.
                    grdviewDoc.ActiveEditor.Text = drSelect[0]["VALUE"].ToString();
                }


                // The description row gets the same KEY_FIELD id so both area properties point to
                // the same project area.
                drSelectDesc = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION'");

                if (drSelectDesc != null && drSelectDesc.Length > 0)
                {
                    drSelectDesc[0]["VALUE"] = sAreaDescription;
                    drSelectDesc[0]["KEY_FIELD"] = iOrdAreaId;
                    drSelectDesc[0].AcceptChanges();
                }

                // Commits every pending change in oDsProperties, not only the two area rows.
                oDsProperties.AcceptChanges();



            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// To clear the values of area on Clearing of area customfield in dataset.
        /// </summary>
        private void ClearArea()
        {
            // Blanks the two default columns of the first AREA_CODE row and the first
            // AREA_DESCRIPTION row, and only for rows where at least one of those columns holds
            // text. VALUE and KEY_FIELD keep their contents.
            System.Data.DataRow[] Selectrow = null;
            System.Data.DataRow[] SelectDesc = null;
            try
            {
                try
                {
                    // ISNULL in the filter treats DBNull as '', so rows whose defaults are both
                    // null or empty are not selected and stay as they are.
                    Selectrow = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_CODE' AND ( ISNULL(DEFAULT_VALUE,'') <> '' OR ISNULL(DEFAULT_VALUE_INTERNAL,'') <> '' ) ");

                    if (Selectrow != null && Selectrow.Length > 0)
                    {
                        Selectrow[0]["DEFAULT_VALUE"] = string.Empty;
                        Selectrow[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                    }


                    SelectDesc = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION' AND ( ISNULL(DEFAULT_VALUE,'') <> '' OR ISNULL(DEFAULT_VALUE_INTERNAL,'') <> '' ) ");

                    if (SelectDesc != null && SelectDesc.Length > 0)
                    {
                        SelectDesc[0]["DEFAULT_VALUE"] = string.Empty;
                        SelectDesc[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                    }



                    // Commits the blanked defaults so oDsProperties shows no pending edits for
                    // them.
                    oDsProperties.AcceptChanges();


                }
                catch (System.Exception e)
                {
                    // Shows the error, then logs it; a failure inside ErrorLog is caught and
                    // ignored.
                    System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(e.ToString(), e.Message, "ClearOriginName", this.Name, "Document");
                    }
                    catch { }
                }
            }
            finally
            {
                Selectrow = null;
                SelectDesc = null;
            }
        }
        /// <summary>
        /// Runs when focus leaves the Yes/No combo so the chosen value reaches KEY_FIELD before
        /// another row or control takes focus.
        /// </summary>
        private void rpiCmbYesNo_Leave(object sender, System.EventArgs e)
        {
            SaveYesNoValue();

        }
        //To Reflect the value of Lov of Custom Field DropDown to DataSource on Tab Out
        /// <summary>
        /// Saves the Yes/No value as 1/0 in KEY_FIELD of the selected rows.
        /// </summary>
        private void SaveYesNoValue()
        {
            // Copies the focused property row into a one-row table and reads IS_LOV and VALUE from
            // that copy. For IS_LOV 3 it writes 1 for "Yes" or 0 for "No" into KEY_FIELD of every
            // selected row of grdviewDoc. It then commits the data and refreshes the grid.
            System.Data.DataTable dtTable = new System.Data.DataTable();
            try
            {
                // Posting the editor first moves the typed combo value into the data row; without
                // it, VALUE would still hold the previous choice.
                grdDocProperties.MainView.PostEditor();
                oDsProperties.AcceptChanges();

                // ToTable gives a new table with the view's columns. Clearing it and importing
                // only the focused row leaves a single copy, so edits to dtTable itself never
                // reach the grid.
                dtTable = ((System.Data.DataView)grdDocProperties.FocusedView.DataSource).ToTable();
                dtTable.AcceptChanges();
                dtTable.Rows.Clear();
                dtTable.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)grdDocProperties.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)grdDocProperties.FocusedView).FocusedRowHandle));



                if (dtTable == null) return;
                if (dtTable.Rows.Count > 0)
                {
                    // An empty IS_LOV skips the conversion, which would throw on empty text.
                    if (dtTable.Rows[0]["IS_LOV"].ToString() != string.Empty)
                    {
                        // Convert.ToInt32 throws on non-numeric IS_LOV text, which lands in the
                        // catch as a message box. Only IS_LOV 3 is handled as a Yes/No field.
                        if (Convert.ToInt32(dtTable.Rows[0]["IS_LOV"].ToString()) == 3)
                        {
                            if (Convert.ToInt32(dtTable.Rows[0]["IS_LOV"].ToString()) == 3)
                            {
                                if (dtTable.Rows[0]["VALUE"].ToString() != string.Empty)
                                {
                                    // The comparison is exact and case-sensitive; any other text,
                                    // such as "yes", leaves KEY_FIELD unchanged.
                                    if (dtTable.Rows[0]["VALUE"].ToString() == "Yes")
                                    {
                                        // Every selected row gets the same value, not only the
                                        // focused one. Example: three rows selected and "Yes"
                                        // chosen gives KEY_FIELD = 1 on all three.
                                        foreach (int rowId in ((DevExpress.XtraGrid.Views.Base.ColumnView)grdviewDoc).GetSelectedRows())
                                        {
                                            DataRow row = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdviewDoc).GetDataRow(rowId);
                                            row["KEY_FIELD"] = 1;
                                        }
                                    }
                                    else if (dtTable.Rows[0]["VALUE"].ToString() == "No")
                                    {
                                        // Same as the Yes branch, writing 0 into KEY_FIELD of each
                                        // selected row.
                                        foreach (int rowId in ((DevExpress.XtraGrid.Views.Base.ColumnView)grdviewDoc).GetSelectedRows())
                                        {
                                            DataRow row = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdviewDoc).GetDataRow(rowId);
                                            row["KEY_FIELD"] = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Commits the copy and the DataSet, posts any editor still open on grdviewDoc,
                    // then refreshes the grid so the new KEY_FIELD values show.
                    dtTable.AcceptChanges();
                    oDsProperties.AcceptChanges();
                    ((DevExpress.XtraGrid.Views.Base.BaseView)grdviewDoc).PostEditor();
                    grdDocProperties.MainView.RefreshData();


                }
            }

            catch (System.Exception e)
            {
                // Errors are shown with an information icon and logged under a blank method name;
                // a failing log call is ignored.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document Properties");
                }
                catch
                { }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Get Document Security and Cell Level Security for Document Details
        /// </summary>
        /// <returns>Returns security value of Document</returns>
        private int GetSecurityForDocument(ref string sErr)
        {
            // Sets iPermittedDocSecurity to 1 or 0. It starts from the Read check; later steps
            // only ever raise 0 to 1 and never lower it. On completion it sets bCheckedSecurity
            // and returns 1. On an exception it returns iRetVal, puts the message in sErr, and
            // leaves bCheckedSecurity unchanged.
            int iRetVal = 0;
            Workflow.cWorkFlow oWrkFlow = new Workflow.cWorkFlow(ref oTools);
            bool bIfMyTurn = false;
            bool bIfWorkFlow = false;
            int iWorkFlowArchieveStatus = -1;

            try
            {
                //'Exit condition for the method GetSecurityForDocument
                if (oDocDetails == null && oDocDetails.Tables.Count <= 0 && oDocDetails.Tables[0].Rows.Count <= 0)
                    return iRetVal;

                // Created on demand because the finally block below sets oCsecurity to null after
                // each call.
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);

                bool bYesChk = false;
                // Read access on this document for the logged-in user gives the starting value: 1
                // if granted, 0 if not.
                bYesChk = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Read, ref sErr);
                if (!bYesChk)
                    iPermittedDocSecurity = 0;
                else
                    iPermittedDocSecurity = 1;

                //CellLevel security check
                if (iPermittedDocSecurity == 0)
                {
                    // A task id above 0 takes the task route; otherwise a document id above 0
                    // takes the document route. With neither, only the linked-document and
                    // transmittal checks further down can grant access.
                    if (iTaskID > 0)
                    {
                        // HasWorkFlow must return 1; bIfWorkFlow then says whether the task runs
                        // under a workflow and decides which branch follows.
                        if (oWrkFlow.HasWorkFlow(iTaskID, "TSK", ref bIfWorkFlow, ref iWorkFlowArchieveStatus, ref sErr) == 1)
                        {
                            if (bIfWorkFlow)
                            {
                                // For a task under workflow, access is granted only when it is the
                                // user's turn and the task is in a receipt stage.
                                if (oWrkFlow.CurrUsrInActStage(iTaskID, "TSK", ref bIfMyTurn, ref sErr) == 1)
                                {
                                    bool IsInRecptStage = false;
                                    if (bIfMyTurn)
                                    {

                                        //Check for Security and If able to Send then Open the File in Edit Mode
                                        if (iPermittedDocSecurity == 0)
                                        {
                                            try
                                            {
                                                // An exception here is swallowed, so IsInRecptStage
                                                // stays false and no access is granted.
                                                oWrkFlow.IsInReceiptStage(iTaskID, "TSK", ref IsInRecptStage, ref sErr);
                                            }
                                            catch { }
                                            if (IsInRecptStage)
                                            {
                                                iPermittedDocSecurity = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //Add security at document
                                if (oWrkFlow.CurrUsrInActStage(iDocID, "DOC", ref bIfMyTurn, ref sErr) == 1)
                                {
                                    // For a task without workflow, the document's own workflow
                                    // decides: on the user's turn, a release stage (IsReleaseStage
                                    // finds stage type 3) or a receipt stage grants access.
                                    bool bReleaseStage = false;
                                    bool IsInRecptStage = false;
                                    if (bIfMyTurn)
                                    {

                                        //Check for Security and If able to Send then Open the File in Edit Mode
                                        if (iPermittedDocSecurity == 0)
                                        {
                                            try
                                            {
                                                oWrkFlow.IsInReceiptStage(iDocID, "DOC", ref IsInRecptStage, ref sErr);
                                                // Runs after IsInReceiptStage in the same try; if
                                                // that call throws, IsReleaseStage never runs and
                                                // both flags stay false.
                                                IsReleaseStage(iDocID, "DOC", ref bReleaseStage, ref sErr);
                                            }
                                            catch { }
                                            if (bReleaseStage)
                                            {
                                                iPermittedDocSecurity = 1;
                                            }
                                            else
                                            {
                                                if (IsInRecptStage)
                                                {
                                                    iPermittedDocSecurity = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (iDocID > 0)
                    {
                        // bInSndStage is filled by IsReleaseStage, so here it means the document's
                        // current stage has stage type 3.
                        bool bInSndStage = false;
                        bool IsInRecptStage = false;
                        // Document-only route: the same turn, release-stage and receipt-stage
                        // rules apply to the document's own workflow.
                        if (oWrkFlow.HasWorkFlow(iDocID, "DOC", ref bIfWorkFlow, ref iWorkFlowArchieveStatus, ref sErr) == 1)
                        {
                            if (bIfWorkFlow)
                            {
                                if (oWrkFlow.CurrUsrInActStage(iDocID, "DOC", ref bIfMyTurn, ref sErr) == 1)
                                {
                                    if (bIfMyTurn)
                                    {
                                        //Check for Security and If able to Send then Open the File in Edit Mode
                                        if (iPermittedDocSecurity == 0)
                                        {
                                            try
                                            {
                                                oWrkFlow.IsInReceiptStage(iDocID, "DOC", ref IsInRecptStage, ref sErr);
                                                IsReleaseStage(iDocID, "DOC", ref bInSndStage, ref sErr);
                                            }
                                            catch { }
                                            if (bInSndStage)
                                            {
                                                iPermittedDocSecurity = 1;
                                            }
                                            else
                                            {
                                                if (IsInRecptStage)
                                                {
                                                    iPermittedDocSecurity = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Looks for a document this one is associated with at the current revision
                // (DOC_ID_ASSO = iDocID and LINK_OBJECT_INT_REV_NO = iDocRevNo). iRetVal is
                // overwritten here, so a later exception returns this GetData result.
                DataSet dschk = new DataSet();
                sErr = "";
                string[] sql = new string[1];
                sql[0] = "*,select LINK_OBJECT_ID from DOC_INFO_ASSO where DOC_ID_ASSO=" + iDocID.ToString() + " AND LINK_OBJECT_INT_REV_NO=" + iDocRevNo.ToString();
                iRetVal = oTools.GetData(oTools.Native, sql, ref dschk, ref sErr);
                if (iRetVal == 1)
                {
                    // Requires a non-null, non-empty, positive LINK_OBJECT_ID in the first row;
                    // only that row is considered. Non-numeric text would throw inside
                    // Convert.ToInt32 and go to the catch.
                    if (dschk != null && dschk.Tables.Count > 0 && dschk.Tables[0].Rows.Count > 0 && dschk.Tables[0].Rows[0]["LINK_OBJECT_ID"] != DBNull.Value &&
                        dschk.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString() != "" && Convert.ToInt32(dschk.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString()) > 0)
                    {
                        //Checking if the linked Document is under work flow and its instance is active
                        if (oWrkFlow.HasWorkFlow(Convert.ToInt32(dschk.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString()), "DOC", ref bIfWorkFlow, ref iWorkFlowArchieveStatus, ref sErr) == 1)
                        {
                            // Only an active instance (archive status 0) of the linked document's
                            // workflow counts.
                            if (bIfWorkFlow && iWorkFlowArchieveStatus == 0)
                            {
                                if (oWrkFlow.CurrUsrInActStage(Convert.ToInt32(dschk.Tables[0].Rows[0]["LINK_OBJECT_ID"].ToString()), "DOC", ref bIfMyTurn, ref sErr) == 1)
                                {
                                    // Access is granted only when it is the user's turn on the
                                    // linked document and the form was opened with iCalledFromWS =
                                    // 1.
                                    if (bIfMyTurn && iCalledFromWS == 1)
                                    {
                                        //Check for Security and If able to Send then Open the File in Edit Mode
                                        if (iPermittedDocSecurity == 0)
                                            iPermittedDocSecurity = 1;
                                    }
                                }
                            }
                        }

                    }
                }

                //For Incoming Transmittal grid ShowDocContents setting
                if (iCalledFromTransmittal == 1)
                {
                    // When opened from a transmittal, a DOC_STATUS of 0 on the first document row
                    // grants access; an empty status skips the check. If oDocDetails has no rows,
                    // the row access throws and the catch returns.
                    if (oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString() != string.Empty)
                    {
                        if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 0)
                        {
                            if (iPermittedDocSecurity == 0)
                                iPermittedDocSecurity = 1;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                //For future displaying in Catch block
                sErr = ex.Message;
                // Returns 0 if the failure came before the link query, otherwise that query's
                // GetData result. Any access granted so far stays in iPermittedDocSecurity.
                return iRetVal;
            }
            finally
            {
                //Disposing the Variable
                oCsecurity = null;
            }
            //'Mark the CLevel security has been read.If there is any requirement to refresh 
            //'class level security then set the flag to false.
            bCheckedSecurity = true;
            // Assigns and returns 1; this is the only success value.
            return iRetVal = 1;

        }

        /// <summary>
        ///  Check for the Approval Status Code updatable.
        /// </summary>
        /// <returns>Returns 1 if Success and negative int if failure</returns>
        private int CanUpdateApprovalStatusCode(bool bHasWf, ref string sErr)
        {
            // Sets iUpdateApprovalStatusCode to 1 only when the user holds the UpdateApprovalCode
            // permission and the document's transmittal and workflow state allow it. The return
            // value mixes 1, 0, -1 and GetData results, so callers should read the flag rather
            // than the return value.
            string[] sSql = new string[1];
            string[] sqlTrans = new string[2];
            System.Text.StringBuilder strbSql;
            System.Data.DataSet dsTrans = new System.Data.DataSet();
            System.Data.DataSet dsReleaseStage = new System.Data.DataSet();
            System.Data.DataSet dsInitiateWF;

            int iRetVal = 0;
            WSecurity.Tools oWsecTools = new WSecurity.Tools(ref oTools);
            Utilities.WBSPublicTools oWBSPubTools = new Utilities.WBSPublicTools(ref oTools);
            // This local hides any form-level iTaskID, so the task lookup below does not change
            // the form's value.
            int iTaskID = 0;
            bool bTransBuild = false;
            //iIsAnyTransMitalPending == Is any Transmittal pending for approval , if yes then update transmital status
            //along with the Approval status to transmittal sent.
            int iIsAnyTransMitalPending = 0;
            int iRunId = 0;
            try
            {
                // if called for documetn old  revision then read only will be allowed .
                //so dont allow to update state code 
                if (iCalledForOldRev)
                {
                    // An old revision is read-only: only admin-group users get 1. The method
                    // returns 1 at once without any queries.
                    if (oTools.bAdminGroupUser)
                    {
                        iUpdateApprovalStatusCode = 1;
                    }
                    else
                    {
                        iUpdateApprovalStatusCode = 0;
                    }
                    return 1;
                }
                Workflow.cWorkFlow oWrkFlow = new Workflow.cWorkFlow(ref oTools);
                //Fetching run id for document id to make operaation on that particular run .
                oWrkFlow.GetRunId(iDocID, "DOC", ref iRunId, ref sErr);
                // Table 0 counts incoming transmittals (category 2) with status 1 or 2 that
                // contain this document. Table 1 counts queue entries for this document and run
                // with STATUS=2.
                sqlTrans[0] = "*,SELECT COUNT(*) AS CNT FROM TRANS_DOC_DET TDE INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TDE.TRANS_ID " +
                 " WHERE IDOC_ID=" + iDocID.ToString() + " AND TM.TRANS_CATEGORY = 2 and ( TM.TRANS_STATUS=1 or TM.TRANS_STATUS=2)";
                sqlTrans[1] = "*,SELECT count(*) as CNT FROM TRANS_QUEUE WHERE OBJECT_ID= " + iDocID + " AND STATUS=2 and RUN_ID=" + iRunId.ToString() + "";
                iRetVal = oTools.GetData(oTools.Native, sqlTrans, ref dsTrans, ref sErr);
                if (iRetVal != 1)
                    return iRetVal;
                // No transmittal result sets the flag to 0 and returns GetData's value, which is 1
                // at this point.
                if (!(dsTrans != null && dsTrans.Tables.Count > 0) || dsTrans.Tables[0].Rows.Count <= 0)
                {
                    iUpdateApprovalStatusCode = 0;
                    return iRetVal;
                }
                // A queue count above 0 sets bTransBuild, which allows a final permission check at
                // the end that can turn a 0 into 1.
                if (dsTrans.Tables.Count > 1 && dsTrans.Tables[1].Rows.Count > 0)
                {
                    Int32.TryParse(dsTrans.Tables[1].Rows[0]["CNT"].ToString(), out iIsAnyTransMitalPending);
                    if (iIsAnyTransMitalPending > 0)
                    {

                        bTransBuild = true;
                    }

                }

                if (dsTrans.Tables.Count > 0 && dsTrans.Tables[0].Rows.Count > 0)
                {

                    int iTotalRecords = 0;
                    Int32.TryParse(dsTrans.Tables[0].Rows[0]["CNT"].ToString(), out iTotalRecords);
                    // Zero matching transmittals goes to the else branch and sets 0. The workflow
                    // checks only run when the document sits in at least one.
                    if (iTotalRecords > 0)
                    {
                        // Without workflow, only a document opened other than from a task and not
                        // linked to a task gets a permission check. In every other case the flag
                        // is 0 and the method returns 0. Both of these returns skip the
                        // bTransBuild check at the end.
                        if (!bHasWf)
                        {
                            //Condition to restrict workspace item when, Document is generated from either
                            //transmittal (Context Menu item -View in Transmittal) or
                            //By double clicking the Document in the grid showing list of Workspace Items.					
                            //Added to set permission for generated Documents.
                            if (!(iCalledForTask == 1))
                            {
                                //check whether it is for approval

                                iRetVal = oWBSPubTools.Get_Task_ID_LinkItem(iDocID, ref iTaskID, "DOC", ref sErr);
                                // Example: Get_Task_ID_LinkItem returns 1 and iTaskID stays 0, so
                                // the UpdateApprovalCode permission decides between 1 and 0, and
                                // the method returns 1.
                                if (iRetVal == 1 && iTaskID == 0)
                                {
                                    if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                                    bool hasPerm = false;
                                    hasPerm = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UpdateApprovalCode, ref sErr);
                                    if (!hasPerm)
                                        iUpdateApprovalStatusCode = 0;
                                    else
                                        iUpdateApprovalStatusCode = 1;
                                    return iRetVal = 1;
                                }

                            }
                            iUpdateApprovalStatusCode = 0;
                            return iRetVal = 0;
                        }

                        //this query for WF .					
                        sSql = new string[2];
                        strbSql = new System.Text.StringBuilder();

                        // Reads the stage type, external flag and guided flag of the current
                        // routing of the document's workflow run (routing history STATUS=0).
                        strbSql.Append(@"*,SELECT WTSD.STAGE_TYPE,(SELECT IS_EXTERNAL FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=RH.ROUTING_ID) IS_EXTERNAL,WR.GUIDED_UNGUIDED FROM WF_RUN WR ");
                        strbSql.Append(" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 ");
                        strbSql.Append(" INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID ");
                        strbSql.Append(" AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID ");
                        strbSql.Append(" WHERE WR.OBJECT_TYPE='DOC' AND WR.OBJECT_ID=" + iDocID);

                        sSql[0] = strbSql.ToString();
                        strbSql = new System.Text.StringBuilder();

                        dsInitiateWF = new System.Data.DataSet();

                        //20064		stage descriptin before data was fetched using language id as we do not support mutiple langauges at data change
                        if (!(oTools.GetData(oTools.Native, sSql, ref dsInitiateWF, ref sErr) == 1))
                        {
                            iUpdateApprovalStatusCode = 0;

                            return iRetVal = -1;
                        }
                        sSql = new string[1];


                        // No active routing: the flag is 0 and iEditClientRefNo takes the
                        // UpdateApprovalCode permission result instead. The method returns -1 and
                        // skips the bTransBuild check.
                        if (!(dsInitiateWF != null && dsInitiateWF.Tables.Count > 0) || dsInitiateWF.Tables[0].Rows.Count <= 0)
                        {
                            iUpdateApprovalStatusCode = 0;

                            if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                            bool bYesChk = false;
                            //For Checking if The User has Access rights of that Object 
                            bYesChk = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UpdateApprovalCode, ref sErr);
                            if (!bYesChk)
                                iEditClientRefNo = 0;
                            else
                                iEditClientRefNo = 1;

                            return iRetVal = -1;

                        }

                        if (dsInitiateWF.Tables.Count > 0 && dsInitiateWF.Tables[0].Rows.Count > 0)
                        {
                            int iStageType = 0;
                            Int32.TryParse(dsInitiateWF.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iStageType);
                            // Stage type 2 blocks the update outright; any other type goes on to
                            // the guided and external checks.
                            if (iStageType == 2)
                                iUpdateApprovalStatusCode = 0;
                            else
                            {
                                int iIsGuided = 0;
                                Int32.TryParse(dsInitiateWF.Tables[0].Rows[0]["GUIDED_UNGUIDED"].ToString(), out iIsGuided);
                                bool hasPerm;
                                // Guided runs (non-zero) and external stages skip the extra query
                                // below and go straight to the permission check.
                                if (iIsGuided == 0)
                                {
                                    int iIsExternal = 0;
                                    Int32.TryParse(dsInitiateWF.Tables[0].Rows[0]["IS_EXTERNAL"].ToString(), out iIsExternal);
                                    if (iIsExternal != 1)
                                    {
                                        //query added in if condition to fetch the stage type in case if the document is in external stage
                                        sqlTrans[0] = "*,SELECT WRSS.STAGE_TYPE  FROM WF_RUN WR  INNER JOIN WF_RUN_ROUTING_HISTORY RH  ON RH.RUN_ID=WR.RUN_ID  AND RH.STATUS=0   INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID  INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.ROUTING_ID= RH.ROUTING_ID  AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID  WHERE WR.OBJECT_TYPE='DOC'  AND WR.OBJECT_ID= " + iDocID + "   ORDER BY WRSS.ROUTING_ID DESC ";
                                        sqlTrans[1] = "*,SELECT APP_STAT_CODE FROM DOC_INFO WHERE IDOC_ID=" + iDocID;

                                        // If this query fails, nothing here returns; control falls
                                        // through to the permission check and the method later
                                        // returns 1.
                                        iRetVal = oTools.GetData(oTools.Native, sqlTrans, ref dsReleaseStage, ref sErr);
                                        if (iRetVal == 1)
                                        {
                                            if (dsReleaseStage != null && dsReleaseStage.Tables.Count > 0 && dsReleaseStage.Tables[0].Rows.Count > 0)
                                            {
                                                int iCurrStgType = 0;
                                                Int32.TryParse(dsReleaseStage.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iCurrStgType);
                                                // The newest routing's stage type 2 sets 0 and
                                                // returns 0 before any permission check.
                                                if (iCurrStgType == 2)
                                                {
                                                    iUpdateApprovalStatusCode = 0;
                                                    return iRetVal = 0;
                                                }
                                            }
                                            if (dsReleaseStage != null && dsReleaseStage.Tables.Count > 1 && dsReleaseStage.Tables[1].Rows.Count > 0)
                                            {
                                                // An empty approval status code also sets 0 and
                                                // returns 0, so there has to be a code before it can
                                                // be updated.
                                                if (dsReleaseStage.Tables[1].Rows[0]["APP_STAT_CODE"].ToString() == string.Empty)
                                                {
                                                    iUpdateApprovalStatusCode = 0;
                                                    return iRetVal = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Reached for stage types other than 2 that pass the checks above;
                                // the UpdateApprovalCode permission gives the final 1 or 0.
                                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                                hasPerm = false;
                                hasPerm = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UpdateApprovalCode, ref sErr);
                                if (!hasPerm)
                                    iUpdateApprovalStatusCode = 0;
                                else
                                    iUpdateApprovalStatusCode = 1;
                            }
                        }
                    }
                    else
                        iUpdateApprovalStatusCode = 0;


                }
                // A pending queue entry can lift a 0 to 1. Example: stage type 2 set 0, but the
                // queue count is 1 and the user has the permission, so the result is 1.
                if (bTransBuild && iUpdateApprovalStatusCode == 0)
                {
                    if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bool bYesChk = false;
                    //For Checking if The User has Access rights of that Object 
                    bYesChk = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.UpdateApprovalCode, ref sErr);
                    if (!bYesChk)
                        iUpdateApprovalStatusCode = 0;
                    else
                        iUpdateApprovalStatusCode = 1;
                }

                return 1;
            }
            catch (System.Exception ex)
            {
                //For future displaying in Catch block
                sErr = ex.Message;
                // Any exception returns -1 with its message in sErr; the flag keeps whatever value
                // was set before the failure.
                return iRetVal = -1;
            }
            finally
            {
                // oCsecurity is set to null so the next security method creates a new instance.
                sqlTrans = null;
                dsReleaseStage = null;
                oCsecurity = null;

            }

        }

        /// <summary>
        /// To check if task or document is in the Release stage.
        /// Document will be editable in the release stage only.
        /// </summary>
        /// <param name="iObjectID"></param>
        /// <param name="sObject"></param>
        /// <param name="bReleaseStage"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int IsReleaseStage(int iObjectID, string sObject, ref bool bReleaseStage, ref string sErr)
        {
            // Sets bReleaseStage to true when the first row of the object's current routing
            // (routing history STATUS=0) has stage type 3. If the query fails or returns no rows,
            // the flag is set to false. If rows exist but the type is not 3, the flag keeps the
            // value the caller passed in.
            string[] sSql = new string[1];
            string[] sqlTrans = new string[1];
            System.Text.StringBuilder strbSql;
            System.Data.DataSet dsTrans = new System.Data.DataSet();
            System.Data.DataSet dsReleaseStage = new System.Data.DataSet();
            WSecurity.Tools oWsecTools = new WSecurity.Tools(ref oTools);
            Utilities.WBSPublicTools oWBSPubTools = new Utilities.WBSPublicTools(ref oTools);

            try
            {
                strbSql = new System.Text.StringBuilder();


                // Only "DOC" and "TSK" build a query; both are the same apart from OBJECT_TYPE.
                // For any other sObject, an empty statement string is passed to GetData.
                if (sObject == "DOC")
                {
                    strbSql.Append("*,SELECT WTSD.STAGE_TYPE FROM WF_RUN WR ");
                    strbSql.Append(" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 ");
                    strbSql.Append(" INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID ");
                    strbSql.Append(" AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID ");
                    strbSql.Append(" WHERE WR.OBJECT_TYPE='DOC' AND WR.OBJECT_ID=" + iObjectID);
                }

                if (sObject == "TSK")
                {
                    strbSql.Append("*,SELECT WTSD.STAGE_TYPE FROM WF_RUN WR ");
                    strbSql.Append(" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 ");
                    strbSql.Append(" INNER JOIN WF_TEAM_STAGE_DET WTSD ON WTSD.WF_TEAM_ID=WR.WF_TEAM_ID ");
                    strbSql.Append(" AND WTSD.STAGE_ID=RH.SENT_TO_STAGE_ID ");
                    strbSql.Append(" WHERE WR.OBJECT_TYPE='TSK' AND WR.OBJECT_ID=" + iObjectID);
                }

                sSql[0] = strbSql.ToString();

                DataSet dsReceivedUser;

                dsReceivedUser = new DataSet();

                //20064		stage descriptin before data was fetched using language id as we do not support mutiple langauges at data change
                if (!(oTools.GetData(oTools.Native, sSql, ref dsReceivedUser, ref sErr) == 1))
                {
                    // A failed query only clears the flag; control continues to the row checks
                    // below rather than returning.
                    bReleaseStage = false;
                }
                if (!(dsReceivedUser != null && dsReceivedUser.Tables.Count > 0) || dsReceivedUser.Tables[0].Rows.Count <= 0)
                {
                    bReleaseStage = false;
                }

                // Only the first row is read, so if several routings are active, the first one
                // returned decides.
                if (dsReceivedUser.Tables.Count > 0 && dsReceivedUser.Tables[0].Rows.Count > 0)
                {

                    int iStageType = 0;
                    // A non-numeric STAGE_TYPE parses as 0 and does not count as a release stage.
                    Int32.TryParse(dsReceivedUser.Tables[0].Rows[0]["STAGE_TYPE"].ToString(), out iStageType);
                    if (iStageType == 3)
                        bReleaseStage = true;



                }

                // Returns 1 even when the query failed or found no rows. Only an exception returns
                // -1, with its message in sErr.
                return 1;
            }
            catch (System.Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {

            }


        }
    }
}
