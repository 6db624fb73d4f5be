/*
 * Decides, each time the property grid's focused row changes, which editor the VALUE column gets
 * and whether the row may be edited. It bases this on the row's FIELD_NAME, the user's security
 * rights, whether an old revision is shown, and the state of OK and Apply. The focus handler sorts
 * a field into a group and locks the grid. It then reopens the grid through SelectEditor, or
 * through SelectCharEditor for CHAR_ custom properties, when the group's rules allow. Shared form
 * fields such as iPermittedDocSecurity, iUpdateApprovalStatusCode and iCalledForOldRev carry the
 * rights and modes these checks read, and oDsProperties holds the property rows that the filter,
 * group expansion and blanking helpers work on. Smaller helpers read area and system ids from the
 * grid, set the Apply button, collect chosen custom list values into oDtSelectedLOVs and open the
 * custom value list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using WSecurity;
using System.Data.OleDb;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.ServiceProcess;
using System.Data.SqlClient;

namespace Document
{
    /// <summary>
    /// Represents the form for displaying document details and depending on the various conditions the document data can be edited by the user.
    /// </summary>
    public partial class frmDocDetails : Form
    {
        #region Functions

        /// <summary>
        /// When the focusedrow is changed over, the control over various fields within the control is going to be determined as per the users access rights.
        /// </summary>
        private void grdviewDoc_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // sErrorMsg collects messages from the security checks. bAllowEdit starts true and
            // turns false only when the revision-overwrite check below refuses access; it is then
            // passed on to SelectEditor.
            string sErrorMsg = string.Empty;
            bool bAllowEdit = true;
            try
            {
                oSelectedRow = new int[100];

                //Get the selected datarow depending upon the selected gridrow
                oSelectedRow = (grdDocProperties.FocusedView as ColumnView).GetSelectedRows();

                if (oSelectedRow.Length > 0)
                {

                    // The document's security is loaded on a focus change while bCheckedSecurity
                    // is false, before any rule below reads iPermittedDocSecurity or the other
                    // rights.
                    if (!bCheckedSecurity)
                        GetSecurityForDocument(ref sErrorMsg);

                    oSelectedDataRows = new DataRow[oSelectedRow.Length];
                    oSelectedDataRows[0] = (grdDocProperties.FocusedView as ColumnView).GetDataRow(oSelectedRow[0]);

                    if (oSelectedDataRows == null || oSelectedDataRows.Length == 0 || oSelectedDataRows[0] == null)
                        return;

                    //Setting value as null for Column edit when user is changing focused row
                    grdviewDoc.Columns["VALUE"].ColumnEdit = null;
                    // Each focus change starts from a cleared VALUE editor and an editable grid,
                    // so the previous row's settings do not carry over; the branches below lock it
                    // again as needed.
                    grdviewDoc.OptionsBehavior.ReadOnly = false;

                    if (oSelectedDataRows != null && oSelectedDataRows.Length > 0 && oSelectedDataRows[0] != null)
                    {
                        // Custom properties are recognised by the CHAR_ prefix and handled apart
                        // from all other rules. With iPermittedDocSecurity 1 they get their own
                        // editor, otherwise the grid is locked, and in both cases the method ends
                        // here.
                        if (oSelectedDataRows[0]["FIELD_NAME"].ToString().StartsWith("CHAR_"))
                        {
                            if (iPermittedDocSecurity == 1)
                            {
                                SelectCharEditor(oSelectedDataRows, ref sErrorMsg);
                            }
                            else
                            {
                                grdviewDoc.OptionsBehavior.ReadOnly = true;
                            }
                            return;
                        }
                    }

                    if (oSelectedDataRows != null && oSelectedDataRows.Length > 0 && oSelectedDataRows[0] != null)
                    {
                        // Any field whose name contains REV_NO, such as REV_NO_VALUE, needs the
                        // revision-overwrite right. The grid is locked only when the check fails
                        // and also returns a message. A failed check with an empty message takes
                        // the else branch, which opens the row only when OK or Apply is enabled.
                        if (oSelectedDataRows[0]["FIELD_NAME"].ToString().Contains("REV_NO"))
                        {
                            if (oCsecurity == null)
                                oCsecurity = new CSecurity(ref oTools);

                            bSecurity = false;
                            // bSecurity is a form field, so this result stays on the form after
                            // the handler returns.
                            bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, CSecurity.SecurityAccess.DOC_OVERWRITE_REVISION, ref sErrorMsg);
                            if (!bSecurity && (sErrorMsg != string.Empty))
                            {
                                grdviewDoc.OptionsBehavior.ReadOnly = true;
                                gridColumn10.OptionsColumn.AllowEdit = false;
                                bAllowEdit = false;
                            }
                            else
                            {
                                if (btnOk.Enabled || btnApply.Enabled)
                                {
                                    grdviewDoc.OptionsBehavior.ReadOnly = false;
                                    gridColumn10.OptionsColumn.AllowEdit = true;
                                    bAllowEdit = true;
                                }
                            }
                        }
                        else
                        {
                            //Deny changing the general info when opened for an old revision
                            if ((btnOk.Enabled || btnApply.Enabled) && !iCalledForOldRev)
                            {
                                // Other fields open here only when the dialog can save and no old
                                // revision is shown. These settings are provisional, since the
                                // grid is locked again before the field groups are checked.
                                grdviewDoc.OptionsBehavior.ReadOnly = false;
                                gridColumn10.OptionsColumn.AllowEdit = true;
                                bAllowEdit = true;
                            }
                        }
                    }


                    // iCtrlNo sorts the field into a rule group: 3 for approval and client fields,
                    // 5 for external agency receipt fields, 6 for correspondence fields. It stays
                    // -1 for everything else, which falls to the general rule at the end.
                    int iCtrlNo = -1;
                    if (oSelectedDataRows != null && oSelectedDataRows.Length > 0 && oSelectedDataRows[0] != null)
                    {
                        //If form form is being called from old revision 
                        if (iCalledForOldRev)
                        {
                            // On an old revision these identity and lifecycle fields stay locked
                            // for every user, admins included, and the handler stops without
                            // choosing an editor.
                            if (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("DOC_NO") ||
                               oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("GENEALOGY_STRING") ||
                               oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("NO_OF_SHEETS") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("ORDER_ID") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REV_NO_VALUE") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("SHEET_NO") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("SHT_DESC") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("VERSION_NO") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("ORDER_DESCRIPTION") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("ORIGINAL_F_NAME") ||
                             oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("DOC_STATUS") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("END_OF_LIFE") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("IS_PUBLISHED") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("AUTOCAD_SPACE") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("TEMPLATE_NAME") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("DOC_ORIGIN_TYPE") ||
                              oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("DOC_ORIGIN"))
                            {
                                grdviewDoc.OptionsBehavior.ReadOnly = true;

                                return;
                            }
                        }

                        // From here the grid is locked by default. Each group below unlocks it
                        // only through SelectEditor or by setting column options directly, so a
                        // path that does nothing leaves the row read-only.
                        grdviewDoc.OptionsBehavior.ReadOnly = true;

                        if ((oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("APR_REQ_DESC") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CLIENT_CODE") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("APP_STAT_CODE") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("DESCRIPTION") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CLIENT_REF") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("RECIVE_BACK_ON")) ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REV_REQ"))
                            iCtrlNo = 3;

                        if (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("EXT_AGENCY_TRN_NO") || oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("EXT_AGENCY_TRN_RCPT_DATE"))
                            iCtrlNo = 5;
                        if (oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("MAIL_DIRECTION") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REPLY_REQUIRED") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("EXPECTED_REPLY_RECEIPT_DATE") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("EXPECTED_REPLY_DATE") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("TO_BE_REPLIED_BY") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REPLY_RECEIVED_BY") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REPLAY_EXPECTED_FROM") ||
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("LETTER_DATE") ||     //Added On 05-06-2012
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CORR_ISSUE_DATE") || //Added On 05-06-2012
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("REPLAY_RECEIPT_DATE") || //Added On 05-06-2012
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CORR_RECEIPT_DATE") || //Added On 05-06-2012
                            oSelectedDataRows[0]["FIELD_NAME"].ToString().Equals("CORRESPONDENCE_REF_NO"))
                        {
                            // Correspondence fields load the approval-status rights too, as the
                            // approval group does below, only while bUpdateApprovalStatusCode is
                            // still false.
                            iCtrlNo = 6;
                            if (!bUpdateApprovalStatusCode)
                                UpdateApprovalStatusCode();
                        }
                    }

                    if (iCtrlNo == 3)
                    {
                        // Approval fields are checked for a current revision, or for an admin on
                        // an old one; a non-admin on an old revision is locked.
                        if (iCalledForOldRev == false || (oTools.bAdminGroupUser == true))
                        {
                            if (!bUpdateApprovalStatusCode)
                                UpdateApprovalStatusCode();

                            // For every approval field except APR_REQ_DESC, the approval-status
                            // right (iUpdateApprovalStatusCode 1) opens the editor unless the form
                            // serves a task (iCalledForTask 1). REV_REQ is additionally locked
                            // once iRevRequiredSelected is 1.
                            if (oSelectedDataRows[0]["FIELD_NAME"].ToString() != "APR_REQ_DESC")
                            {
                                if (iUpdateApprovalStatusCode == 1)
                                {
                                    // Updated on 22 JAN 2010 for task 2426
                                    if (iCalledForTask != 1)
                                    {
                                        // Both the following conditions are for task no 2426
                                        if (oSelectedDataRows[0]["FIELD_NAME"].ToString() == "REV_REQ")
                                        {
                                            if (iRevRequiredSelected != 1)
                                            {
                                                SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                            }
                                            else
                                                grdviewDoc.OptionsBehavior.ReadOnly = true;
                                        }
                                        else
                                        {
                                            SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                        }
                                    }
                                    else
                                        grdviewDoc.OptionsBehavior.ReadOnly = true;
                                }
                                else
                                {
                                    // Without the approval-status right, two routes remain, and
                                    // both also need iPermittedDocSecurity 1. One is a document in
                                    // a customer workspace with bCanUpdateStatus; the other is
                                    // CLIENT_REF or RECIVE_BACK_ON when iEditClientRefNo is 1. If
                                    // the first route's flags are set but the document right is
                                    // missing, nothing is changed and the row stays locked.
                                    if (iIsInCustomerWorkspace == 1 && bCanUpdateStatus)
                                    {
                                        if (iPermittedDocSecurity == 1)
                                            SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                    }
                                    else if (iEditClientRefNo == 1 && (oSelectedDataRows[0]["FIELD_NAME"].ToString() == "CLIENT_REF" || oSelectedDataRows[0]["FIELD_NAME"].ToString() == "RECIVE_BACK_ON"))
                                    {
                                        if (iPermittedDocSecurity == 1)
                                            SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg); 
                                    }
                                    else
                                        grdviewDoc.OptionsBehavior.ReadOnly = true;
                                }
                            }
                            else if (iPermittedDocSecurity == 1 || iUpdateApprovalStatusCode == 1)
                            {
                                // APR_REQ_DESC opens with either the document right or the
                                // approval-status right; with neither, the grid stays locked.
                                SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                            }
                        }
                        else if (iCalledForOldRev)
                        {
                            grdviewDoc.OptionsBehavior.ReadOnly = true;
                        }
                    }
                    else if (iCtrlNo == 5)
                    {
                        // External agency fields follow the old-revision rule for non-admins, then
                        // open with the document right. Without that right, UpdateRecieptDetails
                        // is called on every such focus, and iUpdateRcptDetails, read right after
                        // the call, decides.
                        if (iCalledForOldRev && oTools.bAdminGroupUser == false)
                        {
                            grdviewDoc.OptionsBehavior.ReadOnly = true;
                        }
                        else
                        {
                            if (iPermittedDocSecurity == 1)
                            {
                                SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                            }
                            else
                            {
                                UpdateRecieptDetails();
                                if (iUpdateRcptDetails == 1)
                                {
                                    SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                }
                                else
                                {
                                    grdviewDoc.OptionsBehavior.ReadOnly = true;
                                }
                            }
                        }
                    }
                    else if (iCtrlNo == 6)
                    {
                        if (iCalledForOldRev && oTools.bAdminGroupUser == false)
                        {
                            grdviewDoc.OptionsBehavior.ReadOnly = true;
                        }
                        else
                        {
                            int iDocType = 0;
                            // DOC_TYPE comes from the first row of the document details; a missing
                            // or non-numeric value leaves iDocType 0, which keeps SelectEditor
                            // from being called anywhere in this group. A details table with no
                            // rows throws and ends in the error message below.
                            Int32.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);

                            // sPropertyFieldName is a form field that SelectEditor also sets, so
                            // it holds the last focused field name after this handler.
                            sPropertyFieldName = oSelectedDataRows[0]["FIELD_NAME"].ToString();
                            

                            // Reply-dependent fields, such as EXPECTED_REPLY_DATE or
                            // TO_BE_REPLIED_BY, open only when the REPLY_REQUIRED property reads
                            // YES in any letter case with KEY_FIELD 1. For example, VALUE yes with
                            // KEY_FIELD 1 on a DOC_TYPE 2 document gives the field its editor. A
                            // non-numeric KEY_FIELD throws and ends in the error message below.
                            if (sPropertyFieldName != "REPLY_REQUIRED" && sPropertyFieldName != "MAIL_DIRECTION"  && sPropertyFieldName != "LETTER_DATE" && sPropertyFieldName != "CORR_ISSUE_DATE" && sPropertyFieldName != "CORR_RECEIPT_DATE" && sPropertyFieldName != "CORRESPONDENCE_REF_NO")
                            {
                                // Select searches the whole table rather than a filtered view, so
                                // the REPLY_REQUIRED row is found even when the correspondence
                                // filter hides it. When the row is absent, nothing is unlocked.
                                DataRow[] selRow = oDsProperties.Tables[0].Select("FIELD_NAME='REPLY_REQUIRED'");
                                if (selRow.Length > 0)
                                {
                                    if (selRow[0]["VALUE"].ToString() != string.Empty && selRow[0]["VALUE"].ToString().ToUpper().Equals("YES") &&
                                        selRow[0]["KEY_FIELD"].ToString() != string.Empty && Convert.ToInt32(selRow[0]["KEY_FIELD"].ToString()) == 1)
                                    {
                                        if (iDocType == 2)
                                        {
                                            SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                        }

                                        // REPLAY_EXPECTED_FROM is opened whenever the dialog can
                                        // save, whatever the document type. It sets the column
                                        // options and the button editor directly, without going
                                        // through SelectEditor and without touching the grid-wide
                                        // ReadOnly flag.
                                        if (sPropertyFieldName == "REPLAY_EXPECTED_FROM")
                                        {
                                            if (btnOk.Enabled || btnApply.Enabled)
                                            {
                                                grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                                                grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = true;
                                                gridColumn10.OptionsColumn.AllowEdit = true;
                                                rpiButton.ReadOnly = false;
                                                bAllowEdit = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // When no reply is required, the field shows the button
                                        // editor with both the editor and the column locked, so
                                        // its value is visible but cannot be changed.
                                        rpiButton.ReadOnly = true; ;
                                        grdviewDoc.Columns["VALUE"].ColumnEdit = rpiButton;
                                        grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                                        grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                                    }
                                }
                            }
                            else
                            {
                                // CORRESPONDENCE_REF_NO is always locked here. The other main
                                // correspondence fields, such as MAIL_DIRECTION or LETTER_DATE,
                                // open only on a DOC_TYPE 2 document.
                                if(sPropertyFieldName == "CORRESPONDENCE_REF_NO")
                                {
                                        grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                                        grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                                    
                                }
                                if (iDocType == 2 && sPropertyFieldName != "CORRESPONDENCE_REF_NO")
                                {
                                    SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                }
                                else
                                {
                                    grdviewDoc.OptionsBehavior.ReadOnly = true;
                                }
                            }
                        }
                    }
                    else if (iCtrlNo == 0)
                    {
                        return;
                    }
                    else
                    {
                        // The general rule covers fields in no group, including REV_NO ones: it
                        // needs the document right, and non-admins stay locked on an old revision.
                        if (iPermittedDocSecurity == 1)
                        {
                            if (iCalledForOldRev && oTools.bAdminGroupUser == false)
                            {
                                grdviewDoc.OptionsBehavior.ReadOnly = true;
                            }
                            else
                            {
                                // IS_PUBLISHED opens only when the document has a version number
                                // other than 0. A null VERSION_NO also locks it, and a non-numeric
                                // one throws into the error message.
                                if (oSelectedDataRows[0]["FIELD_NAME"].ToString() == "IS_PUBLISHED")
                                {
                                    if (oDocDetails.Tables[0].Rows[0]["VERSION_NO"] != DBNull.Value)
                                    {
                                        if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString()) == 0)
                                        {
                                            grdviewDoc.OptionsBehavior.ReadOnly = true;
                                        }
                                        else
                                            SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                    }
                                    else
                                        grdviewDoc.OptionsBehavior.ReadOnly = true;
                                }
                                else
                                {
                                    // bAllowEdit may be false here after a refused
                                    // revision-overwrite check. SelectEditor still opens the row
                                    // when OK or Apply is enabled, because it treats those as
                                    // alternatives to bAllowEdit.
                                    SelectEditor(oSelectedDataRows, bAllowEdit, ref sErrorMsg);
                                }
                            }
                        }
                        else
                        {
                            grdviewDoc.OptionsBehavior.ReadOnly = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a missing FIELD_NAME or VALUE column or a failed
                // conversion, is shown to the user with the application name as caption. The grid
                // keeps whatever state it had reached.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The function enables or disables the apply button depending on the user's rights and the revision being shown
        /// </summary>
        private void EnableApplyButton(int iEnable_Apply)
        {
            try
            {
                string sErrorMsg = string.Empty;

                if (oCsecurity == null)
                    oCsecurity = new CSecurity(ref oTools);

                bool bHandSecurity = false;
                // A user without the DOC_GENERAL_RECEIVE right loses bHandleOldRevision; this
                // method only ever clears that form flag and never sets it back.
                bHandSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, oTools.LoginName, CSecurity.SecurityAccess.DOC_GENERAL_RECEIVE, ref sErrorMsg);
                if (!bHandSecurity)
                {
                    bHandleOldRevision = false;
                }

                // Apply is enabled only when iEnable_Apply is 1 and the form shows the current
                // revision or may handle an old one. Any other value leaves Apply as it was rather
                // than disabling it.
                if (!iCalledForOldRev || bHandleOldRevision)
                {
                    if (iEnable_Apply == 1)
                    {
                        btnApply.Enabled = true;
                    }
                }

                // For an old revision the admin group alone decides, overriding the step above:
                // admins get Apply and others lose it, whatever iEnable_Apply or
                // bHandleOldRevision say.
                if (iCalledForOldRev)
                {
                    if (oTools.bAdminGroupUser)
                    {
                        btnApply.Enabled = true;
                    }
                    else
                    {
                        btnApply.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and a failure of the logging itself is swallowed, so
                // the button keeps the state it had reached.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document Properties");
                }
                catch { }
            }
        }

        /// <summary>
        /// This function reads the selected Area Code id
        /// </summary>
        private void ValidatingAreaCode(ref int iArea_ID)
        {
            int[] iSelectedRows = new int[100];
            DataTable dtbl = new DataTable();
            DataRow[] dataRowValues = null;

            try
            {
                // The id is read only when the grid has a selection. The lookup itself ignores
                // which row is selected and searches the grid's whole source for the AREA_CODE
                // row.
                if (grdviewDoc.SelectedRowsCount > 0)
                {
                    //Get the selected datarow depending upon the selected gridrow
                    iSelectedRows = (grdDocProperties.FocusedView as ColumnView).GetSelectedRows();
                    if (iSelectedRows == null)
                        return;

                    if (iSelectedRows.Length > 0)
                    {
                        // ToTable copies only the rows visible through the grid's DataView, so an
                        // AREA_CODE row hidden by a row filter, such as the correspondence filter,
                        // is not found.
                        dtbl = (grdDocProperties.FocusedView.DataSource as DataView).ToTable();

                        dataRowValues = dtbl.Select("FIELD_NAME='AREA_CODE'");

                        if (dtbl.Rows.Count > 0 && dataRowValues.Length > 0)
                        {
                            // When the row exists, TryParse writes into the caller's variable even
                            // on failure: a KEY_FIELD of 42 yields 42, while an empty or
                            // non-numeric one yields 0. When the row is missing, the caller's
                            // value is left untouched.
                            Int32.TryParse(dataRowValues[0]["KEY_FIELD"].ToString(), out iArea_ID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, leaving iArea_ID as it was at the point of
                // failure.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// This function reads the selected System Code id
        /// </summary>
        private void ValidatingSystemCode(ref int iSystem_ID)
        {
            int[] iSelectedRows = new int[100];
            DataTable dtbl = new DataTable();
            DataRow[] dataRowValues = null;

            try
            {
                // Works like the area lookup but reads the SYSTEM_CODE row, with the same
                // dependence on the selection and on the view's row filter.
                if (grdviewDoc.SelectedRowsCount > 0)
                {
                    //Get the selected datarow depending upon the selected gridrow
                    iSelectedRows = (grdDocProperties.FocusedView as ColumnView).GetSelectedRows();
                    if (iSelectedRows == null)
                        return;

                    if (iSelectedRows.Length > 0)
                    {
                        dtbl = (grdDocProperties.FocusedView.DataSource as DataView).ToTable();

                        dataRowValues = dtbl.Select("FIELD_NAME='SYSTEM_CODE'");

                        if (dtbl.Rows.Count > 0 && dataRowValues.Length > 0)
                        {
                            // KEY_FIELD 7 gives 7, and a blank or non-numeric value gives 0,
                            // overwriting the caller's value; a missing SYSTEM_CODE row leaves
                            // iSystem_ID unchanged.
                            Int32.TryParse(dataRowValues[0]["KEY_FIELD"].ToString(), out iSystem_ID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        #endregion
            #region Property editors

        /// <summary>
        /// Gives the focused property row its editor by DATA_TYPE (a number, a date, otherwise
        /// text; a list value opens through the button editor) and opens it for editing when
        /// bAllowEdit or Apply/OK are available.
        /// </summary>
        private void SelectEditor(DataRow[] roSelectedRows, bool bAllowEdit, ref string rsErr)
        {
            try
            {
                // Only the first row is used; a missing row returns without touching the grid, so
                // it keeps its current state.
                if (roSelectedRows == null || roSelectedRows.Length == 0 || roSelectedRows[0] == null) return;
                DataRow oDr = roSelectedRows[0];
                sPropertyFieldName = oDr["FIELD_NAME"].ToString();
                // Each attribute is read only if its column exists. IS_EDITABLE defaults to 1 when
                // the column is missing or empty, but an unparsable value becomes 0 and locks the
                // row; the other attributes default to 0.
                int iDataType = 0, iIsLov = 0, iIsEditable = 1, iSize = 0;
                if (oDr.Table.Columns.Contains("DATA_TYPE")) int.TryParse(oDr["DATA_TYPE"].ToString(), out iDataType);
                if (oDr.Table.Columns.Contains("IS_LOV")) int.TryParse(oDr["IS_LOV"].ToString(), out iIsLov);
                if (oDr.Table.Columns.Contains("IS_EDITABLE") && oDr["IS_EDITABLE"].ToString().Length > 0) int.TryParse(oDr["IS_EDITABLE"].ToString(), out iIsEditable);
                if (oDr.Table.Columns.Contains("DATA_SIZE")) int.TryParse(oDr["DATA_SIZE"].ToString(), out iSize);

                // a document property's date is DATA_TYPE 2 (number 1), a custom property's 3 (number 2)
                int iDate = sPropertyFieldName.StartsWith("CHAR_") ? 3 : 2;
                // A list of values wins over the data type, so IS_LOV 1 always uses the button
                // editor. Otherwise, DATA_TYPE 2 gives a date editor for a document property but a
                // numeric one for a CHAR_ property, and any other type falls back to text.
                if (iIsLov == 1)
                    grdviewDoc.Columns["VALUE"].ColumnEdit = rpiButton;
                else if (iDataType == iDate - 1)
                    grdviewDoc.Columns["VALUE"].ColumnEdit = rpiNumeric;
                else if (iDataType == iDate)
                    grdviewDoc.Columns["VALUE"].ColumnEdit = rpiDate;
                else
                {
                    // rpiText is one editor shared by all text rows, so a row with no DATA_SIZE
                    // keeps the MaxLength left by the last row that set one.
                    if (iSize > 0) rpiText.MaxLength = iSize;
                    grdviewDoc.Columns["VALUE"].ColumnEdit = rpiText;
                }

                // Editing needs all three conditions: IS_EDITABLE 1, then bAllowEdit or an enabled
                // OK or Apply, then a current revision or an admin user. For example, a non-admin
                // on an old revision is locked even with IS_EDITABLE 1 and Apply enabled.
                bool bEdit = iIsEditable == 1 && (bAllowEdit || btnOk.Enabled || btnApply.Enabled) && (!iCalledForOldRev || oTools.bAdminGroupUser);
                grdviewDoc.OptionsBehavior.ReadOnly = !bEdit;
                // The grid, the VALUE column and the button editor are set together, so a state
                // left by an earlier row is fully replaced.
                grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = bEdit;
                grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = !bEdit;
                rpiButton.ReadOnly = !bEdit;
            }
            catch (Exception ex)
            {
                // The message goes back to the caller through rsErr and the exception is logged;
                // no dialog is shown here.
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SelectEditor", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Collects the list values chosen for the custom properties (CHAR_VALUE holds them comma
        /// separated) into oDtSelectedLOVs, which the update reads.
        /// </summary>
        private void getSelectedCustomChars()
        {
            // The table is created once and its columns are added only when it has none, so
            // readers keep the same instance; its rows are cleared on each call.
            if (oDtSelectedLOVs == null) oDtSelectedLOVs = new DataTable();
            oDtSelectedLOVs.Clear();
            if (oDtSelectedLOVs.Columns.Count == 0)
            {
                oDtSelectedLOVs.Columns.Add("CLASS_ID", typeof(int));
                oDtSelectedLOVs.Columns.Add("CHAR_ID", typeof(int));
                oDtSelectedLOVs.Columns.Add("LOV_ID", typeof(string));
            }
            // Without custom values the table is left empty rather than holding the previous
            // selection.
            if (oDsCustomCharValues == null || oDsCustomCharValues.Tables.Count == 0 || !oDsCustomCharValues.Tables[0].Columns.Contains("CHAR_VALUE")) return;
            foreach (DataRow oDr in oDsCustomCharValues.Tables[0].Rows)
            {
                // Each comma-separated item becomes one row carrying its property's class and char
                // ids. CHAR_VALUE "12, 15,,20" gives three rows with LOV_ID 12, 15 and 20, since
                // empty items are dropped and spaces trimmed; LOV_ID is kept as text.
                foreach (string sLov in oDr["CHAR_VALUE"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    oDtSelectedLOVs.Rows.Add(oTools.ConvertToInt(oDr["CLASS_ID"].ToString()), oTools.ConvertToInt(oDr["CHAR_ID"].ToString()), sLov.Trim());
            }
        }

        /// <summary>
        /// The grid shows no database placeholders: null values and the -1 of an unset id appear
        /// blank.
        /// </summary>
        private void ReplaceInternalValues()
        {
            if (oDsProperties == null || oDsProperties.Tables.Count == 0 || !oDsProperties.Tables[0].Columns.Contains("VALUE")) return;
            foreach (DataRow oDr in oDsProperties.Tables[0].Rows)
            {
                // Deleted rows are skipped because reading a deleted row's current value throws.
                if (oDr.RowState == DataRowState.Deleted) continue;
                // A value of -1, even with surrounding spaces, counts as unset; other negative
                // numbers are left as they are.
                if (oDr["VALUE"] == DBNull.Value || oDr["VALUE"].ToString().Trim() == "-1")
                    oDr["VALUE"] = string.Empty;
            }
            // AcceptChanges makes the blanked values the new original state so they do not count
            // as edits. It also commits every other pending change in the table and drops rows
            // marked deleted, so calling it after the user edits would commit those too.
            oDsProperties.Tables[0].AcceptChanges();
        }

        /// <summary>
        /// A correspondence (iCorrType 1) shows only the rows marked IS_FOR_CORRESPONDENCE; a
        /// document shows all of them.
        /// </summary>
        private void ManageCorrespondence()
        {
            if (oDsProperties == null || oDsProperties.Tables.Count == 0 || !oDsProperties.Tables[0].Columns.Contains("IS_FOR_CORRESPONDENCE")) return;
            // The column is converted to text so the filter works whatever its type; only rows
            // whose text is exactly 1 stay, so null or 0 rows are hidden. The filter changes what
            // ExpandGroup walks, while Select on the table still sees every row.
            oDsProperties.Tables[0].DefaultView.RowFilter = iCorrType == 1 ? "Convert(IS_FOR_CORRESPONDENCE, 'System.String') = '1'" : string.Empty;
        }

        /// <summary>
        /// Expands and focuses the grid group whose rows carry the given GROUP_NAME; groups are
        /// numbered -1, -2 ... in the order the grid shows them.
        /// </summary>
        private void ExpandGroup(string sGroupName)
        {
            if (oDsProperties == null || oDsProperties.Tables.Count == 0 || !oDsProperties.Tables[0].Columns.Contains("GROUP_NAME")) return;
            DataView oDv = oDsProperties.Tables[0].DefaultView;
            System.Collections.Generic.List<string> lstGroups = new System.Collections.Generic.List<string>();
            // Groups get handles in order of first appearance in the filtered view. For rows A, A,
            // B, C and sGroupName C, C is the third distinct group, so handle -3 is expanded and
            // focus moves to the row at view index 3.
            for (int i = 0; i < oDv.Count; i++)
            {
                string sGroup = oDv[i]["GROUP_NAME"].ToString();
                if (!lstGroups.Contains(sGroup)) lstGroups.Add(sGroup);
                if (sGroup != sGroupName) continue;
                grdviewDoc.SetRowExpanded(-lstGroups.Count, true);
                grdviewDoc.FocusedRowHandle = grdviewDoc.GetRowHandle(i);
                // Only the first matching row is focused; when no row carries the name, nothing
                // changes.
                return;
            }
        }

        /// <summary>
        /// Opens the value list of the focused custom property and writes the chosen values.
        /// </summary>
        private void ShowLovValues()
        {
            // Opens the same custom property form as ShowWrenchLovValues.
            ShowCustomCharForm();
        }

        /// <summary>
        /// Opens the same form as ShowLovValues, so a change made in ShowCustomCharForm reaches
        /// both entry points.
        /// </summary>
        private void ShowWrenchLovValues()
        {
            ShowCustomCharForm();
        }

        #endregion
    }
}
