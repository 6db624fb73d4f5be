/*
 * Handles the folder, approval and upload steps of bulk document entry, working on the "Documents"
 * table of oDsGrid, which the grids display. Choosing a personal folder stamps its id and name on
 * the selected rows and inherits its properties. The approval-requirement editor buttons write or
 * clear a code and description on the current row. bgwFileUpload sends each pending file and
 * records its URL, and when bStartAddDocument is set its completion starts the add. bgwAddDocument
 * then saves the documents and, on success, starts workflows and task linking. Worker threads
 * reach controls and rows through Invoke or BeginInvoke, and the date editors adjust the time of
 * day before storing each value in a field.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Data;


using System.IO;

using System.Linq;


using System.Windows.Forms;

using DevExpress.XtraEditors;

using DevExpress.XtraEditors.Controls;

using DevExpress.XtraTreeList.Nodes;

using DevExpress.XtraNavBar;

using Shared;

using Nucleus_GateWay;

using Search;


using Lassalle.Flow;

using DevExpress.XtraEditors.Repository;

using WMsg;


using DevExpress.XtraGrid;

using DevExpress.Utils;

using DevExpress.XtraNavBar.ViewInfo;


using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraGrid.Columns;


using Utilities;


namespace Document

{
    public partial class frmBulkDocumentHandling : Form

    {

        #region Button click events

        /// <summary>
        /// Applies the folder chosen in txtPersonalFolder, whose id is kept in its Tag, to every
        /// selected document row. It loads the folder's inherit rule into iRule, iOrderId, sOrderNo
        /// and oDsPrsnlFldr. When the checkbox is ticked it also fills oDsPFProperties2Inherit. It
        /// then writes PF_ID and PF_NAME on the matching grid rows. Any exception, including a
        /// false return from ShowInheritRulePF, is only logged, so the user gets no message.
        /// </summary>
        private void btnOkPersonalFolder_Click(object sender, EventArgs e)

        {

            // Stays -1 unless Tag is set, and then becomes 0. With a null Tag the else branch
            // queries PERSONAL_FOLDER using whatever iFolderID the form already holds, for example
            // one set earlier by chkPersonalFolder_CheckedChanged.
            int iSelectedFolderType = -1;

            int iRule = -1;

            string sErrDesc = string.Empty;

            string[] sGetData = new string[1];

            DataSet oDsdata = new DataSet();

            int iRetCode = -1;

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            string sFolderName = string.Empty;

            try

            {

                if (txtPersonalFolder.Tag != null)

                {

                    // The same id goes into the form field, the DocumentTools instance and the
                    // FolderID property. A Tag that is not numeric makes Convert.ToInt32 throw,
                    // and the outer catch logs it before anything is applied.
                    iFolderID = Convert.ToInt32(txtPersonalFolder.Tag.ToString());

                    oDocumentTools.FolderID = iFolderID;

                    this.FolderID = iFolderID;

                    iSelectedFolderType = 0;

                    // With an empty text box, sFolderName stays empty and PF_NAME is written as an
                    // empty string.
                    if (txtPersonalFolder.Text != string.Empty)

                    {

                        sFolderName = txtPersonalFolder.Text;

                    }

                }

                if (iSelectedFolderType == 0)

                {

                    // On a true return, ShowInheritRulePF fills the rule, order and folder data
                    // through its ref parameters. A false return is turned into an exception
                    // carrying sErrDesc, so no rows are changed.
                    if (!oTools.oIShowObj.ShowInheritRulePF(iFolderID, ref iRule, ref iOrderId, ref sOrderNo, ref oDsPrsnlFldr, ref sErrDesc))

                        throw (new Exception(sErrDesc));

                }

                else

                {

                    sGetData[0] = "*,select FOLDER_ID from PERSONAL_FOLDER where FOLDER_ID=" + iFolderID.ToString() + "";

                    // A return above zero counts as success. iRule then takes the FOLDER_ID value
                    // itself. TryParse writes 0 if the value does not parse, which replaces the
                    // initial -1.
                    if (oTools.GetData(oTools.Native, sGetData, ref oDsdata, ref sErrDesc) > 0)

                    {

                        if (oDsdata != null && oDsdata.Tables.Count > 0 && oDsdata.Tables[0].Rows.Count > 0)

                        {

                            int.TryParse(oDsdata.Tables[0].Rows[0]["FOLDER_ID"].ToString(), out iRule);

                        }

                    }

                }

                // Only the checked state builds the property set to inherit. Unchecking is handled
                // in chkPersonalFolder_CheckedChanged, which clears that set.
                if (chkPersonalFolder.Checked)

                    oTools.oIShowObj.Prepare_PFPropertiesToInherit_New(iFolderID, iSelectedFolderType, ref oDsPFProperties2Inherit, ref iRule, ref iOrderId, ref sOrderNo);

                // The guard looks up "DOCUMENTS" and the code below uses "Documents". DataSet
                // table lookup ignores case when only one table matches, so both names reach the
                // same table.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["DOCUMENTS"].Rows.Count > 0)

                {

                    int iSrlNo = -1;

                    DataRow[] dRow = null;

                    DataSet oDsPF = new DataSet();

                    // oDsPF receives the selected rows in its own "Documents" table. Each row is
                    // matched back to oDsGrid by SRLNO so that the bound rows are the ones edited.
                    iRetCode = GetSelectedRows(ref oDsPF, ref sErrDesc);

                    // The columns are added on the first use, so the assignments below succeed.
                    // Later clicks reuse them.
                    if (!oDsGrid.Tables["Documents"].Columns.Contains("PF_ID"))

                    {

                        oDsGrid.Tables["Documents"].Columns.Add("PF_ID", typeof(System.Int32));

                    }

                    if (!oDsGrid.Tables["Documents"].Columns.Contains("PF_NAME"))

                    {

                        oDsGrid.Tables["Documents"].Columns.Add("PF_NAME", typeof(System.String));

                    }

                    for (int i = 0; i < oDsPF.Tables["Documents"].Rows.Count; i++)

                    {

                        int.TryParse(oDsPF.Tables["Documents"].Rows[i]["SRLNO"].ToString(), out iSrlNo);

                        // If no grid row carries that SRLNO, dRow is empty and dRow[0] throws. The
                        // outer catch then ends the loop, and rows updated earlier keep their new
                        // values.
                        dRow = oDsGrid.Tables["Documents"].Select("SRLNO=" + iSrlNo.ToString());

                        dRow[0]["PF_ID"] = iFolderID;

                        dRow[0]["PF_NAME"] = sFolderName;

                        InheritPFDocProps(ref dRow[0]);

                        // AcceptChanges commits each edit so that it is not left pending in the
                        // dataset. RefreshDataSource redraws the grid after every row.
                        oDsGrid.AcceptChanges();

                        grdDocuments.RefreshDataSource();

                    }

                }

            }

            catch (Exception ex)

            {

                try

                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOkPersonalFolder_Click", this.Name, "Document");

                }

                catch { }

            }

        }

        /// <summary>
        /// Ticking the box reloads iFolderID from the Tag. Unticking it sets iFolderID to 0 and
        /// drops oDsPFProperties2Inherit, so a later folder apply inherits no properties until the
        /// box is ticked again.
        /// </summary>
        private void chkPersonalFolder_CheckedChanged(object sender, EventArgs e)

        {

            try

            {

                if (chkPersonalFolder.Checked)

                {

                    if (txtPersonalFolder.Tag != null)

                    {

                        iFolderID = Convert.ToInt32(txtPersonalFolder.Tag);

                    }

                }

                else if (!(chkPersonalFolder.Checked))

                {

                    iFolderID = 0;

                    oDsPFProperties2Inherit = null;

                }

            }

            catch (Exception ex)

            {

                try

                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkPersonalFolder_CheckedChanged", this.Name, "Document");

                }

                catch { }

            }

        }

        private void txtPersonalFolder_MouseHover(object sender, EventArgs e)

        {

            try

            {

                if (txtPersonalFolder.Tag != null)

                {

                }

            }

            catch (Exception ex)

            {

                try

                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, "txtPersonalFolder_MouseHover", this.Name, "Document");

                }

                catch { }

            }

        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)

        {

        }

        #endregion Button click events

        /// <summary>
        /// Looks up the ORIGIN_CODE whose ORIGIN_NAME matches, restricted to origins joined through
        /// DP_LEVEL_DOC to the given GENO_KEY. Failures are only logged, so the caller gets no
        /// exception and must judge sOriginCode itself.
        /// </summary>
        private void GetOriginCode(string sOriginName, int iDocGenKey, ref string sOriginCode)

        {

            try

            {

                string sErrorDesc = string.Empty;

                Enumerators.ReturnCodes enmReturnCode = Enumerators.ReturnCodes.ProcessingError;

                // The N prefix marks a Unicode string literal, which lets non-ASCII origin names
                // compare correctly. The name is passed through oTools.CompileSQL before it is
                // concatenated.
                string sSQl = "SELECT ORIGIN_CODE FROM ORIGIN INNER JOIN DP_LEVEL_DOC DP ON DP.DOC_ORIGIN_CODE=ORIGIN.ORIGIN WHERE GENO_KEY=" + iDocGenKey + " AND ORIGIN_NAME= N'" + oTools.CompileSQL(sOriginName) + "'";

                enmReturnCode = oTools.GetFieldValue(sSQl, ref sOriginCode, ref sErrorDesc);

                if (enmReturnCode != Enumerators.ReturnCodes.Successful)

                    throw new Exception(sErrorDesc);

            }

            catch (Exception ex)

            {

                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetOriginCode", this.Name, "Document"); }

                catch { }

            }

        }

        /// <summary>
        /// Reads RULE_DESC for one explorer_folder row into sRuleDesc. As in GetOriginCode, a
        /// failed read is logged and not rethrown.
        /// </summary>
        private void GetRuleDesc(int iFolderId, ref string sRuleDesc)

        {

            try

            {

                string sErrorDesc = string.Empty;

                Enumerators.ReturnCodes enmReturnCode = Enumerators.ReturnCodes.ProcessingError;

                string sSQl = "select RULE_DESC from explorer_folder where folder_id=" + iFolderId;

                enmReturnCode = oTools.GetFieldValue(sSQl, ref sRuleDesc, ref sErrorDesc);

                if (enmReturnCode != Enumerators.ReturnCodes.Successful)

                    throw new Exception(sErrorDesc);

            }

            catch (Exception ex)

            {

                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetRuleDesc", this.Name, "Document"); }

                catch { }

            }

        }

        /// <summary>
        /// Parses a condition string for terms of the form "ORIGIN.&lt;column&gt; = value". Each
        /// term found becomes a row of a new table in oDsPFProperties2Inherit. PROPERTY_FIELD_NAME
        /// holds the full term name, for example ORIGIN.ORIGIN_CODE. PROPERTY_COLUMN_NAME holds the
        /// column part, for example ORIGIN_CODE, and PROPERTY_VALUE holds the text of the value.
        /// The method returns 1 on success and -1 after an exception.
        /// </summary>
        private int GetOriginDetails(string sRuleDesc, int iPFObjectType, ref DataSet oDsPFProperties2Inherit)

        {

            int status = -1;

            int iWord = 0;

            int iCurrent = 0;

            int iNextCur = 0;

            string[] sClmnNames = null;

            string sClmnName = string.Empty;

            // These are the terminators that end a value. sCol is for unquoted values. sLess is
            // for quoted values. sLessGen, with two spaces, is for quoted ORIGIN values followed
            // by a closing parenthesis.
            string sCol = " And";

            string sLess = "' And";

            string sLessGen = "')  And";

            string sUpdString = string.Empty;

            string sColName = string.Empty;

            string sErrDesc = string.Empty;

            string sColValue = string.Empty;

            DataRow dr = null;

            DataRow[] drDelRow = null;

            DataTable dtImportRow = null;

            List<string> lstValues = null;

            List<string> lstDuplicate = null;

            try

            {

                oDsPFProperties2Inherit = new DataSet();

                dtImportRow = new DataTable();

                dtImportRow.Columns.Add("TABLE_PREFIX", typeof(string));

                dtImportRow.Columns.Add("PROPERTY_FIELD_NAME", typeof(string));

                dtImportRow.Columns.Add("PROPERTY_COLUMN_NAME", typeof(string));

                dtImportRow.Columns.Add("PROPERTY_VALUE", typeof(string));

                lstValues = new List<string>();

                lstDuplicate = new List<string>();

                // Doubled single quotes are turned into single ones so that the fixed quote
                // offsets used below line up with the stored text.
                sRuleDesc = sRuleDesc.Replace("''", "'");

                if (iPFObjectType == 0)

                {

                    // The status rewrite changes only this local copy. sRuleDesc is passed by
                    // value, so the caller's string is unchanged.
                    if (sRuleDesc.Contains("(DOC_INFO.DOC_STATUS=3 or  DOC_INFO.DOC_STATUS=1)"))

                    {

                        sRuleDesc = sRuleDesc.Replace("(DOC_INFO.DOC_STATUS=3 or  DOC_INFO.DOC_STATUS=1)", "DOC_INFO.DOC_STATUS = 1 ");

                    }

                    sClmnNames = new string[] { "ORIGIN." };

                }

                for (int i = 0; i < sClmnNames.Length; i++)

                {

                    sClmnName = sClmnNames[i];

                    iWord = 0;

                    iCurrent = 0;

                    iNextCur = 0;

                    // Each pass finds the next occurrence of the prefix. IndexOf returns -1 once
                    // none remain, which ends the loop.
                    while (iWord >= 0)

                    {

                        iWord = sRuleDesc.IndexOf(sClmnName, iWord);

                        if (iWord >= 0)

                        {

                            // The parser expects single spaces around "=". The "=" must sit at
                            // iCurrent+1, and the value or its opening quote at iCurrent+3. For
                            // example, in "ORIGIN.ORIGIN_CODE = 'AB')  And X=1" the space is at
                            // 18, "=" at 19 and the quote at 21. The terminator "')  And" is found
                            // at 24, so the value is Substring(22, 2), which is "AB".
                            iCurrent = sRuleDesc.IndexOf(" ", iWord + sClmnName.Length, StringComparison.CurrentCultureIgnoreCase);

                            // A term that is not an equality, such as one using IN, moves iWord to
                            // the space after the name, and the search goes on from there.
                            if (sRuleDesc.Substring(iCurrent + 1, 1) == "=")

                            {

                                if (sRuleDesc.Substring(iCurrent + 3, 1) != "'")

                                {

                                    iNextCur = sRuleDesc.IndexOf(sCol, iCurrent + 3, StringComparison.CurrentCultureIgnoreCase);

                                    // When no terminator follows, the value runs to the end of the
                                    // string.
                                    if (iNextCur < 0)

                                        iNextCur = sRuleDesc.Length;

                                    sUpdString = sRuleDesc.Substring(iWord, iCurrent - iWord);

                                    sColValue = sRuleDesc.Substring(iCurrent + 3, iNextCur - (iCurrent + 3));

                                }

                                else

                                {

                                    if (sClmnName == "ORIGIN.")

                                    {

                                        iNextCur = sRuleDesc.IndexOf(sLessGen, iCurrent + 4, StringComparison.CurrentCultureIgnoreCase);

                                        if (iNextCur < 0)

                                        {

                                            // With no terminator the value ends two characters
                                            // before the end, which drops a trailing quote and
                                            // parenthesis.
                                            iNextCur = sRuleDesc.Length - 2;

                                        }

                                        sUpdString = sRuleDesc.Substring(iWord, iCurrent - iWord);

                                        sColValue = sRuleDesc.Substring(iCurrent + 4, iNextCur - (iCurrent + 4));

                                    }

                                    else

                                    {

                                        iNextCur = sRuleDesc.IndexOf(sLess, iCurrent + 4, StringComparison.CurrentCultureIgnoreCase);

                                        // With no terminator the value ends one character before
                                        // the end, which drops a trailing quote.
                                        if (iNextCur < 0)

                                            iNextCur = sRuleDesc.Length - 1;

                                        sUpdString = sRuleDesc.Substring(iWord, iCurrent - iWord);

                                        sColValue = sRuleDesc.Substring(iCurrent + 4, iNextCur - (iCurrent + 4));

                                    }

                                }

                                // The column name is the text between the prefix and the space,
                                // for example ORIGIN_CODE from ORIGIN.ORIGIN_CODE.
                                sColName = sRuleDesc.Substring(iWord + sClmnName.Length, iCurrent - iWord - sClmnName.Length);

                                // The next search starts at the end of the value, so the same term
                                // is not matched twice.
                                iWord = iNextCur;

                                // A field name seen a second time deletes the row stored for it
                                // and adds nothing, so a field given two values yields no row at
                                // all. A third occurrence finds no row left to delete. The
                                // repeated name is appended to lstDuplicate.
                                if (lstValues.Contains(sUpdString))

                                {

                                    lstDuplicate.Add(sUpdString);

                                    drDelRow = dtImportRow.Select("PROPERTY_FIELD_NAME" + " = '" + sUpdString + "' and TABLE_PREFIX" + " ='" + sClmnName + "'");

                                    if (drDelRow != null && drDelRow.Length > 0)

                                    {

                                        drDelRow[0].Delete();

                                        dtImportRow.AcceptChanges();

                                    }

                                }

                                else

                                {

                                    lstValues.Add(sUpdString);

                                    dr = dtImportRow.NewRow();

                                    dr["TABLE_PREFIX"] = sClmnName;

                                    dr["PROPERTY_FIELD_NAME"] = sUpdString;

                                    dr["PROPERTY_COLUMN_NAME"] = sColName;

                                    dr["PROPERTY_VALUE"] = sColValue;

                                    dtImportRow.Rows.Add(dr);

                                }

                            }

                            else

                            {

                                iWord = iCurrent;

                            }

                        }

                    }

                }

                status = 1;

            }

            catch (Exception ex)

            {

                status = -1;

                sErrDesc = ex.Message;

                try

                {

                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetOriginDetails", "frmBulkDocumentHandling", "Document");

                }

                catch { }

            }

            finally

            {

                sClmnNames = null;

                lstValues = null;

                lstDuplicate = null;

                drDelRow = null;

                try

                {

                    // The table is attached in finally, so even after an exception the caller
                    // receives every row parsed so far, together with status -1.
                    oDsPFProperties2Inherit.Tables.Add(dtImportRow);

                    oDsPFProperties2Inherit.AcceptChanges();

                }

                catch { }

                dtImportRow = null;

            }

            return status;

        }

        /// <summary>
        /// Button 0 fetches an approval requirement through Get_ApprovalRequest and writes the
        /// first returned code and description into the target row. Button 1 clears both. The
        /// target row is the first selected row of gvDocuments when the document grid is visible.
        /// Otherwise it is the focused row of a detail view in grdTask.
        /// </summary>
        private void rpiApprovalRequirementDesc_ButtonClick(object sender, ButtonPressedEventArgs e)

        {

            string sErrorMsg = string.Empty;

            int[] iDocVersion = new int[100];

            DataSet oDsOrgCode = new DataSet();

            int iRetCode = -1;

            CommomSearch oCommonSearch = new CommomSearch(ref oTools);

            string sAppReqCode = string.Empty;

            string sAppReqDesc = string.Empty;

            int iDocId = -1;

            DataRow[] dRow = null;

            DataRow dRow1 = null;

            DevExpress.XtraGrid.Views.Grid.GridView objGridView = null;

            DataRow dRow2 = null;

            try

            {

                // Both columns are ensured before either button is handled, so the writes and the
                // clear never meet a missing column.
                if (!oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_CODE"))

                {

                    oDsGrid.Tables["Documents"].Columns.Add("APR_REQ_CODE", typeof(System.String));

                }

                if (!oDsGrid.Tables["Documents"].Columns.Contains("APR_REQ_DESC"))

                {

                    oDsGrid.Tables["Documents"].Columns.Add("APR_REQ_DESC", typeof(System.String));

                }

                if (e.Button.Index == 0)

                {

                    iRetCode = oCommonSearch.Get_ApprovalRequest(ref oDsOrgCode, ref sErrorMsg);

                    // Any result other than 1 becomes an exception. The outer catch shows it in a
                    // warning box.
                    if (iRetCode != 1)

                    {

                        throw (new Exception(sErrorMsg));

                    }

                    if (oDsOrgCode != null && oDsOrgCode.Tables.Count > 0 && oDsOrgCode.Tables[0].Rows.Count > 0)

                    {

                        if (oDsOrgCode != null && oDsOrgCode.Tables.Count > 0 && oDsOrgCode.Tables[0].Rows.Count > 0)

                        {

                            // This inner catch hides its errors. For example, with no selected
                            // document row, GetSelectedRows()[0] throws and nothing happens on
                            // screen.
                            try

                            {

                                sAppReqCode = oDsOrgCode.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();

                                sAppReqDesc = oDsOrgCode.Tables[0].Rows[0]["APR_REQ_DESC"].ToString();

                                // Choosing a requirement enables the add button before any row is
                                // written.
                                tbnAddtoWrench.Enabled = true;

                                if (grdDocuments.Visible == true)

                                {

                                    dRow2 = gvDocuments.GetDataRow(gvDocuments.GetSelectedRows()[0]);

                                    if (dRow2 != null)

                                    {

                                        dRow2["APR_REQ_CODE"] = sAppReqCode;

                                        dRow2["APR_REQ_DESC"] = sAppReqDesc;

                                        oDsGrid.AcceptChanges();

                                        // The open in-place editor is given the description so
                                        // that the cell shows it at once.
                                        gvDocuments.ActiveEditor.Text = sAppReqDesc;

                                    }

                                }

                                else if (grdTask.Visible == true)

                                {

                                    // Only detail views are edited. When the master view gvTask
                                    // has focus, nothing is written.
                                    if (grdTask.FocusedView.Name != "gvTask")

                                    {

                                        objGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView;

                                        if (objGridView != null && objGridView.IsDataRow(objGridView.FocusedRowHandle))

                                        {

                                            dRow2 = objGridView.GetDataRow(objGridView.FocusedRowHandle);

                                            if (dRow2 == null)

                                                return;

                                            dRow2["APR_REQ_CODE"] = sAppReqCode;

                                            dRow2["APR_REQ_DESC"] = sAppReqDesc;

                                            oDsGrid.AcceptChanges();

                                            objGridView.RefreshData();

                                            if (objGridView != null && objGridView.ActiveEditor != null)

                                            {

                                                objGridView.ActiveEditor.Text = sAppReqDesc;

                                            }

                                        }

                                    }

                                }

                            }

                            catch

                            {

                            }

                        }

                    }

                }

                if (e.Button.Index == 1)

                {

                    // Clearing targets the first selected row of the document grid, or the
                    // focused detail row of the task grid when only that grid is visible.
                    if (grdDocuments.Visible != true && grdTask.Visible == true)
                    {
                        if (grdTask.FocusedView.Name != "gvTask")
                        {
                            objGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdTask.FocusedView;
                            if (objGridView != null && objGridView.IsDataRow(objGridView.FocusedRowHandle))
                                dRow1 = objGridView.GetDataRow(objGridView.FocusedRowHandle);
                        }
                    }
                    else
                        dRow1 = gvDocuments.GetDataRow(gvDocuments.GetSelectedRows()[0]);

                    // dRow1 is null when the task path finds no focused data row. In that case
                    // nothing is cleared.
                    if (dRow1 != null)

                    {

                        dRow1["APR_REQ_CODE"] = string.Empty;

                        dRow1["APR_REQ_DESC"] = string.Empty;

                        oDsGrid.AcceptChanges();

                        // objGridView is set only on the task path, so this choice refreshes
                        // whichever grid supplied the row.
                        if (objGridView != null)
                        {
                            objGridView.RefreshData();
                            if (objGridView.ActiveEditor != null)
                                objGridView.ActiveEditor.Text = null;
                        }
                        else if (gvDocuments.ActiveEditor != null)

                            gvDocuments.ActiveEditor.Text = null;

                    }

                }

            }

            catch (Exception exc)

            {

                // Errors from fetching or clearing are shown as a warning titled with the
                // application name, and the handler then stops.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;

            }

        }

        /// <summary>
        /// Shows or hides the upload progress panel from any thread. Invoke waits on the UI thread,
        /// so the change has been made when a worker call returns. pbFileUpload is made visible in
        /// both cases. ShowProgressLabel hides it when it is given "Upload Completed".
        /// </summary>
        private void SetFileUpload(bool bVisible)

        {

            try

            {

                if (flpForFileUploadProgress.InvokeRequired)

                    flpForFileUploadProgress.Invoke(new SetFileUploadProgressVisible(SetFileUpload), bVisible);

                else

                {

                    flpForFileUploadProgress.Visible = bVisible;

                    pbFileUpload.Visible = true;

                }

            }

            catch { }

        }

        /// <summary>
        /// Runs on the worker thread. It uploads every row that has a FILE_PATH but no FILE_URL
        /// through cFileManager.UploadFile. A success writes the URL, file name, source location
        /// and IS_ENCRYPTED = 0, and a failure writes the error to COMMENTS. All exceptions are
        /// swallowed here, so RunWorkerCompleted sees no error from this method.
        /// </summary>
        private void bgwFileUpload_DoWork(object sender, DoWorkEventArgs e)

        {

            try

            {

                SetFileUpload(true);

                string sSourceFile = string.Empty;

                string sUrl = string.Empty;

                int iRetCode = -1;

                string sErrDesc = string.Empty;

                int iTimeOut = -1;

                cFileManager oFileManager = new cFileManager(ref oTools);

                float fCount = 1;

                float fPercentComplete = 1;

                int iLoop = 1;

                int iDsGridRowCount = 0;

                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)

                {

                    iLoop = 1;

                    // Select returns a fixed array of rows, so rows added to the table during the
                    // pass are not in it. The outer loop exists to pick them up.
                    DataRow[] dr = oDsGrid.Tables["Documents"].Select("FILE_URL IS NULL AND FILE_PATH IS NOT NULL");

                    while (iLoop == 1)

                    {

                        // The row count is taken before each pass. It is compared afterwards to
                        // detect rows added while files were uploading.
                        iDsGridRowCount = oDsGrid.Tables["Documents"].Rows.Count;

                        fPercentComplete = 1;

                        float fRecordCount = dr.Length;

                        foreach (DataRow dr1 in dr)

                        {

                            ShowProgressLabel("File upload in progress..");

                            sSourceFile = dr1["FILE_PATH"].ToString();

                            // A row with an empty path is skipped, but fCount still advances, so
                            // the percentages stay aligned with the row positions.
                            if (sSourceFile != String.Empty)

                            {

                                #region File Upload

                                iRetCode = oFileManager.UploadFile(sSourceFile, ref sUrl, ref iTimeOut, ref sErrDesc, -1, null);

                                #endregion

                                if (iRetCode != 1)

                                {

                                    // Row writes are marshalled to the UI thread that the grid
                                    // binds to. Invoke is synchronous, so the delegate reads this
                                    // iteration's sErrDesc and sUrl before the next upload changes
                                    // them.
                                    this.Invoke((MethodInvoker)delegate { dr1["COMMENTS"] = sErrDesc; });

                                }

                                else

                                {

                                    // Float division gives the share of rows passed. For example,
                                    // the third of four rows gives 3 / 4 * 100 = 75. A failed
                                    // upload reports no progress, but the next success still
                                    // counts it.
                                    fPercentComplete = fCount / fRecordCount * 100;

                                    bgwFileUpload.ReportProgress(Convert.ToInt32(fPercentComplete));

                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        dr1["FILE_URL"] = sUrl;

                                        dr1["FILE_NAME"] = Path.GetFileName(sSourceFile);

                                        dr1["SOURCE_FILE_LOCATION"] = sSourceFile;

                                        dr1["IS_ENCRYPTED"] = 0;
                                    });

                                }

                            }

                            fCount = fCount + 1;

                        }

                        // Only a change in the row count starts another pass. The new selection
                        // also picks up rows that failed earlier, because their FILE_URL is still
                        // null, so those rows are retried. With the count unchanged the loop ends,
                        // even if some uploads failed.
                        if (oDsGrid.Tables["Documents"].Rows.Count != iDsGridRowCount)

                        {

                            dr = oDsGrid.Tables["Documents"].Select("FILE_URL IS NULL AND FILE_PATH IS NOT NULL ");

                            if (dr.Length == 0)

                                iLoop = 0;

                            else

                            {

                                fCount = 1;

                                // Progress is reset near zero because the new pass has its own row
                                // count.
                                bgwFileUpload.ReportProgress(1);

                            }

                        }

                        else

                        {

                            iLoop = 0;

                        }

                    }

                }

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that started it. ShowProgress
        /// still checks InvokeRequired for other callers.
        /// </summary>
        private void bgwFileUpload_ProgressChanged(object sender, ProgressChangedEventArgs e)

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
        /// Sets the progress bar value from any thread. A value outside the bar's range throws, and
        /// the exception is swallowed.
        /// </summary>
        private void ShowProgress(int iProgress)

        {

            try

            {

                if (pbFileUpload.InvokeRequired)

                    pbFileUpload.Invoke(new DelShowProgress(ShowProgress), iProgress);

                else

                    pbFileUpload.Value = iProgress;

            }

            catch { }

        }

        /// <summary>
        /// Sets the status label from any thread. The exact text "Upload Completed" also hides the
        /// progress bar.
        /// </summary>
        private void ShowProgressLabel(string sText)

        {

            try

            {

                if (lblFileUploadProgress.InvokeRequired)

                    lblFileUploadProgress.Invoke(new DelLblProgress(ShowProgressLabel), sText);

                else

                {

                    lblFileUploadProgress.Text = sText;

                    if (sText == "Upload Completed")

                        pbFileUpload.Visible = false;

                }

            }

            catch { }

        }

        /// <summary>
        /// Shows the full error text or a cancel message. When bStartAddDocument is set, it then
        /// starts the add through Add, whatever the upload outcome was.
        /// </summary>
        private void bgwFileUpload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        {

            if (e.Error != null)

            {

                string s = e.Error.ToString();

                ShowProgressLabel(s);

            }

            else if (e.Cancelled)

            {

                ShowProgressLabel("Upload Canceled");

            }

            else

            {

            }

            if (bStartAddDocument)

            {

                Add();

            }

        }

        /// <summary>
        /// BeginInvoke queues the call on the UI thread without waiting. tbnAddtoWrench_Click is
        /// then run directly, as if the button had been pressed.
        /// </summary>
        private void Add()

        {

            if (this.InvokeRequired)

                this.BeginInvoke(new DelAdd(Add));

            else

                tbnAddtoWrench_Click(tbnAddtoWrench, new EventArgs());

        }

        /// <summary>
        /// Locks the document grid, the navigation items and the add button while background work
        /// runs, and shows the wait cursor. From a worker thread, BeginInvoke returns before the
        /// controls change.
        /// </summary>
        private void EnableDisable(bool bEnable)

        {

            try

            {

                if (this.InvokeRequired)

                {

                    this.BeginInvoke(new DelEnableDisable(EnableDisable), bEnable);

                }

                else

                {

                    grdDocuments.Enabled = bEnable;

                    navBarItemSelectFiles.Enabled = bEnable;

                    navBarItemProperties.Enabled = bEnable;

                    navBarCustomProperties.Enabled = bEnable;

                    tbnAddtoWrench.Enabled = bEnable;

                    if (!bEnable)

                        Cursor = Cursors.WaitCursor;

                    else

                        Cursor = Cursors.Default;

                }

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// The add runs on a worker thread. The rethrow lets BackgroundWorker put the exception in
        /// e.Error, so the completed handler reports "Failed to add" and skips the workflow and
        /// task linking.
        /// </summary>
        private void bgwAddDocument_DoWork(object sender, DoWorkEventArgs e)

        {

            try

            {

                ShowProgressLabel("Adding documents..");

                EnableDisable(false);

                SaveDocuments();

            }

            catch (Exception ex)

            {

                throw;

            }

        }

        private void bgwAddDocument_ProgressChanged(object sender, ProgressChangedEventArgs e)

        {

            try

            {

                ShowProgressLabel("Adding documents..");

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// For corporate documents, each row of oDsGrid.Tables[1] with IS_SUCCESS = 1 is matched to
        /// oDsCorporateDocs rows whose LINK_NAME equals its IDOC_ID_OLD. The new DOCUMENT_ID and
        /// REV_NO_ID are copied to those rows. The handler then reports the result, unlocks the
        /// form, starts any workflows and links tasks.
        /// </summary>
        private void bgwAddDocument_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        {

            try

            {

                string sErrDesc = string.Empty;

                if (blCorporate)

                {

                    DataRow[] dRow1 = null;

                    DataRow[] dRow2 = null;

                    if (oDsGrid.Tables[1].Rows.Count > 0)

                    {

                        dRow1 = oDsGrid.Tables[1].Select("IS_SUCCESS=1");

                        if (dRow1 != null && dRow1.Length > 0)

                        {

                            foreach (DataRow dr1 in dRow1)

                            {

                                if (oDsCorporateDocs.Tables[0].Rows.Count > 0)

                                {

                                    // IDOC_ID_OLD must convert to an integer. If it does not, the
                                    // exception jumps to the empty outer catch, and every
                                    // remaining step, including unlocking the form, is skipped.
                                    dRow2 = oDsCorporateDocs.Tables[0].Select("LINK_NAME=" + Convert.ToInt32(dr1["IDOC_ID_OLD"].ToString()) + "");

                                    if (dRow2 != null && dRow2.Length > 0)

                                    {

                                        foreach (DataRow dr2 in dRow2)

                                        {

                                            // IS_SUCCESS is copied only for a DOCUMENT_ID above 1.
                                            // For an id of 1 or less, the row keeps its own
                                            // IS_SUCCESS value but still receives the id and the
                                            // revision number.
                                            if (Convert.ToInt32(dr1["DOCUMENT_ID"].ToString()) > 1)

                                            {

                                                dr2["IS_SUCCESS"] = Convert.ToInt32(dr1["IS_SUCCESS"].ToString());

                                            }

                                            dr2["DOCUMENT_ID"] = Convert.ToInt32(dr1["DOCUMENT_ID"].ToString());

                                            dr2["TARGET_DOC_REVNO"] = Convert.ToInt32(dr1["REV_NO_ID"].ToString());

                                        }

                                        oDsCorporateDocs.AcceptChanges();

                                    }

                                }

                            }

                            oDsCorporateDocs.AcceptChanges();

                        }

                    }

                }

                if (e.Error != null)

                {

                    ShowProgressLabel("Failed to add");

                }

                else

                    ShowProgressLabel("Completed");

                EnableDisable(true);

                SetFileUpload(false);

                bool blWfStarted = false;

                string sErrorDesc = string.Empty;

                // Workflows start only when the add succeeded and at least one document row has
                // IS_WORKFLOW = 1. StartWorkflow receives the document, nucleus and workflow-user
                // sets by ref.
                if (e.Error == null && _oDsDocs != null && _oDsDocs.Tables.Count > 0 && _oDsDocs.Tables["DOCUMENTS"].Rows.Count > 0)

                {

                    if (_oDsDocs.Tables["DOCUMENTS"].Select("IS_WORKFLOW = 1").Length > 0)

                    {

                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                        oDocumentTools.StartWorkflow(ref _oDsNucleusDocument, ref _oDsDocs, ref _oDsWfUsers, ref sErrorDesc);

                    }

                }

                if (e.Error == null)
                {
                    ShowProgressLabel("Initializing Auto task linking");
                    // Task linking runs only after an add without error.
                    CreateTaskAndLink();
                }

                // Clearing the flag allows the next add. On this thread EnableDisable applies at
                // once, so the controls are unlocked before the handler returns.
                bAddtoWrenchClick = false;
                EnableDisable(true);
                this.Cursor = Cursors.Default;

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// Collects the DOCUMENT_ID of every row in the document grid's view that has
        /// BYPASS_ON_START_WF = 1, and passes them to BypassDocs_OnStartWf. DataView.ToTable copies
        /// only the rows the view currently exposes.
        /// </summary>
        private void BulkBypass()

        {

            try

            {

                DataRow[] dRWF = null;

                DataTable dtDocs = ((DataView)(gvDocuments.DataSource)).ToTable();

                // The column check keeps Select from throwing when the column is absent. dRWF then
                // stays null and nothing is bypassed.
                if (((DataView)(gvDocuments.DataSource)).ToTable().Columns.Contains("BYPASS_ON_START_WF"))

                    dRWF = ((DataView)(gvDocuments.DataSource)).ToTable().Select("BYPASS_ON_START_WF=1");

                if (dRWF != null && dRWF.Length > 0)

                {

                    string[] sDocumentIds = new string[dRWF.Length];

                    for (int i = 0; i < dRWF.Length; i++)

                    {

                        sDocumentIds[i] = dRWF[i]["DOCUMENT_ID"].ToString();

                    }

                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                    oDocumentTools.BypassDocs_OnStartWf(sDocumentIds);

                }

            }

            catch (Exception ex)

            {

                throw ex;

            }

        }

        /// <summary>
        /// When the expected reply date moves to another day, the new value is replaced with that
        /// day's closing time from the project calendar. END_TIME is used first, then DAY_END_TIME,
        /// formatted with sLocalDateTimeFormat. The final value is kept in odttimeExpRecBackDate.
        /// </summary>
        private void ridtpExpectedreplydate_EditValueChanging(object sender, ChangingEventArgs e)

        {

            cUtilities oUtilities = new cUtilities(ref oTools);

            NucleusEnumerators.ReturnCode_Nucleus returncode = NucleusEnumerators.ReturnCode_Nucleus.ProcessingError;

            string sErrMsg = string.Empty;

            int idProjectId = -1;

            DataSet oDs = new DataSet();

            DateTime dtOldVal, dtNewVal;

            dtOldVal = new DateTime();

            dtNewVal = new DateTime();

            int[] iSelectedRows = new int[100];

            DataTable dtSelectedRow = new DataTable();

            try

            {

                // A value that does not parse leaves DateTime.MinValue. A null NewValue throws
                // here, and the empty catch lets the edit through unchanged.
                DateTime.TryParse(e.NewValue.ToString(), out dtNewVal);

                if (e.OldValue != null)

                    DateTime.TryParse(e.OldValue.ToString(), out dtOldVal);

                //Get the project ID for the doc which we are changing

                if (gvDocuments.SelectedRowsCount > 0)

                {

                    // idProjectId stays -1 unless a row is selected in the focused view, and the
                    // calendar lookup then runs with -1.
                    iSelectedRows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();

                    if (iSelectedRows == null)

                        return;

                    if (iSelectedRows.Length > 0)

                    {

                        // ToTable copies the schema and rows, then Clear leaves only the schema.
                        // ImportRow adds just the first selected row, from which PROJECT_ID is
                        // read.
                        dtSelectedRow = ((DataView)(grdDocuments.FocusedView.DataSource)).ToTable();

                        dtSelectedRow.Rows.Clear();

                        dtSelectedRow.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(iSelectedRows[0]));

                        if (dtSelectedRow.Rows.Count > 0)

                        {

                            int.TryParse(dtSelectedRow.Rows[0]["PROJECT_ID"].ToString(), out idProjectId);

                        }

                    }

                }

                // Only the date part is compared. Moving 09:00 to 15:00 on the same day keeps the
                // typed time, while moving to the next day triggers the calendar lookup.
                if (dtOldVal.Date != dtNewVal.Date)

                {

                    returncode = oUtilities.GetCalendarDetailsOfTheDay(dtNewVal, idProjectId, ref oDs, ref sErrMsg);

                    if (returncode == NucleusEnumerators.ReturnCode_Nucleus.Successful)

                    {

                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)

                        {

                            if (oDs.Tables[0].Rows[0]["END_TIME"].ToString().Length > 0)

                            {

                                DateTime dt;

                                DateTime.TryParse(oDs.Tables[0].Rows[0]["END_TIME"].ToString(), out dt);

                                e.NewValue = dt.ToString(oTools.sLocalDateTimeFormat);

                            }

                            else if (oDs.Tables[0].Rows[0]["DAY_END_TIME"].ToString().Length > 0)

                            {

                                DateTime dt;

                                DateTime.TryParse(oDs.Tables[0].Rows[0]["DAY_END_TIME"].ToString(), out dt);

                                e.NewValue = dt.ToString(oTools.sLocalDateTimeFormat);

                            }

                        }

                    }

                }

                // The stored field follows the final editor value, whether or not the calendar
                // changed it. It becomes MinValue if the value does not parse.
                DateTime.TryParse(e.NewValue.ToString(), out odttimeExpRecBackDate);

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// A letter date with hour 0 gets the current time of day added. For example, 5 May 00:00
        /// picked at 14:32:10 becomes 5 May 14:32:10. The check looks only at Hour, so 00:45
        /// becomes 00:45 plus the current time. The result is stored in odttimeLetterDate.
        /// </summary>
        private void ridtpletterdate_EditValueChanging(object sender, ChangingEventArgs e)

        {

            try

            {

                DateTime dtTimeValue;

                bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dtTimeValue);

                //Check if time part is empty.

                if (bParsed && dtTimeValue.Hour == 0)

                {

                    DateTime oDateAppendCurTime = dtTimeValue.Add(DateTime.Now.TimeOfDay);

                    e.NewValue = oDateAppendCurTime.ToString(oTools.sLocalDateTimeFormat);

                }

                DateTime.TryParse(e.NewValue.ToString(), out odttimeLetterDate);

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// Uses the same midnight-to-current-time rule as the letter date. This editor stores its
        /// result in odttimeIssueDate.
        /// </summary>
        private void rireceiptdate_EditValueChanging(object sender, ChangingEventArgs e)

        {

            try

            {

                DateTime dtTimeValue;

                bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dtTimeValue);

                //Check if time part is empty.

                if (bParsed && dtTimeValue.Hour == 0)

                {

                    DateTime oDateAppendCurTime = dtTimeValue.Add(DateTime.Now.TimeOfDay);

                    e.NewValue = oDateAppendCurTime.ToString(oTools.sLocalDateTimeFormat);

                }

                DateTime.TryParse(e.NewValue.ToString(), out odttimeIssueDate);

            }

            catch (Exception ex)

            {

            }

        }

        /// <summary>
        /// Uses the same midnight-to-current-time rule, storing the final receipt date in
        /// odttimeReceiptDate. If the value does not parse, the field becomes DateTime.MinValue.
        /// </summary>
        private void RPIReceiptDate_EditValueChanging(object sender, ChangingEventArgs e)

        {

            try

            {

                DateTime dtTimeValue;

                bool bParsed = DateTime.TryParse(e.NewValue.ToString(), out dtTimeValue);

                //Check if time part is empty.

                if (bParsed && dtTimeValue.Hour == 0)

                {

                    DateTime oDateAppendCurTime = dtTimeValue.Add(DateTime.Now.TimeOfDay);

                    e.NewValue = oDateAppendCurTime.ToString(oTools.sLocalDateTimeFormat);

                }

                DateTime.TryParse(e.NewValue.ToString(), out odttimeReceiptDate);

            }

            catch (Exception ex)

            {

            }

        }

    }

}
