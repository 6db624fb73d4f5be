/*
 * Handles the pick and clear buttons of the document property grid. Each row of oDsProperties
 * pairs a FIELD_NAME with a shown VALUE and a stored KEY_FIELD, and the focused field name in
 * sPropertyFieldName decides which lookup runs. A pick fills the focused row and its companion
 * rows: descriptions, area and system, status, and revision numbers. A clear blanks them, and a
 * cleared project is marked with the key -2. Apply is raised only for users with edit rights,
 * through EnableApplyButton. Every path that does not return early ends by accepting the rows,
 * posting the editor and refreshing the grid, and a changed project then remaps the list-of-values
 * custom fields. The helpers at the end pick or clear the origin, keep the loaded genealogy origin
 * type, and write a generated document number.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WSecurity;
using Shared;
using Nucleus_GateWay;
using CustomProperties;
using WorkspaceCustomer;
using Search;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraEditors.Controls;
using AutoVue;
using Utilities;
using FileManager;
using System.Net.Mail;
using WMsg;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        /// <summary>
        /// Handles the pick and clear buttons of the property grid editor. The branch is chosen by
        /// the field name of the focused row (sPropertyFieldName). oSelectedDataRows[0] is assumed
        /// to be that row.
        /// </summary>
        private void rpiButton_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // iOrderId has two uses. The project branch passes it to ValidatingAreaCode and
            // matches the result against ORD_AREA_ID. The status branch reuses it as the project
            // id sent to the status lookup. Starting at -1 means an untouched value never passes
            // the positive tests.
            int iOrderId = -1;
            // Receives the system id from ValidatingSystemCode, and the query matches it against
            // ORD_SYS_ID. It stays -1 unless that call sets it, and any value of 0 or less skips
            // the system check.
            int iSystemId = -1;
            DataSet dsProFromOrderID;
            int iRetValue;

            // Shared message buffer for this handler: every lookup and query writes its error text
            // into it by reference. The branches show or throw whatever it holds when a call
            // fails. Several branches empty it before their own call so an older message cannot
            // pass for a new failure.
            string sAddDocAccess = string.Empty;
            // Genealogy key passed into and back out of the genealogy picker. It starts at 0,
            // which the picker receives when neither a session pick nor a stored genealogy exists,
            // and 0 or less later skips the series comparison.
            int iGenoKey = 0;
            string sGenoDesc = string.Empty;
            // Every query in this handler goes to GetData as a one-element string array, and the
            // same array is reused for several queries in the genealogy and template branches.
            string[] sSQL = new string[1];
            // Holds the genealogy key saved in oDocDetails. The change path runs only when it
            // differs from the picked key, and it is the value restored when read access to the
            // new genealogy is refused.
            int iOldGenoKey = 0;
            // Holds the current internal revision number, taken from KEY_FIELD of the REV_NO_VALUE
            // row. It is then looked up as INTERNAL_REV_NO in a candidate series. An empty key
            // parses to 0.
            int iTempRevID = 0;
            DataSet dsDocGeno = new DataSet();
            // Previous KEY_FIELD of the selected row, read before the pick overwrites it. The
            // project branch compares it with the new project id, and the template branch reuses
            // it for the old template id.
            int iOldOrderId = 0;
            // The newly stored id, compared with iOldOrderId. The project-clear path reads the
            // current project key into it to detect the -2 marker, and the template branch puts
            // the picked template id in it.
            int iStoredOrederId = -1;
            // sOldValue and sNewValue hold a row's key before and after a pick. The status,
            // approval and user-list branches enable Apply only when the two strings differ.
            string sOldValue = string.Empty;
            string sNewValue = string.Empty;
            // Passed to every ShowRememberMessage call and never set to anything but false in this
            // handler.
            bool bRemMsg = false;
            // Receives the user's answer from ShowRememberMessage. True means the revision values
            // move to the candidate series, and false keeps the stored series.
            bool bMsgFlag = false;
            // Raised only by the genealogy change path when the SQL comparison returns 1. When
            // false, the revision series rework for the new genealogy is skipped.
            bool bExternalRevisionExists = false;
            // Set by the project branch when a different project id was picked. It is read after
            // all branches to decide whether the custom list values are remapped.
            bool bClientUpdated = false;


            try
            {
                // oDocTool and oDT are two DocumentTools instances over the same oTools. The
                // handler uses oDocTool for the remember-answer dialog and oDT for revision series
                // lookups.
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                // oCSearch opens the pick dialogs: project, status, genealogy, internal status,
                // templates and approval request. Each returns its result through ref parameters
                // and returns 1 on success.
                CommomSearch oCSearch = new CommomSearch(ref oTools);
                // oFrmCustom is a form field and gets a new frmCUstomCharValues on every button
                // click, before the branch is chosen.
                oFrmCustom = new frmCUstomCharValues(ref oTools);
                DocumentTools oDT = new DocumentTools(ref oTools);
                // Button tag 0 is the pick/select button and tag 1 is the clear button of the
                // row's editor. A tag that is null or not numeric throws here, and the catch
                // reports it.
                if (Convert.ToInt32(e.Button.Tag) == 0)
                {
                    // AddDoc option for Add new button at Document Details Form
                    if (!bCheckedSecurity)
                        GetSecurityForDocument(ref sAddDocAccess);

                    // Project pick: the new project replaces the row, area and system are
                    // revalidated against it, the name and number rows are filled, Apply may be
                    // raised, and the property views are reloaded for the project.
                    if (sPropertyFieldName == "ORDER_ID")
                    {
                        // Emptied so that any text after Get_Order comes from the picker alone.
                        sAddDocAccess = string.Empty;
                        // Fresh dataset for the picker result. Only its first row is used below.
                        dsProFromOrderID = new DataSet();
                        // Both release-transmittal values are set on oCSearch before Get_Order, so
                        // they must be assigned before the call to take effect in it.
                        oCSearch.bFromRelTransDocAdd = bDocForReleaseTransmittal;
                        oCSearch.iRelTransOrderId = iOrderIdFromTransmittal;
                        // The project picker returns 1 on success. Any other result is a cancel or
                        // an error, and the returned text is shown.
                        iRetValue = oCSearch.Get_Order(ref dsProFromOrderID, false, ref sAddDocAccess);
                        if (iRetValue != 1)
                        {
                            // Returning here skips the common tail, so AcceptChanges, PostEditor
                            // and RefreshData do not run after a cancelled or failed pick.
                            MessageBox.Show(sAddDocAccess, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }

                        // A successful pick that returns no rows changes nothing in this branch
                        // and falls through to the common tail.
                        if(dsProFromOrderID!=null && dsProFromOrderID.Tables.Count>0 && dsProFromOrderID.Tables[0].Rows.Count>0)
                        {
                            // iProject_id is set before the area and system checks so that those
                            // checks validate against the newly picked project.
                            iProject_id = Convert.ToInt32(dsProFromOrderID.Tables[0].Rows[0]["ORDER_ID"].ToString());
                            // ValidatingAreaCode fills iOrderId by reference, and the value is
                            // used as the area id in the query below. A value of 0 or less means
                            // there is nothing to check.
                            ValidatingAreaCode(ref iOrderId);

                            // An area that does not exist under the new project is cleared,
                            // together with its description. Only an empty query result clears it.
                            // A failed query leaves the area as it is.
                            if (iOrderId > 0)
                            {
                                string[] sSQLArea = new string[1];
                                DataSet dsArea = new DataSet();
                                // The project id is parsed to int and back to text. A non-numeric
                                // ORDER_ID therefore throws here and ends in the catch, before any
                                // row is changed.
                                sSQLArea[0] = "*,SELECT* FROM ORDER_AREA WHERE ORDER_ID = " + Convert.ToInt32(dsProFromOrderID.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString() + " AND ORD_AREA_ID = " +
                                    iOrderId.ToString();
                                // Only a result of 1 counts as success in the test that follows.
                                // The message, if any, goes into the shared buffer.
                                iRetValue = oTools.GetData(oTools.Native, sSQLArea, ref dsArea, ref sAddDocAccess);

                                if (iRetValue == 1 && dsArea != null && dsArea.Tables.Count > 0 && dsArea.Tables[0].Rows.Count == 0)
                                {
                                    DataRow[] dr = null;
                                    // Rows are found by FIELD_NAME. Select returns an empty array
                                    // when the form has no such field, and the length check then
                                    // skips the write.
                                    dr = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_CODE'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        // VALUE and KEY_FIELD are cleared together, so the row
                                        // neither shows nor holds an area that the new project
                                        // does not have.
                                        dr[0]["VALUE"] = string.Empty;
                                        dr[0]["KEY_FIELD"] = null;
                                        ((TextEdit)grdviewDoc.ActiveEditor).Text = dr[0]["VALUE"].ToString();
                                    }

                                    DataRow[] drDesc = null;
                                    drDesc = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION'");
                                    if (drDesc != null && drDesc.Length != 0)
                                    {
                                        drDesc[0]["VALUE"] = string.Empty;
                                        drDesc[0]["KEY_FIELD"] = null;
                                        ((TextEdit)grdviewDoc.ActiveEditor).Text = drDesc[0]["VALUE"].ToString();
                                    }
                                }
                            }

                            // The same rule applies to the system: a system not defined for the
                            // new project is cleared.
                            ValidatingSystemCode(ref iSystemId);
                            if (iSystemId > 0)
                            {
                                string[] sSQLSch = new string[1];
                                DataSet dsSystem = new DataSet();
                                sSQLSch[0] = "*,SELECT* FROM ORDER_SYSTEM WHERE ORDER_ID = " + Convert.ToInt32(dsProFromOrderID.Tables[0].Rows[0]["ORDER_ID"].ToString()).ToString() + " AND ORD_SYS_ID = " +
                                    iSystemId.ToString();
                                iRetValue = oTools.GetData(oTools.Native, sSQLSch, ref dsSystem, ref sAddDocAccess);

                                if (iRetValue == 1 && dsSystem != null && dsSystem.Tables.Count > 0 && dsSystem.Tables[0].Rows.Count == 0)
                                {
                                    DataRow[] dr = null;
                                    dr = oDsProperties.Tables[0].Select("FIELD_NAME='SYSTEM_CODE'");
                                    if (dr != null && dr.Length != 0)
                                    {
                                        dr[0]["VALUE"] = string.Empty;
                                        dr[0]["KEY_FIELD"] = null;
                                        ((TextEdit)grdviewDoc.ActiveEditor).Text = dr[0]["VALUE"].ToString();
                                    }
                                    DataRow[] drDesc = null;
                                    drDesc = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION'");
                                    if (drDesc != null && drDesc.Length != 0)
                                    {
                                        drDesc[0]["VALUE"] = string.Empty;
                                        drDesc[0]["KEY_FIELD"] = null;
                                        ((TextEdit)grdviewDoc.ActiveEditor).Text = drDesc[0]["VALUE"].ToString();
                                    }
                                }

                            }

                            // Compare the project id stored before the pick with the new one. A
                            // difference later triggers the custom list remap.
                            int.TryParse(oSelectedDataRows[0]["KEY_FIELD"].ToString(), out iOldOrderId);
                            if (iOldOrderId != iProject_id)
                            {
                                // flag to identify the program enters here from client selection
                                bClientUpdated = true;
                            }
                            // Here oSelectedDataRows[0] is the ORDER_ID row. It receives the
                            // project number as its shown text and the project id as its key, both
                            // trimmed.
                            oSelectedDataRows[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                            oSelectedDataRows[0]["KEY_FIELD"] = dsProFromOrderID.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim();
                            // ORDER_NAME takes the project description when the form has that row.
                            // A form without it skips both the row write and the editor update.
                            DataRow[] drOrderName = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_NAME'");
                            if (drOrderName.Length != 0)
                            {
                                drOrderName[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString().Trim();
                                // The active editor's text is set as well, because PostEditor in
                                // the common tail writes the editor's text back into the focused
                                // cell. The cast assumes the editor is a TextEdit.
                                GridView viewLay1 = (GridView)grdDocProperties.FocusedView;
                                if (viewLay1 != null)
                                    ((TextEdit)viewLay1.ActiveEditor).Text = drOrderName[0]["VALUE"].ToString();
                            }


                            // This Select finds the same ORDER_ID row that is already selected.
                            // Its editor write comes after the ORDER_NAME one, so the editor ends
                            // up showing the project number, which is the focused cell's value.
                            DataRow[] drOrderNo = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                            if (drOrderNo.Length != 0)
                            {
                                drOrderNo[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                                GridView viewLay1 = (GridView)grdDocProperties.FocusedView;
                                if (viewLay1 != null)
                                    ((TextEdit)viewLay1.ActiveEditor).Text = drOrderNo[0]["VALUE"].ToString();
                            }

                            // The picked id is parsed again for the Apply test below. For example,
                            // an old key of 12 and a picked id of 15 raise Apply for a user with
                            // edit rights.
                            int.TryParse(dsProFromOrderID.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iStoredOrederId);
                            // Apply is enabled only if the project id really changed, and only for
                            // users with edit rights.
                            if (iOldOrderId != iStoredOrederId)
                            {
                                if (iPermittedDocSecurity == 1)
                                {
                                    iEnableApply = 1;
                                }
                                // EnableApplyButton runs with whatever iEnableApply already holds,
                                // so for a user without edit rights the earlier Apply state is
                                // kept.
                                EnableApplyButton(iEnableApply);
                            }

                            // Commit the row edits before reading KEY_FIELD back, so that the view
                            // reload sees the new project.
                            oDsProperties.AcceptChanges();

                            // The project id is read back from the ORDER_ID row after
                            // AcceptChanges. If several rows carried that field name, the last one
                            // read would win.
                            int iSelectedOrderId = -1;
                            if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow drProperty in oDsProperties.Tables[0].Rows)
                                {
                                    if (drProperty["FIELD_NAME"].ToString().Equals("ORDER_ID"))
                                    {
                                        // Convert.ToInt32 throws if the key is not a number, and
                                        // the catch then reports the error after the rows are
                                        // already committed.
                                        iSelectedOrderId = Convert.ToInt32(drProperty["KEY_FIELD"]);
                                    }
                                }
                            }
                            // bLoadViews is raised only while the properties are reloaded for the
                            // new project, so handlers fired by the reload can tell they were not
                            // caused by the user.
                            bLoadViews = true;
                            // The reload runs only for a positive id. The flag is lowered straight
                            // after it, whether or not the reload ran.
                            if (iSelectedOrderId > 0)
                                ShowDocumentProperties(iSelectedOrderId);
                            bLoadViews = false;


                        }

                    }
                    else if (sPropertyFieldName.Equals("AREA_CODE"))
                    {
                        // An area pick needs the project id from the ORDER_ID row, which may be an
                        // unsaved value from this session. The area row's clear button is handled
                        // in the tag 1 section further down.
                        if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                        {
                            int iOrderID = -1;
                            DataRow[] dr = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                            if (dr != null && dr.Length != 0)
                            {
                                // TryParse leaves 0 for an empty or non-numeric key, and the clear
                                // marker parses as -2. Neither passes the positive test, so both
                                // show the project message.
                                int.TryParse(dr[0]["KEY_FIELD"].ToString(), out iOrderID);
                            }
                            // Area and system lists are project-scoped, so picking one needs a
                            // project first. Any id of 0 or below, including the -2 clear marker,
                            // is refused.
                            if (iOrderID > 0)
                                SelectArea(iOrderID);
                            else if (!(iOrderID > 0))
                            {
                                string sMsg = string.Empty;
                                sMsg = "Please mention any project";
                                MessageBox.Show(sMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                        }
                        else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                        {
                            ClearArea();
                        }
                    }
                    else if (sPropertyFieldName.Equals("SYSTEM_CODE"))
                    {
                        // System pick, with the same flow as the area pick: the grid's project id
                        // must be positive before SelectSystem opens, otherwise the user is asked
                        // for a project.
                        if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                        {
                            int iOrderID = -1;
                            DataRow[] dr = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                            if (dr != null && dr.Length != 0)
                            {
                                int.TryParse(dr[0]["KEY_FIELD"].ToString(), out iOrderID);
                            }
                            if (iOrderID > 0)
                                SelectSystem(iOrderID);
                            else if (!(iOrderID > 0))
                            {
                                string sMsg = string.Empty;
                                sMsg = "Please mention any project";
                                MessageBox.Show(sMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                        }
                        else if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 1)
                        {
                            ClearSystem();
                        }
                    }
                    else if (sPropertyFieldName == "STATUS_DESC")
                    {

                        // Lifecycle status pick: the status row is filled, the status's revision
                        // series is resolved, CWTools gives the next user revision, and the user
                        // revision row moves to that series when the series changes.
                        sOldValue = string.Empty;
                        sNewValue = string.Empty;
                        sAddDocAccess = string.Empty;
                        iOrderId = -1;
                        DataSet dsStatus = new DataSet();
                        // The project passed to the status lookup is read from the grid's ORDER_ID
                        // row, so an unsaved project change already applies here.
                        DataRow[] drStatusDesc = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                        if (drStatusDesc.Length != 0)
                        {
                            // An empty project value is sent as -2, a value distinct from the -1
                            // default, so the status lookup can treat "no project" differently
                            // from an unparsed id.
                            if (drStatusDesc[0]["VALUE"].ToString() == "")
                            {
                                iOrderId = -2;
                            }
                            else
                                int.TryParse(drStatusDesc[0]["KEY_FIELD"].ToString(), out iOrderId);


                        }
                        sOldValue = oSelectedDataRows[0]["KEY_FIELD"].ToString().Trim();
                        // A result other than 1 shows the message and returns before the common
                        // tail, so the status row is left as it was.
                        iRetValue = oCSearch.Get_LifeCycleStatus(-1, 1, iOrderId, ref dsStatus, ref sAddDocAccess);
                        DataRow[] drEmp;
                        if (iRetValue != 1)
                        {
                            MessageBox.Show(sAddDocAccess, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (dsStatus != null && dsStatus.Tables.Count > 0 && dsStatus.Tables[0].Rows.Count > 0)
                        {
                            // VALUE takes the status description and KEY_FIELD the status code,
                            // both trimmed.
                            oSelectedDataRows[0]["VALUE"] = dsStatus.Tables[0].Rows[0]["STATUS_DESC"].ToString().Trim();
                            oSelectedDataRows[0]["KEY_FIELD"] = dsStatus.Tables[0].Rows[0]["STATUS_CODE"].ToString().Trim();
                            // Both values are kept in form fields for later revision handling. An
                            // empty REV_SERIES_ID parses to 0, not -1, so the fallback below is
                            // skipped and series 0 is used as resolved.
                            int.TryParse(dsStatus.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iLcsRevSeriesId);
                            int.TryParse(dsStatus.Tables[0].Rows[0]["USE_EXT_REV_SERIES"].ToString(), out iUseExtRevSeries);
                            // A REV_SERIES_ID of -1 on the lifecycle status means the status has
                            // no series of its own. The series then falls back to the document's
                            // current one.
                            if (iLcsRevSeriesId == -1)
                            {
                                // With the external series flag set, the document's user revision
                                // series is preferred. Its REV_SERIES_ID is used only when the
                                // user series parses to 0, as it does for an empty value.
                                if (iUseExtRevSeries == 1)
                                {
                                    // For example, an empty USER_REV_SERIES_ID parses to 0 and the
                                    // document's REV_SERIES_ID is used instead. A stored user
                                    // series of 7 is used as it is.
                                    int.TryParse(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iLcsRevSeriesId);
                                    if (iLcsRevSeriesId == 0)
                                    {
                                        int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iLcsRevSeriesId);
                                    }
                                }
                                else
                                {
                                    int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iLcsRevSeriesId);
                                }
                            }

                            sNewValue = dsStatus.Tables[0].Rows[0]["STATUS_DESC"].ToString().Trim();
                            if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                            {
                                // Mirror the new status into the cached details row. The flag
                                // below tells the save path that LCS_CODE changed.
                                oDocDetails.Tables[0].Rows[0]["LCS_CODE"] = sNewValue;
                                               
                            }
                            // Raised even when oDocDetails had no row to mirror the status into.
                            bUpdateLcsCode = true;

                            // The editor shows the STATUS_DESC row's value, which is the selected
                            // row just filled, so PostEditor writes back the same description.
                            DataRow[] drToUpdateStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                            if (drToUpdateStatus.Length != 0)
                            {
                                GridView viewLay2 = (GridView)grdDocProperties.FocusedView;
                                if (viewLay2 != null)
                                    ((TextEdit)viewLay2.ActiveEditor).Text = drToUpdateStatus[0]["VALUE"].ToString();

                            }

                            // This part return the document revision number
                            oCWt = new CWTools(ref oTools);
                            // The document id and the from-details flag are set before
                            // GetRevisionSeries runs, so that call sees both.
                            oCWt.IDocid = iDocID;
                            oCWt.IsFromDocDetails = true;
                            // The chosen status code is kept in sNextLcsCode and passed, with the
                            // external-series flag and the resolved series id, to the revision
                            // lookup.
                            sNextLcsCode = dsStatus.Tables[0].Rows[0]["STATUS_CODE"].ToString().Trim();
                            // sNextUserRevNo is filled by the call below. IsFromDocDetails is set
                            // only for the length of this call and is reset straight after it.
                            oCWt.GetRevisionSeries(iUseExtRevSeries, sNextLcsCode, iLcsRevSeriesId, ref sNextUserRevNo);
                            oCWt.IsFromDocDetails = false;
                            // The stored user revision series is compared with the resolved one.
                            // For example, stored 7 and resolved 7 leave the user revision row
                            // alone, while stored 7 and resolved 9 rework it.
                            int iOldUserRevSeriesId = 0;
                            int.TryParse(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iOldUserRevSeriesId);
                            // The user revision row is reworked only when a next number came back
                            // and the series actually changes. Keeping the same series leaves the
                            // stored user revision alone.
                            if (sNextUserRevNo != "" && iOldUserRevSeriesId != iLcsRevSeriesId)
                            {
                                // Looked up once before the series query so that both update paths
                                // below share it. It is an empty array when the form has no user
                                // revision row, and then nothing is written.
                                DataRow[] drToUpdateRevision = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                // to fetch the series
                                iRetValue = oDT.GetRevisionSeriesDetailsForDocument(iLcsRevSeriesId, ref oDsLCSDocRevSeries, ref sAddDocAccess);
                                if (iRetValue != 1)
                                {
                                    MessageBox.Show(sAddDocAccess, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                    return;
                                }

                                if (oDsLCSDocRevSeries != null && oDsLCSDocRevSeries.Tables.Count > 0 && oDsLCSDocRevSeries.Tables[0].Rows.Count > 0)
                                {
                                    // Map the external revision label back to its internal number
                                    // within the chosen series. If several rows match, the last
                                    // one wins. If none match, iIntLcsRevNumber keeps its earlier
                                    // value.
                                    drEmp = oDsLCSDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO = '" + sNextUserRevNo + "'");
                                    // Rows come from a Select filter and cannot be null. Each
                                    // match overwrites iIntLcsRevNumber, so only the last match's
                                    // INTERNAL_REV_NO remains.
                                    foreach (DataRow row in drEmp)
                                    {
                                        if (row != null)
                                        {
                                            int.TryParse(row["INTERNAL_REV_NO"].ToString(), out iIntLcsRevNumber);
                                        }
                                    }
                                    int iOldRevSerID = 0;
                                    int.TryParse(oDocDetails.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString(), out iOldRevSerID);
                                    string sOldUserRevValue = string.Empty;
                                    try
                                    {
                                        // USER_REV_NO_VALUE may be missing from the details table.
                                        // Reading it is wrapped so that a missing column leaves
                                        // the old value empty instead of aborting the status
                                        // change.
                                        sOldUserRevValue = oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                                    }
                                    catch
                                    {
                                    }
                                    // When the series differs from the stored one, the new
                                    // revision is applied without further checks. When it is the
                                    // same series, the new number is applied only if an old value
                                    // exists and differs from it.
                                    if (iOldRevSerID != iLcsRevSeriesId)
                                    {
                                        // For example, a next user revision of "B" that maps to
                                        // internal number 2 makes VALUE "B" and KEY_FIELD 2.
                                        if (drToUpdateRevision != null && drToUpdateRevision.Length != 0)
                                        {
                                            drToUpdateRevision[0]["VALUE"] = sNextUserRevNo;
                                            drToUpdateRevision[0]["KEY_FIELD"] = iIntLcsRevNumber;
                                        }
                                    }
                                    else
                                    {
                                        // for the document load first time
                                        if (iOldRevSerID == iLcsRevSeriesId && sOldUserRevValue.Length > 0 && sNextUserRevNo != sOldUserRevValue)
                                        {
                                            if (drToUpdateRevision != null && drToUpdateRevision.Length != 0)
                                            {
                                                drToUpdateRevision[0]["VALUE"] = sNextUserRevNo;
                                                drToUpdateRevision[0]["KEY_FIELD"] = iIntLcsRevNumber;
                                            }
                                        }
                                    }
                                }
                            }

                            // Committing and refreshing here lets the grid show the new status and
                            // revision before the common tail posts the editor.
                            oDsProperties.AcceptChanges();
                            grdDocProperties.RefreshDataSource();
                        }

                    }
                    else if (sPropertyFieldName == "DOC_NO")
                    {
                        // The number is produced by DisplayDocumentNumber, which writes the DOC_NO
                        // row itself and enables Apply whenever a number comes back.
                        if (e.Button.Tag != null && e.Button.Tag.ToString().Length > 0 && Convert.ToInt32(e.Button.Tag) == 0)
                        {
                            // Any text left in sAddDocAccess means generating the document number
                            // failed.
                            DisplayDocumentNumber(ref sAddDocAccess);
                            if (sAddDocAccess.Length > 0)
                            {
                                MessageBox.Show(sAddDocAccess, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }
                    else if (sPropertyFieldName == "GENEALOGY_STRING")
                    {
                        // Genealogy pick: the correspondence rule and read access are checked,
                        // vendor transmittal fields may be nulled, the revision series is reworked
                        // for the new genealogy, and custom characteristics are reloaded.
                        int iCurrGenoKey = 0;
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                        {
                            // An empty GENO_KEY leaves iCurrGenoKey at 0. Any other non-numeric
                            // value throws and ends in the catch before the picker opens.
                            if (oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                            {
                                iCurrGenoKey = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                            }
                        }
                        // Start the genealogy picker from the genealogy chosen earlier in this
                        // session, else from the document's stored one. With neither, it opens
                        // with key 0.
                        if (iDocGeno > 0)
                            iGenoKey = iDocGeno;
                        else if (iCurrGenoKey > 0)
                            iGenoKey = iCurrGenoKey;
                        // The correspondence type in iCorrType is handed to the picker before
                        // Get_Genealogy opens it.
                        oCSearch.iGenoCorr = iCorrType;
                        // iGenoKey and sGenoDesc are both read and written by the picker. A result
                        // other than 1 with no message means the dialog was cancelled, and the
                        // method returns quietly.
                        iRetValue = oCSearch.Get_Genealogy(Enumerators.Objects.Documents, true, ref iGenoKey, ref sGenoDesc, ref oDtGenealogy, ref sAddDocAccess);
                        if (iRetValue != 1)
                        {
                            if (sAddDocAccess != string.Empty)
                            {
                                throw (new System.Exception(sAddDocAccess));
                            }
                            return;
                        }
                        // A returned key of 0 or less skips the series comparison and leaves
                        // iDocGeno unchanged, so the next pick starts from the earlier choice.
                        if (iGenoKey > 0)
                        {
                            string[] SqlStringRevFind = new string[1];
                            DataSet dsRevcount = new DataSet();
                            // The query returns 1 when the newly picked genealogy uses a different
                            // revision series from the current one, and 0 when both use the same
                            // series. Only a result of 1 sets bExternalRevisionExists, which gates
                            // the revision-series rework below.
                            SqlStringRevFind[0] = "*,SELECT \r\n                                            CASE WHEN A.REVISION_SERIES_ID = B.REVISION_SERIES_ID THEN 0 ELSE 1 END AS RESULT\r\n                                            FROM DP_LEVEL_DOC A\r\n                                            OUTER APPLY\r\n                                            (\r\n\t                                            SELECT REVISION_SERIES_ID FROM DP_LEVEL_DOC DP WHERE DP.GENO_KEY=" + iCurrGenoKey + "\r\n                                            )B\r\n                                            WHERE A.GENO_KEY=" + iGenoKey;
                            // A GetData result below 1 is treated as a failure and raised with the
                            // returned message, which the outer catch shows.
                            if (oTools.GetData(oTools.Native, SqlStringRevFind, ref dsRevcount, ref sAddDocAccess) < 1) throw (new ApplicationException(sAddDocAccess));
                            // With no row for the current key, for example iCurrGenoKey 0, the
                            // OUTER APPLY yields NULL, the equality is not true, and RESULT is 1.
                            // When the new key has no DP_LEVEL_DOC row, no row comes back and the
                            // flag stays false.
                            if (dsRevcount!=null && dsRevcount.Tables.Count>0 && dsRevcount.Tables[0].Rows.Count>0)
                            {
                                // RESULT is compared as text, so only the exact string "1" raises
                                // the flag.
                                if (dsRevcount.Tables[0].Rows[0]["RESULT"].ToString()=="1") bExternalRevisionExists = true;
                            }
                            // Remember the pick so the next open of the picker starts from it.
                            iDocGeno = iGenoKey;
                        }
                        // Called with the picked key after every successful pick, including when
                        // the key is 0.
                        EnableFieldsForDocumentNumber(iGenoKey);
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                        {
                            if (oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                            {
                                // The old key comes from the saved document row, not from this
                                // session's picks. A genealogy picked earlier and not yet applied
                                // therefore does not count as the old one here.
                                iOldGenoKey = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                            }
                        }
                        // Must run before the origin lookup below overwrites iGenealogy_type,
                        // because it copies the loaded origin type into iGen_type_Load for the
                        // vendor check.
                        SetGenoOriginType();

                        // A new array, so this origin query does not share an entry with the
                        // earlier revision comparison.
                        sSQL = new string[1];
                        DataSet dsDocGenoOriginType = new DataSet();
                        string sNonGenericMsg = string.Empty;
                        int iGenealogyOriginType = -1;
                        int iIsRunNonGenericMessage = -1;
                        // The genealogy origin code decides whether the document is treated as
                        // vendor-originated: code 1 sets iVendorGenealogy to 1, any other code
                        // sets it to 0. A failed lookup leaves the previous values.
                        sSQL[0] = "*,SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey;
                        // The message goes to its own buffer, so a failed origin lookup neither
                        // shows an error nor changes sAddDocAccess.
                        iIsRunNonGenericMessage = oTools.GetData(oTools.Native, sSQL, ref dsDocGenoOriginType, ref sNonGenericMsg);
                        if (iIsRunNonGenericMessage == 1)
                        {
                            if (dsDocGenoOriginType != null && dsDocGenoOriginType.Tables.Count > 0 && dsDocGenoOriginType.Tables[0].Rows.Count > 0)
                            {
                                // TryParse writes straight into the form field. A non-numeric
                                // DOC_ORIGIN_CODE gives 0, and iVendorGenealogy then becomes 0.
                                int.TryParse(dsDocGenoOriginType.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iGenealogy_type);
                                // When the lookup fails this stays -1, which never equals a loaded
                                // type of 1. For example, a loaded type of 1 with a failed lookup
                                // still asks the vendor confirmation below.
                                iGenealogyOriginType = iGenealogy_type;
                                if (iGenealogy_type == 1)
                                {
                                    iVendorGenealogy = 1;
                                }
                                else
                                {
                                    iVendorGenealogy = 0;
                                }
                            }
                        }

                        // The checks and revision rework below run only when the genealogy
                        // actually changed. Re-picking the same one just restores iSelectedGenoKey
                        // and re-derives defaults.
                        if (iOldGenoKey != iGenoKey)
                        {
                            // One query fetches the correspondence flag for both keys. For
                            // example, new key 15 and old key 12 give IN (15 ,12).
                            sSQL[0] = "*,SELECT GENO_KEY,GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY IN (" + iGenoKey.ToString() + " ," + iOldGenoKey.ToString() + ")";
                            iRetValue = oTools.GetData(oTools.Native, sSQL, ref dsDocGeno, ref sAddDocAccess);
                            // Only -1 skips the rule here. Other calls in this handler require
                            // exactly 1.
                            if (iRetValue != -1)
                            {
                                // The correspondence rule is applied only when both the old and
                                // the new genealogy rows were found. A document from a
                                // non-correspondence genealogy, or one with an empty flag, may not
                                // move to a correspondence genealogy.
                                if (dsDocGeno != null && dsDocGeno.Tables.Count > 0 && dsDocGeno.Tables[0].Rows.Count > 1)
                                {
                                    // Each Select uses [0] directly. Reaching this point needs
                                    // more than one row back for two different keys, one for each.
                                    DataRow[] drOldGeno = dsDocGeno.Tables[0].Select("GENO_KEY =" + iOldGenoKey);
                                    DataRow[] drCurrGeno = dsDocGeno.Tables[0].Select("GENO_KEY =" + iGenoKey);
                                    if (drOldGeno[0]["GENO_CORRES"].ToString() == "0" ||
                                        drOldGeno[0]["GENO_CORRES"].ToString() == "")
                                    {
                                        if (drCurrGeno[0]["GENO_CORRES"].ToString() == "1")
                                        {
                                            throw new Exception("Failed to change genealogy!  The selected document is from a non- correspondence genealogy. You cannot change it to a correspondence genealogy.");
                                        }
                                    }
                                }
                            }

                            // A key of -1 skips security and the revision work, but Apply is still
                            // raised below for a user with edit rights.
                            if (iGenoKey != -1)
                            {
                                // Set before the security check so that a refusal can put the old
                                // key back before the throw.
                                iSelectedGenoKey = iGenoKey;

                                if (oCsecurity == null)
                                    oCsecurity = new CSecurity(ref oTools);
                                // Reset first so that a true left from an earlier click cannot
                                // survive a call that does not set it.
                                bSecurity = false;
                                // The user needs read access on the new genealogy. On refusal, the
                                // selection is rolled back to the old key before the error reaches
                                // the user.
                                bSecurity = oCsecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.DP_GENEALOGY2, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.Read, ref sAddDocAccess);
                                // Both conditions must hold. A refusal that returns no message
                                // text neither rolls back nor throws, and the pick continues.
                                if (!bSecurity && sAddDocAccess != string.Empty)
                                {
                                    iSelectedGenoKey = iOldGenoKey;
                                    throw (new Exception(sAddDocAccess));   
                                }

                                // Leaving a vendor genealogy (loaded type 1) for another origin
                                // type would orphan the external agency transmittal fields. If
                                // either field has a value, the user must confirm. On confirm both
                                // fields are nulled, and on refusal the genealogy change is
                                // abandoned.
                                if (iGen_type_Load == 1)
                                {
                                    if (iGen_type_Load != iGenealogyOriginType)
                                    {
                                        DataRow[] drVendorInfo = null;
                                        string sVendorInfoValue = string.Empty;
                                        string sVendorInfoKeyField = string.Empty;
                                        // The vendor check reads KEY_FIELD, not VALUE, of the
                                        // transmittal number and receipt date rows. An empty key
                                        // in both means there is nothing to lose.
                                        drVendorInfo = oDsProperties.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_NO'");
                                        if (drVendorInfo.Length != 0)
                                            sVendorInfoValue = drVendorInfo[0]["KEY_FIELD"].ToString();

                                        drVendorInfo = null;
                                        drVendorInfo = oDsProperties.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_RCPT_DATE'");
                                        if (drVendorInfo.Length != 0)
                                            sVendorInfoKeyField = drVendorInfo[0]["KEY_FIELD"].ToString();
                                        if (sVendorInfoValue != string.Empty || sVendorInfoKeyField != string.Empty)
                                        {
                                            //Display message "Are you sure want to change?"
                                            if (MessageBox.Show(MsgManager.GetMessage("M_3921"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                            {
                                                //nullify all values.
                                                drVendorInfo = null;
                                                drVendorInfo = oDsProperties.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_NO'");
                                                if (drVendorInfo.Length != 0)
                                                {
                                                    // Both columns become DBNull and are committed at
                                                    // once, so the nulls hold even if a later step
                                                    // throws.
                                                    drVendorInfo[0]["KEY_FIELD"] = DBNull.Value;
                                                    drVendorInfo[0]["VALUE"] = DBNull.Value;
                                                    oDsProperties.AcceptChanges();
                                                }
                                                drVendorInfo = null;
                                                drVendorInfo = oDsProperties.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_RCPT_DATE'");
                                                if (drVendorInfo.Length != 0)
                                                {
                                                    drVendorInfo[0]["KEY_FIELD"] = DBNull.Value;
                                                    drVendorInfo[0]["VALUE"] = DBNull.Value;
                                                    oDsProperties.AcceptChanges();
                                                }
                                            }
                                            else
                                            {
                                                // Declining returns before the genealogy row, the
                                                // revision rows and Apply are written.
                                                // iSelectedGenoKey already holds the new key at this
                                                // point.
                                                return;
                                            }
                                        }
                                    }
                                }

                                // The ORDER_ID row decides the path: a key of 0 or less, including
                                // the -2 clear marker, takes the genealogy series, and a positive
                                // key takes the project series.
                                DataRow[] drOrderID = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                                if (drOrderID.Length != 0)
                                {
                                    // A document without a project takes its revision series from
                                    // the genealogy. A document with a project takes it from the
                                    // project's DOC_REV_SERIES_ID first.
                                    if (!(Convert.ToInt32(drOrderID[0]["KEY_FIELD"].ToString()) > 0))
                                    {
                                        // When both genealogies share a series, a document without
                                        // a project keeps its revision values as they are.
                                        if (bExternalRevisionExists)
                                        {
                                            // The call fills iNewRevId and oDsDocRevSeries for the
                                            // new genealogy. A result of 0 or less skips all
                                            // revision changes without a message.
                                            iRetValue = oDT.GetGenealogyRevisionSeries(iGenoKey, ref iNewRevId, ref oDsDocRevSeries, ref sAddDocAccess);
                                            if (iRetValue > 0)
                                            {
                                                // No rows means the genealogy has no series of its
                                                // own, and the default series is tried instead.
                                                if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                                {
                                                    DataRow[] drRev = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                    if (drRev.Length != 0)
                                                    {
                                                        // The current internal number is read from the
                                                        // REV_NO_VALUE row's key. An empty key parses to 0.
                                                        int.TryParse(drRev[0]["KEY_FIELD"].ToString(), out iTempRevID);
                                                    }
                                                    // Attribute newly addition in SP
                                                    DataRow[] drToChkNewAddition = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iTempRevID);
                                                    if (drToChkNewAddition.Length != 0)
                                                    {
                                                        // This branch compares against REVISION_SERIES_ID,
                                                        // while the default-series branches read
                                                        // REV_SERIES_ID. Each matches the column name
                                                        // returned by its own call.
                                                        if (oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString())
                                                        {
                                                            // A result below 0 is turned into an exception for
                                                            // the catch. Otherwise bMsgFlag holds the user's
                                                            // choice.
                                                            iRetValue = oDocTool.ShowRememberMessage(bRemMsg, Enumerators.MessagesDialog.MessageType.InvalidAttToGenoChange, ref bMsgFlag);
                                                            if (iRetValue < 0) throw new Exception("Error Occurred");
                                                            if (bMsgFlag)
                                                            {
                                                                if (drRev.Length != 0)
                                                                {
                                                                    // The internal number is kept and only its label is
                                                                    // taken from the new series, so internal 3 shows
                                                                    // whatever EXTERNAL_REV_NO that series gives it.
                                                                    drRev[0]["VALUE"] = drToChkNewAddition[0]["EXTERNAL_REV_NO"];
                                                                    drRev[0]["KEY_FIELD"] = drToChkNewAddition[0]["INTERNAL_REV_NO"];
                                                                }

                                                                // As in the project-clear path, the user revision
                                                                // follows the new series only while no lifecycle
                                                                // status is set.
                                                                DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                                if (drDocStatus.Length != 0)
                                                                {
                                                                    if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                                    {
                                                                        drRev = null;
                                                                        drRev = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                                        if (drRev.Length != 0)
                                                                        {
                                                                            drRev[0]["VALUE"] = drToChkNewAddition[0]["EXTERNAL_REV_NO"];
                                                                            drRev[0]["KEY_FIELD"] = drToChkNewAddition[0]["INTERNAL_REV_NO"];
                                                                            if (iOldUserRevID > 0)
                                                                                iLcsRevSeriesId = iNewRevId;
                                                                        }

                                                                        // iCurrentRevId takes the genealogy series id that
                                                                        // the lookup returned, and only when the status is
                                                                        // empty.
                                                                        iCurrentRevId = iNewRevId;
                                                                    }

                                                                }
                                                                // Committed before the new series id is read, so the
                                                                // grid and the series id agree.
                                                                oDsProperties.AcceptChanges();
                                                                // The new series id comes from REVISION_SERIES_ID of
                                                                // the first row, the column this lookup returns.
                                                                int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                            }
                                                            else
                                                            {
                                                                // Both ids are set from the document's stored
                                                                // REV_SERIES_ID, so they agree after the user
                                                                // declines.
                                                                int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                                iNewRevId = iNewRevSeriesID;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The current internal number has no entry in the
                                                        // candidate series. The message is shown and the
                                                        // handler returns before the common tail.
                                                        MessageBox.Show(MsgManager.GetMessage("M_2048"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    // The return value is not tested. Whether the
                                                    // default series is usable is decided by the row
                                                    // count below.
                                                    iRetValue = oDT.DefaultRevisionSeries(ref oDsDocRevSeries);
                                                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                                    {
                                                        DataRow[] drRev = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                        if (drRev.Length != 0)
                                                        {
                                                            int.TryParse(drRev[0]["KEY_FIELD"].ToString(), out iTempRevID);
                                                        }
                                                        // Attribute newly addition in SP
                                                        DataRow[] drToChkNewAddition = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iTempRevID);
                                                        if (drToChkNewAddition.Length != 0)
                                                        {
                                                            // DefaultRevisionSeries has no ref for the series
                                                            // id, so iNewRevId is read from the matched row.
                                                            // Convert.ToInt32 throws on an empty REV_SERIES_ID.
                                                            iNewRevId = Convert.ToInt32(drToChkNewAddition[0]["REV_SERIES_ID"].ToString());
                                                            // The default series table exposes REV_SERIES_ID,
                                                            // and the first row's value is compared with the
                                                            // stored one.
                                                            if (oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString())
                                                            {
                                                                // Same dialog as in the genealogy path. A result
                                                                // below 0 throws, and bMsgFlag decides whether the
                                                                // values move.
                                                                iRetValue = oDocTool.ShowRememberMessage(bRemMsg, Enumerators.MessagesDialog.MessageType.InvalidAttToGenoChange, ref bMsgFlag);
                                                                if (iRetValue < 0) throw new Exception("Error Occurred");
                                                                if (bMsgFlag)
                                                                {
                                                                    if (drRev.Length != 0)
                                                                    {
                                                                        drRev[0]["VALUE"] = drToChkNewAddition[0]["EXTERNAL_REV_NO"];
                                                                        drRev[0]["KEY_FIELD"] = drToChkNewAddition[0]["INTERNAL_REV_NO"];
                                                                    }

                                                                    DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                                    if (drDocStatus.Length != 0)
                                                                    {
                                                                        if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                                        {
                                                                            drRev = null;
                                                                            drRev = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                                            if (drRev.Length != 0)
                                                                            {
                                                                                drRev[0]["VALUE"] = drToChkNewAddition[0]["EXTERNAL_REV_NO"];
                                                                                drRev[0]["KEY_FIELD"] = drToChkNewAddition[0]["INTERNAL_REV_NO"];
                                                                                if (iOldUserRevID > 0)
                                                                                    iLcsRevSeriesId = iNewRevId;
                                                                            }

                                                                            iCurrentRevId = iNewRevId;
                                                                        }

                                                                    }

                                                                    // Committed before the default series id is read
                                                                    // from the first row's REV_SERIES_ID.
                                                                    oDsProperties.AcceptChanges();
                                                                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                                }
                                                                else
                                                                {
                                                                    int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                                    iNewRevId = iNewRevSeriesID;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(MsgManager.GetMessage("M_2048"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    else
                                    {
                                        // Logic to set rev for the document created bu doc transmittal
                                        if (bExternalRevisionExists)
                                        {
                                            // For a project document, the project's own document
                                            // revision series is tried first.
                                            sSQL = new string[1];
                                            DataSet dsDocRev = new DataSet();
                                            // oTools.ConvertToInt turns the ORDER_ID row's key
                                            // into the project id for the query.
                                            sSQL[0] = "*,SELECT DOC_REV_SERIES_ID  FROM ORDER_MASTER WHERE ORDER_ID =" + oTools.ConvertToInt(drOrderID[0]["KEY_FIELD"].ToString());
                                            iRetValue = oTools.GetData(oTools.Native, sSQL, ref dsDocRev, ref sAddDocAccess);
                                            // If the query fails, iNewRevId keeps whatever it held
                                            // before, and only 0 or -1 leads to the fallback
                                            // below.
                                            if (iRetValue == 1)
                                            {
                                                if (dsDocRev != null && dsDocRev.Tables.Count > 0 && dsDocRev.Tables[0].Rows.Count > 0)
                                                {
                                                    if (dsDocRev.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty)
                                                    {
                                                        // For example, a DOC_REV_SERIES_ID of 5 sets
                                                        // iNewRevId to 5. The fallback is then skipped and
                                                        // no revision rows are rewritten in this path.
                                                        iNewRevId = Convert.ToInt32(dsDocRev.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString());
                                                    }
                                                    else
                                                    {
                                                        iNewRevId = -1;
                                                    }
                                                }
                                                else
                                                {
                                                    iNewRevId = -1;
                                                }
                                            }
                                            // 0 and -1 both mean the project defines no document
                                            // revision series, so the series falls back to the
                                            // genealogy's series, then to the default series.
                                            if (iNewRevId == 0 || iNewRevId == -1)
                                            {
                                                // The genealogy lookup overwrites iNewRevId with the
                                                // genealogy's series id. A result of 0 or less
                                                // leaves the rows unchanged.
                                                iRetValue = oDT.GetGenealogyRevisionSeries(iGenoKey, ref iNewRevId, ref oDsDocRevSeries, ref sAddDocAccess);
                                                if (iRetValue > 0)
                                                {
                                                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                                    {
                                                        // For a project document, the revision is reset to
                                                        // the first entry of the series (internal number 0)
                                                        // rather than mapped from the current number.
                                                        DataRow[] drToChkDefault = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=0");
                                                        // A series without internal number 0 leaves every
                                                        // row unchanged and shows no message.
                                                        if (drToChkDefault.Length != 0)
                                                        {
                                                            DataRow[] drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                            if (drToChkFirst.Length != 0)
                                                            {
                                                                drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                            }

                                                            DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                            if (drDocStatus.Length != 0)
                                                            {
                                                                if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                                {
                                                                    drToChkFirst = null;
                                                                    drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                                    if (drToChkFirst.Length != 0)
                                                                    {
                                                                        drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                        drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                                        if (iOldUserRevID > 0)
                                                                            iLcsRevSeriesId = iNewRevId;
                                                                    }

                                                                    iCurrentRevId = iNewRevId;
                                                                }
                                                            }

                                                            // Committed inside the match block, so nothing is
                                                            // accepted when internal number 0 was not found.
                                                            oDsProperties.AcceptChanges();
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // Last fallback for a project document: the default
                                                        // series, starting again at internal number 0.
                                                        iRetValue = oDT.DefaultRevisionSeries(ref oDsDocRevSeries);
                                                        if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                                        {
                                                            // The project path always resets to internal number
                                                            // 0 in the default series, instead of mapping the
                                                            // current number.
                                                            DataRow[] drToChkDefault = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=0");
                                                            iNewRevId = Convert.ToInt32(drToChkDefault[0]["REV_SERIES_ID"].ToString());
                                                            if (drToChkDefault.Length != 0)
                                                            {
                                                                DataRow[] drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                                if (drToChkFirst.Length != 0)
                                                                {
                                                                    drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                    drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                                }

                                                                DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                                if (drDocStatus.Length != 0)
                                                                {
                                                                    if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                                    {
                                                                        drToChkFirst = null;
                                                                        drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                                        if (drToChkFirst.Length != 0)
                                                                        {
                                                                            drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                            drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                                            if (iOldUserRevID > 0)
                                                                                iLcsRevSeriesId = iNewRevId;
                                                                        }

                                                                        // iCurrentRevId follows the default series only
                                                                        // while the status is empty, as in the other paths.
                                                                        iCurrentRevId = iNewRevId;
                                                                    }
                                                                }

                                                                oDsProperties.AcceptChanges();
                                                            }
                                                        }
                                                    }

                                                }

                                            }
                                        }
                                    }

                                }

                            }

                            // Any genealogy change counts as an edit, but Apply is enabled only
                            // for users with document edit rights (iPermittedDocSecurity 1). The
                            // method is called anyway so that it sees the current state.
                            if (iPermittedDocSecurity == 1)
                            {
                                iEnableApply = 1;
                            }
                            EnableApplyButton(iEnableApply);
                        }
                        else
                        {
                            // Same genealogy picked: the old key stays selected, and for documents
                            // without a project the revision defaults are re-derived from that
                            // genealogy.
                            iSelectedGenoKey = iOldGenoKey;

                            // When the same genealogy is picked again, only documents without a
                            // project get their revision defaults re-derived.
                            DataRow[] drOrderID = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                            if (drOrderID.Length != 0)
                            {
                                // A positive project key skips everything here. Convert.ToInt32
                                // throws on an empty or DBNull key, and the catch then reports it.
                                if (!(Convert.ToInt32(drOrderID[0]["KEY_FIELD"].ToString()) > 0))
                                {

                                    // iSelectedGenoKey equals the old key at this point, so the
                                    // stored genealogy's series is fetched.
                                    iRetValue = oDT.GetGenealogyRevisionSeries(iSelectedGenoKey, ref iNewRevId, ref oDsDocRevSeries, ref sAddDocAccess);
                                    if (iRetValue > 0)
                                    {
                                        if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                        {
                                            // In this path the revision resets to internal number
                                            // 0 of the series, not to the current number.
                                            DataRow[] drToChkDefault = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=0");
                                            if (drToChkDefault.Length != 0)
                                            {
                                                // Rows are rewritten only when the stored series
                                                // differs from the genealogy's, and no confirmation
                                                // dialog is shown in this path.
                                                if (oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString())
                                                {
                                                    DataRow[] drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                    if (drToChkFirst.Length != 0)
                                                    {
                                                        drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                        drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                        
                                                    }
                                                    DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                    if (drDocStatus.Length != 0)
                                                    {
                                                        if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                        {
                                                            drToChkFirst = null;
                                                            drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                            if (drToChkFirst.Length != 0)
                                                            {
                                                                drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                                if (iOldUserRevID > 0)
                                                                    iLcsRevSeriesId = iNewRevId;
                                                            }

                                                            iCurrentRevId = iNewRevId;
                                                        }
                                                    }

                                                    oDsProperties.AcceptChanges();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When the genealogy has no series, the default series
                                            // is used with the same reset to internal number 0.
                                            iRetValue = oDT.DefaultRevisionSeries(ref oDsDocRevSeries);
                                            if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                            {
                                                DataRow[] drToChkDefault = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=0");
                                                if (drToChkDefault.Length != 0)
                                                {
                                                    if (oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString())
                                                    {
                                                        // iNewRevId is set from the matched row only when
                                                        // the series differ. Otherwise it keeps the value
                                                        // the genealogy lookup wrote.
                                                        iNewRevId = Convert.ToInt32(drToChkDefault[0]["REV_SERIES_ID"].ToString());
                                                        DataRow[] drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                                        if (drToChkFirst.Length != 0)
                                                        {
                                                            drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                            drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                        }

                                                        DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                        if (drDocStatus.Length != 0)
                                                        {
                                                            if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                            {
                                                                drToChkFirst = null;
                                                                drToChkFirst = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                                if (drToChkFirst.Length != 0)
                                                                {
                                                                    drToChkFirst[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                    drToChkFirst[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                                    if (iOldUserRevID > 0)
                                                                        iLcsRevSeriesId = iNewRevId;
                                                                }

                                                                iCurrentRevId = iNewRevId;
                                                            }
                                                        }

                                                        oDsProperties.AcceptChanges();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The chosen genealogy is written to the row even when the change branch
                        // ran. When the picker kept the key, this rewrites the same values.
                        oSelectedDataRows[0]["VALUE"] = sGenoDesc;
                        // KEY_FIELD gets the key as an int. A cancelled picker returned earlier,
                        // so this is always the picker's result.
                        oSelectedDataRows[0]["KEY_FIELD"] = iGenoKey;
                        ((TextEdit)grdviewDoc.ActiveEditor).Text = oSelectedDataRows[0]["VALUE"].ToString();

                        // The approval status code is re-derived once per form session after a
                        // genealogy pick, guarded by bUpdateApprovalStatusCode.
                        if (!bUpdateApprovalStatusCode)
                            UpdateApprovalStatusCode();

                        // Custom characteristic fields depend on the genealogy, so they are
                        // reloaded after every pick.
                        ShowCustomChar(0, true);
                    }
                    else if (sPropertyFieldName == "INT_APPR_STATUS_CODE")
                    {
                        // Internal approval status pick: the code, its description and the
                        // internal revision-required flag are filled from the first returned row.
                        sAddDocAccess = string.Empty;
                        dsProFromOrderID = new DataSet();
                        // Without an ORDER_ID row, oISC.iOrderId keeps whatever value it had
                        // before this click.
                        DataRow[] drOrderID = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                        if (drOrderID.Length != 0)
                        {
                            // The internal status list is filtered by the current project, which
                            // is the unsaved value from the grid, not the saved one.
                            oISC.iOrderId = oTools.ConvertToInt(drOrderID[0]["KEY_FIELD"].ToString());
                        }
                        // A result other than 1 is thrown, so its text reaches the user through
                        // the catch.
                        iRetValue = oCSearch.Get_InternalStatus(ref dsProFromOrderID, ref sAddDocAccess, oISC.iOrderId);
                        if (iRetValue != 1)
                        {
                            throw (new Exception(sAddDocAccess));
                        }
                        // The previous code is kept for the Apply test below.
                        sOldValue = oSelectedDataRows[0]["KEY_FIELD"].ToString();
                        if (dsProFromOrderID != null && dsProFromOrderID.Tables.Count != 0 && dsProFromOrderID.Tables[0].Rows.Count > 0)
                        {
                            // For this field VALUE and KEY_FIELD both hold the status code. The
                            // description goes to its own row.
                            oSelectedDataRows[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim();
                            GridView viewLay2 = (GridView)grdDocProperties.FocusedView;
                            if (viewLay2 != null)
                                ((TextEdit)viewLay2.ActiveEditor).Text = oSelectedDataRows[0]["VALUE"].ToString();
                            oSelectedDataRows[0]["KEY_FIELD"] = dsProFromOrderID.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim();
                            // INTR_STAT_DESC is set only when the form has that row. An empty
                            // description is written as it is.
                            DataRow[] dr = oDsProperties.Tables[0].Select("FIELD_NAME='INTR_STAT_DESC'");
                            if (dr.Length != 0)
                            {
                                dr[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString().Trim();
                            }
                            // Committed before the Apply test and before the revision-required row
                            // is touched.
                            oDsProperties.AcceptChanges();

                            sNewValue = dsProFromOrderID.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim();
                            // For example, old "A1" and new "A1" leave Apply as it is, while old
                            // "A1" and new "B2" raise it for a user with edit rights.
                            if (sOldValue != sNewValue)
                            {
                                if (iPermittedDocSecurity == 1)
                                {
                                    iEnableApply = 1;
                                }
                                EnableApplyButton(iEnableApply);
                            }

                            DataRow[] drRevRequired = null;
                            // The internal revision-required row is optional. A form without it
                            // skips the flag update.
                            drRevRequired = oDsProperties.Tables[0].Select("FIELD_NAME='REV_REQ_INTERNAL'");
                            if (drRevRequired.Length != 0)
                            {
                                // The revision-required flag is updated only when the status
                                // carries both a flag and a description. A flag of 0 clears the
                                // field, and any other value sets it to Yes/1.
                                if (dsProFromOrderID.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString() != string.Empty && dsProFromOrderID.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString() != string.Empty)
                                {
                                    // Convert.ToInt32 throws on a non-numeric flag. For example,
                                    // "0" clears the field and "2" sets Yes with key 1.
                                    if (Convert.ToInt32(dsProFromOrderID.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString()) == 0)
                                    {
                                        drRevRequired[0]["VALUE"] = string.Empty;
                                        drRevRequired[0]["KEY_FIELD"] = string.Empty;
                                    }
                                    else
                                    {
                                        drRevRequired[0]["VALUE"] = "Yes";
                                        drRevRequired[0]["KEY_FIELD"] = 1;
                                    }
                                }
                            }
                        }
                        else
                            return;
                    }
                    else if(sPropertyFieldName=="TEMPLATE_NAME")
                    {
                        // Template pick: templates are fetched for the saved project and file
                        // type, then the name and id are written, and DWG files may ask for block
                        // insertion points.
                        sAddDocAccess = string.Empty;
                        iRetValue = -1;
                        // Filled from the stored TEMPLATE_ID below so that the picker receives the
                        // current template. It is also the picker's output.
                        int iTempId = 0;
                        string sValue = string.Empty;
                        string sFileFromDisk = string.Empty;
                        // Stays 0 when the saved document has no project, and 0 is what the picker
                        // then receives.
                        int iOrderIdToFetchTemplate = 0;
                        // Set by the picker. Only 1, together with a DWG file, leads to the block
                        // insertion check.
                        int iKeyTemplate = -1;

                        // In this branch iOldOrderId holds the template id stored in the row
                        // before the pick.
                        int.TryParse(oSelectedDataRows[0]["KEY_FIELD"].ToString(), out iOldOrderId);

                        // Templates are looked up for the document's saved project and file type,
                        // not for a project changed but not yet applied.
                        if (oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                        {
                            iOrderIdToFetchTemplate = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        }

                        // Upper-cased so that a FILE_TYPE of ".dwg" matches ".DWG" below.
                        sFileFromDisk = oDocDetails.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                      
                         // An empty TEMPLATE_ID parses to 0, which the picker receives as its
                         // starting id.
                         int.TryParse(oDocDetails.Tables[0].Rows[0]["TEMPLATE_ID"].ToString(),out iTempId);

                         // iTempId, sValue and sTemplateFileFromDisk are in/out. An empty sValue
                         // means no template was chosen, and the row is then left as it is.
                         iRetValue = oCSearch.Get_CharacteristicTempaltes(ref iKeyTemplate, 1,ref iTempId, ref sValue, ref sTemplateFileFromDisk, iOrderIdToFetchTemplate, sFileFromDisk, ref sAddDocAccess);
                         // A result other than 1 is thrown to the catch before any row is changed.
                         if (iRetValue != 1)
                             throw (new Exception(sAddDocAccess));

                         if (sValue != string.Empty)
                         {
                             oSelectedDataRows[0]["VALUE"] = sValue;

                             GridView viewLay2 = (GridView)grdDocProperties.FocusedView;
                             if (viewLay2 != null)
                                 ((TextEdit)viewLay2.ActiveEditor).Text = oSelectedDataRows[0]["VALUE"].ToString();
                         }
                         // The key is written only for a positive id, so 0 keeps the row's old key
                         // even if a name came back.
                         if (iTempId > 0)
                         {
                             oSelectedDataRows[0]["KEY_FIELD"] = iTempId;
                         }
                         // Only DWG files with the template flag set ask for block insertion
                         // points. The dialog is skipped only when a stored setting has DONOT_SHOW
                         // set to 1, and it is shown when no setting exists yet.
                         if (sFileFromDisk == ".DWG" && iKeyTemplate == 1)
                         {
                             DataSet Block_DataSet = new DataSet();
                             // The shared array is reused to ask whether this document has a
                             // stored setting for the block dialog.
                             sSQL[0] = "*,SELECT DONOT_SHOW FROM BLOCK_INSERT_POSITION WHERE IDOC_ID=" + iDocID.ToString();
                             // The result is not tested. A failed query leaves the dataset empty,
                             // and the dialog is then shown.
                             iRetValue = oTools.GetData(oTools.Native, sSQL, ref Block_DataSet, ref sAddDocAccess);
                             if (Block_DataSet != null && Block_DataSet.Tables.Count > 0 && Block_DataSet.Tables[0].Rows.Count > 0)
                             {
                                 // Convert.ToInt32 throws on an empty DONOT_SHOW, and the catch
                                 // then reports it.
                                 if (Convert.ToInt32(Block_DataSet.Tables[0].Rows[0]["DONOT_SHOW"].ToString()) != 1)
                                 {
                                     frmBlockInsertionPoints oBlockIPoints = new frmBlockInsertionPoints(iDocID, ref oTools);
                                     // ShowDialog blocks until the dialog closes, so the Apply
                                     // test below runs after it.
                                     oBlockIPoints.ShowDialog();
                                 }
                             }
                             else
                             {
                                 frmBlockInsertionPoints oBlockIPoints = new frmBlockInsertionPoints(iDocID, ref oTools);
                                 oBlockIPoints.ShowDialog();
                             }
                         }
                         // Compare the new template id against the row's previous key. An id of -1
                         // never counts as a change.
                         iStoredOrederId = iTempId;
                         // For example, an old key of 4 and a pick of 4 leave Apply alone, while a
                         // pick of 9 raises it.
                         if (iStoredOrederId != iOldOrderId && iStoredOrederId != -1)
                         {
                             if (iPermittedDocSecurity == 1)
                             {
                                 iEnableApply = 1;
                             }
                             EnableApplyButton(iEnableApply);
                         }

                    }
                    else if (sPropertyFieldName.StartsWith("CHAR_"))
                    {
                    }
                    else if (sPropertyFieldName == "APP_STAT_CODE")
                    {
                        // Approval status pick: the code and approval percentage are written, and
                        // the description, client code and revision-required rows are refreshed
                        // from the chosen status.
                        dsProFromOrderID = new DataSet();
                        CWTools oCWTools = new CWTools(ref oTools);
                        sAddDocAccess = string.Empty;
                        // The saved project id is converted below, so a document with an empty
                        // ORDER_ID throws there and the catch reports it.
                        sOldValue = oSelectedDataRows[0]["KEY_FIELD"].ToString();
                        // Approval status codes are fetched for the document's saved project and
                        // for this document id.
                        iRetValue = oCWTools.Get_ApprovalStatusCode(Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString()), iDocID, ref dsProFromOrderID, ref sAddDocAccess, "", "");
                        // A result other than 1 is thrown so that its text reaches the user.
                        if (iRetValue != 1)
                        {
                            throw (new Exception(sAddDocAccess));
                        }
                       
                        if (dsProFromOrderID != null && dsProFromOrderID.Tables.Count != 0 && dsProFromOrderID.Tables[0].Rows.Count > 0)
                        {
                            // An empty code leaves both VALUE and KEY_FIELD as they were, but the
                            // percentage and companion rows are still read.
                            if (dsProFromOrderID.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() != string.Empty)
                            {
                                oSelectedDataRows[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["APP_STAT_CODE"];
                                GridView viewLay2 = (GridView)grdDocProperties.FocusedView;
                                if (viewLay2 != null)
                                    ((TextEdit)viewLay2.ActiveEditor).Text = oSelectedDataRows[0]["VALUE"].ToString();
                            }

                            if (dsProFromOrderID.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() != string.Empty)
                            {
                                oSelectedDataRows[0]["KEY_FIELD"] = dsProFromOrderID.Tables[0].Rows[0]["APP_STAT_CODE"];
                            }

                            sNewValue = dsProFromOrderID.Tables[0].Rows[0]["APP_STAT_CODE"].ToString();
                            // The percentage is kept in a form field. An empty APPR_PERCENT parses
                            // to 0.
                            int.TryParse(dsProFromOrderID.Tables[0].Rows[0]["APPR_PERCENT"].ToString(), out iAppStatusPercentage);

                            DataRow[] drToParticular = null;
                            // Guards against an empty selection before the field name is read.
                            if (oSelectedDataRows != null && oSelectedDataRows.Length != 0 && oSelectedDataRows[0] != null)
                            {
                                // The selected row is APP_STAT_CODE in this branch, so the
                                // companion fields (description, client code, revision required)
                                // are always refreshed from the chosen status. Empty source values
                                // do not overwrite existing ones.
                                if ((
                                    (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("APR_REQ_DESC")) ||
                                    (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CLIENT_CODE")) ||
                                    (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("APP_STAT_CODE")) ||
                                    (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("DESCRIPTION")) ||
                                    (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CLIENT_REF")) ||
                                    (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("RECIVE_BACK_ON"))
                                    ) || (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REV_REQ")))
                                {
                                    // The first Select only tests that the row exists, and the
                                    // second fetches it.
                                    if (oDsProperties.Tables[0].Select("FIELD_NAME='DESCRIPTION'").Length != 0)
                                    {
                                        drToParticular = null;
                                        drToParticular = oDsProperties.Tables[0].Select("FIELD_NAME='DESCRIPTION'");
                                        if (drToParticular.Length != 0)
                                        {
                                            // An empty description from the status does not
                                            // overwrite the existing one.
                                            if (dsProFromOrderID.Tables[0].Rows[0]["DESCRIPTION"].ToString() != string.Empty)
                                            {
                                                drToParticular[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["DESCRIPTION"];
                                            }
                                        }
                                    }

                                    if (oDsProperties.Tables[0].Select("FIELD_NAME='CLIENT_CODE'").Length != 0)
                                    {
                                        drToParticular = null;
                                        drToParticular = oDsProperties.Tables[0].Select("FIELD_NAME='CLIENT_CODE'");
                                        if (drToParticular.Length != 0)
                                        {
                                            if (dsProFromOrderID.Tables[0].Rows[0]["CLIENT_CODE"].ToString() != string.Empty)
                                            {
                                                drToParticular[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["CLIENT_CODE"];
                                            }
                                        }
                                    }
                                    if (oDsProperties.Tables[0].Select("FIELD_NAME='REV_REQ'").Length != 0)
                                    {
                                        drToParticular = null;
                                        drToParticular = oDsProperties.Tables[0].Select("FIELD_NAME='REV_REQ'");
                                        if (drToParticular.Length != 0)
                                        {
                                            // The revision-required row changes only when the
                                            // status carries both a flag and a code.
                                            if (dsProFromOrderID.Tables[0].Rows[0]["REV_REQ"].ToString() != string.Empty && dsProFromOrderID.Tables[0].Rows[0]["APP_STAT_CODE"].ToString() != string.Empty)
                                            {
                                                // REV_REQ 0 maps to No/0 and any other value to
                                                // Yes/1. iRevRequiredSelected keeps the same choice
                                                // for later use.
                                                if (Convert.ToInt32(dsProFromOrderID.Tables[0].Rows[0]["REV_REQ"].ToString()) == 0)
                                                {
                                                    drToParticular[0]["VALUE"] = "No";
                                                    drToParticular[0]["KEY_FIELD"] = 0;
                                                    iRevRequiredSelected = 0;
                                                }
                                                else
                                                {
                                                    drToParticular[0]["VALUE"] = "Yes";
                                                    drToParticular[0]["KEY_FIELD"] = 1;
                                                    iRevRequiredSelected = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Apply follows a changed code, compared as text.
                            if (sOldValue != sNewValue)
                            {
                                if (iPermittedDocSecurity == 1)
                                {
                                    iEnableApply = 1;
                                }
                                EnableApplyButton(iEnableApply);
                            }
                            // Committed after the companion rows are written, so all of them are
                            // accepted together.
                            oDsProperties.AcceptChanges();

                        }
                        else
                            return;

                    }

                    else if (sPropertyFieldName == "APR_REQ_DESC")
                    {
                        // Approval request pick: VALUE takes the description and KEY_FIELD the
                        // code. Apply follows a changed code.
                        sAddDocAccess = string.Empty;
                        dsProFromOrderID = new DataSet();
                        sOldValue = oSelectedDataRows[0]["KEY_FIELD"].ToString();
                        // The request list is fetched with no project or document argument.
                        iRetValue = oCSearch.Get_ApprovalRequest(ref dsProFromOrderID, ref sAddDocAccess);
                        if (iRetValue != 1)
                        {
                            throw (new Exception(sAddDocAccess));
                        }
                        if (dsProFromOrderID != null && dsProFromOrderID.Tables.Count != 0 && dsProFromOrderID.Tables[0].Rows.Count > 0)
                        {
                            oSelectedDataRows[0]["VALUE"] = dsProFromOrderID.Tables[0].Rows[0]["APR_REQ_DESC"];
                            GridView viewLay2 = (GridView)grdDocProperties.FocusedView;
                            if (viewLay2 != null)
                                ((TextEdit)viewLay2.ActiveEditor).Text = oSelectedDataRows[0]["VALUE"].ToString();
                            oSelectedDataRows[0]["KEY_FIELD"] = dsProFromOrderID.Tables[0].Rows[0]["APR_REQ_CODE"];

                            sNewValue = dsProFromOrderID.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                            if (sOldValue != sNewValue)
                            {
                                if (iPermittedDocSecurity == 1)
                                {
                                    iEnableApply = 1;
                                }
                                EnableApplyButton(iEnableApply);
                            }
                        }
                        else
                            return;
                    }

                    else if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 2)
                    {
                        // For DOC_TYPE 2 documents, only these three field names open the user
                        // list. TO_BE_REPLIED_BY is compared after trimming.
                        if (sPropertyFieldName == "REPLAY_EXPECTED_FROM" || sPropertyFieldName == "REPLY_RECEIVED_BY" || sPropertyFieldName.Trim() == "TO_BE_REPLIED_BY")
                        {
                            // ShowUserList writes the pick straight into the selected row, so the
                            // key is compared before and after the call to detect a change.
                            sOldValue = oSelectedDataRows[0]["KEY_FIELD"].ToString();
                            ShowUserList();
                            sNewValue = oSelectedDataRows[0]["KEY_FIELD"].ToString();
                            if (sOldValue != sNewValue)
                            {
                                if (iPermittedDocSecurity == 1)
                                {
                                    iEnableApply = 1;
                                }
                                EnableApplyButton(iEnableApply);
                            }
                        }
                    }
                    else if (sPropertyFieldName.Equals("DOC_ORIGIN"))
                    {
                        // The origin list depends on iGenealogy_type, which the genealogy branch
                        // updates on each pick.
                        SelectAndSetOriginName();
                    }
                }

                else if (Convert.ToInt32(e.Button.Tag) == 1)
                {
                    // Project clear: the row is marked -2, area and system are blanked, and the
                    // revision series moves to the genealogy's or the default one.
                    if (sPropertyFieldName == "ORDER_ID")
                    {
                        // For example, a key already at -2 leaves Apply alone, while a key of 14
                        // raises it for a user with edit rights.
                        int.TryParse(oSelectedDataRows[0]["KEY_FIELD"].ToString(), out iStoredOrederId);
                        if (!(iStoredOrederId == -2))
                        {
                            if (iPermittedDocSecurity == 1)
                            {
                                iEnableApply = 1;
                            }
                            EnableApplyButton(iEnableApply);
                        }
                        oSelectedDataRows[0]["VALUE"] = string.Empty;
                        // -2 is the marker for a cleared project. The clear path enables Apply
                        // only if the field was not already cleared, so repeated clears do not
                        // count as a change.
                        oSelectedDataRows[0]["KEY_FIELD"] = -2;

                        // The ORDER_ID row is found again by name and the editor is emptied, so
                        // PostEditor does not write the old number back.
                        DataRow[] drOrderID = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_ID'");
                        if (drOrderID.Length != 0)
                        {
                            drOrderID[0]["VALUE"] = string.Empty;
                            drOrderID[0]["KEY_FIELD"] = -2;
                            GridView viewLay1 = (GridView)grdDocProperties.FocusedView;
                            if (viewLay1 != null)
                                ((TextEdit)viewLay1.ActiveEditor).Text = drOrderID[0]["VALUE"].ToString();
                        }


                        // Area and system belong to a project, so clearing the project also clears
                        // them and their descriptions.
                        DataRow[] drArea = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_CODE'");
                        // Area and system keys are set to null and their descriptions blanked, the
                        // same way as in the single-field clears below.
                        if (drArea != null && drArea.Length != 0)
                        {
                            drArea[0]["VALUE"] = string.Empty;
                            drArea[0]["KEY_FIELD"] = null;
                        }

                        DataRow[] drAreaDesc = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION'");
                        if (drAreaDesc != null && drAreaDesc.Length != 0)
                        {
                            drAreaDesc[0]["VALUE"] = string.Empty;
                            drAreaDesc[0]["KEY_FIELD"] = null;
                        }
                        DataRow[] drSchedule = oDsProperties.Tables[0].Select("FIELD_NAME='SYSTEM_CODE'");
                        if (drSchedule != null && drSchedule.Length != 0)
                        {
                            drSchedule[0]["VALUE"] = string.Empty;
                            drSchedule[0]["KEY_FIELD"] = null;
                        }

                        DataRow[] drOrderSchDesc = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION'");
                        if (drOrderSchDesc != null && drOrderSchDesc.Length != 0)
                        {
                            drOrderSchDesc[0]["VALUE"] = string.Empty;
                            drOrderSchDesc[0]["KEY_FIELD"] = null;
                        }
                        // Reset the new revision series before looking it up from the genealogy.
                        // Without a genealogy selected, it stays -1.
                        iNewRevId = -1;

                        // With no project left, the revision series comes from the selected
                        // genealogy, or from the default series when the genealogy has none.
                        if (iSelectedGenoKey > 0)
                        {
                            // The series is looked up for the genealogy chosen in this session or
                            // loaded with the document.
                            iRetValue = oDT.GetGenealogyRevisionSeries(iSelectedGenoKey, ref iNewRevId, ref oDsDocRevSeries, ref sAddDocAccess);
                            if (iRetValue > 0)
                            {
                                if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                {
                                    // The current internal number is mapped into the candidate
                                    // series the same way as in the genealogy change path.
                                    DataRow[] drRev = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                    if (drRev.Length != 0)
                                    {
                                        int.TryParse(drRev[0]["KEY_FIELD"].ToString(), out iTempRevID);
                                    }
                                    //Attribute newly addition in SP
                                    DataRow[] drToChkDefault = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iTempRevID);
                                    // No match shows the message and returns. The cleared project,
                                    // area and system keep their new values, but the common tail
                                    // is skipped.
                                    if (drToChkDefault.Length != 0)
                                    {
                                        // Only when the candidate series differs from the stored
                                        // one is the user asked, through a dialog that can
                                        // remember its answer, whether to move the revision values
                                        // to it.
                                        if (oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString())
                                        {
                                            iRetValue = oDocTool.ShowRememberMessage(bRemMsg, Enumerators.MessagesDialog.MessageType.InvalidAttToGenoChange, ref bMsgFlag);
                                            if (iRetValue < 0) throw new Exception("Error Occurred");
                                            if (bMsgFlag)
                                            {
                                                if (drRev.Length != 0)
                                                {
                                                    drRev[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                    drRev[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                }

                                                DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                if (drDocStatus.Length != 0)
                                                {
                                                    // The user revision number is also moved only while
                                                    // no lifecycle status is set. A set status drives
                                                    // the user revision through its own series instead.
                                                    if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                    {
                                                        drRev = null;
                                                        drRev = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                        if (drRev.Length != 0)
                                                        {
                                                            drRev[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                            drRev[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                            // iLcsRevSeriesId follows the new series only when
                                                            // the document already had a user revision id.
                                                            if (iOldUserRevID > 0)
                                                                iLcsRevSeriesId = iNewRevId;
                                                        }

                                                        iCurrentRevId = iNewRevId;
                                                    }

                                                }
                                                oDsProperties.AcceptChanges();
                                                // The new series id is read from REVISION_SERIES_ID,
                                                // the column this lookup returns.
                                                int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                            }
                                            else
                                            {
                                                // Declining the dialog keeps the stored series, and
                                                // iNewRevId is set to it so a later save does not
                                                // switch series.
                                                int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                iNewRevId = iNewRevSeriesID;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_2048"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                }
                                else
                                {
                                    // The genealogy has no series of its own, so the default
                                    // series is mapped with the same rules.
                                    iRetValue = oDT.DefaultRevisionSeries(ref oDsDocRevSeries);
                                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] drRev = oDsProperties.Tables[0].Select("FIELD_NAME='REV_NO_VALUE'");
                                        if (drRev.Length != 0)
                                        {
                                            int.TryParse(drRev[0]["KEY_FIELD"].ToString(), out iTempRevID);
                                        }
                                        //Attribute newly addition in SP
                                        DataRow[] drToChkDefault = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO=" + iTempRevID);
                                        if (drToChkDefault.Length != 0)
                                        {
                                            // The default series id comes from the matched row,
                                            // because this call returns no id by reference.
                                            iNewRevId = Convert.ToInt32(drToChkDefault[0]["REV_SERIES_ID"].ToString());
                                            if (oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString())
                                            {
                                                iRetValue = oDocTool.ShowRememberMessage(bRemMsg, Enumerators.MessagesDialog.MessageType.InvalidAttToGenoChange, ref bMsgFlag);
                                                if (iRetValue < 0) throw new Exception("Error Occurred");
                                                if (bMsgFlag)
                                                {
                                                    if (drRev.Length != 0)
                                                    {
                                                        drRev[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                        drRev[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                    }

                                                    DataRow[] drDocStatus = oDsProperties.Tables[0].Select("FIELD_NAME='STATUS_DESC'");
                                                    if (drDocStatus.Length != 0)
                                                    {
                                                        if (drDocStatus[0]["VALUE"].ToString() == string.Empty)
                                                        {
                                                            drRev = null;
                                                            drRev = oDsProperties.Tables[0].Select("FIELD_NAME='USER_REV_NO_VALUE'");
                                                            if (drRev.Length != 0)
                                                            {
                                                                drRev[0]["VALUE"] = drToChkDefault[0]["EXTERNAL_REV_NO"];
                                                                drRev[0]["KEY_FIELD"] = drToChkDefault[0]["INTERNAL_REV_NO"];
                                                                if (iOldUserRevID > 0)
                                                                    iLcsRevSeriesId = iNewRevId;
                                                            }

                                                            iCurrentRevId = iNewRevId;
                                                        }

                                                    }

                                                    oDsProperties.AcceptChanges();
                                                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                }
                                                else
                                                {
                                                    int.TryParse(oDocDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iNewRevSeriesID);
                                                    iNewRevId = iNewRevSeriesID;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The current internal number has no entry in the
                                            // default series, so the handler stops before the
                                            // common tail.
                                            MessageBox.Show(MsgManager.GetMessage("M_2048"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    else if (sPropertyFieldName.ToUpper().Equals("AREA_CODE"))
                    {
                        // Clearing an area or system empties the code, sets KEY_FIELD to null, and
                        // clears the matching description row.
                        DataRow[] drArea = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_CODE'");
                        if (drArea != null && drArea.Length != 0)
                        {
                            // The area key is set to null and the editor emptied, so posting the
                            // editor keeps the cell blank.
                            drArea[0]["VALUE"] = string.Empty;
                            drArea[0]["KEY_FIELD"] = null;
                            ((TextEdit)grdviewDoc.ActiveEditor).Text = string.Empty;
                        }

                        DataRow[] drAreaDesc = oDsProperties.Tables[0].Select("FIELD_NAME='AREA_DESCRIPTION'");
                        if (drAreaDesc != null && drAreaDesc.Length != 0)
                        {
                            drAreaDesc[0]["VALUE"] = string.Empty;
                            drAreaDesc[0]["KEY_FIELD"] = null;
                        }
                    }
                    else if (sPropertyFieldName.ToUpper().Equals("SYSTEM_CODE"))
                    {
                        DataRow[] drSchedule = oDsProperties.Tables[0].Select("FIELD_NAME='SYSTEM_CODE'");
                        if (drSchedule != null && drSchedule.Length != 0)
                        {
                            // Same pattern for the system: key null, editor emptied, and the
                            // description row blanked next.
                            drSchedule[0]["VALUE"] = string.Empty;
                            drSchedule[0]["KEY_FIELD"] = null;
                            ((TextEdit)grdviewDoc.ActiveEditor).Text = string.Empty;
                        }
                        DataRow[] drOrderSchDesc = oDsProperties.Tables[0].Select("FIELD_NAME='ORDER_SYSTEM_DESCRIPTION'");
                        if (drOrderSchDesc != null && drOrderSchDesc.Length != 0)
                        {
                            drOrderSchDesc[0]["VALUE"] = string.Empty;
                            drOrderSchDesc[0]["KEY_FIELD"] = null;
                        }
                    }
                   
                    else if (sPropertyFieldName.ToUpper().Equals("INT_APPR_STATUS_CODE"))
                    {
                        // Clearing the internal status also blanks its description. The status key
                        // is stored as an empty string, not null.
                        oSelectedDataRows[0]["VALUE"] = string.Empty;
                        oSelectedDataRows[0]["KEY_FIELD"] = string.Empty;
                        DataRow[] drSchedule = oDsProperties.Tables[0].Select("FIELD_NAME='INTR_STAT_DESC'");
                        if (drSchedule.Length != 0)
                        {
                            drSchedule[0]["VALUE"] = string.Empty;
                        }
                        GridView viewLay2 = (GridView)grdDocProperties.FocusedView;
                        if (viewLay2 != null)
                            ((TextEdit)viewLay2.ActiveEditor).Text = drSchedule[0]["VALUE"].ToString();
                    }



                    else if (sPropertyFieldName == "REPLAY_EXPECTED_FROM" || sPropertyFieldName == "REPLY_RECEIVED_BY" || sPropertyFieldName == "TO_BE_REPLIED_BY")
                    {
                        // Both columns become empty strings, and this clear does not call
                        // EnableApplyButton.
                        oSelectedDataRows[0]["VALUE"] = string.Empty;
                        oSelectedDataRows[0]["KEY_FIELD"] = string.Empty;
                    }

                    else if (sPropertyFieldName.Equals("DOC_ORIGIN"))
                    {
                        // ClearOriginName enables Apply by itself. The editor is emptied only when
                        // there is an active editor.
                        ClearOriginName();
                        if (grdDocProperties.FocusedView != null && grdDocProperties.FocusedView.ActiveEditor != null) 
                            ((TextEdit)grdDocProperties.FocusedView.ActiveEditor).Text = string.Empty;
                    }
                }
                // Accept, post the active editor and refresh the grid after every branch. This
                // keeps the grid showing the edited rows, and later RowState checks start from the
                // values just set.
                oDsProperties.AcceptChanges();
                grdDocProperties.MainView.PostEditor();
                grdDocProperties.MainView.RefreshData();
                // bClientUpdated is set only when a different project was picked in this click.
                // Picking the same project leaves the custom list values untouched.
                if (bClientUpdated)
                {
                    // The remap needs at least one property row. Otherwise nothing is rebuilt.
                    if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[0].Rows.Count > 0)
                    {
                        // Set from the ORDER_ID row during the loop. While it is 0, custom list
                        // rows are passed over.
                        int iLovOrderId = 0;
                        string[] sCharValues = null;
                        DataRow[] dr = null;
                        DataTable dtLov = new DataTable();
                        DataTable dtFinalLov = new DataTable();
                        string sLovDisplay = string.Empty;
                        string sCharValue = string.Empty;
                        string sUpdatedIds = string.Empty;
                        string sUpdatedValues = string.Empty;
                        // Raised only when the new project defines this field for the row's class.
                        bool bRows = false;


                        // Rebuild the value of every list-of-values custom field after the project
                        // changes, because each list is scoped to a project and class. The loop
                        // relies on the ORDER_ID row coming before the CHAR_ rows in the
                        // properties table. Until that row is reached, iLovOrderId stays 0 and
                        // CHAR_ rows are skipped.
                        for (int i = 0; i < oDsProperties.Tables[0].Rows.Count; i++)
                        {
                            if (oDsProperties.Tables[0].Rows[i]["FIELD_NAME"].ToString() == "ORDER_ID")
                            {
                                // Convert.ToInt32 throws on an empty key. After a project pick the
                                // key holds the new project id.
                                iLovOrderId = Convert.ToInt32(oDsProperties.Tables[0].Rows[i]["KEY_FIELD"].ToString());
                            }
                            if (iLovOrderId > 0 && oDsProperties.Tables[0].Rows[i]["FIELD_NAME"].ToString().StartsWith("CHAR_") && oDsProperties.Tables[0].Rows[i]["IS_LOV"].ToString() == "1")
                            {


                                // The stored VALUE holds the picked display texts joined by
                                // commas. For example, "Pump,Valve" splits into two entries that
                                // are then looked up again in the new project's list.
                                sCharValues = oDsProperties.Tables[0].Rows[i]["VALUE"].ToString().Split(',');
                                // An empty VALUE splits into one empty entry, which becomes IN
                                // ('') and matches only an empty display text.
                                if (sCharValues != null && sCharValues.Length != 0)
                                {
                                    // Every buffer is reset per field, so ids or texts from one
                                    // field never carry into the next.
                                    sLovDisplay = string.Empty;
                                    sCharValue = string.Empty;
                                    sUpdatedIds = string.Empty;
                                    sUpdatedValues = string.Empty;
                                    bRows = false;

                                    dtLov = new DataTable();
                                    dtFinalLov = new DataTable();

                                    // For example, "Pump,Valve" builds a quoted filter list of
                                    // 'Pump','Valve' and a plain text of Pump,Valve.
                                    for (int j = 0; j < sCharValues.Length; j++)
                                    {

                                        if (sLovDisplay == "")
                                        {
                                            // Each display text is quoted, with embedded single
                                            // quotes doubled, so it can sit inside the IN (...)
                                            // list of a DataTable.Select filter. For example,
                                            // O'Ring becomes 'O''Ring'.
                                            sLovDisplay = "'" + sCharValues[j].ToString().Replace("'", "''") + "'";
                                            // sCharValue rebuilds the comma-joined text.
                                            sCharValue = sCharValues[j].ToString();
                                        }
                                        else
                                        {
                                            sLovDisplay = sLovDisplay + ",'" + sCharValues[j].ToString().Replace("'", "''") + "'";
                                            sCharValue = sCharValue + "," + sCharValues[j].ToString();
                                        }
                                    }
                                    dr = null;
                                    // First check that the new project defines this field for this
                                    // class at all. Only then is the value remapped. If the
                                    // project has no such list, the field keeps its current text
                                    // and ids.
                                    dr = oDsLovMaster.Tables[0].Select("ORDER_ID = " + iLovOrderId + " AND  CLASS_ID=" + oDsProperties.Tables[0].Rows[i]["CLASS_ID"] + " AND FIELD_NAME='" + oDsProperties.Tables[0].Rows[i]["FIELD_NAME"] + "'");
                                    // A field with no list for the new project keeps its VALUE and
                                    // KEY_FIELD unchanged.
                                    if (dr != null && dr.Length != 0)
                                    {
                                        bRows = true;
                                    }
                                    if (iLovOrderId > 0 & bRows)
                                    {
                                        dr = null;
                                        // Only display texts that also exist in the new project's
                                        // list survive. A text the new project lacks is dropped
                                        // from both VALUE and KEY_FIELD.
                                        dr = oDsLovMaster.Tables[0].Select("ORDER_ID = " + iLovOrderId + " AND  CLASS_ID=" + oDsProperties.Tables[0].Rows[i]["CLASS_ID"] + " AND FIELD_NAME='" + oDsProperties.Tables[0].Rows[i]["FIELD_NAME"] + "' AND LOV_DISPLAY in (" + sLovDisplay + ")");
                                        if (dr != null && dr.Length != 0)
                                        {
                                            // CopyToDataTable throws on an empty row set, and the
                                            // length check above rules that out.
                                            dtLov = dr.CopyToDataTable<DataRow>();
                                            // Sort the matches by display text so the rebuilt id
                                            // list and value list stay in the same, repeatable
                                            // order.
                                            dtLov.DefaultView.Sort = "LOV_DISPLAY";
                                            // ToTable applies the sort and returns a copy in
                                            // sorted order.
                                            dtFinalLov = dtLov.DefaultView.ToTable();
                                            // For example, matches Valve with id 8 and Pump with
                                            // id 3 sort to Pump then Valve, giving VALUE
                                            // "Pump,Valve" and KEY_FIELD "3,8".
                                            for (int p = 0; p < dtFinalLov.Rows.Count; p++)
                                            {
                                                if (dr[p].ToString().Trim().Length > 0)
                                                {
                                                    if (sUpdatedIds == "")
                                                    {
                                                        sUpdatedIds = dtFinalLov.Rows[p]["LOV_ID"].ToString();
                                                        sUpdatedValues = dtFinalLov.Rows[p]["LOV_DISPLAY"].ToString();
                                                    }
                                                    else
                                                    {
                                                        sUpdatedIds = sUpdatedIds + "," + dtFinalLov.Rows[p]["LOV_ID"].ToString();
                                                        sUpdatedValues = sUpdatedValues + "," + dtFinalLov.Rows[p]["LOV_DISPLAY"].ToString();
                                                    }
                                                }
                                            }
                                        }


                                        // VALUE and KEY_FIELD are written together so the n-th
                                        // display text always pairs with the n-th LOV_ID. If
                                        // nothing matched, both become empty strings.
                                        oDsProperties.Tables[0].Rows[i]["VALUE"] = sUpdatedValues;
                                        oDsProperties.Tables[0].Rows[i]["KEY_FIELD"] = sUpdatedIds;
                                    }
                                }

                            }


                        }
                    }
                }

                
            }
            catch (Exception ex)
            {
                // Every error in the handler, including the validation errors thrown on purpose
                // above, ends here as a message box. The grid keeps whatever row edits were
                // already made.
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

            }
            finally
            {

            }
        }
            #region Origin and number helpers

        /// <summary>
        /// Blanks VALUE and KEY_FIELD of the DOC_ORIGIN row and enables Apply without checking
        /// iPermittedDocSecurity. With no DOC_ORIGIN row it returns without enabling Apply.
        /// </summary>
        private void ClearOriginName()
        {
            DataRow[] oDr = oDsProperties.Tables[0].Select("FIELD_NAME='DOC_ORIGIN'");
            if (oDr.Length == 0) return;
            oDr[0]["VALUE"] = string.Empty;
            oDr[0]["KEY_FIELD"] = string.Empty;
            EnableApplyButton(1);
        }

        /// <summary>
        /// Lets the user pick the origin of the genealogy's origin type and writes it to the
        /// DOC_ORIGIN row.
        /// </summary>
        private void SelectAndSetOriginName()
        {
            string sOriginName = string.Empty;
            int iOriginCode = -1;
            // The genealogy origin type is passed in, and the chosen name and code come back
            // through the two refs.
            oTools.oIShowObj.SelectOriginName(iGenealogy_type, ref sOriginName, ref iOriginCode);
            // Only when both defaults survive, -1 and an empty name, is the pick treated as
            // cancelled. For example, a name with a code of -1 is still written.
            if (iOriginCode < 0 && sOriginName.Length == 0) return;
            DataRow[] oDr = oDsProperties.Tables[0].Select("FIELD_NAME='DOC_ORIGIN'");
            if (oDr.Length == 0) return;
            oDr[0]["VALUE"] = sOriginName;
            oDr[0]["KEY_FIELD"] = iOriginCode;
            // Apply is enabled for any written origin, with no edit-rights check.
            EnableApplyButton(1);
        }

        /// <summary>
        /// Keeps the origin type of the genealogy the document had before it is changed.
        /// </summary>
        private void SetGenoOriginType()
        {
            // Must be called before iGenealogy_type is overwritten for a new genealogy, so that
            // iGen_type_Load keeps the loaded type for the vendor check.
            iGen_type_Load = iGenealogy_type;
        }

        /// <summary>
        /// Generates the document number and puts it in the DOC_NO row; rsErr holds the reason
        /// when none could be made.
        /// </summary>
        private void DisplayDocumentNumber(ref string rsErr)
        {
            string sDocumentNumber = string.Empty;
            // Emptied first, so the caller's length test sees only this call's message.
            rsErr = string.Empty;
            // Success needs both a result of 1 and a non-empty number. A result of 1 with an empty
            // number returns quietly, and the caller then shows nothing.
            if (GenerateCorrespondenceDocumentNumber(false, ref sDocumentNumber, ref rsErr) != 1 || sDocumentNumber.Length == 0) return;
            DataRow[] oDr = oDsProperties.Tables[0].Select("FIELD_NAME='DOC_NO'");
            if (oDr.Length == 0) return;
            oDr[0]["VALUE"] = sDocumentNumber;
            // Both columns hold the generated number text, and Apply is enabled with no
            // edit-rights check.
            oDr[0]["KEY_FIELD"] = sDocumentNumber;
            EnableApplyButton(1);
        }

        /// <summary>
        /// riConfigDocFlg: the number template of the document (0 or less when none);
        /// riDocNumAutoGen: 1 when numbers are generated automatically (CONFIG_DOC).
        /// </summary>
        private void EnableNumGenButton(ref int riConfigDocFlg, ref int riDocNumAutoGen, ref string rsErr)
        {
            // Runs before the two fields are read, and any error text goes into rsErr.
            CheckAutoRefNoGenerationCSettings(ref rsErr);
            // The flag becomes 1 when bDocNoBasedonCsetting is true and 0 otherwise.
            riDocNumAutoGen = bDocNoBasedonCsetting ? 1 : 0;
            // Copies the template id as it stands after the settings check.
            riConfigDocFlg = iDocNumberTemplateId;
        }

        #endregion
    }
}
