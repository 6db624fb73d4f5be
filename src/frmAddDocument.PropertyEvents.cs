/*
 * Handles the events of the add-document form's property grid, file box and navigation options,
 * and keeps the property rows in oDsDOCpropCommon.Tables[0] in step with what the user picks.
 * Checking a view edit rebuilds that table's rows for the view. It then fills revision, custom,
 * date and numbering values, filters the table's DefaultView by VIEW_ID and VIEW_TYPE, and binds
 * it to grdDocProperties. Editor handlers post the grid editor and accept changes on the shared
 * data set before they read a value back, then fix dependent values such as mail direction, reply
 * flags and correspondence dates. Dropping or clearing a file resets the selected file option and
 * can derive property values from the file name through the class's numbering options. Most
 * methods catch exceptions and pass them to oTools.ErrorLog, ignoring any failure of the logging
 * itself.
 */
#region Usings

using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using WMsg;
using DevExpress.XtraEditors.Controls;

#endregion


namespace Document
{
    public partial class frmAddDocument : Form
    {
        /// <summary>
        /// occurs when view check edit checked changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewOptions_CheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // iViewId ends up as the view whose rows are shown. It is parsed from the check edit's
            // Properties.Name, and a pending iViewselectAddDoc replaces it.
            int iViewId = 0;
            int iVendorExists = -1;
            string sErr = string.Empty;
            string sVendor = string.Empty;
            try
            {
                // The sender must be a CheckEdit. Its Properties.Name is either a plain view
                // number or an id followed by "_[PERSONAL_VIEW]", and that choice decides the
                // branch below.
                CheckEdit oChkEdit = sender as CheckEdit;
                // The font follows the checked state in both directions, so an edit that is being
                // unchecked goes back to regular before the early return below.
                oChkEdit.Font = new Font(oChkEdit.Font, oChkEdit.Checked ? FontStyle.Bold : FontStyle.Regular);
                // Only the edit that becomes checked drives the reload. The edit being unchecked
                // stops here with just its font reset.
                if (!oChkEdit.Checked)
                    return;
                if (oChkEdit.Properties.Name.Contains("_[PERSONAL_VIEW]"))
                {
                    // iViewType 1 marks a personal view. This field is part of every VIEW_TYPE
                    // filter used later in the handler and in the other handlers of the form.
                    iViewType = 1;
                    // The id is the text before the first underscore. For example,
                    // "2_[PERSONAL_VIEW]" gives sID "2" and iViewId 2. If parsing fails, iViewId
                    // stays 0.
                    string sID = oChkEdit.Properties.Name.Substring(0, oChkEdit.Properties.Name.IndexOf('_'));
                    int.TryParse(sID, out iViewId);
                    // Views 1 and 2 are singled out elsewhere in this handler: view 1 sets the
                    // origin type, and view 2 gets the mail direction filter.
                    if (iViewId == 1 || iViewId == 2)
                        iPropertyViewValue = -1;
                    // Personal rows are merged in only while the common table has no VIEW_TYPE=1
                    // row, so checking the personal view again does not add them a second time.
                    if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Select("VIEW_TYPE=1").Length == 0)
                    {
                        if (oDtPersonalize != null && oDtPersonalize.Rows.Count > 0)
                        {
                            // For correspondence, the revision number, user revision and lifecycle
                            // status rows are dropped from the personal rows before they are
                            // merged. The filtered view is copied out, the table is emptied, and
                            // the copy is merged back.
                            if (iCalledForCorrespondence == 1)
                            {
                                System.Data.DataTable tempClone = new System.Data.DataTable();
                                oDtPersonalize.DefaultView.RowFilter = "FIELD_NAME <> 'REVISION_NO' AND FIELD_NAME <> 'USER_REV_NO' AND FIELD_NAME <> 'LCS_STATUS_CODE' ";
                                tempClone = oDtPersonalize.Clone();
                                tempClone = oDtPersonalize.DefaultView.ToTable();
                                // Clearing and then merging leaves oDtPersonalize holding only the
                                // rows that passed the RowFilter set above.
                                oDtPersonalize.Rows.Clear();
                                oDtPersonalize.Merge(tempClone);
                                tempClone = null;
                            }
                            // Merge copies the personal rows into the common property table, so
                            // later VIEW_TYPE=1 filters and lookups find them.
                            oDsDOCpropCommon.Tables[0].Merge(oDtPersonalize);
                            iPropertyViewValue = -1;
                        }
                    }
                    // A view chosen in advance by other code (iViewselectAddDoc other than -1)
                    // wins over the view named by the check edit. The field is reset to -1 at the
                    // end of the handler.
                    if (iViewselectAddDoc != -1)
                    {
                        iViewId = iViewselectAddDoc;
                    }
                }
                else
                {
                    // For a standard view, VIEW_TYPE is 0 and the name must be a plain integer.
                    // Otherwise Convert.ToInt32 throws, the outer catch logs the error, and no
                    // rows are reloaded.
                    iViewType = 0;
                    iViewId = Convert.ToInt32(oChkEdit.Properties.Name.ToString());
                    if (iViewselectAddDoc != -1)
                    {
                        iViewId = iViewselectAddDoc;
                    }
                    if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // If personal rows are still present, iPropertyViewValue is set to -1
                        // before the view is switched.
                        if (oDsDOCpropCommon.Tables[0].Select("VIEW_TYPE=" + 1.ToString()).Length > 0)
                            iPropertyViewValue = -1;
                        // For a standard view other than 1 and 2, the personal rows are taken out
                        // of the common table. First, each non-empty DEFAULT_VALUE is copied back
                        // into the oDtPersonalize row with the same FIELD_NAME, so the merge done
                        // on a later personal-view check brings those values back.
                        if (iViewId != 1 && iViewId != 2)
                        {
                            DataRow[] drPersonalview = null;
                            try
                            {
                                // Removing bound rows can move the grid focus. Detaching
                                // grdviewDoc_FocusedRowChanged keeps it from resetting
                                // sPropertyFieldName and the selected-row fields in the meantime.
                                // The finally block attaches it again whether or not the removal
                                // succeeds.
                                grdviewDoc.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewDoc_FocusedRowChanged);
                                // Select returns a separate array, so rows can be removed from the
                                // table inside this loop without breaking the enumeration.
                                foreach (DataRow drPerview in oDsDOCpropCommon.Tables[0].Select("VIEW_TYPE=1"))
                                {
                                    if (oDtPersonalize != null && oDtPersonalize.Rows.Count > 0)
                                    {
                                        drPersonalview = oDtPersonalize.Select("FIELD_NAME='" + drPerview["FIELD_NAME"].ToString() + "' ");
                                        if (drPersonalview != null && drPersonalview.Length > 0 && drPerview["DEFAULT_VALUE"].ToString().Length > 0)
                                        {
                                            drPersonalview[0]["DEFAULT_VALUE"] = drPerview["DEFAULT_VALUE"];
                                        }
                                    }
                                    oDsDOCpropCommon.Tables[0].Rows.Remove(drPerview);
                                }
                                oDsDOCpropCommon.Tables[0].AcceptChanges();
                            }
                            catch
                            {
                            }
                            finally
                            {
                                grdviewDoc.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewDoc_FocusedRowChanged);
                            }
                        }
                    }
                }
                // State tied to the previous view is cleared before the new view loads.
                // FillRevisionSeries below loads oDsDocRevSeries again.
                sTypedDocumentNo = string.Empty;
                iPropertyViewValue = iViewId;
                oDsUserRevMapping = null;
                oDsDocRevSeries = null;
                // When the table has no rows at all, the field master is loaded as a fallback. It
                // takes the OBJECT_FIELD_MSTR rows with CUSTOMIZE_OBJECT 0 and no CORR_SOURCE,
                // with empty default values and VIEW_ID, VIEW_TYPE, IS_CUSTOM and GENO_KEY all 0,
                // joined to their group descriptions.
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0 || oDsDOCpropCommon.Tables[0].Rows.Count == 0)
                {
                    string[] sarrQuery = null;
                    StringBuilder sbQuery = null;
                    sbQuery = new StringBuilder();
                    sarrQuery = new string[1];
                    sbQuery.Append(" *,SELECT 0 as  IS_CUSTOM,0 as VIEW_ID,0 as  GENO_KEY,'' as  DEFAULT_VALUE_INTERNAL , 0 as DEFAULT_VALUE_INTERNAL_ID ,'' DEFAULT_VALUE ,FIELD_NAME,");
                    sbQuery.Append("FIELD_DESCRIPTION,OFM.FIELD_DESCRIPTION_ES,OFM.FIELD_DESCRIPTION_JA,OFM.FIELD_DESCRIPTION_RU,OFM.FIELD_DESCRIPTION_PT,OFM.FIELD_DESCRIPTION_DE,OFM.FIELD_DESCRIPTION_FR,");
                    sbQuery.Append("OFM.FIELD_DESCRIPTION_HI,OFM.FIELD_DESCRIPTION_ZH_CN,OFM.DATA_TYPE,IS_MANDATORY,");
                    sbQuery.Append(" IS_CORRESPONDENCE,DOC_BASIC,CORR_BASIC, 0  IS_GROUP_EDITED ,OGD.GROUP_ID,OGD.GROUP_DESCRIPTION,OGD.GROUP_DESCRIPTION_ES,OGD.GROUP_DESCRIPTION_JA,");
                    sbQuery.Append("OGD.GROUP_DESCRIPTION_RU,OGD.GROUP_DESCRIPTION_PT,OGD.GROUP_DESCRIPTION_DE,OGD.GROUP_DESCRIPTION_FR,OGD.GROUP_DESCRIPTION_HI,OGD.GROUP_DESCRIPTION_ZH_CN, 0 AS VIEW_TYPE  ");
                    sbQuery.Append(" FROM OBJECT_FIELD_MSTR OFM LEFT JOIN OBJECT_GENO_GROUP OGD ON OFM.GROUP_ID=OGD.GROUP_ID where CUSTOMIZE_OBJECT =0" +
                        " AND ISNULL(CORR_SOURCE,0)=0 ;");
                    sarrQuery[0] = sbQuery.ToString();
                    // GetData fills oDsDOCpropCommon through the ref parameter. Its return value
                    // is not read here, so the steps below run on whatever the data set then
                    // holds.
                    oTools.GetData(oTools.Native, sarrQuery, ref oDsDOCpropCommon, ref sErr);
                }

                // For the template and mail options with a class chosen, the numbering options are
                // loaded again and properties are derived once more from the name in txtFN,
                // because the file box can already hold a name when the view changes.
                if (iDOC_GENO_Key > 0 && (SelectedOption == FileOptions.WrenchTemplates || SelectedOption == FileOptions.OutlooksMails))
                {
                    string sMessage = string.Empty;
                    Get_NumberingOptions(iDOC_GENO_Key, ref oDsNumOptions, ref sMessage);
                    GenerateDocumentPropertiesBasedonFile();
                }
                // The order of steps matters. Revision, custom rows and local dates are set on the
                // rows of the chosen view before the filter and binding, and group captions are
                // applied to those rows.
                FillRevisionSeries(iPropertyViewValue);
                FillCustomProperties(iPropertyViewValue);
                ConvertDateTimetoLocalDateTime(iPropertyViewValue);
                // View 1 sets the origin type here as well. SetGenoOriginType is called again at
                // the end for every view.
                if (iViewId == 1)
                {
                    SetGenoOriginType();
                }
                PropertiesShowBasedOnGroupCaption(iPropertyViewValue);
                // Shows the first button of rpiButton when the class or the configuration numbers
                // documents automatically.
                iVendorExists = FillDocNumberBasedonAutoGenerateTemplate(ref sErr);
                // View 2 also filters by mail direction. Outgoing hides the reply-expected and
                // receipt-date fields, and any other direction hides the issue-date and
                // reply-received fields. With no MAIL_DIRECTION row, the direction stays
                // "Outgoing". MailDirectionChanged builds the same two filters.
                if (iPropertyViewValue == 2)
                {
                    string sTemp = "Outgoing";
                    string strFilter = string.Empty;
                    DataRow[] drRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION'" + "AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    if (drRow != null && drRow.Length > 0)
                    {
                        sTemp = drRow[0]["DEFAULT_VALUE"].ToString();
                    }
                    if (sTemp.Equals("Outgoing"))
                        strFilter = "FIELD_NAME NOT IN('EXPECTED_REPLY_DATE','TO_BE_REPLIED_BY','CORR_RECEIPT_DATE') AND ";
                    else
                        strFilter = "FIELD_NAME NOT IN('EXPECTED_REPLY_RECEIPT_DATE','REPLY_RECEIVED_BY','CORR_ISSUE_DATE','REPLAY_EXPECTED_FROM') AND ";


                    // For example, view 2 with VIEW_TYPE 0 and direction "Outgoing" gives the
                    // filter "FIELD_NAME NOT
                    // IN('EXPECTED_REPLY_DATE','TO_BE_REPLIED_BY','CORR_RECEIPT_DATE') AND
                    // VIEW_ID =2 AND VIEW_TYPE=0".
                    oDsDOCpropCommon.Tables[0].DefaultView.RowFilter = null;
                    oDsDOCpropCommon.Tables[0].DefaultView.RowFilter = strFilter + " VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString();
                }
                else
                    oDsDOCpropCommon.Tables[0].DefaultView.RowFilter = " VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString();
                // The grid is bound to the table's DefaultView, so a later RowFilter change, as in
                // MailDirectionChanged, shows at once without binding again.
                grdDocProperties.DataSource = oDsDOCpropCommon.Tables[0].DefaultView;
                PropertiesShowBasedOnGroupCaption(iPropertyViewValue);
                grdviewDoc.SetRowExpanded(-1, true);

                sVendor = string.Empty;
                iVendorExists = 0;
                // GetViewProject returns, through ref arguments, an id and a display text for the
                // view. Both are reset first so a value from an earlier view cannot carry over.
                GetViewProject(iViewId, ref iVendorExists, ref sVendor);

                if (iVendorExists > 0)
                {
                    // The positive id and its text become the internal and shown values of the
                    // ORDER_ID row of this view. If the view has no ORDER_ID row, indexing throws
                    // and the outer catch skips the remaining steps, InheritDocumentProps
                    // included.
                    DataRow[] dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID'AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                    dr[0]["DEFAULT_VALUE"] = sVendor;
                    dr[0]["DEFAULT_VALUE_INTERNAL"] = iVendorExists;
                    oDsDOCpropCommon.AcceptChanges();
                }

                // iCurrentVId records the view now shown, and iViewselectAddDoc is cleared so the
                // next check uses the edit's own view.
                InheritDocumentProps();
                iCurrentVId = iPropertyViewValue;
                iViewselectAddDoc = -1;
                SetGenoOriginType();
            }
            catch (Exception oException)
            {
                try
                {
                    // Failures of the logger itself are ignored, so an exception in this handler
                    // does not escape to the UI thread.
                    oTools.ErrorLog(oException.ToString(), oException.Message, "ViewOptions_CheckEdit_CheckedChanged", this.Name, "Document");
                }
                catch
                {
                }

            }
            finally
            {
            }
        }


        /// <summary>
        /// This event is used to view the full text and to drag & drop the data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFN_MouseEnter(object sender, EventArgs e)
        {

            try
            {
                // The tooltip carries the full text, which is useful when a long path is wider
                // than the box.
                ttDocument.SetToolTip(txtFN, this.txtFN.Text);
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "txtFN_MouseEnter", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Shows the tool tip of the browse button based on the selected file option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectFile_MouseEnter(object sender, EventArgs e)
        {


            try
            {
                // The tooltip text depends on SelectedOption. If no option matches, no new tooltip
                // is set and the previous one stays.
                if (SelectedOption == FileOptions.WrenchTemplates)
                {
                    ttDocument.SetToolTip(this.btnSelectFile, "Browse wrench Template");
                }
                else if (SelectedOption == FileOptions.OutlooksMails)
                {

                    ttDocument.SetToolTip(this.btnSelectFile, "Browse Outlook Mail");
                }
                else if (SelectedOption == FileOptions.WrenchDocuments)
                {

                    ttDocument.SetToolTip(this.btnSelectFile, "Browse wrench Document");

                }
                else if (SelectedOption == FileOptions.Selectfileorfolder)
                {
                    // Both checks are tested in turn. If both were checked, the folder text, set
                    // second, would be the one shown.
                    if (chkSelectFile.Checked)
                        ttDocument.SetToolTip(this.btnSelectFile, "Browse for file. Change Add option to browse for Folder.");
                    if (chkSelectFolder.Checked)
                        ttDocument.SetToolTip(this.btnSelectFile, "Browse for folder. Change Add option to browse for File.");
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "btnSelectFile_MouseEnter", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// occurs when date edit value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rpiDate_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The two expected-reply dates are only posted to the grid. They skip the
                // correspondence date logic below.
                if (sPropertyFieldName == "EXPECTED_REPLY_RECEIPT_DATE" || sPropertyFieldName == "EXPECTED_REPLY_DATE")
                {
                    grdviewDoc.PostEditor();
                    return;
                }
                // A LETTER_DATE change looks up MAIL_DIRECTION in the current view and type.
                // Upper-casing makes "Outgoing" and "OUTGOING" both match.
                if (sPropertyFieldName.ToUpper().Equals("LETTER_DATE"))
                {
                    if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                    {
                        string sDirection = string.Empty;
                        DataRow[] drLetterRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION' AND VIEW_ID = " + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                        if (drLetterRow.Length > 0)
                            sDirection = drLetterRow[0]["DEFAULT_VALUE"].ToString();

                        // Not setting corr_issue_date if its out going mail, but its already there
                        if (sDirection.ToUpper().Equals("OUTGOING"))
                        {
                            string sExistIssuedDate = string.Empty;
                            drLetterRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='CORR_ISSUE_DATE' AND VIEW_ID = " + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                            if (drLetterRow.Length > 0)
                                sExistIssuedDate = drLetterRow[0]["DEFAULT_VALUE"].ToString().Trim().ToUpper();
                            // The issue date is trimmed before the test, so a value of only spaces
                            // counts as empty and the correspondence dates are still set.
                            if (sExistIssuedDate.Length > 0)
                                return;
                        }
                    }
                }
                // Every other field, and a LETTER_DATE change on incoming mail or with no issue
                // date yet, goes through SetDateForCorrespondance.
                SetDateForCorrespondance();

                // This Select has no view filter, so it takes the first EXT_AGENCY_TRN_RCPT_DATE
                // row in any view. An empty value makes Convert.ToDateTime throw, and the outer
                // catch logs the error.
                if (sPropertyFieldName.ToUpper().Equals("EXT_AGENCY_TRN_RCPT_DATE"))
                {
                    DataRow[] drTemp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='EXT_AGENCY_TRN_RCPT_DATE'");
                    if (drTemp.Length > 0)
                    {
                        // The value is formatted with en-US month names as "yyyy/MMM/dd HH:mm" and
                        // then parsed back. Only the year of the parsed date is tested.
                        string sTempDate = Convert.ToDateTime(drTemp[0]["DEFAULT_VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        if (sTempDate.ToString().Trim().Length > 0)
                        {
                            // A year before 1800 shows message M_3018 and returns. The value stays
                            // in the row as it was entered.
                            if (Convert.ToDateTime(sTempDate).Year < 1800)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3018"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "rpiDate_EditValueChanged", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Shared related Saving Base Date and Base Character properties
        /// </summary>
        private void SaveDateValue()
        {
            // tFocused receives a one-row copy of the focused grid row. It is used only to see
            // whether the focused row has a value.
            DataTable tFocused = new DataTable();
            DataRow[] dr = null;
            try
            {
                // Posting the editor and accepting changes first puts the typed text into
                // DEFAULT_VALUE. BeginUpdate stops the grid from redrawing until the matching
                // EndUpdate in finally.
                grdviewDoc.PostEditor();
                grdviewDoc.BeginUpdate();
                grdviewDoc.RefreshData();
                oDsDOCpropCommon.AcceptChanges();
                bool bIsDate = false;
                DataRow[] drChar = null;
                // The focused view's DataView is copied to get its columns, emptied, and then the
                // focused DataRow is imported as the only row.
                tFocused = ((DataView)grdDocProperties.FocusedView.DataSource).ToTable();
                tFocused.Rows.Clear();
                tFocused.ImportRow((grdDocProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdDocProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                if (tFocused == null)
                    return;
                if (tFocused.Rows.Count > 0)
                {
                    // Only END_OF_LIFE, RECEIPT_DATE and, for custom rows, CHAR_ fields are
                    // considered. The value is then read and rewritten in the shared table row of
                    // the current view and type, not in the copy.
                    if (sPropertyFieldName == "END_OF_LIFE" || sPropertyFieldName == "RECEIPT_DATE"
                        || (sPropertyFieldName.StartsWith("CHAR_") && iIsCustom == 1))
                    {
                        if (tFocused.Rows[0]["DEFAULT_VALUE"].ToString().Length > 0)
                        {
                            dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + sPropertyFieldName + "'" + "AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString() + "");
                            if (dr != null && dr.Length > 0 && dr[0]["DEFAULT_VALUE"].ToString().Length > 0)
                            {
                                // char_ can be date if custom sproperty
                                if (oTools.ConvertToInt(dr[0]["IS_CUSTOM"].ToString()) == 1)
                                {
                                    // A custom field counts as a date when oDsCustom lists it with
                                    // DATA_TYPE 3. Without custom data, it is left as it is.
                                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                                    {
                                        drChar = oDsCustom.Tables[0].Select("FIELD_NAME='" + sPropertyFieldName + "'" + "AND DATA_TYPE=3");
                                        if (drChar.Length > 0)
                                        {
                                            bIsDate = true;
                                        }
                                    }
                                }
                                else if (oTools.ConvertToInt(dr[0]["DATA_TYPE"].ToString()) == 3)
                                {
                                    // A standard field counts as a date when its own DATA_TYPE is
                                    // 3.
                                    bIsDate = true;
                                }
                                if (bIsDate)
                                {
                                    DateTime dt;
                                    dt = new DateTime();
                                    // If parsing fails, dt stays at DateTime's default value, so
                                    // the field is written as that minimum date instead of the
                                    // typed text.
                                    DateTime.TryParse(dr[0]["DEFAULT_VALUE"].ToString(), out dt);
                                    // CHAR_, custom and END_OF_LIFE values are written in
                                    // oTools.sLocalDateTimeFormat. RECEIPT_DATE gets the current
                                    // culture's short date, with no time.
                                    if (sPropertyFieldName.StartsWith("CHAR_") || iIsCustom == 1 || sPropertyFieldName == "END_OF_LIFE")
                                    {
                                        dr[0]["DEFAULT_VALUE"] = dt.ToString(oTools.sLocalDateTimeFormat);
                                    }
                                    else
                                    {
                                        dr[0]["DEFAULT_VALUE"] = dt.ToShortDateString();
                                    }
                                }
                            }
                        }
                    }

                    // The rewritten value is committed and posted again, so the grid shows the
                    // formatted text.
                    oDsDOCpropCommon.AcceptChanges();
                    grdviewDoc.PostEditor();
                    grdviewDoc.RefreshData();
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "SaveDateValue", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                // EndUpdate in finally lets the grid redraw again after an exception as well.
                grdviewDoc.EndUpdate();
            }
        }



        /// <summary>
        /// occurs when data is dragged onto the file name box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFN_DragEnter(object sender, DragEventArgs e)
        {


            try
            {
                // Uses the same drag-enter handling as the file panel and the correspondence
                // group, so the file box accepts the same drops.
                HandleDragEnter(sender, e);
                if(bDropfromApplication)
                {
                    return;
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "pnlFileandFolders_DragEnter", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// occurs when combo value changed for yes no
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rpiCmbYesNo_SelectedValueChanged(object sender, EventArgs e)
        {
            DataRow[] drProperties = null;
            string sSelectedValue = string.Empty;
            try
            {
                // Posting and accepting first makes the REPLY_REQUIRED row hold the chosen text
                // before it is read.
                grdviewDoc.PostEditor();
                grdviewDoc.RefreshData();
                oDsDOCpropCommon.AcceptChanges();
                drProperties = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REPLY_REQUIRED'" + "AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (drProperties != null && drProperties.Length > 0)
                {
                    sSelectedValue = drProperties[0]["DEFAULT_VALUE"].ToString();
                    if (sSelectedValue.Length > 0)
                    {
                        // The text maps to DEFAULT_VALUE_INTERNAL: "No" gives 0 and "Yes" gives 1.
                        // Any other text, empty included, leaves the internal value unchanged, and
                        // the correspondence dates are still recomputed.
                        if (sSelectedValue == "No")
                        {
                            drProperties[0]["DEFAULT_VALUE_INTERNAL"] = 0;
                        }
                        else if (sSelectedValue == "Yes")
                        {
                            drProperties[0]["DEFAULT_VALUE_INTERNAL"] = 1;
                        }
                    }
                    SetDateForCorrespondance();

                }

            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "rpiCmbYesNo_SelectedValueChanged", this.Name, "Document");
                }
                catch
                {
                }

            }
            finally
            {
                drProperties = null;
            }
        }

        /// <summary>
        /// Clear an added file or a folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFileClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing lets the default template be set again and re-enables the options. Each
                // option then restores its prompt text and drops the selection it held.
                bCanSetDefTemplate = true;
                EnableDisableOptions(bCanSetDefTemplate);
                if (SelectedOption == FileOptions.WrenchTemplates)
                {
                    txtFN.Text = "Browse wrench Template";
                    // -1 marks that no template is chosen. The cached template row and name are
                    // dropped with it.
                    iSelectedTemplateLogic = -1;
                    iSelectedTemplateID = -1;
                    oDrSelectedTemplateInfo = null;
                    sSelectedTemplateName = string.Empty;
                    chkTemplates.Checked = true;
                }
                else if (SelectedOption == FileOptions.OutlooksMails)
                {
                    txtFN.Text = "Drag and Drop file / folder here";
                    // The mail option collapses the second panel, shows the drop panel, sets the
                    // group client height back to 78, and drops the loaded mail data.
                    splconFileOptions.Panel2Collapsed = true;
                    pnlFileandFolders.Visible = true;
                    xnbgFileOptions.GroupClientHeight = 78;
                    oDsOutlookMail = null;
                    chkOutlook.Checked = true;
                }
                else if (SelectedOption == FileOptions.WrenchDocuments)
                {
                    txtFN.Text = "Browse wrench Document";
                    // -1 marks that no document is chosen.
                    iWrenchDocumentID = -1;
                    chkWDocs.Checked = true;
                }
                else if (SelectedOption == FileOptions.Selectfileorfolder)
                {
                    txtFN.Text = "Drag and Drop file / folder here";
                    // For the file-or-folder option, a checked folder choice is kept. Otherwise
                    // the file choice is checked.
                    if (!chkSelectFolder.Checked)
                        chkSelectFile.Checked = true;
                }
                // With nothing selected, there is nothing to clear or preview.
                btnFileClear.Enabled = false;
                btnFDPreview.Enabled = false;

            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "btnFileClear_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Check document number available in DOC_INFO or not. if doc number already exists in DOC_INFO, clear document number value in grid
        /// </summary>
        /// <param name="oDrDOCINFO"></param>
        /// <param name="srErr"></param>
        private int CheckDocumentNumberAvailableinDOC_INFO(ref DataRow[] oDrDOCINFO, ref string srErr)
        {
            string sDocNo = string.Empty;
            string sErr = string.Empty;


            string[] sarrQuery = new string[1];
            DataRow[] drDoc = null;
            DataSet oDsDocInfo = new DataSet();
            int iAvailable = -1;
            try
            {
                // Returns 1 for no rows, and also when the lookup query itself does not succeed.
                // Only an exception returns -1, with its message in srErr.
                if (oDrDOCINFO == null || oDrDOCINFO.Length == 0)
                    return 1;
                // Builds one IN list of quoted numbers with single quotes doubled. For example,
                // rows "A1" and "O'B" give 'A1','O''B'.
                foreach (DataRow drRow in oDrDOCINFO)
                {
                    if (sDocNo.Length == 0)
                        sDocNo = "'" + drRow["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'";
                    else
                        sDocNo = sDocNo + ",'" + drRow["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'";
                }
                if (sDocNo.Length > 0)
                {
                    // One query fetches every number that already exists in DOC_INFO, instead of
                    // one query per row.
                    sarrQuery[0] = "*,SELECT DOC_NO FROM DOC_INFO WHERE DOC_NO IN(" + sDocNo + ")";

                    iAvailable = oTools.GetData(oTools.Native, sarrQuery, ref oDsDocInfo, ref sErr);
                    if (iAvailable == 1)
                    {
                        if (oDsDocInfo != null && oDsDocInfo.Tables.Count > 0 && oDsDocInfo.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in oDrDOCINFO)
                            {
                                // The same quote doubling is used in the filter, so each row finds
                                // its own number. A match blanks the row's DEFAULT_VALUE in place
                                // in the caller's rows.
                                drDoc = oDsDocInfo.Tables[0].Select("DOC_NO ='" + dr["DEFAULT_VALUE"].ToString().Replace("'", "''") + "'");
                                if (drDoc != null && drDoc.Length > 0)
                                {
                                    dr["DEFAULT_VALUE"] = string.Empty;

                                }
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "CheckDocumentNumberAvailableinDOC_INFO", this.Name, "Document");
                }
                catch
                {
                }
                // On exception, the message goes to srErr and -1 is returned. The finally block
                // then drops the local references.
                srErr = oException.Message;
                return -1;
            }
            finally
            {
                oDsDocInfo = null;
                sarrQuery = null;
                drDoc = null;
            }
        }

        /// <summary>
        /// occurs when personlize nar bar item link clicked 
        /// </summary>
        private void nbiPersonlizeClicked(object sender, NavBarLinkEventArgs e)
        {
            LevelManager.frmObjectProperties frmViewSelection = null;
            try
            {


                // The properties dialog opens for the class and the current view.
                // CallForPersonalize is true only while a personal view is shown.
                frmViewSelection = new LevelManager.frmObjectProperties(ref oTools);
                frmViewSelection.CustomUICalledFrom = 1;
                frmViewSelection.GenealogyID = iDOC_GENO_Key;
                frmViewSelection.CustomizeViewID = iPropertyViewValue;
                frmViewSelection.CallForPersonalize = iViewType == 1 ? true : false;
                frmViewSelection.ShowDialog();

                // Only a dialog that reports success leads to a reload. The current view becomes
                // iPersonalizeViewID, x and y are set to 3, and the properties are shown again as
                // a personal view.
                if (frmViewSelection.OperationStatus)
                {
                    iPersonalizeViewID = iPropertyViewValue;
                    y = 3;
                    x = 3;
                    iViewType = 1;
                    ShowObjectProperties(iDOC_GENO_Key, iPropertyViewValue);
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "ShowNavBarOptions", this.Name, "Document");
                }
                catch
                {
                }

            }
            finally
            {
                frmViewSelection.CallForPersonalize = false;
                frmViewSelection = null;
            }
        }

        /// <summary>
        /// Set sheet no based on config doc sheetnumber autoincrement.
        /// </summary>
        private void SetAutoSheetNo()
        {
            string[] sQuery = null;
            DataSet oDsSheetNo = null;
            DataSet oDsMaxSheetNo = new DataSet();
            string sErr = string.Empty;
            int iRetval = -1;
            string[] sarrConfigSQry = null;
            DataSet oDsConfigDoc = null;
            try
            {
                // -1 stands for an unread setting. Only a SHEETNO_AUTO_INCREMENT of exactly 1
                // turns on automatic sheet numbers.
                int i_SHEETNO_AUTO_INCREMENT = -1;
                sarrConfigSQry = new string[1];
                oDsConfigDoc = new DataSet();
                string sErrMsg = string.Empty;
                sarrConfigSQry[0] = "*, select SHEETNO_AUTO_INCREMENT from CONFIG_DOC";
                // A failed read throws only when it also returned a message. A failure with an
                // empty message carries on with whatever the data set holds.
                if (oTools.GetData(oTools.Native, sarrConfigSQry, ref oDsConfigDoc, ref sErrMsg) != 1 && sErrMsg.Length > 0)
                    throw new Exception(sErrMsg);
                if (oDsConfigDoc != null && oDsConfigDoc.Tables.Count > 0 && oDsConfigDoc.Tables[0].Rows.Count > 0)
                    int.TryParse(oDsConfigDoc.Tables[0].Rows[0]["SHEETNO_AUTO_INCREMENT"].ToString(), out i_SHEETNO_AUTO_INCREMENT);

                if (i_SHEETNO_AUTO_INCREMENT == 1)
                {
                    if (oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] DocNoRow = null;
                        string sDocNo = string.Empty;
                        string sSheetNo = string.Empty;
                        DocNoRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                        // The document and sheet numbers pass through oTools.CompileSQL before
                        // they are put in the query text. With no document number there is nothing
                        // to number, and the method returns.
                        if (DocNoRow != null && DocNoRow.Length > 0)
                            sDocNo = oTools.CompileSQL(DocNoRow[0]["DEFAULT_VALUE"].ToString());
                        if (sDocNo.Length <= 0)
                            return;
                        sQuery = new string[1];
                        oDsSheetNo = new DataSet();
                        DocNoRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SHEET_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                        if (DocNoRow != null && DocNoRow.Length > 0)
                            sSheetNo = oTools.CompileSQL(DocNoRow[0]["DEFAULT_VALUE"].ToString());
                        sQuery[0] = "*, SELECT *  FROM DOC_INFO WHERE DOC_NO = N'" + sDocNo + "' AND SHEET_NO= N'" + sSheetNo + "'";
                        iRetval = oTools.GetData(oTools.Native, sQuery, ref oDsSheetNo, ref sErr);

                        // The sheet number is changed only when a document with this number and
                        // this sheet number already exists. Otherwise the typed sheet number
                        // stays.
                        if (oDsSheetNo == null || oDsSheetNo.Tables.Count <= 0 || oDsSheetNo.Tables[0].Rows.Count <= 0)
                            return;
                        // The next sheet is one more than the largest numeric SHEET_NO among
                        // documents sharing an IDOC_ID with a document of this number. ISNUMERIC
                        // leaves text sheet numbers out. For example, sheets "1", "2" and "A" give
                        // 3, and no numeric sheet at all gives 1.
                        sQuery[0] = "*, SELECT ISNULL(MAX(ISNULL(cast(SHEET_NO as int),0))+1,1) AS  SHEET_NO  FROM " +
                           "(SELECT DOC_INFO2.SHEET_NO,DOC_INFO1.NO_OF_SHEETS  FROM  DOC_INFO DOC_INFO1  LEFT JOIN DOC_INFO DOC_INFO2 " +
                            "ON DOC_INFO1.IDOC_ID=DOC_INFO2.IDOC_ID AND ISNUMERIC(DOC_INFO2.SHEET_NO)=1  " +
                            "WHERE  DOC_INFO1.DOC_NO =  N'" + sDocNo + "' ) DOC_INFO ";
                        iRetval = oTools.GetData(oTools.Native, sQuery, ref oDsMaxSheetNo, ref sErr);
                        if (oDsMaxSheetNo != null && oDsMaxSheetNo.Tables.Count > 0 && oDsMaxSheetNo.Tables[0].Rows.Count > 0)
                        {
                            int iMaxSheetNo = 0;
                            int iNoOfSheet = 0;
                            DataRow[] dr = null;
                            int.TryParse(oDsMaxSheetNo.Tables[0].Rows[0]["SHEET_NO"].ToString(), out iMaxSheetNo);
                            // Only a result above 1 is applied. A result of 1 means no numeric
                            // sheet was found, and the method returns with the sheet number
                            // unchanged.
                            if (iMaxSheetNo > 1)
                            {
                            }
                            else
                                return;
                            if (iMaxSheetNo > 0)
                            {
                                // The number is written to every SHEET_NO row in the table,
                                // whatever its view, as both the shown and the internal value.
                                dr = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='SHEET_NO'");
                                if (dr != null && dr.Length > 0)
                                {
                                    for (int ik = 0; ik < dr.Length; ik++)
                                    {
                                        dr[ik]["DEFAULT_VALUE"] = iMaxSheetNo;
                                        dr[ik]["DEFAULT_VALUE_INTERNAL"] = iMaxSheetNo;
                                    }
                                }
                            }
                            dr = null;

                        }
                    }
                }
            }
            catch (Exception oException)
            {
                // Errors here are shown to the user as a warning instead of being logged.
                MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sarrConfigSQry = null;
                oDsConfigDoc = null;
                sQuery = null;
                oDsSheetNo = null;
                oDsMaxSheetNo = null;
            }
        }

        private void txtFN_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A real path or name shows in the normal colour, the prompts stay grey.
                if (txtFN.Text == "Drag and Drop file / folder here" || txtFN.Text.StartsWith("Browse ", StringComparison.OrdinalIgnoreCase) || txtFN.Text.Length == 0)
                {
                    txtFN.ForeColor = SystemColors.GrayText;
                }
                else
                {
                    txtFN.ForeColor = SystemColors.WindowText;
                    // Real text also becomes the tooltip, so a long path can be read in full.
                    ttDocument.SetToolTip(txtFN, txtFN.Text);
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "txtFN_TextChanged", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        private void File_DragDrop(object sender, DragEventArgs e)
        {
            string sDroppedFile = string.Empty;
            Shared.Enumerators.AddFileType eFileType = new Shared.Enumerators.AddFileType();
            try
            {
                // IsaFile decides whether the drop is usable and whether it is a folder. A folder
                // checks the folder choice, and a file checks the file choice unless the mail
                // option is active.
                if (!IsaFile(sender, e, ref sDroppedFile, ref eFileType))
                    return;
                if (eFileType == Shared.Enumerators.AddFileType.eImportFromFolder)
                    chkSelectFolder.Checked = true;
                else if (SelectedOption != FileOptions.OutlooksMails)
                    chkSelectFile.Checked = true;
                txtFN.Text = sDroppedFile;
                // A dropped .msg file under the mail option is processed as mail, unless the drop
                // came from inside the application. The EndsWith test is case-sensitive, so ".MSG"
                // does not match.
                if (SelectedOption == FileOptions.OutlooksMails && sDroppedFile.EndsWith(".msg") && !bDropfromApplication)
                    Process_OutLookData_BasedOnSelectedFile(sender, e, false, false);
                // A folder cannot be previewed, and clearing stays disabled in link creation mode.
                btnFDPreview.Enabled = eFileType != Shared.Enumerators.AddFileType.eImportFromFolder;
                btnFileClear.Enabled = !IsLinkCreationMode;
                bCanSetDefTemplate = false;
                EnableDisableOptions(bCanSetDefTemplate);
                // iDocObjectType is reset for the new file. With a class chosen, the numbering
                // options are loaded again, and properties are taken from the file name unless
                // this is a task document that already has a document number.
                iDocObjectType = 0;
                if (iDOC_GENO_Key > 0)
                {
                    string sErr = string.Empty;
                    Get_NumberingOptions(iDOC_GENO_Key, ref oDsNumOptions, ref sErr);
                    if (iTaskDocument != 1 || !(sDocNumber.Length > 0))
                        GenerateDocumentPropertiesBasedonFile();
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "File_DragDrop", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the first dropped path: a folder is taken as the zip it becomes, a file as it is.
        /// </summary>
        private bool IsaFile(object sender, DragEventArgs e, ref string rsFileName, ref Shared.Enumerators.AddFileType reFileType)
        {
            string[] aFiles = null;
            // Only the shell file-drop format is taken. Any other drag data returns false and
            // leaves both ref arguments unchanged.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return false;
            aFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (aFiles == null || aFiles.Length == 0)
                return false;
            // Only the first path of a multi-item drop is used. A folder returns true as
            // eImportFromFolder. Any other path is typed eBrowseandAdd and returns true only if
            // the file exists.
            rsFileName = aFiles[0];
            if (Directory.Exists(rsFileName))
            {
                reFileType = Shared.Enumerators.AddFileType.eImportFromFolder;
                return true;
            }
            reFileType = Shared.Enumerators.AddFileType.eBrowseandAdd;
            return File.Exists(rsFileName);
        }

        private void pnlFileandFolders_DragEnter(object sender, DragEventArgs e)
        {
            HandleDragEnter(sender, e);
        }

        private void grpCorrOptions_DragEnter(object sender, DragEventArgs e)
        {
            HandleDragEnter(sender, e);
        }

        private void grpCorrOptions_DragDrop(object sender, DragEventArgs e)
        {
            // A drop on the correspondence group first switches to the mail option, then goes
            // through the common drop handling.
            chkOutlook.Checked = true;
            File_DragDrop(sender, e);
        }

        private void grdviewDoc_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow oDr = null;
            try
            {
                // A group row has no data row. In that case the method returns and the previous
                // field selection is kept.
                oDr = grdviewDoc.GetDataRow(e.FocusedRowHandle);
                if (oDr == null)
                    return;
                // The focused row's field name and custom flag drive the date, list and clear
                // handlers. IS_CUSTOM counts as 0 when the column is absent.
                sPropertyFieldName = oDr["FIELD_NAME"].ToString();
                iIsCustom = oDr.Table.Columns.Contains("IS_CUSTOM") ? oTools.ConvertToInt(oDr["IS_CUSTOM"]) : 0;
                // The selection arrays hold exactly this one row and handle. The close button of
                // rpiComboAuto clears values through oSelectedDataRows.
                oSelectedDataRows = new DataRow[] { oDr };
                oSelectedRow = new int[] { e.FocusedRowHandle };
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "grdviewDoc_FocusedRowChanged", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        private void grdviewDoc_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            try
            {
                // Every row is accepted. The handler only commits pending edits on the shared data
                // set.
                e.Valid = true;
                if (oDsDOCpropCommon != null)
                    oDsDOCpropCommon.AcceptChanges();
            }
            catch
            {
            }
        }

        private void rpiCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            // Picking a value saves with true, while leaving the editor saves with false.
            SaveComboValue(true);
        }

        private void rpiCombo_Leave(object sender, EventArgs e)
        {
            SaveComboValue(false);
        }

        private void rpiCombo_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // Only the dropdown arrow posts and commits. Other buttons do nothing here.
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                {
                    grdviewDoc.PostEditor();
                    oDsDOCpropCommon.AcceptChanges();
                }
            }
            catch
            {
            }
        }

        private void rpiComboAuto_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The list editor's arrow opens ShowLovValues for the focused field. The editor's
                // own popup is cancelled in QueryPopUp.
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                {
                    grdviewDoc.PostEditor();
                    oDsDOCpropCommon.AcceptChanges();
                    DataRow oDr = grdviewDoc.GetFocusedDataRow();
                    if (oDr == null)
                        return;
                    sPropertyFieldName = oDr["FIELD_NAME"].ToString();
                    ShowLovValues();
                }
                else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.CloseInline)
                {
                    // The close button empties both the shown and the internal value of the last
                    // focused row.
                    if (oSelectedDataRows != null && oSelectedDataRows.Length > 0)
                    {
                        oSelectedDataRows[0]["DEFAULT_VALUE"] = string.Empty;
                        oSelectedDataRows[0]["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "rpiComboAuto_ButtonClick", this.Name, "Document"); }
                catch { }
            }
        }

        private void rpiComboAuto_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press switches the shared list editor to DisableTextEditor, so typed text
            // cannot replace a value chosen from the list.
            rpiComboAuto.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        }

        private void rpiComboAuto_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Values are chosen through the list shown by the combo button.
            e.Cancel = true;
        }

        private void rpiComboAuto_SelectedValueChanged(object sender, EventArgs e)
        {
            SaveLovComboValue();
        }

        private void rpiButton_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Posting puts the button editor's text into DEFAULT_VALUE, and it is committed at
                // once.
                grdviewDoc.PostEditor();
                if (oDsDOCpropCommon != null)
                    oDsDOCpropCommon.AcceptChanges();
            }
            catch
            {
            }
        }

        private void rpiDate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // dtValue only receives the TryParse result. For example, typed text "abc" cancels the
            // change and the cell keeps its old value, while a DateTime object or parseable text
            // goes through.
            DateTime dtValue;
            // Only dates are taken, an empty value clears the field.
            if (e.NewValue != null && e.NewValue.ToString().Length > 0 && !(e.NewValue is DateTime) && !DateTime.TryParse(e.NewValue.ToString(), out dtValue))
                e.Cancel = true;
        }

        private void rpiIncomingOutgoin_SelectedValueChanged(object sender, EventArgs e)
        {
            DataRow[] oDrDirection = null;
            try
            {
                // The sender is the grid's editor instance. Anything that is not a ComboBoxEdit is
                // ignored.
                DevExpress.XtraEditors.ComboBoxEdit oCombo = sender as DevExpress.XtraEditors.ComboBoxEdit;
                if (oCombo == null)
                    return;
                oDrDirection = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (oDrDirection.Length > 0)
                {
                    oDrDirection[0]["DEFAULT_VALUE"] = oCombo.Text;
                    // "Incoming" maps to internal 0, and every other text, "Outgoing" included,
                    // maps to 1.
                    oDrDirection[0]["DEFAULT_VALUE_INTERNAL"] = oCombo.Text == "Incoming" ? 0 : 1;
                    oDsDOCpropCommon.AcceptChanges();
                }
                // MailDirectionChanged reads the direction back from the row, sets iMAILDIRECTION,
                // filters view 2 again and recomputes the correspondence dates.
                MailDirectionChanged();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "rpiIncomingOutgoin_SelectedValueChanged", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Shows the reply and date fields that fit the mail direction of the correspondence view.
        /// </summary>
        private void MailDirectionChanged()
        {
            // With no MAIL_DIRECTION row in the view, the direction stays "Outgoing" and
            // iMAILDIRECTION keeps its previous value.
            string sDirection = "Outgoing";
            DataRow[] oDrDirection = null;
            try
            {
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                oDrDirection = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='MAIL_DIRECTION' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (oDrDirection.Length > 0)
                {
                    sDirection = oDrDirection[0]["DEFAULT_VALUE"].ToString();
                    // iMAILDIRECTION is 1 for exactly "Outgoing" and 0 for any other text. This
                    // comparison is case-sensitive, unlike the upper-cased test in
                    // rpiDate_EditValueChanged.
                    iMAILDIRECTION = sDirection.Equals("Outgoing") ? 1 : 0;
                }
                // Only view 2 is filtered by direction. Other views keep their current filter, and
                // the correspondence dates are still recomputed.
                if (iPropertyViewValue == 2)
                {
                    if (sDirection.Equals("Outgoing"))
                        oDsDOCpropCommon.Tables[0].DefaultView.RowFilter = "FIELD_NAME NOT IN('EXPECTED_REPLY_DATE','TO_BE_REPLIED_BY','CORR_RECEIPT_DATE') AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString();
                    else
                        oDsDOCpropCommon.Tables[0].DefaultView.RowFilter = "FIELD_NAME NOT IN('EXPECTED_REPLY_RECEIPT_DATE','REPLY_RECEIVED_BY','CORR_ISSUE_DATE','REPLAY_EXPECTED_FROM') AND VIEW_ID =" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString();
                }
                SetDateForCorrespondance();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "MailDirectionChanged", this.Name, "Document"); }
                catch { }
            }
        }

        private void nbcDocuments_GroupExpanded(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {
            // Expanding and collapsing a group both recompute the heights through the same method.
            AutoAdjustHegihtBasedOnExpandedandCollpsed();
        }

        private void nbcDocuments_GroupCollapsed(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {
            AutoAdjustHegihtBasedOnExpandedandCollpsed();
        }

        private void nbrDocumentProperties_MouseDown(object sender, MouseEventArgs e)
        {
            // A mouse-down on the properties group is passed to the nav bar's own mouse-down
            // handler.
            nbcDocuments_MouseDown(sender, e);
        }

        private void navBarViewOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Only the personalize item is handled. Other links in this group are ignored.
                if (e.Link.Item == nbiPersonalizeView)
                    nbiPersonlizeClicked(sender, e);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "navBarViewOptions_LinkClicked", this.Name, "Document"); }
                catch { }
            }
        }

        private void navItNotification_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                // The genealogy's resource pool is offered; rows the user marks 'D' in ROW_STATUS
                // are left out when the mail goes.
                if (!(oDsNotification != null && oDsNotification.Tables.Count > 0 && oDsNotification.Tables[0].Rows.Count > 0))
                {
                    // The pool is loaded only while no rows are cached, so later clicks reuse
                    // oDsNotification. A result other than 1 throws its message, which is then
                    // shown as a warning.
                    oDsNotification = new DataSet();
                    Workflow.cWorkFlow ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                    if (ocWorkFlow.CollectResoursePool(-2, iDOC_GENO_Key, ref oDsNotification, ref sMessage) != 1)
                        throw new System.Exception(sMessage);
                }
                if (oDsNotification == null || oDsNotification.Tables.Count == 0)
                    return;
                // The pool table is shown in a modal grid that edits the cached table in place,
                // with adding rows turned off. The using block disposes the form when the dialog
                // closes.
                using (Form oFrm = new Form())
                {
                    DataGridView oGrid = new DataGridView();
                    oFrm.Text = oTools.ApplicationName;
                    oGrid.Dock = DockStyle.Fill;
                    oGrid.AllowUserToAddRows = false;
                    oGrid.DataSource = oDsNotification.Tables[0];
                    oFrm.Controls.Add(oGrid);
                    oFrm.StartPosition = FormStartPosition.CenterParent;
                    oFrm.ShowDialog(this);
                }
                // Committing keeps the user's edits in oDsNotification for the next opening of the
                // dialog.
                oDsNotification.AcceptChanges();
            }
            catch (Exception ex)
            {
                // An exception with an empty message shows no box but is still logged.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "navItNotification_LinkClicked", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Loads the revision series of the class or project and gives the revision field its
        /// first revision.
        /// </summary>
        private void FillRevisionSeries(int iView)
        {
            string sErr = string.Empty;
            try
            {
                // Without a class or a property table, nothing is loaded and oDsDocRevSeries stays
                // as it was.
                if (iDOC_GENO_Key <= 0 || oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                oDsDocRevSeries = new DataSet();
                // iOrderID is passed when it is positive, and -2 otherwise. A result other than 1
                // leaves the revision rows unchanged.
                if (oDocumentTools.GetRevisionSeriesForAddDoc(iDOC_GENO_Key, iOrderID > 0 ? iOrderID : -2, ref oDsDocRevSeries, ref sErr) != 1)
                    return;
                if (!(oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0))
                    return;
                // A task can predefine the revision the document starts with.
                DataRow oDrFirst = oDsDocRevSeries.Tables[0].Rows[0];
                // A predefined revision of 0 or more is used when the series has a row with that
                // INTERNAL_REV_NO. Otherwise the first row is used. For example, predefined 2 with
                // rows 0, 1 and 2 picks row 2, while predefined 7 picks the first row.
                if (Predefined_RevisionNumber >= 0 && oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO = " + Predefined_RevisionNumber.ToString()).Length > 0)
                    oDrFirst = oDsDocRevSeries.Tables[0].Select("INTERNAL_REV_NO = " + Predefined_RevisionNumber.ToString())[0];
                foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='INT_REV_NO' AND VIEW_ID=" + iView.ToString() + " AND VIEW_TYPE=" + iViewType.ToString()))
                {
                    // Only empty INT_REV_NO rows are filled, so a revision already set, for
                    // example by a personal view, is kept.
                    if (oDr["DEFAULT_VALUE"].ToString().Length > 0)
                        continue;
                    oDr["DEFAULT_VALUE"] = oDrFirst["EXTERNAL_REV_NO"];
                    oDr["DEFAULT_VALUE_INTERNAL"] = oDrFirst["INTERNAL_REV_NO"];
                    // The series id is copied only when the result has a REV_SERIES_ID column.
                    if (oDrFirst.Table.Columns.Contains("REV_SERIES_ID"))
                        oDr["DEFAULT_VALUE_INTERNAL_ID"] = oDrFirst["REV_SERIES_ID"];
                }
                oDsDOCpropCommon.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillRevisionSeries", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Adds the custom properties of the class to the view and loads their lists.
        /// </summary>
        private void FillCustomProperties(int iView)
        {
            string sErr = string.Empty;
            DataRow oDrNew = null;
            try
            {
                if (iDOC_GENO_Key <= 0 || oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                // The custom details come from GET_CUSTOM_CHAR_DETAILS with the class key, 0 and
                // the login name. The login name goes through CompileSQL, and the result stays in
                // oDsCustom for SaveDateValue and the list editors.
                string[] sSQL = new string[] { " *,GET_CUSTOM_CHAR_DETAILS " + iDOC_GENO_Key.ToString() + " ,0, N'" + oTools.CompileSQL(oTools.LoginName) + "'" };
                oDsCustom = new DataSet();
                if (oTools.GetData(oTools.Native, sSQL, ref oDsCustom, ref sErr) != 1 || oDsCustom.Tables.Count == 0)
                    return;
                foreach (DataRow oDrCustom in oDsCustom.Tables[0].Rows)
                {
                    // Rows with CAN_VIEW "0" are skipped. Without that column, every row is kept.
                    if (oDrCustom.Table.Columns.Contains("CAN_VIEW") && oDrCustom["CAN_VIEW"].ToString() == "0")
                        continue;
                    string sField = oDrCustom["FIELD_NAME"].ToString();
                    // A field already present in this view and type is not added again, so calling
                    // this for the same view twice adds no duplicates.
                    if (oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sField) + "' AND VIEW_ID=" + iView.ToString() + " AND VIEW_TYPE=" + iViewType.ToString()).Length > 0)
                        continue;
                    oDrNew = oDsDOCpropCommon.Tables[0].NewRow();
                    // Each new row is marked custom and tied to the current view, type and class,
                    // so the view's RowFilter shows it. Its values start empty.
                    oDrNew["IS_CUSTOM"] = 1;
                    oDrNew["VIEW_ID"] = iView;
                    oDrNew["VIEW_TYPE"] = iViewType;
                    oDrNew["GENO_KEY"] = iDOC_GENO_Key;
                    oDrNew["FIELD_NAME"] = sField;
                    oDrNew["FIELD_DESCRIPTION"] = oDrCustom["CHAR_NAME"];
                    oDrNew["DEFAULT_VALUE"] = string.Empty;
                    oDrNew["DEFAULT_VALUE_INTERNAL"] = string.Empty;
                    if (oDrCustom.Table.Columns.Contains("IS_MANDATORY"))
                        oDrNew["IS_MANDATORY"] = oDrCustom["IS_MANDATORY"];
                    oDsDOCpropCommon.Tables[0].Rows.Add(oDrNew);
                }
                oDsDOCpropCommon.AcceptChanges();
                // Column setup runs after the new rows are committed.
                CustomPropertyColumnCreation();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillCustomProperties", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Dates are kept in universal time and shown in local time.
        /// </summary>
        private void ConvertDateTimetoLocalDateTime(int iView)
        {
            DateTime dtValue;
            try
            {
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                // Every field whose name ends in _DATE is converted. In a DataColumn LIKE
                // expression, only % and * are wildcards, so the underscore is matched literally.
                foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Select("FIELD_NAME LIKE '%_DATE' AND VIEW_ID=" + iView.ToString() + " AND VIEW_TYPE=" + iViewType.ToString()))
                {
                    // Text that parses with the invariant culture is taken as UTC and written back
                    // as local time in "yyyy/MM/dd HH:mm". For example, 10:00 stored becomes 12:00
                    // on a machine two hours ahead of UTC. Text that does not parse stays as it
                    // is.
                    if (DateTime.TryParse(oDr["DEFAULT_VALUE"].ToString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out dtValue))
                        oDr["DEFAULT_VALUE"] = DateTime.SpecifyKind(dtValue, DateTimeKind.Utc).ToLocalTime().ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                }
                oDsDOCpropCommon.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ConvertDateTimetoLocalDateTime", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// When the class numbers its documents itself the number field is left for the
        /// numbering: 1 then, 0 when the user types the number.
        /// </summary>
        private int FillDocNumberBasedonAutoGenerateTemplate(ref string rsErr)
        {
            try
            {
                // Numbering is automatic when the class has a template id above 0, or when
                // CONFIG_DOC's DOC_NUM_AUTOGEN is 1. Only the first row of each result is read.
                DataTable oDtTemplate = GetParamData("SELECT COALESCE(DOC_NUM_TMPL_ID, 0) FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iDOC_GENO_Key);
                DataTable oDtConfig = GetParamData("SELECT COALESCE(DOC_NUM_AUTOGEN, '0') FROM CONFIG_DOC");
                bool bAuto = (oDtTemplate.Rows.Count > 0 && oTools.ConvertToInt(oDtTemplate.Rows[0][0]) > 0)
                    || (oDtConfig.Rows.Count > 0 && oTools.ConvertToInt(oDtConfig.Rows[0][0]) == 1);
                if (!bAuto)
                    return 0;
                // In the automatic case the first button of rpiButton is shown and 1 is returned.
                // Otherwise 0 is returned and the buttons are not touched.
                if (rpiButton.Buttons.Count > 0)
                    rpiButton.Buttons[0].Visible = true;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillDocNumberBasedonAutoGenerateTemplate", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Takes properties from the name of the chosen file as the numbering options of the
        /// class set: the number from the name, other properties from parts of it.
        /// </summary>
        private void GenerateDocumentPropertiesBasedonFile()
        {
            string sName = string.Empty;
            int iChars = 0, iFrom = 0, iTo = 0;
            try
            {
                // Both numbering tables and at least one options row are needed, as well as a real
                // name in txtFN rather than the drop prompt.
                if (oDsNumOptions == null || oDsNumOptions.Tables.Count < 2 || oDsNumOptions.Tables[0].Rows.Count == 0)
                    return;
                if (txtFN.Text.Length == 0 || txtFN.Text == "Drag and Drop file / folder here")
                    return;
                // The extension and folders are dropped. For example, a path ending in AB12-X.pdf
                // gives "AB12-X".
                sName = Path.GetFileNameWithoutExtension(txtFN.Text.Trim());
                DataRow oDrOpt = oDsNumOptions.Tables[0].Rows[0];
                // When USE_FILE is 1, DOC_NO takes the first CHARACTERS_FILE characters. It takes
                // the whole name when that count is 0 or less, or is not smaller than the name
                // length. For example, 4 with "AB12-X" gives "AB12".
                if (oTools.ConvertToInt(oDrOpt["USE_FILE"]) == 1)
                {
                    iChars = oTools.ConvertToInt(oDrOpt["CHARACTERS_FILE"]);
                    SetPropertyValue("DOC_NO", iChars > 0 && iChars < sName.Length ? sName.Substring(0, iChars) : sName, string.Empty);
                }
                foreach (DataRow oDrMap in oDsNumOptions.Tables[1].Rows)
                {
                    // Positions are 1-based and inclusive, clamped to the name. For example,
                    // POSITION_FROM 5 and POSITION_TO 9 on "AB12-X" give positions 5 to 6, which
                    // is "-X". A range that starts past the end is skipped.
                    iFrom = Math.Max(1, oTools.ConvertToInt(oDrMap["POSITION_FROM"]));
                    iTo = Math.Min(sName.Length, oTools.ConvertToInt(oDrMap["POSITION_TO"]));
                    if (iTo >= iFrom)
                        SetPropertyValue(oDrMap["OBJECT_PROPERTIES"].ToString(), sName.Substring(iFrom - 1, iTo - iFrom + 1), string.Empty);
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GenerateDocumentPropertiesBasedonFile", this.Name, "Document"); }
                catch { }
            }
        }

        private int Get_NumberingOptions(int iGenoKey, ref DataSet oDsGetNumOptions, ref string rsErr)
        {
            string[] sqlText = new string[2];
            try
            {
                // Two result tables come back in this order: the class's options row, then the
                // property position mappings. GenerateDocumentPropertiesBasedonFile reads them as
                // Tables[0] and Tables[1].
                sqlText[0] = "*,Select USE_FILE_PROJECT,USE_FILE,CHARACTERS_FILE_PROJECT,CHARACTERS_FILE,SELECT_DOCUMENT_TEMPLATE from DP_LEVEL_DOC " +
                            " where GENO_KEY = " + iGenoKey;
                sqlText[1] = "*,SELECT OBJECT_PROPERTIES,NUMBER_FROM,NUMBER_LENGTH,NUMBER_TO,POSITION_FROM,POSITION_TO FROM DP_LEVEL_DOC_AD_NUMBER_OPTION WHERE GENO_KEY =" + iGenoKey;
                // A new data set replaces the caller's. The method returns 1 only when GetData
                // returns 1, and -1 otherwise.
                oDsGetNumOptions = new DataSet();
                return oTools.GetData(oTools.Native, sqlText, ref oDsGetNumOptions, ref rsErr) == 1 ? 1 : -1;
            }
            catch (Exception excep)
            {
                try { oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, " Document"); }
                catch { }
                rsErr = excep.Message;
                return -1;
            }
        }

        /// <summary>
        /// Fills the list editor of a custom property with its values.
        /// </summary>
        private int LoadLov(int iClassId, int iCharId, bool bRefresh, ref string sErr)
        {
            try
            {
                // The list values of one custom property of one class are read, ordered by
                // LOV_VALUE.
                DataTable oDt = GetParamData("SELECT LOV_ID, CLASS_ID, CHAR_ID, LOV_VALUE, LOV_DISPLAY, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = @p0 AND CHAR_ID = @p1 ORDER BY LOV_VALUE", iClassId, iCharId);
                // The values of every list shown are kept together, keyed by LOV_ID.
                oDt.TableName = "CUSTOM_LOV";
                // With LOV_ID as the key, Merge updates rows already cached instead of adding
                // duplicates when the same list is loaded again.
                oDt.PrimaryKey = new DataColumn[] { oDt.Columns["LOV_ID"] };
                if (oDsCustomLov == null)
                    oDsCustomLov = new DataSet();
                oDsCustomLov.Merge(oDt);
                // The shared list editor is refilled with only this property's LOV_DISPLAY texts,
                // in place of the previous property's values.
                rpiComboAuto.Items.Clear();
                foreach (DataRow oDr in oDt.Rows)
                    rpiComboAuto.Items.Add(oDr["LOV_DISPLAY"].ToString());
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LoadLov", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }
    }
}
