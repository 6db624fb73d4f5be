/*
 * Checks the files chosen to replace documents, recalculates revision numbers and stores routing
 * choices on the rows of the shared dataset oDS. btnOK_Click is the entry point. It nulls folder
 * paths that no longer exist and checks the submittal counts. It then either runs
 * ReplaceBulkUpdatedDocument on the UI thread for a bulk update, or starts ReplaceOnNucleus on an
 * STA worker thread. The three revision methods load the REV_SERIES_DTL_MSTR mapping into
 * oDsRevisionSeriesMapping when it is not cached, look up the next internal number in each row's
 * series, and write its external label back into the row. GetNextRevisionNoforBulkUpdate also
 * snapshots oDS into oDsBulkUpdateCopy, which ReplaceBulkUpdatedDocument reads to put revision
 * values back on rows that get no replacement file.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using System.IO;


using WSecurity;
using Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Card;
using Workflow;
using Lassalle.Flow;


namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        #region Private Members

        /// <summary>
        /// Shows or hides the marquee progress bar. While it is visible, the toolbar buttons, both
        /// grids, the tab control, the comment box and the dialog buttons are disabled; hiding it
        /// enables them again.
        /// </summary>
        private void ShowProgress(bool bVisible)
        {
            // Any exception, for example from a control already disposed, is swallowed so a
            // progress update never stops the caller.
            try
            {
                // A call from a worker thread re-invokes this method on the bar's own thread with
                // the same flag, because WinForms controls may only be changed on the thread that
                // created them.
                if (progressBar1.InvokeRequired)
                {
                    progressBar1.Invoke(new delShowProgress(ShowProgress), bVisible);
                }
                else
                {
                    progressBar1.Visible = bVisible;
                    progressBar1.Style = ProgressBarStyle.Marquee;

                    tsBtnMatchingOption.Enabled = (!bVisible);
                    tsbtnSelectFolder.Enabled = (!bVisible);
                    tsBtnAutoLink.Enabled = (!bVisible);

                    grdWSReplaceDocuments.Enabled = (!bVisible);
                    grdReplaceRelDocuments.Enabled = (!bVisible);
                    xtlMultipleReplace.Enabled = (!bVisible);
                    txtChkInCmnts.Enabled = (!bVisible);
                    btnASFiles.Enabled = (!bVisible);
                    btnOK.Enabled = (!bVisible);
                    btnCancel.Enabled = (!bVisible);
                    chkSelectAllT.Enabled = (!bVisible);
                }
            }
            catch { }
        }

        #endregion

        #region Replace

        /// <summary>
        /// Runs the bulk update. It checks the files picked for the selected rows, flags those rows
        /// as changed, restores revision values on rows without a replacement file, and then closes
        /// the form. sErr is reset on entry; on failure it holds the text that is shown in the
        /// warning box.
        /// </summary>
        private void ReplaceBulkUpdatedDocument(ref string sErr)
        {
            DataRow[] oDrs = null;
            int iSourceType = -1;
            string sChkInUsing = string.Empty;
            int iSourceFileLength = -1;
            DataRow[] oDr = null;
            DataRow[] oRoutedDoc = null;
            sErr = string.Empty;
            try
            {
                // Only rows with SELECT_REPLACE = 1 and a non-null replacement path take part.
                // When there are none, M_6826 is thrown and the outer catch shows it to the user.
                oDrs = oDS.Tables[0].Select("SELECT_REPLACE = 1 AND REPLACE_FILE_NAME IS NOT NULL");
                if (oDrs.Length == 0)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_6826");
                    throw (new Exception(sErr));
                }
                if (oDrs.Length > 0)
                {
                    string sSourceFile = string.Empty;
                    sErr = string.Empty;

                    try
                    {
                        foreach (DataRow oDR in oDrs)
                        {
                            if (oDR != null)
                            {

                                if (oDR["REPLACE_FILE_NAME"] != System.DBNull.Value
                                        && oDR["REPLACE_FILE_NAME"].ToString().Length > 0)
                                {
                                    sSourceFile = oDR["REPLACE_FILE_NAME"].ToString();

                                    iSourceType = 0;
                                    // TryParse writes 0 when FILE_COMPOSITION is not a number, so
                                    // only the value 1 takes the directory branch; every other
                                    // value is checked as a single file.
                                    int.TryParse(oDR["FILE_COMPOSITION"].ToString(), out iSourceType);

                                    if (iSourceType != 1)
                                    {
                                        // A file that no longer exists is skipped without a
                                        // message, and the remaining rows are still checked.
                                        if (!File.Exists(sSourceFile)) continue;

                                        // When a file cannot be written, the user is asked whether
                                        // to go on. No returns at once, without flagging rows or
                                        // closing the form. Yes stops checking the rest of the
                                        // rows through break and carries on with the update.
                                        if (!oTools.CanWrite(sSourceFile, ref sErr))
                                        {
                                            if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7809"), 2300165, true),
                                                        oTools.ApplicationName,
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                        MessageBoxDefaultButton.Button2) == DialogResult.No)
                                                return;

                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (!Directory.Exists(sSourceFile)) continue;
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors while checking files are only logged and do not stop the update.
                        // The finally then clears sErr, so a message left by CanWrite is not shown
                        // later by the outer catch.
                        oTools.ErrorLog(ex.ToString(), ex.Message, "ReplaceBulkUpdatedDocument", this.Name, "Document");
                    }
                    finally
                    {
                        sSourceFile = string.Empty;
                        sErr = string.Empty;
                    }
                }

                if (oDrs.Length > 0)
                {
                    // Every selected row gets VALUE_CHANGED = 1, including rows whose file was
                    // skipped because it was missing.
                    foreach (DataRow oDR in oDrs)
                    {
                        oDR["VALUE_CHANGED"] = 1;
                    }
                }
                #region Overright Rev No - Date - Sequence

                try
                {
                    // Rows with no replacement file get REV_NO and REV_NO_INDEX back from
                    // oDsBulkUpdateCopy. That copy holds the values as they were before
                    // GetNextRevisionNoforBulkUpdate raised them, so documents that are not
                    // replaced keep their original revision.
                    oDr = oDS.Tables[0].Select("REPLACE_FILE_NAME IS NULL");
                    if (oDr != null && oDr.Length > 0)
                    {
                        foreach (DataRow drRow in oDr)
                        {
                            if (drRow["REPLACE_FILE_NAME"].ToString().Length > 0)
                                continue;

                            try
                            {
                                // Without a snapshot, or with an empty one, nothing is restored.
                                if (oDsBulkUpdateCopy != null && oDsBulkUpdateCopy.Tables.Count > 0
                                        && oDsBulkUpdateCopy.Tables[0].Rows.Count > 0)
                                {
                                    // IDOC_ID goes through Convert.ToInt32 before it is put into
                                    // the filter. A non-numeric id throws, and the per-row catch
                                    // skips only that row.
                                    oRoutedDoc = oDsBulkUpdateCopy.Tables[0].Select("IDOC_ID=" + Convert.ToInt32(drRow["IDOC_ID"].ToString()).ToString());
                                    if (oRoutedDoc != null && oRoutedDoc.Length > 0)
                                    {
                                        //Update oDr with original rev no and rev index.
                                        if (drRow["REV_NO"].ToString().Length > 0 && drRow["REV_NO_INDEX"].ToString().Length > 0
                                                && oRoutedDoc[0]["REV_NO"].ToString().Length > 0 && oRoutedDoc[0]["REV_NO_INDEX"].ToString().Length > 0)
                                        {
                                            // Values are copied only when both the row and the
                                            // snapshot have non-empty REV_NO and REV_NO_INDEX. A
                                            // row whose REV_NO was set to empty during
                                            // recalculation is therefore left as it is.
                                            if (!drRow["REV_NO"].ToString().Equals(oRoutedDoc[0]["REV_NO"].ToString()))
                                            {
                                                drRow["REV_NO"] = oRoutedDoc[0]["REV_NO"];
                                            }
                                            if (!drRow["REV_NO_INDEX"].ToString().Equals(oRoutedDoc[0]["REV_NO_INDEX"].ToString()))
                                            {
                                                drRow["REV_NO_INDEX"] = oRoutedDoc[0]["REV_NO_INDEX"];
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
                catch { }
                # endregion

                // Close is reached only when the file checks found no unwritable file, or when the
                // user answered Yes.
                Close();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReplaceBulkUpdatedDocument", this.Name, "Document");
                }
                catch { }

                // A message set before the failure, such as M_6826, is kept. Otherwise the general
                // message M_6777 is shown.
                if (sErr == string.Empty)
                    sErr = WMsg.MsgManager.GetMessage("M_6777"); ;

                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Raises the revision of each row in oDS that qualifies, using the REV_NO_VALUE held in
        /// the row itself. Returns 1 on success. On the first failure it returns -1 with rsErr set;
        /// rows already processed keep their new values.
        /// </summary>
        private int GetNextRevisionNo(ref string rsErr)
        {
            int iReturn = -1;
            int iRowsAffected = -1;

            string[] sSQL = new string[1];
            DataRow[] oRevSeriesRows = null;
            int iTempRevNo = -1;
            DataSet oDsRevision = new DataSet();
            int iUpdateValue = 0;
            try
            {
                // The series mapping is read only when it is not cached yet. It holds, for each
                // REV_SERIES_ID, the pairs of internal number and external label.
                if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                {
                    sSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                    iRowsAffected = this.oTools.GetData(oTools.Native, sSQL, ref oDsRevisionSeriesMapping, ref rsErr);
                }

                foreach (DataRow dr in this.oDS.Tables[0].Rows)
                {
                    iUpdateValue = 0;
                    //To get Increment on VR.
                    sSQL[0] = "*, select ISNULL(INC_REV_NO_ON_REPLACE,0) as INC_REV_NO_ON_REPLACE from DP_LEVEL_DOC WHERE GENO_KEY = " + dr["GENO_KEY"].ToString();
                    if (oTools.GetData(oTools.Native, sSQL, ref oDsRevision, ref rsErr) < 1)
                        throw new Exception(rsErr);

                    if (oDsRevision != null && oDsRevision.Tables.Count > 0 &&
                            oDsRevision.Tables[0].Rows.Count > 0 && oDsRevision.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"] != DBNull.Value)
                    {
                        int.TryParse(oDsRevision.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString(), out iUpdateValue);
                    }

                    // A new revision is computed when the row has a series, and either has a value
                    // with DOC_STATUS 3 or the level is flagged to increment on replace.
                    // Convert.ToInt32 throws on an empty DOC_STATUS, which ends the whole pass.
                    if (dr["REV_SERIES_ID"].ToString() != string.Empty && ((dr["REV_NO_VALUE"].ToString() != string.Empty && Convert.ToInt32(dr["DOC_STATUS"].ToString()) == 3) || iUpdateValue == 1))
                    {
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Worked case: REV_NO_VALUE "2" gives iTempRevNo 3, so the row's
                            // series is searched for INTERNAL_REV_NO = 3. A non-numeric value
                            // parses to 0, so the lookup is for 1. TryParse overwrites iTempRevNo
                            // on every row, so no value carries over from the row before.
                            int.TryParse(dr["REV_NO_VALUE"].ToString(), out iTempRevNo);
                            iTempRevNo++;
                            oRevSeriesRows = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dr["REV_SERIES_ID"].ToString()).ToString() + " AND INTERNAL_REV_NO =" + iTempRevNo.ToString());
                            if (oRevSeriesRows.Length > 0)
                            {
                                // The row keeps the external label as REV_NO_VALUE and the
                                // internal number as REV_NO_INDEX.
                                dr["REV_NO_VALUE"] = oRevSeriesRows[0]["EXTERNAL_REV_NO"].ToString();
                                dr["REV_NO_INDEX"] = oRevSeriesRows[0]["INTERNAL_REV_NO"].ToString();
                            }
                            else
                            {
                                // When the series has no next entry, the label is emptied and the
                                // index becomes -1.
                                dr["REV_NO_VALUE"] = string.Empty;
                                dr["REV_NO_INDEX"] = -1;
                            }
                        }
                    }
                }

                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "GetNextRevisionNo", this.Name, "Document");
                }
                catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// Same pass as GetNextRevisionNo, with these differences: the current index and series
        /// come from DOC_INFO in the database, not from the row; the results go to REV_NO and
        /// REV_NO_INDEX; and rows with MODIFY = 1 are left alone. Returns 1 on success, or -1 with
        /// rsErr set.
        /// </summary>
        private int GetNextRevisionNoforBulkUpdate(ref string rsErr)
        {
            int iReturn = -1;
            int iRowsAffected = -1;

            string[] sSQL = new string[1];
            DataRow[] oRevSeriesRows = null;

            int iRevNo = -1;
            DataSet oDsIncVr = new DataSet();
            DataSet oDsDocSeries = null;
            int iVr = 0;
            int iUpdateValue = -1;
            int iCurrRevNo = -1;
            int iRevSeriesId = -1;
            try
            {
                if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                {
                    sSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                    iRowsAffected = this.oTools.GetData(oTools.Native, sSQL, ref oDsRevisionSeriesMapping, ref rsErr);
                }

                // The snapshot is taken before any row is changed. ReplaceBulkUpdatedDocument
                // later reads it to put the original revision back on rows that get no replacement
                // file.
                oDsBulkUpdateCopy = oDS.Copy();

                foreach (DataRow dr in this.oDS.Tables[0].Rows)
                {
                    iVr = 0;
                    //To get Increment on VR.
                    sSQL[0] = "*, select ISNULL(INC_REV_NO_ON_REPLACE,0) as INC_REV_NO_ON_REPLACE from DP_LEVEL_DOC WHERE GENO_KEY = " + dr["DOCUMENT_GENEALOGYID"].ToString();
                    if (oTools.GetData(oTools.Native, sSQL, ref oDsIncVr, ref rsErr) < 1)
                        throw new Exception(rsErr);

                    if (oDsIncVr != null && oDsIncVr.Tables.Count > 0 &&
                            oDsIncVr.Tables[0].Rows.Count > 0 && oDsIncVr.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"] != DBNull.Value)
                    {
                        int.TryParse(oDsIncVr.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString(), out iVr);
                    }

                    // A row qualifies only when REV_ID and REV_NO_ID are both non-empty and either
                    // DOC_STATUS is 3 or the level flag is 1. An empty DOC_STATUS makes
                    // Convert.ToInt32 throw, which ends the pass.
                    if (dr["REV_ID"].ToString() != string.Empty && dr["REV_NO_ID"].ToString() != string.Empty && (Convert.ToInt32(dr["DOC_STATUS"].ToString()) == 3 || iVr == 1))
                    {
                        //To Get CurrentRevNo from DOC_INFO     (to avoid null exception for current rev no)
                        sSQL[0] = "*,SELECT REV_NO_INDEX,REV_SERIES_ID,REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID =" + Convert.ToInt32(dr["IDOC_ID"].ToString()).ToString();
                        oDsDocSeries = new DataSet();
                        if (oTools.GetData(oTools.Native, sSQL, ref oDsDocSeries, ref rsErr) < 1)
                            throw new Exception(rsErr);
                        if (oDsDocSeries != null && oDsDocSeries.Tables.Count > 0 && oDsDocSeries.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDsDocSeries.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iCurrRevNo);
                            int.TryParse(oDsDocSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iRevSeriesId);
                        }
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Worked case: a stored index of 4 in series 7 looks up
                            // INTERNAL_REV_NO = 5 in series 7 and takes its EXTERNAL_REV_NO as the
                            // new REV_NO.
                            iRevNo = iCurrRevNo + 1;
                            oRevSeriesRows = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + iRevSeriesId.ToString() + " AND INTERNAL_REV_NO =" + iRevNo.ToString());
                            // A MODIFY value of 1 keeps the row's REV_NO and REV_NO_INDEX. Any
                            // other value, including one that does not parse and so reads as 0,
                            // gets the computed values.
                            int.TryParse(dr["MODIFY"].ToString(), out iUpdateValue);
                            //To overwrite Current Rev no , if it is modified.
                            if (iUpdateValue != 1)
                            {
                                if (oRevSeriesRows.Length > 0)
                                {
                                    dr["REV_NO"] = oRevSeriesRows[0]["EXTERNAL_REV_NO"].ToString();
                                    dr["REV_NO_INDEX"] = oRevSeriesRows[0]["INTERNAL_REV_NO"].ToString();
                                }
                                else
                                {
                                    dr["REV_NO"] = string.Empty;
                                    dr["REV_NO_INDEX"] = -1;
                                }
                            }
                        }
                    }
                }

                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "GetNextRevisionNo", this.Name, "Document");
                }
                catch { }
            }
            return iReturn;
        }


        /// <summary>
        /// Sets REVISION_REMARKS of the DOC_INFO_REV row for this document and internal revision to
        /// "Overridden by" followed by the login name, after it passes through CompileSQL. Returns
        /// 1 when exactly one row changes, otherwise -1 with rsErr set.
        /// </summary>
        private int UpdateRevisionComments(int viDocID, int iRevNo, ref string rsErr)
        {
            int iReturn = -1;
            int iRowsAffected = -1;

            string[] sSQL = new string[1];
            string[] sParam = new string[1];
            try
            {
                sSQL[0] = "UPDATE DOC_INFO_REV SET REVISION_REMARKS = 'Overridden by " + oTools.CompileSQL(oTools.LoginName) +
                                "' WHERE IDOC_ID = " + viDocID + " AND INT_REV_NO = " + iRevNo;
                iRowsAffected = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref rsErr);

                // Zero rows, or more than one, counts as failure. The exception carries whatever
                // text ExecuteSQL left in rsErr, which may be empty.
                if (iRowsAffected != 1)
                {
                    throw (new Exception(rsErr));
                }
                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateRevisionComments ", "frmMultipleReplace", " Document");
                }
                catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// Writes the user's chosen revision index and label into the DOC_INFO row for this
        /// document at the given INT_REV_NO. The label goes in as an N'' Unicode literal after
        /// CompileSQL. Returns 1 when exactly one row is updated, otherwise -1 with rsErr set.
        /// </summary>
        private int UpdateUserRevNo(int viDocID, int iRevNo, int iUserRevIndex, string sUserRevNo, ref string rsErr)
        {
            int iReturn = -1;
            int iRowsAffected = -1;

            string[] sSQL = new string[1];
            string[] sParam = new string[1];
            try
            {
                sSQL[0] = "UPDATE DOC_INFO SET REV_NO_INDEX = " + iUserRevIndex + " ,REV_NO_VALUE =  N'" + oTools.CompileSQL(sUserRevNo) +
                                "' WHERE IDOC_ID = " + viDocID + " AND INT_REV_NO = " + iRevNo;
                iRowsAffected = this.oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref rsErr);

                // Any count other than one, including no match for the IDOC_ID and INT_REV_NO
                // pair, is treated as a failure.
                if (iRowsAffected != 1)
                {
                    throw (new Exception(rsErr));
                }
                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateUserRevNo ", "frmMultipleReplace", " Document");
                }
                catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// Appends one row to the first table of oDsError. The row holds the document id, number
        /// and description, the sheet number when the source table has SHEET_NO, and the reason
        /// with CR and LF removed so it fits on one grid line.
        /// </summary>
        private void FillError(ref DataSet oDsError, DataRow oDr, string sComments)
        {
            try
            {
                DataRow odrError = null;
                odrError = oDsError.Tables[0].NewRow();
                odrError["IDOC_ID"] = Convert.ToInt32(oDr["IDOC_ID"].ToString());
                odrError["DOC_NO"] = oDr["DOC_NO"].ToString();
                odrError["DOC_DESCRIPTION"] = oDr["DOC_DESCRIPTION"].ToString();
                if (oDr.Table.Columns.Contains("SHEET_NO"))
                    odrError["Sheet no"] = oDr["SHEET_NO"].ToString();
                odrError["REASON"] = sComments.Replace("\n", "").Replace("\r", "");
                // The row is added only after every field is set. Any exception, such as a missing
                // column or a non-numeric IDOC_ID, is swallowed, and then no row is added.
                oDsError.Tables[0].Rows.Add(odrError);
                oDsError.AcceptChanges();
            }
            catch { }
        }

        #endregion
        /// <summary>
        /// Lets the user choose a routing stage for the first selected workspace document. The task
        /// for the document is found in oDstask by OBJECT_ID and opened in frmByPass. The chosen
        /// stage, comment, request, alternate date and subject are written into that grid row, and
        /// the dialog's routing settings are merged into oDsRoutingSettings.
        /// </summary>
        private void SelectStageForWorkSpaceDocToRoute()
        {
            int iRowsAffected = -1;
            string sErr = string.Empty;
            string sAlterDaterout = string.Empty;
            string scommentrouy = string.Empty;
            string sReqRout = string.Empty;
            int istageIDRout = -1;
            string ssubrout = string.Empty;
            afWorkFlow = new AddFlow();

            try
            {
                // Only the first selected row is used. With no selection, indexing iSelectedRows
                // throws, and the outer catch logs it.
                int[] iSelectedRows = (grdWSReplaceDocuments.FocusedView as ColumnView).GetSelectedRows();
                Int32 iDocID = Convert.ToInt32((grdWSReplaceDocuments.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["IDOC_ID"]);
                DataRow[] oDrChk = oDstask.Tables[0].Select("OBJECT_ID =" + iDocID);
                DataSet oDSToSendChkTask = new DataSet();
                oDSToSendChkTask.Merge(oDrChk);
                oWF = new cWorkFlow(ref afWorkFlow, ref oTools);
                // Routing needs a non-null, non-zero WF_TEAM_ID on the task. Otherwise M_4148 is
                // shown and the row is left unchanged.
                if (oDrChk[0]["WF_TEAM_ID"] != System.DBNull.Value && oDrChk[0]["WF_TEAM_ID"].ToString() != string.Empty && Convert.ToInt32(oDrChk[0]["WF_TEAM_ID"]) != 0)
                {
                    frmByPass frmByPs = new frmByPass(ref oTools, ref oDSToSendChkTask, true);
                    frmByPs.ShowDialog();
                    sAlterDaterout = frmByPs.sAlterDaterout;
                    scommentrouy = frmByPs.scommentrouy;
                    sReqRout = frmByPs.sReqRout;
                    istageIDRout = frmByPs.istageIDRout;
                    ssubrout = frmByPs.ssubrout;

                    // The first time, the dialog's dataset is taken as is. Later calls first
                    // delete the stored rows with the same RUN_ID as the dialog's first row, then
                    // merge, so each run keeps a single set of settings.
                    if (oDsRoutingSettings == null || oDsRoutingSettings.Tables.Count == 0)
                    {
                        oDsRoutingSettings = new DataSet();
                        oDsRoutingSettings = frmByPs.ODSRoutingSettring;
                    }
                    else
                    { //APPR item id functionality - to update appr itm id in dsrouting settings.
                        DataRow[] drRoutes = null;
                        if (frmByPs.ODSRoutingSettring != null && frmByPs.ODSRoutingSettring.Tables.Count > 0)
                        {
                            drRoutes = oDsRoutingSettings.Tables[0].Select("RUN_ID = " + frmByPs.ODSRoutingSettring.Tables[0].Rows[0]["RUN_ID"]?.ToString());
                            foreach (DataRow dr in drRoutes)
                            {
                                // AcceptChanges after each Delete removes the row at once, so
                                // Merge adds the new rows and does not meet deleted ones.
                                dr.Delete();
                                oDsRoutingSettings.AcceptChanges();
                            }
                        }
                        oDsRoutingSettings.Merge(frmByPs.ODSRoutingSettring);
                    }
                    DataRow UserAndStageToGridSel = (grdWSReplaceDocuments.FocusedView as ColumnView).GetDataRow(iSelectedRows[0]);
                    DataSet oDsStage = new DataSet();
                    // The stage name is looked up by the team and the stage id the user picked.
                    string[] sSelectstagee = { "*,Select STAGE_NAME from WF_TEAM_STAGE_DET where WF_TEAM_ID = " + Convert.ToInt32(oDrChk[0]["WF_TEAM_ID"]).ToString() + " AND STAGE_ID = " + istageIDRout.ToString() + "" };
                    iRowsAffected = oTools.GetData(oTools.Native, sSelectstagee, ref oDsStage, ref sErr);
                    // When GetData does not return 1, SELECT_STAGE_NAME keeps its earlier value,
                    // but the other routing fields below are still written.
                    if (iRowsAffected != 1)
                    {
                    }
                    else
                    {
                        if (oDsStage != null && oDsStage.Tables != null && oDsStage.Tables.Count > 0 && oDsStage.Tables[0].Rows.Count > 0)
                        {
                            UserAndStageToGridSel["SELECT_STAGE_NAME"] = oDsStage.Tables[0].Rows[0][0].ToString();
                        }
                        else
                            UserAndStageToGridSel["SELECT_STAGE_NAME"] = string.Empty;
                    }
                    UserAndStageToGridSel["SELECTED_STAGE_ID"] = istageIDRout;
                    UserAndStageToGridSel["COMMENT_ROUT"] = scommentrouy;
                    UserAndStageToGridSel["REQ_ROUT"] = sReqRout;
                    UserAndStageToGridSel["ALTER_DATE_ROUT"] = sAlterDaterout;
                    UserAndStageToGridSel["SUBJ_ROUT"] = ssubrout;
                    // AcceptChanges commits the edits so these fields do not show as pending
                    // changes, and the grid is refreshed to show the new values.
                    oDS.AcceptChanges();
                    grdWSReplaceDocuments.RefreshDataSource();
                    grdWSReplaceDocuments.Refresh();
                    gvWSDocuments.PostEditor();
                    gvWSDocuments.PostEditor();
                    oDS.AcceptChanges();
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4148"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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


        #region Public Members
        /// <summary>
        /// Picks the path btnOK_Click takes: BulkUpdate runs ReplaceBulkUpdatedDocument on the UI
        /// thread, and any other value starts the threaded replace.
        /// </summary>
        public Shared.Enumerators.BulkReplace ObjectType
        {
            get { return miObjectType; }
            set { miObjectType = value; }
        }

        /// <summary>
        /// Builds a one-column DOC_INFO table from iDocIDList and passes it to Get_RelatedTasks,
        /// which fills oDS. Returns 1 on success, or -1 after showing and logging the error.
        /// </summary>
        private int LoadDocList()
        {
            string sErr = string.Empty;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            DataSet oDsDocList = new DataSet();
            oDsDocList.Tables.Add("DOC_INFO");
            oDsDocList.Tables[0].Columns.Add("IDOC_ID", typeof(Int32));
            DataRow drInfo = null;

            try
            {
                foreach (int iDocID in iDocIDList)
                {
                    drInfo = oDsDocList.Tables[0].NewRow();
                    drInfo["IDOC_ID"] = iDocID;

                    oDsDocList.Tables[0].Rows.Add(drInfo);
                    // Accepting changes leaves the id rows unchanged rather than added when they
                    // are handed to Get_RelatedTasks.
                    oDsDocList.AcceptChanges();
                }

                oDsDocList.AcceptChanges();

                // A result below 1 is turned into an exception that carries sErr, so the user sees
                // the message from Get_RelatedTasks.
                if (oDocTools.Get_RelatedTasks(oDsDocList, ref oDS, ref sErr) < 1)
                {
                    throw (new Exception(sErr));
                }
                return 1;
            }

            catch (Exception ex)
            {
                if (!ex.ToString().Equals(string.Empty))
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
                return -1;
            }
            finally
            {
            }
        }

        #endregion

        /// <summary>
        /// Handles OK. It nulls stale folder paths, checks that something is selected and that
        /// submittal counts match, then runs the bulk update or starts the replace thread.
        /// Exceptions are only logged.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iReturn = 1;
            DataSet oDsBulkUpdSel = new DataSet();

            try
            {
                int iSrctype = 0;
                // For folder rows, REPLACE_FILE_NAME is set to null when the path is no longer an
                // existing directory. Any error during the check sets it to null as well.
                if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                {
                    for (int iRow = 0; iRow < oDS.Tables[0].Rows.Count; iRow++)
                    {
                        if (oDS.Tables[0].Rows[iRow]["FILE_COMPOSITION"] != null)
                        {
                            int.TryParse(oDS.Tables[0].Rows[iRow]["FILE_COMPOSITION"].ToString(), out iSrctype);
                            if (iSrctype == (int)Enumerators.FileComposition.Folder)
                            {
                                try
                                {
                                    if (oDS.Tables[0].Rows[iRow]["REPLACE_FILE_NAME"] != null)
                                        if (!Directory.Exists(oDS.Tables[0].Rows[iRow]["REPLACE_FILE_NAME"].ToString()))
                                            oDS.Tables[0].Rows[iRow]["REPLACE_FILE_NAME"] = null;
                                }
                                catch
                                { oDS.Tables[0].Rows[iRow]["REPLACE_FILE_NAME"] = null; }
                            }
                        }

                    }
                }

                // When the table has SELECT_ALL_DOC and no row has it set to 1, the click returns
                // with no message.
                if (oDS.Tables[0].Columns.Contains("SELECT_ALL_DOC"))
                {
                    DataRow[] oDrMatch = oDS.Tables[0].Select("SELECT_ALL_DOC=1");
                    if (oDrMatch.Length == 0) return;
                }

                // Coming from a submittal, two checks must pass. The number of rows with
                // SELECT_REPLACE = 1 must equal the number of submittal detail rows (M_17426). The
                // distinct ORIGINAL_F_NAME values among those rows must reach the same count too
                // (M_17427). Example: three detail rows and three selected rows, two of which
                // share a name, give 2 distinct names, so the click stops with M_17427.
                if (iFromSubmittal == 1)
                {
                    // The row filter is set on a copy, not on the default view of oDS itself.
                    oDsBulkUpdSel = oDS.Copy();
                    if (oDsBulkUpdSel != null && oDsBulkUpdSel.Tables[0].Rows.Count > 0
                            && oDsSubmittalDetails != null && oDsSubmittalDetails.Tables[0].Rows.Count > 0)
                    {
                        oDsBulkUpdSel.Tables[0].DefaultView.RowFilter = "SELECT_REPLACE =1";
                        if (oDsBulkUpdSel.Tables[0].DefaultView.ToTable().Rows.Count != oDsSubmittalDetails.Tables[0].Rows.Count)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17426"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (oDsBulkUpdSel.Tables[0].DefaultView.ToTable(true, new string[] { "ORIGINAL_F_NAME" }).Rows.Count != oDsSubmittalDetails.Tables[0].Rows.Count)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17427"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }

                // A bulk update runs synchronously on the UI thread and closes the form itself
                // when it succeeds.
                if (miObjectType == Shared.Enumerators.BulkReplace.BulkUpdate)
                {
                    sErr = string.Empty;
                    this.ReplaceBulkUpdatedDocument(ref sErr);
                }
                else
                {  // bulk replace
                    sErr = string.Empty;
                    oThread = null;
                    // The worker runs ReplaceOnNucleus, with sErr captured by the closure. It then
                    // posts back to the UI thread, which closes the form only when sErr is empty.
                    // If the form is already disposed or has no handle, nothing is posted.
                    ThreadStart tsBulkReplaceDocuments = delegate()
                    {
                        ReplaceOnNucleus(ref sErr);
                        if (!IsDisposed && IsHandleCreated)
                            BeginInvoke(new MethodInvoker(delegate()
                            {
                                if (sErr.Length <= 0) Close();
                            }));
                    };
                    oThread = new Thread(tsBulkReplaceDocuments);
                    // The apartment state must be set before Start. An STA thread is what
                    // COM-based parts such as common dialogs and the clipboard need.
                    oThread.SetApartmentState(ApartmentState.STA);
                    oThread.Start();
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

        /// <summary>
        /// Revision pass used for submittals: the next revision is based on the INT_REV_NO held in
        /// each row. Revision columns missing from oDS are first filled from DOC_INFO. Returns 1 on
        /// success, or -1 with rsErr set.
        /// </summary>
        private int GetNextRevisionNoforBulkUpdateFromSubmittal(ref string rsErr)
        {
            int iReturn = -1;
            int iRowsAffected = -1;

            string[] sSQL = new string[1];
            DataRow[] oRevSeriesRows = null;

            int iRevNo = -1;
            DataSet oDsIncVr = new DataSet();
            int iVr = 0;
            int iUpdateValue = -1;
            try
            {
                if (oDsRevisionSeriesMapping == null || oDsRevisionSeriesMapping.Tables.Count == 0 || oDsRevisionSeriesMapping.Tables[0].Rows.Count == 0)
                {
                    sSQL[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR";
                    iRowsAffected = this.oTools.GetData(oTools.Native, sSQL, ref oDsRevisionSeriesMapping, ref rsErr);
                }

                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // When any of the five columns is missing, every IDOC_ID is joined into a list
                    // such as "12,15,40" and the matching DOC_INFO rows are read.
                    if (!oDS.Tables[0].Columns.Contains("INT_REV_NO")
                        || !oDS.Tables[0].Columns.Contains("REV_SERIES_ID")
                        || !oDS.Tables[0].Columns.Contains("REV_NO_VALUE")
                        || !oDS.Tables[0].Columns.Contains("REV_NO_INDEX")
                        || !oDS.Tables[0].Columns.Contains("DOC_STATUS"))
                    {
                        string sRows = string.Empty;
                        DataSet oDsDoc = new DataSet();
                        for (int iRow = 0; iRow < oDS.Tables[0].Rows.Count; iRow++)
                        {
                            if (sRows.Length > 0) sRows += ",";

                            sRows += Convert.ToInt32(oDS.Tables[0].Rows[iRow]["IDOC_ID"].ToString()).ToString();
                        }
                        if (sRows.Length > 0)
                        {
                            sSQL[0] = string.Format("*,SELECT IDOC_ID,INT_REV_NO,REV_SERIES_ID,REV_NO_VALUE,REV_NO_INDEX,DOC_STATUS FROM DOC_INFO WHERE IDOC_ID IN ({0}) ", sRows);
                            if (oTools.GetData(oTools.Native, sSQL, ref oDsDoc, ref rsErr) < 1)
                                throw new Exception(rsErr);

                            // With IDOC_ID as primary key on both tables, Merge adds the missing
                            // columns and fills values into the matching rows instead of appending
                            // new ones. Setting the key throws if oDS has duplicate ids, which
                            // ends the pass.
                            oDS.Tables[0].PrimaryKey = new DataColumn[] { oDS.Tables[0].Columns["IDOC_ID"] };
                            oDsDoc.Tables[0].PrimaryKey = new DataColumn[] { oDsDoc.Tables[0].Columns["IDOC_ID"] };
                            oDS.Tables[0].Merge(oDsDoc.Tables[0]);
                        }
                    }
                }

                foreach (DataRow dr in this.oDS.Tables[0].Rows)
                {
                    iVr = 0;
                    //To get Increment on VR.
                    sSQL[0] = "*, select ISNULL(INC_REV_NO_ON_REPLACE,0) as INC_REV_NO_ON_REPLACE from DP_LEVEL_DOC WHERE GENO_KEY = " + dr["GENO_KEY"].ToString();
                    if (oTools.GetData(oTools.Native, sSQL, ref oDsIncVr, ref rsErr) < 1)
                        throw new Exception(rsErr);

                    if (oDsIncVr != null && oDsIncVr.Tables.Count > 0 &&
                            oDsIncVr.Tables[0].Rows.Count > 0 && oDsIncVr.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"] != DBNull.Value)
                    {
                        int.TryParse(oDsIncVr.Tables[0].Rows[0]["INC_REV_NO_ON_REPLACE"].ToString(), out iVr);
                    }

                    // A row qualifies only when INT_REV_NO and REV_NO_INDEX are both non-empty and
                    // either DOC_STATUS is 3 or the level flag is 1. Non-numeric values in these
                    // columns throw and end the pass.
                    if (dr["INT_REV_NO"].ToString() != string.Empty && dr["REV_NO_INDEX"].ToString() != string.Empty && (Convert.ToInt32(dr["DOC_STATUS"].ToString()) == 3 || iVr == 1))
                    {
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // Worked case: INT_REV_NO 2 gives 3, so the row's REV_SERIES_ID is
                            // searched for INTERNAL_REV_NO = 3. Note that the next number comes
                            // from INT_REV_NO, not from REV_NO_INDEX.
                            iRevNo = Convert.ToInt32(dr["INT_REV_NO"].ToString()) + 1;
                            oRevSeriesRows = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(dr["REV_SERIES_ID"].ToString()).ToString() + " AND INTERNAL_REV_NO =" + iRevNo.ToString());
                            // Rows with MODIFY = 1 keep the revision the user entered. Other rows
                            // get the external label and internal number, or an empty label and -1
                            // when the series has no next entry.
                            int.TryParse(dr["MODIFY"].ToString(), out iUpdateValue);
                            //To overwrite Current Rev no , if it is modified.
                            if (iUpdateValue != 1)
                            {
                                if (oRevSeriesRows.Length > 0)
                                {
                                    dr["REV_NO_VALUE"] = oRevSeriesRows[0]["EXTERNAL_REV_NO"].ToString();
                                    dr["REV_NO_INDEX"] = oRevSeriesRows[0]["INTERNAL_REV_NO"].ToString();
                                }
                                else
                                {
                                    dr["REV_NO_VALUE"] = string.Empty;
                                    dr["REV_NO_INDEX"] = -1;
                                }
                            }
                        }
                    }
                }

                iReturn = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "GetNextRevisionNo", this.Name, "Document");
                }
                catch { }
            }
            return iReturn;
        }
    }
}
