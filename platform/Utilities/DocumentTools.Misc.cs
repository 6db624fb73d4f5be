/*
 * Remembers each user's choices as key/value rows in USER_OPERATION_CACHE through ReadCache and
 * WriteCache. The double-click, send, preview-layout, remember-message and saved-view methods
 * build their keys from a fixed prefix plus a kind, object type, message type or view id. Other
 * methods answer lookups against configuration and document tables, returning 1 on success and -1
 * after logging the exception through LogError. Title block handling pairs a template's
 * TEMPLATE_DTL fields with the document's own DOC_INFO columns and, on request, writes them into
 * the file; Upd_Template repeats this for many documents. Both document-event mail methods go
 * through QueueDocumentMail, which gathers recipients and hands the message to MailTools.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    // Mails on document events, the user's remembered choices, title blocks (templates) and settings lookups.
    public partial class DocumentTools
    {
        /// <summary>The user's remembered choice under the key (USER_OPERATION_CACHE); null when none.</summary>
        private string ReadCache(string sKey)
        {
            // The row is found by the current login and the key, so each user reads only their own
            // remembered values.
            object oValue = UtilData.Scalar(oTools, "SELECT CACHE_VALUE FROM USER_OPERATION_CACHE WHERE LOGIN_NAME = @l AND CACHE_KEY = @k", "l", oTools.LoginName, "k", sKey);
            // A missing row and a NULL column both come back as null, so callers can compare with
            // == or use ?? without checking for DBNull.
            return oValue == null || oValue == DBNull.Value ? null : Convert.ToString(oValue);
        }

        /// <summary>
        /// Replaces any earlier value by deleting the key's row and then inserting the new one; the
        /// two statements are separate calls, so if the insert fails the key is left without a row
        /// and ReadCache returns null.
        /// </summary>
        private void WriteCache(string sKey, string sValue)
        {
            UtilData.Execute(oTools, "DELETE FROM USER_OPERATION_CACHE WHERE LOGIN_NAME = @l AND CACHE_KEY = @k", "l", oTools.LoginName, "k", sKey);
            UtilData.Execute(oTools, "INSERT INTO USER_OPERATION_CACHE (LOGIN_NAME, CACHE_KEY, CACHE_VALUE) VALUES (@l, @k, @v)", "l", oTools.LoginName, "k", sKey, "v", sValue);
        }

        /// <summary>The remembered double-click operation: 1 details, 2 view, 3 spector; 0 when none.</summary>
        public void GetCachedOperation(ref int riOperation, ref string rsErr)
        {
            try
            {
                // Math.Max keeps the result at 0 or above, so a negative stored value reads as
                // "none".
                riOperation = Math.Max(0, UtilData.ToInt(ReadCache("DOUBLE_CLICK_OPERATION")));
            }
            catch (Exception ex)
            {
                // rsErr is set only here; on an exception riOperation keeps whatever value the
                // caller passed in.
                rsErr = ex.Message;
                LogError(ex, "GetCachedOperation");
            }
        }

        /// <summary>Asks what a double-click does (1 details, 2 view, 3 spector), remembering the answer when asked to.</summary>
        public void ShowMessageForDoubleClickOperation(ref int riOperation, ref string rsErr, bool bRemember)
        {
            try
            {
                // The dialog is built in code; the using block disposes the form and the controls
                // added to it once the answer is read.
                using (Form oFrm = new Form { Text = oTools.ApplicationName, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(320, 170), FormBorderStyle = FormBorderStyle.FixedDialog })
                {
                    // Details starts checked, so one of the three radio buttons is always selected
                    // when OK is pressed.
                    RadioButton rbDetails = new RadioButton { Text = "Show details", Left = 20, Top = 15, Width = 250, Checked = true };
                    RadioButton rbView = new RadioButton { Text = "View the document", Left = 20, Top = 40, Width = 250 };
                    RadioButton rbSpecter = new RadioButton { Text = "View the specter", Left = 20, Top = 65, Width = 250 };
                    // When bRemember is false the box is hidden and stays unchecked, so nothing is
                    // written to the cache.
                    CheckBox chkRemember = new CheckBox { Text = "Remember my choice", Left = 20, Top = 95, Width = 250, Visible = bRemember };
                    Button btnOk = new Button { Text = "OK", Left = 225, Top = 130, Width = 75, DialogResult = DialogResult.OK };
                    oFrm.Controls.AddRange(new Control[] { rbDetails, rbView, rbSpecter, chkRemember, btnOk });
                    // Enter presses OK, which closes the dialog with DialogResult.OK through the
                    // button's DialogResult.
                    oFrm.AcceptButton = btnOk;
                    // Closing the dialog any other way, such as with the title bar button, gives 0
                    // and skips the cache write.
                    if (oFrm.ShowDialog() != DialogResult.OK) { riOperation = 0; return; }
                    // Neither of the first two checked means the third, so the spector choice maps
                    // to 3.
                    riOperation = rbDetails.Checked ? 1 : rbView.Checked ? 2 : 3;
                    // Stored as the text "1" to "3", which GetCachedOperation reads back under the
                    // same key.
                    if (chkRemember.Checked) WriteCache("DOUBLE_CLICK_OPERATION", riOperation.ToString());
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ShowMessageForDoubleClickOperation");
            }
        }

        /// <summary>The remembered answer to the question asked on send (0 = ask).</summary>
        public void GetCachedOperationOnSend(ref int riOperation, int iKind)
        {
            // Each kind has its own key, e.g. iKind 2 reads "SEND_OPERATION_2"; an exception is
            // only logged and riOperation keeps the caller's value.
            try { riOperation = Math.Max(0, UtilData.ToInt(ReadCache("SEND_OPERATION_" + iKind))); }
            catch (Exception ex) { LogError(ex, "GetCachedOperationOnSend"); }
        }

        /// <summary>
        /// Writes under the same key GetCachedOperationOnSend reads; storing 0 makes the next read
        /// report "ask" again.
        /// </summary>
        public void SetCachedOperationOnSend(int iOperation, int iKind)
        {
            try { WriteCache("SEND_OPERATION_" + iKind, iOperation.ToString()); }
            catch (Exception ex) { LogError(ex, "SetCachedOperationOnSend"); }
        }

        /// <summary>Saves (or reads back) the preview pane's layout for the object type.</summary>
        public void CachePrviewPage(ref string rsMainPage, ref string rsSubPage, ref string rsSplitter, ref string rsNavBar, ref string rsZoom,
            Enumerators.ObjectType eObject, PreviewCacheOperation eOperation, ref string rsInnerSplitter, ref string rsErr)
        {
            try
            {
                // The enum value's name forms the key, so each object type keeps its own layout.
                string sKey = "PREVIEW_" + eObject;
                // Any operation other than SavePageSettings is treated as a read.
                if (eOperation == PreviewCacheOperation.SavePageSettings)
                {
                    // The six values are joined with '|' in a fixed order; a value that itself
                    // contains '|' would shift the fields when they are read back.
                    WriteCache(sKey, string.Join("|", rsMainPage, rsSubPage, rsSplitter, rsNavBar, rsZoom, rsInnerSplitter));
                    return;
                }
                // A missing key becomes "", which splits into one element, so the check below
                // returns and the ref values keep what the caller passed.
                string[] asValues = (ReadCache(sKey) ?? "").Split('|');
                if (asValues.Length < 6) return;
                // The order here must match the Join above: main page, sub page, splitter, nav
                // bar, zoom, inner splitter.
                rsMainPage = asValues[0]; rsSubPage = asValues[1]; rsSplitter = asValues[2]; rsNavBar = asValues[3]; rsZoom = asValues[4]; rsInnerSplitter = asValues[5];
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CachePrviewPage");
            }
        }

        /// <summary>Asks before the operation unless the user asked not to be asked again; rbChanged is true when it may go on. 1, or -1 on error.</summary>
        public int ShowRememberMessage(bool bReset, Enumerators.MessagesDialog.MessageType eMessage, ref bool rbChanged)
        {
            try
            {
                // Each message type has its own key, e.g. "REMEMBER_PrintNative" for the
                // native-print question.
                string sKey = "REMEMBER_" + eMessage;
                // Writing "" clears a remembered answer, so the check below fails and the user is
                // asked again.
                if (bReset) WriteCache(sKey, "");
                // "1" is written only when the user agreed and ticked "don't show", so the dialog
                // is skipped and the operation allowed.
                if (ReadCache(sKey) == "1")
                {
                    rbChanged = true;
                    return 1;
                }
                // iResponse is passed to the form by ref; its value afterwards is not read here.
                int iResponse = -1;
                using (frmMessageBox oFrm = new frmMessageBox(ref oTools, 0, eMessage == Enumerators.MessagesDialog.MessageType.PrintNative
                    ? "The documents will be printed from their native applications. Do you want to continue?" : "Do you want to continue?", ref iResponse))
                {
                    oFrm.ShowDialog();
                    // A form result of 0 counts as permission to go on.
                    rbChanged = oFrm.iMessageBoxResult == 0;
                    // Only an agreeing answer is remembered, so a refusal is never stored and the
                    // question comes back next time.
                    if (rbChanged && oFrm.iDontShow == 1) WriteCache(sKey, "1");
                }
                // 1 is returned whether or not the user agreed; the answer travels in rbChanged.
                return 1;
            }
            catch (Exception ex)
            {
                LogError(ex, "ShowRememberMessage");
                return -1;
            }
        }

        /// <summary>Enables (or disables) the open forms' buttons while a bulk operation runs.</summary>
        public void EnableDisableButton(Tools roTools, bool bEnable)
        {
            // Only each form's direct Controls collection is walked, so buttons and tool strips
            // inside panels or group boxes keep their state.
            foreach (Form oFrm in Application.OpenForms)
                foreach (Control oCtl in oFrm.Controls)
                    if (oCtl is Button || oCtl is ToolStrip) oCtl.Enabled = bEnable;
        }

        /// <summary>1 when exporting a snapshot of the workspace is enabled (SYS_CONFIG.ENABLE_COPYOUT).</summary>
        public void CheckExportSnapshotConfigurationEnable(out int riEnabled)
        {
            // Assigned first so the out parameter has a value, 0, when the query throws.
            riEnabled = 0;
            // Reads the first SYS_CONFIG row; Math.Max keeps the result at 0 or above.
            try { riEnabled = Math.Max(0, UtilData.ToInt(UtilData.Scalar(oTools, "SELECT ENABLE_COPYOUT FROM SYS_CONFIG LIMIT 1"))); }
            catch (Exception ex) { LogError(ex, "CheckExportSnapshotConfigurationEnable"); }
        }

        /// <summary>The sheet sizes (Tables[0] SHT_SIZE, SHT_DESC).</summary>
        public int GetSheetSize(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // A new DataSet replaces whatever the caller passed, holding one table ordered by
                // SHT_SIZE.
                roDs = new DataSet();
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT SHT_SIZE, SHT_DESC FROM DOC_SIZE_MSTR ORDER BY SHT_SIZE"));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "GetSheetSize");
                return -1;
            }
        }

        /// <summary>The genealogy squad-check comments go to (CONFIG_DOC.DEF_GENO_KEY_SQUAD_CHECK_COMMENT).</summary>
        public void GetSquadCheckCommGenealogy(int iDocId, ref int riGenoKey)
        {
            // The value comes from the first CONFIG_DOC row; on error riGenoKey keeps the caller's
            // value.
            try { riGenoKey = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT DEF_GENO_KEY_SQUAD_CHECK_COMMENT FROM CONFIG_DOC LIMIT 1")); }
            catch (Exception ex) { LogError(ex, "GetSquadCheckCommGenealogy"); }
        }

        /// <summary>The document a client comment refers to, by client reference and project number; riCount is how many match (1 expected).</summary>
        public int GetClientCommentDocNo(string sClientRef, string sProjectNo, ref int riCount, ref string rsDocNo, ref string rsDocDesc, ref string rsErr)
        {
            try
            {
                // A document matches when either its client document number or its client
                // reference equals sClientRef, within the order whose number is sProjectNo.
                DataTable oDt = UtilData.Query(oTools, "SELECT D.DOC_NO, D.DOC_DESCRIPTION FROM DOC_INFO D JOIN ORDER_MASTER O ON O.ORDER_ID = D.ORDER_ID " +
                    "WHERE (D.CLIENT_DOC_NO = @r OR D.CLIENT_REF = @r) AND O.ORDER_NO = @p", "r", sClientRef, "p", sProjectNo);
                // When several documents match, only the first row is copied out; the caller can
                // tell from riCount.
                riCount = oDt.Rows.Count;
                if (riCount > 0)
                {
                    rsDocNo = Convert.ToString(oDt.Rows[0]["DOC_NO"]);
                    rsDocDesc = Convert.ToString(oDt.Rows[0]["DOC_DESCRIPTION"]);
                }
                else
                    rsErr = "No document has the client reference " + sClientRef + " in project " + sProjectNo + ".";
                // 1 is returned even when nothing matched; that case is told apart by riCount 0
                // and the message in rsErr.
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "GetClientCommentDocNo");
                return -1;
            }
        }

        /// <summary>The date a correspondence is to be replied by: its letter (or reference) date plus the ageing days.</summary>
        public void GetCorrespondanceReplyDate(int iProjectId, int iGenoKey, string sCorrType, int iAgeingDays, string sLetterDate, string sRefDate, ref string rsReplyDate)
        {
            DateTime dtFrom;
            // The letter date is used when it parses; the reference date only when it does not;
            // when neither parses rsReplyDate is left unchanged.
            if (!DateTime.TryParse(sLetterDate, out dtFrom) && !DateTime.TryParse(sRefDate, out dtFrom)) return;
            // Zero or negative ageing days fall back to the project's AGING_DAYS; there is no
            // try/catch here, so a database error reaches the caller.
            if (iAgeingDays <= 0)
                iAgeingDays = Math.Max(0, UtilData.ToInt(UtilData.Scalar(oTools, "SELECT AGING_DAYS FROM ORDER_MASTER WHERE ORDER_ID = @o", "o", iProjectId)));
            // For example, 14 ageing days give the date two weeks after the letter date; the month
            // abbreviation follows the current culture.
            rsReplyDate = dtFrom.AddDays(iAgeingDays).ToString("dd-MMM-yyyy");
        }

        /// <summary>The workspace rows of the documents (a comma list of ids) with their open workflow routing.</summary>
        public int GetDocumentWorkspaceData(string sDocIds, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Empty entries are dropped and each entry trimmed, so "3, 7,,9" gives 3, 7 and 9;
                // a non-numeric entry throws and the method returns -1.
                int[] aiIds = Array.ConvertAll(sDocIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => int.Parse(s.Trim()));
                roDs = new DataSet();
                // The left joins keep documents with no run or routing, with those columns NULL;
                // routing history is limited to rows sent to the current login, and a document
                // with several runs or routing rows yields several rows.
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT D.IDOC_ID, D.IDOC_ID AS OBJECT_ID, D.DOC_NO, D.INT_REV_NO, D.VERSION_NO, R.RUN_ID, H.ROUTING_ID, H.ROUTING_SUB_ID, R.WF_TEAM_ID " +
                    "FROM DOC_INFO D LEFT JOIN WF_RUN R ON R.OBJECT_ID = D.IDOC_ID AND R.OBJECT_TYPE = 'DOC' " +
                    "LEFT JOIN WF_RUN_ROUTING_HISTORY H ON H.RUN_ID = R.RUN_ID AND H.SENT_TO = @l " +
                    "WHERE D.IDOC_ID = ANY(@ids) ORDER BY D.IDOC_ID", "l", oTools.LoginName, "ids", aiIds));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "GetDocumentWorkspaceData");
                return -1;
            }
        }

        /// <summary>Where renditions are made: 3 on this computer (no viewer server is configured here).</summary>
        public int GetViewerServer(ref string rsErr)
        {
            // A constant 3 is returned and rsErr is not touched.
            return 3;
        }

        /// <summary>1 when the saved view (a view settings file) shows the preview pane.</summary>
        public int GetViewsPreviewPaneStatus(int iViewFileId, ref string rsErr)
        {
            // Only a stored "0" hides the pane; no key, or any other value, reads as 1.
            try { return ReadCache("VIEW_PREVIEW_PANE_" + iViewFileId) == "0" ? 0 : 1; }
            catch (Exception ex) { rsErr = ex.Message; LogError(ex, "GetViewsPreviewPaneStatus"); return -1; }
        }

        /// <summary>1 when the saved view is an advanced view.</summary>
        public int GetWorkspaceViewType(int iViewFileId)
        {
            // Only a stored "1" means advanced; no key reads as 0.
            try { return ReadCache("VIEW_ADVANCED_" + iViewFileId) == "1" ? 1 : 0; }
            catch (Exception ex) { LogError(ex, "GetWorkspaceViewType"); return -1; }
        }

        /// <summary>Whether a workflow runs on the object ("TSK" task, else document); riFirstNode is its run.</summary>
        public int HasWorkFlow(int iObjectId, string sObjectType, ref bool rbHasWF, ref int riFirstNode, ref string rsErr)
        {
            try
            {
                // The earliest run is taken; any object type other than "TSK" is looked up as
                // "DOC".
                riFirstNode = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT MIN(RUN_ID) FROM WF_RUN WHERE OBJECT_ID = @o AND OBJECT_TYPE = @t", "o", iObjectId, "t", sObjectType == "TSK" ? "TSK" : "DOC"));
                // With no run MIN gives NULL, and rbHasWF is true only when the converted value is
                // above 0.
                rbHasWF = riFirstNode > 0;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "HasWorkFlow");
                return -1;
            }
        }

        /// <summary>1 when an application is registered for the file type (FILE_TYPE_MASTER).</summary>
        public int IsApplicationExists(int iFileType, ref string rsErr)
        {
            try
            {
                // A NULL or blank application name trims to "", which returns 0 with a message.
                string sApp = Convert.ToString(UtilData.Scalar(oTools, "SELECT APPLICATION_NAME FROM FILE_TYPE_MASTER WHERE FILE_TYPE_ID = @t", "t", iFileType) ?? "").Trim();
                if (sApp.Length > 0) return 1;
                rsErr = "No application is registered for this file type.";
                return 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "IsApplicationExists");
                return -1;
            }
        }

        /// <summary>The folder the document is copied out to (the user's copy-out folder, else the temp folder).</summary>
        public string ShowDocumentDetails(int iDocId)
        {
            string sPath = string.Empty, sErr = string.Empty;
            bool bApplicable = false;
            // Asks ValidateCommonCopyOutPath for the user's copy-out folder, passing -1 for both
            // of its leading arguments.
            ValidateCommonCopyOutPath(-1, -1, ref bApplicable, ref sPath, ref sErr);
            // Without an applicable copy-out folder, a subfolder of the temp folder named after
            // the application is returned; it is not created here.
            return bApplicable ? sPath : Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document");
        }

        /// <summary>Tells which parts are released with the documents and asks to go on; rbCancelled is true when the user says OK (its caller releases the parts while it is true). 1, -1 on error.</summary>
        public int ShowMessageOnPartRelease(DataSet oDsParts, ref bool rbCancelled, ref string rsErr)
        {
            try
            {
                // The dialog lists the parts in oDsParts below the question.
                using (frmMessageDetails oFrm = new frmMessageDetails(MessageBoxIcon.Question, ref oTools))
                {
                    oFrm.sShowMessage = "The following parts are released with the documents. Do you want to continue?";
                    oFrm.oDsValues = oDsParts;
                    oFrm.ShowOKCancelOnly = true;
                    oFrm.ShowDialog();
                    // rbCancelled is set by comparing the form's DialogResult with the text "OK";
                    // any other close leaves it false.
                    rbCancelled = oFrm.DialogResult == "OK";
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ShowMessageOnPartRelease");
                return -1;
            }
        }

        /// <summary>Shows which fields of the template's title block take which document properties (TEMPLATE_DTL).</summary>
        public void ShowTemplateMappingDefinition(int iTemplateId, string sMessage)
        {
            DataSet oDs = new DataSet();
            // Rows are ordered by TEMPLATE_DTL_ID, and no try/catch is used, so a query error
            // reaches the caller.
            oDs.Tables.Add(UtilData.Query(oTools, "SELECT CHAR_NAME, WRENCH_TABLE, WRENCH_FIELD, LOCATION, CONTAINER FROM TEMPLATE_DTL WHERE TEMPLATE_ID = @t ORDER BY TEMPLATE_DTL_ID", "t", iTemplateId));
            using (frmHelpGrid oFrm = new frmHelpGrid(sMessage, oDs, "")) oFrm.ShowDialog();
        }

        /// <summary>Inserts the title block drawing sTemplatePath into the drawing open in AutoCAD: its attributes become the drawing's.</summary>
        public int InsertTitleBlockToAutoCad(AppLink.WrenchAutoCADLink oAutoCAD, int iDocId, string sFilePath, string sTemplatePath, Enumerators.AcadSpaceType eSpace, ref string rsErr)
        {
            try
            {
                AutoCAD.AcadDocument oDrawing = oAutoCAD.ActiveDocument;
                // Needs a drawing already open in AutoCAD; otherwise -1 with a message.
                if (oDrawing == null) { rsErr = "No drawing is open in AutoCAD."; return -1; }
                // The title block drawing is opened through a new AcadApplication.
                AutoCAD.AcadDocument oTitleBlock = new AutoCAD.AcadApplication().Open(sTemplatePath);
                // Each field of the title block is copied by key onto the active drawing,
                // overwriting a field of the same key.
                foreach (var oField in oTitleBlock.Fields) oDrawing.SetField(oField.Key, oField.Value);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "InsertTitleBlockToAutoCad");
                return -1;
            }
        }

        /// <summary>The title-block values of the document: roDsMap gets MAPPING (CHAR_NAME, LOCATION, VALUE) from its template's fields; rbMapped when any.
        /// With bUpdate they are written into the file sFilePath (its CHAR_NAME fields) through the application of its type.</summary>
        public int Synchronize_With_DocumentTemplate(int iDocId, string sFilePath, bool bUpdate, string sOperation, DataSet roDsMap, ref bool rbMapped, ref string rsErr, bool bFromAddDoc)
        {
            try
            {
                // SELECT * lets any DOC_INFO column be mapped by its name from TEMPLATE_DTL.
                DataTable oDtDoc = UtilData.Query(oTools, "SELECT * FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
                if (oDtDoc.Rows.Count == 0)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                DataTable oDtMap = new DataTable("MAPPING");
                oDtMap.Columns.Add("CHAR_NAME");
                oDtMap.Columns.Add("LOCATION");
                oDtMap.Columns.Add("VALUE");
                // The document's TEMPLATE_ID selects which TEMPLATE_DTL rows are used.
                int iTemplateId = UtilData.ToInt(oDtDoc.Rows[0]["TEMPLATE_ID"]);
                foreach (DataRow oDr in UtilData.Query(oTools, "SELECT CHAR_NAME, WRENCH_TABLE, WRENCH_FIELD, LOCATION FROM TEMPLATE_DTL WHERE TEMPLATE_ID = @t", "t", iTemplateId).Rows)
                {
                    string sField = Convert.ToString(oDr["WRENCH_FIELD"]);
                    // The lookup uses WRENCH_FIELD against DOC_INFO's columns; fields naming no
                    // such column are skipped without error.
                    if (!oDtDoc.Columns.Contains(sField)) continue;
                    // For example, a TEMPLATE_DTL row with CHAR_NAME "TITLE" and WRENCH_FIELD
                    // "DOC_DESCRIPTION" adds (TITLE, its LOCATION, the document's description).
                    oDtMap.Rows.Add(oDr["CHAR_NAME"], oDr["LOCATION"], Convert.ToString(oDtDoc.Rows[0][sField]));
                }
                if (roDsMap != null)
                {
                    // An earlier MAPPING table is removed first, because adding a second table
                    // with the same name to a DataSet throws.
                    if (roDsMap.Tables.Contains("MAPPING")) roDsMap.Tables.Remove("MAPPING");
                    roDsMap.Tables.Add(oDtMap);
                }
                rbMapped = oDtMap.Rows.Count > 0;
                // The file is written only when asked, when something was mapped and when a path
                // is given; Upd_Template passes "", so it never writes files.
                if (bUpdate && rbMapped && !string.IsNullOrEmpty(sFilePath))
                {
                    System.Collections.Generic.Dictionary<string, string> dFields = new System.Collections.Generic.Dictionary<string, string>();
                    // Assigning through the indexer means a repeated CHAR_NAME keeps the last
                    // value.
                    foreach (DataRow oDr in oDtMap.Rows) dFields[Convert.ToString(oDr["CHAR_NAME"])] = Convert.ToString(oDr["VALUE"]);
                    AppLink.AppLinkTools.Fields(sFilePath, dFields);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Synchronize_With_DocumentTemplate");
                return -1;
            }
        }

        /// <summary>Applies the field values (IDOC_ID, FIELD, VALUE) to the documents' title blocks: roDsMeta gets the MAPPING of each; riResult 1 when all went.</summary>
        public void Upd_Template(DataSet oDsDocs, bool bUpdate, string sDate, DataSet oDsValues, ref DataSet roDsMeta, ref int riResult, bool bIsBulk, ref bool rbNoRelation, DataTable oDtExtra = null)
        {
            // riResult starts at 1 and is only ever set to -1, so one failing document marks the
            // whole call.
            riResult = 1;
            // A new DataSet replaces whatever the caller passed.
            roDsMeta = new DataSet();
            foreach (DataRow oDr in oDsDocs.Tables[0].Rows)
            {
                // Every row shares the first table, so without an IDOC_ID column no document is
                // processed and riResult stays 1.
                if (!oDr.Table.Columns.Contains("IDOC_ID")) continue;
                int iDocId = UtilData.ToInt(oDr["IDOC_ID"]);
                DataSet oDsMap = new DataSet();
                bool bMapped = false;
                string sErr = string.Empty;
                // A failing document sets -1 and the loop goes on with the others; its mapping is
                // not added to roDsMeta.
                if (Synchronize_With_DocumentTemplate(iDocId, "", bUpdate, "UPDATE_TITILE_BLOCK", oDsMap, ref bMapped, ref sErr, false) < 1) { riResult = -1; continue; }
                DataTable oDtMap = oDsMap.Tables["MAPPING"];
                // Caller-supplied values for this document are appended after the template's rows
                // with an empty LOCATION; the filter is built as "IDOC_ID = " plus the id.
                if (oDsValues != null && oDsValues.Tables.Count > 0 && oDsValues.Tables[0].Columns.Contains("FIELD"))
                    foreach (DataRow oDrVal in oDsValues.Tables[0].Select("IDOC_ID = " + iDocId))
                        oDtMap.Rows.Add(oDrVal["FIELD"], "", oDrVal["VALUE"]);
                // Renamed per document, e.g. "MAPPING_42", so the tables of several documents can
                // sit in one DataSet.
                oDtMap.TableName = "MAPPING_" + iDocId;
                // A DataTable can belong to only one DataSet, so it must leave oDsMap before it is
                // added to roDsMeta.
                oDsMap.Tables.Remove(oDtMap);
                roDsMeta.Tables.Add(oDtMap);
                // ORed across documents: true when any document's template mapped nothing, and a
                // true value passed in stays true.
                rbNoRelation = rbNoRelation || !bMapped;
            }
        }

        /// <summary>Mails the document's users (its creator and the users of its open workflow) about it: 0 added, 1 changed.</summary>
        public int SendMail(int iDocId, int iMode, bool bShowMessage, ref string rsErr)
        {
            // iMode 0 gives the subject "Document added"; any other value gives "Document
            // changed".
            return QueueDocumentMail(iDocId, iMode == 0 ? "Document added" : "Document changed", bShowMessage, ref rsErr);
        }

        public int SendMailForDocumentModification(int iDocId, DocumentModificationType eType, bool bShowMessage, ref string rsErr)
        {
            // The enum name becomes text: CANCEL_REVISION becomes "cancel revision", while
            // DocumentAdded becomes "documentadded" because camel case is not split.
            string sWhat = eType.ToString().Replace("_", " ").ToLower();
            // sParentDocNo is instance state, so a value set for an earlier call is appended until
            // it is cleared.
            if (sParentDocNo.Length > 0) sWhat += " (" + sParentDocNo + ")";
            return QueueDocumentMail(iDocId, "Document " + sWhat, bShowMessage, ref rsErr);
        }

        private int QueueDocumentMail(int iDocId, string sSubject, bool bShowMessage, ref string rsErr)
        {
            try
            {
                DataTable oDtDoc = UtilData.Query(oTools, "SELECT DOC_NO, DOC_DESCRIPTION, CREATED_BY FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
                if (oDtDoc.Rows.Count == 0)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                // Mail template creation fills the data set whose TO table is used below.
                MailTools oMail = new MailTools(ref oTools);
                DataSet oDsMail = new DataSet();
                oMail.CreateMailDatasetTemplate(ref oDsMail, ref rsErr);
                // Recipients are every login the document's workflow runs were routed to, plus its
                // creator; UNION removes duplicates.
                DataTable oDtUsers = UtilData.Query(oTools, "SELECT DISTINCT H.SENT_TO AS LOGIN_NAME FROM WF_RUN R JOIN WF_RUN_ROUTING_HISTORY H ON H.RUN_ID = R.RUN_ID " +
                    "WHERE R.OBJECT_ID = @d AND R.OBJECT_TYPE = 'DOC' UNION SELECT CREATED_BY FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
                foreach (DataRow oDr in oDtUsers.Rows)
                {
                    string sLogin = Convert.ToString(oDr["LOGIN_NAME"]);
                    // Blank logins and the current user, compared without case, are skipped so the
                    // sender is not mailed.
                    if (sLogin.Length == 0 || sLogin.Equals(oTools.LoginName, StringComparison.OrdinalIgnoreCase)) continue;
                    DataRow oDrTo = oDsMail.Tables["TO"].NewRow();
                    oDrTo["LOGIN_NAME"] = sLogin;
                    oDsMail.Tables["TO"].Rows.Add(oDrTo);
                }
                // With nobody to mail, 1 is returned without sending.
                if (oDsMail.Tables["TO"].Rows.Count == 0) return 1;
                string sBody = sSubject + ": " + Convert.ToString(oDtDoc.Rows[0]["DOC_NO"]) + " - " + Convert.ToString(oDtDoc.Rows[0]["DOC_DESCRIPTION"]) + "\r\nBy " + oTools.LoginName;
                // The subject gets the document number, e.g. "Document changed - " followed by
                // DOC_NO, and the mail is tied to the document by "DOC" and its id.
                int iRet = oMail.SendMail(oTools.LoginName, oDsMail, sSubject + " - " + Convert.ToString(oDtDoc.Rows[0]["DOC_NO"]), sBody, 0, "DOC", iDocId,
                    Enumerators.Mail.ExternalMailList.DOC_MGMT, ref rsErr);
                // The error is shown only when sending failed and the caller asked for messages.
                if (iRet < 1 && bShowMessage)
                    MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return iRet;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // Both mail entry points log under this one method name.
                LogError(ex, "SendMailForDocumentModification");
                return -1;
            }
        }
    }
}
