/*
 * Handles editor events for a grid of documents being added or edited in bulk, plus a background
 * file upload and a matching-task check. Each date column works in two steps. Its
 * EditValueChanging handler fixes up the typed value and stores it in a form field such as
 * odttimeExpRplyDate. The paired ParseEditValue handler then uses that stored value when its hour
 * or minute is non-zero, otherwise it gives a midnight value the current time through SetDatetime,
 * and it always clears the field afterwards. LOV combo picks write an LOV id onto the selected
 * Documents rows. The upload worker fills file URLs on rows that lack them, then reports progress
 * and completion back to the UI thread.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Nucleus_GateWay;
using Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WBizLogics;
using WMsg;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {



        /// <summary>
        /// Repository item combo to hold Custom Type
        /// </summary>

        /// <summary>
        /// To allow check for matching task for document on SaveDocument
        /// </summary>

        /// <summary>
        /// To hold matching tasks for form
        /// </summary>

        /// <summary>
        /// To control the combo values
        /// Dataset containing the user given values for combos
        /// </summary>

        /// <summary>
        /// Dataset containing the user char ids
        /// </summary>

        /// <summary>
        /// To hold combo values for user
        /// </summary>




        /// <summary>
        /// Rows whose files are uploaded in the first pass of the background upload.
        /// </summary>
        /// <summary>
        /// Set only when the background upload finishes without error or cancel.
        /// </summary>

        private void RPIExpectedReplydate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Holds -1 cast to the enum until the calendar call assigns it, so the Success check
            // below passes only after that call has really run.
            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode = (Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);
            Nucleus_GateWay.cUtilities oGateWay = new Nucleus_GateWay.cUtilities(ref oTools);
            string sMsg = string.Empty;
            // Stays -1 when nothing is selected or PROJECT_ID does not parse, and that -1 is still
            // passed to the calendar lookup.
            int iProjectID = -1;
            DataSet ods_Calendar = new DataSet();
            DateTime dtDate = new DateTime();
            DateTime dtOldValue = new DateTime();
            // The grid's own selection replaces this array before it is read, so its size of 100
            // never limits anything.
            int[] iSelectedRows = new int[100];
            DataTable odt_Project = new DataTable();

            try
            {
                // A text that does not parse leaves dtDate at DateTime.MinValue. A null NewValue
                // throws here and lands in the empty catch, so the edit goes ahead unchanged.
                DateTime.TryParse(e.NewValue.ToString(), out dtDate);
                // With no old value, dtOldValue stays at default(DateTime), so any real new date
                // counts as a change and triggers the calendar lookup.
                if (e.OldValue != null)
                    DateTime.TryParse(e.OldValue.ToString(), out dtOldValue);

                if (gvDocuments.SelectedRowsCount > 0)
                {
                    // Only the first selected handle supplies the project. For example, with
                    // handles 4 and 7 selected, the row at handle 4 provides PROJECT_ID.
                    iSelectedRows = (grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                    if (iSelectedRows == null)
                        return;

                    if (iSelectedRows.Length > 0)
                    {
                        // ToTable copies the view's columns and the rows are then cleared, so the
                        // import below yields a one-row table with the grid's schema.
                        odt_Project = ((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        odt_Project.Rows.Clear();
                        odt_Project.ImportRow(((GridView)grdDocuments.FocusedView).GetDataRow(iSelectedRows[0]));
                        if (odt_Project.Rows.Count > 0)
                        {
                            Int32.TryParse(odt_Project.Rows[0]["PROJECT_ID"].ToString(), out iProjectID);
                        }
                    }
                }


                // The calendar is consulted only when the date part changes, so changing only the
                // time on the same day keeps the typed time. Whatever NewValue ends up as is then
                // parsed into odttimeExpRplyDate for RPIExpectedReplydate_ParseEditValue.
                if (dtOldValue.Date != dtDate.Date)
                {
                    // Asks the gateway for the working calendar of that day and project. Any
                    // return other than Success leaves NewValue as typed.
                    eReturnCode = oGateWay.GetCalendarDetailsOfTheDay(dtDate, iProjectID, ref ods_Calendar, ref sMsg);
                    if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (ods_Calendar != null && ods_Calendar.Tables.Count > 0 && ods_Calendar.Tables[0].Rows.Count > 0)
                        {
                            // END_TIME takes priority over DAY_END_TIME. When both are empty the
                            // typed value is kept.
                            if (ods_Calendar.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtEndTime;
                                DateTime.TryParse(ods_Calendar.Tables[0].Rows[0]["END_TIME"].ToString(), out dtEndTime);
                                // The date is formatted with the local format so that the parse
                                // that follows and the editor read it back the same way.
                                e.NewValue = dtEndTime.ToString(oTools.sLocalDateTimeFormat);
                            }
                            else if (ods_Calendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)
                            {
                                DateTime dtDay_EndTime;
                                DateTime.TryParse(ods_Calendar.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dtDay_EndTime);
                                e.NewValue = dtDay_EndTime.ToString(oTools.sLocalDateTimeFormat);
                            }
                        }
                    }
                   
                }

                //Getting new value with date and time
                DateTime.TryParse(e.NewValue.ToString(), out odttimeExpRplyDate);
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Uses the same "00:xx gets the current time" rule as the End of Life editor and leaves
        /// the final value in odttimeCustomDate.
        /// </summary>
        private void riCustomDate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                DateTime dtemp;
                bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dtemp);
                // A time of 00:xx is treated as "no time picked", and the current time of day is
                // added. For example 00:00 picked at 14:35 becomes 14:35, and 00:45 becomes 15:20.
                // A value that does not parse is left as it is.
                if (bParsed && dtemp.Hour == 0)
                {
                    DateTime dtTemp = dtemp.Add(System.DateTime.Now.TimeOfDay);
                    e.NewValue = dtTemp.ToString(oTools.sLocalDateTimeFormat);
                }
                //Getting new value with date and time
                DateTime.TryParse(e.NewValue.ToString(), out odttimeCustomDate);
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Each change of the selected combo item writes its LOV id onto the selected rows straight
        /// away.
        /// </summary>
        private void rpiComboAuto_SelectedValueChanged(object sender, EventArgs e)
        {
            SaveLovComboValue();
        }

        /// <summary>
        /// Saves the LOV combo value to Dataset
        /// </summary>
        private void SaveLovComboValue()
        {
            DataRow[] oDrValues = null;
            string sTaskText = "";

            try
            {
                #region SaveLovComboValue
                // Field names of custom characteristic columns look like CHAR_12. The number after
                // the prefix is the CHAR_ID used in the lookup below.
                string sCaption = ((GridView)gvDocuments).FocusedColumn.FieldName;
                string sName = string.Empty;
                // Posting the editor first pushes the pending combo value into the data source
                // before the changes are accepted.
                grdDocuments.MainView.PostEditor();
                oDsGrid.AcceptChanges();
                GridView sourceView = (GridView)grdDocuments.FocusedView;
                if (sourceView != null && sourceView.ActiveEditor != null)
                {
                    // This is the display text of the editor, so it is matched against
                    // LOV_DISPLAY, which is rebuilt below in the same display style.
                    sName = sourceView.ActiveEditor.Text;
                }
                if (sName != String.Empty)
                {
                    // Only custom characteristic columns carry LOV ids, and every other column
                    // skips straight to the refresh.
                    if (sCaption.StartsWith("CHAR_"))
                    {
                        if (sName != string.Empty)
                        {
                            if (oDsCustomLovValues != null && oDsCustomLovValues.Tables.Count > 0 && oDsCustomLovValues.Tables[0].Rows.Count > 0)
                            {
                                // The helper column is dropped and added again so that each call
                                // rebuilds it from the current display style. It is removed again
                                // at the end, so the stored LOV data keeps no helper column.
                                if (oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                    oDsCustomLovValues.Tables[0].Columns.Remove("LOV_DISPLAY");
                                if (!oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                    oDsCustomLovValues.Tables[0].Columns.Add("LOV_DISPLAY", typeof(string));
                                for (int i = 0; i < oDsCustomLovValues.Tables[0].Rows.Count; i++)
                                {
                                    // Style 0 shows the value, 1 the description, 2
                                    // "value(description)" and 3 "description(value)". For
                                    // example, value A1 with description Approved gives
                                    // "A1(Approved)" under style 2. Any other style leaves
                                    // LOV_DISPLAY null, so no row can match.
                                    switch (oTools.iCustomLOVDisplayStyle)
                                    {
                                        case 0:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_VALUE"].ToString();
                                            break;
                                        case 2:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_VALUE"].ToString() + "(" + oDsCustomLovValues.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString() + ")";
                                            break;
                                        case 1:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString();
                                            break;
                                        case 3:
                                            oDsCustomLovValues.Tables[0].Rows[i]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[i]["LOV_DESCRIPTION"].ToString() + "(" + oDsCustomLovValues.Tables[0].Rows[i]["LOV_VALUE"].ToString() + ")";
                                            break;
                                    }
                                }
                                // The editor text goes through CompileSQL before it is put inside
                                // the quoted filter, and CHAR_ID comes from the field name, so
                                // CHAR_12 filters on CHAR_ID = 12.
                                oDrValues = oDsCustomLovValues.Tables[0].Select("LOV_DISPLAY ='" + oTools.CompileSQL(sName) + "' AND CHAR_ID =  " + sCaption.Replace("CHAR_", ""));
                                int iLov_ID = -1;
                                // When the LOV_ID text does not parse, iLov_ID stays -1 and that
                                // -1 is what gets written.
                                Int32.TryParse(oDrValues[0][Shared.NewEnumerators.DOCUMENT_PROPERTY.LOV_ID.ToString()].ToString(), out iLov_ID);

                                // One pick applies the same id to every selected row. The id
                                // column, for example CHAR_12_LOV_ID, is created with string type
                                // the first time it is needed.
                                foreach (int selectedRow in ((GridView)gvDocuments).GetSelectedRows())
                                {
                                    // Each row handle from the view is resolved to its data row,
                                    // so sorting or filtering the grid does not change which
                                    // Documents row is written.
                                    if (!oDsGrid.Tables["Documents"].Columns.Contains(sCaption + "_LOV_ID"))
                                        oDsGrid.Tables["Documents"].Columns.Add(sCaption + "_LOV_ID", typeof(string));
                                    ((GridView)gvDocuments).GetDataRow(selectedRow)[sCaption + "_LOV_ID"] = iLov_ID;
                                }
                                if (oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                    oDsCustomLovValues.Tables[0].Columns.Remove("LOV_DISPLAY");
                            }
                        }
                    }
                }

                // Accepting again marks the written ids as unchanged rows, and the post and
                // refresh make the grid show the current values.
                oDsGrid.AcceptChanges();
                ((BaseView)gvDocuments).PostEditor();
                ((BaseView)gvDocuments).RefreshData();
                #endregion SaveLovComboValue
            }
            catch (Exception ex)
            {
                try
                {
                    // Failures are only logged, and a failure while logging is swallowed, so the
                    // combo event never raises.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document Properties");
                }
                catch { }
            }
            #region Finally
            finally
            {

            }
            #endregion Finally
        }

        private void ridtpExpectedreplydate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            //To set the receive date & time field in the Document Grid
            try
            {
                DateTime dtemp = new DateTime(); ;
                // A parsed value of exactly midnight gets the current time of day. For example,
                // 00:00:00 picked at 09:15:30 becomes 09:15:30 on the picked date.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtemp))
                {
                    SetDatetime(ref dtemp);
                    e.Value = dtemp;
                }

                // A value captured in EditValueChanging replaces the parsed one when its hour or
                // minute is non-zero, so 10:00 and 00:30 are used too.
                if (odttimeExpRecBackDate.Hour != 0 || odttimeExpRecBackDate.Minute != 0)
                    e.Value = odttimeExpRecBackDate;
            }
            catch
            {
            }
            finally
            {
                // Clearing the field in finally means a captured value applies to one parse only.
                // A later parse with no new EditValueChanging falls back to SetDatetime.
                odttimeExpRecBackDate = new DateTime();
            }
        }

        /// <summary>
        /// Uses the same parse pattern as the other date editors, with odttimeLetterDate as the
        /// value captured beforehand.
        /// </summary>
        private void ridtpletterdate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            //To set letter date with date and time field in the Document Grid
            try
            {
                DateTime dttemp = new DateTime();
                // A null or unparsable value is passed on as it came in, unless the captured value
                // below replaces it.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dttemp))
                {
                    SetDatetime(ref dttemp);
                    e.Value = dttemp;

                }
                // Seconds are not checked, so a captured value such as 00:00:30 is ignored and the
                // parsed value stays.
                if (odttimeLetterDate.Hour != 0 || odttimeLetterDate.Minute != 0)
                    e.Value = odttimeLetterDate;
            }
            catch
            {
            }
            finally
            {
                // Resetting to default(DateTime), whose hour and minute are both 0, disables the
                // override until the next capture.
                odttimeLetterDate = new DateTime();
            }
        }

        /// <summary>
        /// Uses the same pattern for the receipt date, driven by odttimeReceiptDate.
        /// </summary>
        private void RPIReceiptDate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            //To set the receive date & time field in the Document Grid
            try
            {
                DateTime dtemp = new DateTime(); ;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtemp))
                {
                    SetDatetime(ref dtemp);
                    e.Value = dtemp;

                }
                // The captured receipt value, when it carries a time, wins over the parsed and
                // SetDatetime-adjusted one.
                if (odttimeReceiptDate.Hour != 0 || odttimeReceiptDate.Minute != 0)
                    e.Value = odttimeReceiptDate;
            }
            catch
            {
            }
            finally
            {
                // Cleared on every path, including after an exception swallowed above.
                odttimeReceiptDate = new DateTime();
            }
        }


        /// <summary>
        /// Pairs with RPIExpectedReplydate_EditValueChanging, so a calendar end time captured there
        /// replaces the parsed value here.
        /// </summary>
        private void RPIExpectedReplydate_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            //To set the Expected reply date & time field in the Document Grid
            try
            {
                DateTime dtemp = new DateTime(); ;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtemp))
                {
                    SetDatetime(ref dtemp);
                    e.Value = dtemp;

                }
                // For example, if the calendar gave 17:30 for the picked day, the cell receives
                // that date at 17:30 rather than the current time.
                if (odttimeExpRplyDate.Hour != 0 || odttimeExpRplyDate.Minute != 0)
                    e.Value = odttimeExpRplyDate;
            }
            catch
            {
            }
            finally
            {
                // Cleared so that the next expected reply date edit starts without a calendar
                // time.
                odttimeExpRplyDate = new DateTime();
            }
        }

        /// <summary>
        /// Any time in the 00:xx hour counts as "no time picked" here, while SetDatetime in the
        /// parse step reacts only to exactly 00:00:00.
        /// </summary>
        private void RPIEndOfLife_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                DateTime dtemp;
                bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dtemp);
                if (bParsed && dtemp.Hour == 0)
                {
                    // For example, 00:45 entered at 14:35 becomes 15:20, because the whole current
                    // time of day is added to the existing 45 minutes.
                    DateTime dtTemp = dtemp.Add(System.DateTime.Now.TimeOfDay);
                    e.NewValue = dtTemp.ToString(oTools.sLocalDateTimeFormat);
                }
                //Getting new value with date and time
                DateTime.TryParse(e.NewValue.ToString(), out odttimeEndOfLife);
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Consumes odttimeEndOfLife, which is stored by RPIEndOfLife_EditValueChanging just before
        /// this parse runs.
        /// </summary>
        private void RPIEndOfLife_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            //To set the end of life date & time field in the Document Grid
            try
            {
                DateTime dtemp = new DateTime(); ;
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtemp))
                {
                    SetDatetime(ref dtemp);
                    e.Value = dtemp;

                }
                // The value stored during the change wins whenever its hour or minute is non-zero.
                if (odttimeEndOfLife.Hour != 0 || odttimeEndOfLife.Minute != 0)
                    e.Value = odttimeEndOfLife;
            }
            catch
            {
            }
            finally
            {
                // Reset so that a stored End of Life time does not leak into a later parse.
                odttimeEndOfLife = new DateTime();
            }
        }

        /// <summary>
        /// Hiding the text editor after a click means a value can only come from the button or
        /// list, not from typing.
        /// </summary>
        private void rpiComboAuto_Click(object sender, EventArgs e)
        {
            (rpiComboAuto as RepositoryItemButtonEdit).TextEditStyle = TextEditStyles.HideTextEditor;
        }

        private void RPIEndOfLife_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void RPIEndOfLife_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on the BackgroundWorker thread in two passes: first the Excel rows in
        /// oDsCommonExcel, then the attachment rows in the ASSO_DOC table. Each pass uploads only
        /// the rows that have no URL yet.
        /// </summary>
        private void bgwFileUploadExcel_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Each run appends a start line to BulkDocumentAdd_Log.txt in the application
                // folder.
                File.AppendAllText(Path.Combine(Application.StartupPath, "BulkDocumentAdd_Log.txt"), DateTime.Now.ToString("dd-MMM-yyyy HH:mm") + "\t" + "bgwFileUploadExcel_DoWork --- > Start" + Environment.NewLine);

                string sFileName = string.Empty;
                string sFileURL = string.Empty;
                int iRC = -1;
                string sErrMsg = string.Empty;
                int iIsEncrypted = -1;
                Nucleus_GateWay.cFileManager oFileGateway = new Nucleus_GateWay.cFileManager(ref oTools);

                // These are floats so that i / iRowCount is not integer division. For example, the
                // 3rd of 8 rows gives 37.5, which Convert.ToInt32 rounds to 38.
                float i = 1;
                float iProgress = 1;
                if (oDsCommonExcel != null && oDsCommonExcel.Tables.Count > 0 && oDsCommonExcel.Tables[0].Rows.Count > 0)
                {
                    // Only rows with a null FILE_URL are taken. The empty-string check below also
                    // skips rows whose URL is set but blank, so uploaded rows are never sent
                    // again.
                    DataRow[] drLovValues = oDsCommonExcel.Tables[0].Select("FILE_URL IS NULL");
                    float iRowCount = drLovValues.Length;

                    foreach (DataRow odr in drLovValues)
                    {
                        ShowProgressLabel("File upload in progress..");
                        sFileName = odr["ORIGINAL_F_NAME"].ToString();
                        if (odr["FILE_URL"].ToString() == "")
                        {
                            if (sFileName != string.Empty)
                            {
                                // A return of 1 means success. Any other return puts the gateway's
                                // error text in the row's COMMENTS and leaves FILE_URL empty.
                                if (oFileGateway.UploadFile(sFileName, ref sFileURL, ref iRC, ref sErrMsg, iIsEncrypted, null) != 1)
                                {
                                    odr["COMMENTS"] = sErrMsg;
                                }
                                else
                                {
                                    // Progress is reported only after a successful upload, so
                                    // failed rows do not move the bar even though i still counts
                                    // them.
                                    iProgress = i / iRowCount * 100;
                                    bgwFileUpload.ReportProgress(Convert.ToInt32(iProgress));

                                    odr["FILE_URL"] = sFileURL;
                                    odr["FILE_NAME"] = Path.GetFileName(sFileName);
                                    odr["SOURCE_FILE_LOCATION"] = sFileName;
                                    // The rows are marked unencrypted even though -1 is passed as
                                    // the encryption flag to the upload.
                                    odr["IS_ENCRYPTED"] = 0;
                                }
                            }
                        }

                        // Runs after the first row is processed, whatever its result, and switches
                        // the form into upload mode with its controls disabled.
                        if (i == 1)
                        {
                            SetFileUpload(true);
                            EnableDisable(false);
                        }
                        i++;
                    }
                }
                // Attachments keep their upload URL in TEMP_FILE_URL and their source path in
                // FILE_PATH, instead of the column names used by the Excel rows.
                if (oDsGrid != null && oDsGrid.Tables.Contains(NewEnumerators.DMS_Tables.ASSO_DOC.ToString()) && oDsGrid.Tables[NewEnumerators.DMS_Tables.ASSO_DOC.ToString()].Rows.Count > 0)
                {
                    DataRow[] drLovValues = oDsGrid.Tables[NewEnumerators.DMS_Tables.ASSO_DOC.ToString()].Select("TEMP_FILE_URL IS NULL");
                    float iRowCount = drLovValues.Length;

                    foreach (DataRow odr in drLovValues)
                    {
                        ShowProgressLabel("Attachment File upload in progress..");
                        sFileName = odr["FILE_PATH"].ToString();
                        if (odr["TEMP_FILE_URL"].ToString() == "")
                        {
                            if (sFileName != string.Empty)
                            {
                                if (oFileGateway.UploadFile(sFileName, ref sFileURL, ref iRC, ref sErrMsg, iIsEncrypted, null) != 1)
                                {
                                    odr["COMMENTS"] = sErrMsg;

                                    // The error is also copied to the parent Documents row,
                                    // matched on document number, sheet, revision and user
                                    // revision. The Contains check keeps the same message from
                                    // being appended twice.
                                    DataRow[] dr = oDsGrid.Tables["Documents"].Select("DOCUMENT_NO='" + odr["DOC_NO"].ToString() + "' AND SHEET_NO=" + odr["SHEET_NO"].ToString() + " AND REV_NO='" + odr["REV_NO_VALUE"].ToString() + "' AND USER_REV_NO='" + odr["USER_REV_NO_VALUE"].ToString() + "'");
                                    if (dr.Length > 0)
                                        if (!dr[0]["COMMENTS"].ToString().Contains(sErrMsg))
                                            this.Invoke((MethodInvoker)delegate { dr[0]["COMMENTS"] += sErrMsg; });
                                }
                                else
                                {
                                    iProgress = i / iRowCount * 100;
                                    bgwFileUpload.ReportProgress(Convert.ToInt32(iProgress));
                                    odr["TEMP_FILE_URL"] = sFileURL;
                                    odr["FILE_NAME"] = Path.GetFileName(sFileName);
                                    // GetExtension keeps the leading dot, so a file named plan.pdf
                                    // stores .pdf as its type.
                                    odr["FILE_TYPE"] = Path.GetExtension(sFileName);
                                    odr["SOURCE_FILE_LOCATION"] = sFileName;
                                    odr["IS_ENCRYPTED"] = 0;
                                }
                            }
                        }

                        // Because i carries on from the first pass, this block runs in this pass
                        // only when the first pass processed no rows.
                        if (i == 1)
                        {
                            SetFileUpload(true);
                            EnableDisable(false);
                        }
                        i++;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Rethrowing hands the exception to the BackgroundWorker, which passes it to
                // RunWorkerCompleted as e.Error.
                throw;
            }
        }

        /// <summary>
        /// Moves the reported percentage into the form's progress display. Any display error is
        /// ignored.
        /// </summary>
        private void bgwFileUploadExcel_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                ShowProgress(e.ProgressPercentage);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Only a run that ends with no error and no cancel sets bCompleteFileUpload and turns the
        /// controls back on.
        /// </summary>
        private void bgwFileUploadExcel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            try
            {
                if (e.Error != null)
                {
                    // The full exception text, stack included, is shown in the progress label.
                    ShowProgressLabel(e.Error.ToString());
                }

                else if (e.Cancelled)
                {
                    ShowProgressLabel("Upload Canceled");
                }
                else
                {
                    // The completion message is shown first and blocks until it is closed, and
                    // only then do the label and flags update.
                    MessageBox.Show(MsgManager.GetMessage("M_8082"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ShowProgressLabel("Upload Completed");
                    bCompleteFileUpload = true;
                    EnableDisable(true);
                }
            }
            catch { }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Prepares the selected documents with SaveDoc without saving them, then asks
        /// MatchingTasks for tasks that fit them, filling oDs_MatchingTasks.
        /// </summary>
        private void nbiMatchingTasks_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            DocumentTools oDoc = new DocumentTools(ref oTools);
            int iRC = -1;
            string sMsg = string.Empty;
            DataSet oDsResult = new DataSet();
            DataSet oDSNew = new DataSet();
            DataSet oDs_HistoryTransaction = new DataSet();
            DataSet oDS_Attachments = new DataSet();
            List<string> Files = new List<string>();
            DataSet oDsMainList = new DataSet();
            DataRow[] dr = null;

            try
            {
                // Fills oDsMainList with the selected rows. A negative result is turned into an
                // exception, so the catch below logs it and shows its message.
                iRC = GetSelectedRows(ref oDsMainList, ref sMsg);
                if (iRC < 0)
                    throw new Exception(sMsg);

              
                // Stops with an information message when no rows are selected.
                if (oDsMainList == null || oDsMainList.Tables.Count < 1 || oDsMainList.Tables[0].Rows.Count < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if(oDsMainList == null && oDsMainList.Tables.Count <=0 || oDsMainList.Tables[0].Rows.Count > 0)
                {
                    // Rows without a document number trigger a Yes/No question that defaults to
                    // No, and answering No cancels the check.
                    dr = oDsMainList.Tables[0].Select("DOCUMENT_NO IS NULL OR DOCUMENT_NO = ''");
                    
                         if (dr !=null && dr.Length>0)
                    {
                        if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17567"), 2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                // The documents are prepared before matching, and MatchingTasks works on what
                // SaveDoc returns. Called with bSave false, SaveDoc returns -3 once the documents
                // are prepared without saving them; -1 is a failure.
                iRC = oDoc.SaveDoc(false, ref oDsGrid, ref oDs_HistoryTransaction, ref oDS_Attachments, ref oDsCustomChar, ref oDsMails, ref Files, ref sMsg, ref oDsResult, this.iSubmittalId);
                if (iRC == -1)
                    throw new Exception(sMsg);

                // When opened from a submittal, a copy of the result is renamed so that the
                // document details are read under the INPUT_MAIN name and oDsResult itself stays
                // unchanged.
                if (iCallFromSubmittal == 1)
                {
                    oDSNew = oDsResult.Copy();
                    if (oDSNew != null && oDSNew.Tables.Count > 0 && oDSNew.Tables.Contains(NucleusCoreDBConstants.DB_TABLES.INPUT_MAIN.ToString()) && oDSNew.Tables.Contains(NucleusCoreDBConstants.DB_TABLES.INPUT_DOC_DETAILS.ToString()))
                    {
                        // INPUT_MAIN has to be renamed first. Otherwise two tables would share the
                        // INPUT_MAIN name, and the DataSet does not allow duplicate table names.
                        oDSNew.Tables[NucleusCoreDBConstants.DB_TABLES.INPUT_MAIN.ToString()].TableName = "SUBMITTAL_DETAILS";
                        oDSNew.Tables[NucleusCoreDBConstants.DB_TABLES.INPUT_DOC_DETAILS.ToString()].TableName = NucleusCoreDBConstants.DB_TABLES.INPUT_MAIN.ToString();
                    }
                    oDoc.CalledFromBulkDocumentHandling = true;
                    iRC = oDoc.MatchingTasks(iAllowCheck, oDSNew, ref oDs_MatchingTasks, ref sMsg, oDsMainList);
                    // A result of -2 shows message M_17566. Any other result shows nothing here.
                    if (iRC == -2)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17566"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    oDoc.CalledFromBulkDocumentHandling = true;
                    iRC = oDoc.MatchingTasks(iAllowCheck, oDsResult, ref oDs_MatchingTasks, ref sMsg, oDsMainList);
                    if (iRC == -2)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17566"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                // Messages that are blank after trimming are logged but not shown.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The wrench button opens the LOV values for the focused custom characteristic column. It
        /// does so only in custom update mode, and only when the characteristic is not marked
        /// obsolete for that document's type.
        /// </summary>
        private void rpiComboWrench_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            #region rpiComboWrench_ButtonClick
            DataTable dt = new DataTable();
            int iObjectTypeID = -1;
            string sCaption = string.Empty;
            string sFieldName = string.Empty;
            string sName = string.Empty;
            DataRow[] drCollection = null;
            int iIsObsolete = 0;

            try
            {
                if (iUpdateCustomMode == 1)
                {
                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                    {
                        // Task mode reads the focused row of the task grid and sets edit rights on
                        // gvTaskrelDocuments. Every other mode uses the documents grid.
                        if (eCallFrom != WBizLogics.CEnum.MultipleDocumentAccessMode.Task)
                        {
                            dt = ((System.Data.DataView)grdDocuments.FocusedView.DataSource).ToTable();
                            dt.Rows.Clear();
                            // The same one-row-copy technique is used as in the expected reply
                            // date handler, here for the focused row.
                            dt.ImportRow((grdDocuments.FocusedView as ColumnView).GetDataRow((grdDocuments.FocusedView as ColumnView).FocusedRowHandle));

                            if (dt == null || dt.Rows.Count == 0)
                                return;

                            // The document's genealogy id is used as the object type id. It stays
                            // -1 when empty, so no characteristic row can match it.
                            if (dt.Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != string.Empty)
                            {
                                iObjectTypeID = Convert.ToInt32(dt.Rows[0]["DOCUMENT_GENEALOGYID"].ToString());
                            }

                            ((BaseView)gvDocuments).RefreshData();

                            sCaption = ((GridView)gvDocuments).FocusedColumn.Caption;
                            sFieldName = ((GridView)gvDocuments).FocusedColumn.FieldName;
                            sName = ((GridView)gvDocuments).FocusedColumn.Name;

                            // When no characteristic row matches, or IS_OBSOLETE is empty, the
                            // column is treated as not obsolete and stays editable.
                            drCollection = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + iObjectTypeID.ToString() + "AND FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                            if (drCollection != null && drCollection.Length > 0)
                            {
                                if (drCollection[0]["IS_OBSOLETE"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(drCollection[0]["IS_OBSOLETE"].ToString()) == 1)
                                    {
                                        iIsObsolete = 1;
                                    }
                                }
                            }
                            // Edit rights are set on the column before the LOV values are shown,
                            // so an obsolete characteristic cannot be changed through the cell.
                            if (iIsObsolete == 0)
                            {
                                ((ColumnView)gvDocuments).Columns[sFieldName].OptionsColumn.AllowEdit = true;
                                ShowWrenchLovValues();
                            }
                            else
                            {
                                ((ColumnView)gvDocuments).Columns[sFieldName].OptionsColumn.AllowEdit = false;
                            }
                        }
                        else
                        {
                            // A failure reading the focused task row is swallowed, and the lookup
                            // goes on with object type id -1.
                            try
                            {
                                dt = ((System.Data.DataView)grdTask.FocusedView.DataSource).ToTable();
                                dt.Rows.Clear();
                                dt.ImportRow((grdTask.FocusedView as ColumnView).GetDataRow((grdTask.FocusedView as ColumnView).FocusedRowHandle));

                                if (dt == null || dt.Rows.Count == 0)
                                    return;

                                if (dt.Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != string.Empty)
                                {
                                    iObjectTypeID = Convert.ToInt32(dt.Rows[0]["DOCUMENT_GENEALOGYID"].ToString());
                                }
                            }
                            catch { }

                            ColumnView objgview = null;
                            objgview = grdTask.FocusedView as ColumnView;
                            ((BaseView)gvTaskrelDocuments).RefreshData();

                            sCaption = objgview.FocusedColumn.Caption;
                            sFieldName = objgview.FocusedColumn.FieldName;
                            sName = objgview.FocusedColumn.Name;

                            // This is the same obsolete check as in the documents branch, applied
                            // to the focused task-grid column.
                            drCollection = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + iObjectTypeID.ToString() + "AND FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                            if (drCollection != null && drCollection.Length > 0)
                            {
                                if (drCollection[0]["IS_OBSOLETE"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(drCollection[0]["IS_OBSOLETE"].ToString()) == 1)
                                    {
                                        iIsObsolete = 1;
                                    }
                                }
                            }
                            if (iIsObsolete == 0)
                            {
                                ((ColumnView)gvTaskrelDocuments).Columns[sFieldName].OptionsColumn.AllowEdit = true;
                                ShowWrenchLovValues();
                            }
                            else
                            {
                                ((ColumnView)gvTaskrelDocuments).Columns[sFieldName].OptionsColumn.AllowEdit = false;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user but not logged here.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            #endregion rpiComboWrench_ButtonClick
        }

        /// <summary>
        /// Any key press in the wrench combo hides its text editor, so values cannot be typed into
        /// it.
        /// </summary>
        private void rpiComboWrench_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                (rpiComboWrench as RepositoryItemButtonEdit).TextEditStyle = TextEditStyles.HideTextEditor;
            }
            catch (Exception Ex)
            {

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (Ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void rpiComboWrench_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The drop-down never opens, and values are chosen only through the wrench button
                // and ShowWrenchLovValues.
                e.Cancel = true;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (Ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// A date picked without a time of day gets the current time.
        /// </summary>
        private void SetDatetime(ref DateTime rdtValue)
        {
            // Only exact midnight counts as "no time". For example, 00:00:00 at 16:20:05 becomes
            // 16:20:05, while 00:00:01 is left as it is.
            if (rdtValue.TimeOfDay == TimeSpan.Zero)
                rdtValue = rdtValue.Add(DateTime.Now.TimeOfDay);
        }
    }
}
